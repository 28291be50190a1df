/// <summary>
/// Describes a DMX fixture by its type, its options and a short list of raw packet offsets, encoded
/// as the two enum values, a 16-bit count, then one byte per offset. The count may exceed four, but
/// every loop and serialLength stop at MaxOffsets, so at most four offset bytes are written or
/// read. The enum fields' encoded widths come from EnumCodec and are asked for with the current
/// value, so the total length can vary with those values.
/// </summary>
public class DmxFixtureInfo : SerializableBase {
    /// <summary>
    /// Upper bound of four on the offset bytes encoded, matching the array the default constructor
    /// allocates.
    /// </summary>
    public const uint MaxOffsets = 4;
    private EnumCodec.DmxFixtureType fixtureType;
    private EnumCodec.DmxOptions options;
    private ushort numOffsets;
    private byte[] rawPacketOffset;
    public EnumCodec.DmxFixtureType FixtureType {
        get {
            return fixtureType;
        }
        set {
            fixtureType = value;
        }
    }
    public EnumCodec.DmxOptions Options {
        get {
            return options;
        }
        set {
            options = value;
        }
    }
    public ushort NumOffsets {
        get {
            return numOffsets;
        }
        set {
            numOffsets = value;
        }
    }
    public byte[] RawPacketOffset {
        get {
            return rawPacketOffset;
        }
        set {
            rawPacketOffset = value;
        }
    }
    #region Constructors
    public DmxFixtureInfo() {
        // Four bytes so deserialize can store up to MaxOffsets values in place.
        rawPacketOffset = new byte[4];
    }
    public DmxFixtureInfo(EnumCodec.DmxFixtureType fixtureType, EnumCodec.DmxOptions options, ushort numOffsets, byte[] rawPacketOffset) {
        this.fixtureType = fixtureType;
        this.options = options;
        this.numOffsets = numOffsets;
        this.rawPacketOffset = rawPacketOffset;
    }
    #endregion
    #region Serializacion/Deserializacion
    public byte[] ToBytes() {
        byte[] bytes = new byte [serialLength()];
        serialize(bytes, 0);
        return bytes;
    }
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = EnumCodec.WriteDmxFixtureType(_cgen_dest, _cgen_offset, this.FixtureType);
        _cgen_offset = EnumCodec.WriteDmxOptions(_cgen_dest, _cgen_offset, this.Options);
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.NumOffsets);
        // Example: with NumOffsets 2 the bytes at index 0 and 1 follow the count; with NumOffsets
        // 6 the count 6 is written but only four bytes follow.
        for (int i = 0; (i) < (this.NumOffsets) && i < 4; i++) {
            _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.RawPacketOffset[i]);
        }
        return _cgen_offset;
    }
    public static DmxFixtureInfo FromBytes(byte[] src) {
        return FromBytesAt(src,0);
    }
    public static DmxFixtureInfo FromBytesAt(byte[] src, int offset) {
        DmxFixtureInfo output = new DmxFixtureInfo();
        output.deserialize(src, offset);
        return output;
    }
    public  int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = EnumCodec.ReadDmxFixtureType(_cgen_src, _cgen_offset, out this.fixtureType);
        _cgen_offset = EnumCodec.ReadDmxOptions(_cgen_src, _cgen_offset, out this.options);
        // numOffsets is read before the loop because it decides how many offset bytes to consume.
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.numOffsets);
        for (int i = 0; (i) < (this.NumOffsets) && i < 4; i++) {
            _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.rawPacketOffset[i]);
        }
        return _cgen_offset;
    }
    public int serialLength() {
        int length = 0;
        length += EnumCodec.GetDmxFixtureTypeSize(FixtureType);
        length += EnumCodec.GetDmxOptionsSize(Options);
        length += 2;
        // Enum widths plus 2 for the count plus min(NumOffsets, 4), which is exactly what
        // serialize emits.
        length += (int)System.Math.Min((uint)NumOffsets, MaxOffsets);
        return length;
    } 
    #endregion
    #region JSON-friendly ToString implementation.
    public override string ToString() {
        string output = "{";
        output += "fixtureType: ";
        output += this.FixtureType.ToString();
        output += ", ";
        output += "options: ";
        output += this.Options.ToString();
        output += ", ";
        output += "numOffsets: ";
        output += "0x" + this.NumOffsets.ToString("x4");
        output += ", ";
        output += "rawPacketOffset: ";
        string _cgen_sep1 = "[";
        // Lists the same capped set of offsets, each as two hex digits.
        for (int i = 0; (i) < (this.NumOffsets) && i < MaxOffsets; i++) {
            output += _cgen_sep1;
            output += "0x" + this.RawPacketOffset[i].ToString("x2");
            _cgen_sep1 = ", ";
        }
        output += "]";
        output += "}\n";
        return output;
    }
    #endregion
}
