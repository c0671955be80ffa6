/*
 * Calls a method chosen at runtime by a dotted name string: it loads the assembly, creates an
 * instance of the class and invokes the method with arguments parsed from JSON. Optional JSON of
 * parameter types selects an overload, and JSON of parameter values is converted to the method's
 * parameter types by position. The return value comes back as an HTML-encoded, trimmed string.
 * dealException decides whether failures inside the try block return null or are rethrown.
 */
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Web;

/// <summary>
/// 根据字符串的方法名（类全名+方法名）来载入相关的程序集，然后反射出相关类的信息，
/// 根据上文所提到的参数传入相应的值，就可以返回相应的结果
/// </summary>

namespace AssistantClass
{
    public class InterfaceHelper
    {
        /// <summary>
        /// 反射 执行一个方法 使用json传递方法参数
        /// </summary>
        /// <param name="namespaceName">方法名 命名空间.类名.方法</param>
        /// <param name="paramValue">参数参数</param>
        /// <param name="paramType">参数类型 （参数类型） .如部门 station/System.Int32，姓名 psmName/System.String 系统已经转为json 格式：{'station':'System.Int32','psmName':'System.String'}</param>
        /// <returns></returns>
        public static string GetMethodResult(string namespaceName, string paramValue, string paramType, bool dealException)
        {
            // The first segment names the assembly, everything but the last segment is the full
            // class name, and the last segment is the method, so "Shop.Orders.Count" loads
            // assembly "Shop", class "Shop.Orders" and method "Count".
            var spliteArr = namespaceName.Split('.');
            string path = spliteArr[0];
            string className = string.Join(".", spliteArr, 0, spliteArr.Length - 1);
            string methodName = spliteArr[spliteArr.Length - 1];

            // JSON parsing here and the assembly load below run outside the try block, so their
            // failures propagate even when dealException is true.
            IDictionary idParamValue = paramValue != null ? DataConvertHelper.JsonToDictionary(paramValue) : null;
            IDictionary idParamType = paramType != null ? DataConvertHelper.JsonToDictionary(paramType) : null;
            //路径path  相关方法类namespaceName+className， methodName方法名
            Assembly assembly = Assembly.Load(path);

            //反射调用方法Invoke的参数是一个object [] parameters,用于接收自定义的参数
            BindingFlags methodFlags = BindingFlags.Instance| BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
            try
            {
                // CreateInstance needs a public parameterless constructor and returns null for an
                // unknown class, which then fails at GetType; an instance is created even when the
                // target method is static.
                object obj = assembly.CreateInstance(className);//创建类的对象
                Type type = obj.GetType();

                MethodInfo method = null;
                if (paramValue != null && paramType != null)
                {
                    // Each value of the type JSON becomes one entry of the signature in
                    // enumeration order; a name such as "Int32" that Type.GetType cannot resolve
                    // is retried with a "System." prefix.
                    Type[] paramTypes = new Type[idParamType.Keys.Count];
                    var index = 0;
                    //参数类型转换
                    foreach (DictionaryEntry keyVal in idParamType)
                    {
                        //类型可写全名（System.Int32）或省略 System.（Int32）
                        paramTypes[index] = Type.GetType(keyVal.Value.ToString()) ?? Type.GetType("System." + keyVal.Value);
                        index++;
                    }
                    method = type.GetMethod(methodName, methodFlags, null, paramTypes, null);//根据参数类型找对应要的方法

                }
                else {
                    method = type.GetMethod(methodName, methodFlags);//根据参数类型找对应要的方法
                }
                //方法参数检查
                if (paramValue != null)
                {
                    ParameterInfo[] parameters = method.GetParameters();//获取参数信息
                    if (parameters.Length != idParamValue.Count)
                    {
                        throw new Exception("参数长度不匹配！");
                    }
                    object[] param = new object[parameters.Length];
                    var index = 0;
                    // Values are matched to parameters by their position in the dictionary's
                    // enumeration order, not by key name.
                    foreach (DictionaryEntry keyVal in idParamValue)
                    {
                        Type paramType_ = parameters[index].ParameterType;
                        // For a generic parameter type the value is converted to its first type
                        // argument, so for an int? parameter the value "5" becomes the Int32 5; a
                        // null value is passed on as null.
                        param[index] = keyVal.Value == null ? null : Convert.ChangeType(keyVal.Value, paramType_.GenericTypeArguments.Count() > 0 ? paramType_.GenericTypeArguments[0] : paramType_);
                        index++;
                    }
                    object s = method.Invoke(obj, param);
                    // Convert.ToString turns a null result into an empty string before encoding.
                    return HttpContext.Current.Server.HtmlEncode(Convert.ToString(s)).Trim();
                }
                else
                {
                    object s = method.Invoke(obj, null);
                    return HttpContext.Current.Server.HtmlEncode(Convert.ToString(s)).Trim();
                }

            }
            catch(Exception e) {
                if (dealException)
                {
                    return null;
                }
                else {
                    throw e;
                }
            }
           
        }
    }
}
