/// <summary>
/// Logging contract taking a message with params arguments, at plain or warning level.
/// </summary>
public interface ILogger {
    void Log(string message, params object[] arguments);
    void LogWarning(string message, params object[] arguments);
}
