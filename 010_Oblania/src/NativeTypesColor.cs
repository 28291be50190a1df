using System;
using System.Linq;


/// Message carrying a calibration type.
public class CalTypeMessage : SerializableBase
{
    private EnumCodec.TCalType _calType;
    public EnumCodec.TCalType CalType
    {
        get
        {
            return _calType;
        }
        set
        {
            _calType = value;
        }
    }

    /// CalTypeMessage default constructor.
    public CalTypeMessage()
    {
    }

    /// CalTypeMessage constructs from supplied parameters
    public CalTypeMessage(EnumCodec.TCalType calType)
    {
        _calType = calType;
    }
    
    /// toData returns the data buffer that represents the current state of this instance.
    public byte[] ToBytes()
    {
        byte [] buffer = new byte[serialLength()];
        this.serialize(buffer, 0);  
        return buffer;
    }
    
   ///Serialize the class into the given buffer at the given offset.
    public int serialize(byte [] _cgen_dest, int _cgen_offset)
    {
        // The encoding and width of the value are left entirely to EnumCodec; serialLength asks
        // the same codec for the size.
        _cgen_offset = EnumCodec.WriteCalType(_cgen_dest, _cgen_offset,this.CalType);
        return _cgen_offset;
    }
    
   /// allocator and deserializer
   public static CalTypeMessage FromBytes(byte[] _cgen_src)
    {
        return FromBytesAt(_cgen_src,0);
    }
    /// deserializer
    public static CalTypeMessage FromBytesAt(byte []_cgen_src, int  _cgen_offset)
    {
        CalTypeMessage result = new CalTypeMessage();
        result.deserialize(_cgen_src, _cgen_offset);
        return result;
    }
    
    /// deserialize a byte array into this object.
    public int deserialize(byte []_cgen_src, int _cgen_offset)
    {
        // Writes straight into the backing field, so the property setter is bypassed on read.
        _cgen_offset = EnumCodec.ReadCalType(_cgen_src, _cgen_offset, out _calType);
        return _cgen_offset;
    }

    /// The size, in bytes, of this object when serialized.
    public int serialLength()
    {
        var _cgen_result = 0;
        
        // The size comes from EnumCodec for the current value and must agree with what
        // WriteCalType writes, or ToBytes allocates the wrong buffer.
        _cgen_result += EnumCodec.SizeOfCalType(this.CalType);
        return _cgen_result;
    }       

    public override string ToString()
    {
        string _cgen_result = "{";
        
        _cgen_result += "cal_type: ";
        _cgen_result += this.CalType.ToString();                                            
        _cgen_result += "}\n";                          
        return _cgen_result;
    }
}

/// Message carrying a DMX options set.
public class DmxOptionsMessage : SerializableBase
{
    /// DMX options. 
    private EnumCodec.DmxOptions _options;
    /// DMX options.
    public EnumCodec.DmxOptions Options
    {
        get
        {
            return _options;
        }
        set
        {
            _options = value;
        }
    }

    /// DmxOptionsMessage default constructor.
    public DmxOptionsMessage()
    {
    }

    /// DmxOptionsMessage constructs from supplied parameters
    public DmxOptionsMessage(EnumCodec.DmxOptions options)
    {
        _options = options;
    }
    
    /// toData returns the data buffer that represents the current state of this instance.
    public byte[] ToBytes()
    {
        byte [] buffer = new byte[serialLength()];
        this.serialize(buffer, 0);  
        return buffer;
    }
    
   ///Serialize the class into the given buffer at the given offset.
    public int serialize(byte [] _cgen_dest, int _cgen_offset)
    {
        // The encoding and width of the options value are left to EnumCodec.
        _cgen_offset = EnumCodec.WriteDmxOptions(_cgen_dest, _cgen_offset,this.Options);
        return _cgen_offset;
    }
    
   /// allocator and deserializer
   public static DmxOptionsMessage FromBytes(byte[] _cgen_src)
    {
        return FromBytesAt(_cgen_src,0);
    }
    /// deserializer
    public static DmxOptionsMessage FromBytesAt(byte []_cgen_src, int  _cgen_offset)
    {
        DmxOptionsMessage result = new DmxOptionsMessage();
        result.deserialize(_cgen_src, _cgen_offset);
        return result;
    }
    
    /// deserialize a byte array into this object.
    public int deserialize(byte []_cgen_src, int _cgen_offset)
    {
        // Writes straight into the backing field, so the property setter is bypassed on read.
        _cgen_offset = EnumCodec.ReadDmxOptions(_cgen_src, _cgen_offset, out _options);
        return _cgen_offset;
    }

    /// The size, in bytes, of this object when serialized.
    public int serialLength()
    {
        var _cgen_result = 0;
        
        // The size comes from EnumCodec for the current value and must agree with what
        // WriteDmxOptions writes.
        _cgen_result += EnumCodec.GetDmxOptionsSize(this.Options);
        return _cgen_result;
    }       

    public override string ToString()
    {
        string _cgen_result = "{";
        
        _cgen_result += "options: ";
        _cgen_result += this.Options.ToString();                                            
        _cgen_result += "}\n";                          
        return _cgen_result;
    }
}

/// Per-channel use flags together with a set of fade settings.
public class ChannelFadeConfig : SerializableBase
{
    /// Number of flags.
    public const uint ElementCount = 4u;

    /// One flag per channel. 
    private byte[] _flags;
    private FadeTimeSet _fadeSettings;
    /// One flag per channel.
    public byte[] Flags
    {
        get
        {
            return _flags;
        }
        set
        {
            _flags = value;
        }
    }

    public FadeTimeSet FadeSettings
    {
        get
        {
            return _fadeSettings;
        }
        set
        {
            _fadeSettings = value;
        }
    }

    /// ChannelFadeConfig constructor allocates the dynamic array members.
    public ChannelFadeConfig()
    {
        // Both members are created up front because deserialize reads into them in place rather
        // than allocating.
        _flags = new byte[4];
        _fadeSettings = new FadeTimeSet();
    }

    /// ChannelFadeConfig constructs from supplied parameters
    public ChannelFadeConfig(byte[] flags, FadeTimeSet fadeSettings)
    {
        // Both references are kept as given; the flags array is not copied or length-checked, and
        // serialize and deserialize touch only its first 4 bytes.
        _flags = flags;
        _fadeSettings = fadeSettings;
    }
    
    /// toData returns the data buffer that represents the current state of this instance.
    public byte[] ToBytes()
    {
        byte [] buffer = new byte[serialLength()];
        this.serialize(buffer, 0);  
        return buffer;
    }
    
   ///Serialize the class into the given buffer at the given offset.
    public int serialize(byte [] _cgen_dest, int _cgen_offset)
    {
        for(uint i1 = 0;i1<ElementCount; i1++)
        {
            // The 4 flag bytes come first and the fade settings follow straight after them;
            // deserialize relies on this order.
            _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset,this.Flags[i1]);
        }
        _cgen_offset = FadeSettings.serialize(_cgen_dest,_cgen_offset);
        return _cgen_offset;
    }
    
   /// allocator and deserializer
   public static ChannelFadeConfig FromBytes(byte[] _cgen_src)
    {
        return FromBytesAt(_cgen_src,0);
    }
    /// deserializer
    public static ChannelFadeConfig FromBytesAt(byte []_cgen_src, int  _cgen_offset)
    {
        ChannelFadeConfig result = new ChannelFadeConfig();
        result.deserialize(_cgen_src, _cgen_offset);
        return result;
    }
    
    /// deserialize a byte array into this object.
    public int deserialize(byte []_cgen_src, int _cgen_offset)
    {
        for (Int32 i1 = 0; i1 < ElementCount; i1++)
        {
            // Fills the existing flags array in place, so an array passed to the constructor is
            // overwritten by a read.
            _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out _flags[i1]);
        }

        // Reads into the existing fade settings object, continuing at the offset just past the 4
        // flag bytes.
        _cgen_offset = FadeSettings.deserialize(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }

    /// The size, in bytes, of this object when serialized.
    public int serialLength()
    {
        var _cgen_result = 0;
        
         // The flags take a fixed 4 bytes, one per element, whatever the actual array length.
         _cgen_result += 4;// fixed array size
        _cgen_result += FadeSettings.serialLength();
        return _cgen_result;
    }       

    public override string ToString()
    {
        string _cgen_result = "{";
        
        _cgen_result += "useThisValueFlag: ";
        string _cgen_sep = "[";
        for(Int32 i1=0; i1<ElementCount; i1++)
        {
            // Each flag is shown as two hex digits, for example 5 becomes 0x05.
            _cgen_result += _cgen_sep + "0x" + this.Flags[i1].ToString("x2");
            _cgen_sep = ", ";
        }
        _cgen_result += "]";                                                
        _cgen_result += ", ";
        _cgen_result += "analogFadeSettings: ";
        _cgen_result += this.FadeSettings.ToString();                                             
        _cgen_result += "}\n";                          
        return _cgen_result;
    }
}

/// Wraps a single set of fade settings.
public class FadeSettingsBlock : SerializableBase
{
    private FadeTimeSet _fadeSettings;
    public FadeTimeSet FadeSettings
    {
        get
        {
            return _fadeSettings;
        }
        set
        {
            _fadeSettings = value;
        }
    }

    /// FadeSettingsBlock constructor allocates the member objects.
    public FadeSettingsBlock()
    {
        // Created up front because deserialize reads into it in place.
        _fadeSettings = new FadeTimeSet();
    }

    /// FadeSettingsBlock constructs from supplied parameters
    public FadeSettingsBlock(FadeTimeSet fadeSettings)
    {
        // The object is kept as given, not copied.
        _fadeSettings = fadeSettings;
    }
    
    /// toData returns the data buffer that represents the current state of this instance.
    public byte[] ToBytes()
    {
        byte [] buffer = new byte[serialLength()];
        this.serialize(buffer, 0);  
        return buffer;
    }
    
   ///Serialize the class into the given buffer at the given offset.
    public int serialize(byte [] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = FadeSettings.serialize(_cgen_dest,_cgen_offset);
        return _cgen_offset;
    }
    
   /// allocator and deserializer
   public static FadeSettingsBlock FromBytes(byte[] _cgen_src)
    {
        return FromBytesAt(_cgen_src,0);
    }
    /// deserializer
    public static FadeSettingsBlock FromBytesAt(byte []_cgen_src, int  _cgen_offset)
    {
        FadeSettingsBlock result = new FadeSettingsBlock();
        result.deserialize(_cgen_src, _cgen_offset);
        return result;
    }
    
    /// deserialize a byte array into this object.
    public int deserialize(byte []_cgen_src, int _cgen_offset)
    {
        // Reads into the existing fade settings object rather than creating a new one.
        _cgen_offset = FadeSettings.deserialize(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }

    /// The size, in bytes, of this object when serialized.
    public int serialLength()
    {
        var _cgen_result = 0;
        
        _cgen_result += FadeSettings.serialLength();
        return _cgen_result;
    }       

    public override string ToString()
    {
        string _cgen_result = "{";
        
        _cgen_result += "analogFadeSettings: ";
        _cgen_result += this.FadeSettings.ToString();                                             
        _cgen_result += "}\n";                          
        return _cgen_result;
    }
}

/// Message carrying a single entry number.
public class EntryNumberMessage : SerializableBase
{
    private byte _entryNumber;
    public byte EntryNumber
    {
        get
        {
            return _entryNumber;
        }
        set
        {
            _entryNumber = value;
        }
    }

    /// EntryNumberMessage default constructor.
    public EntryNumberMessage()
    {
    }

    /// EntryNumberMessage constructs from supplied parameters
    public EntryNumberMessage(byte entryNumber)
    {
        _entryNumber = entryNumber;
    }
    
    /// toData returns the data buffer that represents the current state of this instance.
    public byte[] ToBytes()
    {
        byte [] buffer = new byte[serialLength()];
        this.serialize(buffer, 0);  
        return buffer;
    }
    
   ///Serialize the class into the given buffer at the given offset.
    public int serialize(byte [] _cgen_dest, int _cgen_offset)
    {
        // One byte on the wire, matching the 1 counted by serialLength.
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset,this.EntryNumber);
        return _cgen_offset;
    }
    
   /// allocator and deserializer
   public static EntryNumberMessage FromBytes(byte[] _cgen_src)
    {
        return FromBytesAt(_cgen_src,0);
    }
    /// deserializer
    public static EntryNumberMessage FromBytesAt(byte []_cgen_src, int  _cgen_offset)
    {
        EntryNumberMessage result = new EntryNumberMessage();
        result.deserialize(_cgen_src, _cgen_offset);
        return result;
    }
    
    /// deserialize a byte array into this object.
    public int deserialize(byte []_cgen_src, int _cgen_offset)
    {
        // Writes straight into the backing field, so the property setter is bypassed on read.
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out _entryNumber);
        return _cgen_offset;
    }

    /// The size, in bytes, of this object when serialized.
    public int serialLength()
    {
        var _cgen_result = 0;
        
        _cgen_result += 1;// entryNumber
        return _cgen_result;
    }       

    public override string ToString()
    {
        string _cgen_result = "{";
        
        _cgen_result += "entryNumber: ";
        // Shown as two hex digits, for example 10 becomes 0x0a.
        _cgen_result += "0x" + this.EntryNumber.ToString("x2");                                             
        _cgen_result += "}\n";                          
        return _cgen_result;
    }
}

/// A gang number and a digit number.
public class GangDigitPair : SerializableBase
{
    private byte _gangNum;
    private byte _digitNum;
    public byte GangNum
    {
        get
        {
            return _gangNum;
        }
        set
        {
            _gangNum = value;
        }
    }

    public byte DigitNum
    {
        get
        {
            return _digitNum;
        }
        set
        {
            _digitNum = value;
        }
    }

    /// GangDigitPair default constructor.
    public GangDigitPair()
    {
    }

    /// GangDigitPair constructs from supplied parameters
    public GangDigitPair(byte gangNum, byte digitNum)
    {
        _gangNum = gangNum;
        _digitNum = digitNum;
    }
    
    /// toData returns the data buffer that represents the current state of this instance.
    public byte[] ToBytes()
    {
        byte [] buffer = new byte[serialLength()];
        this.serialize(buffer, 0);  
        return buffer;
    }
    
   ///Serialize the class into the given buffer at the given offset.
    public int serialize(byte [] _cgen_dest, int _cgen_offset)
    {
        // Gang number comes first and digit number second; deserialize reads them in the same
        // order, for 2 bytes in all.
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset,this.GangNum);
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset,this.DigitNum);
        return _cgen_offset;
    }
    
   /// allocator and deserializer
   public static GangDigitPair FromBytes(byte[] _cgen_src)
    {
        return FromBytesAt(_cgen_src,0);
    }
    /// deserializer
    public static GangDigitPair FromBytesAt(byte []_cgen_src, int  _cgen_offset)
    {
        GangDigitPair result = new GangDigitPair();
        result.deserialize(_cgen_src, _cgen_offset);
        return result;
    }
    
    /// deserialize a byte array into this object.
    public int deserialize(byte []_cgen_src, int _cgen_offset)
    {
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out _gangNum);
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out _digitNum);
        return _cgen_offset;
    }

    /// The size, in bytes, of this object when serialized.
    public int serialLength()
    {
        var _cgen_result = 0;
        
        _cgen_result += 1;// gangNum
        _cgen_result += 1;// digitNum
        return _cgen_result;
    }       

    public override string ToString()
    {
        string _cgen_result = "{";
        
        _cgen_result += "gangNum: ";
        _cgen_result += "0x" + this.GangNum.ToString("x2");                                             
        _cgen_result += ", ";
        _cgen_result += "digitNum: ";
        _cgen_result += "0x" + this.DigitNum.ToString("x2");                                             
        _cgen_result += "}\n";                          
        return _cgen_result;
    }
}

/// A reset time together with a reset type.
public class ResetTiming : SerializableBase
{
    private uint _resetTime;
    private EnumCodec.TAIOResetValue _resetType;
    public uint ResetTime
    {
        get
        {
            return _resetTime;
        }
        set
        {
            _resetTime = value;
        }
    }

    public EnumCodec.TAIOResetValue ResetType
    {
        get
        {
            return _resetType;
        }
        set
        {
            _resetType = value;
        }
    }

    /// ResetTiming default constructor.
    public ResetTiming()
    {
    }

    /// ResetTiming constructs from supplied parameters
    public ResetTiming(uint resetTime, EnumCodec.TAIOResetValue resetType)
    {
        _resetTime = resetTime;
        _resetType = resetType;
    }
    
    /// toData returns the data buffer that represents the current state of this instance.
    public byte[] ToBytes()
    {
        byte [] buffer = new byte[serialLength()];
        this.serialize(buffer, 0);  
        return buffer;
    }
    
   ///Serialize the class into the given buffer at the given offset.
    public int serialize(byte [] _cgen_dest, int _cgen_offset)
    {
        // The 4-byte time comes before the reset type; swapping the two would shift every field
        // after it.
        _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset,this.ResetTime);
        _cgen_offset = EnumCodec.WriteAioResetValue(_cgen_dest, _cgen_offset,this.ResetType);
        return _cgen_offset;
    }
    
   /// allocator and deserializer
   public static ResetTiming FromBytes(byte[] _cgen_src)
    {
        return FromBytesAt(_cgen_src,0);
    }
    /// deserializer
    public static ResetTiming FromBytesAt(byte []_cgen_src, int  _cgen_offset)
    {
        ResetTiming result = new ResetTiming();
        result.deserialize(_cgen_src, _cgen_offset);
        return result;
    }
    
    /// deserialize a byte array into this object.
    public int deserialize(byte []_cgen_src, int _cgen_offset)
    {
        // Reads in the same order serialize writes: time first, then reset type.
        _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out _resetTime);
        _cgen_offset = EnumCodec.ReadAioResetValue(_cgen_src, _cgen_offset, out _resetType);
        return _cgen_offset;
    }

    /// The size, in bytes, of this object when serialized.
    public int serialLength()
    {
        var _cgen_result = 0;
        
        _cgen_result += 4;// resetTime
        // The reset type's size comes from EnumCodec for the current value and must agree with
        // what WriteAioResetValue writes.
        _cgen_result += EnumCodec.GetAioResetValueSize(this.ResetType);
        return _cgen_result;
    }       

    public override string ToString()
    {
        string _cgen_result = "{";
        
        _cgen_result += "resetTime: ";
        // Shown as eight hex digits, for example 1000 becomes 0x000003e8.
        _cgen_result += "0x" + this.ResetTime.ToString("x8");                                               
        _cgen_result += ", ";
        _cgen_result += "resetType: ";
        _cgen_result += this.ResetType.ToString();                                              
        _cgen_result += "}\n";                          
        return _cgen_result;
    }
}

/// Message carrying a stable time value.
public class StableTimeMessage : SerializableBase
{
    private uint _stableTime;
    public uint StableTime
    {
        get
        {
            return _stableTime;
        }
        set
        {
            _stableTime = value;
        }
    }

    /// StableTimeMessage default constructor.
    public StableTimeMessage()
    {
    }

    /// StableTimeMessage constructs from supplied parameters
    public StableTimeMessage(uint stableTime)
    {
        _stableTime = stableTime;
    }
    
    /// toData returns the data buffer that represents the current state of this instance.
    public byte[] ToBytes()
    {
        byte [] buffer = new byte[serialLength()];
        this.serialize(buffer, 0);  
        return buffer;
    }
    
   ///Serialize the class into the given buffer at the given offset.
    public int serialize(byte [] _cgen_dest, int _cgen_offset)
    {
        // Four bytes on the wire, matching the 4 counted by serialLength.
        _cgen_offset = PrimitiveCodec.WriteUInt32(_cgen_dest, _cgen_offset,this.StableTime);
        return _cgen_offset;
    }
    
   /// allocator and deserializer
   public static StableTimeMessage FromBytes(byte[] _cgen_src)
    {
        return FromBytesAt(_cgen_src,0);
    }
    /// deserializer
    public static StableTimeMessage FromBytesAt(byte []_cgen_src, int  _cgen_offset)
    {
        StableTimeMessage result = new StableTimeMessage();
        result.deserialize(_cgen_src, _cgen_offset);
        return result;
    }
    
    /// deserialize a byte array into this object.
    public int deserialize(byte []_cgen_src, int _cgen_offset)
    {
        _cgen_offset = PrimitiveCodec.ReadUInt32(_cgen_src, _cgen_offset, out _stableTime);
        return _cgen_offset;
    }

    /// The size, in bytes, of this object when serialized.
    public int serialLength()
    {
        var _cgen_result = 0;
        
        _cgen_result += 4;// stableTime
        return _cgen_result;
    }       

    public override string ToString()
    {
        string _cgen_result = "{";
        
        _cgen_result += "stableTime: ";
        // Shown as eight hex digits, for example 1000 becomes 0x000003e8.
        _cgen_result += "0x" + this.StableTime.ToString("x8");                                              
        _cgen_result += "}\n";                          
        return _cgen_result;
    }
}

/// Message without serialized content.
public class EmptyBlock : SerializableBase
{
    /// <summary>
    /// This value is never written or read, so it does not survive a round trip through bytes.
    /// </summary>
    private int _reserved;
    public int Reserved
    {
        get
        {
            return _reserved;
        }
        set
        {
            _reserved = value;
        }
    }

    /// EmptyBlock default constructor.
    public EmptyBlock()
    {
    }
    
    /// toData returns the data buffer that represents the current state of this instance.
    public byte[] ToBytes()
    {
        byte [] buffer = new byte[serialLength()];
        this.serialize(buffer, 0);  
        return buffer;
    }
    
   ///Serialize the class into the given buffer at the given offset.
    public int serialize(byte [] _cgen_dest, int _cgen_offset)
    {
        // Nothing is written, so the offset comes back unchanged and the encoded size is 0.
        return _cgen_offset;
    }
    
   /// allocator and deserializer
   public static EmptyBlock FromBytes(byte[] _cgen_src)
    {
        return FromBytesAt(_cgen_src,0);
    }
    /// deserializer
    public static EmptyBlock FromBytesAt(byte []_cgen_src, int  _cgen_offset)
    {
        EmptyBlock result = new EmptyBlock();
        result.deserialize(_cgen_src, _cgen_offset);
        return result;
    }
    
    /// deserialize a byte array into this object.
    public int deserialize(byte []_cgen_src, int _cgen_offset)
    {
        // Nothing is read, so the offset comes back unchanged and Reserved keeps its current
        // value.
        return _cgen_offset;
    }

    /// The size, in bytes, of this object when serialized.
    public int serialLength()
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
