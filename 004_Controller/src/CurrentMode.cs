/// <summary>
/// CurrentSink is 0, so an unset mode reads as sink.
/// </summary>
public enum CurrentMode
{
    /// <summary>
    /// Current sink
    /// </summary>
    [EnumLabel("Current Sink")]
    CurrentSink = 0,

    /// <summary>
    /// Current source
    /// </summary>
    [EnumLabel("Current Source")]
    CurrentSource = 1,
}
