/*
 * Holds a fixed-size table of one header word and 32 entry words, and converts it to and from a
 * 132-byte big-endian form. ToBytes allocates SerializedSize bytes and fills them through WriteTo.
 * FromBytes and ReadFrom build a default instance, whose entry array already has 32 slots, and
 * fill it in place through ReadFromAt. No length field is involved, so every instance writes the
 * same number of bytes.
 */
using System.Text;

public class Calibration
{
    public const uint TableLength = 32u ;
    private uint header ;
    public uint Header
    {
        get
        {
            return header ;
        }
        set
        {
            header = value ;
        }
    }

    public uint [ ] Entries
    {
        get
        {
            return entries ;
        }
        set
        {
            entries = value ;
        }
    }

    /// <summary>
    /// The initializer runs before either constructor body, so ReadFromAt on a default instance
    /// always has 32 slots to fill.
    /// </summary>
    private uint [ ] entries = new uint [ 32 ] ;
    public Calibration ( )
    {
    }

    /// <summary>
    /// Replaces the 32-slot array with the caller's array without copying it. WriteTo and ToString
    /// index 32 entries, so the array needs at least that many.
    /// </summary>
    public Calibration ( uint headerValue , uint [ ] entryValues ) : this ( )
    {
        header = headerValue ;
        entries = entryValues ;
    }

    public byte [ ] ToBytes ( )
    {
        byte [ ] result = new byte [ SerializedSize ( ) ] ;
        WriteTo ( result , 0 ) ;
        return result ;
    }

    public int WriteTo ( byte [ ] buffer , int offset )
    {
        offset = BigEndianCodec . WriteUInt32 ( buffer , offset , Header ) ;
        for ( int i = 0 ; i < 32 ; i ++ )
        {
            offset = BigEndianCodec . WriteUInt32 ( buffer , offset , Entries [ i ] ) ;
        }

        return offset ;
    }

    public static Calibration FromBytes ( byte [ ] buffer )
    {
        return ReadFrom ( buffer , 0 ) ;
    }

    public static Calibration ReadFrom ( byte [ ] buffer , int offset )
    {
        Calibration result = new Calibration ( ) ;
        result . ReadFromAt ( buffer , offset ) ;
        return result ;
    }

    public int ReadFromAt ( byte [ ] buffer , int offset )
    {
        offset = BigEndianCodec . ReadUInt32 ( buffer , offset , out header ) ;
        for ( int i = 0 ; i < 32 ; i ++ )
        {
            offset = BigEndianCodec . ReadUInt32 ( buffer , offset , out entries [ i ] ) ;
        }

        return offset ;
    }

    public int SerializedSize ( )
    {
        int result = 0 ;
        result += 4 ;
        // 32 entries of 4 bytes each.
        result += 128 ;
        return result ;
    }

    public override string ToString ( )
    {
        string result = StringLookup . GetString ( 23614 ) ;
        result += StringLookup . GetString ( 96881 ) ;
        // The header and every entry are printed with the same lookup-supplied format.
        result = result + StringLookup . GetString ( 23326 ) + Header . ToString ( StringLookup . GetString ( 23549 ) ) ;
        result += StringLookup . GetString ( 23589 ) ;
        result += StringLookup . GetString ( 96891 ) ;
        string separator = StringLookup . GetString ( 23497 ) ;
        int index ;
        for ( index = 0 ; index < 32 ; index ++ )
        {
            result += separator ;
            result = result + StringLookup . GetString ( 23326 ) + Entries [ index ] . ToString ( StringLookup . GetString ( 23549 ) ) ;
            separator = StringLookup . GetString ( 23589 ) ;
        }

        result += StringLookup . GetString ( 23479 ) ;
        result += StringLookup . GetString ( 24020 ) ;
        return result ;
    }

}
