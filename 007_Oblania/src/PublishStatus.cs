/// <summary>
/// How a publish (or the step that waits on one: a device replacement, a channel change, a hub connection)
/// ended: not yet known, done, or passed over by the installer; Dirty: changed since it was last published
/// (PublishStateToVisibilityConverter hides its marks then).
/// </summary>
public enum PublishStatus
{
    Unknown,
    Success,
    Ignored,
    Dirty
}
