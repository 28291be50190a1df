/*
 * Holds one EnumCodec.OblaniaPeripheralState and converts it to and from bytes using EnumCodec's
 * matching write, read and size helpers. ToBytes allocates a buffer sized by serialLength and
 * serializes into it. FromBytes creates a default instance and deserializes from a given offset.
 * Its code is the same as PeripheralStatus, so both classes produce identical bytes for the same
 * state.
 */
using System;
using System.Text;

public class PeripheralReport : IRecordSerializer
{
    private EnumCodec.OblaniaPeripheralState state;
    
    public EnumCodec.OblaniaPeripheralState State{
        get{return state;}
        set{state = value;}
    }
    
    public PeripheralReport()
    {
    }
    
    public PeripheralReport(EnumCodec.OblaniaPeripheralState state)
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
    /// Returns the offset after the encoded state, letting a caller place further fields after it.
    /// </summary>
    public int serialize(
        byte[] _cgen_dest,
        int _cgen_offset
    )
    {
        _cgen_offset = EnumCodec.WriteOblaniaPeripheralState(_cgen_dest, _cgen_offset, State);
        return _cgen_offset;
    }

    public static PeripheralReport FromBytes(byte[] data)
    {
        return FromBytes( data, 0 );
    }
    /// <summary>
    /// Starts decoding at the offset, so the new instance's state is whatever deserialize reads
    /// there.
    /// </summary>
    public static PeripheralReport FromBytes(byte[] data, int offset)
    {
        PeripheralReport result = new PeripheralReport();
        result.deserialize(data,offset);
        return result;
    }
    /// <summary>
    /// The decoded state is written straight into the backing field through an out parameter.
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
        // Must agree with WriteOblaniaPeripheralState, since ToBytes allocates exactly this many
        // bytes.
        __len_accum += EnumCodec.GetOblaniaPeripheralStateSize(State);
        return __len_accum;
    }
    
    /// <summary>
    /// Prints the state by its enum name between looked-up text.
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
