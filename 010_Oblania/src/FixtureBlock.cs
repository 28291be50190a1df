using System;

/// <summary>
/// One id byte, a FixtureProfile2, then exactly ChannelCount (12) TwoByteRecords. The channel part
/// takes 24 bytes.
/// </summary>
public class FixtureBlock
{
    public const uint ChannelCount = 12;
    private byte id;
    // gets/sets Json field #1 - starCount
    public byte Id
    {
        get { return id; }
        set { id = value; }
    }
    private FixtureProfile2 profile;
    // gets/sets Json field #2 - dmxMode
    public FixtureProfile2 Profile
    {
        get { return profile; }
        set { profile = value; }
    }
    private TwoByteRecord[] channels;
    // gets/sets Json field #3 - dmr
    public TwoByteRecord[] Channels
    {
        get { return channels; }
        set { channels = value; }
    }

    public FixtureBlock()
    {
        profile = new FixtureProfile2();
        // Initialize Array
        channels = new TwoByteRecord[ChannelCount];
        // Initialize objects in array
        for (var i = 0; i < Channels.Length; i++)
        {
            Channels[i] = new TwoByteRecord();
        }
    }

    public FixtureBlock(byte id, FixtureProfile2 profile, TwoByteRecord[] channels)
    {
        this.id = id;
        this.profile = profile;
        // The array is stored as given. Serialization always walks exactly ChannelCount entries,
        // so an array with fewer than 12 entries throws IndexOutOfRangeException, and entries past
        // 12 are ignored.
        this.channels = channels;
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
        bufferOffset = Profile.WriteTo(buffer, bufferOffset); // FixtureProfile2 Profile
        // The loop runs to the constant, not Channels.Length, so the wire layout stays fixed at 12
        // entries.
        for (var i = 0; i < ChannelCount; i++)
        {
            bufferOffset = Channels[i].WriteTo(buffer, bufferOffset); // TwoByteRecord Channels[N]
        }
        return bufferOffset;
    }

    // Returns a new instance of the FixtureBlock class
    // Deserialize(byte[] buffer)
    public static FixtureBlock Parse(byte[] buffer)
    {
        return ParseAt(buffer, 0);
    }

    // Returns a new instance of the FixtureBlock class
    // Deserialize(byte[] buffer, int bufferOffset)
    public static FixtureBlock ParseAt(byte[] buffer, int bufferOffset)
    {
        var instance = new FixtureBlock();

        instance.ReadFrom(buffer, bufferOffset);

        return instance;
    }

    // Deserialize(byte[] buffer, int bufferOffset)
    public int ReadFrom(byte[] buffer, int bufferOffset)
    {
        bufferOffset = BigEndianCodec.ReadByte(buffer, bufferOffset, out id); // byte id
        bufferOffset = Profile.ReadFrom(buffer, bufferOffset); // FixtureProfile2 profile
        for (var i = 0; i < ChannelCount; i++)
        {
            bufferOffset = Channels[i].ReadFrom(buffer, bufferOffset); // TwoByteRecord channels[N]
        }

        return bufferOffset;
    }

    // The number of bytes the content of this class will occupy in the serialized form.
    public int GetSize()
    {
        // start at zero bytes
        var sizeInBytes = 0;

        sizeInBytes += 1; // byte id
        sizeInBytes += Profile.GetSize(); // FixtureProfile2 profile

        // Size is 1 + Profile.GetSize() + 12 × 2, i.e. Profile's size plus 25 bytes.
        for (var i = 0; i < ChannelCount; i++)
        {
            sizeInBytes += Channels[i].GetSize(); // TwoByteRecord channels[N]
        }

        return sizeInBytes;
    }

    // ToString
    public override string ToString()
    {
        var result = "{";

        result += "   \"starCount\" : ";
        result += "\"" + Id.ToString("d3");
        result += ",\r\n";
        result += "   \"dmxMode\" : ";
        result += "" + Profile.ToString();
        result += ",\r\n";
        var comma = "";
        result += "   \"dmr\" : [\r\n        ";
        var i = 0;
        for (i = 0; i < ChannelCount; i++)
        {
            // The comma is added before each entry except the first, so no trailing comma appears.
            result += comma;
            result += "" + Channels[i].ToString();
            comma = ",\r\n";
        }
        result += "\r\n       ]\r\n";
        result += "}";

        return result;
    }
}
