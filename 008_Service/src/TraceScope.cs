using System;
using System.Diagnostics;

/// <summary>
/// Logs the start and end of a named operation (with its duration) to the application log.
/// </summary>
public sealed class TraceScope : IDisposable
{
    private readonly string name;
    private readonly Stopwatch watch = Stopwatch.StartNew();

    public TraceScope(string name)
    {
        this.name = name;
        AppLog.Default.Debug("> {0}", name);
    }

    public void Dispose()
    {
        AppLog.Default.Debug("< {0} ({1} ms)", name, watch.ElapsedMilliseconds);
    }
}
