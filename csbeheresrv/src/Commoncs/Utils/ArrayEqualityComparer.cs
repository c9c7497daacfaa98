/*
 * Compares arrays element by element, so arrays with equal contents can act as keys in hashed
 * collections.
 */
using System.Collections.Generic;

namespace Commoncs.Utils
{
    public class ArrayEqualityComparer<T> : IEqualityComparer<T[]>
    {
        public bool Equals(T[] x, T[] y)
        {
            // Two null arrays count as unequal, unlike plain reference equality.
            if (x == null || y == null || x.Length != y.Length)
            {
                return false;
            }

            for (int i = 0; i < x.Length; ++i) {
                if (!x[i].Equals(y[i]))
                {
                    return false;
                }
            }
            return true;
        }

        public int GetHashCode(T[] obj)
        {
            int result = 17;
            for (int i = 0; i < obj.Length; ++i) {
                // The hash depends on element order. For the int array {1,2} it is (17*23+1)*23+2
                // = 9018.
                result = result * 23 + obj[i].GetHashCode();
            }
            return result;
        }
    }
}
