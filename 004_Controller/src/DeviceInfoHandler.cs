/*
 * Holds the version record a device reports and checks it for DFU mode. Either reply kind replaces
 * the whole record and then runs CheckRecord. CheckRecord reports DFU_MODE when the version text
 * contains a marker string, and success otherwise. Description formats the record that is
 * currently held.
 */
using System;
// The version a device record carries (major, minor, patch and build text): 010's FirmwareVersion2.
using AddressValue = FirmwareVersion2;

public class DeviceInfoHandler5 : ResponseHandler
{
    private DeviceVersionRecord record;

    public DeviceVersionRecord Record
    {
        get { return record; }
        private set { record = value; }
    }

    public void SetPayload(AddressValue address)
    {
        // This writes into whichever record is held now, either the empty one from the constructor
        // or the last one received.
        Record.Version = address;
    }

    public string Description
    {
        get
        {
            return string.Format(StringTable.Resolve(111),
                this.Record.Version.Major,
                this.Record.Version.Minor,
                this.Record.Version.Patch,
                System.Text.Encoding.ASCII.GetString(this.Record.Version.Build).Trim('\0'));
        }
    }

    public DeviceInfoHandler5()
    {
        Record = new DeviceVersionRecord();
    }

    internal override void HandleResponse(ResponseHeader header, AddressIndexPayload response)
    {
        Record = response.Record;
        CheckRecord(Record);
    }

    internal override void HandleResponse(ResponseHeader header, DeviceVersionReply response)
    {
        Record = response.Record;
        CheckRecord(Record);
    }

    private void CheckRecord(DeviceVersionRecord deviceRecord)
    {
        if (kltrackrck.VersionText(deviceRecord.Version).Contains(StringTable.Resolve(127)))
        {
            this.UpdateStatus(new Oblania.Generated.OblaniaStatus(ProtocolEnums.OblaniaStatusCode.DFU_MODE, 0));
        }
        else
        {
            this.UpdateStatus(DeviceReplyHandler.Success);
        }
    }
}
