/*
 * Encodes a one-byte count followed by up to 64 raw data bytes, and decodes the same layout back
 * into a record. ToBytes sizes its buffer with serialLength and then calls serialize, so both must
 * cap the data at the same 64 bytes. serialize and deserialize each take a start offset and return
 * the offset just past what they handled, which lets callers place records one after another in a
 * buffer. FromBytes starts from the default constructor, so the 64-byte array already exists when
 * deserialize writes into it.
 */
using System;
using System.Linq;

///
/// IMPORTANT: This is a generated file. Do not modify.
///
public class CountedBytesRecord : IRecordSerializer
{
    //
    // Constants
    //
    public const uint MaxDataLength = 64u;
    
    //
    // Private members
    //
    private byte count;
    /// <summary>
    /// Holds the payload; only the first min(count, 64) entries are encoded or decoded, so any
    /// bytes past that are neither written nor shown.
    /// </summary>
    private byte[] data;
    
    //
    // Public members
    //
    public byte Count { get { return count; } set { count = value; } }
    public byte[] Data { get { return data; } set { data = value; } }
    
    //
    // Constructors
    //
    public CountedBytesRecord() {
        data = new byte[CountedBytesRecord.MaxDataLength];
    }
    
    /// <summary>
    /// Keeps the given array itself, so serialize needs at least min(countValue, 64) entries in it,
    /// and deserialize needs that many for the count it reads.
    /// </summary>
    public CountedBytesRecord(byte countValue, byte[] dataValue) {
        count = countValue;
        data = dataValue;
    }
    
    //
    // Public methods
    //
    public byte[] ToBytes() {
        byte[] buffer = new byte[serialLength()];
        
        serialize(buffer, 0);
        return buffer;
    }
    
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        // The count byte is written unchanged even above 64, so a Count of 200 is stored as 200
        // while only 64 data bytes follow.
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Count);
        for (int i=0;((i < Count)
                    && (i < CountedBytesRecord.MaxDataLength));i++) {
            _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Data[i]);
        }
        return _cgen_offset;
    }
    
    public static CountedBytesRecord FromBytes(byte[] bytes) {
        return FromBytes(bytes, 0);
    }

    public static CountedBytesRecord FromBytes(byte[] bytes, int offset) {
        CountedBytesRecord record = new CountedBytesRecord();
        
        record.deserialize(bytes, offset);
        return record;
    }
    
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out count);
        for (int i=0;((i < Count)
                    && (i < CountedBytesRecord.MaxDataLength));i++) {
            _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out data[i]);
        }
        return _cgen_offset;
    }
    
    public int serialLength() {
        int numBytes = 0;
        numBytes += 1;
        // Example: Count 10 gives 1 + 10 = 11 bytes; Count 200 gives 1 + 64 = 65 bytes.
        numBytes += (int)(System.Math.Min(((uint)(Count)), CountedBytesRecord.MaxDataLength));
        return numBytes;
    }
    
    public override string ToString() {
        string result = "";
        result += "{";
        result += " " + "Count" + " = ";
        result += "h" + Count.ToString("X2");
        result += ",";
        result += " " + "Data" + " = ";
        result += "{";
        string separator = " ";
        // This loop runs to Count, capped at 64 like serialize.
        for (int i=0;((i < Count)
                    && (i < CountedBytesRecord.MaxDataLength));i++) {
            result += separator;
            result += "h" + Data[i].ToString("X2");
            separator = ",";
        }
        result += " }";
        result += " }";
        return result;
    }
}
