/// <summary>
/// Declares ReadMode, with cached and live values, and the lifecycle Phase values from Idle to
/// Stopped.
/// </summary>
public enum ReadMode
{
    Cached = 0,
    Live = 1
}

public enum Phase
{
    Idle = 0,
    Starting = 1,
    Running = 2,
    Stopping = 3,
    Stopped = 4
}
