/*
 * Carries a flag byte, two 16-bit values and a data array, and converts them to and from a flat
 * byte form. WideSecond is both a field and the count of data bytes that follow it. Serialize,
 * deserialize, serialLength and ToString all cap that count at 32, so the sizes they use agree.
 * ExtDataToBytes sizes its buffer from serialLength before it serializes. ExtDataFromBytesAt
 * starts from a fresh frame whose 32-element array deserialize fills in place.
 */
using System;
using System.Linq;
using System.Text;

public class ExtendedDataFrame : IRecordSerializer {
    /// <summary>
    /// Upper bound on the data bytes written, read or printed; the literal 32 in the loops has to
    /// match it.
    /// </summary>
    public const uint WideDataCapacity = 32;

    private byte wideFlag;   public byte WideFlag { get { return wideFlag; } set { wideFlag = value; } }
    private ushort wideFirst;   public ushort WideFirst { get { return wideFirst; } set { wideFirst = value; } }
    private ushort wideSecond;   public ushort WideSecond { get { return wideSecond; } set { wideSecond = value; } }
    private byte[] wideData;   public byte[] WideData { get { return wideData; } set { wideData = value; } }
    //explicit parameterless constructor
    public ExtendedDataFrame() {
        // Pre-sizing the array to the capacity lets deserialize store into wideData[i] without
        // allocating.
        wideData = new byte[32];
    }
    //full constructor
    public ExtendedDataFrame(byte flag, ushort first, ushort second, byte[] data) {
        wideFlag = flag;
        wideFirst = first;
        wideSecond = second;
        // The caller's array is stored by reference, not copied, and it needs at least min(second,
        // 32) elements for serialize and ToString to index.
        wideData = data;
    }
    
   
    public byte[] ExtDataToBytes()
    {
        byte[] rawBuffer = new byte[serialLength()];
        serialize(rawBuffer, 0);
        return rawBuffer;
    }
    

    //packatize for sending serial message over a transport
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, WideFlag);
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, WideFirst);
        // The data count comes from WideSecond, not from WideData.Length: WideSecond 10 writes 10
        // data bytes, and WideSecond 40 writes only 32.
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, WideSecond); for (int i = 0; (i < WideSecond)  && (i < 32); i++) _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, WideData[i]);
        return _cgen_offset;
    }


    
    public static ExtendedDataFrame ExtDataFromBytes(byte[] buffer)
    {	
        return ExtDataFromBytesAt(buffer, 0);
    }
    

    /// <summary>
    /// Discards the end offset returned by deserialize; call deserialize directly when parsing
    /// frames packed back to back.
    /// </summary>
    public static ExtendedDataFrame ExtDataFromBytesAt(byte[] buffer, int offset){

        ExtendedDataFrame _cgen_this = new ExtendedDataFrame();
        _cgen_this.deserialize(buffer, offset);
        return _cgen_this;
    }

    //depackatize for receiving serial message over a transport
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out wideFlag);
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out wideFirst);
        // WideSecond has to be read before the loop because it sets how many data bytes follow;
        // array elements past that count keep their earlier contents.
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out wideSecond); for (int i = 0; (i < WideSecond)  && (i < 32); i++) _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out wideData[i]);
        return _cgen_offset;
    }




    //serialized length
    public int serialLength() {
        int needed = 0;

        needed += 1;                                           // Byte
        needed += 2;                                           // UInt16
        needed += 2;                                           // UInt16
        // Example: WideSecond 10 gives 1 + 2 + 2 + 10 = 15 bytes, and WideSecond 300 gives 5 + 32
        // = 37.
        needed += (int)Math.Min(WideSecond, WideDataCapacity);          // data buffer

        return needed;
    }




    public override string ToString() {
        string _cgen_out = "";
        _cgen_out += StringLookup.GetString(23614);
        _cgen_out += StringLookup.GetString(21445); _cgen_out += StringLookup.GetString(23326) + WideFlag.ToString(StringLookup.GetString(23495)); _cgen_out += StringLookup.GetString(23589);
        _cgen_out += StringLookup.GetString(19552); _cgen_out += StringLookup.GetString(23326) + WideFirst.ToString(StringLookup.GetString(23325)); _cgen_out += StringLookup.GetString(23589);
        _cgen_out += StringLookup.GetString(19536); _cgen_out += StringLookup.GetString(23326) + WideSecond.ToString(StringLookup.GetString(23325)); _cgen_out += StringLookup.GetString(23589);
        // Prints only the first min(WideSecond, 32) data bytes, which matches the serialized part.
        // The separator switches to a second looked-up string after the first element.
        _cgen_out += StringLookup.GetString(22051); string _cgen_separator = StringLookup.GetString(23497); for (int i = 0; (i < WideSecond) && (i < 32); i++) { _cgen_out += _cgen_separator; _cgen_out += StringLookup.GetString(23326) + WideData[i].ToString(StringLookup.GetString(23495)); _cgen_separator = StringLookup.GetString(23589);}_cgen_out += StringLookup.GetString(23479);
        _cgen_out += StringLookup.GetString(24020);

        return _cgen_out;
    }
}
