/*
 * Encodes a fade request as six fields in fixed order: a channel enum, a signed 32-bit level, a
 * 32-bit rate or time, a one-byte rate flag, a 32-bit stop duration and an options enum. serialize
 * and deserialize walk the fields in that order, and each step returns the offset where the next
 * field begins. serialLength adds the four fixed sizes to the two enum sizes reported by
 * EnumCodec. The class stores and encodes the values without interpreting the rate flag or the
 * level.
 */
using System;

/**
Command structure for performing a fade on a Legacy Control channel.
*/
public class FaderCommand : SerializableBase
{
    /// <summary>
    /// Encoded by EnumCodec, so its byte width comes from SizeOfFadeValueType rather than from a
    /// constant.
    /// </summary>
    private EnumCodec.TFadeValueType channel;
    private int level;
    private uint fadeRateOrTime;
    private byte fadeIsRate;
    private uint stopDurationMs;
    private EnumCodec.EFaderCommandOptions options;
    /**
    Channel No on remote node
    */
    public EnumCodec.TFadeValueType Channel { get { return channel; } set { channel = value; } }
    /**
    Level value to set channel to after fade. Range varies by channel.
    */
    public int Level { get { return level; } set { level = value; } }
    /**
    See SetupFade and SetupFadeRate.
    */
    public uint FadeRateOrTime { get { return fadeRateOrTime; } set { fadeRateOrTime = value; } }
    /**
    Equivalent to SetupFade, setting to 1 will use SetupFadeRate. 0 or >1 will use SetupFade.
    */
    public byte FadeIsRate { get { return fadeIsRate; } set { fadeIsRate = value; } }
    /**
    Equivalent to the second parameter of SetupFade, indicates how long to continuously fade for.
    */
    public uint StopDurationMs { get { return stopDurationMs; } set { stopDurationMs = value; } }
    public EnumCodec.EFaderCommandOptions Options { get { return options; } set { options = value; } }
    /// <summary>
    /// Leaves every field at its default. FromBytesAt relies on this and then fills the fields from
    /// the buffer.
    /// </summary>
    public FaderCommand()
    {
    }
    public FaderCommand(EnumCodec.TFadeValueType channel, int level, uint fadeRateOrTime, byte fadeIsRate, uint stopDurationMs, EnumCodec.EFaderCommandOptions options)
    {
        this.channel = channel;
        this.level = level;
        this.fadeRateOrTime = fadeRateOrTime;
        this.fadeIsRate = fadeIsRate;
        this.stopDurationMs = stopDurationMs;
        this.options = options;
    }
    public byte[] ToByteArray()
    {
        byte[] buffer = new byte[this.serialLength()]; this.serialize(buffer, 0); return buffer;
    }
    /// <summary>
    /// Field order here is the wire order. deserialize and serialLength must list the same fields
    /// in the same sequence, or every later field is read from the wrong offset.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = EnumCodec.WriteFadeValueType(_cgen_dest, _cgen_offset, this.Channel);
        _cgen_offset = PrimitiveCodec.WriteInt32(_cgen_dest, _cgen_offset, this.Level);
        _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, this.FadeRateOrTime);
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.FadeIsRate);
        _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset, this.StopDurationMs);
        _cgen_offset = EnumCodec.WriteFaderCommandOptions(_cgen_dest, _cgen_offset, this.Options);
        return _cgen_offset;
    }
    public static FaderCommand FromBytes(byte[] bytes)
    {
        return FromBytesAt(bytes, 0);
    }
    public static FaderCommand FromBytesAt(byte[] bytes, int offset)
    {
        var result = new FaderCommand(); result.deserialize(bytes, offset); return result;
    }
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = EnumCodec.ReadFadeValueType(_cgen_src, _cgen_offset, out this.channel);
        _cgen_offset = PrimitiveCodec.ReadInt32(_cgen_src, _cgen_offset, out this.level);
        _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out this.fadeRateOrTime);
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.fadeIsRate);
        _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out this.stopDurationMs);
        _cgen_offset = EnumCodec.ReadFaderCommandOptions(_cgen_src, _cgen_offset, out this.options);
        return _cgen_offset;
    }
    public int serialLength()
    {
        var result = 0;
        result += EnumCodec.SizeOfFadeValueType(this.Channel);
        // Fixed widths in field order are Level 4, FadeRateOrTime 4, FadeIsRate 1 and
        // StopDurationMs 4, giving 13 bytes plus the two enum sizes.
        result += 4;
        result += 4;
        result += 1;
        result += 4;
        result += EnumCodec.SizeOfFaderCommandOptions(this.Options);
        return result;
    }
    public override string ToString()
    {
        var result = "{";
        result += "channel: ";
        result += this.Channel.ToString();
        result += ", ";
        result += "level: ";
        // Only Level is printed in decimal, so a negative level shows with a minus sign. The
        // unsigned fields print as fixed-width hex, so a StopDurationMs of 1000 shows as
        // 0x000003e8.
        result += this.Level.ToString();
        result += ", ";
        result += "fadeRateOrTime: ";
        result += "0x" + this.FadeRateOrTime.ToString("x8");
        result += ", ";
        result += "fadeIsRate: ";
        result += "0x" + this.FadeIsRate.ToString("x2");
        result += ", ";
        result += "stopDurationMs: ";
        result += "0x" + this.StopDurationMs.ToString("x8");
        result += ", ";
        result += "options: ";
        result += this.Options.ToString();
        result += "}\n";
        return result;
    }
}
