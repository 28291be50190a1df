/*
 * Wraps one unsigned 32-bit value and serializes it, through the entry methods of
 * IEntrySerializer, as exactly four big-endian bytes. ToBytes allocates EntryLength bytes and
 * writes at offset 0. FromBytes and ReadFrom create an empty instance and fill it with ReadEntry,
 * which returns the offset just past the value.
 */
using System.Text;

public class SingleValueRecord : IEntrySerializer
{
    private uint value ;
    public uint Value
    {
        get
        {
            // The this qualifier is needed because, inside the property, the setter's implicit
            // parameter named value hides the field.
            return this . value ;
        }
        set
        {
            this . value = value ;
        }
    }

    public SingleValueRecord ( )
    {
    }

    public SingleValueRecord ( uint initialValue )
    {
        value = initialValue ;
    }

    public byte [ ] ToBytes ( )
    {
        byte [ ] result = new byte [ EntryLength ( ) ] ;
        WriteEntry ( result , 0 ) ;
        return result ;
    }

    public int WriteEntry ( byte [ ] buffer , int offset )
    {
        offset = BigEndianCodec . WriteUInt32 ( buffer , offset , Value ) ;
        return offset ;
    }

    public static SingleValueRecord FromBytes ( byte [ ] buffer )
    {
        return ReadFrom ( buffer , 0 ) ;
    }

    public static SingleValueRecord ReadFrom ( byte [ ] buffer , int offset )
    {
        SingleValueRecord result = new SingleValueRecord ( ) ;
        result . ReadEntry ( buffer , offset ) ;
        return result ;
    }

    public int ReadEntry ( byte [ ] buffer , int offset )
    {
        // No parameter here is named value, so out value targets the field directly.
        offset = BigEndianCodec . ReadUInt32 ( buffer , offset , out value ) ;
        return offset ;
    }

    public int EntryLength ( )
    {
        int result = 0 ;
        result += 4 ;
        return result ;
    }

    public override string ToString ( )
    {
        string result = StringLookup . GetString ( 23614 ) ;
        result += StringLookup . GetString ( 20845 ) ;
        // The value is printed with a lookup-supplied format.
        result = result + StringLookup . GetString ( 23326 ) + Value . ToString ( StringLookup . GetString ( 23549 ) ) ;
        result += StringLookup . GetString ( 24020 ) ;
        return result ;
    }

}
