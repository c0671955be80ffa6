/*
 * Stores, reads and removes session values under a key made by appending the integer to the name,
 * so "cart" with 3 uses "cart3". Distinct pairs can map to the same key: ("cart1", 11) and
 * ("cart11", 1) both give "cart111".
 */
using System.Web;

namespace AssistantClass
{
    public class SessionHelper
    {
        //Session数据存储
        public static void SetSessionValue(string sessionname, int key, object value)
        {
            HttpContext.Current.Session[sessionname + key] = value;
        }

        //session数据读取
        public static object GetSessionValue(string sessionname, int key)
        {
            object o = HttpContext.Current.Session[sessionname + key];
            return o;
        }

        //session数据清理  
        public static void RemoveSessionValue(string sessionname, int key)
        {
            HttpContext.Current.Session.Remove(sessionname + key);
        }
    }
}
