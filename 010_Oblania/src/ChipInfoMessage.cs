using Oblania.Generated;

/// <summary>
/// A device's chip identity: its EUI-64, then its chip's firmware version (major, minor, build and the
/// hardware the chip drives). The reply to GetChipInfo, and one entry of a satellite's linear list.
/// </summary>
public class ChipInfoMessage : IRecordSerializer
{
    private OblaniaEUI64 eui64;
    private HardwareInfo chip;

    public OblaniaEUI64 Eui64
    {
        get { return eui64; }
        set { eui64 = value; }
    }

    public HardwareInfo Chip
    {
        get { return chip; }
        set { chip = value; }
    }

    /// <summary>
    /// Both parts are allocated, so deserialize reads into them.
    /// </summary>
    public ChipInfoMessage()
    {
        eui64 = new OblaniaEUI64();
        chip = new HardwareInfo();
    }

    public ChipInfoMessage(OblaniaEUI64 eui64, HardwareInfo chip)
    {
        this.eui64 = eui64;
        this.chip = chip;
    }

    public byte[] ToBytes()
    {
        byte[] bytes = new byte[serialLength()];
        serialize(bytes, 0);
        return bytes;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = Eui64.serialize(_cgen_dest, _cgen_offset);
        _cgen_offset = Chip.WriteTo(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }

    public static ChipInfoMessage FromBytes(byte[] data)
    {
        return FromBytesAt(data, 0);
    }

    public static ChipInfoMessage FromBytesAt(byte[] data, int offset)
    {
        ChipInfoMessage record = new ChipInfoMessage();
        record.deserialize(data, offset);
        return record;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = Eui64.deserialize(_cgen_src, _cgen_offset);
        _cgen_offset = Chip.ReadFrom(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }

    public int serialLength()
    {
        return (int)OblaniaEUI64.VALUE_MAX_ELEMS + Chip.GetSize();
    }
}
