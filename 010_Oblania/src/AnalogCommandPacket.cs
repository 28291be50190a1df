/*
 * Wraps one AnalogCommandMessage as a packet and forwards serialization, length, parsing and text
 * output to it. It adds no bytes of its own, so a packet's bytes equal its message's bytes.
 */
using System.Diagnostics.Contracts;

public class AnalogCommandPacket : IRecordSerializer {
    private AnalogCommandMessage message;
    public AnalogCommandMessage Message { get { return message; } set { message = value; } }
    
    //
    // Default constructor
    //
    public AnalogCommandPacket() {
        // Creating a message here lets FromBytesAt deserialize straight into it.
        message = new AnalogCommandMessage();
    }
    
    //
    // Constructor with all fields
    //
    public AnalogCommandPacket(
            AnalogCommandMessage messageValue
            ) {
        // The given message is stored as is. Message must hold a message before any serialize,
        // deserialize or serialLength call.
        message = messageValue;
    }
    
    //
    // Serialize to byte array
    //
    public byte[] ToBytes() {
        var _cgen_bytearray = new byte[serialLength()];
        serialize(_cgen_bytearray, 0);
        return _cgen_bytearray;
    }
    //
    // Serialize to existing buffer - dest.length must be >= offset+serialLength()
    //
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        // There is no header or trailer, so the offset returned is the message's end offset.
        _cgen_offset = Message.serialize(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }
    
    //
    // Constructor: deserialize
    //
    public static AnalogCommandPacket FromBytes(byte[] bytes) {
        return FromBytesAt(bytes, 0);
    }
    public static AnalogCommandPacket FromBytesAt(byte[] bytes, int offset) {
        var _cgen_object = new AnalogCommandPacket();
        _cgen_object.deserialize(bytes, offset);
        return _cgen_object;
    }
    
    //
    // Deserialize fields from existing buffer - src.length must be >= offset+serialLength()
    //
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = Message.deserialize(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }
    
    public int serialLength() {
        var _retval = 0;
        _retval += Message.serialLength();
        return _retval;
    }
    public override string ToString() {
        // Only the text differs from the message's: it is wrapped in fragments looked up by key,
        // 23614 and 20540 before and 24020 after.
        string _retval = StringLookup.GetString(23614);
        _retval += StringLookup.GetString(20540);
        _retval += Message.ToString();
        _retval += StringLookup.GetString(24020);
        return _retval;
    }
}
