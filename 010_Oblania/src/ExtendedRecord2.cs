/// <summary>
/// Composite record of two ushorts followed by a nested CalibrationRecord2 and a WordSextet. Its
/// size depends on what Header.GetSize reports.
/// </summary>
public class ExtendedRecord2
{
    private ushort id;
    // gets/sets Json field #1 - offset
    public ushort Id
    {
        get { return id; }
        set { id = value; }
    }
    private ushort external;
    // gets/sets Json field #2 - external
    public ushort External
    {
        get { return external; }
        set { external = value; }
    }
    private CalibrationRecord2 header;
    // gets/sets Json field #3 - circularIn
    public CalibrationRecord2 Header
    {
        get { return header; }
        set { header = value; }
    }
    private WordSextet payload;
    // gets/sets Json field #4 - rayConfig
    public WordSextet Payload
    {
        get { return payload; }
        set { payload = value; }
    }


    public ExtendedRecord2()
    {
        // Nested members are created up front because ReadFrom calls into Header and Payload in
        // place. Without this, parsing would dereference null.
        header = new CalibrationRecord2();
        payload = new WordSextet();
    }

    public ExtendedRecord2(ushort id, ushort external, CalibrationRecord2 header, WordSextet payload)
    {
        // Stores the given references without copying them. A null header or payload makes
        // WriteTo, ReadFrom, GetSize and ToString throw.
        this.id = id;
        this.external = external;
        this.header = header;
        this.payload = payload;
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
        bufferOffset = BigEndianCodec.WriteUInt16(buffer, bufferOffset, Id); // ushort Id
        bufferOffset = BigEndianCodec.WriteUInt16(buffer, bufferOffset, External); // ushort External
        // Each nested WriteTo returns the next free offset, and that offset feeds the following
        // field. This keeps the layout contiguous.
        bufferOffset = Header.WriteTo(buffer, bufferOffset); // CalibrationRecord2 Header
        bufferOffset = Payload.WriteTo(buffer, bufferOffset); // WordSextet Payload
        return bufferOffset;
    }

    // Returns a new instance of the ExtendedRecord2 class
    // Deserialize(byte[] buffer)
    public static ExtendedRecord2 Parse(byte[] buffer)
    {
        return ParseAt(buffer, 0);
    }

    // Returns a new instance of the ExtendedRecord2 class
    // Deserialize(byte[] buffer, int bufferOffset)
    public static ExtendedRecord2 ParseAt(byte[] buffer, int bufferOffset)
    {
        var instance = new ExtendedRecord2();

        instance.ReadFrom(buffer, bufferOffset);

        return instance;
    }

    // Deserialize(byte[] buffer, int bufferOffset)
    public int ReadFrom(byte[] buffer, int bufferOffset)
    {
        bufferOffset = BigEndianCodec.ReadUInt16(buffer, bufferOffset, out id); // ushort id
        bufferOffset = BigEndianCodec.ReadUInt16(buffer, bufferOffset, out external); // ushort external
        // Overwrites the existing Header and Payload instances instead of replacing them, so any
        // outside references to them see the new values.
        bufferOffset = Header.ReadFrom(buffer, bufferOffset); // CalibrationRecord2 Header
        bufferOffset = Payload.ReadFrom(buffer, bufferOffset); // WordSextet Payload

        return bufferOffset;
    }

    // The number of bytes the content of this class will occupy in the serialized form.
    public int GetSize()
    {
        // start at zero bytes
        var sizeInBytes = 0;

        sizeInBytes += 2; // ushort Id
        sizeInBytes += 2; // ushort External
        // This must agree with what Header.WriteTo actually writes, or ToBytes allocates a buffer
        // of the wrong size.
        sizeInBytes += Header.GetSize(); // CalibrationRecord2 Header
        sizeInBytes += Payload.GetSize(); // WordSextet Payload

        return sizeInBytes;
    }

    // ToString
    public override string ToString()
    {
        var result = "{";

        result += "   \"offset\" : ";
        result += "\"" + Id.ToString("x");
        result += ",\r\n";
        result += "   \"external\" : ";
        result += "\"" + External.ToString("x");
        result += ",\r\n";
        result += "   \"circularIn\" : ";
        // Nested records are inlined as their own brace blocks, without a newline before them.
        result += "" + Header.ToString();
        result += ",\r\n";
        result += "   \"rayConfig\" : ";
        result += "" + Payload.ToString();
        result += "\r\n";
        result += "}";

        return result;
    }
}
