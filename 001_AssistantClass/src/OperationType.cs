namespace AssistantClass
{
    /// <summary>
    /// 操作类型
    /// </summary>
    public enum OperationType
    { 
        /// <summary>
        /// 提示信息
        /// </summary>
        ShowMessage = 1,
        /// <summary>
        /// 启动程序
        /// </summary>
        StartApplication = 2,
        /// <summary>
        /// 关闭进程
        /// </summary>
        CloseApplication = 3 
    }
}
