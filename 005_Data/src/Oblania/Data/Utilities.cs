using System;
using System.Collections.Generic;
namespace Oblania.Data
{
    public static class Utilities
    {
        #region Methods

        /// <summary>
        /// Simple, slow bubble sort method to allow us to sort a list on iPhones.  The .NET CF doesn't implement "sort", although it has a comparer built in.
        /// </summary>
        /// <typeparam name="TSource">Source of keys</typeparam>
        /// <typeparam name="TValue">Type of key</typeparam>
        /// <param name="source">Source items</param>
        /// <param name="selector">Selects the key</param>
        public static void Sort<TSource, TValue>(this IList<TSource> source, Func<TSource, TValue> selector)
        {
            // Each outer pass moves the largest key among the first i+1 items to index i. Cost is
            // O(n²). An empty list does not enter the loop.
            for (int i = source.Count - 1; i >= 0; i--)
                for (int j = 1; j <= i; j++)
                {
                    TSource o1 = source[j - 1];
                    TSource o2 = source[j];
                    TValue val1 = selector(o1);
                    TValue val2 = selector(o2);
                    // Comparer<TValue>.Default needs TValue to be comparable. Null keys order
                    // first.
                    System.Collections.Generic.Comparer<TValue> Comparer = Comparer<TValue>.Default;
                    // Only strictly greater pairs move, so items with equal keys keep their order.
                    if (Comparer.Compare(val1, val2) > 0)
                    {
                        // Removing o1 shifts o2 down to j-1; inserting at j then places o1 after
                        // it.
                        source.Remove(o1);
                        source.Insert(j, o1);
                    }
                }
        }
        #endregion
    }
}
