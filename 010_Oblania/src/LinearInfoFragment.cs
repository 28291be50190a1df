/// <summary>
/// One fragment of a satellite's report of its linears (the StartPropResponse its propagator records): the
/// linear's channel, the number of fragments the report takes, the linear's bootloader version, then its device
/// family and device info (EUI-64, serial number, radio version, build configuration, chip version).
/// </summary>
public class LinearInfoFragment : IRecordSerializer
{
    private ushort channel;
    private byte fragmentCount;
    private FirmwareVersion bootloader;
    private DeviceFamilyInfo info;

    public ushort Channel
    {
        get { return channel; }
        set { channel = value; }
    }

    public byte FragmentCount
    {
        get { return fragmentCount; }
        set { fragmentCount = value; }
    }

    public FirmwareVersion Bootloader
    {
        get { return bootloader; }
        set { bootloader = value; }
    }

    public DeviceFamilyInfo Info
    {
        get { return info; }
        set { info = value; }
    }

    /// <summary>
    /// The nested records are allocated, so deserialize reads into them.
    /// </summary>
    public LinearInfoFragment()
    {
        bootloader = new FirmwareVersion();
        info = new DeviceFamilyInfo();
    }

    public LinearInfoFragment(ushort channel, byte fragmentCount, FirmwareVersion bootloader, DeviceFamilyInfo info)
    {
        this.channel = channel;
        this.fragmentCount = fragmentCount;
        this.bootloader = bootloader;
        this.info = info;
    }

    public byte[] ToBytes()
    {
        byte[] bytes = new byte[serialLength()];
        serialize(bytes, 0);
        return bytes;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, Channel);
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, FragmentCount);
        _cgen_offset = Bootloader.Serialize(_cgen_dest, _cgen_offset);
        _cgen_offset = Info.Serialize(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }

    public static LinearInfoFragment FromBytes(byte[] data)
    {
        LinearInfoFragment record = new LinearInfoFragment();
        record.deserialize(data, 0);
        return record;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out channel);
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out fragmentCount);
        _cgen_offset = Bootloader.Deserialize(_cgen_src, _cgen_offset);
        _cgen_offset = Info.Deserialize(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }

    public int serialLength()
    {
        return 3 + Bootloader.SerialLength() + Info.SerialLength();
    }
}
