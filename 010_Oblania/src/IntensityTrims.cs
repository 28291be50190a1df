/// <summary>
/// The intensity trims of one output: the output (its interface record: interface, channel and
/// sub-channel), then its low and its high trim in percent, one byte each.
/// </summary>
public class IntensityTrims : IRecordSerializer {
    private InterfaceRecord target;
    private byte lowTrim;
    private byte highTrim;
    public InterfaceRecord Target {
        get {
            return this.target;
        }
        set {
            this.target = value;
        }
    }
    public byte LowTrim {
        get {
            return this.lowTrim;
        }
        set {
            this.lowTrim = value;
        }
    }
    public byte HighTrim {
        get {
            return this.highTrim;
        }
        set {
            this.highTrim = value;
        }
    }
    
    public IntensityTrims() {
        this.target = new InterfaceRecord();
    }
    
    public IntensityTrims(InterfaceRecord target, byte lowTrim, byte highTrim) {
        this.target = target;
        this.lowTrim = lowTrim;
        this.highTrim = highTrim;
    }
    
    public byte[] ToBytes() {
        byte[] buffer = new byte[this.serialLength()];
        this.serialize(buffer, 0);
        return buffer;
    }
    
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = this.Target.WriteTo(_cgen_dest, _cgen_offset);
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, this.LowTrim);
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, this.HighTrim);
        return _cgen_offset;
    }
    
    public static IntensityTrims FromBytes(byte[] data) {
        return FromBytes(data, 0);
    }
    
    public static IntensityTrims FromBytes(byte[] data, int offset) {
        IntensityTrims instance = new IntensityTrims();
        instance.deserialize(data, offset);
        return instance;
    }
    
    /// <summary>
    /// Reads in the order serialize writes.
    /// </summary>
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = this.Target.ReadFrom(_cgen_src, _cgen_offset);
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this.lowTrim);
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this.highTrim);
        return _cgen_offset;
    }
    
    public int serialLength() {
        return this.Target.GetSize() + 2;
    }
}
