/*
 * Provides static checks that decide by regular expression whether a string looks like a number,
 * integer, fraction or decimal. It also provides static conversions from objects to int, float,
 * decimal, DateTime and bool that fall back to a caller's default when parsing fails, plus string
 * clean-ups that trim trailing zeros or strip commas. Four private instance methods convert
 * between text shaped like "code=1|gid=2;code=3" and lists of dictionaries.
 * StringToListForDictionary splits on ';' and hands each part to StringToDictionary, while
 * DictionaryListToString and DictionaryToString join the pairs back with the same separators.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace AssistantClass
{
    /// <summary>
    /// 变量类型转换
    /// </summary>
    public class TypeConvertHelper
    {
        /// <summary>
        /// 判断字符串是否表示double，不支持科学计数法
        /// 必须以数字开头，小数点部分可以省略
        /// </summary>
        /// <param name="objectValue"></param>
        /// <returns></returns>
        public static bool IsDouble(object objectValue)
        {
            // The test runs on the object's ToString(): "12", "12." and "12.5" match, because the
            // fraction digits may be empty, while ".5" fails because the first character must be a
            // digit.
            if (objectValue != null)
            {
                // The fraction part is digits only; there is no sign, so "-1" does not match.
                Regex regex = new Regex(@"^([0-9])[0-9]*(\.\d*)?$");
                return regex.IsMatch(objectValue.ToString());
            }
            return false;
        }
        /// <summary>
        /// 判断字符串数组是否均为数值
        /// </summary>
        /// <param name="strNumber">字符串集合</param>
        /// <returns></returns>
        public static bool IsNumericArray(string[] strNumber)
        {
            // A null or empty array counts as not numeric; otherwise each element goes through
            // IsNumeric, so "+1" and ".5" pass.
            if (strNumber == null)
            {
                return false;
            }
            if (strNumber.Length < 1)
            {
                return false;
            }
            foreach (string id in strNumber)
            {
                if (!IsNumeric(id))
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// A string passes only if it has no character other than digits, '.' and '-', has at most
        /// one '.' and one '-', and matches one of the two anchored patterns. For example, "-.5"
        /// and "1.5" pass, while "5.", "5-" and "1-2" fail, since the real-number pattern must end
        /// with a digit.
        /// </summary>
        public static bool IsNumber(string strNumber)
        {
            if (string.IsNullOrEmpty(strNumber))
            {
                return false;
            }

            // Any character outside digits, '.' and '-' rejects the string, so a leading "+" never
            // passes.
            Regex notNumberRegex = new Regex(@"[^0-9.-]");

            Regex twoDotRegex = new Regex(@"[0-9]*[.][0-9]*[.][0-9]*");

            Regex twoMinusRegex = new Regex(@"[0-9]*[-][0-9]*[-][0-9]*");

            string realNumberString = @"^([-]|[.]|[-.]|[0-9])[0-9]*[.]*[0-9]+$";

            string integerString = @"^[-]?[0-9]+$";

            Regex numberRegex = new Regex("(" + realNumberString + ")|(" + integerString + ")");

            return !(notNumberRegex.IsMatch(strNumber) ||
                twoDotRegex.IsMatch(strNumber) ||
                twoMinusRegex.IsMatch(strNumber) ||
                !numberRegex.IsMatch(strNumber));
        }

        /// <summary>
        /// 校验的字符串是否是数值
        /// </summary>
        /// <param name="value">检验的字符串</param>
        /// <returns>数值返回true,不是数值返回false</returns>
        public static bool IsNumeric(string value)
        {
            // At least one digit is needed, so "+", "-" and "." alone are not numeric.
            return string.IsNullOrEmpty(value) ? false : System.Text.RegularExpressions.Regex.IsMatch(value, @"^[+-]?(\d+[.]?\d*|[.]\d+)$");
        }

        /// <summary>
        /// 是否是正负整数
        /// </summary>
        /// <param name="value">检验的字符串</param>
        /// <returns>是整数返回true,不是整数返回false</returns>
        public static bool IsInt(string value)
        {
            // At least one digit is needed, so a lone "+" or "-" does not match.
            return string.IsNullOrEmpty(value) ? false : System.Text.RegularExpressions.Regex.IsMatch(value, @"^[+-]?\d+$");
        }

        /// <summary>
        /// 字符串是否是分数
        /// </summary>
        /// <param name="value">检验的字符串</param>
        /// <returns>是分数返回true,不是分数返回false</returns>
        public static bool IsFraction(string value)
        {
            // The numerator digits may be empty, so "/3" matches; the denominator must start with
            // 1–9, so "1/0" and "1/03" fail, and signs or decimals are not allowed on either side.
            return string.IsNullOrEmpty(value) ? false : System.Text.RegularExpressions.Regex.IsMatch(value, @"^\d*\/[1-9]\d*$");
        }

        /// <summary>
        /// 是否是无符号数值
        /// </summary>
        /// <param name="value">检验的字符串</param>
        /// <returns>是无符号数值返回true,否则返回false</returns>
        public static bool IsUnsign(string value)
        {
            // Every part of this pattern is optional, so "5.", ".5" and even "." match; only null
            // or empty input is excluded, by the check in front.
            return string.IsNullOrEmpty(value) ? false : System.Text.RegularExpressions.Regex.IsMatch(value, @"^\d*[.]?\d*$");
        }

        /// <summary>
        /// 是否是小数
        /// </summary>
        /// <param name="value">检验的字符串</param>
        /// <returns>是小数返回true,不是小数返回false</returns>
        public static bool IsDecimal(string value)
        {
            // The first alternative accepts comma-grouped integers such as "1,234.5", and the
            // second accepts ungrouped digits. Because everything in the second is optional, "+"
            // or "." alone also matches, while "1234,5" fails both.
            return string.IsNullOrEmpty(value) ? false : System.Text.RegularExpressions.Regex.IsMatch(value, @"^[+-]?\d{1,3}(,\d{3})*(\.\d{0,})?$|^[+-]?(\d)*(\.\d{0,})?$");
        }

        /// <summary>
        /// 把数字后面的0去掉
        /// </summary>
        /// <param name="val">输入的数字</param>
        /// <returns>返回去掉0后面的数字</returns>
        public static string CutLastZero(string val)
        {
            if (string.IsNullOrEmpty(val)) return string.Empty;
            int index = val.IndexOf('.');
            // Trimming happens only when a '.' exists after the first character. For example,
            // "1.500" becomes "1.5" and "2.000" becomes "2", while "100" and ".50" come back
            // unchanged.
            if (index > 0)
            {
                while (val.EndsWith("0"))
                {
                    val = val.Remove(val.Length - 1);
                }

                if (val.EndsWith("."))
                {
                    val = val.Remove(val.Length - 1);
                }
            }
            return val;
        }

        /// <summary>
        /// 计算分数
        /// 示例：1/2=0.5
        /// </summary>
        /// <param name="fraction"></param>
        /// <returns></returns>
        public static double TransactFraction(string fraction)
        {
            if (string.IsNullOrEmpty(fraction))
            {
                return 0.0;
            }
            string fractionString = fraction;
            // A numeral without '/' is a whole number.
            if (fractionString.IndexOf('/') < 0)
            {
                return double.Parse(fractionString);
            }
            // For example, "3/4" gives 0.75. With a second '/', the Replace below joins the
            // remaining digits, so "1/2/4" divides 1 by 24, and a non-numeric part makes
            // double.Parse throw FormatException.
            string numerator = fractionString.Substring(0, fractionString.IndexOf('/'));
            // The denominator is the text after '/', so a zero denominator returns 0.0.
            string denominator = fractionString.Substring(fractionString.IndexOf('/') + 1);
            if (string.IsNullOrEmpty(denominator) || denominator == "0")
            {
                return 0.0;
            }
            return double.Parse(numerator) / double.Parse(denominator.Replace("/", ""));
        }

        /// <summary>
        /// 转换全角数字为半角，支持0-9範围
        /// </summary>
        /// <param name="conversionNumber"></param>
        /// <returns></returns>
        public static string ConversionSBCCaseTODBCCase(string conversionNumber)
        {
            if (string.IsNullOrEmpty(conversionNumber))
            {
                return string.Empty;
            }
            string result = conversionNumber;
            int i = 0;
            // Entries are paired by position: each ChinaSBCCaseNumber[i] found in the text is
            // replaced by ChinaDBCCaseNumber[i], so the two arrays must line up.
            foreach (string caseNumber in Const.ChinaSBCCaseNumber)
            {
                if (result.Contains(caseNumber))
                {
                    result = result.Replace(caseNumber, Const.ChinaDBCCaseNumber[i]);
                }
                i++;
            }
            return result;
        }

        /// <summary>
        /// 判断是否符合浮点数位数
        /// </summary>
        /// <param name="value"></param>
        /// <param name="num"></param>
        /// <returns></returns>
        public static bool IsMatchDigits(string value, int num)
        {
            if (string.IsNullOrEmpty(value) || num < 0)
            {
                return false;
            }
            // Convert.ToDecimal is used only as a validity test for a non-blank value; a parse
            // failure returns false before the digit check.
            try
            {
                if (value.Trim().Length > 0)
                {
                    Convert.ToDecimal(value);
                }
            }
            catch
            {
                return false;
            }
            // num caps the digits after the point; with num 2, "3.14" passes and "3.141" fails.
            return System.Text.RegularExpressions.Regex.IsMatch(value, @"^[+-]?\w*[.]?\d{0,"
                                                    + num + @"}$");
        }

        /// <summary>
        /// 替换数字中显示的千分号
        /// </summary>
        public static string ReplaceNumberComma(string value, int? length)
        {
            string val = value;
            if (string.IsNullOrEmpty(val))
            {
                return string.Empty;
            }
            if (length != null && length.Value > 0)
            {
                val = string.Format(@"{0:N" + length.Value + @"}", val).Replace(",", "");
            }
            else
            {
                // Every ',' is removed, so "1,234.5" becomes "1234.5".
                val = val.Replace(",", "");
            }
            return val;
        }

        /// <summary>
        /// 如果是可为null类型，取出原始类型
        /// 例如Nullable<int>，返回int，否则返回type类型
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static Type GetUnderlyingType(Type type)
        {
            Type operationType = type;
            // Only Nullable<T> goes through NullableConverter; other generic types come back as
            // they are.
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>))
            {
                System.ComponentModel.NullableConverter nullableConverter = new System.ComponentModel.NullableConverter(type);
                operationType = nullableConverter.UnderlyingType;
            }

            return operationType;
        }

        /// <summary>
        /// 将string转换为bool类型
        /// </summary>
        /// <param name="stringValue"></param>
        /// <param name="defValue"></param>
        /// <returns></returns>
        public static bool StringToBool(string stringValue, bool defValue)
        {
            // Matching ignores case; anything other than "true" or "false", including null, "
            // true" or "1", returns defValue.
            if (stringValue != null)
            {
                if (String.Compare(stringValue, "true", true) == 0)
                {
                    return true;
                }
                if (String.Compare(stringValue, "false", true) == 0)
                {
                    return false;
                }
            }
            return defValue;
        }

        /// <summary>
        /// 将Object强制转换为int类型，当value为null是返回defValue
        /// </summary>
        /// <param name="objectValue"></param>
        /// <param name="defValue"></param>
        /// <returns></returns>
        public static int ObjectToInt(object objectValue, int defValue)
        {
            int someInt;
            // A null value becomes "", which fails TryParse; text such as "12.0" or "2147483648"
            // also falls back to defValue.
            if (!Int32.TryParse((objectValue ?? "").ToString(), out someInt))
            {
                return defValue;
            }
            return someInt;
        }

        /// <summary>
        /// 将object转换为float，当value为null是返回defValue
        /// </summary>
        /// <param name="objectValue"></param>
        /// <param name="defValue"></param>
        /// <returns></returns>
        public static float ObjectToFloat(object objectValue, float defValue)
        {
            // Text longer than 10 characters returns defValue before any parsing.
            if (objectValue == null || (objectValue.ToString()).Length > 10)
            {
                return defValue;
            }
            float theValue = defValue;
            if (objectValue != null)
            {
                // Only text that starts with '-' or a digit reaches TryParse; "1e5" and ".5" fail
                // the pattern and keep defValue.
                bool isFloat = Regex.IsMatch(objectValue.ToString(), @"^([-]|[0-9])[0-9]*(\.\w*)?$");
                if (isFloat && !float.TryParse(objectValue.ToString(), out theValue))
                {
                    // TryParse sets its out value to 0 on failure, so defValue is restored here;
                    // "-" matches the pattern and ends here.
                    theValue = defValue;
                }
            }
            return theValue;
        }

        /// <summary>
        /// 将Object强制转换为decimal，当value为null是返回defValue
        /// </summary>
        /// <param name="objectValue"></param>
        /// <param name="defValue"></param>
        /// <returns></returns>
        public static decimal ObjectToDecimal(object objectValue, decimal defValue)
        {
            decimal someDecimal;
            if (!decimal.TryParse((objectValue ?? "").ToString(), out someDecimal))
            {
                return defValue;
            }
            return someDecimal;
        }

        /// <summary>
        /// 将object转换为datetime类型
        /// </summary>
        public static DateTime ObjectToDateTime(object objectValue, DateTime defaultValue)
        {
            DateTime dateResult = defaultValue;
            // A null value returns the default, because dateResult starts as defaultValue. An
            // empty string parses the current time, to the precision of its string form, so it
            // yields roughly now.
            if (objectValue == null || DateTime.TryParse(string.IsNullOrEmpty(objectValue.ToString()) ? DateTime.Now.ToString() : objectValue.ToString(), out dateResult))
            {
                return dateResult;
            }

            // A failed TryParse has set dateResult to DateTime.MinValue, so the default is
            // returned directly instead.
            return defaultValue;
        }

        /// <summary>
        /// 解析字符串类似"code=值1|gid=值2;code=值3|name=值4"
        /// ps:通常后台返回的列表,都会有名字和值的位置
        /// </summary>
        private List<Dictionary<string, object>> StringToListForDictionary(string value)
        {
            // An empty string returns null and a null string throws. For example,
            // "code=1|gid=2;code=3" gives two dictionaries, and a trailing ';' adds a null entry
            // for its empty segment.
            if (value.Length < 1)
            {
                return null;
            }
            List<Dictionary<string, object>> result = new List<Dictionary<string, object>>();
            string[] newValue = value.Split(new[] { ';' });
            for (int i = 0; i < newValue.Length; i++)
            {
                Dictionary<string, object> dictionary = StringToDictionary(newValue[i]);
                result.Add(dictionary);
            }
            return result;
        }

        /// <summary>
        /// 解析字符串类似code=值1|gid=值2; (分隔数组:arrayChar= '|',分隔字典:dictChar='=';分隔字符串:';')
        /// </summary>
        private Dictionary<string, object> StringToDictionary(string value, char arrayChar = '|', char dictChar = '=')
        {
            if (value.Length < 1)
            {
                return null;
            }
            Dictionary<string, object> result = new Dictionary<string, object>();
            string[] newValue = value.Split(new[] { arrayChar });
            foreach (string item in newValue)
            {
                string[] strings = item.Split(new[] { dictChar });
                // Each item must contain dictChar, or strings[1] throws IndexOutOfRangeException.
                // Only the text up to a second dictChar becomes the value, so "a=b=c" maps "a" to
                // "b", and a repeated key makes Add throw ArgumentException.
                result.Add(strings[0], strings[1]);
            }
            return result;
        }

        /// <summary>
        /// 把转换成dictionary对象的列表,转换成原来的
        /// </summary>
        private string DictionaryListToString(List<Dictionary<string, object>> listInfo)
        {
            if (listInfo.Count == 0)
            {
                return "";
            }
            string result = "";
            // Each dictionary is written as "k=v|...", its last '|' is cut and a ';' is added; the
            // final ';' is cut after the loop. Pairs appear in the dictionary's enumeration order.
            for (int i = 0; i < listInfo.Count; i++)
            {
                Dictionary<string, object> dictionary = listInfo[i];
                foreach (string key in dictionary.Keys)
                {
                    result += key + "=" + dictionary[key];
                    result += "|";
                }
                result = result.Substring(0, result.Length - 1);
                result += ";";
            }
            result = result.Substring(0, result.Length - 1);
            return result;
        }

        /// <summary>
        /// 把转换成dictionary对象的列表,转换成原来的
        /// </summary>
        private string DictionaryToString(Dictionary<string, object> listInfo, char arrayChar = '|', char dictChar = '=', char stringChar = ';')
        {
            if (listInfo.Count == 0)
            {
                return string.Empty;
            }
            string result = string.Empty;
            // Pairs are joined with dictChar and arrayChar, and the final arrayChar is cut, so
            // {a:1, b:2} gives "a=1|b=2".
            foreach (string key in listInfo.Keys)
            {
                result += key + dictChar + listInfo[key];
                result += arrayChar;
            }
            result = result.Substring(0, result.Length - 1);
            return result;
        }
    }
}
