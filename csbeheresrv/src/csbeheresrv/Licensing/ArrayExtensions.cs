/*
 * Concat copies any number of arrays back to back into one new array. Split cuts an array at index
 * into two new arrays, the first holding the elements before index.
 */
using System.Linq;

namespace csbeheresrv.Licensing
{
    static class ArrayExtensions
    {
        public static T[] Concat<T>(params T[][] args)
        {
            var res = new T[args.Sum(arr => arr.Length)];
            int offset = 0;
            foreach (var arr in args)
            {
                arr.CopyTo(res, offset);
                offset += arr.Length;
            }

            return res;
        }

        public static void Split<T>(T[] array, int index, out T[] first, out T[] second)
        {
            first = array.Take(index).ToArray();
            second = array.Skip(index).ToArray();
        }
    }
}
