using System;

using Oblania.Generated;

using Oblania.Utils.Reporting;

/// <summary>
/// Describes an error
/// </summary>
public interface IErrorDescriber
{
    string Describe();
}

/// <summary>
/// Error information
/// </summary>
public interface IErrorInfo : IErrorDescriber
{
    /// <summary>
    /// ErrorString
    /// </summary>
    [System.Obsolete("Method deprecated. Please use ErrorCondition() and use Oblania.UI.ErrorStringHelper class to generate strings.")]
    String ErrorString { get; }

    /// <summary>
    /// Last status
    /// </summary>
    OblaniaStatus LastException { get; }
    /// <summary>
    /// Error condition
    /// </summary>
    ErrorCondition Condition { get; set; }
    /// <summary>
    /// Title
    /// </summary>
    String Title { get; }
    /// <summary>
    /// Summary
    /// </summary>
    String Summary { get; }
    /// <summary>
    /// Detail
    /// </summary>
    String Detail { get; }
    /// <summary>
    /// Cause
    /// </summary>
    String Cause { get; }
    /// <summary>
    /// Remedy
    /// </summary>
    String Remedy { get; }
    /// <summary>
    /// Hint
    /// </summary>
    String Hint { get; }
    /// <summary>
    /// Instructions
    /// </summary>
    String Instructions { get; }
    /// <summary>
    /// Short message
    /// </summary>
    String ShortMessage { get; }
    /// <summary>
    /// Long message
    /// </summary>
    String LongMessage { get; }
    /// <summary>
    /// Explanation
    /// </summary>
    String Explanation { get; }
    /// <summary>
    /// Reference
    /// </summary>
    String Reference { get; }
    /// <summary>
    /// Category
    /// </summary>
    String Category { get; }
    /// <summary>
    /// Severity
    /// </summary>
    String Severity { get; }
}

/// <summary>
/// Error information wrapping an inner error
/// </summary>
/// <typeparam name="TInner"></typeparam>
public interface IWrappedErrorInfo<TInner> : IErrorInfo, IErrorDescriber where TInner : IErrorDescriber
{
    /// <summary>
    /// The inner error only has to be describable, so wrappers can nest any IErrorDescriber.
    /// </summary>
    TInner Inner { get; }
}
