/// <summary>
/// The hub an OblaniaClient session talks to; a handler names its session as Sender, and callers
/// find the device that failed by this long address.
/// </summary>
public partial class OblaniaClient
{
    public ulong LongAddress { get; set; }
}
