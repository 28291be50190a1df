/*
 * Encodes a light-settings block, a 32-bit DurationMs, a 32-bit FadeMs and a single options byte,
 * and decodes them in that order. Serialize, Deserialize and SerialLength share that field order,
 * and each step advances the offset by what it handled. ToBytes sizes its buffer with SerialLength
 * before writing at zero. DimmedLampState nests this type as its first field.
 */
using System;

public class LampStateSettings : ICounterCodec
{
    private LightSettings lampState;
    private UInt32 durationMs;
    private UInt32 fadeMs;
    private byte options;

    public LightSettings LampState
    {
        get { return this.lampState; }
        set { this.lampState = value; }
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
    /// LampState is created so that FromBytes has an object to deserialize into and SerialLength
    /// has one to measure.
    /// </summary>
    public LampStateSettings()
    {
        this.lampState = new LightSettings();
    }

    public LampStateSettings(LightSettings lampState, UInt32 durationMs, UInt32 fadeMs, byte options)
    {
        this.lampState = lampState;
        this.durationMs = durationMs;
        this.fadeMs = fadeMs;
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
        offset = this.LampState.Serialize(buffer, offset);
        offset = PrimitiveCodec.WriteUInt32(buffer, offset, this.DurationMs);
        offset = PrimitiveCodec.WriteUInt32(buffer, offset, this.FadeMs);
        offset = PrimitiveCodec.WriteByte(buffer, offset, this.Options);
        return offset;
    }

    public static LampStateSettings FromBytes(byte[] data)
    {
        return LampStateSettings.FromBytes(data, 0);
    }

    public static LampStateSettings FromBytes(byte[] data, Int32 offset)
    {
        LampStateSettings result = new LampStateSettings();
        result.Deserialize(data, offset);
        return result;
    }

    public Int32 Deserialize(byte[] buffer, Int32 offset)
    {
        // LampState must come first, because the fixed fields are located only by the offset it
        // returns.
        offset = LampState.Deserialize(buffer, offset);
        offset = PrimitiveCodec.ReadUInt32(buffer, offset, out durationMs);
        offset = PrimitiveCodec.ReadUInt32(buffer, offset, out fadeMs);
        offset = PrimitiveCodec.ReadByte(buffer, offset, out options);
        return offset;
    }

    public Int32 SerialLength()
    {
        Int32 size = (Int32)0;
        size += LampState.SerialLength();
        size += 4; /* DurationMs */
        size += 4; /* FadeMs */
        size += 1; /* Options */
        // For a LightSettings of n bytes, the total is n + 9.
        return size;
    }


    public override String ToString()
    {
        String text = "{";
        text += "lampState: ";
        text += LampState.ToString();
        text += ", ";
        text += "durationMs: ";
        text += "0x" + this.DurationMs.ToString("x8");
        text += ", ";
        text += "fadeMs: ";
        text += "0x" + this.FadeMs.ToString("x8");
        text += ", ";
        text += "options: ";
        // Options shows as two hex digits, so 5 becomes 0x05; the trailing newline below also
        // appears inside any type that nests this one.
        text += "0x" + this.Options.ToString("x2");
        text += "}\n";
        return text;
    }
}
