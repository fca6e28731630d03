/*
 * Validates event property names and throws on the first name that is blank, padded with spaces or
 * not in the required lowercase underscore form.
 */
using System.Diagnostics;
using System.Text.RegularExpressions;

namespace Sytazo.QOS.Live.Friday
{
    internal class EventReportChecker
    {
        public static bool CheckIsAnyInvalidPropertyName(IDictionary<string, object> properties)
        {
            foreach (var propertyName in properties.Keys)
            {
                if (string.IsNullOrWhiteSpace(propertyName))
                {
                    Throw("属性名不可以为空");
                    return false;
                }

                if (propertyName.Trim().Length != propertyName.Length)
                {
                    Throw(propertyName + " 属性名前后不能有空格");
                    return false;
                }
            
                //只允许包含小写字母，下划线和数字
                if (Regex.IsMatch(propertyName, "^[a-z][_a-z0-9]+_[_a-z0-9]*[a-z0-9]$") == false)
                {
                    // The pattern needs a lowercase first letter, at least one more character,
                    // then an underscore, and a lowercase letter or digit at the end, so ab_c and
                    // app_cpu pass while a_b, ab_ and App_cpu fail.
                    Throw(propertyName + " 属性名必须只由小写字母，下划线，数字构成，且至少有两个单词。英文名和中文含义必须严格对应。");
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Breaks into an attached debugger first and then always throws, so the return false lines
        /// after each call are never reached.
        /// </summary>
        private static void Throw(string message)
        {
            if (Debugger.IsAttached)
                Debugger.Break();
            throw new InvalidOperationException(message);
        }
    }
}
