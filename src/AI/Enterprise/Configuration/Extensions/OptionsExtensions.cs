/*
 * Reads one setting from an options object and limits it to a lower bound, an upper bound or both,
 * logging a warning whenever it substitutes a bound. The public overloads take the value from
 * IOptions.Value or the monitor's CurrentValue, and they only choose which bounds are active
 * before calling MinMaxValue. That method reads the member through a compiled delegate, cached per
 * settings type, value type and expression text.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace AI.Enterprise.Configuration.Extensions;

public static class OptionsExtensions
{
    /// <summary>
    /// The key holds the body text including the lambda parameter name, so "s =&gt; s.Timeout" and
    /// "x =&gt; x.Timeout" are cached separately. The dictionary is shared across threads and
    /// guarded by locking on itself.
    /// </summary>
    private static readonly Dictionary<(Type Type, Type PropertyType, string Member), Delegate> _compiledExpressionsCache = [];
    public static T MinValue<TSettings, T>(this IOptions<TSettings> options, Expression<Func<TSettings, T>> expression, T value, ILogger logger = null) where TSettings : class where T : IComparable<T> =>
        MinMaxValue(options.Value, expression, true, value, false, default, logger);
    public static T MaxValue<TSettings, T>(this IOptions<TSettings> options, Expression<Func<TSettings, T>> expression, T value, ILogger logger = null) where TSettings : class where T : IComparable<T> =>
        MinMaxValue(options.Value, expression, false, default, true, value, logger);
    public static T ClampValue<TSettings, T>(this IOptions<TSettings> options, Expression<Func<TSettings, T>> expression, T min, T max, ILogger logger = null) where TSettings : class where T : IComparable<T> =>
        MinMaxValue(options.Value, expression, true, min, true, max, logger);
    public static T MinValue<TSettings, T>(this IOptionsMonitor<TSettings> options, Expression<Func<TSettings, T>> expression, T value, ILogger logger = null) where TSettings : class where T : IComparable<T> =>
        MinMaxValue(options.CurrentValue, expression, true, value, false, default, logger);
    public static T MaxValue<TSettings, T>(this IOptionsMonitor<TSettings> options, Expression<Func<TSettings, T>> expression, T value, ILogger logger = null) where TSettings : class where T : IComparable<T> =>
        MinMaxValue(options.CurrentValue, expression, false, default, true, value, logger);
    public static T ClampValue<TSettings, T>(this IOptionsMonitor<TSettings> options, Expression<Func<TSettings, T>> expression, T min, T max, ILogger logger = null) where TSettings : class where T : IComparable<T> =>
        MinMaxValue(options.CurrentValue, expression, true, min, true, max, logger);
    private static T MinMaxValue<TSettings, T>(TSettings settings, Expression<Func<TSettings, T>> expression, bool minCheck, T minValue, bool maxCheck, T maxValue, ILogger logger = null) where TSettings : class where T : IComparable<T>
    {
        // The body must be a direct member access such as s => s.Timeout; a converted or computed
        // expression fails this cast with InvalidCastException.
        MemberExpression memberExpression = (MemberExpression)expression.Body;
        // For a nested path like s => s.Inner.Timeout this is the inner type's name, used only in
        // log messages.
        string containerName = memberExpression.Member.DeclaringType?.Name;
        string memberName = memberExpression.Member.Name;
        logger?.LogDebug("Try read setting {}.{}", containerName, memberName);
        Func<TSettings, T> memberAccessor = GetSettingsMemberAccessor(expression);
        T currentValue = memberAccessor(settings);
        logger?.LogTrace("Read setting {}.{} value as {}", containerName, memberName, currentValue);
        // The minimum is applied before the maximum. With bounds 5 and 60, a value of 0 becomes 5
        // and 100 becomes 60. With inverted bounds 10 and 5, a value of 7 is raised to 10 and then
        // cut to 5, so the maximum wins.
        if (minCheck && currentValue.CompareTo(minValue) < 0)
        {
            logger?.LogWarning("Setting {}.{} value too small. Limited as {}", containerName, memberName, minValue);
            currentValue = minValue;
        }
        if (maxCheck && currentValue.CompareTo(maxValue) > 0)
        {
            logger?.LogWarning("Setting {}.{} value too big. Limited as {}", containerName, memberName, maxValue);
            currentValue = maxValue;
        }
        return currentValue;
    }
    private static Func<TSettings, T> GetSettingsMemberAccessor<TSettings, T>(Expression<Func<TSettings, T>> expression) where TSettings : class where T : IComparable<T>
    {
        Delegate result;
        bool cacheHasResult;
        var cacheKey = (typeof(TSettings), typeof(T), expression.Body.ToString());
        // The lock covers only the lookup and the store; compilation runs outside it, so two
        // threads can compile the same expression and the later store wins, with equivalent
        // delegates.
        lock (_compiledExpressionsCache)
        {
            cacheHasResult = _compiledExpressionsCache.TryGetValue(cacheKey, out result);
        }
        if (!cacheHasResult)
        {
            result = expression.Compile();
            lock (_compiledExpressionsCache)
            {
                _compiledExpressionsCache[cacheKey] = result;
            }
        }
        // The cast holds because the key includes both generic types.
        return (Func<TSettings, T>)result;
    }
}
