using System.Collections.Generic;

namespace Lantavex.Base
{
    /// <summary>
    /// An ordered list of key-value pairs (e.g. the items of a combo box), filled by collection initializer.
    /// </summary>
    public class KeyValueList<TKey, TValue> : List<KeyValuePair<TKey, TValue>>
    {
        public void Add(TKey key, TValue value) => Add(new KeyValuePair<TKey, TValue>(key, value));
    }
}
