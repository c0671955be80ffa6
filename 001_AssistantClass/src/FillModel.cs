/*
 * Normalizes an object's public properties in place by reading each property's current value
 * through reflection and writing back a non-null value of its type. Int, string, float, DateTime
 * and decimal properties are handled; all other property types are left untouched.
 */
using System;
using System.Reflection;

namespace AssistantClass
{
    public class FillModel
    {
        /// <summary>
        /// 根据实体类型填充model
        /// </summary>
        /// <typeparam name="T">实体类型</typeparam>
        /// <param name="t">实体类型</param>
        public static T FillTModel<T>(T t)
        {
            object newObj = null;
            // The runtime type is used, not T, so an instance of a derived class also gets its
            // derived properties filled. A null argument throws here.
            Type temType = t.GetType();
            PropertyInfo[] properties = temType.GetProperties();
            foreach (var p in properties)
            {
                // This matches on the CLR type name, so a nullable property such as int? (named
                // "Nullable`1") takes the default branch and is not changed.
                switch (p.PropertyType.Name.ToLower())
                {
                    case "int32":
                        newObj = TypeConvertHelper.ObjectToInt(p.GetValue(t, null), 0);
                        break;
                    case "string":
                        newObj = p.GetValue(t, null);
                        if (newObj == null)
                            newObj = string.Empty;
                        break;
                    case "single":
                        newObj = TypeConvertHelper.ObjectToFloat(p.GetValue(t, null), 0f);
                        break;
                    case "datetime":
                        // DateTime.Now is evaluated once for each DateTime property, so two date
                        // properties filled in one call can get slightly different fallbacks.
                        newObj = TypeConvertHelper.ObjectToDateTime(p.GetValue(t, null), DateTime.Now);
                        break;
                    case "decimal":
                        newObj = TypeConvertHelper.ObjectToDecimal(p.GetValue(t, null), decimal.Zero);
                        break;
                    default:
                        // Inside the foreach, continue skips the SetValue below, so unmatched
                        // types are never written.
                        continue;
                }
                // A property without a setter is left as it is.
                if (p.CanWrite) p.SetValue(t, newObj, null);
            }
            // The same instance that was passed in is returned, already mutated.
            return t;
        }
    }
}
