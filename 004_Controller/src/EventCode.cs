/// <summary>
/// Event codes numbered 0 to 11, with Unknown as the zero default.
/// </summary>
public enum EventCode
{
    Unknown = 0,
    Started = 1,
    Ready = 2,
    Connecting = 3,
    Disconnected = 4,
    Reconnecting = 5,
    Error = 6,
    Timeout = 7,
    Busy = 8,
    Idle = 9,
    Restarting = 10,
    Shutdown = 11,
}
