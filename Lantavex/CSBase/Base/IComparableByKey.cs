using System;
using System.Linq.Expressions;

namespace Lantavex.Base
{
    /// <summary>
    /// An entity that can build a query predicate matching rows with the same key as itself.
    /// </summary>
    public interface IComparableByKey<T>
    {
        Expression<Func<T, bool>> GetKeyComparer();
    }
}
