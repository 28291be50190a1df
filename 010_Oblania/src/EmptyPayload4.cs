/*
 * Satisfies the codec interface with an encoding of zero bytes. Serialize and Deserialize return
 * the offset unchanged, SerialLength is 0, ToBytes yields an empty array, and ToString yields "{}"
 * plus a newline.
 */
using System;

public class EmptyPayload4 : ICounterCodec
{
    /// <summary>
    /// Reserved is held only in memory; nothing writes or reads it, so it does not survive a round
    /// trip through bytes.
    /// </summary>
    private Int32 reserved;

    public Int32 Reserved
    {
        get { return this.reserved; }
        set { this.reserved = value; }
    }


    public EmptyPayload4()
    {
    }

    public byte[] ToBytes()
    {
        byte[] buffer = new byte[this.SerialLength()];
        this.Serialize(buffer, 0);
        return buffer;
    }

    public Int32 Serialize(byte[] buffer, Int32 offset)
    {
        return offset;
    }

    public static EmptyPayload4 FromBytes(byte[] data)
    {
        return EmptyPayload4.FromBytes(data, 0);
    }

    public static EmptyPayload4 FromBytes(byte[] data, Int32 offset)
    {
        EmptyPayload4 result = new EmptyPayload4();
        result.Deserialize(data, offset);
        return result;
    }

    public Int32 Deserialize(byte[] buffer, Int32 offset)
    {
        return offset;
    }

    public Int32 SerialLength()
    {
        Int32 size = (Int32)0;
        return size;
    }


    public override String ToString()
    {
        String text = "{";
        text += "}\n";
        return text;
    }
}
