namespace Lantavex.Entity
{
    /// <summary>
    /// An entity that tells whether another instance has the same database key, and builds the
    /// query predicate for that key.
    /// </summary>
    public interface IKeyEquatable<T> : Lantavex.Base.IComparableByKey<T>
    {
        bool KeyEquals(T other);
    }
}
