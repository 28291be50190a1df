/**
Command structure for querying the Firmware upgrade status.
*/
public class FirmwareUpgradeStatusMessage : SerializableBase
{
    /// <summary>
    /// The only encoded field. Its width and byte values are set by the EnumCodec
    /// UpgradeTargetFirmwareStatus routines, not by this class.
    /// </summary>
    private EnumCodec.UpgradeTargetFirmwareStatus upgradeStatus;
    public EnumCodec.UpgradeTargetFirmwareStatus UpgradeStatus { get { return upgradeStatus; } set { upgradeStatus = value; } }
    public FirmwareUpgradeStatusMessage()
    {
    }
    public FirmwareUpgradeStatusMessage(EnumCodec.UpgradeTargetFirmwareStatus upgradeStatus)
    {
        this.upgradeStatus = upgradeStatus;
    }
    /// <summary>
    /// Sizes the buffer with serialLength before serialize fills it, so both must agree on the
    /// width EnumCodec reports for the current status.
    /// </summary>
    public byte[] ToByteArray()
    {
        byte[] buffer = new byte[this.serialLength()]; this.serialize(buffer, 0); return buffer;
    }
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = EnumCodec.WriteUpgradeTargetFirmwareStatus(_cgen_dest, _cgen_offset, this.UpgradeStatus);
        return _cgen_offset;
    }
    public static FirmwareUpgradeStatusMessage FromBytes(byte[] bytes)
    {
        return FromBytesAt(bytes, 0);
    }
    public static FirmwareUpgradeStatusMessage FromBytesAt(byte[] bytes, int offset)
    {
        var result = new FirmwareUpgradeStatusMessage(); result.deserialize(bytes, offset); return result;
    }
    /// <summary>
    /// Reads the status into the field in place and returns the offset just past it, which
    /// FromBytesAt discards.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = EnumCodec.ReadUpgradeTargetFirmwareStatus(_cgen_src, _cgen_offset, out this.upgradeStatus);
        return _cgen_offset;
    }
    public int serialLength()
    {
        var result = 0;
        result += EnumCodec.SizeOfUpgradeTargetFirmwareStatus(this.UpgradeStatus);
        return result;
    }
    public override string ToString()
    {
        var result = "{";
        result += "upgradeTargetFirmwareStatus: ";
        // The printed label differs from the property name, and only the enum's own ToString text
        // follows it.
        result += this.UpgradeStatus.ToString();
        result += "}\n";
        return result;
    }
}
