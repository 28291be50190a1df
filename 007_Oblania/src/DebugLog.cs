/*
 * Keeps every debug entry in memory for the life of the process, forwards each to
 * AppLog.Instance.WriteDebug, and, while FileLoggingEnabled is true, appends each entry to
 * debug.log in an Oblania folder under the user profile. Flush appends the whole accumulated text
 * to that same file whatever FileLoggingEnabled says.
 */
using System;
using System.IO;

public static class DebugLog {
  private static readonly string LogFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Oblania");
  private static readonly string LogPath = Path.Combine(LogFolder, "debug.log");

  /// <summary>
  /// An entry is laid out as a blank line, the timestamp line, then the thread-tagged text line.
  /// </summary>
  private static readonly string LineFormat = Environment.NewLine + "{0}" + Environment.NewLine + "{1}" + Environment.NewLine;
  private const string FlushFormat = "Thread: {0}\t{1}";

  public static bool FileLoggingEnabled { get; set; }

  public static void WriteEntry(string text) {
    var flush = string.Format(FlushFormat, System.Threading.Thread.CurrentThread.ManagedThreadId, text);
    var line = string.Format(LineFormat, DateTime.Now, flush);
    // The accumulated text is never cleared here, so each Flush writes every entry made since
    // start-up.
    _saveLog += line;
    AppLog.Instance.WriteDebug(flush);
    // Opening the file per entry keeps nothing open between calls. The Oblania folder is created
    // first, since StreamWriter does not create folders.
    if(FileLoggingEnabled) { Directory.CreateDirectory(LogFolder); using(StreamWriter sw = new StreamWriter(LogPath, true)) sw.WriteLine(line); }
  }

  public static void WriteFormatted(string text, params string[] args) {
    WriteEntry(string.Format(text, args));
  }

  public static void Flush() {
    Directory.CreateDirectory(LogFolder);
    using(StreamWriter sw = new StreamWriter(LogPath, true)) sw.WriteLine(_saveLog);
  }

  private static string _saveLog = string.Empty;
}
