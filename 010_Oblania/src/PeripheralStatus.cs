/*
 * Carries a single EnumCodec.OblaniaPeripheralState and encodes it with the same EnumCodec helpers
 * PeripheralReport uses, giving the same byte form. serialize and deserialize operate at an offset
 * and return the next one for chaining. ToBytes and FromBytes cover a whole buffer from offset
 * zero, with ToBytes relying on serialLength for its allocation.
 */
using System;
using System.Text;

public class PeripheralStatus : IRecordSerializer
{
    private EnumCodec.OblaniaPeripheralState state;
    
    public EnumCodec.OblaniaPeripheralState State{
        get{return state;}
        set{state = value;}
    }
    
    public PeripheralStatus()
    {
    }
    
    public PeripheralStatus(EnumCodec.OblaniaPeripheralState state)
    {
        this.state = state;
    }
    

    public byte[] ToBytes()
    {
        byte[] buf = new byte[serialLength()];
        serialize( buf, 0 );
        return buf;
    }
    /// <summary>
    /// Emits the state at the given offset and hands back the position just past it.
    /// </summary>
    public int serialize(
        byte[] _cgen_dest,
        int _cgen_offset
    )
    {
        _cgen_offset = EnumCodec.WriteOblaniaPeripheralState(_cgen_dest, _cgen_offset, State);
        return _cgen_offset;
    }

    public static PeripheralStatus FromBytes(byte[] data)
    {
        return FromBytes( data, 0 );
    }
    /// <summary>
    /// Builds a default instance and fills its state from the bytes at the offset.
    /// </summary>
    public static PeripheralStatus FromBytes(byte[] data, int offset)
    {
        PeripheralStatus result = new PeripheralStatus();
        result.deserialize(data,offset);
        return result;
    }
    /// <summary>
    /// Reads the state into the field in place and returns where the next field would begin.
    /// </summary>
    public int deserialize(
        byte[] _cgen_src,
        int _cgen_offset
    )
    {
        _cgen_offset = EnumCodec.ReadOblaniaPeripheralState(_cgen_src, _cgen_offset, out state);
        return _cgen_offset;
    }
    
    public int serialLength()
    {
        int __len_accum = 0;
        // Size is asked for the current State value, which keeps it matched to what
        // WriteOblaniaPeripheralState emits.
        __len_accum += EnumCodec.GetOblaniaPeripheralStateSize(State);
        return __len_accum;
    }
    
    /// <summary>
    /// The state appears as its enum name, with no format string.
    /// </summary>
    public override String ToString()
    {
        string __str_accum = StringLookup.GetString(23614);
        __str_accum += StringLookup.GetString(18205);
        __str_accum += this.State.ToString();
        __str_accum += StringLookup.GetString(24020);
        return __str_accum;
    }
}
