using System;
using System.Collections.Generic;
using System.Linq;

public static partial class EnumerableExtensions
{
    public static IEnumerable<R> SelectToList<T, R>(this IEnumerable<T> items, Func<T, R> m)
    {
        // Evaluates immediately, unlike Select, so m runs once per item at the time of the call.
        return items.Select(m).ToList();
    }

    /// <summary>
    /// Returns a list with distinct T. This determines if they are the same by comparing the result of m
    /// then making sure it hasn't ben seen before with a hash set.  The function allows for you to specify
    /// what parts of the object are the same or unique.
    /// </summary>
    public static IEnumerable<T> DistinctBy<T, R>(this IEnumerable<T> items, Func<T, R> m)
    {
        HashSet<R> seenSet = new HashSet<R>();
        foreach (var item in items)
        {
            // Keeps the first item for each key and preserves order. Evaluation is deferred until
            // the result is enumerated.
            if (seenSet.Add(m(item)))
                yield return item;
        }
    }
}
