/*
 * Encodes a length-prefixed byte string: one length byte followed by that many bytes from a
 * 30-byte array. Write, Read and GetSize all cap the data part at 30. A length byte above 30
 * therefore still round-trips, with exactly 30 data bytes after it.
 */
using System;

public class BoundedByteString
{
    public const uint MaxDataLength = 30;
    
    private byte length;
    private byte[] data;
    
    
    public byte Length
    {
        get
        {
            return this.length;
        }
        set
        {
            this.length = value;
        }
    }
    

    public byte[] Data
    {
        get
        {
            return this.data;
        }
        set
        {
            this.data = value;
        }
    }
    

    public BoundedByteString()
    {
        this.data = new byte[30];
    }


    public BoundedByteString(byte length, byte[] data)
    {
        this.length = length;
        this.data = data;
    }

    
    public byte[] ToBytes()
    {
        byte[] field = new byte[this.GetSize()];
        this.Write(field, 0);
        return field;
    }

    
    public int Write(byte[] buffer, int offset)
    {

        offset = PrimitiveCodec.WriteByte(buffer, offset, this.Length);
        // The stored length byte is written unchanged even when it exceeds 30; only this loop is
        // capped, which keeps the output in step with GetSize.
        for (int i = 0; (i < this.Length) && (i < 30); i++)
        {
            offset = PrimitiveCodec.WriteByte(buffer, offset, this.Data[i]);
        }

        return offset;
    }

    
    public static BoundedByteString Parse(byte[] source)
    {
        return Parse(source, 0);
    }

    
    public static BoundedByteString Parse(byte[] source, int offset)
    {
        BoundedByteString instance = new BoundedByteString();
        instance.Read(source, offset);
        return instance;
    }

    
    public int Read(byte[] source, int offset)
    {

        offset = PrimitiveCodec.ReadByte(source, offset, out this.length);
        for (int i = 0; (i < this.Length) && (i < 30); i++)
        {
            // Fills the existing Data array in place; the default constructor sizes it to 30, so
            // any capped length fits.
            offset = PrimitiveCodec.ReadByte(source, offset, out this.data[i]);
        }

        return offset;
    }

    
    public int GetSize()
    {
        int size = 0;
        size += 1; // length
        // Example: Length 5 gives 1 + 5 = 6 bytes, and Length 40 gives 1 + 30 = 31, matching the
        // 30 data bytes Write emits.
        size += ((int)(System.Math.Min(this.Length, MaxDataLength)*sizeof(byte))); // str

        return size;
    }

    public override string ToString()
    {
        string text = "{";
        text += "length: ";
        text += "0x" + this.Length.ToString("x2");
        text += ", ";
        text += "str: ";
        string separator = "[";
        for (int i = 0; i < this.Length; i++)
        {
            text += separator;
            text += "0x" + this.Data[i].ToString("x2");
            separator = ", ";
        }
        text += "]";
        text += "}\n";
        return text;
    }
}
