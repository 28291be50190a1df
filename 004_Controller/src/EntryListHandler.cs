/*
 * Assembles a list of device entries sent as indexed parts. The arrays are sized from the Total of
 * a part that arrives while nothing is stored yet. Each accepted part fills one slot in three
 * parallel arrays, and success is reported once the number of stored slots reaches Total.
 */
using Oblania.Controller.Request;
using Oblania.Controller.Response;
using Oblania.Types;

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
        // Allocation repeats while receivedCount is zero, so each out-of-range part that arrives
        // before the first stored one sizes the arrays again.
        if (receivedCount == 0)
        {
            Diagnostics2.Logger.InfoFormat("Total: " + response.Total);
            Entries = new DeviceInfo[response.Total];
            Flags = new byte[response.Total];
            Families = new ProtocolEnums.DeviceFamilyType[response.Total];
            received = new bool[response.Total];
        }
        // Parts whose index lies outside the arrays, or whose slot is already filled, are dropped
        // without counting.
        if (response.Index < Entries.Length && !received[response.Index])
        {
            received[response.Index] = true;
            Entries[response.Index] = response.Entry;
            Flags[response.Index] = Entries[response.Index].FamilySetting.Selector;
            Families[response.Index] = Entries[response.Index].FamilySetting.Family;
            // The selector is zeroed only after Flags has taken it; the family, copied into
            // Families, also stays in the entry.
            Entries[response.Index].FamilySetting.Selector = 0;
            receivedCount++;
        }
        // With Total 3 and indexes 0, 2, 2, 1, the repeat of 2 is dropped and the fourth part
        // completes the list; a first part with Total 0 completes at once.
        if (receivedCount >= response.Total)
        {
            MarkResponseReceived(SuccessStatus);
        }
    }
}
