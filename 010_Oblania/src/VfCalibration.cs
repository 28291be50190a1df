/// <summary>
/// Holds ten calibration settings, eight 16-bit values followed by two single bytes, and packs them
/// into a fixed 18-byte block. There is no branching: serialize and deserialize visit the fields in
/// the same order through PrimitiveCodec, and serialLength adds up the same widths. All three must
/// therefore change together if a field is added, removed or reordered. ToBytes allocates exactly
/// serialLength bytes and writes from offset 0, and FromBytesAt reads into a fresh default
/// instance. ToString prints every field as fixed-width lowercase hex.
/// </summary>
public class VfCalibration : SerializableBase
{
    // Private data members.
    private ushort txVfErrorStep;  // TX VF error step - Auto-Detect/Manual-Override
    private ushort txVfErrorThreshold;  // TX VF error threshold - Auto-Detect/Manual-Override
    private ushort rxVfErrorStep;  // RX VF error step - Auto-Detect/Manual-Override
    private ushort rxVfErrorThreshold;  // RX VF error threshold - Auto-Detect/Manual-Override
    private ushort emitterToDetectorVfTolerance;  // Emitter-to-Detector VF Tolerance - Auto-Detect/Manual-Override
    private ushort detectorVfTolerance;  // Detector VF Tolerance - Auto-Detect/Manual-Override
    private ushort maxGreenDetectorVf;  // Maximum GREEN Detector VF (determined during pCal playback), Auto-Detect/Manual-Override
    private ushort minGreenDetectorVf;  // Minimum GREEN Detector VF (determined during pCal playback), Auto-Detect/Manual-Override
    private byte enterPcalOnFail;  // do we enter pCal mode due to VF fail
    private byte setPcalTokenOnFail;  // set VF monitor token to a fail value

    // Accessors and mutators.
    public ushort TxVfErrorStep
    {
        get { return txVfErrorStep; }
        set { txVfErrorStep = value; }
    }

    public ushort TxVfErrorThreshold
    {
        get { return txVfErrorThreshold; }
        set { txVfErrorThreshold = value; }
    }

    public ushort RxVfErrorStep
    {
        get { return rxVfErrorStep; }
        set { rxVfErrorStep = value; }
    }

    public ushort RxVfErrorThreshold
    {
        get { return rxVfErrorThreshold; }
        set { rxVfErrorThreshold = value; }
    }

    public ushort EmitterToDetectorVfTolerance
    {
        get { return emitterToDetectorVfTolerance; }
        set { emitterToDetectorVfTolerance = value; }
    }

    public ushort DetectorVfTolerance
    {
        get { return detectorVfTolerance; }
        set { detectorVfTolerance = value; }
    }

    public ushort MaxGreenDetectorVf
    {
        get { return maxGreenDetectorVf; }
        set { maxGreenDetectorVf = value; }
    }

    public ushort MinGreenDetectorVf
    {
        get { return minGreenDetectorVf; }
        set { minGreenDetectorVf = value; }
    }

    public byte EnterPcalOnFail
    {
        get { return enterPcalOnFail; }
        set { enterPcalOnFail = value; }
    }

    public byte SetPcalTokenOnFail
    {
        get { return setPcalTokenOnFail; }
        set { setPcalTokenOnFail = value; }
    }

    // Default constructor.
    public VfCalibration()
    {
    }

    // Construct from values
    public VfCalibration(ushort _txVfErrorStep, ushort _txVfErrorThreshold, ushort _rxVfErrorStep, ushort _rxVfErrorThreshold, ushort _emitterToDetectorVfTolerance, ushort _detectorVfTolerance, ushort _maxGreenDetectorVf, ushort _minGreenDetectorVf, byte _enterPcalOnFail, byte _setPcalTokenOnFail)
    {
        // The arguments come in the same order as the bytes that serialize writes, so a positional
        // call follows the byte layout.
        txVfErrorStep = _txVfErrorStep;
        txVfErrorThreshold = _txVfErrorThreshold;
        rxVfErrorStep = _rxVfErrorStep;
        rxVfErrorThreshold = _rxVfErrorThreshold;
        emitterToDetectorVfTolerance = _emitterToDetectorVfTolerance;
        detectorVfTolerance = _detectorVfTolerance;
        maxGreenDetectorVf = _maxGreenDetectorVf;
        minGreenDetectorVf = _minGreenDetectorVf;
        enterPcalOnFail = _enterPcalOnFail;
        setPcalTokenOnFail = _setPcalTokenOnFail;
    }

    // Serialize the object and return the data.
    public byte[] ToBytes()
    {
        // The result is always 18 bytes here, because serialLength has no variable part.
        byte[] dest = new byte[serialLength()];
        this.serialize(dest, 0);
        return dest;
    }

    // Serialize the object into the given array.
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        // Serialize each member of the object
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, TxVfErrorStep);

        // Each ushort takes 2 bytes, so relative to the starting offset these fields land at 0, 2,
        // 4, 6, 8, 10, 12 and 14.
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, TxVfErrorThreshold);

        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, RxVfErrorStep);

        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, RxVfErrorThreshold);

        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, EmitterToDetectorVfTolerance);

        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, DetectorVfTolerance);

        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, MaxGreenDetectorVf);

        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, MinGreenDetectorVf);

        // The two single-byte fields follow at relative offsets 16 and 17.
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, EnterPcalOnFail);

        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, SetPcalTokenOnFail);

        // This returns the start offset plus 18; for example, a start of 10 leaves the next writer
        // at 28.
        return _cgen_offset;
    }

    public static VfCalibration FromBytes(byte[] _cgen_src)
    {
        return FromBytesAt(_cgen_src, 0);
    }
    public static VfCalibration FromBytesAt(byte[] _cgen_src, int _cgen_offset)
    {
        VfCalibration newObj = new VfCalibration();
        // The offset returned by deserialize is discarded, so callers decoding consecutive records
        // should call deserialize directly to learn where the next one begins.
        newObj.deserialize(_cgen_src, _cgen_offset);
        return newObj;
    }

    // Deserialize from the passed array.
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        // Deserialize each member of the object.
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out txVfErrorStep);

        // Each read must match the write above in both type and position; swapping two ushort
        // reads would still consume 18 bytes but silently put values into the wrong fields.
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out txVfErrorThreshold);

        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out rxVfErrorStep);

        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out rxVfErrorThreshold);

        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out emitterToDetectorVfTolerance);

        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out detectorVfTolerance);

        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out maxGreenDetectorVf);

        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out minGreenDetectorVf);

        // Reads switch to one byte at relative offset 16; reading a UInt16 here would shift every
        // later field and overrun the 18-byte block.
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out enterPcalOnFail);

        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out setPcalTokenOnFail);

        return _cgen_offset;
    }


    // Return the number of bytes that serialize()/deserialize() expect.
    public int serialLength()
    {
        // Eight ushort fields at 2 bytes each and two byte fields at 1 byte each give 8*2 + 2*1 =
        // 18, a constant that does not depend on the field values.
        int byte_count = 0;

        byte_count += 2;

        byte_count += 2;

        byte_count += 2;

        byte_count += 2;

        byte_count += 2;

        byte_count += 2;

        byte_count += 2;

        byte_count += 2;

        byte_count += 1;

        byte_count += 1;
        return byte_count;
    }

    // Return a string representation of the object.
    public override string ToString()
    {
        string resultString = "{";

        resultString += "txVfErrorStep: ";
        // The x4 format pads to four lowercase hex digits, so a value of 10 prints as 0x000a.
        resultString += "0x" + TxVfErrorStep.ToString("x4");

        resultString += ", ";

        resultString += "txVfErrorThreshold: ";
        resultString += "0x" + TxVfErrorThreshold.ToString("x4");

        resultString += ", ";

        resultString += "rxVfErrorStep: ";
        resultString += "0x" + RxVfErrorStep.ToString("x4");

        resultString += ", ";

        resultString += "rxVfErrorThreshold: ";
        resultString += "0x" + RxVfErrorThreshold.ToString("x4");

        resultString += ", ";

        resultString += "emitterToDetectorVfTolerance: ";
        resultString += "0x" + EmitterToDetectorVfTolerance.ToString("x4");

        resultString += ", ";

        resultString += "detectorVfTolerance: ";
        resultString += "0x" + DetectorVfTolerance.ToString("x4");

        resultString += ", ";

        resultString += "maxGreenDetectorVf: ";
        resultString += "0x" + MaxGreenDetectorVf.ToString("x4");

        resultString += ", ";

        resultString += "minGreenDetectorVf: ";
        resultString += "0x" + MinGreenDetectorVf.ToString("x4");

        resultString += ", ";

        resultString += "enterPcalOnFail: ";
        // The x2 format pads a byte to two digits, so a value of 1 prints as 0x01.
        resultString += "0x" + EnterPcalOnFail.ToString("x2");

        resultString += ", ";

        resultString += "setPcalTokenOnFail: ";
        resultString += "0x" + SetPcalTokenOnFail.ToString("x2");

        // The trailing newline is kept when an enclosing object embeds this text, as
        // VfMonitorEntry does, so the line break appears inside the outer braces.
        resultString += "}\n";

        return resultString;
    }
}
