using Oblania.Controller.Request;
using Oblania.Controller.Response;
using Oblania.Types;

/// <summary>
/// Builds arrays indexed by entry position, sized by the total given in the first reply received.
/// </summary>
public class EntryListHandler : GenericMultiPartResponseHandler
{
    public DeviceInfo[] Entries;

    public byte[] Flags;

    public ProtocolEnums.DeviceFamilyType[] Families;

    private int receivedCount;

    private bool[] received;

    public EntryListHandler()
    {
        Entries = new DeviceInfo[0];
        Flags = new byte[0];
        Families = new ProtocolEnums.DeviceFamilyType[0];
        received = new bool[0];
        receivedCount = 0;
    }


    internal override void HandleResponse(MessageHeader header, EntryListMessage response)
    {
        if (receivedCount == 0)
        {
            Diagnostics2.Logger.pfdoviqjrw("Total: " + response.mtgtqqoqgw);
            // Only the first reply sets the size; totals in later replies are not used to resize.
            Entries = new DeviceInfo[response.mtgtqqoqgw];
            Flags = new byte[response.mtgtqqoqgw];
            Families = new ProtocolEnums.DeviceFamilyType[response.mtgtqqoqgw];
            received = new bool[response.mtgtqqoqgw];
        }
        // Indexes beyond the allocated size are dropped and do not count towards completion.
        if (response.mtgtqqoqgx < Entries.Length && !received[response.mtgtqqoqgx])
        {
            received[response.mtgtqqoqgx] = true;
            Entries[response.mtgtqqoqgx] = response.mtgtqqoqgy;
            Flags[response.mtgtqqoqgx] = Entries[response.mtgtqqoqgx].ygllqrmdkk.Selector;
            Families[response.mtgtqqoqgx] = Entries[response.mtgtqqoqgx].ygllqrmdkk.Family;
            // The flag byte is moved into Flags and cleared in the stored entry.
            Entries[response.mtgtqqoqgx].ygllqrmdkk.Selector = 0;
            receivedCount++;
        }
        // A total of zero completes on the first reply, which leaves the arrays empty.
        if (receivedCount >= response.mtgtqqoqgw)
        {
            MarkResponseReceived(SuccessStatus);
        }
    }
}
