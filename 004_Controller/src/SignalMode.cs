/// <summary>
/// Explicit values fix each member's number even if members are reordered.
/// </summary>
public enum SignalMode
{
    /// <summary>
    /// 0-10V
    /// </summary>
    [EnumLabel("0-10V")]
    Voltage0To10 = 0,

    /// <summary>
    /// Contact closure
    /// </summary>
    [EnumLabel("Contact Closure")]
    ContactClosure = 1,

    /// <summary>
    /// 0-24V
    /// </summary>
    [EnumLabel("0-24V")]
    Voltage0To24 = 2,
}
