/*
 * Encodes and decodes a command that carries, for up to four analog outputs, an output value, a
 * fade time and an options entry, preceded by a one-byte count. serialize writes the count, then
 * every value, then every fade time, then every options entry, so the three arrays are grouped
 * rather than interleaved per port; deserialize reads them back in the same order. serialLength
 * must count exactly what serialize writes, since ToByteArray sizes its buffer from it. Each loop
 * stops at the smaller of PortCount and 4.
 */
using System;

/**
Command structure for setting analog output value
*/
public class AnalogIoDataPayload : SerializableBase
{
    /// <summary>
    /// Matches the literal 4 that caps each loop below and sizes each array in the default
    /// constructor.
    /// </summary>
    public const uint MaxPortCount = 4;
    public const uint MaxFadeTimeCount = 4;
    public const uint MaxOptionCount = 4;
    private byte portCount;
    private ushort[] analogIoData;
    private ushort[] fadeTimeValues;
    private AnalogOptionsRequest[] options;
    /**
    Number of out ports of the fixture.
    */
    public byte PortCount { get { return portCount; } set { portCount = value; } }
    public ushort[] AnalogIoData { get { return analogIoData; } set { analogIoData = value; } }
    public ushort[] FadeTimeValues { get { return fadeTimeValues; } set { fadeTimeValues = value; } }
    public AnalogOptionsRequest[] Options { get { return options; } set { options = value; } }
    /// <summary>
    /// Pre-sizes all three arrays to four and fills Options with instances because deserialize
    /// writes into these arrays in place and calls deserialize on each Options entry. FromBytesAt
    /// depends on this constructor.
    /// </summary>
    public AnalogIoDataPayload()
    {
        this.analogIoData = new ushort[4];
        this.fadeTimeValues = new ushort[4];
        this.options = new AnalogOptionsRequest[4];
        for (int i = 0; i < this.Options.Length; i++)
        {
            this.Options[i] = new AnalogOptionsRequest();
        }
    }
    /// <summary>
    /// Keeps the caller's arrays as given. serialize, serialLength and ToString then need each
    /// array to hold at least min(PortCount, 4) entries, and the Options entries must be non-null.
    /// </summary>
    public AnalogIoDataPayload(byte portCount, ushort[] analogIoData, ushort[] fadeTimeValues, AnalogOptionsRequest[] options)
    {
        this.portCount = portCount;
        this.analogIoData = analogIoData;
        this.fadeTimeValues = fadeTimeValues;
        this.options = options;
    }
    public byte[] ToByteArray()
    {
        byte[] buffer = new byte[this.serialLength()]; this.serialize(buffer, 0); return buffer;
    }
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.PortCount);
        // Example: PortCount 2 writes the count byte, then AnalogIoData[0] and [1], then
        // FadeTimeValues[0] and [1], then Options[0] and [1]. With PortCount 6 only four entries
        // of each array are written, but the count byte still reads 6.
        for (int i = 0; i < this.PortCount && i < 4; i++)
        {
            _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.AnalogIoData[i]);
        }
        for (int i = 0; i < this.PortCount && i < 4; i++)
        {
            _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.FadeTimeValues[i]);
        }
        for (int i = 0; i < this.PortCount && i < 4; i++)
        {
            _cgen_offset = this.Options[i].serialize(_cgen_dest, _cgen_offset);
        }
        return _cgen_offset;
    }
    public static AnalogIoDataPayload FromBytes(byte[] bytes)
    {
        return FromBytesAt(bytes, 0);
    }
    public static AnalogIoDataPayload FromBytesAt(byte[] bytes, int offset)
    {
        var result = new AnalogIoDataPayload(); result.deserialize(bytes, offset); return result;
    }
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        // The count read from the buffer is stored unchanged, so a value above 4 stays in
        // PortCount while only four entries of each array are read.
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.portCount);
        for (int i = 0; i < this.PortCount && i < 4; i++)
        {
            _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.analogIoData[i]);
        }
        for (int i = 0; i < this.PortCount && i < 4; i++)
        {
            _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.fadeTimeValues[i]);
        }
        for (int i = 0; i < this.PortCount && i < 4; i++)
        {
            _cgen_offset = this.Options[i].deserialize(_cgen_src, _cgen_offset);
        }
        return _cgen_offset;
    }
    public int serialLength()
    {
        var result = 0;
        result += 1;
        // Each value and each fade time takes two bytes. PortCount 3 gives 1 + 6 + 6 = 13 bytes
        // before the options, whose sizes are summed below from each entry.
        result += (int)Math.Min((uint)this.PortCount, 4) * 2;
        result += (int)Math.Min((uint)this.PortCount, 4) * 2;
        for (int i = 0; i < this.PortCount && i < 4; i++)
        {
            result += this.Options[i].serialLength();
        }
        return result;
    }
    public override string ToString()
    {
        var result = "{";
        result += "num_ports: ";
        result += "0x" + this.PortCount.ToString("x2");
        result += ", ";
        result += "analogIOData: ";
        var sep0 = "[";
        for (int i = 0; i < this.PortCount && i < 4; i++)
        {
            result += sep0;
            result += "0x" + this.AnalogIoData[i].ToString("x4");
            sep0 = ", ";
        }
        result += "]";
        result += ", ";
        result += "u16FadeTimeValues: ";
        var sep1 = "[";
        for (int i = 0; i < this.PortCount && i < 4; i++)
        {
            result += sep1;
            result += "0x" + this.FadeTimeValues[i].ToString("x4");
            sep1 = ", ";
        }
        result += "]";
        result += ", ";
        result += "options: ";
        var sep2 = "[";
        for (int i = 0; i < this.PortCount && i < 4; i++)
        {
            result += sep2;
            result += this.Options[i].ToString();
            sep2 = ", ";
        }
        result += "]";
        result += "}\n";
        return result;
    }
}
