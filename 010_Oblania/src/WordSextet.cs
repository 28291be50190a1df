/// <summary>
/// Fixed 12-byte record of six big-endian ushorts, written and read in declaration order. The JSON
/// names in the property comments are what ToString prints, not the C# names.
/// </summary>
public class WordSextet
{
    private ushort firstWord;
    // gets/sets Json field #1 - starConfig
    public ushort FirstWord
    {
        get { return firstWord; }
        set { firstWord = value; }
    }
    private ushort secondWord;
    // gets/sets Json field #2 - rays
    public ushort SecondWord
    {
        get { return secondWord; }
        set { secondWord = value; }
    }
    private ushort thirdWord;
    // gets/sets Json field #3 - right
    public ushort ThirdWord
    {
        get { return thirdWord; }
        set { thirdWord = value; }
    }
    private ushort fourthWord;
    // gets/sets Json field #4 - left
    public ushort FourthWord
    {
        get { return fourthWord; }
        set { fourthWord = value; }
    }
    private ushort fifthWord;
    // gets/sets Json field #5 - top
    public ushort FifthWord
    {
        get { return fifthWord; }
        set { fifthWord = value; }
    }
    private ushort sixthWord;
    // gets/sets Json field #6 - bottom
    public ushort SixthWord
    {
        get { return sixthWord; }
        set { sixthWord = value; }
    }

    public WordSextet()
    {
    }

    public WordSextet(ushort firstWord, ushort secondWord, ushort thirdWord, ushort fourthWord, ushort fifthWord, ushort sixthWord)
    {
        this.firstWord = firstWord;
        this.secondWord = secondWord;
        this.thirdWord = thirdWord;
        this.fourthWord = fourthWord;
        this.fifthWord = fifthWord;
        this.sixthWord = sixthWord;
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
        // Field order here must match ReadFrom and GetSize exactly. Reordering any one of them
        // shifts every later field on the wire.
        bufferOffset = BigEndianCodec.WriteUInt16(buffer, bufferOffset, FirstWord); // FirstWord
        bufferOffset = BigEndianCodec.WriteUInt16(buffer, bufferOffset, SecondWord); // SecondWord
        bufferOffset = BigEndianCodec.WriteUInt16(buffer, bufferOffset, ThirdWord); // ThirdWord
        bufferOffset = BigEndianCodec.WriteUInt16(buffer, bufferOffset, FourthWord); // FourthWord
        bufferOffset = BigEndianCodec.WriteUInt16(buffer, bufferOffset, FifthWord); // FifthWord
        bufferOffset = BigEndianCodec.WriteUInt16(buffer, bufferOffset, SixthWord); // SixthWord
        // Returns the offset just past the last byte written, so a caller can chain the next
        // record. For example, starting at offset 4, this returns 16.
        return bufferOffset;
    }

    // Returns a new instance of the WordSextet class
    // Deserialize(byte[] buffer)
    public static WordSextet Parse(byte[] buffer)
    {
        // The buffer must hold at least 12 bytes from offset 0. Bytes past that are ignored.
        return ParseAt(buffer, 0);
    }

    // Returns a new instance of the WordSextet class
    // Deserialize(byte[] buffer, int bufferOffset)
    public static WordSextet ParseAt(byte[] buffer, int bufferOffset)
    {
        var instance = new WordSextet();

        instance.ReadFrom(buffer, bufferOffset);

        return instance;
    }

    // Deserialize(byte[] buffer, int bufferOffset)
    public int ReadFrom(byte[] buffer, int bufferOffset)
    {
        // Reads straight into the backing fields through out, so the property setters are not
        // called during parsing.
        bufferOffset = BigEndianCodec.ReadUInt16(buffer, bufferOffset, out firstWord); // ushort firstWord
        bufferOffset = BigEndianCodec.ReadUInt16(buffer, bufferOffset, out secondWord); // ushort secondWord
        bufferOffset = BigEndianCodec.ReadUInt16(buffer, bufferOffset, out thirdWord); // ushort thirdWord
        bufferOffset = BigEndianCodec.ReadUInt16(buffer, bufferOffset, out fourthWord); // ushort fourthWord
        bufferOffset = BigEndianCodec.ReadUInt16(buffer, bufferOffset, out fifthWord); // ushort fifthWord
        bufferOffset = BigEndianCodec.ReadUInt16(buffer, bufferOffset, out sixthWord); // ushort sixthWord

        return bufferOffset;
    }

    // The number of bytes the content of this class will occupy in the serialized form.
    public int GetSize()
    {
        // start at zero bytes
        var sizeInBytes = 0;

        sizeInBytes += 2; // ushort FirstWord
        sizeInBytes += 2; // ushort SecondWord
        sizeInBytes += 2; // ushort ThirdWord
        sizeInBytes += 2; // ushort FourthWord
        sizeInBytes += 2; // ushort FifthWord
        sizeInBytes += 2; // ushort SixthWord

        // Always 12, whatever the field values are.
        return sizeInBytes;
    }

    // ToString
    public override string ToString()
    {
        var result = "{";

        result += "   \"starConfig\" : ";
        // Values print as lowercase hex with no "0x" prefix, e.g. 255 prints as ff. The opening
        // quote is never closed, so the output is not valid JSON.
        result += "\"" + FirstWord.ToString("x");
        result += ",\r\n";
        result += "   \"rays\" : ";
        result += "\"" + SecondWord.ToString("x");
        result += ",\r\n";
        result += "   \"right\" : ";
        result += "\"" + ThirdWord.ToString("x");
        result += ",\r\n";
        result += "   \"left\" : ";
        result += "\"" + FourthWord.ToString("x");
        result += ",\r\n";
        result += "   \"top\" : ";
        result += "\"" + FifthWord.ToString("x");
        result += ",\r\n";
        result += "   \"bottom\" : ";
        result += "\"" + SixthWord.ToString("x");
        result += "\r\n";
        result += "}";

        return result;
    }
}
