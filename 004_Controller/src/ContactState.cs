/// <summary>
/// On is 0 here, unlike SwitchState where On is 1. Never cast between them.
/// </summary>
public enum ContactState
{
    /// <summary>
    /// Contact closure on
    /// </summary>
    [EnumLabel("Contact Closure On")]
    On = 0,

    /// <summary>
    /// Contact closure off
    /// </summary>
    [EnumLabel("Contact Closure Off")]
    Off = 1,
}
