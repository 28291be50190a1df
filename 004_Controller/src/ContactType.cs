/// <summary>
/// NormallyOpen is 0, so an unset type reads as NormallyOpen.
/// </summary>
public enum ContactType
{
    /// <summary>
    /// Normally Open
    /// </summary>
    [EnumLabel("Normally Open")]
    NormallyOpen = 0,

    /// <summary>
    /// Normally Closed
    /// </summary>
    [EnumLabel("Normally Closed")]
    NormallyClosed = 1,
}
