using System;
using System.Diagnostics;
using System.IO;

/// <summary>
/// Where AppLog writes: File appends to Oblania\DesignStudio.log in the user profile (the folder
/// DebugLog writes debug.log to); Debug writes to the debugger trace.
/// </summary>
public enum LogOutput
{
    Debug,
    File
}

/// <summary>
/// The application log. ArgumentParser.Main initializes it once at start; until then, and with
/// LogOutput.Debug, entries go to the debugger trace.
/// </summary>
public sealed class AppLog
{
    private static readonly AppLog instance = new AppLog();
    private readonly object sync = new object();
    private LogOutput output = LogOutput.Debug;
    private string logPath;

    public static AppLog Instance { get { return instance; } }
    public static AppLog Logger { get { return instance; } }
    public static AppLog Default { get { return instance; } }

    public static void Initialize(LogOutput output)
    {
        if (output == LogOutput.File)
        {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Oblania");
            Directory.CreateDirectory(folder);
            instance.logPath = Path.Combine(folder, "DesignStudio.log");
        }
        instance.output = output;
    }

    public void WriteDebug(string text) { Write("DEBUG", text); }
    public void WriteLine(string format, params object[] args) { Write("INFO", Format(format, args)); }
    public void Debug(string format, params object[] args) { Write("DEBUG", Format(format, args)); }
    public void Verbose(string format, params object[] args) { Write("VERBOSE", Format(format, args)); }
    public void Info(string format, params object[] args) { Write("INFO", Format(format, args)); }
    // Writes an info entry, as Info does.
    public void Write(string format, params object[] args) { Info(format, args); }
    public void Warning(string format, params object[] args) { Write("WARN", Format(format, args)); }
    public void Error(string format, params object[] args) { Write("ERROR", Format(format, args)); }

    private static string Format(string format, object[] args)
    {
        return (args == null || args.Length == 0) ? format : string.Format(format, args);
    }

    private void Write(string level, string text)
    {
        string line = string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} {1} [{2}] {3}", DateTime.Now, level, System.Threading.Thread.CurrentThread.ManagedThreadId, text);
        if (output == LogOutput.File && logPath != null)
        {
            lock (sync)
            {
                File.AppendAllText(logPath, line + Environment.NewLine);
            }
        }
        else
        {
            Trace.WriteLine(line);
        }
    }
}
