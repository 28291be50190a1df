/// <summary>
/// Holds an emergency-state value and a 32-bit beacon count, and converts them to and from bytes.
/// The state is written through EnumCodec, followed by four bytes of count. serialLength asks
/// EnumCodec for the state's encoded size and adds 4. ToByteArray allocates exactly that before
/// writing at offset 0. The parameterless constructor leaves both fields at their defaults, and
/// FromBytesAt then overwrites them through deserialize.
/// </summary>
public class EmergencyBeaconRecord : SerializableBase
{
    private EnumCodec.EEmergencyState active;

    private uint numBeacons;

    public EnumCodec.EEmergencyState Active
    {
        get
        {
            return this.active;
        }
        set
        {
            this.active = value;
        }
    }

    public uint NumBeacons
    {
        get
        {
            return this.numBeacons;
        }
        set
        {
            this.numBeacons = value;
        }
    }

    /// <summary>
    /// Both fields start at their defaults, and FromBytesAt relies on deserialize to set them.
    /// </summary>
    public EmergencyBeaconRecord()
    {
    }

    public EmergencyBeaconRecord(EnumCodec.EEmergencyState active, uint numBeacons) : 
            base()
    {
        this.active = active;
        this.numBeacons = numBeacons;
    }

    public byte[] ToByteArray()
    {
        byte[] bytes = new byte[this.serialLength()];
        this.serialize(bytes, 0);
        return bytes;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = EnumCodec.WriteEmergencyState(_cgen_dest, _cgen_offset, this.Active);
        _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, this.NumBeacons);
        return _cgen_offset;
    }

    public static EmergencyBeaconRecord FromBytes(byte[] bytes)
    {
        return FromBytesAt(bytes, 0);
    }

    public static EmergencyBeaconRecord FromBytesAt(byte[] bytes, int offset)
    {
        EmergencyBeaconRecord record = new EmergencyBeaconRecord();
        record.deserialize(bytes, offset);
        return record;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        // The state is read first, so the count's position depends on how many bytes EnumCodec
        // consumes for it.
        _cgen_offset = EnumCodec.ReadEmergencyState(_cgen_src, _cgen_offset, out this.active);
        _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out this.numBeacons);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int length = 0;
        // The state's size comes from its value through EnumCodec. If it encodes in 1 byte, the
        // total is 5.
        length += EnumCodec.GetEmergencyStateSize(this.Active);
        length += 4;
        return length;
    }

    public override string ToString()
    {
        string text = "{";
        text += "active: ";
        text += this.Active.ToString();
        text += ", ";
        text += "numBeacons: ";
        // The count prints as eight hex digits, so 3 shows as 0x00000003.
        text = text + "0x" + this.NumBeacons.ToString("x8");
        text += "}\n";
        return text;
    }
}
