/*
 * Holds up to 16 data bytes with a separate count and converts them to and from bytes as one count
 * byte followed by the first min(Count, 16) data bytes. ToBytes sizes its buffer with
 * SerializedSize and fills it through WriteTo. FromBytes and ReadFrom start from a default
 * instance with a 16-byte array and fill it in place through ReadFromAt. ReadFromAt returns the
 * offset just past the block, so a caller can continue reading from there.
 */
using System;
using System.Linq;
using System.Text;

public class ShortBlock2
{
    /// <summary>
    /// Must match the literal 16 in the loops so that SerializedSize equals the number of bytes
    /// WriteTo produces.
    /// </summary>
    public const uint MaxLength = 16u ;
    private byte count ;
    private byte[] data ;
    public byte Count
    {
        get
        {
            return count ;
        }
        set
        {
            count = value ;
        }
    }

    public byte[] Data
    {
        get
        {
            return data ;
        }
        set
        {
            data = value ;
        }
    }

    public ShortBlock2 ( )
    {
        data = new byte [ 16 ] ;
    }

    /// <summary>
    /// Keeps the caller's array reference without copying it. WriteTo and ToString index it up to
    /// min(Count, 16), so it needs at least that many bytes.
    /// </summary>
    public ShortBlock2 ( byte countValue , byte[] dataValue )
    {
        count = countValue ;
        data = dataValue ;
    }

    public byte[] ToBytes ( )
    {
        byte[] result = new byte[SerializedSize()];
        WriteTo(result, 0);
        return result;
    }

    public int WriteTo ( byte[] buffer , int offset )
    {
        offset = BigEndianCodec . WriteByte ( buffer , offset , Count ) ;
        for ( int i = 0 ; i < Count && i < 16 ; i ++ )
        {
            offset = BigEndianCodec . WriteByte ( buffer , offset , Data [ i ] ) ;
        }

        return offset ;
    }

    public static ShortBlock2 FromBytes ( byte[] buffer )
    {
        return ReadFrom ( buffer , 0 ) ;
    }

    public static ShortBlock2 ReadFrom ( byte[] buffer , int offset )
    {
        ShortBlock2 result = new ShortBlock2();
        result . ReadFromAt(buffer, offset);
        return result;
    }

    public int ReadFromAt ( byte[] buffer , int offset )
    {
        // The count byte is kept as read even above 16. Only 16 data bytes are consumed, and slots
        // at or past Count are left untouched.
        offset = BigEndianCodec . ReadByte ( buffer , offset , out count ) ;
        for ( int i = 0 ; i < Count && i < 16 ; i ++ )
        {
            offset = BigEndianCodec . ReadByte ( buffer , offset , out data [ i ] ) ;
        }

        return offset ;
    }

    public int SerializedSize ( )
    {
        int result = 0;
        result++;
        // Count 5 gives 6 bytes; Count 20 gives 17.
        result += ( int ) Math . Min ( Count , MaxLength ) ;
        return result;
    }

    public override string ToString ( )
    {
        string result = StringLookup . GetString ( 23614 ) ;
        result += StringLookup . GetString ( 22143 ) ;
        result = result + StringLookup . GetString ( 23326 ) + Count . ToString ( StringLookup . GetString ( 23495 ) ) ;
        result += StringLookup . GetString ( 23589 ) ;
        result += StringLookup . GetString ( 31258 ) ;
        string separator = StringLookup . GetString ( 23497 ) ;
        int index;
        // This loop runs up to Count over Data, capped at 16.
        for ( index = 0 ; index < Count && index < 16 ; index ++ )
        {
            result += separator ;
            result = result + StringLookup . GetString ( 23326 ) + Data [ index ] . ToString ( StringLookup . GetString ( 23495 ) ) ;
            separator = StringLookup . GetString ( 23589 ) ;
        }

        result += StringLookup . GetString ( 23479 ) ;
        result += StringLookup . GetString ( 24020 ) ;
        return result ;
    }

}
