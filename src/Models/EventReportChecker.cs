/*
 * Validates event property names and throws InvalidOperationException on the first key that is
 * blank, padded with spaces or ill-formed. Before throwing, it breaks into the debugger if one is
 * attached.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text.RegularExpressions;

namespace Sytazo.QOS.Live.Models;

/// <summary>
/// 埋点真实性检查器
/// 仅在 Debug 模式下生效
/// </summary>
internal class EventReportChecker
{
    /// <summary>
    /// 检查属性名是否合法。合法返回 true；非法返回 false 并且抛出异常。
    /// </summary>
    /// <exception cref="InvalidOperationException"></exception>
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
                Throw($"{propertyName} 属性名前后不能有空格");
                return false;
            }

            // A name needs a lowercase first letter, an inner underscore and a letter or digit at
            // the end. For example, "room_id" passes, while "roomid", "room_" and "1room_id" all
            // fail. The shortest passing name, such as "ab_c", has four characters.
            if (!Regex.IsMatch(propertyName, "^[a-z][_a-z0-9]+_[_a-z0-9]*[a-z0-9]$"))
            {
                Throw($"{propertyName} 属性名必须只由小写字母，下划线，数字构成，且至少有两个单词。英文名和中文含义必须严格对应。");
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Pausing the attached debugger here leaves the offending call on the visible stack before the
    /// exception unwinds it.
    /// </summary>
    private static void Throw(string message)
    {
        if (Debugger.IsAttached)
        {
            Debugger.Break();
        }

        throw new InvalidOperationException(message);
    }
}
