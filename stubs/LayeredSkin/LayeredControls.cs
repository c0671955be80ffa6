// 替身（stand-in）：LayeredSkin 皮肤控件库。真正的库无可用包，这里只提供 ERP 设计器代码设置的属性，
// 控件不做分层皮肤绘制，按其继承的 Windows Forms 控件（Button、Label、Panel）绘制。
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Windows.Forms;

namespace LayeredSkin
{
    /// <summary>
    /// 文字显示方式
    /// </summary>
    public enum TextShowModes
    {
        Ordinary,
        Anti,
        Halo
    }
}

namespace LayeredSkin.Controls
{
    /// <summary>
    /// 控件状态
    /// </summary>
    public enum ControlStates
    {
        Normal
    }

    /// <summary>
    /// 分层按钮
    /// </summary>
    public class LayeredButton : Button
    {
        public bool AdaptImage { get; set; }
        public Color BaseColor { get; set; }
        public Bitmap Canvas { get; set; }
        public ControlStates ControlState { get; set; }
        public Color HaloColor { get; set; }
        public int HaloSize { get; set; }
        public Image HoverImage { get; set; }
        public ImageAttributes ImageAttribute { get; set; }
        public Image NormalImage { get; set; }
        public Image PressedImage { get; set; }
        public Point TextLocationOffset { get; set; }
        public TextRenderingHint TextRenderingHint { get; set; }
        public TextShowModes TextShowMode { get; set; }
    }

    /// <summary>
    /// 分层标签
    /// </summary>
    public class LayeredLabel : Label
    {
        public Bitmap Canvas { get; set; }
        public int HaloSize { get; set; }
        public ImageAttributes ImageAttribute { get; set; }
        public TextShowModes TextShowMode { get; set; }
    }

    /// <summary>
    /// 分层面板
    /// </summary>
    public class LayeredPanel : Panel
    {
        public Bitmap Canvas { get; set; }
        public ImageAttributes ImageAttribute { get; set; }
    }
}
