using System.Collections.Generic;

namespace Lantavex.Base
{
    /// <summary>
    /// A dictionary whose indexer gives null for a missing key.
    /// </summary>
    public class NullingDictionary<TKey, TValue> : Dictionary<TKey, TValue> where TValue : struct
    {
        public new TValue? this[TKey key]
        {
            get { return TryGetValue(key, out TValue value) ? value : (TValue?)null; }
            set
            {
                if (value.HasValue)
                    base[key] = value.Value;
                else
                    Remove(key);
            }
        }
    }
}
