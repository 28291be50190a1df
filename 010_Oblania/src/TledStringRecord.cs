/// <summary>
/// Encodes a record of an LED-string enum, two 16-bit dimensions and five single-byte attributes,
/// in that order. EnumCodec writes, reads and sizes the enum, so the record length is EnumCodec's
/// size for the current LedString plus 9, while BigEndianCodec handles the other fields. serialize,
/// deserialize, serialLength and ToString list the eight fields in the same order, and that order
/// is the wire layout, so a field that is added or moved must be changed in all four. FromBytesAt
/// decodes into a default instance whose fields start at zero.
/// </summary>
public class TledStringRecord : IRecordSerializer {
    /// <summary>
    /// Its encoded width is decided by EnumCodec, not here, and it shifts the offset of every field
    /// after it.
    /// </summary>
    private EnumCodec.TLEDString ledString;

    private ushort width;

    private ushort height;

    private byte attribute1;

    private byte attribute2;

    private byte attribute3;

    private byte attribute4;

    private byte attribute5;

    public EnumCodec.TLEDString LedString {
        get { return ledString; }
        set { ledString = value; }
    }

    public ushort Width {
        get { return width; }
        set { width = value; }
    }

    public ushort Height {
        get { return height; }
        set { height = value; }
    }

    public byte Attribute1 {
        get { return attribute1; }
        set { attribute1 = value; }
    }

    public byte Attribute2 {
        get { return attribute2; }
        set { attribute2 = value; }
    }

    public byte Attribute3 {
        get { return attribute3; }
        set { attribute3 = value; }
    }

    public byte Attribute4 {
        get { return attribute4; }
        set { attribute4 = value; }
    }

    public byte Attribute5 {
        get { return attribute5; }
        set { attribute5 = value; }
    }

    public TledStringRecord() {
    }

    /// <summary>
    /// Takes all eight fields in wire order; nothing is checked, and every ushort and byte value is
    /// encodable.
    /// </summary>
    public TledStringRecord(EnumCodec.TLEDString ledString, ushort width, ushort height, byte attribute1, byte attribute2, byte attribute3, byte attribute4, byte attribute5) {
        this.ledString = ledString;
        this.width = width;
        this.height = height;
        this.attribute1 = attribute1;
        this.attribute2 = attribute2;
        this.attribute3 = attribute3;
        this.attribute4 = attribute4;
        this.attribute5 = attribute5;
    }

    /// <summary>
    /// The buffer size comes from serialLength, so it must agree with the eight writes in serialize
    /// or the last write runs past the end of the array.
    /// </summary>
    public byte[] ToBytes() {
        byte[] _cgen_bytebuf = new byte[this.serialLength()];
        this.serialize(_cgen_bytebuf, 0);
        return _cgen_bytebuf;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        // The enum goes first, and its width from EnumCodec sets the offset at which Width is
        // written.
        _cgen_offset = EnumCodec.WriteLedString(_cgen_dest, _cgen_offset, this.LedString);
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.Width);
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.Height);
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, this.Attribute1);
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, this.Attribute2);
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, this.Attribute3);
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, this.Attribute4);
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, this.Attribute5);
        return _cgen_offset;
    }

    public static TledStringRecord FromBytes(byte[] data) {
        return TledStringRecord.FromBytesAt(data, 0);
    }

    /// <summary>
    /// The end offset from deserialize is dropped; to read a record that follows this one, call
    /// deserialize directly and keep its return value.
    /// </summary>
    public static TledStringRecord FromBytesAt(byte[] data, int offset) {
        TledStringRecord _cgen_tmp_obj = new TledStringRecord();
        _cgen_tmp_obj.deserialize(data, offset);
        return _cgen_tmp_obj;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        // The reads must follow the write order exactly; swapping Width and Height here would
        // silently exchange them, because both are two bytes wide.
        _cgen_offset = EnumCodec.ReadLedString(_cgen_src, _cgen_offset, out this.ledString);
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.width);
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.height);
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this.attribute1);
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this.attribute2);
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this.attribute3);
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this.attribute4);
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this.attribute5);
        return _cgen_offset;
    }

    public int serialLength() {
        int _cgen_sub_count = 0;
        // If the enum encodes in 1 byte, the total is 1 + 2 + 2 + 5 × 1 = 10 bytes.
        _cgen_sub_count += EnumCodec.SizeOfLedString(this.LedString);
        _cgen_sub_count += 2;
        _cgen_sub_count += 2;
        _cgen_sub_count += 1;
        _cgen_sub_count += 1;
        _cgen_sub_count += 1;
        _cgen_sub_count += 1;
        _cgen_sub_count += 1;
        return _cgen_sub_count;
    }

    public override string ToString() {
        string _cgen_str = StringLookup.GetString(23614);
        _cgen_str += StringLookup.GetString(19523);
        // Concatenation uses the enum's ToString: the member name, or the number for an unnamed
        // value.
        _cgen_str += ("" + this.LedString + "");
        _cgen_str += StringLookup.GetString(23589);
        _cgen_str += StringLookup.GetString(19508);
        // Width and Height share one looked-up format string, and the five attributes share
        // another.
        _cgen_str += (StringLookup.GetString(23326) + this.Width.ToString(StringLookup.GetString(23325)));
        _cgen_str += StringLookup.GetString(23589);
        _cgen_str += StringLookup.GetString(19519);
        _cgen_str += (StringLookup.GetString(23326) + this.Height.ToString(StringLookup.GetString(23325)));
        _cgen_str += StringLookup.GetString(23589);
        _cgen_str += StringLookup.GetString(19513);
        _cgen_str += (StringLookup.GetString(23326) + this.Attribute1.ToString(StringLookup.GetString(23495)));
        _cgen_str += StringLookup.GetString(23589);
        _cgen_str += StringLookup.GetString(19488);
        _cgen_str += (StringLookup.GetString(23326) + this.Attribute2.ToString(StringLookup.GetString(23495)));
        _cgen_str += StringLookup.GetString(23589);
        _cgen_str += StringLookup.GetString(19474);
        _cgen_str += (StringLookup.GetString(23326) + this.Attribute3.ToString(StringLookup.GetString(23495)));
        _cgen_str += StringLookup.GetString(23589);
        _cgen_str += StringLookup.GetString(19471);
        _cgen_str += (StringLookup.GetString(23326) + this.Attribute4.ToString(StringLookup.GetString(23495)));
        _cgen_str += StringLookup.GetString(23589);
        _cgen_str += StringLookup.GetString(19707);
        _cgen_str += (StringLookup.GetString(23326) + this.Attribute5.ToString(StringLookup.GetString(23495)));
        // Attribute5 is followed directly by the closing string, with no separator after it.
        _cgen_str += StringLookup.GetString(24020);
        return _cgen_str;
    }
}
