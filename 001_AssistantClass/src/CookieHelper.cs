/*
 * Reads, writes and expires HTTP cookies through HttpContext.Current, so every method needs a live
 * web request. Values are read from Request.Cookies, while writes build a new cookie and add it to
 * Response so the browser stores it. The two-argument setters both delegate to the three-argument
 * SetCookie with a one-day lifetime. Deletion works by resending a cookie whose expiry lies in the
 * past.
 */
using System;
using System.Web;

namespace AssistantClass
{
    public class CookieHelper
    {
        /// <summary>
        /// 清空会话状态
        /// </summary>
        /// <param name="cookiename"></param>
        public static void ClearCookie(string cookiename)
        {
            HttpCookie cookie = HttpContext.Current.Request.Cookies[cookiename];//先取出保存了的 
            // Only a cookie the browser sent with this request can be cleared; if it is absent,
            // nothing is written to the response.
            if (cookie != null)
            {
                // Moving the expiry three years into the past and resending the cookie makes the
                // browser discard it, since the server cannot delete a client cookie directly.
                cookie.Expires = DateTime.Now.AddYears(-3);
                HttpContext.Current.Response.Cookies.Add(cookie);
            }
        }


        /// <summary>
        /// 获取指定Cookie值
        /// </summary>
        /// <param name="cookiename">cookiename</param>
        /// <returns>cookie值</returns>
        public static string GetCookieValue(string cookiename)
        {
            HttpCookie cookie = HttpContext.Current.Request.Cookies[cookiename];
            string str_Value = string.Empty;
            // A missing cookie yields an empty string rather than null, so callers cannot tell an
            // absent cookie from one holding an empty value.
            if (cookie != null)
            {
                str_Value = cookie.Value;
            }
            return str_Value;
        }

        /// <summary>
        /// 写入/修改cookie
        /// </summary>
        /// <param name="cookiename">名称key</param>
        /// <param name="cookievalue">值</param>
        public static void SetCookie(string cookiename, string cookievalue)
        {
            SetCookie(cookiename, cookievalue, DateTime.Now.AddDays(1));
        }

        /// <summary>
        /// 附加 cookie
        /// </summary>
        /// <param name="cookiename">名称key</param>
        /// <param name="cookievalue">值</param>
        public static void AppendCookie(string cookiename, string cookievalue)
        {
            // This overload goes through SetCookie and Response.Cookies.Add rather than
            // Response.AppendCookie, with the same one-day expiry from server local time.
            SetCookie(cookiename, cookievalue, DateTime.Now.AddDays(1));
        }



        /// <summary>
        /// 写cookie值
        /// </summary>
        /// <param name="cookiename">名称</param>
        /// <param name="cookievalue">值</param>
        public static void SetCookie(string cookiename, string cookievalue, DateTime expires)
        {
            HttpCookie cookie = new HttpCookie(cookiename)
            {
                Value = cookievalue,
                Expires = expires
            };
            HttpContext.Current.Response.Cookies.Add(cookie);
        }

        /// <summary>
        /// 附加 cookie 值
        /// </summary>
        /// <param name="cookiename">名称</param>
        /// <param name="cookievalue">值</param>
        public static void AppendCookie(string cookiename, string cookievalue, DateTime expires)
        {
            HttpCookie cookie = new HttpCookie(cookiename)
            {
                Value = cookievalue,
                Expires = expires
            };
            HttpContext.Current.Response.AppendCookie(cookie);
        }
    }
}
