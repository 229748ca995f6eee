/*
 * Dictionary helpers: GetValueOrDefault gives the value of a key, or the given default when the
 * dictionary lacks the key.
 */
using System.Collections.Generic;

public static class DictionaryExtensions
{
    public static TValue GetValueOrDefault<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key, TValue defaultValue)
    {
        TValue value;
        if (dictionary.TryGetValue(key, out value))
        {
            return value;
        }
        return defaultValue;
    }
}
