using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace AssistantClass
{
    /// <summary>
    /// 复制数据对象
    /// </summary>
    public struct COPYDATASTRUCT
    {
        /// <summary>
        /// 表征数据
        /// </summary>
        public System.IntPtr dwData; 
        /// <summary>
        /// 数据长度
        /// </summary>
        public int cbData; 
        /// <summary>
        /// 数据
        /// </summary>
        public System.IntPtr lpData; 
    }
    /// <summary>
    /// CopyData结构
    /// </summary>
    public struct MyCopyDataStruct
    {
        /// <summary>
        /// 大写路径
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string CPath; 
        /// <summary>
        /// 小写路径
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string LPath; 
        /// <summary>
        /// 格式化状态
        /// </summary>
        public bool Status;
    }
}
