/*
 * Mutable holder that lets a reference-type value be shared and replaced through one object.
 */
namespace Csbehere.Utils
{
    public class ClassBox<T> where T : class
    {
        public T Value { get; set; }

        public ClassBox(T t)
        {
            Value = t;
        }

        public ClassBox()
        {
        }
    }
}
