using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Lantavex.UI.Desktop
{
    public static class EnumerableExtensions
    {
        /// <summary>
        /// The items in a new collection that bindings can watch.
        /// </summary>
        public static ObservableCollection<T> ToObservableCollection<T>(this IEnumerable<T> source)
        {
            return new ObservableCollection<T>(source);
        }
    }
}
