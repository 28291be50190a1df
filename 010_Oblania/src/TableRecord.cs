/*
 * Serializes a record made of a 32-bit Id, a fixed 10-byte code, a 16-bit entry count and up to 16
 * variable-length ByteRecord entries, all big-endian, through the entry methods of
 * IEntrySerializer. WriteEntry and ReadEntry walk these fields in the same order and hand the
 * running offset to each ByteRecord, so every entry starts where the previous one ended.
 * EntryLength mirrors that walk, so ToBytes can size its buffer exactly. A default instance
 * pre-builds all 16 entries so that ReadEntry can fill them in place.
 */
using System.Text;

public class TableRecord : IEntrySerializer
{
    /// <summary>
    /// ItemCount matches the 10 code bytes and SubItemCount the 16 entry slots; the loops use the
    /// literals, so these must stay in step.
    /// </summary>
    public const uint ItemCount = 10u ;
    public const uint SubItemCount = 16u ;
    private uint id ;
    private byte[] code ;
    private ushort entryCount ;
    private ByteRecord[] entries ;
    public uint Id
    {
        get
        {
            return id ;
        }
        set
        {
            id = value ;
        }
    }

    public byte[] Code
    {
        get
        {
            return code ;
        }
        set
        {
            code = value ;
        }
    }

    public ushort EntryCount
    {
        get
        {
            return entryCount ;
        }
        set
        {
            entryCount = value ;
        }
    }

    public ByteRecord[] Entries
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

    public TableRecord ( )
    {
        code = new byte [ 10 ] ;
        // Each slot gets its own ByteRecord with a 10-item array, which ReadFromAt needs as a
        // target.
        entries = new ByteRecord[16];
        for ( int i = 0 ; i < Entries . Length ; i ++ )
        {
            Entries [ i ] = new ByteRecord ( ) ;
        }
    }

    /// <summary>
    /// Stores the given arrays without copying them. Writing needs at least 10 code bytes and
    /// min(EntryCount, 16) non-null entries.
    /// </summary>
    public TableRecord ( uint idValue , byte[] codeValue , ushort entryCountValue , ByteRecord[] entryValues )
    {
        id = idValue ;
        code = codeValue ;
        entryCount = entryCountValue ;
        entries = entryValues ;
    }

    public byte[] ToBytes ( )
    {
        byte[] result = new byte[EntryLength()];
        WriteEntry(result, 0);
        return result;
    }

    public int WriteEntry ( byte[] buffer , int offset )
    {
        offset = BigEndianCodec . WriteUInt32 ( buffer , offset , Id ) ;
        for ( int i = 0 ; i < 10 ; i ++ )
        {
            offset = BigEndianCodec . WriteByte ( buffer , offset , Code [ i ] ) ;
        }

        offset = BigEndianCodec . WriteUInt16 ( buffer , offset , EntryCount ) ;
        // An EntryCount above 16 is still written in the count field, but only 16 entries follow
        // it.
        for ( int j = 0 ; j < EntryCount && j < 16 ; j ++ )
        {
            offset = Entries [ j ] . WriteTo ( buffer , offset ) ;
        }

        return offset ;
    }

    public static TableRecord FromBytes ( byte[] buffer )
    {
        return ReadFrom ( buffer , 0 ) ;
    }

    public static TableRecord ReadFrom ( byte[] buffer , int offset )
    {
        TableRecord result = new TableRecord();
        result . ReadEntry(buffer, offset);
        return result;
    }

    public int ReadEntry ( byte[] buffer , int offset )
    {
        offset = BigEndianCodec . ReadUInt32 ( buffer , offset , out id ) ;
        for ( int i = 0 ; i < 10 ; i ++ )
        {
            offset = BigEndianCodec . ReadByte ( buffer , offset , out code [ i ] ) ;
        }

        offset = BigEndianCodec . ReadUInt16 ( buffer , offset , out entryCount ) ;
        for ( int j = 0 ; j < EntryCount && j < 16 ; j ++ )
        {
            // Each entry reads its own count byte, so where the next entry begins depends on the
            // previous entry's contents.
            offset = Entries [ j ] . ReadFromAt ( buffer , offset ) ;
        }

        return offset ;
    }

    public int EntryLength ( )
    {
        int result = 0;
        result += 4;
        result += 10;
        // The 4 Id bytes, 10 code bytes and 2 count bytes make a fixed 16-byte prefix. With
        // EntryCount 2 and entries holding 3 and 0 items, the total is 16 + 4 + 1 = 21.
        result += 2;
        for ( int i = 0 ; i < EntryCount && i < 16 ; i ++ )
        {
            result += Entries [ i ] . SerializedSize ( ) ;
        }

        return result ;
    }

    public override string ToString ( )
    {
        string result = StringLookup . GetString ( 23614 ) ;
        result += StringLookup . GetString ( 96866 ) ;
        result = result + StringLookup . GetString ( 23326 ) + Id . ToString ( StringLookup . GetString ( 23549 ) ) ;
        result += StringLookup . GetString ( 23589 ) ;
        result += StringLookup . GetString ( 83132 ) ;
        string separator = StringLookup . GetString ( 23497 ) ;
        int index ;
        for ( index = 0 ; index < 10 ; index ++ )
        {
            result += separator ;
            result = result + StringLookup . GetString ( 23326 ) + Code [ index ] . ToString ( StringLookup . GetString ( 23495 ) ) ;
            separator = StringLookup . GetString ( 23589 ) ;
        }

        result += StringLookup . GetString ( 23479 ) ;
        result += StringLookup . GetString ( 23589 ) ;
        result += StringLookup . GetString ( 96852 ) ;
        result = result + StringLookup . GetString ( 23326 ) + EntryCount . ToString ( StringLookup . GetString ( 23325 ) ) ;
        result += StringLookup . GetString ( 23589 ) ;
        result += StringLookup . GetString ( 96857 ) ;
        string entrySeparator = StringLookup . GetString ( 23497 ) ;
        int entryIndex;
        // This loop runs up to EntryCount over Entries, capped at 16 like serialize.
        for ( entryIndex = 0 ; entryIndex < EntryCount && entryIndex < 16 ; entryIndex ++ )
        {
            result += entrySeparator ;
            // Each entry adds its own full ToString text, nested inside this record's text.
            result += Entries [ entryIndex ] . ToString ( ) ;
            entrySeparator = StringLookup . GetString ( 23589 ) ;
        }

        result += StringLookup . GetString ( 23479 ) ;
        result += StringLookup . GetString ( 24020 ) ;
        return result ;
    }

}
