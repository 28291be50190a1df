/// <summary>
/// Holds and encodes a ganged-port settings record: four 32-bit values, a polarity enum and 32-bit
/// flags, written and read in that fixed order with no tag or length prefix. serialize and
/// deserialize must keep the same field order, and serialLength must sum the same widths. ToBytes
/// sizes its buffer from serialLength, and AnalogSettingsCommand embeds this record inline and
/// continues from the offset it returns.
/// </summary>
public class GangedPortSettings : IRecordSerializer {
    private uint firstValue;
    private uint secondValue;
    private uint thirdValue;
    private uint fourthValue;
    /// <summary>
    /// This is the only field whose width is not fixed here; its size comes from EnumCodec.
    /// </summary>
    private EnumCodec.TGangedPortPolarity polarity;
    private uint flags;

    public uint FirstValue {
        get {
            return firstValue;
        }
        set {
            firstValue = value;
        }
    }

    public uint SecondValue {
        get {
            return secondValue;
        }
        set {
            secondValue = value;
        }
    }

    public uint ThirdValue {
        get {
            return thirdValue;
        }
        set {
            thirdValue = value;
        }
    }

    public uint FourthValue {
        get {
            return fourthValue;
        }
        set {
            fourthValue = value;
        }
    }

    public EnumCodec.TGangedPortPolarity Polarity {
        get {
            return polarity;
        }
        set {
            polarity = value;
        }
    }

    public uint Flags {
        get {
            return flags;
        }
        set {
            flags = value;
        }
    }

    /// <summary>
    /// All fields start at zero, and the polarity enum at its zero value; FromBytesAt decodes over
    /// these.
    /// </summary>
    public GangedPortSettings() {
    }

    public GangedPortSettings(uint firstValue, uint secondValue, uint thirdValue, uint fourthValue, EnumCodec.TGangedPortPolarity polarity, uint flags) {
        this.firstValue = firstValue;
        this.secondValue = secondValue;
        this.thirdValue = thirdValue;
        this.fourthValue = fourthValue;
        this.polarity = polarity;
        this.flags = flags;
    }

    public byte[] ToBytes() {
        byte[] a = new byte[serialLength()];
        serialize(a, 0);
        return a;
    }

    /// <summary>
    /// The order of these writes defines the layout; reordering them without changing deserialize
    /// the same way breaks every reader.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, FirstValue);
        _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, SecondValue);
        _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, ThirdValue);
        _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, FourthValue);
        // Polarity is written through EnumCodec, so its width follows GetGangedPortPolaritySize
        // rather than the four bytes of its neighbours.
        _cgen_offset = EnumCodec.WriteGangedPortPolarity(_cgen_dest, _cgen_offset, Polarity);
        _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, Flags);
        return _cgen_offset;
    }

    public static GangedPortSettings FromBytes(byte[] data) {
        return FromBytesAt(data, 0);
    }

    public static GangedPortSettings FromBytesAt(byte[] data, int offset) {
        GangedPortSettings a = new GangedPortSettings();
        a.deserialize(data, offset);
        return a;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        // Reads into the backing fields in the same order serialize writes them.
        _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out firstValue);
        _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out secondValue);
        _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out thirdValue);
        _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out fourthValue);
        _cgen_offset = EnumCodec.ReadGangedPortPolarity(_cgen_src, _cgen_offset, out polarity);
        _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out flags);
        return _cgen_offset;
    }

    public int serialLength() {
        int a = 0;
        a += 4;
        a += 4;
        a += 4;
        a += 4;
        // Example: if the polarity encoding takes k bytes, the total is 4*4 + k + 4 = 20 + k.
        a += EnumCodec.GetGangedPortPolaritySize(Polarity);
        a += 4;
        return a;
    }

    public override string ToString() {
        // Builds a label and a value for each field from StringLookup fragments, with the same
        // separator fragment between them. The four values and Flags share one format lookup, and
        // Polarity shows its enum name.
        string a = StringLookup.GetString(23614);
        a += StringLookup.GetString(17593);
        a = a + StringLookup.GetString(23326) + FirstValue.ToString(StringLookup.GetString(23549));
        a += StringLookup.GetString(23589);
        a += StringLookup.GetString(17569);
        a = a + StringLookup.GetString(23326) + SecondValue.ToString(StringLookup.GetString(23549));
        a += StringLookup.GetString(23589);
        a += StringLookup.GetString(17564);
        a = a + StringLookup.GetString(23326) + ThirdValue.ToString(StringLookup.GetString(23549));
        a += StringLookup.GetString(23589);
        a += StringLookup.GetString(17547);
        a = a + StringLookup.GetString(23326) + FourthValue.ToString(StringLookup.GetString(23549));
        a += StringLookup.GetString(23589);
        a += StringLookup.GetString(18494);
        a += Polarity.ToString();
        a += StringLookup.GetString(23589);
        a += StringLookup.GetString(17785);
        a = a + StringLookup.GetString(23326) + Flags.ToString(StringLookup.GetString(23549));
        a += StringLookup.GetString(24020);
        return a;
    }
}
