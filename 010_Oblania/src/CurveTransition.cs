/*
 * Encodes a pair of dimmer-level sets, start then destination, back to back with no separator or
 * length prefix, and decodes them in the same order. SerialLength is the sum of both parts, and
 * ToBytes and FromBytes wrap Serialize and Deserialize at offset zero.
 */
using Oblania.Types;
using System;

public class CurveTransition : ICounterCodec
{
    private DimmerLevels initState;
    private DimmerLevels destState;

    public DimmerLevels InitState
    {
        get { return this.initState; }
        set { this.initState = value; }
    }

    public DimmerLevels DestState
    {
        get { return this.destState; }
        set { this.destState = value; }
    }


    /// <summary>
    /// Both parts are created here because Deserialize reads through them and SerialLength asks
    /// each one for its size.
    /// </summary>
    public CurveTransition()
    {
        this.initState = new DimmerLevels();
        this.destState = new DimmerLevels();
    }

    public CurveTransition(DimmerLevels initState, DimmerLevels destState)
    {
        this.initState = initState;
        this.destState = destState;
    }

    public byte[] ToBytes()
    {
        byte[] buffer = new byte[this.SerialLength()];
        this.Serialize(buffer, 0);
        return buffer;
    }

    public Int32 Serialize(byte[] buffer, Int32 offset)
    {
        offset = this.InitState.WriteTo(buffer, offset);
        offset = this.DestState.WriteTo(buffer, offset);
        return offset;
    }

    public static CurveTransition FromBytes(byte[] data)
    {
        return CurveTransition.FromBytes(data, 0);
    }

    public static CurveTransition FromBytes(byte[] data, Int32 offset)
    {
        CurveTransition result = new CurveTransition();
        result.Deserialize(data, offset);
        return result;
    }

    public Int32 Deserialize(byte[] buffer, Int32 offset)
    {
        offset = InitState.ReadFrom(buffer, offset);
        // DestState starts exactly where the ReadFrom of InitState says it ended, so a wrong
        // returned offset shifts the whole second part.
        offset = DestState.ReadFrom(buffer, offset);
        return offset;
    }

    public Int32 SerialLength()
    {
        Int32 size = (Int32)0;
        size += InitState.GetSize();
        // The total has no fixed overhead: it is just the two sizes added together.
        size += DestState.GetSize();
        return size;
    }


    public override String ToString()
    {
        String text = "{";
        text += "initState: ";
        text += InitState.ToString();
        text += ", ";
        text += "destState: ";
        text += DestState.ToString();
        text += "}\n";
        return text;
    }
}
