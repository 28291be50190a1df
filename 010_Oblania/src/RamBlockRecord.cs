/*
 * Encodes a 4-byte address, a 2-byte data length, up to 64 data bytes and an action value, and
 * decodes the same layout. The number of data bytes written or read is min(DataLength, 64).
 * serialLength uses the same cap, so ToBytes, which allocates serialLength bytes and then calls
 * serialize, fills its buffer exactly. The action follows the data, so its position moves with the
 * capped length. FromBytes builds on the default constructor, whose 64-byte array receives the
 * decoded data.
 */
using System;
using System.Linq;

///
/// IMPORTANT: This is a generated file. Do not modify.
///
public class RamBlockRecord : IRecordSerializer
{
    //
    // Constants
    //
    public const uint MaxDataLength = 64u;
    
    //
    // Private members
    //
    private uint address;
    private ushort dataLength;
    private byte[] data;
    private EnumCodec.ERamAction action;
    
    //
    // Public members
    //
    public uint Address { get { return address; } set { address = value; } }
    public ushort DataLength { get { return dataLength; } set { dataLength = value; } }
    public byte[] Data { get { return data; } set { data = value; } }
    public EnumCodec.ERamAction Action { get { return action; } set { action = value; } }
    
    //
    // Constructors
    //
    public RamBlockRecord() {
        data = new byte[RamBlockRecord.MaxDataLength];
    }
    
    /// <summary>
    /// Keeps the given array itself, and deserialize writes into it, so it needs room for
    /// min(decoded length, 64) bytes.
    /// </summary>
    public RamBlockRecord(uint addressValue, ushort dataLengthValue, byte[] dataValue, EnumCodec.ERamAction actionValue) {
        address = addressValue;
        dataLength = dataLengthValue;
        data = dataValue;
        action = actionValue;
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
        _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, Address);
        // DataLength is written unchanged even above 64; with 100 the field holds 100 while only
        // 64 data bytes follow.
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, DataLength);
        for (int i=0;((i < DataLength)
                    && (i < RamBlockRecord.MaxDataLength));i++) {
            _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Data[i]);
        }
        _cgen_offset = EnumCodec.WriteRamAction(_cgen_dest, _cgen_offset, Action);
        return _cgen_offset;
    }
    
    public static RamBlockRecord FromBytes(byte[] bytes) {
        return FromBytes(bytes, 0);
    }

    public static RamBlockRecord FromBytes(byte[] bytes, int offset) {
        RamBlockRecord record = new RamBlockRecord();
        
        record.deserialize(bytes, offset);
        return record;
    }
    
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out address);
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out dataLength);
        for (int i=0;((i < DataLength)
                    && (i < RamBlockRecord.MaxDataLength));i++) {
            _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out data[i]);
        }
        // Read last, at the offset left after the capped data, matching the order serialize
        // writes.
        _cgen_offset = EnumCodec.ReadRamAction(_cgen_src, _cgen_offset, out action);
        return _cgen_offset;
    }
    
    public int serialLength() {
        int numBytes = 0;
        numBytes += 4;
        numBytes += 2;
        // Example: DataLength 10 gives 4 + 2 + 10 = 16 bytes plus the action size; DataLength 100
        // gives 4 + 2 + 64 = 70 plus the action size.
        numBytes += (int)(System.Math.Min(((uint)(DataLength)), RamBlockRecord.MaxDataLength));
        numBytes += EnumCodec.SizeOfRamAction(Action);
        return numBytes;
    }
    
    public override string ToString() {
        string result = "";
        result += "{";
        result += " " + "Address" + " = ";
        result += "h" + Address.ToString("X8");
        result += ",";
        result += " " + "DataLength" + " = ";
        result += "h" + DataLength.ToString("X4");
        result += ",";
        result += " " + "Data" + " = ";
        result += "{";
        string separator = " ";
        // This loop runs to min(DataLength, 64), matching the encoding, so Data must hold that many
        // entries.
        for (int i=0;((i < DataLength)
                    && (i < RamBlockRecord.MaxDataLength));i++) {
            result += separator;
            result += "h" + Data[i].ToString("X2");
            separator = ",";
        }
        result += " }";
        result += ",";
        result += " " + "Action" + " = ";
        result += Action.ToString();
        result += " }";
        return result;
    }
}
