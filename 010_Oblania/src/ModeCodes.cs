/*
 * Reads, writes and names a 32-bit signal kind code stored as four big-endian bytes, with a fixed
 * size of 4.
 */
using System.Text;

public class ModeCodes
{
    public enum SignalKind
    {
        Wide = 0x00000400,
        /// <summary>
        /// Narrow is 0x20 despite the extra leading zero digit; Wide is 0x400.
        /// </summary>
        Narrow = 0x000000020,
        /// <summary>
        /// Unknown is -1, so in the default unchecked context writing it emits FF FF FF FF, and
        /// reading those bytes casts 0xFFFFFFFF back to -1.
        /// </summary>
        Unknown = -1
    }

    public static int ReadSignalKind ( byte [ ] buffer , int offset , out ModeCodes . SignalKind value )
    {
        uint val = 0 ;
        val = ( val << 8 ) | buffer [ offset + 0 ] ;
        val = ( val << 8 ) | buffer [ offset + 1 ] ;
        val = ( val << 8 ) | buffer [ offset + 2 ] ;
        val = ( val << 8 ) | buffer [ offset + 3 ] ;
        value = ( ModeCodes . SignalKind ) val ;
        return offset + 4 ;
    }

    public static int WriteSignalKind ( byte [ ] buffer , int offset , ModeCodes . SignalKind value )
    {
        uint val = ( uint ) value ;
        buffer [ offset + 0 ] = ( byte ) ( ( val >> 24 ) & 0xFF ) ;
        buffer [ offset + 1 ] = ( byte ) ( ( val >> 16 ) & 0xFF ) ;
        buffer [ offset + 2 ] = ( byte ) ( ( val >> 8 ) & 0xFF ) ;
        buffer [ offset + 3 ] = ( byte ) ( ( val >> 0 ) & 0xFF ) ;
        return offset + 4 ;
    }

    public static int SignalKindSize ( ModeCodes . SignalKind value )
    {
        return 4 ;
    }

    public static string SignalKindName ( ModeCodes . SignalKind value )
    {
        ModeCodes . SignalKind val = value ;
        // Unknown, Narrow and Wide each get their own lookup; any other code that was read, such
        // as 0, reaches the fallback at the end.
        if ( val != ModeCodes . SignalKind . Unknown )
        {
            if ( val != ModeCodes . SignalKind . Narrow )
            {
                if ( val == ModeCodes . SignalKind . Wide )
                {
                    return StringLookup . GetString ( 96656 ) ;
                }
            }
            else
            {
                return StringLookup . GetString ( 96644 ) ;
            }
        }
        else
        {
            return StringLookup . GetString ( 96653 ) ;
        }

        return StringLookup . GetString ( 23269 ) ;
    }
}
