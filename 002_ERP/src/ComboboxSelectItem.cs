using System;

namespace ERP
{
    /// <summary>
    /// Plain data holder with settable properties; IsMindPassWord is held as a string, not a bool.
    /// </summary>
    public class ComboboxSelectItem
    {
        /// <summary>
        /// 储存参数姓名
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 储存参数密码
        /// </summary>
        public string PassWord { get; set; }

        /// <summary>
        /// 储存是否记住密码
        /// </summary>
        public string IsMindPassWord { get; set; }

        /// <summary>
        /// 储存索引
        /// </summary>
        public int Index { get; set; }
    }
}
