using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using QRCoder;

namespace AssistantClass
{
    /// <summary>
    /// 二维码帮助类（基于QRCoder）
    /// </summary>
    public class QrCodeHelper
    {
        /// <summary>
        /// 生成二维码图片并保存到指定路径
        /// </summary>
        /// <param name="path">保存路径</param>
        /// <param name="content">二维码内容</param>
        /// <param name="imgType">图片格式</param>
        /// <param name="moduleSize">每个模块的像素数</param>
        /// <returns>保存路径</returns>
        public static string Create(string path, string content, ImageFormat imgType, int moduleSize)
        {
            using (Bitmap bitmap = CreateBitmap(content, moduleSize))
            {
                bitmap.Save(path, imgType);
            }
            return path;
        }

        /// <summary>
        /// 生成二维码图片流
        /// </summary>
        /// <param name="content">二维码内容</param>
        /// <param name="imgType">图片格式</param>
        /// <param name="moduleSize">每个模块的像素数</param>
        /// <returns>位置为0的图片内存流</returns>
        public static MemoryStream CreateQrFileStream(string content, ImageFormat imgType, int moduleSize)
        {
            MemoryStream ms = new MemoryStream();
            using (Bitmap bitmap = CreateBitmap(content, moduleSize))
            {
                bitmap.Save(ms, imgType);
            }
            ms.Position = 0;
            return ms;
        }

        /// <summary>
        /// 生成二维码位图
        /// </summary>
        private static Bitmap CreateBitmap(string content, int moduleSize)
        {
            using (QRCodeGenerator generator = new QRCodeGenerator())
            using (QRCodeData data = generator.CreateQrCode(content, QRCodeGenerator.ECCLevel.M))
            using (QRCode qrCode = new QRCode(data))
            {
                return qrCode.GetGraphic(moduleSize);
            }
        }
    }
}
