namespace AssistantClass
{
    /// <summary>
    /// 控件类型
    /// </summary>
    public enum ControlType
    {
        #region 通用
        /// <summary>
        /// 按钮
        /// </summary>
        Button = 1,
        /// <summary>
        /// 多选框
        /// </summary>
        CheckBox,   
        /// <summary>
        /// 多选组
        /// </summary>
        CheckedListBox,
        /// <summary>
        /// 下拉列表
        /// </summary>
        ComboBox,
        /// <summary>
        /// 时间框
        /// </summary>
        DateTimePicker,
        /// <summary>
        /// 标签
        /// </summary>
        Label,
        /// <summary>
        /// 链接标签
        /// </summary>
        LinkLabel,
        /// <summary>
        /// 列表框
        /// </summary>
        ListBox,
        /// <summary>
        /// 列表
        /// </summary>
        ListView,
        /// <summary>
        /// 文本框
        /// </summary>
        MaskedTextBox,
        /// <summary>
        /// 月历
        /// </summary>
        MonthCalendar,
        /// <summary>
        /// 托盘图标
        /// </summary>
        Notifyicon,
        /// <summary>
        /// 数值
        /// </summary>
        NumericUpDown,
        /// <summary>
        /// 图片框
        /// </summary>
        PictureBox,
        /// <summary>
        /// 进度条
        /// </summary>
        ProgressBar,
        /// <summary>
        /// 单选框
        /// </summary>
        RadioButton,
        /// <summary>
        /// 大型文本
        /// </summary>
        RichTextBox,
        /// <summary>
        /// 文本框
        /// </summary>
        TextBox,
        /// <summary>
        /// 工具提示
        /// </summary>
        ToolTip,
        /// <summary>
        /// 树图
        /// </summary>
        TreeView,
        /// <summary>
        /// 网页
        /// </summary>
        WebBrowser,
        /// <summary>
        /// 组合
        /// </summary>
        GroupBox,
        #endregion

        #region 菜单
        /// <summary>
        /// 右键菜单
        /// </summary>
        ContextMenuStrip,
        /// <summary>
        /// 主菜单
        /// </summary>
        MenuStrip,
        /// <summary>
        /// 状态栏
        /// </summary>
        StatusStrip,    
        /// <summary>
        /// 工具栏
        /// </summary>
        ToolStrip,
        /// <summary>
        /// 菜单容器
        /// </summary>
        ToolStripContainer,
        #endregion

        #region 对话框
        /// <summary>
        /// 颜色
        /// </summary>
        ColorDialog,
        /// <summary>
        /// 文件夹选择框
        /// </summary>
        FolderBrowserDialog,
        /// <summary>
        /// 字体
        /// </summary>
        FontDialog,
        /// <summary>
        /// 打开文件
        /// </summary>
        OpenFileDialog,
        /// <summary>
        /// 保存
        /// </summary>
        SaveFileDialog,
        #endregion

        #region 选项卡
        /// <summary>
        /// 选项卡
        /// </summary>
        TabControl
        #endregion
    }
}
