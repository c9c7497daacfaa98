using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Lantavex.Base
{
    /// <summary>
    /// An observable collection filled from a sequence at construction.
    /// </summary>
    public class ObservableRangeCollection<T> : ObservableCollection<T>
    {
        public ObservableRangeCollection(IEnumerable<T> collection) : base(collection)
        {
        }
    }
}
