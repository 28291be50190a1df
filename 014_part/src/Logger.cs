using com.oblania.API.Interfaces;

internal class Logger : ILogger
{
    public void LogFormat(string message, params object[] args)
    {
        // LogFormat goes to the error level and LogEvent to the info level.
        Log.Instance.LogError(message, args);
    }

    public void LogEvent(string message, params object[] args)
    {
        Log.Instance.LogInfo(message, args);
    }
}
