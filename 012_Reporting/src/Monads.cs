/*
 * A two-case outcome type: Left holds a value and its Match always calls the left function, while
 * Either holds an error and always calls the right one. Every extension here works only through
 * Match. Each maps, chains, tests or unpacks whichever side is present and passes the other side
 * through, rebuilt with the new type parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public static class EitherExtensions
{
    public static void Iterate<A, E>(this IOutcome<A, E> self, Action<A> left, Action<E> right)
    {
        // Match must return something, so each branch runs its action and returns a null that is
        // discarded.
        self.Match<object>(
            l => { left(l); return null; }, 
            r => { right(r); return null; });
    }

    public static IOutcome<B, E> MapLeft<A, E, B>(this IOutcome<A, E> self, Func<A, B> f)
    {
        return self.Match<IOutcome<B, E>>(
            l => new Left<B, E>(f(l)), 
            r => new Either<B, E>(r));
    }

    public static IOutcome<B, D> Bimap<A, B, C, D>(this IOutcome<A, C> self, Func<A, B> f, Func<C, D> g)
    {
        return self.Match<IOutcome<B, D>>(
            l => new Left<B, D>(f(l)),
            r => new Either<B, D>(g(r)));
    }

    public static IOutcome<B, E> BindLeft<A, E, B>(this IOutcome<A, E> self, Func<A, IOutcome<B, E>> f)
    {
        // A value goes to f and f's outcome is returned unchanged, so an error from f ends the
        // chain; an incoming error is rebuilt with the new value type.
        return self.Match<IOutcome<B, E>>(f, r => new Either<B, E>(r));
    }

    public static IOutcome<A, B> BindRight<A, E, B>(this IOutcome<A, E> self, Func<E, IOutcome<A, B>> f)
    {
        // Errors go to f, which may recover into a Left or produce a new error type; values are
        // only re-wrapped.
        return self.Match<IOutcome<A, B>>(l => new Left<A, B>(l), f);
    }

    public static bool IsLeft<A, E>(this IOutcome<A, E> self)
    {
        return self.Match(l => true, r => false);
    }

    public static bool IsRight<A, E>(this IOutcome<A, E> self)
    {
        return self.Match(l => false, r => true);
    }

    public static IEnumerable<A> LeftValues<A, E>(this IOutcome<A, E> self)
    {
        return self.Match(l => Enumerable.Repeat(l, 1), r => Enumerable.Empty<A>());
    }

    public static IEnumerable<E> RightValues<A, E>(this IOutcome<A, E> self)
    {
        return self.Match(l => Enumerable.Empty<E>(), r => Enumerable.Repeat(r, 1));
    }

    public static IEnumerable<E> SelectRightValues<A, E>(this IEnumerable<IOutcome<A, E>> self)
    {
        return self.SelectMany(s => s.RightValues());
    }

    public static IEnumerable<A> SelectLeftValues<A, E>(this IEnumerable<IOutcome<A, E>> self)
    {
        // Keeps only the values: [Left 1, Either "x", Left 2] yields 1, 2.
        return self.SelectMany(s => s.LeftValues());
    }

    public static IOutcome<A, E> ToLeft<A, E>(this A value)
    {
        return new Left<A, E>(value);
    }

    public static IOutcome<A, E> ToRight<A, E>(this E error)
    {
        return new Either<A, E>(error);
    }

}

public class Left<A, E> : IOutcome<A, E>
{
    public A Value { get; private set; }

    public Left(A value)
    {
        Value = value;
    }

    public D Match<D>(Func<A, D> left, Func<E, D> right)
    {
        return left(Value);
    }

}

/// <summary>
/// Error case: Match always calls the right function and never the left.
/// </summary>
public class Either<A, E> : IOutcome<A, E>
{
    public E Error { get; private set; }

    public Either(E error)
    {
        Error = error;
    }

    public D Match<D>(Func<A, D> left, Func<E, D> right)
    {
        return right(Error);
    }
}
