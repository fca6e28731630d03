/*
 * Keeps a process-wide, thread-safe store of named properties that callers set or remove, and that
 * is read back as a snapshot dictionary.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace Sytazo.QOS.Live.Models;

/// <summary>
/// Live 埋点自定义公共属性类
/// </summary>
public static class EventCommonProperties
{
    private static readonly ConcurrentDictionary<string, object> CommonProperties = new ConcurrentDictionary<string, object>();

    public static void SetProperties(string key, object value)
    {
        // Setting an existing key replaces its value, so the last write wins.
        CommonProperties.AddOrUpdate(key, value, (s, o) => value);
    }

    public static bool RemoveProperty(string key)
    {
        return CommonProperties.TryRemove(key, out _);
    }

    /// <summary>
    /// 获取字典
    /// </summary>
    /// <returns></returns>
    public static IDictionary<string, object> ToDictionary()
    {
        // LINQ builds a new Dictionary here, so later changes to the store do not alter a snapshot
        // already returned.
        return CommonProperties.ToDictionary(pair => pair.Key, pair => pair.Value);
    }
}
