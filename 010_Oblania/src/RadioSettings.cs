/// <summary>
/// Holds a fixed-size record of eight 16-bit fields followed by two single-byte fields, and
/// converts it to and from bytes in that declared order. Every field is always present, so the
/// encoded size is a constant 8 × 2 + 2 × 1 = 18 bytes whatever the values. ToBytes sizes a buffer
/// with serialLength and fills it with serialize, and RadioCommand places this record at the start
/// of its own encoding. FromBytesAt builds an empty instance and lets deserialize fill it.
/// </summary>
public class RadioSettings : IRecordSerializer
{
    ushort serialNumber;
    ushort channel24g;
    ushort channel50g;
    ushort channel50gE;
    ushort channel50gW;
    ushort channel58g;
    ushort crystalTrim;
    ushort reserved;
    byte fcc;
    byte actualTxPower;

    /// <summary>
    /// Each i-prefixed property reads and writes the field of the same name without the prefix,
    /// with no checks on the value.
    /// </summary>
    public ushort iserialNumber
    {
        get { return serialNumber; }
        set { serialNumber = value; }
    }
    public ushort ichannel24g
    {
        get { return channel24g; }
        set { channel24g = value; }
    }
    public ushort ichannel50g
    {
        get { return channel50g; }
        set { channel50g = value; }
    }
    public ushort ichannel50gE
    {
        get { return channel50gE; }
        set { channel50gE = value; }
    }
    public ushort ichannel50gW
    {
        get { return channel50gW; }
        set { channel50gW = value; }
    }
    public ushort ichannel58g
    {
        get { return channel58g; }
        set { channel58g = value; }
    }
    public ushort icrystalTrim
    {
        get { return crystalTrim; }
        set { crystalTrim = value; }
    }
    public ushort ireserved
    {
        get { return reserved; }
        set { reserved = value; }
    }
    public byte ifcc
    {
        get { return fcc; }
        set { fcc = value; }
    }
    public byte iactualTxPower
    {
        get { return actualTxPower; }
        set { actualTxPower = value; }
    }

    /// <summary>
    /// All fields stay zero until they are set through the properties or read by deserialize.
    /// </summary>
    public RadioSettings() {
        
    }

    public RadioSettings(ushort _serialNumber, ushort _channel24g, ushort _channel50g, ushort _channel50gE,
                                      ushort _channel50gW, ushort _channel58g, ushort _crystalTrim, ushort _reserved, byte _fcc, byte _actualTxPower) {
        serialNumber = _serialNumber;
        channel24g = _channel24g;
        channel50g = _channel50g;
        channel50gE = _channel50gE;
        channel50gW = _channel50gW;
        channel58g = _channel58g;
        crystalTrim = _crystalTrim;
        reserved = _reserved;
        fcc = _fcc;
        actualTxPower = _actualTxPower;
    }

    public byte[] ToBytes() {
        byte[] buffer = new byte[this.serialLength()];
        this.serialize(buffer, 0);
        return buffer;
    }

    /// <summary>
    /// Writes the fields in declaration order, each call returning the offset just past what it
    /// wrote. The caller must supply at least 18 bytes from the starting offset.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, serialNumber);
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, channel24g);
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, channel50g);
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, channel50gE);
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, channel50gW);
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, channel58g);
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, crystalTrim);
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, reserved);
        // The two byte-wide fields follow the last 16-bit field directly, with nothing between
        // them.
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, fcc);
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, actualTxPower);
        return _cgen_offset;
    }
    public static RadioSettings FromBytes(byte[] _cgen_src) {
        return FromBytesAt(_cgen_src, 0);
    }

    public static RadioSettings FromBytesAt(byte[] _cgen_src, int _cgen_offset) {
        RadioSettings _cgen_obj = new RadioSettings();
        _cgen_obj.deserialize(_cgen_src, _cgen_offset);
        return _cgen_obj;
    }

    /// <summary>
    /// Reads back in exactly the order serialize writes, so adding, removing or reordering a field
    /// must change this method, serialize and serialLength together. The returned offset is the
    /// starting offset plus 18.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out serialNumber);
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out channel24g);
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out channel50g);
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out channel50gE);
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out channel50gW);
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out channel58g);
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out crystalTrim);
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out reserved);
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out fcc);
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out actualTxPower);
        return _cgen_offset;
    }

    /// <summary>
    /// The per-field sizes sum to 16 from the 16-bit fields and 2 from the two bytes, giving 18.
    /// This must match the writes in serialize, because ToBytes allocates exactly this many bytes.
    /// </summary>
    public int serialLength() {
        int length = 0;

        length += 2; // uint16 serialNumber
        length += 2; // uint16 channel24g
        length += 2; // uint16 channel50g
        length += 2; // uint16 channel50gE
        length += 2; // uint16 channel50gW
        length += 2; // uint16 channel58g
        length += 2; // uint16 crystalTrim
        length += 2; // uint16 reserved
        length += 1; // uint8 fcc
        length += 1; // uint8 actualTxPower

        return length;
    }

    /// <summary>
    /// Starts with a literal brace, then appends for each field a name string and a formatted value
    /// taken from StringLookup by id, with another looked-up string between fields.
    /// </summary>
    public override string ToString() {
        string sOut = "";

        sOut += "{";
        sOut += StringLookup.GetString(20905);
        sOut += StringLookup.GetString(23326) + serialNumber.ToString(StringLookup.GetString(23325));
        sOut += StringLookup.GetString(23589);
        sOut += StringLookup.GetString(20889);
        sOut += StringLookup.GetString(23326) + channel24g.ToString(StringLookup.GetString(23325));
        sOut += StringLookup.GetString(23589);
        sOut += StringLookup.GetString(21106);
        sOut += StringLookup.GetString(23326) + channel50g.ToString(StringLookup.GetString(23325));
        sOut += StringLookup.GetString(23589);
        sOut += StringLookup.GetString(21090);
        sOut += StringLookup.GetString(23326) + channel50gE.ToString(StringLookup.GetString(23325));
        sOut += StringLookup.GetString(23589);
        sOut += StringLookup.GetString(21087);
        sOut += StringLookup.GetString(23326) + channel50gW.ToString(StringLookup.GetString(23325));
        sOut += StringLookup.GetString(23589);
        sOut += StringLookup.GetString(21054);
        sOut += StringLookup.GetString(23326) + channel58g.ToString(StringLookup.GetString(23325));
        sOut += StringLookup.GetString(23589);
        sOut += StringLookup.GetString(21032);
        sOut += StringLookup.GetString(23326) + crystalTrim.ToString(StringLookup.GetString(23325));
        sOut += StringLookup.GetString(23589);
        sOut += StringLookup.GetString(20997);
        sOut += StringLookup.GetString(23326) + reserved.ToString(StringLookup.GetString(23325));
        sOut += StringLookup.GetString(23589);
        // The two byte fields use a different looked-up format string from the one used for the
        // 16-bit fields.
        sOut += StringLookup.GetString(21246);
        sOut += StringLookup.GetString(23326) + fcc.ToString(StringLookup.GetString(23495));
        sOut += StringLookup.GetString(23589);
        sOut += StringLookup.GetString(21228);
        sOut += StringLookup.GetString(23326) + actualTxPower.ToString(StringLookup.GetString(23495));
        sOut += StringLookup.GetString(24020);

        return sOut;
    }
}
