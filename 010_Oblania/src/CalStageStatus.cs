/*
 * Carries a single EnumCodec.CalStage and encodes or decodes it using EnumCodec's CalStage
 * helpers. serialize and deserialize work at an offset and return the next one, while ToBytes and
 * FromBytes handle a whole buffer from offset zero. The byte form is identical to
 * CalStageReport's, since both call the same helpers.
 */
using System;
using System.Text;

public class CalStageStatus : IRecordSerializer
{
    private EnumCodec.CalStage stage;
    
    public EnumCodec.CalStage Stage{
        get{return stage;}
        set{stage = value;}
    }
    
    public CalStageStatus()
    {
    }
    
    public CalStageStatus(EnumCodec.CalStage stage)
    {
        this.stage = stage;
    }
    

    public byte[] ToBytes()
    {
        byte[] buf = new byte[serialLength()];
        serialize( buf, 0 );
        return buf;
    }
    /// <summary>
    /// Writes the stage at the offset and returns the position just past it.
    /// </summary>
    public int serialize(
        byte[] _cgen_dest,
        int _cgen_offset
    )
    {
        _cgen_offset = EnumCodec.WriteCalStage(_cgen_dest, _cgen_offset, Stage);
        return _cgen_offset;
    }

    public static CalStageStatus FromBytes(byte[] data)
    {
        return FromBytes( data, 0 );
    }
    /// <summary>
    /// Decodes from the given offset into a fresh instance, so the result's Stage is whatever the
    /// bytes held.
    /// </summary>
    public static CalStageStatus FromBytes(byte[] data, int offset)
    {
        CalStageStatus result = new CalStageStatus();
        result.deserialize(data,offset);
        return result;
    }
    public int deserialize(
        byte[] _cgen_src,
        int _cgen_offset
    )
    {
        _cgen_offset = EnumCodec.ReadCalStage(_cgen_src, _cgen_offset, out stage);
        return _cgen_offset;
    }
    
    /// <summary>
    /// Asks EnumCodec for the size of the current Stage, which keeps the buffer from ToBytes
    /// matched to what WriteCalStage emits.
    /// </summary>
    public int serialLength()
    {
        int __len_accum = 0;
        __len_accum += EnumCodec.GetCalStageSize(Stage);
        return __len_accum;
    }
    
    /// <summary>
    /// The stage appears by its enum name, with no numeric format.
    /// </summary>
    public override String ToString()
    {
        string __str_accum = StringLookup.GetString(23614);
        __str_accum += StringLookup.GetString(18178);
        __str_accum += this.Stage.ToString();
        __str_accum += StringLookup.GetString(24020);
        return __str_accum;
    }
}
