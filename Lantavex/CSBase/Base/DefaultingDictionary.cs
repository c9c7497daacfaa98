using System.Collections.Generic;

namespace Lantavex.Base
{
    /// <summary>
    /// A dictionary whose indexer gives DefaultValue for a missing key.
    /// </summary>
    public class DefaultingDictionary<TKey, TValue> : Dictionary<TKey, TValue>
    {
        public TValue DefaultValue { get; }

        public DefaultingDictionary(TValue defaultValue = default(TValue))
        {
            DefaultValue = defaultValue;
        }

        public new TValue this[TKey key]
        {
            get { return TryGetValue(key, out TValue value) ? value : DefaultValue; }
            set { base[key] = value; }
        }
    }
}
