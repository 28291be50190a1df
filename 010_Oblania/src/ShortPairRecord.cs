/*
 * Encodes a flag byte and two 16-bit values as a fixed five-byte record and decodes them back.
 * ShortPairToBytes sizes a new array with serialLength and serializes into it.
 * ShortPairFromBytesAt fills a blank record through deserialize, which reads fields in the same
 * order serialize writes them. No length field or array is involved, so the size never varies.
 */
using System;
using System.Text;

public class ShortPairRecord : IRecordSerializer {
    private byte shortFlag;   public byte ShortFlag { get { return shortFlag; } set { shortFlag = value; } }
    private ushort shortFirst;   public ushort ShortFirst { get { return shortFirst; } set { shortFirst = value; } }
    private ushort shortSecond;   public ushort ShortSecond { get { return shortSecond; } set { shortSecond = value; } }  
    //explicit parameterless constructor
    public ShortPairRecord() {
    }
    //full constructor
    public ShortPairRecord(byte flag, ushort first, ushort second) {
        shortFlag = flag;
        shortFirst = first;
        shortSecond = second;
    }
    
   
    /// <summary>
    /// Always returns a 5-byte array encoded from offset 0.
    /// </summary>
    public byte[] ShortPairToBytes()
    {
        byte[] rawBuffer = new byte[serialLength()];
        serialize(rawBuffer, 0);
        return rawBuffer;
    }
    

    //packatize for sending serial message over a transport
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        // Field order is flag, first, second; deserialize depends on this exact order.
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, ShortFlag);
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, ShortFirst);
        // Returns the offset after the last field: starting at 10, it returns 15.
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, ShortSecond);
        return _cgen_offset;
    }


    
    public static ShortPairRecord ShortPairFromBytes(byte[] buffer)
    {	
        return ShortPairFromBytesAt(buffer, 0);
    }
    

    /// <summary>
    /// Ignores the offset that deserialize returns, so callers reading several records in a row
    /// should use deserialize.
    /// </summary>
    public static ShortPairRecord ShortPairFromBytesAt(byte[] buffer, int offset){

        ShortPairRecord _cgen_this = new ShortPairRecord();
        _cgen_this.deserialize(buffer, offset);
        return _cgen_this;
    }

    //depackatize for receiving serial message over a transport
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        // The source needs 5 bytes from the offset, read back in serialize's order.
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out shortFlag);
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out shortFirst);
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out shortSecond);
        return _cgen_offset;
    }




    //serialized length
    public int serialLength() {
        int needed = 0;

        needed += 1;                                           // Byte
        needed += 2;                                           // UInt16
        // Sum is 1 + 2 + 2 = 5, matching the three writes in serialize.
        needed += 2;                                           // UInt16

        return needed;
    }




    public override string ToString() {
        string _cgen_out = "";
        _cgen_out += StringLookup.GetString(23614);
        _cgen_out += StringLookup.GetString(21445); _cgen_out += StringLookup.GetString(23326) + ShortFlag.ToString(StringLookup.GetString(23495)); _cgen_out += StringLookup.GetString(23589);
        _cgen_out += StringLookup.GetString(19552); _cgen_out += StringLookup.GetString(23326) + ShortFirst.ToString(StringLookup.GetString(23325)); _cgen_out += StringLookup.GetString(23589);
        // Unlike the earlier fields, nothing is appended after the last value before the closing
        // piece.
        _cgen_out += StringLookup.GetString(21433); _cgen_out += StringLookup.GetString(23326) + ShortSecond.ToString(StringLookup.GetString(23325));
        _cgen_out += StringLookup.GetString(24020);

        return _cgen_out;
    }
}
