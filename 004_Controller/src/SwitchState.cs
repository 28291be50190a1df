/// <summary>
/// A two-state switch, where Off is 0 and the default value.
/// </summary>
public enum SwitchState
{
    Off = 0,
    On = 1,
}
