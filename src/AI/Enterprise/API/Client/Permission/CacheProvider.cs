/*
 * Caches values in the process-wide MemoryCache.Default with absolute expiry, which is one day
 * unless a span is given. The Get overloads read through TryGet; on a miss they run the caller's
 * factory and store its result via Set, so entries are shared with any other code that uses the
 * default cache.
 */
using AI.Enterprise.Security.Caching;
using System;
using System.Runtime.Caching;
using System.Threading.Tasks;

namespace AI.Enterprise.API.Client.Permission;

public sealed class CacheProvider : ICacheProvider
{
    private readonly TimeSpan _expiresTimeout = TimeSpan.FromDays(1);
    private readonly MemoryCache _memoryCache = MemoryCache.Default;

    public T Get<T>(string key)
    {
        TryGet<T>(key, out var value);
        return value;
    }

    public T Get<T>(string key, Func<T> getEntries)
    {
        if (!TryGet<T>(key, out var value))
        {
            value = getEntries();
            Set<T>(key, value);
        }

        return value;
    }

    public async Task<T> GetAsync<T>(string key, Func<Task<T>> getEntries)
    {
        if (TryGet<T>(key, out var result))
        {
            return result;
        }

        result = await getEntries();

        Set<T>(key, result);

        return result;
    }

    public bool TryGet<T>(string key, out T entry)
    {
        entry = default;

        try
        {
            var item = _memoryCache[key];
            if (item is null) return false;

            // A stored value of another type makes the cast throw, and that is reported as a miss
            // rather than raised.
            entry = (T)item;

            return entry != null;
        }
        catch (InvalidCastException)
        {
            return false;
        }
    }

    public void Set<T>(string key, T entry)
    {
        // Null results are not stored, so a factory that returns null runs again on every Get.
        if (entry is null)
        {
            return;
        }

        // MemoryCache.Add keeps any existing entry under the same key, so a later Set neither
        // refreshes nor replaces it.
        _memoryCache.Add(key, entry, DateTimeOffset.UtcNow.Add(_expiresTimeout), null);
    }

    public void Set<T>(string key, T entry, TimeSpan expiration)
    {
        _memoryCache.Add(key, entry, DateTimeOffset.UtcNow.Add(expiration), null);
    }

    public void Remove(params string[] keys)
    {
        foreach (var key in keys)
        {
            _memoryCache.Remove(key);
        }
    }

}
