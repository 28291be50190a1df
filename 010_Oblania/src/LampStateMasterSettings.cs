/*
 * Encodes a light-settings block, two 32-bit times, a 16-bit Master value and two enum fields, and
 * decodes them back in the same order. Each write and read helper takes the running offset and
 * returns the offset past its field, and the next step uses that offset. The enum fields go
 * through EnumCodec for writing, reading and sizing. Their byte width is whatever EnumCodec gives
 * for the current value. ToBytes and FromBytes wrap the offset-based methods at position zero.
 */
using System;

public class LampStateMasterSettings : ICounterCodec
{
    private LightSettings lampState;
    private UInt32 durationMs;
    private UInt32 fadeMs;
    private UInt16 master;
    private EnumCodec.EOptionSelect apply;
    private EnumCodec.SetLampStateOptions options;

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
    /// Only LampState needs creating here, because it is the one member that Deserialize and
    /// SerialLength call into; the numeric and enum fields start at their defaults.
    /// </summary>
    public LampStateMasterSettings()
    {
        this.lampState = new LightSettings();
    }

    public LampStateMasterSettings(LightSettings lampState, UInt32 durationMs, UInt32 fadeMs, UInt16 master, EnumCodec.EOptionSelect apply, EnumCodec.SetLampStateOptions options)
    {
        this.lampState = lampState;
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
        // LampState goes first, so every later field sits at an offset that depends on its length.
        offset = this.LampState.Serialize(buffer, offset);
        offset = PrimitiveCodec.WriteUInt32(buffer, offset, this.DurationMs);
        offset = PrimitiveCodec.WriteUInt32(buffer, offset, this.FadeMs);
        offset = PrimitiveCodec.WriteUInt16(buffer, offset, this.Master);
        offset = EnumCodec.WriteOptionSelect(buffer, offset, this.Apply);
        offset = EnumCodec.WriteSetLampStateOptions(buffer, offset, this.Options);
        return offset;
    }

    public static LampStateMasterSettings FromBytes(byte[] data)
    {
        return LampStateMasterSettings.FromBytes(data, 0);
    }

    public static LampStateMasterSettings FromBytes(byte[] data, Int32 offset)
    {
        LampStateMasterSettings result = new LampStateMasterSettings();
        result.Deserialize(data, offset);
        return result;
    }

    public Int32 Deserialize(byte[] buffer, Int32 offset)
    {
        offset = LampState.Deserialize(buffer, offset);
        offset = PrimitiveCodec.ReadUInt32(buffer, offset, out durationMs);
        offset = PrimitiveCodec.ReadUInt32(buffer, offset, out fadeMs);
        offset = PrimitiveCodec.ReadUInt16(buffer, offset, out master);
        // Apply is read before Options to match the write order in Serialize; changing the order
        // on one side only misaligns both fields.
        offset = EnumCodec.ReadOptionSelect(buffer, offset, out apply);
        offset = EnumCodec.ReadSetLampStateOptions(buffer, offset, out options);
        return offset;
    }

    public Int32 SerialLength()
    {
        Int32 size = (Int32)0;
        size += LampState.SerialLength();
        size += 4; /* DurationMs */
        size += 4; /* FadeMs */
        size += 2; /* Master */
        // The current value is passed in, so a length computed before Apply or Options is changed
        // may not match what Serialize then writes.
        size += EnumCodec.SizeOfOptionSelect(this.Apply); /* Apply */
        size += EnumCodec.SizeOfSetLampStateOptions(this.Options); /* Options */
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
        text += "master: ";
        // Master prints as four hex digits, so 300 shows as 0x012c; the enums print through their
        // own ToString.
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
