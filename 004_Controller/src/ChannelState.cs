/// <summary>
/// Channel lifecycle states, numbered from Off through Faulted in sequence.
/// </summary>
public enum ChannelState
{
    Off = 0,
    Starting = 1,
    Running = 2,
    Stopping = 3,
    Faulted = 4,
}
