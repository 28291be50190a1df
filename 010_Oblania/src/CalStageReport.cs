/*
 * Wraps one EnumCodec.CalStage value and converts it to and from bytes through EnumCodec's
 * CalStage write, read and size helpers. ToBytes allocates serialLength bytes and serializes into
 * them. FromBytes creates a default instance and deserializes into it. Its code matches
 * CalStageStatus line for line, so both produce the same bytes for the same stage.
 */
using System;
using System.Text;

public class CalStageReport : IRecordSerializer
{
    private EnumCodec.CalStage stage;
    
    public EnumCodec.CalStage Stage{
        get{return stage;}
        set{stage = value;}
    }
    
    public CalStageReport()
    {
    }
    
    public CalStageReport(EnumCodec.CalStage stage)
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
    /// Returns the offset after the encoded stage so callers can place the next field there.
    /// </summary>
    public int serialize(
        byte[] _cgen_dest,
        int _cgen_offset
    )
    {
        _cgen_offset = EnumCodec.WriteCalStage(_cgen_dest, _cgen_offset, Stage);
        return _cgen_offset;
    }

    public static CalStageReport FromBytes(byte[] data)
    {
        return FromBytes( data, 0 );
    }
    public static CalStageReport FromBytes(byte[] data, int offset)
    {
        CalStageReport result = new CalStageReport();
        result.deserialize(data,offset);
        return result;
    }
    /// <summary>
    /// The decoded value goes straight into the stage field, and the returned offset marks where
    /// the next field starts.
    /// </summary>
    public int deserialize(
        byte[] _cgen_src,
        int _cgen_offset
    )
    {
        _cgen_offset = EnumCodec.ReadCalStage(_cgen_src, _cgen_offset, out stage);
        return _cgen_offset;
    }
    
    /// <summary>
    /// The size comes from EnumCodec for the current Stage rather than a constant, so ToBytes
    /// allocates whatever the encoder needs for that value.
    /// </summary>
    public int serialLength()
    {
        int __len_accum = 0;
        __len_accum += EnumCodec.GetCalStageSize(Stage);
        return __len_accum;
    }
    
    /// <summary>
    /// Prints the stage by its enum name between looked-up text.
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
