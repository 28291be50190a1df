using System;

/// <summary>
/// Outcome which holds either a value or an error
/// </summary>
/// <typeparam name="TValue"></typeparam>
/// <typeparam name="TError"></typeparam>
public interface IOutcome<out TValue, out TError>
{
    /// <summary>
    /// Exactly one of the two callbacks is meant to run, and its result is returned.
    /// </summary>
    TResult Match<TResult>(Func<TValue, TResult> onValue, Func<TError, TResult> onError);
}
