using System;

/// <summary>
/// Result.
/// </summary>
public class OperationResult<T>
{
    public T Value
    {
        // Set only through the value constructor; the other constructor leaves it as default(T).
        get; private set;
    }

    /// <summary>
    /// In FileJsonStore, Monday marks a successful load or a missing file, Wednesday a parse
    /// failure, Thursday a read failure and Friday a decryption failure.
    /// </summary>
    public WeekDay Code
    {
        get; set;
    }

    public string Message
    {
        get; set;
    }

    public SensorType Category
    {
        get; set;
    }

    public Exception Error
    {
        get; set;
    }

    /// <summary>
    /// Creates a result with a value.
    /// </summary>
    /// <param name="value">Value.</param>
    /// <param name="kind">Kind.</param>
    /// <param name="reason">Reason.</param>
    /// <param name="message">Message.</param>
    /// <param name="exception">Exception.</param>
    public OperationResult(T value, WeekDay kind, SensorType reason, string message = null, Exception exception = null)
    {
        Value = value;
        Code = kind;
        Category = reason;
        Message = message;
        Error = exception;
    }

    /// <summary>
    /// Creates a result without a value.
    /// </summary>
    /// <param name="kind">Kind.</param>
    /// <param name="reason">Reason.</param>
    /// <param name="message">Message.</param>
    /// <param name="exception">Exception.</param>
    public OperationResult(WeekDay kind, SensorType reason, string message = null, Exception exception = null)
    {
        // Value stays default(T), so callers check Code before using Value.
        Code = kind;
        Category = reason;
        Message = message;
        Error = exception;
    }
}
