/*
 * Declares a service interface with one parameterless method, and a language enum whose members
 * are numbered from 1, leaving 0 unnamed.
 */
using System.Windows.Forms;

namespace AssistantClass
{
    /// <summary>
    /// 自定义扩展服务接口
    /// </summary>
    public interface IServiceBase
    {
        void DoSomeLogic();
    }
    /// <summary>
    /// 语言类型
    /// </summary>
    public enum LanguageType
    {
        Chinese = 1,
        English = 2,
        Russian = 3,
        Spanish = 4,
        German = 5,
        Hindi = 6,

    }
}
