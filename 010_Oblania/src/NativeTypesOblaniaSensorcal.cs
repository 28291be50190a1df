using System;
using System.Linq;


/// Momentary output: pulse width, output type and polarity.
public class MomentaryOutput : IBlockCodec
{
    private ushort _pulseWidth;
    private EnumCodec.TMomentaryOutputType _type;
    private EnumCodec.TMomentaryOutputPolarity _polarity;
    public ushort PulseWidth
    {
        get
        {
            return _pulseWidth;
        }
        set
        {
            _pulseWidth = value;
        }
    }

    public EnumCodec.TMomentaryOutputType Type
    {
        get
        {
            return _type;
        }
        set
        {
            _type = value;
        }
    }

    public EnumCodec.TMomentaryOutputPolarity Polarity
    {
        get
        {
            return _polarity;
        }
        set
        {
            _polarity = value;
        }
    }

    /// MomentaryOutput default constructor.
    public MomentaryOutput()
    {
    }

    /// MomentaryOutput constructs from supplied parameters
    public MomentaryOutput(ushort pulseWidth, EnumCodec.TMomentaryOutputType type, EnumCodec.TMomentaryOutputPolarity polarity)
    {
        _pulseWidth = pulseWidth;
        _type = type;
        _polarity = polarity;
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
        // Pulse width comes first, then type, then polarity; deserialize reads them in the same
        // order.
        offset = PrimitiveCodec.WriteUInt16(dest, offset, this.PulseWidth);
        offset = EnumCodec.WriteMomentaryOutputType(dest, offset, this.Type);
        offset = EnumCodec.WriteMomentaryOutputPolarity(dest, offset, this.Polarity);
        return offset;
    }
    
   /// allocator and deserializer
   public static MomentaryOutput FromBytes(byte[] _cgen_src)
    {
        return FromBytesAt(_cgen_src,0);
    }
    /// deserializer
    public static MomentaryOutput FromBytesAt(byte []_cgen_src, int  _cgen_offset)
    {
        MomentaryOutput result = new MomentaryOutput();
        result.Deserialize(_cgen_src, _cgen_offset);
        return result;
    }
    
    /// deserialize a byte array into this object.
    public int Deserialize(byte []src, int offset)
    {
        // Reads straight into the backing fields, bypassing the property setters.
        offset = PrimitiveCodec.ReadUInt16(src, offset, out this._pulseWidth);
        offset = EnumCodec.ReadMomentaryOutputType(src, offset, out this._type);
        offset = EnumCodec.ReadMomentaryOutputPolarity(src, offset, out this._polarity);
        return offset;
    }

    /// The size, in bytes, of this object when serialized.
    public int SerialLength()
    {
        var _cgen_result = 0;
        
        // Only the pulse width has a fixed size; the two enum sizes come from EnumCodec and must
        // agree with what its write methods produce.
        _cgen_result += 2;// pulseWidth
        _cgen_result += EnumCodec.GetMomentaryOutputTypeSize(this.Type);
        _cgen_result += EnumCodec.GetMomentaryOutputPolaritySize(this.Polarity);
        return _cgen_result;
    }       

    public override string ToString()
    {
        string _cgen_result = "{";
        
        _cgen_result += "pulseWidth: ";
        // Shown as four hex digits, for example 500 becomes 0x01f4.
        _cgen_result += "0x" + this.PulseWidth.ToString("x4");                                              
        _cgen_result += ", ";
        _cgen_result += "type: ";
        _cgen_result += this.Type.ToString();                                               
        _cgen_result += ", ";
        _cgen_result += "polarity: ";
        _cgen_result += this.Polarity.ToString();                                               
        _cgen_result += "}\n";                          
        return _cgen_result;
    }
}

/// Block without serialized content.
public class SpareBlock : IBlockCodec
{
    /// <summary>
    /// This value is never written or read, so it does not survive a round trip through bytes.
    /// </summary>
    private int _spare;

   public int Spare
    {
        get
        {
            return _spare;
        }
        set
        {
            _spare = value;
        }
    }

    /// SpareBlock default constructor.
    public SpareBlock()
    {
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
        // Nothing is written, so the offset comes back unchanged and the encoded size is 0.
        return offset;
    }
    
   /// allocator and deserializer
   public static SpareBlock FromBytes(byte[] _cgen_src)
    {
        return FromBytesAt(_cgen_src,0);
    }
    /// deserializer
    public static SpareBlock FromBytesAt(byte []_cgen_src, int  _cgen_offset)
    {
        SpareBlock result = new SpareBlock();
        result.Deserialize(_cgen_src, _cgen_offset);
        return result;
    }
    
    /// deserialize a byte array into this object.
    public int Deserialize(byte []src, int offset)
    {
        // Nothing is read, so Spare keeps its current value.
        return offset;
    }

    /// The size, in bytes, of this object when serialized.
    public int SerialLength()
    {
        var _cgen_result = 0;
        
        return _cgen_result;
    }       

    public override string ToString()
    {
        string _cgen_result = "{";
        
        _cgen_result += "}\n";                          
        return _cgen_result;
    }
}
