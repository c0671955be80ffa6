using System;

namespace AssistantClass
{
    /// <summary>
    /// 友好异常（带内部异常，提示给调用者的错误）
    /// </summary>
    public class FriendlyException : Exception
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="message">错误信息</param>
        /// <param name="inner">内部异常</param>
        public FriendlyException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
