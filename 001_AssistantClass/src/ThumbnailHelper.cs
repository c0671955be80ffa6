/*
 * Loads an image file, scales it to fit inside a maximum width and height while keeping its aspect
 * ratio, draws it onto a new bitmap with high-quality interpolation and writes the result as a
 * JPEG. An image already smaller than both limits keeps its own size. Any failure is rethrown
 * wrapped with the original as inner exception, and the graphics object and both images are
 * disposed in every case.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace AssistantClass {
	public class ThumbnailHelper {

		/// <summary> 生成缩略图, jpg格式 
		///  <功能描述> 
		///  生成缩略图的方法步骤如下：
		///  1、先从源图片创建一个Image
		///  2、依据原图和目标图的尺寸计算出实际生成缩略图的尺寸，目的是防止变形
		///  3、在内存中创建目标尺寸的图片，背景为透明
		///  4、采用高质量插值法，把原图描述到我们创建的目标图片中 。此时目标图片就有原图片的缩略图了。
		///  5、以JPG格式把目标图片输出保存到指定的文件中。
		/// </功能描述> 
		/// <备注名="Remarks">需要引用：using System.Drawing;
		///     using System.Drawing.Imaging;
		/// </备注> 
		/// </summary> 
		/// <param name="originalImagePath">原图片</param>
		/// <param name="thumbnailPath">缩略图保存路径</param>
		/// <param name="towidth">最大宽度</param>
		/// <param name="toheight">最大高度</param> 
		public static void MakeThumbnail(string originalImagePath, string thumbnailPath, double towidth, double toheight) {
            //定义Image对象来容纳原图
            Image originalImage = null;
            //缩略图画布
            Image thumbnailImage = null;
            //画图的幕布
            Graphics gh = null;
            try {
                //实例化原图
                originalImage = Image.FromFile(originalImagePath);
                //原图的宽、高
                int orgWidth = originalImage.Width;
                int orgHeight = originalImage.Height;
                
                double t_h;
                double t_w;
                int x = 0;
                int y = 0;
                int srcWidth = orgWidth;
                int srcHeight = orgHeight;
                // Ratios of target to source on each axis; the smaller one decides the scale.
                // Example: 800x600 into 200x200 gives t_h 0.333 and t_w 0.25.
                t_h = toheight / Convert.ToDouble(orgHeight);
                t_w = towidth / Convert.ToDouble(orgWidth);
                // Only when both limits exceed the source is the original size kept. Example:
                // 1000x1000 for an 800x600 source gives 800x600.
                if (toheight > orgHeight && towidth > orgWidth) {
                    towidth = orgWidth;
                    toheight = orgHeight;
                } else {
                    // 计算缩略图的大小
                    if (t_h > t_w) {
                        // Width limits the scale here, so width stays at its limit and height
                        // follows it: the 800x600 source into 200x200 becomes 200x150.
                        toheight = t_w * originalImage.Height;
                    } else {
                        // Height limits the scale, so height stays at its limit. Example: 1000x300
                        // for 800x600 gives t_h 0.5 and width 400, so 400x300.
                        towidth = t_h * originalImage.Width;
                    }
                }

                // 新建一个bmp图片
                thumbnailImage = new Bitmap(Convert.ToInt32(towidth), Convert.ToInt32(toheight));
                // 新建一个画板
                gh = System.Drawing.Graphics.FromImage(thumbnailImage);
                // 设置高质量插值法
                gh.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
                // 设置高质量,低速度呈现平滑程度
                gh.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                // 清空画布并以透明背景色填充
                gh.Clear(Color.Transparent);
                //在指定位置并且按指定大小绘制原图片的指定部分
                gh.DrawImage(originalImage, new System.Drawing.Rectangle(0, 0, Convert.ToInt32(towidth), Convert.ToInt32(toheight)),
                new System.Drawing.Rectangle(x, y, srcWidth, srcHeight), System.Drawing.GraphicsUnit.Pixel);
                // 以jpg格式保存缩略图
                thumbnailImage.Save(thumbnailPath, System.Drawing.Imaging.ImageFormat.Jpeg);
            } catch (Exception e) {
                // Errors from loading, drawing or saving reach the caller, so a missing thumbnail
                // is never taken for a written one.
                throw new Exception("生成缩略图时出现错误:" + e.Message, e);
            } finally {
                // Objects are disposed in reverse order of creation, and errors from disposal are
                // swallowed so that they cannot replace an exception already being thrown.
                try {
                    if (gh != null) gh.Dispose();
                    if (thumbnailImage != null) thumbnailImage.Dispose();
                    if (originalImage != null) originalImage.Dispose();
                } catch {
                }
            }
        }
	}
}
