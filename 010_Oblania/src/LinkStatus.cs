/** NVRAM contents */
public class LinkStatus : SerializableBase
{
    /** The actual byte stored in NVRAM to enable stats collection */
    private byte isEnabled;

    /** Whether the modem is provisioned (NID != 0, NMK != 0) */
    private byte isProvisioned;

    /** Current number of brownout/linear errors that have accumulated.  It will roll over after 255 errors. */
    private byte brownoutErrorCount;

    /** Overview score of the channel connectivity, based on all available stats. */
    private byte connectivityGrade;

    /** Current overall state of the linear errors */
    private EnumCodec.TErrorIndicatorState linearErrorState;

    /** Current network state.  Network can form, become disrupted, or experience an unrecoverable error.
     * If a  network is forming, don't harp on dropped packets, since they are likely varslink timing out. */
    private EnumCodec.TGreenphyNetworkState greenphyNetworkState;

    /** Current color of the error indicator */
    private EnumCodec.TErrorColor currentColor;

    public byte IsEnabled
    {
        get
        {
            return isEnabled;
        }
        set
        {
            isEnabled = value;
        }
    }

    public byte IsProvisioned
    {
        get
        {
            return isProvisioned;
        }
        set
        {
            isProvisioned = value;
        }
    }

    public byte BrownoutErrorCount
    {
        get
        {
            return brownoutErrorCount;
        }
        set
        {
            brownoutErrorCount = value;
        }
    }

    public byte ConnectivityGrade
    {
        get
        {
            return connectivityGrade;
        }
        set
        {
            connectivityGrade = value;
        }
    }

    public EnumCodec.TErrorIndicatorState LinearErrorState
    {
        get
        {
            return linearErrorState;
        }
        set
        {
            linearErrorState = value;
        }
    }

    public EnumCodec.TGreenphyNetworkState GreenphyNetworkState
    {
        get
        {
            return greenphyNetworkState;
        }
        set
        {
            greenphyNetworkState = value;
        }
    }

    public EnumCodec.TErrorColor CurrentColor
    {
        get
        {
            return currentColor;
        }
        set
        {
            currentColor = value;
        }
    }

    /// <summary>
    /// Every field starts at zero, so the enum fields hold their zero value until they are set or
    /// decoded.
    /// </summary>
    public LinkStatus()
    {
    }

    /// <summary>
    /// Stores all seven values as given, with no range checks, so any byte is accepted for the
    /// flag, count and grade fields.
    /// </summary>
    public LinkStatus(byte isEnabledValue, byte isProvisionedValue, byte brownoutErrorCountValue, byte connectivityGradeValue, EnumCodec.TErrorIndicatorState linearErrorStateValue, EnumCodec.TGreenphyNetworkState greenphyNetworkStateValue, EnumCodec.TErrorColor currentColorValue)
    {
        isEnabled = isEnabledValue;
        isProvisioned = isProvisionedValue;
        brownoutErrorCount = brownoutErrorCountValue;
        connectivityGrade = connectivityGradeValue;
        linearErrorState = linearErrorStateValue;
        greenphyNetworkState = greenphyNetworkStateValue;
        currentColor = currentColorValue;
    }

    public byte[] ToBytes()
    {
        byte[] bytes = new byte[serialLength()];
        serialize(bytes, 0);
        return bytes;
    }

    /// <summary>
    /// The wire order is the four single bytes (enabled, provisioned, brownout count, grade), then
    /// the three enums, each written by its own EnumCodec method. deserialize and serialLength
    /// follow the same order, so changing one of the three means changing all of them.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        // IsEnabled and IsProvisioned are raw bytes, not bools, so any value from 0 to 255 is
        // written unchanged.
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.IsEnabled);
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.IsProvisioned);
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.BrownoutErrorCount);
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.ConnectivityGrade);
        _cgen_offset = EnumCodec.WriteErrorIndicatorState(_cgen_dest, _cgen_offset, this.LinearErrorState);
        _cgen_offset = EnumCodec.WriteGreenphyNetworkState(_cgen_dest, _cgen_offset, this.GreenphyNetworkState);
        _cgen_offset = EnumCodec.WriteErrorColor(_cgen_dest, _cgen_offset, this.CurrentColor);
        return _cgen_offset;
    }

    public static LinkStatus FromBytes(byte[] data)
    {
        return FromBytesAt(data, 0);
    }

    /// <summary>
    /// Decodes into a new instance starting at the given offset. The end offset from deserialize is
    /// not passed back, so a caller that is walking a buffer calls deserialize itself.
    /// </summary>
    public static LinkStatus FromBytesAt(byte[] data, int offset)
    {
        LinkStatus val = new LinkStatus();
        val.deserialize(data, offset);
        return val;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        // Each read advances the offset by what it consumed; the single-byte fields move it by one
        // and the enum readers by their own widths.
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.isEnabled);
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.isProvisioned);
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.brownoutErrorCount);
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.connectivityGrade);
        _cgen_offset = EnumCodec.ReadErrorIndicatorState(_cgen_src, _cgen_offset, out this.linearErrorState);
        _cgen_offset = EnumCodec.ReadGreenphyNetworkState(_cgen_src, _cgen_offset, out this.greenphyNetworkState);
        _cgen_offset = EnumCodec.ReadErrorColor(_cgen_src, _cgen_offset, out this.currentColor);
        return _cgen_offset;
    }

    public int serialLength()
    {
        // Counts one byte for each of the four byte fields, then adds the three enum sizes as
        // their codecs report them for the current values. If each enum took one byte, the total
        // would be 7.
        int length = 0;
        length++;
        length++;
        length++;
        length++;
        length = length + EnumCodec.SizeOfErrorIndicatorState(this.LinearErrorState);
        length = length + EnumCodec.SizeOfGreenphyNetworkState(this.GreenphyNetworkState);
        length = length + EnumCodec.SizeOfErrorColor(this.CurrentColor);
        return length;
    }

    public override string ToString()
    {
        string text = "{";
        text = text + "isEnabled: ";
        // Byte fields print as two hex digits, so a brownout count of 255 shows as 0xff. The enum
        // fields print through their enums' ToString.
        text = text + "0x" + IsEnabled.ToString("x2");
        text = text + ", ";
        text = text + "isProvisioned: ";
        text = text + "0x" + IsProvisioned.ToString("x2");
        text = text + ", ";
        text = text + "brownoutErrorCount: ";
        text = text + "0x" + BrownoutErrorCount.ToString("x2");
        text = text + ", ";
        text = text + "connectivityGrade: ";
        text = text + "0x" + ConnectivityGrade.ToString("x2");
        text = text + ", ";
        text = text + "linearErrorState: ";
        text = text + LinearErrorState.ToString();
        text = text + ", ";
        text = text + "greenphyNetworkState: ";
        text = text + GreenphyNetworkState.ToString();
        text = text + ", ";
        text = text + "currentColor: ";
        text = text + CurrentColor.ToString();
        // The text ends with a newline, so when it is embedded in other text it ends its own line.
        text = text + "}\n";
        return text;
    }
}
