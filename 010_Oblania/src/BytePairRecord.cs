/*
 * Holds two bytes and converts them to and from a two-byte flat form, with PairFirst written
 * before PairSecond. BytePairToBytes sizes a fresh buffer with serialLength and fills it through
 * serialize. BytePairFromBytesAt builds an empty record and lets deserialize overwrite both
 * fields, so the write order and the read order must stay in step. ToString builds a text form
 * from StringLookup pieces.
 */
using System;
using System.Text;

public class BytePairRecord : IRecordSerializer {
    private byte pairFirst;   public byte PairFirst { get { return pairFirst; } set { pairFirst = value; } }
    private byte pairSecond;   public byte PairSecond { get { return pairSecond; } set { pairSecond = value; } }  
    //explicit parameterless constructor
    public BytePairRecord() {
    }
    //full constructor
    public BytePairRecord(byte first, byte second) {
        pairFirst = first;
        pairSecond = second;
    }
    
   
    /// <summary>
    /// Allocates exactly serialLength() bytes, which is 2 here, and serializes from offset 0, so
    /// the array holds this record and nothing else.
    /// </summary>
    public byte[] BytePairToBytes()
    {
        byte[] rawBuffer = new byte[serialLength()];
        serialize(rawBuffer, 0);
        return rawBuffer;
    }
    

    //packatize for sending serial message over a transport
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        // Each codec call returns the offset past what it wrote, and chaining that value makes the
        // method return where a following record may start: called at offset 3, it returns 5.
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, PairFirst);
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, PairSecond);
        return _cgen_offset;
    }


    
    public static BytePairRecord BytePairFromBytes(byte[] buffer)
    {	
        return BytePairFromBytesAt(buffer, 0);
    }
    

    /// <summary>
    /// The offset that deserialize returns is dropped here, so a caller that needs to know where
    /// the next record begins must call deserialize directly.
    /// </summary>
    public static BytePairRecord BytePairFromBytesAt(byte[] buffer, int offset){

        BytePairRecord _cgen_this = new BytePairRecord();
        _cgen_this.deserialize(buffer, offset);
        return _cgen_this;
    }

    //depackatize for receiving serial message over a transport
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        // Reads the fields in the same order serialize writes them, so the buffer must hold two
        // bytes from the offset.
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out pairFirst);
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out pairSecond);
        return _cgen_offset;
    }




    //serialized length
    public int serialLength() {
        int needed = 0;

        needed += 1;                                           // Byte
        needed += 1;                                           // Byte

        return needed;
    }




    public override string ToString() {
        string _cgen_out = "";
        _cgen_out += StringLookup.GetString(23614);
        _cgen_out += StringLookup.GetString(21445); _cgen_out += StringLookup.GetString(23326) + PairFirst.ToString(StringLookup.GetString(23495)); _cgen_out += StringLookup.GetString(23589);
        _cgen_out += StringLookup.GetString(21391); _cgen_out += StringLookup.GetString(23326) + PairSecond.ToString(StringLookup.GetString(23495));
        _cgen_out += StringLookup.GetString(24020);

        return _cgen_out;
    }
}
