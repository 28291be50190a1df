/// <summary>
/// Holds a single set byte and a show-filter mode, and encodes them as that byte followed by the
/// mode as EnumCodec writes it. The length is one plus whatever the mode codec reports for the
/// current value. ToBytes sizes its buffer from that length before serialize fills it, and
/// deserialize reads the two fields back in the same order.
/// </summary>
public class FilterSetting : SerializableBase
{
    /** This item is used to get and set the MAC Security Manager's SHOW Filter
     * information which allows variable Show Filtering in the device.  This Filter
     * allows for ease-of-troubleshooting without taking up the networks time
     * by having the modem dump out all Show Content. */
    private byte set;

    private EnumCodec.TShowFilterMode showFilterMode;

    public byte Set
    {
        get
        {
            return set;
        }
        set
        {
            set = value;
        }
    }

    public EnumCodec.TShowFilterMode ShowFilterMode
    {
        get
        {
            return showFilterMode;
        }
        set
        {
            showFilterMode = value;
        }
    }

    public FilterSetting()
    {
    }

    public FilterSetting(byte setValue, EnumCodec.TShowFilterMode showFilterModeValue)
    {
        set = setValue;
        showFilterMode = showFilterModeValue;
    }

    public byte[] ToBytes()
    {
        byte[] bytes = new byte[serialLength()];
        serialize(bytes, 0);
        return bytes;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        // The set byte is written exactly as stored; no value is checked or mapped here.
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.Set);
        _cgen_offset = EnumCodec.WriteShowFilterMode(_cgen_dest, _cgen_offset, this.ShowFilterMode);
        return _cgen_offset;
    }

    public static FilterSetting FromBytes(byte[] data)
    {
        return FromBytesAt(data, 0);
    }

    public static FilterSetting FromBytesAt(byte[] data, int offset)
    {
        FilterSetting val = new FilterSetting();
        val.deserialize(data, offset);
        return val;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        // Fills the backing fields directly, in the order serialize writes them, and returns the
        // offset past the mode.
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.set);
        _cgen_offset = EnumCodec.ReadShowFilterMode(_cgen_src, _cgen_offset, out this.showFilterMode);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int length = 0;
        length++;
        length = length + EnumCodec.SizeOfShowFilterMode(this.ShowFilterMode);
        return length;
    }

    public override string ToString()
    {
        string text = "{";
        text = text + "set: ";
        // The set byte prints as two hex digits, so 10 becomes 0x0a.
        text = text + "0x" + Set.ToString("x2");
        text = text + ", ";
        text = text + "value: ";
        // The mode appears under the label value, printed through the enum's ToString.
        text = text + ShowFilterMode.ToString();
        text = text + "}\n";
        return text;
    }
}
