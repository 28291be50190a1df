using System;
using System.Diagnostics;

/// <summary>
/// The body RegistrationClient sends to api/n4/v1/register: the device's id, name and type.
/// </summary>
public class DeviceKey<TId, TName, TType>
{
    public DeviceKey(TId deviceId, TName deviceName, TType deviceType)
    {
        DeviceId = deviceId;
        DeviceName = deviceName;
        DeviceType = deviceType;
    }

    public TId DeviceId { get; set; }
    public TName DeviceName { get; set; }
    public TType DeviceType { get; set; }
}

/// <summary>
/// The sync service's log; AppLogger.Logger.Information writes to the trace listeners.
/// </summary>
public static class AppLogger
{
    private static readonly SyncLogger logger = new SyncLogger();

    public static SyncLogger Logger { get { return logger; } }

    public class SyncLogger
    {
        public void Information(string message)
        {
            Trace.TraceInformation(message);
        }
    }
}

/// <summary>
/// Logs the start of a named sync operation and, when disposed, its end and duration.
/// </summary>
public sealed class OperationScope : IDisposable
{
    private readonly string name;
    private readonly Stopwatch watch = Stopwatch.StartNew();

    public OperationScope(string name)
    {
        this.name = name;
        AppLogger.Logger.Information(name + " started");
    }

    public void Dispose()
    {
        AppLogger.Logger.Information(name + " finished in " + watch.ElapsedMilliseconds + " ms");
    }
}
