using System;

/// <summary>
/// Raw block of Length (16) bytes copied one byte at a time, with no byte-order handling.
/// </summary>
public class SixteenByteBuffer
{
    public const uint Length = 16;
    private byte[] bytes;
    // gets/sets Json field #1 - byte
    public byte[] Bytes
    {
        get { return bytes; }
        set { bytes = value; }
    }

    public SixteenByteBuffer()
    {
        // Initialize Array
        bytes = new byte[Length];
    }

    public SixteenByteBuffer(byte[] bytes)
    {
        // Keeps the caller's array. It needs at least 16 entries, and ReadFrom writes into it.
        this.bytes = bytes;
    }

    // Serialize()
    public byte[] ToBytes()
    {
        // allocate a byte array for the struct data
        var buffer = new byte[GetSize()];
        // Serialize to byte array
        WriteTo(buffer, 0);
        return buffer;
    }

    // Serialize(byte[] buffer, int bufferOffset)
    public int WriteTo(byte[] buffer, int bufferOffset)
    {
        // Always writes exactly 16 bytes, whatever Bytes.Length is.
        for (var i = 0; i < Length; i++)
        {
            bufferOffset = BigEndianCodec.WriteByte(buffer, bufferOffset, Bytes[i]); // byte Bytes[N]
        }
        return bufferOffset;
    }

    // Returns a new instance of the SixteenByteBuffer class
    // Deserialize(byte[] buffer)
    public static SixteenByteBuffer Parse(byte[] buffer)
    {
        return ParseAt(buffer, 0);
    }

    // Returns a new instance of the SixteenByteBuffer class
    // Deserialize(byte[] buffer, int bufferOffset)
    public static SixteenByteBuffer ParseAt(byte[] buffer, int bufferOffset)
    {
        var instance = new SixteenByteBuffer();

        instance.ReadFrom(buffer, bufferOffset);

        return instance;
    }

    // Deserialize(byte[] buffer, int bufferOffset)
    public int ReadFrom(byte[] buffer, int bufferOffset)
    {
        for (var i = 0; i < Length; i++)
        {
            bufferOffset = BigEndianCodec.ReadByte(buffer, bufferOffset, out bytes[i]); // byte bytes[N]
        }

        return bufferOffset;
    }

    // The number of bytes the content of this class will occupy in the serialized form.
    public int GetSize()
    {
        // start at zero bytes
        var sizeInBytes = 0;

        // This hard-coded 16 must stay equal to Length.
        sizeInBytes += 16; // byte Bytes[N]

        return sizeInBytes;
    }

    // ToString
    public override string ToString()
    {
        var result = "{";

        var comma = "";
        result += "   [\r\n        ";
        var i = 0;
        for (i = 0; i < Length; i++)
        {
            result += comma;
            // Each byte prints as three decimal digits, e.g. 7 prints as 007.
            result += "\"" + Bytes[i].ToString("d3");
            comma = ",\r\n";
        }
        result += "\r\n       ]\r\n";
        result += "}";

        return result;
    }
}
