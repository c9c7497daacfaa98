namespace Lantavex.Entity
{
    /// <summary>
    /// An entity that tells whether another instance has the same database key.
    /// </summary>
    public interface IKeyEquatable<T>
    {
        bool KeyEquals(T other);
    }
}
