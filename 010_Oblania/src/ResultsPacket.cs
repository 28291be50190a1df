using System;
/// <summary>
/// Wire layout is three 16-bit counters followed by NumResults BlockInfo records, capped at 16;
/// TotalResults and PacketId are copied as-is and never checked.
/// </summary>
public class ResultsPacket : SerializableBase
{
    public const uint MaxResults = 16;

    // Private data members.
    private ushort totalResults;  // total number of results.
    private ushort numResults;  // number of results in thismessage.
    private ushort packetId;  // packet ID so PC can request any missed results.
    /// <summary>
    /// The length 16 matches MaxResults and the loop caps below; a replacement array shorter than
    /// NumResults (up to 16) makes serialize, deserialize and serialLength throw.
    /// </summary>
    private BlockInfo[] results = new BlockInfo[16];  // array of results.

    // Accessors and mutators.
    public ushort TotalResults
    {
        get { return totalResults; }
        set { totalResults = value; }
    }

    public ushort NumResults
    {
        get { return numResults; }
        set { numResults = value; }
    }

    public ushort PacketId
    {
        get { return packetId; }
        set { packetId = value; }
    }

    public BlockInfo[] Results
    {
        get { return results; }
        set { results = value; }
    }

    // Default constructor.
    public ResultsPacket()
    {
        // Every slot is filled so deserialize can read into Results[i] in place; a missing slot
        // would throw a NullReferenceException.
        for (int i = 0; i < Results.Length; i++)
        {
            Results[i] = new BlockInfo();
        }
    }

    // Construct from values
    public ResultsPacket(ushort _totalResults, ushort _numResults, ushort _packetId, BlockInfo[] _results)
    {
        totalResults = _totalResults;
        numResults = _numResults;
        packetId = _packetId;
        // The caller's array is stored by reference, not copied, and its length is not checked
        // against NumResults.
        results = _results;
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
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, TotalResults);

        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, NumResults);

        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, PacketId);

        // Serialize the fixed-length array Results[]
        for (int _cgen_index0 = 0; (_cgen_index0 < NumResults) && (_cgen_index0 < 16); _cgen_index0++)
        {
            _cgen_offset = Results[_cgen_index0].serialize(_cgen_dest, _cgen_offset);
        }
            
        return _cgen_offset;
    }

    public static ResultsPacket FromBytes(byte[] _cgen_src)
    {
        return FromBytesAt(_cgen_src, 0);
    }
    public static ResultsPacket FromBytesAt(byte[] _cgen_src, int _cgen_offset)
    {
        ResultsPacket newObj = new ResultsPacket();
        newObj.deserialize(_cgen_src, _cgen_offset);
        return newObj;
    }

    // Deserialize from the passed array.
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        // Deserialize each member of the object.
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out totalResults);

        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out numResults);

        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out packetId);

        // This must use the same bound as serialize and serialLength, or the offsets go out of
        // step.
        for (int _cgen_index0 = 0; (_cgen_index0 < NumResults) && (_cgen_index0 < 16); _cgen_index0++)
        {
            _cgen_offset = Results[_cgen_index0].deserialize(_cgen_src, _cgen_offset);
        }

        return _cgen_offset;
    }


    // Return the number of bytes that serialize()/deserialize() expect.
    public int serialLength()
    {
        int byte_count = 0;

        byte_count += 2;
        byte_count += 2;
        byte_count += 2;

        // Example: NumResults 3 gives 6 + 3 * BlockInfo.serialLength() bytes; NumResults 40 still
        // counts only 16 entries.
        for (int _cgen_index0 = 0; (_cgen_index0 < NumResults) && (_cgen_index0 < 16); _cgen_index0++)
        {
            byte_count += Results[_cgen_index0].serialLength();
        }
        return byte_count;
    }

    // Return a string representation of the object.
    public override string ToString()
    {
        string resultString = "{";

        resultString += "totalResults: ";
        resultString += "0x" + TotalResults.ToString("x4");

        resultString += ", ";

        resultString += "numResults: ";
        resultString += "0x" + NumResults.ToString("x4");

        resultString += ", ";

        resultString += "packetId: ";
        resultString += "0x" + PacketId.ToString("x4");

        resultString += ", ";

        resultString += "results: ";
        String _cgen_Comma0 = "[";

        // This loop is capped at 16, the same bound that serialize uses.
        for (int _cgen_index0 = 0; (_cgen_index0 < NumResults) && (_cgen_index0 < 16); _cgen_index0++)
        {
            resultString += _cgen_Comma0;
            resultString += Results[_cgen_index0].ToString();
            _cgen_Comma0 = ", ";
        }

        resultString += "]";

        resultString += "}\n";

        return resultString;
    }
}
