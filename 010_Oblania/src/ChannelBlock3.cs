using System;

/// <summary>
/// One id byte followed by WordCount (6) big-endian ushorts, 13 bytes in all.
/// </summary>
public class ChannelBlock3
{
    public const uint WordCount = 6;
    private byte id;
    // gets/sets Json field #1 - maxLeds
    public byte Id
    {
        get { return id; }
        set { id = value; }
    }
    private ushort[] words;
    // gets/sets Json field #2 - endCurrents
    public ushort[] Words
    {
        get { return words; }
        set { words = value; }
    }

    public ChannelBlock3()
    {
        // Initialize Array
        words = new ushort[WordCount];
    }

    public ChannelBlock3(byte id, ushort[] words)
    {
        this.id = id;
        // Stores the array as given. Fewer than six entries makes WriteTo, ReadFrom and ToString
        // throw, and extra entries are never written.
        this.words = words;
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
        bufferOffset = BigEndianCodec.WriteByte(buffer, bufferOffset, Id); // byte Id
        for (var i = 0; i < WordCount; i++)
        {
            bufferOffset = BigEndianCodec.WriteUInt16(buffer, bufferOffset, Words[i]); // ushort Words[N]
        }
        return bufferOffset;
    }

    // Returns a new instance of the ChannelBlock3 class
    // Deserialize(byte[] buffer)
    public static ChannelBlock3 Parse(byte[] buffer)
    {
        return ParseAt(buffer, 0);
    }

    // Returns a new instance of the ChannelBlock3 class
    // Deserialize(byte[] buffer, int bufferOffset)
    public static ChannelBlock3 ParseAt(byte[] buffer, int bufferOffset)
    {
        var instance = new ChannelBlock3();

        instance.ReadFrom(buffer, bufferOffset);

        return instance;
    }

    // Deserialize(byte[] buffer, int bufferOffset)
    public int ReadFrom(byte[] buffer, int bufferOffset)
    {
        bufferOffset = BigEndianCodec.ReadByte(buffer, bufferOffset, out id); // byte id
        for (var i = 0; i < WordCount; i++)
        {
            // Fills the existing words array in place, so an array passed to the constructor is
            // overwritten by parsing.
            bufferOffset = BigEndianCodec.ReadUInt16(buffer, bufferOffset, out words[i]); // ushort words[N]
        }

        return bufferOffset;
    }

    // The number of bytes the content of this class will occupy in the serialized form.
    public int GetSize()
    {
        // start at zero bytes
        var sizeInBytes = 0;

        sizeInBytes += 1; // byte id
        // This 12 is WordCount × 2 written out by hand and must change if WordCount does.
        sizeInBytes += 12; // ushort words[N]

        return sizeInBytes;
    }

    // ToString
    public override string ToString()
    {
        var result = "{";

        result += "   \"maxLeds\" : ";
        result += "\"" + Id.ToString("d3");
        result += ",\r\n";
        var comma = "";
        result += "   \"endCurrents\" : [\r\n        ";
        var i = 0;
        for (i = 0; i < WordCount; i++)
        {
            result += comma;
            result += "\"" + Words[i].ToString("x");
            comma = ",\r\n";
        }
        result += "\r\n       ]\r\n";
        result += "}";

        return result;
    }
}
