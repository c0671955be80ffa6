/*
 * Reads a child element's text, returning null rather than throwing when the child is missing.
 */
using System.Xml.Linq;

namespace AssistantClass
{
    public static class XElementExtensions
    {
        /// <summary>
        /// 安全地从XML文档中获取文本，避免空异常
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static string SafeGetChildElementValue(this XElement parent, XName name)
        {
            // A null parent still throws NullReferenceException here.
            XElement xe = parent.Element(name);
            return xe != null ? xe.Value : null;
        }

    }
}
