/// <summary>
/// Defines byte-level records that each write their serialized fields in a fixed order into a
/// caller-supplied array, read them back in the same order, and report how many bytes they need.
/// Every write and read method takes a starting offset and returns the offset just past what it
/// handled, so nested parts chain by passing that offset on: a UshortRect inside BoundsRecord, or a
/// CodecBlock inside TaggedBoundsRecord. ToBytes sizes a new array from the length method and
/// writes into it at offset 0, so the length method and the write method must agree byte for byte.
/// FromBytes and FromBytesAt build a default instance, whose constructor creates any nested
/// objects, and fill it in place. PayloadContainer2 wraps one WideLookupPair and forwards all three
/// operations to it.
/// </summary>
public class PayloadContainer2 : IStreamSerializer {

     /// <summary>
     /// The default constructor fills this with a new WideLookupPair because WriteStream,
     /// ReadStream and StreamLength all call methods on it. A null given to the second constructor
     /// or to the setter would make those calls throw NullReferenceException.
     /// </summary>
     private WideLookupPair payload;

    public WideLookupPair Payload
    {
        get { return payload; }
        set { payload = value; }
    }

    public PayloadContainer2(){
        payload = new WideLookupPair();
    }
    /// <summary>
    /// Stores the given reference as it is. Later changes made through that same object show up in
    /// what this container writes.
    /// </summary>
    public PayloadContainer2(WideLookupPair payloadValue)	{
        payload = payloadValue;
    }



/// <summary>
/// Relies on Payload.GetSize matching what Payload.WriteTo writes. The array is sized once, and the
/// end offset that WriteStream returns is not checked.
/// </summary>
public byte[] ToBytes(){
    byte[] ret = new byte[StreamLength()];
    WriteStream(ret,0);
    return ret;
}

/// <summary>
/// Delegates entirely to the payload and returns the offset just past it, so an enclosing writer
/// can continue from there.
/// </summary>
public int WriteStream(byte[] buffer,int offset){
        offset = Payload.WriteTo(buffer,offset);
    return offset;
}

public static PayloadContainer2 FromBytes(byte[] data){
        return FromBytesAt(data,0);
}

/// <summary>
/// The end offset from ReadStream is discarded. Callers that need to know where the next data
/// begins should create an instance and call ReadStream themselves.
/// </summary>
public static PayloadContainer2 FromBytesAt(byte[] data,int offset){
    var obj= new PayloadContainer2();
    obj.ReadStream(data,offset);
    return obj;
}

/// <summary>
/// Decodes into the existing Payload object rather than replacing it, so any outside reference to
/// that object sees the decoded values.
/// </summary>
public int ReadStream(byte[] buffer,int offset){
        offset = Payload.ReadFrom(buffer,offset);
    return offset;
}

/// <summary>
/// The size comes from the payload alone, because this class writes no bytes of its own.
/// </summary>
public int StreamLength(){
    int ret=0;
        ret += Payload.GetSize();
    return ret;
}

/// <summary>
/// Wraps the payload's own text between the same opening and closing StringLookup fragments that
/// every ToString in this file uses.
/// </summary>
public override string ToString(){
    string ret = StringLookup.GetString(23614);
    ret += StringLookup.GetString(97164);
        ret += Payload.ToString();
    ret += StringLookup.GetString(24020);
    return ret;
}
}

/// <summary>
/// Four 16-bit values serialized as one 8-byte block in the order Left, Top, Right, Bottom.
/// BoundsRecord, SelectOptionRecord and RectPair embed it and call its WriteTo, ReadFrom and
/// GetSize directly, since it implements no serializer interface of its own.
/// </summary>
public class UshortRect {

     private ushort left;

    public ushort Left
    {
        get { return left; }
        set { left = value; }
    }

     private ushort top;

    public ushort Top
    {
        get { return top; }
        set { top = value; }
    }

     private ushort right;

    public ushort Right
    {
        get { return right; }
        set { right = value; }
    }

     private ushort bottom;

    public ushort Bottom
    {
        get { return bottom; }
        set { bottom = value; }
    }

    public UshortRect(){
    }
    public UshortRect(ushort leftValue,ushort topValue,ushort rightValue,ushort bottomValue)	{
        left = leftValue;
        top = topValue;
        right = rightValue;
        bottom = bottomValue;
    }



public byte[] ToBytes(){
    byte[] ret = new byte[GetSize()];
    WriteTo(ret,0);
    return ret;
}

/// <summary>
/// GetSize counts two bytes per value, so the array ToBytes allocates is 8 bytes long. This method
/// must write the values in the same order ReadFrom reads them.
/// </summary>
public int WriteTo(byte[] buffer,int offset){
        offset = BigEndianCodec.WriteUInt16(buffer,offset,Left);
        offset = BigEndianCodec.WriteUInt16(buffer,offset,Top);
        offset = BigEndianCodec.WriteUInt16(buffer,offset,Right);
        offset = BigEndianCodec.WriteUInt16(buffer,offset,Bottom);
    return offset;
}

public static UshortRect FromBytes(byte[] data){
        return FromBytesAt(data,0);
}

/// <summary>
/// Like every FromBytesAt here, this returns only the object and drops the end offset that ReadFrom
/// computes.
/// </summary>
public static UshortRect FromBytesAt(byte[] data,int offset){
    var obj= new UshortRect();
    obj.ReadFrom(data,offset);
    return obj;
}

/// <summary>
/// Reads straight into the backing fields through out parameters, which bypasses the property
/// setters. The order must stay the same as in WriteTo, or values land in the wrong fields.
/// </summary>
public int ReadFrom(byte[] buffer,int offset){
        offset = BigEndianCodec.ReadUInt16(buffer,offset,out left);
        offset = BigEndianCodec.ReadUInt16(buffer,offset,out top);
        offset = BigEndianCodec.ReadUInt16(buffer,offset,out right);
        offset = BigEndianCodec.ReadUInt16(buffer,offset,out bottom);
    return offset;
}

/// <summary>
/// Always 8, one 2-byte term per field. Enclosing records add this figure to their own totals.
/// </summary>
public int GetSize(){
    int ret=0;
        ret += 2;
        ret += 2;
        ret += 2;
        ret += 2;
    return ret;
}

/// <summary>
/// Each number is formatted with a format string that is itself fetched from StringLookup. It sits
/// between a per-field label fragment and a separator fragment shared with the other ToString
/// methods.
/// </summary>
public override string ToString(){
    string ret = StringLookup.GetString(23614);
    ret += StringLookup.GetString(19978);
    ret += StringLookup.GetString(23326)+Left.ToString(StringLookup.GetString(23325));
    ret += StringLookup.GetString(23589);
    ret += StringLookup.GetString(20210);
    ret += StringLookup.GetString(23326)+Top.ToString(StringLookup.GetString(23325));
    ret += StringLookup.GetString(23589);
    ret += StringLookup.GetString(19993);
    ret += StringLookup.GetString(23326)+Right.ToString(StringLookup.GetString(23325));
    ret += StringLookup.GetString(23589);
    ret += StringLookup.GetString(95348);
    ret += StringLookup.GetString(23326)+Bottom.ToString(StringLookup.GetString(23325));
    ret += StringLookup.GetString(24020);
    return ret;
}
}

/// <summary>
/// A UshortRect followed by two 32-bit values and one byte, for a fixed total of 17 bytes (8 + 4 +
/// 4 + 1).
/// </summary>
public class BoundsRecord : ISectionSerializer {

     /// <summary>
     /// Must be non-null before any write, read or length call, since all three call methods on it.
     /// The default constructor supplies a new UshortRect with all four values 0 for ReadSection to
     /// fill.
     /// </summary>
     private UshortRect rect;

    public UshortRect Rect
    {
        get { return rect; }
        set { rect = value; }
    }

     private uint primaryValue;

    public uint PrimaryValue
    {
        get { return primaryValue; }
        set { primaryValue = value; }
    }

     private uint secondaryValue;

    public uint SecondaryValue
    {
        get { return secondaryValue; }
        set { secondaryValue = value; }
    }

     private byte flag;

    public byte Flag
    {
        get { return flag; }
        set { flag = value; }
    }

    public BoundsRecord(){
        rect = new UshortRect();
    }
    /// <summary>
    /// Keeps the caller's UshortRect reference rather than a copy, so one UshortRect instance can
    /// be shared by several records, and a read into any of them changes it for all.
    /// </summary>
    public BoundsRecord(UshortRect rectValue,uint primary,uint secondary,byte flagValue)	{
        rect = rectValue;
        primaryValue = primary;
        secondaryValue = secondary;
        flag = flagValue;
    }



public byte[] ToBytes(){
    byte[] ret = new byte[SectionLength()];
    WriteSection(ret,0);
    return ret;
}

/// <summary>
/// The nested rect goes first, then PrimaryValue, SecondaryValue and Flag. ReadSection mirrors this
/// order exactly, and the method returns the offset after the last byte so that sections can be
/// packed back to back.
/// </summary>
public int WriteSection(byte[] buffer,int offset){
        offset = Rect.WriteTo(buffer,offset);
        offset = BigEndianCodec.WriteUInt32(buffer,offset,PrimaryValue);
        offset = BigEndianCodec.WriteUInt32(buffer,offset,SecondaryValue);
        offset = BigEndianCodec.WriteByte(buffer,offset,Flag);
    return offset;
}

public static BoundsRecord FromBytes(byte[] data){
        return FromBytesAt(data,0);
}

/// <summary>
/// The end offset is dropped here. Use ReadSection directly to walk a buffer that holds several
/// records in a row.
/// </summary>
public static BoundsRecord FromBytesAt(byte[] data,int offset){
    var obj= new BoundsRecord();
    obj.ReadSection(data,offset);
    return obj;
}

/// <summary>
/// Decodes into the existing Rect object instead of a new one, then fills the primitive fields
/// through out parameters on their backing fields.
/// </summary>
public int ReadSection(byte[] buffer,int offset){
        offset = Rect.ReadFrom(buffer,offset);
        offset = BigEndianCodec.ReadUInt32(buffer,offset,out primaryValue);
        offset = BigEndianCodec.ReadUInt32(buffer,offset,out secondaryValue);
        offset = BigEndianCodec.ReadByte(buffer,offset,out flag);
    return offset;
}

/// <summary>
/// 8 from Rect.GetSize plus 4, 4 and 1 gives 17. ToBytes sizes its array from this value.
/// </summary>
public int SectionLength(){
    int ret=0;
        ret += Rect.GetSize();
        ret += 4;
        ret += 4;
        ret += 1;
    return ret;
}

/// <summary>
/// PrimaryValue and SecondaryValue share one format lookup, while Flag is formatted with a
/// different one.
/// </summary>
public override string ToString(){
    string ret = StringLookup.GetString(23614);
    ret += StringLookup.GetString(95353);
    ret += Rect.ToString();
    ret += StringLookup.GetString(23589);
    ret += StringLookup.GetString(95342);
    ret += StringLookup.GetString(23326)+PrimaryValue.ToString(StringLookup.GetString(23549));
    ret += StringLookup.GetString(23589);
    ret += StringLookup.GetString(95315);
    ret += StringLookup.GetString(23326)+SecondaryValue.ToString(StringLookup.GetString(23549));
    ret += StringLookup.GetString(23589);
    ret += StringLookup.GetString(22241);
    ret += StringLookup.GetString(23326)+Flag.ToString(StringLookup.GetString(23495));
    ret += StringLookup.GetString(24020);
    return ret;
}
}

/// <summary>
/// Starts with the same layout as BoundsRecord (a rect and two 32-bit values), then ends with a
/// 16-bit value and two EnumCodec-encoded values instead of a byte. Its length is not fixed:
/// EnumCodec is asked for the size of each enum's current value, so the total is 18 plus whatever
/// those two calls return.
/// </summary>
public class SelectOptionRecord : ISectionSerializer {

     private UshortRect rect;

    public UshortRect Rect
    {
        get { return rect; }
        set { rect = value; }
    }

     private uint primaryValue;

    public uint PrimaryValue
    {
        get { return primaryValue; }
        set { primaryValue = value; }
    }

     private uint secondaryValue;

    public uint SecondaryValue
    {
        get { return secondaryValue; }
        set { secondaryValue = value; }
    }

     private ushort shortValue;

    public ushort ShortValue
    {
        get { return shortValue; }
        set { shortValue = value; }
    }

     /// <summary>
     /// EnumCodec's size call takes this value as an argument, so the bytes it occupies can depend
     /// on which option is held.
     /// </summary>
     private EnumCodec.EOptionSelect select;

    public EnumCodec.EOptionSelect Select
    {
        get { return select; }
        set { select = value; }
    }

     private EnumCodec.SetLampStateOptions lampState;

    public EnumCodec.SetLampStateOptions LampState
    {
        get { return lampState; }
        set { lampState = value; }
    }

    public SelectOptionRecord(){
        rect = new UshortRect();
    }
    public SelectOptionRecord(UshortRect rectValue,uint primary,uint secondary,ushort shortVal,EnumCodec.EOptionSelect selectValue,EnumCodec.SetLampStateOptions lampStateValue)	{
        rect = rectValue;
        primaryValue = primary;
        secondaryValue = secondary;
        shortValue = shortVal;
        select = selectValue;
        lampState = lampStateValue;
    }



public byte[] ToBytes(){
    byte[] ret = new byte[SectionLength()];
    WriteSection(ret,0);
    return ret;
}

/// <summary>
/// A caller that supplies its own buffer must size it with SectionLength after setting Select and
/// LampState, because their encoded sizes are computed from the values in place at that moment.
/// </summary>
public int WriteSection(byte[] buffer,int offset){
        offset = Rect.WriteTo(buffer,offset);
        offset = BigEndianCodec.WriteUInt32(buffer,offset,PrimaryValue);
        offset = BigEndianCodec.WriteUInt32(buffer,offset,SecondaryValue);
        offset = BigEndianCodec.WriteUInt16(buffer,offset,ShortValue);
        offset = EnumCodec.WriteEOptionSelect(buffer,offset,Select);
        offset = EnumCodec.WriteLampStateOptions(buffer,offset,LampState);
    return offset;
}

public static SelectOptionRecord FromBytes(byte[] data){
        return FromBytesAt(data,0);
}

public static SelectOptionRecord FromBytesAt(byte[] data,int offset){
    var obj= new SelectOptionRecord();
    obj.ReadSection(data,offset);
    return obj;
}

/// <summary>
/// The EnumCodec readers return the offset past however many bytes each value took, so the end
/// offset of this record is known only after decoding it.
/// </summary>
public int ReadSection(byte[] buffer,int offset){
        offset = Rect.ReadFrom(buffer,offset);
        offset = BigEndianCodec.ReadUInt32(buffer,offset,out primaryValue);
        offset = BigEndianCodec.ReadUInt32(buffer,offset,out secondaryValue);
        offset = BigEndianCodec.ReadUInt16(buffer,offset,out shortValue);
        offset = EnumCodec.ReadEOptionSelect(buffer,offset,out select);
        offset = EnumCodec.ReadLampStateOptions(buffer,offset,out lampState);
    return offset;
}

/// <summary>
/// For example, if EnumCodec reports 1 byte for each of the two values, the total is 8 + 4 + 4 + 2
/// + 1 + 1 = 20.
/// </summary>
public int SectionLength(){
    int ret=0;
        ret += Rect.GetSize();
        ret += 4;
        ret += 4;
        ret += 2;
        ret += EnumCodec.GetEOptionSelectSize(Select);
        ret += EnumCodec.GetLampStateOptionsLength(LampState);
    return ret;
}

/// <summary>
/// Numeric fields use StringLookup formats as in BoundsRecord. Select and LampState are appended
/// through the enum's own ToString, with no format lookup.
/// </summary>
public override string ToString(){
    string ret = StringLookup.GetString(23614);
    ret += StringLookup.GetString(95353);
    ret += Rect.ToString();
    ret += StringLookup.GetString(23589);
    ret += StringLookup.GetString(95342);
    ret += StringLookup.GetString(23326)+PrimaryValue.ToString(StringLookup.GetString(23549));
    ret += StringLookup.GetString(23589);
    ret += StringLookup.GetString(95315);
    ret += StringLookup.GetString(23326)+SecondaryValue.ToString(StringLookup.GetString(23549));
    ret += StringLookup.GetString(23589);
    ret += StringLookup.GetString(95320);
    ret += StringLookup.GetString(23326)+ShortValue.ToString(StringLookup.GetString(23325));
    ret += StringLookup.GetString(23589);
    ret += StringLookup.GetString(20196);
    ret += Select.ToString();
    ret += StringLookup.GetString(23589);
    ret += StringLookup.GetString(22241);
    ret += LampState.ToString();
    ret += StringLookup.GetString(24020);
    return ret;
}
}

/// <summary>
/// Two UshortRect values written one after the other, 16 bytes in all. First fills bytes 0 to 7 of
/// the ToBytes output and Second fills bytes 8 to 15.
/// </summary>
public class RectPair : ISectionSerializer {

     private UshortRect first;

    public UshortRect First
    {
        get { return first; }
        set { first = value; }
    }

     private UshortRect second;

    public UshortRect Second
    {
        get { return second; }
        set { second = value; }
    }

    public RectPair(){
        first = new UshortRect();
        second = new UshortRect();
    }
    /// <summary>
    /// Both references are kept as given. If the same UshortRect is passed twice, First and Second
    /// are one object, and ReadSection leaves it holding the bytes read for Second.
    /// </summary>
    public RectPair(UshortRect firstValue,UshortRect secondValue)	{
        first = firstValue;
        second = secondValue;
    }



public byte[] ToBytes(){
    byte[] ret = new byte[SectionLength()];
    WriteSection(ret,0);
    return ret;
}

public int WriteSection(byte[] buffer,int offset){
        offset = First.WriteTo(buffer,offset);
        offset = Second.WriteTo(buffer,offset);
    return offset;
}

public static RectPair FromBytes(byte[] data){
        return FromBytesAt(data,0);
}

public static RectPair FromBytesAt(byte[] data,int offset){
    var obj= new RectPair();
    obj.ReadSection(data,offset);
    return obj;
}

/// <summary>
/// Second starts reading at the offset where First stopped, which matches the order WriteSection
/// used.
/// </summary>
public int ReadSection(byte[] buffer,int offset){
        offset = First.ReadFrom(buffer,offset);
        offset = Second.ReadFrom(buffer,offset);
    return offset;
}

public int SectionLength(){
    int ret=0;
        ret += First.GetSize();
        ret += Second.GetSize();
    return ret;
}

public override string ToString(){
    string ret = StringLookup.GetString(23614);
    ret += StringLookup.GetString(95297);
    ret += First.ToString();
    ret += StringLookup.GetString(23589);
    ret += StringLookup.GetString(95285);
    ret += Second.ToString();
    ret += StringLookup.GetString(24020);
    return ret;
}
}

public class IntRecord2 : ISectionSerializer {

     private int value;

    public int Value
    {
        get { return this.value; }
        // this.value names the field here, since a bare value inside the setter is the setter's
        // implicit parameter.
        set { this.value = value; }
    }

    public IntRecord2(){
    }



public byte[] ToBytes(){
    byte[] ret = new byte[SectionLength()];
    WriteSection(ret,0);
    return ret;
}

public int WriteSection(byte[] buffer,int offset){
    return offset;
}

public static IntRecord2 FromBytes(byte[] data){
        return FromBytesAt(data,0);
}

public static IntRecord2 FromBytesAt(byte[] data,int offset){
    var obj= new IntRecord2();
    obj.ReadSection(data,offset);
    return obj;
}

public int ReadSection(byte[] buffer,int offset){
    return offset;
}

public int SectionLength(){
    int ret=0;
    return ret;
}

public override string ToString(){
    string ret = StringLookup.GetString(23614);
    ret += StringLookup.GetString(24020);
    return ret;
}
}

/// <summary>
/// Has the same four-ushort, 8-byte layout as UshortRect, but implements ISectionSerializer and
/// uses the section method names.
/// </summary>
public class UshortBlock : ISectionSerializer {

     private ushort first;

    public ushort First
    {
        get { return first; }
        set { first = value; }
    }

     private ushort second;

    public ushort Second
    {
        get { return second; }
        set { second = value; }
    }

     private ushort third;

    public ushort Third
    {
        get { return third; }
        set { third = value; }
    }

     private ushort fourth;

    public ushort Fourth
    {
        get { return fourth; }
        set { fourth = value; }
    }

    public UshortBlock(){
    }
    public UshortBlock(ushort firstValue,ushort secondValue,ushort thirdValue,ushort fourthValue)	{
        first = firstValue;
        second = secondValue;
        third = thirdValue;
        fourth = fourthValue;
    }



public byte[] ToBytes(){
    byte[] ret = new byte[SectionLength()];
    WriteSection(ret,0);
    return ret;
}

/// <summary>
/// Writes First to Fourth in that order. ReadSection must keep the same order.
/// </summary>
public int WriteSection(byte[] buffer,int offset){
        offset = BigEndianCodec.WriteUInt16(buffer,offset,First);
        offset = BigEndianCodec.WriteUInt16(buffer,offset,Second);
        offset = BigEndianCodec.WriteUInt16(buffer,offset,Third);
        offset = BigEndianCodec.WriteUInt16(buffer,offset,Fourth);
    return offset;
}

public static UshortBlock FromBytes(byte[] data){
        return FromBytesAt(data,0);
}

public static UshortBlock FromBytesAt(byte[] data,int offset){
    var obj= new UshortBlock();
    obj.ReadSection(data,offset);
    return obj;
}

/// <summary>
/// Fills the backing fields through out parameters in the order WriteSection wrote them.
/// </summary>
public int ReadSection(byte[] buffer,int offset){
        offset = BigEndianCodec.ReadUInt16(buffer,offset,out first);
        offset = BigEndianCodec.ReadUInt16(buffer,offset,out second);
        offset = BigEndianCodec.ReadUInt16(buffer,offset,out third);
        offset = BigEndianCodec.ReadUInt16(buffer,offset,out fourth);
    return offset;
}

/// <summary>
/// Always 8, two bytes per field.
/// </summary>
public int SectionLength(){
    int ret=0;
        ret += 2;
        ret += 2;
        ret += 2;
        ret += 2;
    return ret;
}

public override string ToString(){
    string ret = StringLookup.GetString(23614);
    ret += StringLookup.GetString(95289);
    ret += StringLookup.GetString(23326)+First.ToString(StringLookup.GetString(23325));
    ret += StringLookup.GetString(23589);
    ret += StringLookup.GetString(95265);
    ret += StringLookup.GetString(23326)+Second.ToString(StringLookup.GetString(23325));
    ret += StringLookup.GetString(23589);
    ret += StringLookup.GetString(95254);
    ret += StringLookup.GetString(23326)+Third.ToString(StringLookup.GetString(23325));
    ret += StringLookup.GetString(23589);
    ret += StringLookup.GetString(22349);
    ret += StringLookup.GetString(23326)+Fourth.ToString(StringLookup.GetString(23325));
    ret += StringLookup.GetString(24020);
    return ret;
}
}

/// <summary>
/// Has the same tail as BoundsRecord (two 32-bit values and a byte, 9 bytes) but starts with a
/// CodecBlock. The record size is therefore Tag.VectorLength() + 9, and the byte positions of the
/// later fields move with the tag's length.
/// </summary>
public class TaggedBoundsRecord : ISectionSerializer {

     /// <summary>
     /// The default constructor creates a new CodecBlock so that ReadSection has an object to fill
     /// through ReadVector.
     /// </summary>
     private CodecBlock tag;

    public CodecBlock Tag
    {
        get { return tag; }
        set { tag = value; }
    }

     private uint primaryValue;

    public uint PrimaryValue
    {
        get { return primaryValue; }
        set { primaryValue = value; }
    }

     private uint secondaryValue;

    public uint SecondaryValue
    {
        get { return secondaryValue; }
        set { secondaryValue = value; }
    }

     private byte flag;

    public byte Flag
    {
        get { return flag; }
        set { flag = value; }
    }

    public TaggedBoundsRecord(){
        tag = new CodecBlock();
    }
    /// <summary>
    /// Keeps the caller's CodecBlock reference rather than a copy, so changes made to it elsewhere
    /// change what this record writes and how long it is.
    /// </summary>
    public TaggedBoundsRecord(CodecBlock tagValue,uint primary,uint secondary,byte flagValue)	{
        tag = tagValue;
        primaryValue = primary;
        secondaryValue = secondary;
        flag = flagValue;
    }



public byte[] ToBytes(){
    byte[] ret = new byte[SectionLength()];
    WriteSection(ret,0);
    return ret;
}

/// <summary>
/// Everything after the tag starts at whatever offset WriteVector returns, so a longer tag shifts
/// the numeric fields further into the buffer.
/// </summary>
public int WriteSection(byte[] buffer,int offset){
        offset = Tag.WriteVector(buffer,offset);
        offset = BigEndianCodec.WriteUInt32(buffer,offset,PrimaryValue);
        offset = BigEndianCodec.WriteUInt32(buffer,offset,SecondaryValue);
        offset = BigEndianCodec.WriteByte(buffer,offset,Flag);
    return offset;
}

public static TaggedBoundsRecord FromBytes(byte[] data){
        return FromBytesAt(data,0);
}

public static TaggedBoundsRecord FromBytesAt(byte[] data,int offset){
    var obj= new TaggedBoundsRecord();
    obj.ReadSection(data,offset);
    return obj;
}

/// <summary>
/// ReadVector must consume exactly the bytes WriteVector produced. If it does not, PrimaryValue and
/// the fields after it are read from the wrong position.
/// </summary>
public int ReadSection(byte[] buffer,int offset){
        offset = Tag.ReadVector(buffer,offset);
        offset = BigEndianCodec.ReadUInt32(buffer,offset,out primaryValue);
        offset = BigEndianCodec.ReadUInt32(buffer,offset,out secondaryValue);
        offset = BigEndianCodec.ReadByte(buffer,offset,out flag);
    return offset;
}

/// <summary>
/// For example, a tag whose VectorLength is 5 gives 5 + 4 + 4 + 1 = 14 bytes.
/// </summary>
public int SectionLength(){
    int ret=0;
        ret += Tag.VectorLength();
        ret += 4;
        ret += 4;
        ret += 1;
    return ret;
}

public override string ToString(){
    string ret = StringLookup.GetString(23614);
    ret += StringLookup.GetString(95259);
    ret += Tag.ToString();
    ret += StringLookup.GetString(23589);
    ret += StringLookup.GetString(95342);
    ret += StringLookup.GetString(23326)+PrimaryValue.ToString(StringLookup.GetString(23549));
    ret += StringLookup.GetString(23589);
    ret += StringLookup.GetString(95315);
    ret += StringLookup.GetString(23326)+SecondaryValue.ToString(StringLookup.GetString(23549));
    ret += StringLookup.GetString(23589);
    ret += StringLookup.GetString(22241);
    ret += StringLookup.GetString(23326)+Flag.ToString(StringLookup.GetString(23495));
    ret += StringLookup.GetString(24020);
    return ret;
}
}

/// <summary>
/// Combines the CodecBlock start of TaggedBoundsRecord with the tail of SelectOptionRecord. Its
/// size therefore varies in two places: the tag's VectorLength and the two enum sizes.
/// </summary>
public class TaggedSelectRecord : ISectionSerializer {

     private CodecBlock tag;

    public CodecBlock Tag
    {
        get { return tag; }
        set { tag = value; }
    }

     private uint primaryValue;

    public uint PrimaryValue
    {
        get { return primaryValue; }
        set { primaryValue = value; }
    }

     private uint secondaryValue;

    public uint SecondaryValue
    {
        get { return secondaryValue; }
        set { secondaryValue = value; }
    }

     private ushort shortValue;

    public ushort ShortValue
    {
        get { return shortValue; }
        set { shortValue = value; }
    }

     private EnumCodec.EOptionSelect select;

    public EnumCodec.EOptionSelect Select
    {
        get { return select; }
        set { select = value; }
    }

     private EnumCodec.SetLampStateOptions lampState;

    public EnumCodec.SetLampStateOptions LampState
    {
        get { return lampState; }
        set { lampState = value; }
    }

    public TaggedSelectRecord(){
        tag = new CodecBlock();
    }
    public TaggedSelectRecord(CodecBlock tagValue,uint primary,uint secondary,ushort shortVal,EnumCodec.EOptionSelect selectValue,EnumCodec.SetLampStateOptions lampStateValue)	{
        tag = tagValue;
        primaryValue = primary;
        secondaryValue = secondary;
        shortValue = shortVal;
        select = selectValue;
        lampState = lampStateValue;
    }



public byte[] ToBytes(){
    byte[] ret = new byte[SectionLength()];
    WriteSection(ret,0);
    return ret;
}

/// <summary>
/// Writes the tag, the two 32-bit values, the 16-bit value, then Select and LampState. Each step
/// starts at the offset the previous one returned.
/// </summary>
public int WriteSection(byte[] buffer,int offset){
        offset = Tag.WriteVector(buffer,offset);
        offset = BigEndianCodec.WriteUInt32(buffer,offset,PrimaryValue);
        offset = BigEndianCodec.WriteUInt32(buffer,offset,SecondaryValue);
        offset = BigEndianCodec.WriteUInt16(buffer,offset,ShortValue);
        offset = EnumCodec.WriteEOptionSelect(buffer,offset,Select);
        offset = EnumCodec.WriteLampStateOptions(buffer,offset,LampState);
    return offset;
}

public static TaggedSelectRecord FromBytes(byte[] data){
        return FromBytesAt(data,0);
}

public static TaggedSelectRecord FromBytesAt(byte[] data,int offset){
    var obj= new TaggedSelectRecord();
    obj.ReadSection(data,offset);
    return obj;
}

/// <summary>
/// Reads in the same order as WriteSection. Since the tag's length and the enum sizes are known
/// only while decoding, the returned offset is the only reliable position for the next record.
/// </summary>
public int ReadSection(byte[] buffer,int offset){
        offset = Tag.ReadVector(buffer,offset);
        offset = BigEndianCodec.ReadUInt32(buffer,offset,out primaryValue);
        offset = BigEndianCodec.ReadUInt32(buffer,offset,out secondaryValue);
        offset = BigEndianCodec.ReadUInt16(buffer,offset,out shortValue);
        offset = EnumCodec.ReadEOptionSelect(buffer,offset,out select);
        offset = EnumCodec.ReadLampStateOptions(buffer,offset,out lampState);
    return offset;
}

/// <summary>
/// With a VectorLength of 5 and one byte per enum value, the total is 5 + 4 + 4 + 2 + 1 + 1 = 17.
/// </summary>
public int SectionLength(){
    int ret=0;
        ret += Tag.VectorLength();
        ret += 4;
        ret += 4;
        ret += 2;
        ret += EnumCodec.GetEOptionSelectSize(Select);
        ret += EnumCodec.GetLampStateOptionsLength(LampState);
    return ret;
}

/// <summary>
/// Uses the same label and format lookups as TaggedBoundsRecord and SelectOptionRecord for the
/// fields they share, then appends the enum names through their ToString.
/// </summary>
public override string ToString(){
    string ret = StringLookup.GetString(23614);
    ret += StringLookup.GetString(95259);
    ret += Tag.ToString();
    ret += StringLookup.GetString(23589);
    ret += StringLookup.GetString(95342);
    ret += StringLookup.GetString(23326)+PrimaryValue.ToString(StringLookup.GetString(23549));
    ret += StringLookup.GetString(23589);
    ret += StringLookup.GetString(95315);
    ret += StringLookup.GetString(23326)+SecondaryValue.ToString(StringLookup.GetString(23549));
    ret += StringLookup.GetString(23589);
    ret += StringLookup.GetString(95320);
    ret += StringLookup.GetString(23326)+ShortValue.ToString(StringLookup.GetString(23325));
    ret += StringLookup.GetString(23589);
    ret += StringLookup.GetString(20196);
    ret += Select.ToString();
    ret += StringLookup.GetString(23589);
    ret += StringLookup.GetString(22241);
    ret += LampState.ToString();
    ret += StringLookup.GetString(24020);
    return ret;
}
}
