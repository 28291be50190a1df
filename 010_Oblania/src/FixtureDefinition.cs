using System;
/// <summary>
/// FixtureByteCount serves both as the footprint byte and as the count of offset entries sent,
/// capped at 12.
/// </summary>
public class FixtureDefinition : SerializableBase
{
    public const uint MaxOblaniaPacketOffsets = 12;

    // Private data members.
    private DmxFixtureConfig2 fixtureInfo;  // contains standard byte for setting DMX channel and other stuff
    private byte fixtureByteCount;  // specify the fixture footprint
    /// <summary>
    /// The length 12 matches MaxOblaniaPacketOffsets and the loop caps below.
    /// </summary>
    private DmxOffsetEntry[] oblaniaPacketOffsets = new DmxOffsetEntry[12];

    // Accessors and mutators.
    public DmxFixtureConfig2 FixtureInfo
    {
        get { return fixtureInfo; }
        set { fixtureInfo = value; }
    }

    public byte FixtureByteCount
    {
        get { return fixtureByteCount; }
        set { fixtureByteCount = value; }
    }

    public DmxOffsetEntry[] OblaniaPacketOffsets
    {
        get { return oblaniaPacketOffsets; }
        set { oblaniaPacketOffsets = value; }
    }

    // Default constructor.
    public FixtureDefinition()
    {
        FixtureInfo = new DmxFixtureConfig2();
        // Every slot is filled so deserialize can ReadFrom into each entry in place.
        for (int i = 0; i < OblaniaPacketOffsets.Length; i++)
        {
            OblaniaPacketOffsets[i] = new DmxOffsetEntry();
        }
    }

    // Construct from values
    public FixtureDefinition(DmxFixtureConfig2 _fixtureInfo, byte _fixtureByteCount, DmxOffsetEntry[] _oblania_packet_offsets)
    {
        fixtureInfo = _fixtureInfo;
        fixtureByteCount = _fixtureByteCount;
        // Stored by reference; it must hold at least min(FixtureByteCount, 12) non-null entries.
        oblaniaPacketOffsets = _oblania_packet_offsets;
    }

    // Serialize the object and return the data.
    public byte[] ToBytes()
    {
        byte[] dest = new byte[serialLength()];
        this.serialize(dest, 0);
        return dest;
    }

    // Serialize the object into the given array.
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        // Serialize each member of the object
        _cgen_offset = FixtureInfo.WriteTo(_cgen_dest, _cgen_offset);

        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, FixtureByteCount);

        // Serialize the fixed-length array OblaniaPacketOffsets[]
        for (int _cgen_index0 = 0; (_cgen_index0 < FixtureByteCount) && (_cgen_index0 < 12); _cgen_index0++)
        {
            _cgen_offset = OblaniaPacketOffsets[_cgen_index0].WriteTo(_cgen_dest, _cgen_offset);
        }
            
        return _cgen_offset;
    }

    public static FixtureDefinition FromBytes(byte[] _cgen_src)
    {
        return FromBytesAt(_cgen_src, 0);
    }
    public static FixtureDefinition FromBytesAt(byte[] _cgen_src, int _cgen_offset)
    {
        FixtureDefinition newObj = new FixtureDefinition();
        newObj.deserialize(_cgen_src, _cgen_offset);
        return newObj;
    }

    // Deserialize from the passed array.
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        // Deserialize each member of the object.
        _cgen_offset = FixtureInfo.ReadFrom(_cgen_src, _cgen_offset);

        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out fixtureByteCount);

        // Uses the same cap as serialize, so a count above 12 consumes only 12 entries.
        for (int _cgen_index0 = 0; (_cgen_index0 < FixtureByteCount) && (_cgen_index0 < 12); _cgen_index0++)
        {
            _cgen_offset = OblaniaPacketOffsets[_cgen_index0].ReadFrom(_cgen_src, _cgen_offset);
        }

        return _cgen_offset;
    }


    // Return the number of bytes that serialize()/deserialize() expect.
    public int serialLength()
    {
        int byte_count = 0;

        byte_count += FixtureInfo.GetSize();

        byte_count += 1;

        for (int _cgen_index0 = 0; (_cgen_index0 < FixtureByteCount) && (_cgen_index0 < 12); _cgen_index0++)
        {
            byte_count += OblaniaPacketOffsets[_cgen_index0].GetSize();
        }
        return byte_count;
    }

    // Return a string representation of the object.
    public override string ToString()
    {
        string resultString = "{";

        resultString += "fixtureInfo: ";
        resultString += FixtureInfo.ToString();

        resultString += ", ";

        resultString += "fixtureByteCount: ";
        resultString += "0x" + FixtureByteCount.ToString("x2");

        resultString += ", ";

        resultString += "oblania_packet_offsets: ";
        String _cgen_Comma0 = "[";

        // Uses the same cap at 12 as the codec paths.
        for (int _cgen_index0 = 0; (_cgen_index0 < FixtureByteCount) && (_cgen_index0 < 12); _cgen_index0++)
        {
            resultString += _cgen_Comma0;
            resultString += OblaniaPacketOffsets[_cgen_index0].ToString();
            _cgen_Comma0 = ", ";
        }

        resultString += "]";

        resultString += "}\n";

        return resultString;
    }

    // The same write, length and read as serialize, serialLength and deserialize.
    public int WriteTo(byte[] buffer, int offset) { return serialize(buffer, offset); }
    public int GetSize() { return serialLength(); }
    public int ReadFrom(byte[] buffer, int offset) { return deserialize(buffer, offset); }
}
