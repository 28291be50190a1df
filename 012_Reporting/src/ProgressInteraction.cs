using System;

/// <summary>
/// Receives the object that raised the error together with the exception.
/// </summary>
public delegate void ErrorHandler(
    object sender, Exception exception
);

/// <summary>
/// Report exception
/// </summary>
public delegate void ErrorFilterHandler(
    ErrorReporter er, DeferredCall step, Exception reason, ref bool isException
);

/// <summary>
/// Validate exception
/// </summary>
public delegate void ItemFilterHandler(
    ErrorReporter er, DeferredCall step, ref bool isException
);

/// <summary>
/// Invalidate exception
/// </summary>
public delegate void ItemHandler(
    ErrorReporter er, DeferredCall step
);

public delegate void ValueHandler(object context);

public delegate void ParamHandler(ParamSource source, object context);

/// <summary>
/// Network status notification
/// </summary>
public delegate void ArgsHandler(object context, NetworkStatusEventArgs eventArgs);

/// <summary>
/// Message log
/// </summary>
public interface IMessageLog
{
    void Write();
    /// <summary>
    /// Write and WriteFormatted both take a format string with arguments; how they differ is left
    /// to implementers.
    /// </summary>
    void Write(string format, params object[] args);
    void WriteFormatted(string format, params object[] args);
}

/// <summary>
/// Block of data
/// </summary>
public interface IDataBlock : IDisposable
{
    byte[] Data { get; }
}

/// <summary>
/// Source of data blocks
/// </summary>
public interface IBlockSource
{
    /// <summary>
    /// Size is the requested byte count; whether Data has exactly this length is left to
    /// implementers.
    /// </summary>
    IDataBlock OpenBlock(int size);
}

/// <summary>
/// Value lookup
/// </summary>
public interface IValueLookup : IDisposable
{
    /// <summary>
    /// Follows the Try pattern: returns false when the key is missing, and the value is then not
    /// meaningful.
    /// </summary>
    bool TryLookup(string key, out string value);
}

/// <summary>
/// Trace context
/// </summary>
public interface ITraceContext
{
    void SetName(string name);
    void SetTag(string tag);
    void SetSource(string source);
    /// <summary>
    /// The scope lasts until the returned object is disposed.
    /// </summary>
    IDisposable BeginScope(string scopeName);
    string CurrentName();
}
