/// <summary>
/// Lists the states of a sync; Idle is zero, which makes it the enum's default value.
/// </summary>
public enum SyncState
{
    Idle = 0,
    Running = 1,
    Paused = 2,
    Failed = 3,
    Completed = 4,
}
