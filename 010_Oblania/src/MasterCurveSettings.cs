/*
 * Encodes a dimmer-level set, two 32-bit times, a 16-bit Master value and two EnumCodec-handled
 * enums, and decodes them in the same order. The dimmer levels go through WriteTo, ReadFrom and
 * GetSize. The remaining fields use PrimitiveCodec and EnumCodec helpers that take and return the
 * running offset. SerialLength must agree with Serialize, because ToBytes allocates exactly that
 * many bytes.
 */
using Oblania.Types;
using System;

public class MasterCurveSettings : ICounterCodec
{
    private DimmerLevels curves;
    private UInt32 durationMs;
    private UInt32 fadeMs;
    private UInt16 master;
    private EnumCodec.EOptionSelect apply;
    private EnumCodec.SetLampStateOptions options;

    public DimmerLevels Curves
    {
        get { return this.curves; }
        set { this.curves = value; }
    }

    public UInt32 DurationMs
    {
        get { return this.durationMs; }
        set { this.durationMs = value; }
    }

    public UInt32 FadeMs
    {
        get { return this.fadeMs; }
        set { this.fadeMs = value; }
    }

    public UInt16 Master
    {
        get { return this.master; }
        set { this.master = value; }
    }

    public EnumCodec.EOptionSelect Apply
    {
        get { return this.apply; }
        set { this.apply = value; }
    }

    public EnumCodec.SetLampStateOptions Options
    {
        get { return this.options; }
        set { this.options = value; }
    }


    /// <summary>
    /// Curves is the only member that needs an instance before Deserialize or SerialLength can call
    /// into it.
    /// </summary>
    public MasterCurveSettings()
    {
        this.curves = new DimmerLevels();
    }

    public MasterCurveSettings(DimmerLevels curves, UInt32 durationMs, UInt32 fadeMs, UInt16 master, EnumCodec.EOptionSelect apply, EnumCodec.SetLampStateOptions options)
    {
        this.curves = curves;
        this.durationMs = durationMs;
        this.fadeMs = fadeMs;
        this.master = master;
        this.apply = apply;
        this.options = options;
    }

    public byte[] ToBytes()
    {
        byte[] buffer = new byte[this.SerialLength()];
        this.Serialize(buffer, 0);
        return buffer;
    }

    public Int32 Serialize(byte[] buffer, Int32 offset)
    {
        offset = this.Curves.WriteTo(buffer, offset);
        offset = PrimitiveCodec.WriteUInt32(buffer, offset, this.DurationMs);
        offset = PrimitiveCodec.WriteUInt32(buffer, offset, this.FadeMs);
        offset = PrimitiveCodec.WriteUInt16(buffer, offset, this.Master);
        offset = EnumCodec.WriteOptionSelect(buffer, offset, this.Apply);
        offset = EnumCodec.WriteSetLampStateOptions(buffer, offset, this.Options);
        return offset;
    }

    public static MasterCurveSettings FromBytes(byte[] data)
    {
        return MasterCurveSettings.FromBytes(data, 0);
    }

    public static MasterCurveSettings FromBytes(byte[] data, Int32 offset)
    {
        MasterCurveSettings result = new MasterCurveSettings();
        result.Deserialize(data, offset);
        return result;
    }

    public Int32 Deserialize(byte[] buffer, Int32 offset)
    {
        // The fixed fields follow wherever ReadFrom says the curves ended, so their position
        // varies with the curve data.
        offset = Curves.ReadFrom(buffer, offset);
        offset = PrimitiveCodec.ReadUInt32(buffer, offset, out durationMs);
        offset = PrimitiveCodec.ReadUInt32(buffer, offset, out fadeMs);
        offset = PrimitiveCodec.ReadUInt16(buffer, offset, out master);
        offset = EnumCodec.ReadOptionSelect(buffer, offset, out apply);
        offset = EnumCodec.ReadSetLampStateOptions(buffer, offset, out options);
        return offset;
    }

    public Int32 SerialLength()
    {
        Int32 size = (Int32)0;
        size += Curves.GetSize();
        size += 4; /* DurationMs */
        size += 4; /* FadeMs */
        // The fixed numeric part is 4 + 4 + 2 = 10 bytes, after Curves and before the enum widths.
        size += 2; /* Master */
        // The enum widths come from EnumCodec for the present values, so measure after Apply and
        // Options are set.
        size += EnumCodec.SizeOfOptionSelect(this.Apply); /* Apply */
        size += EnumCodec.SizeOfSetLampStateOptions(this.Options); /* Options */
        return size;
    }


    public override String ToString()
    {
        String text = "{";
        text += "curves: ";
        text += Curves.ToString();
        text += ", ";
        text += "durationMs: ";
        // Times print as eight hex digits, so a FadeMs of 250 appears as 0x000000fa.
        text += "0x" + this.DurationMs.ToString("x8");
        text += ", ";
        text += "fadeMs: ";
        text += "0x" + this.FadeMs.ToString("x8");
        text += ", ";
        text += "master: ";
        text += "0x" + this.Master.ToString("x4");
        text += ", ";
        text += "apply: ";
        text += this.Apply.ToString();
        text += ", ";
        text += "options: ";
        text += this.Options.ToString();
        text += "}\n";
        return text;
    }
}
