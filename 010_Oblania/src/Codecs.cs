/*
 * Encodes two sets of 32-bit mode codes as four big-endian bytes and maps them back to display
 * names. Each enum has a read, a write, a size and a name method. The readers build the value from
 * the four bytes, most significant first, and cast it without checking that it is a defined
 * member. The writers split it back the same way, and the size is always 4. Several members share
 * a value, and a shared value can be named only once, so the name methods have one case per
 * distinct value and send anything else to a common fallback lookup.
 */
using System.Text;

public class Codecs
{
    /// <summary>
    /// Pairs such as Tier2 and Tier5, Tier6 and Tier7, or Tier8 and Tier9 hold the same number, so
    /// once a value is read back the two members of a pair cannot be told apart.
    /// </summary>
    public enum FirstMode
    {
        Tier1 = 0x00002400,
        Tier2 = 0x00002800,
        Tier3 = 0x00000400,
        Tier4 = 0x00000410,
        Tier5 = 0x00002800,
        Tier6 = 0x000028C0,
        Tier7 = 0x000028C0,
        Tier8 = 0x0001B000,
        Tier9 = 0x0001B000,
        Tier10 = 0x0001F000,
        Tier11 = 0x0001F000,
        Tier12 = 0x0001F800,
        Tier13 = 0x0001F800,
        Tier14 = 0x0001FC00,
        Tier15 = 0x0001FC00,
        Tier16 = 0x00020000,
        Tier17 = 0x1FFFF000,
        Tier18 = 0x20003000
    }

    public static int ReadFirstMode ( byte [ ] buffer , int offset , out Codecs . FirstMode value )
    {
        uint val = 0 ;
        // Shifting left by 8 before each OR puts the first byte highest: the bytes 00 01 B0 00
        // give 0x0001B000, which casts to Tier8 (equally Tier9).
        val = ( val << 8 ) | buffer [ offset + 0 ] ;
        val = ( val << 8 ) | buffer [ offset + 1 ] ;
        val = ( val << 8 ) | buffer [ offset + 2 ] ;
        val = ( val << 8 ) | buffer [ offset + 3 ] ;
        value = ( Codecs . FirstMode ) val ;
        return offset + 4 ;
    }

    public static int WriteFirstMode ( byte [ ] buffer , int offset , Codecs . FirstMode value )
    {
        uint val = ( uint ) value ;
        // For example, Tier17, 0x1FFFF000, is written as 1F FF F0 00.
        buffer [ offset + 0 ] = ( byte ) ( ( val >> 24 ) & 0xFF ) ;
        buffer [ offset + 1 ] = ( byte ) ( ( val >> 16 ) & 0xFF ) ;
        buffer [ offset + 2 ] = ( byte ) ( ( val >> 8 ) & 0xFF ) ;
        buffer [ offset + 3 ] = ( byte ) ( ( val >> 0 ) & 0xFF ) ;
        return offset + 4 ;
    }

    public static int FirstModeSize ( Codecs . FirstMode value )
    {
        return 4 ;
    }

    public static string FirstModeName ( Codecs . FirstMode value )
    {
        Codecs . FirstMode val = value ;
        switch ( val )
        {
            // C# rejects two case labels with the same constant, so Tier5, Tier7, Tier9, Tier11,
            // Tier13 and Tier15 get the name of their equal partner here.
            case Codecs . FirstMode . Tier1 :
                return StringLookup . GetString ( 98095 ) ;
            case Codecs . FirstMode . Tier2 :
                return StringLookup . GetString ( 98061 ) ;
            case Codecs . FirstMode . Tier3 :
                return StringLookup . GetString ( 98285 ) ;
            case Codecs . FirstMode . Tier4 :
                return StringLookup . GetString ( 98255 ) ;
            case Codecs . FirstMode . Tier6 :
                return StringLookup . GetString ( 98211 ) ;
            case Codecs . FirstMode . Tier8 :
                return StringLookup . GetString ( 98178 ) ;
            case Codecs . FirstMode . Tier10 :
                return StringLookup . GetString ( 96378 ) ;
            case Codecs . FirstMode . Tier12 :
                return StringLookup . GetString ( 96339 ) ;
            case Codecs . FirstMode . Tier14 :
                return StringLookup . GetString ( 96333 ) ;
            case Codecs . FirstMode . Tier16 :
                return StringLookup . GetString ( 96298 ) ;
            case Codecs . FirstMode . Tier17 :
                return StringLookup . GetString ( 96267 ) ;
            case Codecs . FirstMode . Tier18 :
                return StringLookup . GetString ( 96482 ) ;
            // Any code read from bytes that matches no member, such as 0, lands here.
            default :
                return StringLookup . GetString ( 23269 ) ;
        }
    }

    /// <summary>
    /// Step2 and Step3, Step4 and Step5, and each later pair up to Step14 and Step15 share a value.
    /// Step1, Step16, Step17 and Step18 are unique.
    /// </summary>
    public enum SecondMode
    {
        Step1 = 0x00002800,
        Step2 = 0x00003000,
        Step3 = 0x00003000,
        Step4 = 0x000030C0,
        Step5 = 0x000030C0,
        Step6 = 0x000030DC,
        Step7 = 0x000030DC,
        Step8 = 0x00023000,
        Step9 = 0x00023000,
        Step10 = 0x0003E000,
        Step11 = 0x0003E000,
        Step12 = 0x0003F000,
        Step13 = 0x0003F000,
        Step14 = 0x0003F800,
        Step15 = 0x0003F800,
        Step16 = 0x00040000,
        Step17 = 0x20000000,
        Step18 = 0x20007FFF
    }

    public static int ReadSecondMode ( byte [ ] buffer , int offset , out Codecs . SecondMode value )
    {
        uint val = 0 ;
        // This uses the same byte order as ReadFirstMode: the bytes 20 00 7F FF read as
        // 0x20007FFF, which is Step18.
        val = ( val << 8 ) | buffer [ offset + 0 ] ;
        val = ( val << 8 ) | buffer [ offset + 1 ] ;
        val = ( val << 8 ) | buffer [ offset + 2 ] ;
        val = ( val << 8 ) | buffer [ offset + 3 ] ;
        value = ( Codecs . SecondMode ) val ;
        return offset + 4 ;
    }

    public static int WriteSecondMode ( byte [ ] buffer , int offset , Codecs . SecondMode value )
    {
        uint val = ( uint ) value ;
        buffer [ offset + 0 ] = ( byte ) ( ( val >> 24 ) & 0xFF ) ;
        buffer [ offset + 1 ] = ( byte ) ( ( val >> 16 ) & 0xFF ) ;
        buffer [ offset + 2 ] = ( byte ) ( ( val >> 8 ) & 0xFF ) ;
        buffer [ offset + 3 ] = ( byte ) ( ( val >> 0 ) & 0xFF ) ;
        return offset + 4 ;
    }

    public static int SecondModeSize ( Codecs . SecondMode value )
    {
        return 4 ;
    }

    public static string SecondModeName ( Codecs . SecondMode value )
    {
        Codecs . SecondMode val = value ;
        switch ( val )
        {
            // Only the first member of each equal pair appears, so Step3, Step5 and the other
            // paired odd members up to Step15 print under the name of the member just before them.
            case Codecs . SecondMode . Step1 :
                return StringLookup . GetString ( 96479 ) ;
            case Codecs . SecondMode . Step2 :
                return StringLookup . GetString ( 96442 ) ;
            case Codecs . SecondMode . Step4 :
                return StringLookup . GetString ( 96411 ) ;
            case Codecs . SecondMode . Step6 :
                return StringLookup . GetString ( 96635 ) ;
            case Codecs . SecondMode . Step8 :
                return StringLookup . GetString ( 96604 ) ;
            case Codecs . SecondMode . Step10 :
                return StringLookup . GetString ( 96565 ) ;
            case Codecs . SecondMode . Step12 :
                return StringLookup . GetString ( 96555 ) ;
            case Codecs . SecondMode . Step14 :
                return StringLookup . GetString ( 96514 ) ;
            case Codecs . SecondMode . Step16 :
                return StringLookup . GetString ( 96736 ) ;
            case Codecs . SecondMode . Step17 :
                return StringLookup . GetString ( 96718 ) ;
            case Codecs . SecondMode . Step18 :
                return StringLookup . GetString ( 96678 ) ;
            default :
                return StringLookup . GetString ( 23269 ) ;
        }
    }

}
