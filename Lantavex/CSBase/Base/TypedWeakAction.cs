namespace Lantavex.Base
{
    /// <summary>
    /// A weakly held callback taking one argument.
    /// </summary>
    public abstract class TypedWeakAction<T>
    {
        public abstract void Invoke(T argument);
    }
}
