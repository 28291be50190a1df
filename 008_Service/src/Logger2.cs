using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

/// <summary>
/// The service layer's log of timed operations: each scope logs its start, end and duration. As a profiler
/// (a publish's), it times one operation from its start and each named scope within it, and reports them.
/// </summary>
public class Logger2
{
    public static Logger2 Logger { get; } = new Logger2();

    private readonly object sync = new object();
    private readonly Stopwatch watch = new Stopwatch();
    private readonly List<KeyValuePair<string, TimeSpan>> scopes = new List<KeyValuePair<string, TimeSpan>>();
    private string operation;

    public IDisposable BeginScope(string name)
    {
        return new TraceScope(name);
    }

    /// <summary>Starts profiling the named operation (the scopes timed before are cleared).</summary>
    public void StartOperation(string name)
    {
        lock (sync)
        {
            operation = name;
            scopes.Clear();
            watch.Restart();
        }
    }

    /// <summary>A named scope of the operation: its time is recorded when it is disposed.</summary>
    public IDisposable TimeScope(string name)
    {
        return new ProfileScope(this, name);
    }

    /// <summary>Stops the operation's clock; the report: its total time, then each scope's time in the order they ended.</summary>
    public string StopAndReport()
    {
        lock (sync)
        {
            watch.Stop();
            return operation + ": " + watch.Elapsed.TotalSeconds.ToString("F3") + "s"
                + string.Concat(scopes.Select(s => Environment.NewLine + "  " + s.Key + ": " + s.Value.TotalSeconds.ToString("F3") + "s"));
        }
    }

    private sealed class ProfileScope : IDisposable
    {
        private readonly Logger2 profiler;
        private readonly string name;
        private readonly Stopwatch scopeWatch = Stopwatch.StartNew();

        public ProfileScope(Logger2 profiler, string name)
        {
            this.profiler = profiler;
            this.name = name;
        }

        public void Dispose()
        {
            lock (profiler.sync)
                profiler.scopes.Add(new KeyValuePair<string, TimeSpan>(name, scopeWatch.Elapsed));
        }
    }
}
