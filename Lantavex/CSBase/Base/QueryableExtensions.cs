using System.Linq;

namespace Lantavex.Base
{
    public static class QueryableExtensions
    {
        /// <summary>
        /// The query without its null items (e.g. empty optional navigation properties).
        /// </summary>
        public static IQueryable<T> EnsureNotNull<T>(this IQueryable<T> source) where T : class
        {
            return source.Where(i => i != null);
        }
    }
}
