/// <summary>
/// A keypad's hardware interface configuration: the system code of its first channel (bit 0 set on a P3
/// system), then its option bits (bit 0: the keypad drives a dimmer). The reply to
/// GetHardwareInterfaceConfiguration.
/// </summary>
public class HardwareInterfaceConfiguration : IRecordSerializer
{
    private uint channelCode;
    private uint options;

    public uint ChannelCode
    {
        get { return channelCode; }
        set { channelCode = value; }
    }

    public uint Options
    {
        get { return options; }
        set { options = value; }
    }

    public HardwareInterfaceConfiguration()
    {
    }

    public HardwareInterfaceConfiguration(uint channelCode, uint options)
    {
        this.channelCode = channelCode;
        this.options = options;
    }

    public byte[] ToBytes()
    {
        byte[] bytes = new byte[serialLength()];
        serialize(bytes, 0);
        return bytes;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, ChannelCode);
        _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, Options);
        return _cgen_offset;
    }

    public static HardwareInterfaceConfiguration FromBytes(byte[] data)
    {
        HardwareInterfaceConfiguration record = new HardwareInterfaceConfiguration();
        record.deserialize(data, 0);
        return record;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out channelCode);
        _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out options);
        return _cgen_offset;
    }

    public int serialLength()
    {
        return 8;
    }
}
