///
/// IMPORTANT: This is a generated file. Do not modify.
///
public class FourPartRecord : IRecordSerializer
{
    //
    // Private members
    //
    private ColorCoordinates firstPart;
    private ColorCoordinates secondPart;
    private ColorCoordinates thirdPart;
    private ColorCoordinates fourthPart;
    
    //
    // Public members
    //
    public ColorCoordinates FirstPart { get { return firstPart; } set { firstPart = value; } }
    public ColorCoordinates SecondPart { get { return secondPart; } set { secondPart = value; } }
    public ColorCoordinates ThirdPart { get { return thirdPart; } set { thirdPart = value; } }
    public ColorCoordinates FourthPart { get { return fourthPart; } set { fourthPart = value; } }
    
    //
    // Constructors
    //
    public FourPartRecord() {
        // Creates all four parts because deserialize calls each part's own deserialize instead of
        // assigning new ones, so FromBytes needs them to exist first.
        firstPart = new ColorCoordinates();
        secondPart = new ColorCoordinates();
        thirdPart = new ColorCoordinates();
        fourthPart = new ColorCoordinates();
    }
    
    /// <summary>
    /// Stores the four references as given; each must be non-null before serialize, deserialize,
    /// serialLength or ToString, since every one of those calls straight into the part.
    /// </summary>
    public FourPartRecord(ColorCoordinates first, ColorCoordinates second, ColorCoordinates third, ColorCoordinates fourth) {
        firstPart = first;
        secondPart = second;
        thirdPart = third;
        fourthPart = fourth;
    }
    
    //
    // Public methods
    //
    public byte[] ToBytes() {
        byte[] buffer = new byte[serialLength()];
        
        serialize(buffer, 0);
        return buffer;
    }
    
    /// <summary>
    /// The encoding is the four parts back to back in this order with nothing between them, each
    /// starting at the offset returned by the previous one; reordering these calls changes the byte
    /// layout.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = FirstPart.serialize(_cgen_dest, _cgen_offset);
        _cgen_offset = SecondPart.serialize(_cgen_dest, _cgen_offset);
        _cgen_offset = ThirdPart.serialize(_cgen_dest, _cgen_offset);
        _cgen_offset = FourthPart.serialize(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }
    
    public static FourPartRecord FromBytes(byte[] bytes) {
        return FromBytes(bytes, 0);
    }

    public static FourPartRecord FromBytes(byte[] bytes, int offset) {
        FourPartRecord record = new FourPartRecord();
        
        record.deserialize(bytes, offset);
        return record;
    }
    
    /// <summary>
    /// Must read in the same order serialize writes, since each part's start depends on how many
    /// bytes the parts before it used.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = FirstPart.deserialize(_cgen_src, _cgen_offset);
        _cgen_offset = SecondPart.deserialize(_cgen_src, _cgen_offset);
        _cgen_offset = ThirdPart.deserialize(_cgen_src, _cgen_offset);
        _cgen_offset = FourthPart.deserialize(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }
    
    /// <summary>
    /// Sums the parts' own lengths; ToBytes allocates exactly this, so it must equal what serialize
    /// writes for the current parts.
    /// </summary>
    public int serialLength() {
        int numBytes = 0;
        numBytes += FirstPart.serialLength();
        numBytes += SecondPart.serialLength();
        numBytes += ThirdPart.serialLength();
        numBytes += FourthPart.serialLength();
        return numBytes;
    }
    
    public override string ToString() {
        string result = "";
        result += "{";
        result += " " + "FirstPart" + " = ";
        result += FirstPart.ToString();
        result += ",";
        result += " " + "SecondPart" + " = ";
        result += SecondPart.ToString();
        result += ",";
        result += " " + "ThirdPart" + " = ";
        result += ThirdPart.ToString();
        result += ",";
        result += " " + "FourthPart" + " = ";
        result += FourthPart.ToString();
        result += " }";
        return result;
    }
}
