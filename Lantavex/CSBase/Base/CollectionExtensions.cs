using System;
using System.Collections.Generic;

namespace Lantavex.Base
{
    public static class CollectionExtensions
    {
        /// <summary>
        /// Returns the value stored under the key, first storing a new one when the key is missing.
        /// </summary>
        public static TValue GetOrCreate<TKey, TValue>(this IDictionary<TKey, TValue> dict, TKey key) where TValue : new()
        {
            TValue val;
            if (!dict.TryGetValue(key, out val))
            {
                val = new TValue();
                dict.Add(key, val);
            }
            return val;
        }
    }
}
