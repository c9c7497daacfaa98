/*
 * Compares arrays by length and element values instead of by reference, so arrays can act as keys
 * in dictionaries and sets.
 */
using System;
using System.Collections.Generic;

namespace Commoncs.Utils
{
    public class ArrayEqualityComparer<T> : IEqualityComparer<T[]>
    {
        public bool Equals(T[] x, T[] y)
        {
            // A null on either side, even on both, counts as unequal.
            if (x == null || y == null || x.Length != y.Length)
            {
                return false;
            }

            for (int i = 0; i < x.Length; i++)
            {
                if (!x[i].Equals(y[i]))
                {
                    return false;
                }
            }

            return true;
        }

        public int GetHashCode(T[] obj)
        {
            unchecked
            {
                int hash = 17;
                for (int i = 0; i < obj.Length; i++)
                {
                    // For int {1, 2}: 17*23+1 = 392, then 392*23+2 = 9018; unchecked lets bigger
                    // results wrap.
                    hash = hash * 23 + obj[i].GetHashCode();
                }

                return hash;
            }
        }
    }
}
