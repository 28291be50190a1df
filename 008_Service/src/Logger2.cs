using System;

/// <summary>
/// The service layer's log of timed operations: each scope logs its start, end and duration.
/// </summary>
public class Logger2
{
    public static Logger2 Logger { get; } = new Logger2();

    public IDisposable BeginScope(string name)
    {
        return new TraceScope(name);
    }
}
