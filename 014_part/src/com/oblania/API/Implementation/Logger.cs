/*
 * Routes the API library's ILogger calls to AppLog.Instance: LogFormat writes at Error level,
 * LogEvent and Log at Info, and LogWarning at Warning.
 */
using com.oblania.API.Interfaces;

namespace com.oblania.API.Implementation;

internal class Logger : ILogger
{
    public void LogFormat(string message, params object[] args)
    {
        AppLog.Instance.Error(message, args);
    }

    public void LogEvent(string message, params object[] args)
    {
        AppLog.Instance.Info(message, args);
    }

    // The API library's ILogger (002): Log is the info entry.
    void ILogger.Log(string message, params object[] arguments) { LogEvent(message, arguments); }

    void ILogger.LogWarning(string message, params object[] arguments) { AppLog.Instance.Warning(message, arguments); }
}
