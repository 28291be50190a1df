using System;
// The version a device record carries (major, minor, patch and build text): 010's FirmwareVersion2.
using AddressValue = FirmwareVersion2;

public class DeviceInfoHandler5 : ResponseHandler
{
    private mnpsnfkcsr record;

    public mnpsnfkcsr Record
    {
        get { return record; }
        private set { record = value; }
    }

    /// <summary>
    /// Writes into the current Record, which a later reply will replace.
    /// </summary>
    public void SetPayload(AddressValue address)
    {
        Record.anfpxweryw = address;
    }

    public string Description
    {
        // Throws if Record or its address is null; trailing NUL padding is removed from the ASCII
        // text.
        get
        {
            return string.Format(StringTable.Resolve(111),
                this.Record.anfpxweryw.hgxnllquat,
                this.Record.anfpxweryw.hgxnllquau,
                this.Record.anfpxweryw.hgxnllquav,
                System.Text.Encoding.ASCII.GetString(this.Record.anfpxweryw.hgxnllquaw).Trim('\0'));
        }
    }

    public DeviceInfoHandler5()
    {
        Record = new mnpsnfkcsr();
    }

    internal override void HandleResponse(ResponseHeader header, AddressIndexPayload response)
    {
        Record = response.qraduorpdm;
        CheckRecord(Record);
    }

    internal override void HandleResponse(ResponseHeader header, mnpsnfkbwc response)
    {
        Record = response.ecufnwrqxr;
        CheckRecord(Record);
    }

    /// <summary>
    /// A record whose formatted address contains the marker string is reported as DFU mode, not
    /// success.
    /// </summary>
    private void CheckRecord(mnpsnfkcsr deviceRecord)
    {
        if (kltrackrck.wxwowevsii(deviceRecord.anfpxweryw).Contains(StringTable.Resolve(127)))
        {
            this.UpdateStatus(new Oblania.Generated.OblaniaStatus(ProtocolEnums.OblaniaStatusCode.DFU_MODE, 0));
        }
        else
        {
            this.UpdateStatus(unnshajbiv.Success);
        }
    }
}
