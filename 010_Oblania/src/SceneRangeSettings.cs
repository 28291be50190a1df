/*
 * Encodes a pair of handles, two 16-bit values and two EnumCodec-handled enums, and decodes them
 * in the same order. Start and End go through their own WriteTo, ReadFrom and GetSize. The rest
 * use offset-taking helpers that return the offset past each field. ToBytes sizes its buffer with
 * SerialLength, and FromBytes fills a default instance via Deserialize.
 */
using Oblania.Types;
using System;

public class SceneRangeSettings : ICounterCodec
{
    private IdentifiedHandle start;
    private IdentifiedHandle end;
    private UInt16 startMb;
    private UInt16 endMb;
    private EnumCodec.EOptionSelect apply;
    private EnumCodec.SetLampStateOptions options;

    public IdentifiedHandle Start
    {
        get { return this.start; }
        set { this.start = value; }
    }

    public IdentifiedHandle End
    {
        get { return this.end; }
        set { this.end = value; }
    }

    public UInt16 StartMb
    {
        get { return this.startMb; }
        set { this.startMb = value; }
    }

    public UInt16 EndMb
    {
        get { return this.endMb; }
        set { this.endMb = value; }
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
    /// Both handles are created so that Deserialize and SerialLength have objects to call into;
    /// StartMb and EndMb begin at 0.
    /// </summary>
    public SceneRangeSettings()
    {
        this.start = new IdentifiedHandle();
        this.end = new IdentifiedHandle();
    }

    public SceneRangeSettings(IdentifiedHandle start, IdentifiedHandle end, UInt16 startMb, UInt16 endMb, EnumCodec.EOptionSelect apply, EnumCodec.SetLampStateOptions options)
    {
        this.start = start;
        this.end = end;
        this.startMb = startMb;
        this.endMb = endMb;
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
        // Both handles are written before either 16-bit value, so the layout is Start, End,
        // StartMb, EndMb rather than pairs grouped by endpoint.
        offset = this.Start.WriteTo(buffer, offset);
        offset = this.End.WriteTo(buffer, offset);
        offset = PrimitiveCodec.WriteUInt16(buffer, offset, this.StartMb);
        offset = PrimitiveCodec.WriteUInt16(buffer, offset, this.EndMb);
        offset = EnumCodec.WriteOptionSelect(buffer, offset, this.Apply);
        offset = EnumCodec.WriteSetLampStateOptions(buffer, offset, this.Options);
        return offset;
    }

    public static SceneRangeSettings FromBytes(byte[] data)
    {
        return SceneRangeSettings.FromBytes(data, 0);
    }

    public static SceneRangeSettings FromBytes(byte[] data, Int32 offset)
    {
        SceneRangeSettings result = new SceneRangeSettings();
        result.Deserialize(data, offset);
        return result;
    }

    public Int32 Deserialize(byte[] buffer, Int32 offset)
    {
        offset = Start.ReadFrom(buffer, offset);
        offset = End.ReadFrom(buffer, offset);
        // The offset returned by End's ReadFrom marks where StartMb begins; no length prefix
        // locates it otherwise.
        offset = PrimitiveCodec.ReadUInt16(buffer, offset, out startMb);
        offset = PrimitiveCodec.ReadUInt16(buffer, offset, out endMb);
        offset = EnumCodec.ReadOptionSelect(buffer, offset, out apply);
        offset = EnumCodec.ReadSetLampStateOptions(buffer, offset, out options);
        return offset;
    }

    public Int32 SerialLength()
    {
        Int32 size = (Int32)0;
        size += Start.GetSize();
        size += End.GetSize();
        size += 2; /* StartMb */
        // The fixed numeric part is 2 + 2 = 4 bytes after the two handles.
        size += 2; /* EndMb */
        size += EnumCodec.SizeOfOptionSelect(this.Apply); /* Apply */
        size += EnumCodec.SizeOfSetLampStateOptions(this.Options); /* Options */
        return size;
    }


    public override String ToString()
    {
        String text = "{";
        text += "start: ";
        text += Start.ToString();
        text += ", ";
        text += "end: ";
        text += End.ToString();
        text += ", ";
        text += "startMb: ";
        // A StartMb of 4096 prints as 0x1000.
        text += "0x" + this.StartMb.ToString("x4");
        text += ", ";
        text += "endMb: ";
        text += "0x" + this.EndMb.ToString("x4");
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
