using System.Linq;


/// A use flag with high and low threshold values.
public class ThresholdSettings : IBlockCodec
{
    private byte _useValue;
    private ushort _highThreshold;
    private ushort _lowThreshold;
    public byte UseValue
    {
        get
        {
            return _useValue;
        }
        set
        {
            _useValue = value;
        }
    }

    public ushort HighThreshold
    {
        get
        {
            return _highThreshold;
        }
        set
        {
            _highThreshold = value;
        }
    }

    public ushort LowThreshold
    {
        get
        {
            return _lowThreshold;
        }
        set
        {
            _lowThreshold = value;
        }
    }

    /// ThresholdSettings default constructor.
    public ThresholdSettings()
    {
    }

    /// ThresholdSettings constructs from supplied parameters
    public ThresholdSettings(byte useValue, ushort highThreshold, ushort lowThreshold)
    {
        _useValue = useValue;
        _highThreshold = highThreshold;
        _lowThreshold = lowThreshold;
    }
    
    /// toData returns the data buffer that represents the current state of this instance.
    public byte[] ToBytes()
    {
        byte [] buffer = new byte[SerialLength()];
        this.Serialize(buffer, 0);  
        return buffer;
    }
    
   /// Serialize the struct into the given buffer at the given offset.
    public int Serialize(byte [] dest, int offset)
    {
        // Layout is 1 flag byte, then the high threshold, then the low threshold, 5 bytes in all;
        // deserialize reads the same order.
        offset = PrimitiveCodec.WriteByte(dest, offset, this.UseValue);
        offset = PrimitiveCodec.WriteUInt16(dest, offset, this.HighThreshold);
        offset = PrimitiveCodec.WriteUInt16(dest, offset, this.LowThreshold);
        return offset;
    }
    
   /// allocator and deserializer
   public static ThresholdSettings FromBytes(byte[] _cgen_src)
    {
        return FromBytesAt(_cgen_src,0);
    }
    /// deserializer
    public static ThresholdSettings FromBytesAt(byte []_cgen_src, int  _cgen_offset)
    {
        ThresholdSettings result = new ThresholdSettings();
        result.Deserialize(_cgen_src, _cgen_offset);
        return result;
    }
    
    /// deserialize a byte array into this object.
    public int Deserialize(byte []src, int offset)
    {
        // Reads straight into the backing fields, bypassing the property setters.
        offset = PrimitiveCodec.ReadByte(src, offset, out this._useValue);
        offset = PrimitiveCodec.ReadUInt16(src, offset, out this._highThreshold);
        offset = PrimitiveCodec.ReadUInt16(src, offset, out this._lowThreshold);
        return offset;
    }

    /// The size, in bytes, of this object when serialized.
    public int SerialLength()
    {
        var _cgen_result = 0;
        
        // 1 + 2 + 2 gives a fixed 5 bytes whatever the values.
        _cgen_result += 1;// useValue
        _cgen_result += 2;// highThreshold
        _cgen_result += 2;// lowThreshold
        return _cgen_result;
    }       

    public override string ToString()
    {
        string _cgen_result = "{";
        
        _cgen_result += "useTheseValues: ";
        _cgen_result += "0x" + this.UseValue.ToString("x2");                                              
        _cgen_result += ", ";
        _cgen_result += "highValueThreshold: ";
        // Each threshold is shown as four hex digits, for example 300 becomes 0x012c.
        _cgen_result += "0x" + this.HighThreshold.ToString("x4");                                              
        _cgen_result += ", ";
        _cgen_result += "lowValueThreshold: ";
        _cgen_result += "0x" + this.LowThreshold.ToString("x4");                                               
        _cgen_result += "}\n";                          
        return _cgen_result;
    }
}
