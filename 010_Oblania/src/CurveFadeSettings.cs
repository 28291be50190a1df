/*
 * Converts a dimmer-level set, two 32-bit durations and an option byte to and from a flat byte
 * buffer, and renders them as text. Serialize, Deserialize and SerialLength all walk the same
 * field order: curves, duration, fade, then options. Each step takes the running offset and
 * returns the offset past what it handled. ToBytes sizes its buffer with SerialLength before
 * serializing at zero, and FromBytes builds a default instance and fills it with Deserialize.
 */
using Oblania.Types;
using System;

public class CurveFadeSettings : ICounterCodec
{
    private DimmerLevels curves;
    private UInt32 durationMs;
    private UInt32 fadeMs;
    private byte options;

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

    public byte Options
    {
        get { return this.options; }
        set { this.options = value; }
    }


    /// <summary>
    /// Deserialize and SerialLength call into Curves, so the default constructor supplies a fresh
    /// one for FromBytes to read into.
    /// </summary>
    public CurveFadeSettings()
    {
        this.curves = new DimmerLevels();
    }

    public CurveFadeSettings(DimmerLevels curves, UInt32 durationMs, UInt32 fadeMs, byte options)
    {
        this.curves = curves;
        this.durationMs = durationMs;
        this.fadeMs = fadeMs;
        this.options = options;
    }

    public byte[] ToBytes()
    {
        // The buffer is exactly SerialLength bytes, so any field added to Serialize must also be
        // counted there, or the write runs past the end.
        byte[] buffer = new byte[this.SerialLength()];
        this.Serialize(buffer, 0);
        return buffer;
    }

    public Int32 Serialize(byte[] buffer, Int32 offset)
    {
        offset = this.Curves.WriteTo(buffer, offset);
        offset = PrimitiveCodec.WriteUInt32(buffer, offset, this.DurationMs);
        offset = PrimitiveCodec.WriteUInt32(buffer, offset, this.FadeMs);
        offset = PrimitiveCodec.WriteByte(buffer, offset, this.Options);
        return offset;
    }

    public static CurveFadeSettings FromBytes(byte[] data)
    {
        return CurveFadeSettings.FromBytes(data, 0);
    }

    public static CurveFadeSettings FromBytes(byte[] data, Int32 offset)
    {
        CurveFadeSettings result = new CurveFadeSettings();
        result.Deserialize(data, offset);
        return result;
    }

    public Int32 Deserialize(byte[] buffer, Int32 offset)
    {
        // Reads in the same order Serialize writes; the out arguments store straight into the
        // fields and bypass the property setters.
        offset = Curves.ReadFrom(buffer, offset);
        offset = PrimitiveCodec.ReadUInt32(buffer, offset, out durationMs);
        offset = PrimitiveCodec.ReadUInt32(buffer, offset, out fadeMs);
        offset = PrimitiveCodec.ReadByte(buffer, offset, out options);
        return offset;
    }

    public Int32 SerialLength()
    {
        Int32 size = (Int32)0;
        size += Curves.GetSize();
        size += 4; /* DurationMs */
        size += 4; /* FadeMs */
        // The fixed tail is 4 + 4 + 1 = 9 bytes after whatever Curves reports.
        size += 1; /* Options */
        return size;
    }


    public override String ToString()
    {
        String text = "{";
        text += "curves: ";
        text += Curves.ToString();
        text += ", ";
        text += "durationMs: ";
        // The hex is fixed width, so a DurationMs of 1500 prints as 0x000005dc.
        text += "0x"+this.DurationMs.ToString("x8");
        text += ", ";
        text += "fadeMs: ";
        text += "0x" + this.FadeMs.ToString("x8");
        text += ", ";
        text += "options: ";
        text += "0x" + this.Options.ToString("x2");
        text += "}\n";
        return text;
    }
}
