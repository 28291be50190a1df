using System;
using System.Collections.Generic;
using System.Linq;

public static partial class EnumerableExtensions
{
    /// <summary>
    /// Transforms an enumerable collection using a given transformation function
    /// </summary>
    public static IEnumerable<R> TransformEnum<T, R>(this IEnumerable<T> this_obj, Func<T, R> transform)
    {
        // ToList runs the transform right away, so it runs once and not again on each enumeration.
        return this_obj.Select(transform).ToList();
    }

    /// <summary>
    /// Yields elements in order and keeps only the first element for each key that transform
    /// produces.
    /// </summary>
    public static IEnumerable<T> NOREPEATEnum<T, R>(this IEnumerable<T> this_obj, Func<T, R> transform)
    {
        HashSet<R> usedElems = new HashSet<R>();

        foreach (T elem in this_obj)
        {
            R resolved = transform(elem);
            //Skip elements whose key has already been seen
            if (usedElems.Add(resolved)) { }
            else { continue; }

            yield return elem;
        }
    }
}
