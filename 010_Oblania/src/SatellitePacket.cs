/// <summary>
/// Lays out a packet as header, then the 3-byte control registers, then a satellite type encoded by
/// EnumCodec, then a 16-bit checksum. WriteTo and ReadFrom walk those parts in the same order, each
/// starting at the offset the previous part returned. GetSize adds the parts the same way so
/// ToBytes can allocate exactly. The Checksum is copied as held in both directions, and this class
/// does not derive or compare it.
/// </summary>
public class SatellitePacket
{
    private PacketHeader2 _header;
    private ControlRegisters _control;
    private EnumCodec.TSatelliteType _satelliteType;
    private ushort _checksum;

    public PacketHeader2 Header
    {
        get { return _header; }
        set { _header = value; }
    }
    public ControlRegisters Control
    {
        get { return _control; }
        set { _control = value; }
    }
    public EnumCodec.TSatelliteType SatelliteType
    {
        get { return _satelliteType; }
        set { _satelliteType = value; }
    }
    public ushort Checksum
    {
        get { return _checksum; }
        set { _checksum = value; }
    }

    /// <summary>
    /// Header and Control are created here so that ReadFrom can decode into them in place. An
    /// instance made with the other constructor needs non-null parts for the same reason.
    /// </summary>
    public SatellitePacket()
    {
        _header = new PacketHeader2();
        _control = new ControlRegisters();
    }

    public SatellitePacket(PacketHeader2 header, ControlRegisters control, EnumCodec.TSatelliteType satelliteType, ushort checksum)
    {
        _header = header;
        _control = control;
        _satelliteType = satelliteType;
        _checksum = checksum;
    }

    public byte[] ToBytes()
    {
        byte[] data = new byte[GetSize()];
        WriteTo(data, 0);
        return data;
    }

    /// <summary>
    /// Control contributes a fixed 3 bytes. The checksum is written last as an unsigned 16-bit
    /// value.
    /// </summary>
    public  int WriteTo(byte[] buffer, int offset)
    {
        offset = Header.WriteTo(buffer, offset);
        offset = Control.WriteTo(buffer, offset);
        offset = EnumCodec.WriteSatelliteType(buffer, offset, SatelliteType);
        offset = BigEndianCodec.WriteUInt16(buffer, offset, Checksum);
        return offset;
    }

    public static SatellitePacket FromBytes(byte[] data)
    {
        return FromBytesAt(data, 0);
    }

    public static SatellitePacket FromBytesAt(byte[] data, int offset)
    {
        SatellitePacket object_ = new SatellitePacket();
        object_.ReadFrom(data, offset);
        return object_;
    }

    /// <summary>
    /// Header and Control are decoded into the existing objects, while the type and checksum go
    /// straight into backing fields through out parameters.
    /// </summary>
    public  int ReadFrom(byte[] buffer, int offset)
    {
        offset = Header.ReadFrom(buffer, offset);
        offset = Control.ReadFrom(buffer, offset);
        offset = EnumCodec.ReadSatelliteType(buffer, offset, out _satelliteType);
        offset = BigEndianCodec.ReadUInt16(buffer, offset, out _checksum);
        return offset;
    }

    /// <summary>
    /// The header reports its length through GetSerializedSize rather than GetSize. The enum size
    /// is asked for by current value, and the constant 2 is the width of the ushort checksum.
    /// </summary>
    public  int GetSize()
    {
        int size = 0;
        size += Header.GetSerializedSize();
        size += Control.GetSize();
        size += EnumCodec.SizeOfSatelliteType(SatelliteType);
        size +=  2;
        return size;
    }

    /// <summary>
    /// The checksum uses its own looked-up format string, distinct from the byte formats. Nested
    /// parts use their ToString.
    /// </summary>
    public override string ToString()
    {
        string result = StringLookup.GetString(23614);
        result += StringLookup.GetString(95026);
        result += Header.ToString();
        result += StringLookup.GetString(23589);
        result += StringLookup.GetString(95022);
        result += Control.ToString();
        result += StringLookup.GetString(23589);
        result += StringLookup.GetString(94983);
        result += SatelliteType;
        result += StringLookup.GetString(23589);
        result += StringLookup.GetString(20161);
        result = result + StringLookup.GetString(23326) + Checksum.ToString(StringLookup.GetString(23325));
        result += StringLookup.GetString(24020);
        return result;
    }
}
