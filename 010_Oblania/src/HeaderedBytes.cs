/// <summary>
/// Stores two single-byte header fields followed by a fixed block of 64 bytes, and converts the
/// record to and from a byte buffer with the BigEndianCodec byte helpers. The layout never varies:
/// serialLength always reports 66, so ToBytes allocates 66 bytes and serialize fills them in the
/// order First, Second, then Data. FromBytesAt starts from an instance whose Data array already has
/// 64 slots. Deserialize then reads the two header fields and those slots in the same order, moving
/// the offset past all 66 bytes.
/// </summary>
public class HeaderedBytes : IRecordSerializer
{
    public const uint BlockLength = 64;
    private byte first;
    private byte second;
    private byte[] data;
    
    public byte First
    {
        get { return this.first; }
        set { this.first = value; }
    }
    
    public byte Second
    {
        get { return this.second; }
        set { this.second = value; }
    }
    
    public byte[] Data
    {
        get { return this.data; }
        set { this.data = value; }
    }
    
    public HeaderedBytes()
    {
        // Deserialize reads into this array element by element, so the array must exist with all
        // 64 slots before any read.
        this.data = new byte[64];
    }
    
    public HeaderedBytes(byte first, byte second, byte[] data)
    {
        this.first = first;
        this.second = second;
        this.data = data;
    }
    
    public byte[] ToBytes()
    {
        byte[] _dest = new byte[this.serialLength()];
        this.serialize(_dest, 0);
        return _dest;
    }
    
    public System.Int32 serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, this.First);
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, this.Second);
        // All 64 entries are written whatever Data holds, so an array supplied through the
        // constructor or setter needs at least 64 bytes.
        for (int i = 0; i < 64; i++)
        {
            _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, this.Data[i]);
        }
        return _cgen_offset;
    }
    
    public static HeaderedBytes FromBytes(byte[] data)
    {
        return HeaderedBytes.FromBytesAt(data, 0);
    }
    
    public static HeaderedBytes FromBytesAt(byte[] data, int offset)
    {
        HeaderedBytes record = new HeaderedBytes();
        record.deserialize(data, offset);
        return record;
    }
    
    public System.Int32 deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        // The header bytes are read in the same order serialize wrote them. Swapping these two
        // lines would exchange First and Second on every round trip.
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this.first);
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this.second);
        for (int i = 0; i < 64; i++)
        {
            _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this.data[i]);
        }
        return _cgen_offset;
    }
    
    public System.Int32 serialLength()
    {
        int _cgen_size = 0;
        _cgen_size += 1; 
        _cgen_size += 1; 
        // 1 + 1 + 64 = 66 bytes, independent of any field value.
        _cgen_size += 64; 
        return _cgen_size;
    }

    public override string ToString() {
        string text = StringLookup.GetString(23614);
        text += StringLookup.GetString(21844);
        text = ((text + StringLookup.GetString(23326)) + this.First.ToString(StringLookup.GetString(23495)));
        text += StringLookup.GetString(23589);
        text += StringLookup.GetString(21855);
        text = ((text + StringLookup.GetString(23326)) + this.Second.ToString(StringLookup.GetString(23495)));
        text += StringLookup.GetString(23589);
        text += StringLookup.GetString(21871);
        int i;
        string separator = StringLookup.GetString(23497);
        // Each of the 64 bytes is formatted like the header fields. The separator string changes
        // after the first entry.
        for (i = 0; i < 64; i++) {
            text += separator;
            text = ((text + StringLookup.GetString(23326)) + this.Data[i].ToString(StringLookup.GetString(23495)));
            separator = StringLookup.GetString(23589);
        }
        text += StringLookup.GetString(23479);
        text += StringLookup.GetString(24020);
        return text;
    }
}
