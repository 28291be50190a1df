/*
 * Encodes two light-settings blocks, start then destination, one directly after the other. It
 * decodes them in that order, using each block's own Serialize and Deserialize. SerialLength adds
 * the two block lengths, and ToBytes and FromBytes run the offset-based methods from zero.
 */
using System;

public class LampStateTransition2 : ICounterCodec
{
    private LightSettings initState;
    private LightSettings destState;

    public LightSettings InitState
    {
        get { return this.initState; }
        set { this.initState = value; }
    }

    public LightSettings DestState
    {
        get { return this.destState; }
        set { this.destState = value; }
    }


    /// <summary>
    /// Both blocks are created up front, since Deserialize calls into them and SerialLength
    /// measures them.
    /// </summary>
    public LampStateTransition2()
    {
        this.initState = new LightSettings();
        this.destState = new LightSettings();
    }

    public LampStateTransition2(LightSettings initState, LightSettings destState)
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
        offset = this.InitState.Serialize(buffer, offset);
        offset = this.DestState.Serialize(buffer, offset);
        return offset;
    }

    public static LampStateTransition2 FromBytes(byte[] data)
    {
        return LampStateTransition2.FromBytes(data, 0);
    }

    public static LampStateTransition2 FromBytes(byte[] data, Int32 offset)
    {
        LampStateTransition2 result = new LampStateTransition2();
        result.Deserialize(data, offset);
        return result;
    }

    public Int32 Deserialize(byte[] buffer, Int32 offset)
    {
        offset = InitState.Deserialize(buffer, offset);
        // No length field separates the blocks, so the second is found only from the offset that
        // InitState.Deserialize returns.
        offset = DestState.Deserialize(buffer, offset);
        return offset;
    }

    public Int32 SerialLength()
    {
        Int32 size = (Int32)0;
        size += InitState.SerialLength();
        // The sum carries no extra header bytes, so it matches exactly what Serialize writes.
        size += DestState.SerialLength();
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
