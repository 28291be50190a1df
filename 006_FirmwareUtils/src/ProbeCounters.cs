/// <summary>
/// Carries two settable values, Ticks and Retries, each stored in its own private field with no
/// checks or limits.
/// </summary>
public class ProbeCounters
{
    private ulong deviceAddress;
    private int deviceOrLineNumber;
    public ulong Ticks
    {
        get { return this.deviceAddress; }
        set { this.deviceAddress = value; }
    }
    public int Retries
    {
        get { return this.deviceOrLineNumber; }
        set { this.deviceOrLineNumber = value; }
    }
}
