///
/// IMPORTANT: This is a generated file. Do not modify.
///
public class StartupRecord : IRecordSerializer
{
    //
    // Private members
    //
    private EnumCodec.TStartupState state;
    private ushort code;
    private uint timeout;
    
    //
    // Public members
    //
    public EnumCodec.TStartupState State { get { return state; } set { state = value; } }
    public ushort Code { get { return code; } set { code = value; } }
    public uint Timeout { get { return timeout; } set { timeout = value; } }
    
    //
    // Constructors
    //
    public StartupRecord() {
    }
    
    public StartupRecord(EnumCodec.TStartupState stateValue, ushort codeValue, uint timeoutValue) {
        state = stateValue;
        code = codeValue;
        timeout = timeoutValue;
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
    /// Writes State in EnumCodec's encoding first, then Code (2 bytes) and Timeout (4 bytes); the
    /// numeric fields' offsets depend on how many bytes the state encoding took.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = EnumCodec.WriteStartupState(_cgen_dest, _cgen_offset, State);
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, Code);
        _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, Timeout);
        return _cgen_offset;
    }
    
    public static StartupRecord FromBytes(byte[] bytes) {
        return FromBytes(bytes, 0);
    }

    public static StartupRecord FromBytes(byte[] bytes, int offset) {
        StartupRecord record = new StartupRecord();
        
        record.deserialize(bytes, offset);
        return record;
    }
    
    /// <summary>
    /// Reads in serialize's order straight into the backing fields through out parameters, so no
    /// object fields need creating first and the default constructor can stay empty.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = EnumCodec.ReadStartupState(_cgen_src, _cgen_offset, out state);
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out code);
        _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out timeout);
        return _cgen_offset;
    }
    
    /// <summary>
    /// The sum is the state size EnumCodec reports for the current State plus a fixed 6 bytes;
    /// ToBytes allocates exactly this before calling serialize.
    /// </summary>
    public int serialLength() {
        int numBytes = 0;
        numBytes += EnumCodec.SizeOfStartupState(State);
        numBytes += 2;
        numBytes += 4;
        return numBytes;
    }
    
    public override string ToString() {
        string result = "";
        result += "{";
        result += " " + "State" + " = ";
        result += State.ToString();
        result += ",";
        result += " " + "Code" + " = ";
        result += "h" + Code.ToString("X4");
        result += ",";
        result += " " + "Timeout" + " = ";
        // Timeout prints as eight zero-padded hex digits, for example 1000 as h000003E8.
        result += "h" + Timeout.ToString("X8");
        result += " }";
        return result;
    }
}
