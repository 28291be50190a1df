/// <summary>
/// SatelliteCloudPublisher's logging: a trace line of the application log, and a named operation
/// logged with its duration (TraceScope) in the controller layer's log.
/// </summary>
public static class PublisherLog
{
    public static void Trace(this AppLog log, string format, params object[] args)
    {
        log.Debug(format, args);
    }

    public static void LogDebug(this AppLog log, string format, params object[] args)
    {
        log.Debug(format, args);
    }
}

namespace Diagnostics2
{
    public static class MessageLogger
    {
        public static TraceScope Log(string operation)
        {
            return new TraceScope(operation);
        }
    }

    /// <summary>The hubs' data publish's named steps, each logged with its duration (TraceScope).</summary>
    public static class Default
    {
        public static TraceScope GetScopedDeadline(string operation)
        {
            return new TraceScope(operation);
        }
    }
}
