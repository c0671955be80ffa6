using System.Collections.Generic;
using System.Web;
using System.Web.Caching;

namespace AssistantClass {
	public class CacheHelper {
		/// <summary>
		/// Chosen once when the type initialises; outside a request HttpContext.Current is null, so
		/// HttpRuntime.Cache is used.
		/// </summary>
		private static System.Web.Caching.Cache cache = HttpContext.Current == null ? HttpRuntime.Cache : HttpContext.Current.Cache;

		public static bool Add(string key, object value, double expireMin) {
			// Cache.Add leaves an existing entry in place and returns it, returning null only when
			// the new value is stored; true means the value was stored.
			return cache.Add(key, value, null, System.DateTime.Now.AddMinutes(expireMin), System.TimeSpan.Zero, CacheItemPriority.Default, null) == null;
		}
		public static bool Add(string key, object value, System.TimeSpan timeSpan) {
			return cache.Add(key, value, null, System.DateTime.MaxValue, timeSpan, CacheItemPriority.Default, null) == null;
		}
		public static object Get(string key) {
			return cache[key];
		}
		public static T Get<T>(string key) {
			if (cache[key] == null) return default(T);
			else return (T)cache[key];
		}
		public static IDictionary<string, object> Get(params string[] keys) {
			var list = new System.Collections.Generic.Dictionary<string, object>();
			foreach (var key in keys) {
				// Duplicate keys make Dictionary.Add throw; missing entries map to null.
				list.Add(key, cache[key]);
			}

			return list;
		}
		public static object Remove(string key) {
			return cache.Remove(key);
		}
	}
}
