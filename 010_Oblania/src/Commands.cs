/*
 * Defines the byte-level message records of a command protocol: xdata read and write requests and
 * responses, an I2C address request, an LED string settings block, OTP address and data blocks,
 * and a fixed 16-byte MTP block. Every class has the same shape. serialLength predicts the encoded
 * size, and serialize writes the fields in declaration order through PrimitiveCodec and EnumCodec,
 * returning the advanced offset. deserialize reads the same order back, and ToBytes and Parse wrap
 * those two. Most arrays follow a count field and are capped at a per-class maximum on every path,
 * so serialize, deserialize and serialLength must change together whenever a field is added,
 * removed or reordered.
 */
using System;
using System.Linq;

/// <summary>
/// Response to an xdata read. On the wire it is the status (width chosen by EnumCodec), a 2-byte
/// start address, a 1-byte count, then min(count, 32) data bytes.
/// </summary>
public class XdataReadResponse : SerializableBase {
    private EnumCodec.OtpMtpStatus readStatus;
    private ushort xdataAddress;
    private byte dataLength;
    private byte[] data;
    public EnumCodec.OtpMtpStatus ReadStatus { get { return readStatus; } set { readStatus = value; } }  //xdata read status
    public ushort XdataAddress { get { return xdataAddress; } set { xdataAddress = value; } }  //xdata read start address
    public byte DataLength { get { return dataLength; } set { dataLength = value; } }  //xdata read number of bytes
    /// <summary>
    /// Caps how many data bytes are encoded, decoded or printed. The count byte can hold up to 255
    /// and is sent unchanged, but never more than 32 bytes follow it.
    /// </summary>
    public const uint MaxDataLength = 32;
    public byte[] Data { get { return data; } set { data = value; } }
    /// <summary>
    /// Parse depends on this constructor, because deserialize writes straight into data[i] and so
    /// needs the 32-byte array to exist before decoding.
    /// </summary>
    public XdataReadResponse() {
        this.data = new byte[MaxDataLength]; //define the array
    }
    /// <summary>
    /// Stores the caller's array by reference without copying or checking it. It must hold at least
    /// min(length, 32) elements for serialize and ToString to index it, and later edits to that
    /// array change what gets encoded.
    /// </summary>
    public XdataReadResponse(EnumCodec.OtpMtpStatus status, ushort address, byte length, byte[] bytes) { //constructor
        this.ReadStatus = status;
        this.XdataAddress = address;
        this.DataLength = length;
        this.Data = bytes;
    }
    /// <summary>
    /// Allocates exactly serialLength() bytes and discards serialize's returned offset, because the
    /// buffer is then full. The two methods must agree on every field width.
    /// </summary>
    public byte[] ToBytes() {  //serialization wrapper
        var buffer = new byte[serialLength()];
        serialize(buffer, 0);
        return buffer;
    }
    /// <summary>
    /// Writes from the given offset and returns the offset just past the last byte written, so
    /// several records can be packed into one buffer by chaining calls. The destination needs
    /// serialLength() free bytes from that offset, and nothing here checks that.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = EnumCodec.WriteOtpMtpStatus(_cgen_dest, _cgen_offset, this.ReadStatus);  // ReadStatus
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.XdataAddress);  // XdataAddress
        // The count goes out as stored, but the loop below stops at 32. With DataLength 40 the
        // header says 40 while only Data[0..31] follow, and serialLength gives status size + 3 +
        // 32 to match.
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.DataLength);  // DataLength
        //serialize the array (the C# way)
        for (var _cgen_i = 0; _cgen_i < this.DataLength && _cgen_i < MaxDataLength; _cgen_i++) { _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.Data[_cgen_i]); }
        return _cgen_offset;
    }
    /// <summary>
    /// Decodes from offset 0 and drops the end offset. Call deserialize directly when another
    /// record follows in the same buffer.
    /// </summary>
    public static XdataReadResponse Parse(byte[] bytes) {  //deserialization wrapper
        return Parse(bytes, 0);
    }
    /// <summary>
    /// Creates a fresh instance so the data array is allocated, then fills it in place. Any bytes
    /// past the decoded count stay zero.
    /// </summary>
    public static XdataReadResponse Parse(byte[] bytes, int offset) {
        XdataReadResponse _cgen_val = new XdataReadResponse(); _cgen_val.deserialize(bytes, offset); return _cgen_val;
    }
    /// <summary>
    /// Mirror of serialize: it reads status, address and count, then min(count, 32) data bytes into
    /// the existing array, and returns the offset after them. The source must contain that many
    /// bytes from the offset. Reusing an instance leaves old bytes past the new count in the array,
    /// and no other method reads them.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = EnumCodec.ReadOtpMtpStatus(_cgen_src, _cgen_offset, out this.readStatus);  // ReadStatus
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.xdataAddress);  // XdataAddress
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.dataLength);  // DataLength
        //deserialize the array (the C# way)
        for (var _cgen_i = 0; _cgen_i < this.DataLength && _cgen_i < MaxDataLength; _cgen_i++) { _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.data[_cgen_i]); }
        return _cgen_offset;
    }
    /// <summary>
    /// Example: DataLength 5 gives SizeOfOtpMtpStatus + 2 + 1 + 5, and DataLength 200 gives the
    /// status size + 3 + 32. The status size is requested for the current value, so set ReadStatus
    /// before sizing a buffer.
    /// </summary>
    public int serialLength() {  //serialized length
        var _cgen_length = 0;
        _cgen_length += EnumCodec.SizeOfOtpMtpStatus(this.ReadStatus);
        _cgen_length += 2;
        _cgen_length += 1;
        //serialized length of an array (the C# way)
        _cgen_length += (int)System.Math.Min(DataLength, MaxDataLength);
        return _cgen_length;
    }
    /// <summary>
    /// Builds one text line ending in a newline. The address prints as four lowercase hex digits
    /// (for example 0x01a0) and the count as two, followed by the first min(DataLength, 32) bytes.
    /// With a count of zero the loop never writes the opening bracket, so the field reads "data:
    /// ]".
    /// </summary>
    public override string ToString() {
        var _cgen_result = "{";
        _cgen_result += "read_status: ";
        _cgen_result += this.ReadStatus.ToString();
        _cgen_result += ", ";
        _cgen_result += "xdata_address: ";
        _cgen_result += "0x" + this.XdataAddress.ToString("x4");
        _cgen_result += ", ";
        _cgen_result += "data_length: ";
        _cgen_result += "0x" + this.DataLength.ToString("x2");
        _cgen_result += ", ";
        _cgen_result += "data: ";
        var sep = "[";
        for (var _cgen_i = 0; _cgen_i < this.DataLength && _cgen_i < MaxDataLength; _cgen_i++) { _cgen_result += sep + "0x" + this.Data[_cgen_i].ToString("x2"); sep = ", "; }
        _cgen_result += "]";
        _cgen_result += "}\n";
        return _cgen_result;
    }
}
/// <summary>
/// Request to write xdata over I2C. It carries a 1-byte I2C address, a 2-byte start address, a
/// 2-byte count, then min(WriteLength, 32) data bytes, so WriteLength 10 encodes to 5 + 10 = 15
/// bytes.
/// </summary>
public class I2cXdataWriteRequest : SerializableBase {
    private byte i2cAddress;
    private ushort xdataAddress;
    private ushort writeLength;
    private byte[] data;
    public byte I2cAddress { get { return i2cAddress; } set { i2cAddress = value; } }  //xdata write i2c address
    public ushort XdataAddress { get { return xdataAddress; } set { xdataAddress = value; } }  //xdata write start address
    /// <summary>
    /// Unlike the response classes, this count is 16 bits wide, so values up to 65535 can be stored
    /// and sent. Still, no more than MaxDataLength data bytes ever follow it.
    /// </summary>
    public ushort WriteLength { get { return writeLength; } set { writeLength = value; } }  //xdata write number of bytes
    public const uint MaxDataLength = 32;
    public byte[] Data { get { return data; } set { data = value; } }
    /// <summary>
    /// Allocates the 32-byte buffer that deserialize fills by index, which is the path Parse takes.
    /// </summary>
    public I2cXdataWriteRequest() {
        this.data = new byte[MaxDataLength]; //define the array
    }
    /// <summary>
    /// Keeps the given array itself rather than a copy. It must hold at least min(length, 32)
    /// elements.
    /// </summary>
    public I2cXdataWriteRequest(byte i2c, ushort address, ushort length, byte[] bytes) { //constructor
        this.I2cAddress = i2c;
        this.XdataAddress = address;
        this.WriteLength = length;
        this.Data = bytes;
    }
    public byte[] ToBytes() {  //serialization wrapper
        var buffer = new byte[serialLength()];
        serialize(buffer, 0);
        return buffer;
    }
    /// <summary>
    /// Header first, then capped data. A WriteLength of 300 puts 300 in the header but still only
    /// 32 bytes after it, which agrees with serialLength's 5 + 32 = 37.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.I2cAddress);  // I2cAddress
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.XdataAddress);  // XdataAddress
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.WriteLength);  // WriteLength
        //serialize the array (the C# way)
        for (var _cgen_i = 0; _cgen_i < this.WriteLength && _cgen_i < MaxDataLength; _cgen_i++) { _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.Data[_cgen_i]); }
        return _cgen_offset;
    }
    /// <summary>
    /// Reads from offset 0 and discards where the record ended.
    /// </summary>
    public static I2cXdataWriteRequest Parse(byte[] bytes) {  //deserialization wrapper
        return Parse(bytes, 0);
    }
    public static I2cXdataWriteRequest Parse(byte[] bytes, int offset) {
        I2cXdataWriteRequest _cgen_val = new I2cXdataWriteRequest(); _cgen_val.deserialize(bytes, offset); return _cgen_val;
    }
    /// <summary>
    /// Reads the 5-byte header, then min(WriteLength, 32) bytes, so the returned offset is 5 + that
    /// count past the start.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.i2cAddress);  // I2cAddress
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.xdataAddress);  // XdataAddress
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.writeLength);  // WriteLength
        //deserialize the array (the C# way)
        for (var _cgen_i = 0; _cgen_i < this.WriteLength && _cgen_i < MaxDataLength; _cgen_i++) { _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.data[_cgen_i]); }
        return _cgen_offset;
    }
    /// <summary>
    /// Fixed 5-byte header plus capped data. Math.Min compares WriteLength, widened to uint,
    /// against the 32 limit before the int cast.
    /// </summary>
    public int serialLength() {  //serialized length
        var _cgen_length = 0;
        _cgen_length += 1;
        _cgen_length += 2;
        _cgen_length += 2;
        //serialized length of an array (the C# way)
        _cgen_length += (int)System.Math.Min(WriteLength, MaxDataLength);
        return _cgen_length;
    }
    /// <summary>
    /// WriteLength prints as four hex digits because it is a ushort. The data list uses the same 32
    /// cap as serialize.
    /// </summary>
    public override string ToString() {
        var _cgen_result = "{";
        _cgen_result += "i2c_address: ";
        _cgen_result += "0x" + this.I2cAddress.ToString("x2");
        _cgen_result += ", ";
        _cgen_result += "xdata_address: ";
        _cgen_result += "0x" + this.XdataAddress.ToString("x4");
        _cgen_result += ", ";
        _cgen_result += "write_length: ";
        _cgen_result += "0x" + this.WriteLength.ToString("x4");
        _cgen_result += ", ";
        _cgen_result += "data: ";
        var sep = "[";
        for (var _cgen_i = 0; _cgen_i < this.WriteLength && _cgen_i < MaxDataLength; _cgen_i++) { _cgen_result += sep + "0x" + this.Data[_cgen_i].ToString("x2"); sep = ", "; }
        _cgen_result += "]";
        _cgen_result += "}\n";
        return _cgen_result;
    }
}
/// <summary>
/// Acknowledgement of an xdata write: status, start address and count only. No data bytes travel
/// with it, so its size is the status size plus 3 whatever DataLength holds.
/// </summary>
public class XdataWriteResponse : SerializableBase {
    private EnumCodec.OtpMtpStatus writeStatus;
    private ushort xdataAddress;
    private byte dataLength;
    public EnumCodec.OtpMtpStatus WriteStatus { get { return writeStatus; } set { writeStatus = value; } }  //xdata write status
    public ushort XdataAddress { get { return xdataAddress; } set { xdataAddress = value; } }  //xdata write start address
    /// <summary>
    /// A single byte, whereas I2cXdataWriteRequest.WriteLength is 16 bits; counts above 255 cannot
    /// be carried in this field.
    /// </summary>
    public byte DataLength { get { return dataLength; } set { dataLength = value; } }  //xdata write number of bytes
    /// <summary>
    /// Leaves every field at its default; Parse overwrites all three.
    /// </summary>
    public XdataWriteResponse() {
    }
    public XdataWriteResponse(EnumCodec.OtpMtpStatus status, ushort address, byte length) { //constructor
        this.WriteStatus = status;
        this.XdataAddress = address;
        this.DataLength = length;
    }
    public byte[] ToBytes() {  //serialization wrapper
        var buffer = new byte[serialLength()];
        serialize(buffer, 0);
        return buffer;
    }
    /// <summary>
    /// Three writes in fixed order. The returned offset lies serialLength() past the start.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = EnumCodec.WriteOtpMtpStatus(_cgen_dest, _cgen_offset, this.WriteStatus);  // WriteStatus
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.XdataAddress);  // XdataAddress
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.DataLength);  // DataLength
        return _cgen_offset;
    }
    /// <summary>
    /// Reads from the start of the buffer and drops the end offset.
    /// </summary>
    public static XdataWriteResponse Parse(byte[] bytes) {  //deserialization wrapper
        return Parse(bytes, 0);
    }
    public static XdataWriteResponse Parse(byte[] bytes, int offset) {
        XdataWriteResponse _cgen_val = new XdataWriteResponse(); _cgen_val.deserialize(bytes, offset); return _cgen_val;
    }
    /// <summary>
    /// Reads exactly the three fields serialize wrote. It has no array, so the count does not
    /// affect how far the offset moves.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = EnumCodec.ReadOtpMtpStatus(_cgen_src, _cgen_offset, out this.writeStatus);  // WriteStatus
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.xdataAddress);  // XdataAddress
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.dataLength);  // DataLength
        return _cgen_offset;
    }
    /// <summary>
    /// Status size from EnumCodec for the current value, plus 2 for the address and 1 for the
    /// count.
    /// </summary>
    public int serialLength() {  //serialized length
        var _cgen_length = 0;
        _cgen_length += EnumCodec.SizeOfOtpMtpStatus(this.WriteStatus);
        _cgen_length += 2;
        _cgen_length += 1;
        return _cgen_length;
    }
    /// <summary>
    /// The status prints through its own ToString, the address as four hex digits and the count as
    /// two.
    /// </summary>
    public override string ToString() {
        var _cgen_result = "{";
        _cgen_result += "write_status: ";
        _cgen_result += this.WriteStatus.ToString();
        _cgen_result += ", ";
        _cgen_result += "xdata_address: ";
        _cgen_result += "0x" + this.XdataAddress.ToString("x4");
        _cgen_result += ", ";
        _cgen_result += "data_length: ";
        _cgen_result += "0x" + this.DataLength.ToString("x2");
        _cgen_result += "}\n";
        return _cgen_result;
    }
}
/// <summary>
/// Single-field request: one byte holding an I2C address. ToBytes therefore returns a 1-byte array
/// and deserialize moves the offset by exactly one.
/// </summary>
public class I2cAddressRequest : SerializableBase {
    private byte i2cAddress;
    public byte I2cAddress { get { return i2cAddress; } set { i2cAddress = value; } }  //i2c address
    public I2cAddressRequest() {
    }
    /// <summary>
    /// Any byte value is accepted and encoded unchanged.
    /// </summary>
    public I2cAddressRequest(byte i2c) { //constructor
        this.I2cAddress = i2c;
    }
    public byte[] ToBytes() {  //serialization wrapper
        var buffer = new byte[serialLength()];
        serialize(buffer, 0);
        return buffer;
    }
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.I2cAddress);  // I2cAddress
        return _cgen_offset;
    }
    public static I2cAddressRequest Parse(byte[] bytes) {  //deserialization wrapper
        return Parse(bytes, 0);
    }
    public static I2cAddressRequest Parse(byte[] bytes, int offset) {
        I2cAddressRequest _cgen_val = new I2cAddressRequest(); _cgen_val.deserialize(bytes, offset); return _cgen_val;
    }
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.i2cAddress);  // I2cAddress
        return _cgen_offset;
    }
    public int serialLength() {  //serialized length
        var _cgen_length = 0;
        _cgen_length += 1;
        return _cgen_length;
    }
    /// <summary>
    /// Example: address 0x50 prints as {i2c_address: 0x50} followed by a newline.
    /// </summary>
    public override string ToString() {
        var _cgen_result = "{";
        _cgen_result += "i2c_address: ";
        _cgen_result += "0x" + this.I2cAddress.ToString("x2");
        _cgen_result += "}\n";
        return _cgen_result;
    }
}
/// <summary>
/// Settings block for one LED string. It holds a string selector encoded by EnumCodec, then two
/// 16-bit values and five single bytes, always in this order. Its size is SizeOfLedString plus 9
/// and varies only with the selector's encoded width.
/// </summary>
public class LedStringConfig : SerializableBase {
    private EnumCodec.TLEDString ledString;
    private ushort idac;
    private ushort pwm;
    private byte gdac;
    private byte buckEnable;
    private byte buckFrameCounter;
    private byte colorTuneEnable;
    private byte buckStepStart;
    public EnumCodec.TLEDString LedString { get { return ledString; } set { ledString = value; } }
    public ushort Idac { get { return idac; } set { idac = value; } }
    public ushort Pwm { get { return pwm; } set { pwm = value; } }
    public byte Gdac { get { return gdac; } set { gdac = value; } }
    public byte BuckEnable { get { return buckEnable; } set { buckEnable = value; } }
    public byte BuckFrameCounter { get { return buckFrameCounter; } set { buckFrameCounter = value; } }
    public byte ColorTuneEnable { get { return colorTuneEnable; } set { colorTuneEnable = value; } }
    public byte BuckStepStart { get { return buckStepStart; } set { buckStepStart = value; } }
    public LedStringConfig() {
    }
    /// <summary>
    /// Takes the eight fields in wire order. No range checks are made, and every byte and word is
    /// encoded exactly as given.
    /// </summary>
    public LedStringConfig(EnumCodec.TLEDString ledStringValue, ushort idacValue, ushort pwmValue, byte gdacValue, byte buckEnableValue, byte buckFrameCounterValue, byte colorTuneEnableValue, byte buckStepStartValue) { //constructor
        this.LedString = ledStringValue;
        this.Idac = idacValue;
        this.Pwm = pwmValue;
        this.Gdac = gdacValue;
        this.BuckEnable = buckEnableValue;
        this.BuckFrameCounter = buckFrameCounterValue;
        this.ColorTuneEnable = colorTuneEnableValue;
        this.BuckStepStart = buckStepStartValue;
    }
    public byte[] ToBytes() {  //serialization wrapper
        var buffer = new byte[serialLength()];
        serialize(buffer, 0);
        return buffer;
    }
    /// <summary>
    /// The encoding has no tags or per-field lengths, so this order must match deserialize exactly.
    /// Swapping two writes would shift every later field on the receiving side.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = EnumCodec.WriteLedString(_cgen_dest, _cgen_offset, this.LedString);  // LedString
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.Idac);  // Idac
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.Pwm);  // Pwm
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.Gdac);  // Gdac
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.BuckEnable);  // BuckEnable
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.BuckFrameCounter);  // BuckFrameCounter
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.ColorTuneEnable);  // ColorTuneEnable
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.BuckStepStart);  // BuckStepStart
        return _cgen_offset;
    }
    public static LedStringConfig Parse(byte[] bytes) {  //deserialization wrapper
        return Parse(bytes, 0);
    }
    public static LedStringConfig Parse(byte[] bytes, int offset) {
        LedStringConfig _cgen_val = new LedStringConfig(); _cgen_val.deserialize(bytes, offset); return _cgen_val;
    }
    /// <summary>
    /// The selector is read first, and every later field's position depends on how many bytes
    /// EnumCodec consumes for it.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = EnumCodec.ReadLedString(_cgen_src, _cgen_offset, out this.ledString);  // LedString
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.idac);  // Idac
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.pwm);  // Pwm
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.gdac);  // Gdac
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.buckEnable);  // BuckEnable
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.buckFrameCounter);  // BuckFrameCounter
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.colorTuneEnable);  // ColorTuneEnable
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.buckStepStart);  // BuckStepStart
        return _cgen_offset;
    }
    /// <summary>
    /// Example: if the selector encodes to one byte, the total is 1 + 2 + 2 + 1 + 1 + 1 + 1 + 1 =
    /// 10.
    /// </summary>
    public int serialLength() {  //serialized length
        var _cgen_length = 0;
        _cgen_length += EnumCodec.SizeOfLedString(this.LedString);
        _cgen_length += 2;
        _cgen_length += 2;
        _cgen_length += 1;
        _cgen_length += 1;
        _cgen_length += 1;
        _cgen_length += 1;
        _cgen_length += 1;
        return _cgen_length;
    }
    /// <summary>
    /// IDAC, PWM and GDAC use upper-case labels. Words print with four hex digits and bytes with
    /// two, and every value carries a 0x prefix.
    /// </summary>
    public override string ToString() {
        var _cgen_result = "{";
        _cgen_result += "led_string: ";
        _cgen_result += this.LedString.ToString();
        _cgen_result += ", ";
        _cgen_result += "IDAC: ";
        _cgen_result += "0x" + this.Idac.ToString("x4");
        _cgen_result += ", ";
        _cgen_result += "PWM: ";
        _cgen_result += "0x" + this.Pwm.ToString("x4");
        _cgen_result += ", ";
        _cgen_result += "GDAC: ";
        _cgen_result += "0x" + this.Gdac.ToString("x2");
        _cgen_result += ", ";
        _cgen_result += "buck_enable: ";
        _cgen_result += "0x" + this.BuckEnable.ToString("x2");
        _cgen_result += ", ";
        _cgen_result += "buck_frame_counter: ";
        _cgen_result += "0x" + this.BuckFrameCounter.ToString("x2");
        _cgen_result += ", ";
        _cgen_result += "color_tune_enable: ";
        _cgen_result += "0x" + this.ColorTuneEnable.ToString("x2");
        _cgen_result += ", ";
        _cgen_result += "buck_step_start: ";
        _cgen_result += "0x" + this.BuckStepStart.ToString("x2");
        _cgen_result += "}\n";
        return _cgen_result;
    }
}
/// <summary>
/// OTP read result: a 16-bit address, a count byte and up to 16 data bytes, encoded as 3 +
/// min(DataLength, 16) bytes. The layout matches XdataBlock; only the labels differ.
/// </summary>
public class OtpDataBlock : SerializableBase {
    private ushort otpAddress;
    private byte dataLength;
    private byte[] data;
    public ushort OtpAddress { get { return otpAddress; } set { otpAddress = value; } }  //otp read start address
    public byte DataLength { get { return dataLength; } set { dataLength = value; } }  //otp read number of bytes
    /// <summary>
    /// Half the xdata limit. A DataLength of 20 still sends 20 in the count, but only 16 data bytes
    /// follow it.
    /// </summary>
    public const uint MaxDataLength = 16;
    public byte[] Data { get { return data; } set { data = value; } }
    /// <summary>
    /// Provides the 16-byte array that deserialize writes into by index.
    /// </summary>
    public OtpDataBlock() {
        this.data = new byte[MaxDataLength]; //define the array
    }
    /// <summary>
    /// Stores the array reference as given. It needs at least min(length, 16) elements.
    /// </summary>
    public OtpDataBlock(ushort address, byte length, byte[] bytes) { //constructor
        this.OtpAddress = address;
        this.DataLength = length;
        this.Data = bytes;
    }
    public byte[] ToBytes() {  //serialization wrapper
        var buffer = new byte[serialLength()];
        serialize(buffer, 0);
        return buffer;
    }
    /// <summary>
    /// Address, count, then the capped data. The returned offset is 3 + min(DataLength, 16) past
    /// the start.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.OtpAddress);  // OtpAddress
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.DataLength);  // DataLength
        //serialize the array (the C# way)
        for (var _cgen_i = 0; _cgen_i < this.DataLength && _cgen_i < MaxDataLength; _cgen_i++) { _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.Data[_cgen_i]); }
        return _cgen_offset;
    }
    public static OtpDataBlock Parse(byte[] bytes) {  //deserialization wrapper
        return Parse(bytes, 0);
    }
    /// <summary>
    /// A fresh instance ensures the array exists and that unread positions are zero.
    /// </summary>
    public static OtpDataBlock Parse(byte[] bytes, int offset) {
        OtpDataBlock _cgen_val = new OtpDataBlock(); _cgen_val.deserialize(bytes, offset); return _cgen_val;
    }
    /// <summary>
    /// Reads the same three parts in the same order. The source must hold 3 + min(count, 16) bytes
    /// from the offset.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.otpAddress);  // OtpAddress
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.dataLength);  // DataLength
        //deserialize the array (the C# way)
        for (var _cgen_i = 0; _cgen_i < this.DataLength && _cgen_i < MaxDataLength; _cgen_i++) { _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.data[_cgen_i]); }
        return _cgen_offset;
    }
    /// <summary>
    /// Example: DataLength 4 gives 2 + 1 + 4 = 7, and DataLength 255 gives 2 + 1 + 16 = 19.
    /// </summary>
    public int serialLength() {  //serialized length
        var _cgen_length = 0;
        _cgen_length += 2;
        _cgen_length += 1;
        //serialized length of an array (the C# way)
        _cgen_length += (int)System.Math.Min(DataLength, MaxDataLength);
        return _cgen_length;
    }
    /// <summary>
    /// The array is labelled otp_data, and only the capped count of bytes is listed.
    /// </summary>
    public override string ToString() {
        var _cgen_result = "{";
        _cgen_result += "otp_address: ";
        _cgen_result += "0x" + this.OtpAddress.ToString("x4");
        _cgen_result += ", ";
        _cgen_result += "data_length: ";
        _cgen_result += "0x" + this.DataLength.ToString("x2");
        _cgen_result += ", ";
        _cgen_result += "otp_data: ";
        var sep = "[";
        for (var _cgen_i = 0; _cgen_i < this.DataLength && _cgen_i < MaxDataLength; _cgen_i++) { _cgen_result += sep + "0x" + this.Data[_cgen_i].ToString("x2"); sep = ", "; }
        _cgen_result += "]";
        _cgen_result += "}\n";
        return _cgen_result;
    }
}
/// <summary>
/// Header-only OTP access: start address and count, 3 bytes in total, with no data array. Here the
/// count is carried as a plain value and sizes nothing.
/// </summary>
public class OtpAddressLength : SerializableBase {
    private ushort otpAddress;
    private byte dataLength;
    public ushort OtpAddress { get { return otpAddress; } set { otpAddress = value; } }  //otp read start address
    public byte DataLength { get { return dataLength; } set { dataLength = value; } }  //otp read number of bytes
    public OtpAddressLength() {
    }
    /// <summary>
    /// Both values are stored and later encoded without checks.
    /// </summary>
    public OtpAddressLength(ushort address, byte length) { //constructor
        this.OtpAddress = address;
        this.DataLength = length;
    }
    public byte[] ToBytes() {  //serialization wrapper
        var buffer = new byte[serialLength()];
        serialize(buffer, 0);
        return buffer;
    }
    /// <summary>
    /// Always writes exactly 3 bytes: two for the address and one for the count.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.OtpAddress);  // OtpAddress
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.DataLength);  // DataLength
        return _cgen_offset;
    }
    public static OtpAddressLength Parse(byte[] bytes) {  //deserialization wrapper
        return Parse(bytes, 0);
    }
    public static OtpAddressLength Parse(byte[] bytes, int offset) {
        OtpAddressLength _cgen_val = new OtpAddressLength(); _cgen_val.deserialize(bytes, offset); return _cgen_val;
    }
    /// <summary>
    /// Always consumes exactly 3 bytes from the source.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.otpAddress);  // OtpAddress
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.dataLength);  // DataLength
        return _cgen_offset;
    }
    public int serialLength() {  //serialized length
        var _cgen_length = 0;
        _cgen_length += 2;
        _cgen_length += 1;
        return _cgen_length;
    }
    /// <summary>
    /// The address prints as four hex digits and the count as two.
    /// </summary>
    public override string ToString() {
        var _cgen_result = "{";
        _cgen_result += "otp_address: ";
        _cgen_result += "0x" + this.OtpAddress.ToString("x4");
        _cgen_result += ", ";
        _cgen_result += "data_length: ";
        _cgen_result += "0x" + this.DataLength.ToString("x2");
        _cgen_result += "}\n";
        return _cgen_result;
    }
}
/// <summary>
/// Count-prefixed OTP data with no address: one length byte followed by min(Length, 16) data bytes.
/// </summary>
public class OtpDataPayload : SerializableBase {
    private byte length;
    private byte[] data;
    /// <summary>
    /// The count sent on the wire, separate from Data.Length. Encoding, decoding and printing all
    /// follow this value, never the array's actual size.
    /// </summary>
    public byte Length { get { return length; } set { length = value; } }
    public const uint MaxDataLength = 16;
    public byte[] Data { get { return data; } set { data = value; } }
    /// <summary>
    /// Allocates the 16-byte buffer that deserialize fills, so Parse never writes into a null
    /// array.
    /// </summary>
    public OtpDataPayload() {
        this.data = new byte[MaxDataLength]; //define the array
    }
    /// <summary>
    /// Keeps the caller's array. It must have at least min(count, 16) elements.
    /// </summary>
    public OtpDataPayload(byte count, byte[] bytes) { //constructor
        this.Length = count;
        this.Data = bytes;
    }
    public byte[] ToBytes() {  //serialization wrapper
        var buffer = new byte[serialLength()];
        serialize(buffer, 0);
        return buffer;
    }
    /// <summary>
    /// A Length of 0 writes only the count byte and returns offset + 1.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.Length);  // Length
        //serialize the array (the C# way)
        for (var _cgen_i = 0; _cgen_i < this.Length && _cgen_i < MaxDataLength; _cgen_i++) { _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.Data[_cgen_i]); }
        return _cgen_offset;
    }
    public static OtpDataPayload Parse(byte[] bytes) {  //deserialization wrapper
        return Parse(bytes, 0);
    }
    /// <summary>
    /// Builds a fresh instance and decodes into it. The end offset is not returned.
    /// </summary>
    public static OtpDataPayload Parse(byte[] bytes, int offset) {
        OtpDataPayload _cgen_val = new OtpDataPayload(); _cgen_val.deserialize(bytes, offset); return _cgen_val;
    }
    /// <summary>
    /// Reads the count, then up to 16 bytes. Bytes beyond the count are left as they were.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.length);  // Length
        //deserialize the array (the C# way)
        for (var _cgen_i = 0; _cgen_i < this.Length && _cgen_i < MaxDataLength; _cgen_i++) { _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.data[_cgen_i]); }
        return _cgen_offset;
    }
    /// <summary>
    /// Example: Length 0 gives 1, Length 9 gives 10, and Length 30 gives 1 + 16 = 17.
    /// </summary>
    public int serialLength() {  //serialized length
        var _cgen_length = 0;
        _cgen_length += 1;
        //serialized length of an array (the C# way)
        _cgen_length += (int)System.Math.Min(Length, MaxDataLength);
        return _cgen_length;
    }
    /// <summary>
    /// With Length 0 the list has no opening bracket, so it prints as "otp_data: ]".
    /// </summary>
    public override string ToString() {
        var _cgen_result = "{";
        _cgen_result += "otp_length: ";
        _cgen_result += "0x" + this.Length.ToString("x2");
        _cgen_result += ", ";
        _cgen_result += "otp_data: ";
        var sep = "[";
        for (var _cgen_i = 0; _cgen_i < this.Length && _cgen_i < MaxDataLength; _cgen_i++) { _cgen_result += sep + "0x" + this.Data[_cgen_i].ToString("x2"); sep = ", "; }
        _cgen_result += "]";
        _cgen_result += "}\n";
        return _cgen_result;
    }
}
/// <summary>
/// Fixed-size MTP unit: one address byte and exactly 16 data bytes, with no count field. It always
/// encodes to 17 bytes and always decodes 17.
/// </summary>
public class MtpDataBlock : SerializableBase {
    private byte mtpAddress;
    private byte[] mtpData;
    public byte MtpAddress { get { return mtpAddress; } set { mtpAddress = value; } }  //otp mtp write address
    /// <summary>
    /// Every loop in this class runs to this value unconditionally, so MtpData must always contain
    /// at least 16 elements.
    /// </summary>
    public const uint DataSize = 16;
    public byte[] MtpData { get { return mtpData; } set { mtpData = value; } }
    public MtpDataBlock() {
        this.mtpData = new byte[DataSize]; //define the array
    }
    /// <summary>
    /// The array must hold at least 16 bytes. Only the first 16 are encoded or printed, and any
    /// extra elements are ignored.
    /// </summary>
    public MtpDataBlock(byte address, byte[] bytes) { //constructor
        this.MtpAddress = address;
        this.MtpData = bytes;
    }
    public byte[] ToBytes() {  //serialization wrapper
        var buffer = new byte[serialLength()];
        serialize(buffer, 0);
        return buffer;
    }
    /// <summary>
    /// Writes the address, then all 16 data bytes whatever their values, returning offset + 17.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.MtpAddress);  // MtpAddress
        //serialize the array (the C# way)
        for (var _cgen_i = 0; _cgen_i < DataSize; _cgen_i++) { _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.MtpData[_cgen_i]); }
        return _cgen_offset;
    }
    public static MtpDataBlock Parse(byte[] bytes) {  //deserialization wrapper
        return Parse(bytes, 0);
    }
    public static MtpDataBlock Parse(byte[] bytes, int offset) {
        MtpDataBlock _cgen_val = new MtpDataBlock(); _cgen_val.deserialize(bytes, offset); return _cgen_val;
    }
    /// <summary>
    /// Consumes the address byte plus 16 data bytes, so the source needs 17 bytes from the offset.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.mtpAddress);  // MtpAddress
        //deserialize the array (the C# way)
        for (var _cgen_i = 0; _cgen_i < DataSize; _cgen_i++) { _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.mtpData[_cgen_i]); }
        return _cgen_offset;
    }
    /// <summary>
    /// The array length is the literal 16 rather than DataSize. If DataSize changes, this sum must
    /// change with it or ToBytes allocates a buffer of the wrong size.
    /// </summary>
    public int serialLength() {  //serialized length
        var _cgen_length = 0;
        _cgen_length += 1;
        //serialized length of an array (the C# way)
        _cgen_length += 16;
        return _cgen_length;
    }
    /// <summary>
    /// All 16 data bytes are listed, so this output always has an opening bracket.
    /// </summary>
    public override string ToString() {
        var _cgen_result = "{";
        _cgen_result += "mtp_address: ";
        _cgen_result += "0x" + this.MtpAddress.ToString("x2");
        _cgen_result += ", ";
        _cgen_result += "mtp_data: ";
        var sep = "[";
        for (var _cgen_i = 0; _cgen_i < DataSize; _cgen_i++) { _cgen_result += sep + "0x" + this.MtpData[_cgen_i].ToString("x2"); sep = ", "; }
        _cgen_result += "]";
        _cgen_result += "}\n";
        return _cgen_result;
    }
}
/// <summary>
/// An xdata address with up to 16 bytes: a 2-byte address, a count byte, then min(DataLength, 16)
/// data bytes. The layout matches OtpDataBlock.
/// </summary>
public class XdataBlock : SerializableBase {
    private ushort xdataAddress;
    private byte dataLength;
    private byte[] data;
    public ushort XdataAddress { get { return xdataAddress; } set { xdataAddress = value; } }  //xdata read start address
    public byte DataLength { get { return dataLength; } set { dataLength = value; } }  //xdata read number of bytes
    /// <summary>
    /// Lower than XdataReadResponse's 32. A count above 16 is sent unchanged, but only 16 bytes
    /// follow it.
    /// </summary>
    public const uint MaxDataLength = 16;
    public byte[] Data { get { return data; } set { data = value; } }
    /// <summary>
    /// The default constructor allocates the array that deserialize writes into by index.
    /// </summary>
    public XdataBlock() {
        this.data = new byte[MaxDataLength]; //define the array
    }
    /// <summary>
    /// Uses the given array directly. It must have at least min(length, 16) elements.
    /// </summary>
    public XdataBlock(ushort address, byte length, byte[] bytes) { //constructor
        this.XdataAddress = address;
        this.DataLength = length;
        this.Data = bytes;
    }
    public byte[] ToBytes() {  //serialization wrapper
        var buffer = new byte[serialLength()];
        serialize(buffer, 0);
        return buffer;
    }
    /// <summary>
    /// Example: DataLength 2 with Data {0xAA, 0xBB} writes the address, then 0x02, then 0xAA and
    /// 0xBB, returning offset + 5.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.XdataAddress);  // XdataAddress
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.DataLength);  // DataLength
        //serialize the array (the C# way)
        for (var _cgen_i = 0; _cgen_i < this.DataLength && _cgen_i < MaxDataLength; _cgen_i++) { _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.Data[_cgen_i]); }
        return _cgen_offset;
    }
    public static XdataBlock Parse(byte[] bytes) {  //deserialization wrapper
        return Parse(bytes, 0);
    }
    public static XdataBlock Parse(byte[] bytes, int offset) {
        XdataBlock _cgen_val = new XdataBlock(); _cgen_val.deserialize(bytes, offset); return _cgen_val;
    }
    /// <summary>
    /// Reads address and count, then min(count, 16) bytes. The source must contain them all from
    /// the offset.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.xdataAddress);  // XdataAddress
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.dataLength);  // DataLength
        //deserialize the array (the C# way)
        for (var _cgen_i = 0; _cgen_i < this.DataLength && _cgen_i < MaxDataLength; _cgen_i++) { _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.data[_cgen_i]); }
        return _cgen_offset;
    }
    /// <summary>
    /// Example: DataLength 16 gives 2 + 1 + 16 = 19, the largest size this class can produce.
    /// </summary>
    public int serialLength() {  //serialized length
        var _cgen_length = 0;
        _cgen_length += 2;
        _cgen_length += 1;
        //serialized length of an array (the C# way)
        _cgen_length += (int)System.Math.Min(DataLength, MaxDataLength);
        return _cgen_length;
    }
    /// <summary>
    /// The count is labelled xdata_length and the array xdata. The address prints as four hex
    /// digits and each byte as two.
    /// </summary>
    public override string ToString() {
        var _cgen_result = "{";
        _cgen_result += "xdata_address: ";
        _cgen_result += "0x" + this.XdataAddress.ToString("x4");
        _cgen_result += ", ";
        _cgen_result += "xdata_length: ";
        _cgen_result += "0x" + this.DataLength.ToString("x2");
        _cgen_result += ", ";
        _cgen_result += "xdata: ";
        var sep = "[";
        for (var _cgen_i = 0; _cgen_i < this.DataLength && _cgen_i < MaxDataLength; _cgen_i++) { _cgen_result += sep + "0x" + this.Data[_cgen_i].ToString("x2"); sep = ", "; }
        _cgen_result += "]";
        _cgen_result += "}\n";
        return _cgen_result;
    }
}
