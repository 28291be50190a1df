/// <summary>
/// Holds six 16-bit values named for emitters and detectors and maps them to a fixed twelve-byte
/// layout. The byte order is green detector, then red, green, blue and white emitter, then red
/// detector, and WriteTo, ReadFrom, GetSize and ToString all follow it. Each PrimitiveCodec call
/// returns the next offset, which is passed along the chain and handed back to the caller. That
/// lets LedDriveStatus embed this record and keep going right after it.
/// </summary>
public class EmitterDetectorSettings
{
    private ushort greenDetector;
    private ushort redEmitter;
    private ushort greenEmitter;
    private ushort blueEmitter;
    private ushort whiteEmitter;
    private ushort redDetector;
    public ushort GreenDetector
    {
        get { return greenDetector; }
        set { greenDetector = value; }
    }
    public ushort RedEmitter
    {
        get { return redEmitter; }
        set { redEmitter = value; }
    }
    public ushort GreenEmitter
    {
        get { return greenEmitter; }
        set { greenEmitter = value; }
    }
    public ushort BlueEmitter
    {
        get { return blueEmitter; }
        set { blueEmitter = value; }
    }
    public ushort WhiteEmitter
    {
        get { return whiteEmitter; }
        set { whiteEmitter = value; }
    }
    public ushort RedDetector
    {
        get { return redDetector; }
        set { redDetector = value; }
    }

    /// <summary>
    /// Leaves all six fields at zero; ReadFrom overwrites each of them, so ParseAt needs nothing
    /// more.
    /// </summary>
    public EmitterDetectorSettings()
    { }

    /// <summary>
    /// Parameters follow the byte layout order, so a call reads left to right like the buffer.
    /// </summary>
    public EmitterDetectorSettings(ushort greenDetectorValue, ushort redEmitterValue, ushort greenEmitterValue, ushort blueEmitterValue, ushort whiteEmitterValue, ushort redDetectorValue)
    {
        greenDetector = greenDetectorValue;
        redEmitter = redEmitterValue;
        greenEmitter = greenEmitterValue;
        blueEmitter = blueEmitterValue;
        whiteEmitter = whiteEmitterValue;
        redDetector = redDetectorValue;
    }

    public byte[] ToBytes()
    {
        byte[] buffer = new byte[GetSize()];
        WriteTo(buffer, 0);
        return buffer;
    }

    public int WriteTo(byte[] buffer, int offset)
    {
        // Green detector comes first and red detector last. Reordering these lines without
        // matching ReadFrom would shift every later field by two bytes.
        offset = PrimitiveCodec.WriteUInt16(buffer, offset, GreenDetector);
        offset = PrimitiveCodec.WriteUInt16(buffer, offset, RedEmitter);
        offset = PrimitiveCodec.WriteUInt16(buffer, offset, GreenEmitter);
        offset = PrimitiveCodec.WriteUInt16(buffer, offset, BlueEmitter);
        offset = PrimitiveCodec.WriteUInt16(buffer, offset, WhiteEmitter);
        offset = PrimitiveCodec.WriteUInt16(buffer, offset, RedDetector);

        return offset;
    }

    public static EmitterDetectorSettings Parse(byte[] buffer)
    {
        return ParseAt(buffer, 0);
    }

    public static EmitterDetectorSettings ParseAt(byte[] buffer, int offset)
    {
        EmitterDetectorSettings result = new EmitterDetectorSettings();
        result.ReadFrom(buffer, offset);
        return result;
    }

    public int ReadFrom(byte[] buffer, int offset)
    {
        offset = PrimitiveCodec.ReadUInt16(buffer, offset, out greenDetector);
        offset = PrimitiveCodec.ReadUInt16(buffer, offset, out redEmitter);
        offset = PrimitiveCodec.ReadUInt16(buffer, offset, out greenEmitter);
        offset = PrimitiveCodec.ReadUInt16(buffer, offset, out blueEmitter);
        offset = PrimitiveCodec.ReadUInt16(buffer, offset, out whiteEmitter);
        offset = PrimitiveCodec.ReadUInt16(buffer, offset, out redDetector);

        return offset;
    }

    public int GetSize()
    {
        int size = 0;

        // Six 16-bit fields at 2 bytes each: 6 × 2 = 12 bytes, whatever values are held.
        size += 2;
        size += 2;
        size += 2;
        size += 2;
        size += 2;
        size += 2;

        return size;
    }

    public override string ToString()
    {
        string text = "{";
        text += "green_detector: ";
        // Each value prints as four lower-case hex digits, so 300 becomes 0x012c.
        text += "0x" + GreenDetector.ToString("x4");
        text += ", ";
        text += "red_emitter: ";
        text += "0x" + RedEmitter.ToString("x4");
        text += ", ";
        text += "green_emitter: ";
        text += "0x" + GreenEmitter.ToString("x4");
        text += ", ";
        text += "blue_emitter: ";
        text += "0x" + BlueEmitter.ToString("x4");
        text += ", ";
        text += "white_emitter: ";
        text += "0x" + WhiteEmitter.ToString("x4");
        text += ", ";
        text += "red_detector: ";
        text += "0x" + RedDetector.ToString("x4");
        text += "}\n";
        return text;
    }
}
