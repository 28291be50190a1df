/*
 * Holds a short byte list with its own count and converts it to and from a compact byte form: one
 * count byte followed by the first min(Count, 10) items. ToBytes sizes a new array with
 * SerializedSize and fills it with WriteTo. FromBytes and ReadFrom build a default instance, whose
 * item array has ten slots, and fill it through ReadFromAt. Each step passes on the offset it
 * reached, so records can be packed one after another in a shared buffer.
 */
using System;
using System.Linq;
using System.Text;

public class ByteRecord
{
    /// <summary>
    /// SerializedSize caps with this value while the read and write loops use the literal 10, so
    /// the two must stay equal for the size to match the bytes written.
    /// </summary>
    public const uint MaxCount = 10u ;
    private byte count ;
    private byte[] items ;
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

    public byte[] Items
    {
        get
        {
            return items ;
        }
        set
        {
            items = value ;
        }
    }

    public ByteRecord ( )
    {
        items = new byte [ 10 ] ;
    }

    /// <summary>
    /// Stores the caller's array itself, not a copy, so later changes to that array show through
    /// Items.
    /// </summary>
    public ByteRecord ( byte itemCount , byte[] itemValues )
    {
        count = itemCount ;
        items = itemValues ;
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
        // A Count above 10 is still written as is in the count byte, but only ten items follow it.
        for ( int i = 0 ; i < Count && i < 10 ; i ++ )
        {
            offset = BigEndianCodec . WriteByte ( buffer , offset , Items [ i ] ) ;
        }

        return offset ;
    }

    public static ByteRecord FromBytes ( byte[] buffer )
    {
        return ReadFrom ( buffer , 0 ) ;
    }

    public static ByteRecord ReadFrom ( byte[] buffer , int offset )
    {
        ByteRecord result = new ByteRecord();
        result . ReadFromAt(buffer, offset);
        return result;
    }

    public int ReadFromAt ( byte[] buffer , int offset )
    {
        // The count byte is kept as read even above 10, and slots at or past Count are left
        // untouched.
        offset = BigEndianCodec . ReadByte ( buffer , offset , out count ) ;
        for ( int i = 0 ; i < Count && i < 10 ; i ++ )
        {
            offset = BigEndianCodec . ReadByte ( buffer , offset , out items [ i ] ) ;
        }

        return offset ;
    }

    /// <summary>
    /// One byte for the count plus the capped item count: Count 3 gives 4 bytes, and Count 200
    /// gives 11.
    /// </summary>
    public int SerializedSize ( )
    {
        int result = 0;
        result++;
        result += ( int ) Math . Min ( Count , MaxCount ) ;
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
        // This loop runs up to Count over Items, capped at 10 and at the length of Items.
        for ( index = 0 ; index < Count && index < 10 && index < Items . Length ; index ++ )
        {
            result += separator ;
            result = result + StringLookup . GetString ( 23326 ) + Items [ index ] . ToString ( StringLookup . GetString ( 23495 ) ) ;
            separator = StringLookup . GetString ( 23589 ) ;
        }

        result += StringLookup . GetString ( 23479 ) ;
        result += StringLookup . GetString ( 24020 ) ;
        return result ;
    }

}
