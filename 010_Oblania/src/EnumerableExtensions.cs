/*
 * Wraps a single value, including null, in a one-element sequence using Enumerable.Repeat.
 */
using System.Collections.Generic;
using System.Linq;

public static partial class EnumerableExtensions
{
    public static IEnumerable < T > AsSingleton < T > ( this T item )
    {
        return Enumerable . Repeat ( item , 1 ) ;
    }

}
