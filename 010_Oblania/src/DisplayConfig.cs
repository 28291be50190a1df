/*
 * Bundles a timing block with optional dimming and value lookups plus three codes, derives publish
 * flags from which lookups are present, and compares two configurations. One constructor takes the
 * lookups and timing parts from a LightingFrame. The other wraps an existing CodecBlock and leaves
 * both lookups null and all three codes at 0. The presence of each lookup then drives both
 * PublishFlags and which fields IsSameAs compares.
 */
using System;

public class DisplayConfig
{
    private CodecBlock timing;
    private DualLookup dimming;
    private TripleLookup valueLookup;
    private ushort primaryCode;
    private ushort secondaryCode;
    private ushort tertiaryCode;
    public CodecBlock Timing
    {
        get
        {
            return timing;
        }
    }

    public DualLookup Dimming
    {
        get
        {
            return dimming;
        }
    }

    public TripleLookup ValueLookup
    {
        get
        {
            return valueLookup;
        }
    }

    public ushort PrimaryCode
    {
        get
        {
            return primaryCode;
        }
    }

    public ushort SecondaryCode
    {
        get
        {
            return secondaryCode;
        }
    }

    public ushort TertiaryCode
    {
        get
        {
            return tertiaryCode;
        }
    }

    /// <summary>
    /// Always sets exactly one dimming flag and either one or three value flags. With both lookups
    /// null the result is FactoryDim plus Vls; with both present it is Dim, Dtw, Brightness and
    /// WhiteLevel.
    /// </summary>
    public EnumCodec . PublishOptions PublishFlags
    {
        get
        {
            var flags = EnumCodec . PublishOptions . kPublishOption_None ;
            if ( Dimming == null )
            {
                flags |= EnumCodec . PublishOptions . kPublishOption_FactoryDim ;
            }
            else
            {
                flags |= EnumCodec . PublishOptions . kPublishOption_Dim ;
            }

            if ( ValueLookup == null )
            {
                flags |= EnumCodec . PublishOptions . kPublishOption_Vls ;
            }
            else
            {
                flags |= EnumCodec . PublishOptions . kPublishOption_Dtw ;
                flags |= EnumCodec . PublishOptions . kPublishOption_Brightness ;
                flags |= EnumCodec . PublishOptions . kPublishOption_WhiteLevel ;
            }

            return flags ;
        }
    }

    public DisplayConfig ( ushort primary , ushort secondary , ushort tertiary , LightingFrame frame )
    {
        primaryCode = primary ;
        secondaryCode = secondary ;
        tertiaryCode = tertiary ;
        dimming = frame . Channels ;
        valueLookup = frame . Header ;
        // Only the frame's trailer and flags carry over into the timing block. Its range part
        // starts fresh, and its power status is fixed to power-on.
        timing = new CodecBlock ( new Range ( ) , frame . Trailer , frame . Flags , new PowerStatus ( EnumCodec . PowerState . kPowerStateType_PowerOn ) ) ;
    }

    public DisplayConfig ( CodecBlock block )
    {
        timing = block ;
        dimming = null ;
        valueLookup = null ;
    }

    /// <summary>
    /// The argument other must not be null, since its properties are read straight away. Dimming is
    /// compared together with PrimaryCode, and ValueLookup together with SecondaryCode, whenever
    /// either side has that lookup. The Timing header minimum and maximum are compared only when
    /// neither side has a value lookup. TertiaryCode is checked only when other has both lookups,
    /// and the payload Id and footer Count are always compared. For example, two configurations
    /// built from CodecBlocks with equal header minimum and maximum, Id and Count match even if the
    /// blocks differ elsewhere.
    /// </summary>
    public bool IsSameAs ( DisplayConfig other )
    {
        if ( other . Dimming != null || Dimming != null )
        {
            if ( ! DualLookupEquals ( other . Dimming , Dimming ) || other . PrimaryCode != PrimaryCode )
            {
                return false ;
            }
        }

        if ( other . ValueLookup != null || ValueLookup != null )
        {
            if ( ! TripleLookupEquals ( other . ValueLookup , ValueLookup ) || other . SecondaryCode != SecondaryCode )
            {
                return false ;
            }
        }
        else if ( other . Timing . Header . Minimum != Timing . Header . Minimum || other . Timing . Header . Maximum != Timing . Header . Maximum )
        {
            return false ;
        }

        if ( other . Dimming != null && other . ValueLookup != null && other . TertiaryCode != TertiaryCode )
        {
            return false ;
        }

        if ( other . Timing . Payload . Id != Timing . Payload . Id || other . Timing . Footer . Count != Timing . Footer . Count )
        {
            return false ;
        }

        return true ;
    }

    /// <summary>
    /// Two nulls count as equal and one null as unequal; otherwise both arrays must match in length
    /// and then element by element, in order.
    /// </summary>
    private static bool DualLookupEquals ( DualLookup first , DualLookup second )
    {
        if ( first == null && second == null )
        {
            return true ;
        }

        if ( first == null || second == null || first . FirstLookup . Length != second . FirstLookup . Length || first . SecondLookup . Length != second . SecondLookup . Length )
        {
            return false ;
        }

        for ( int i = 0 ; i < first . FirstLookup . Length ; i ++ )
        {
            if ( first . FirstLookup [ i ] != second . FirstLookup [ i ] )
            {
                return false ;
            }
        }

        for ( int j = 0 ; j < first . SecondLookup . Length ; j ++ )
        {
            if ( first . SecondLookup [ j ] != second . SecondLookup [ j ] )
            {
                return false ;
            }
        }

        return true ;
    }

    /// <summary>
    /// Applies the same rule as DualLookupEquals, extended to a third array; the first differing
    /// length or element returns false.
    /// </summary>
    private static bool TripleLookupEquals ( TripleLookup first , TripleLookup second )
    {
        if ( first == null && second == null )
        {
            return true ;
        }

        if ( first == null || second == null || first . FirstLookup . Length != second . FirstLookup . Length || first . SecondLookup . Length != second . SecondLookup . Length || first . ThirdLookup . Length != second . ThirdLookup . Length )
        {
            return false ;
        }

        for ( int i = 0 ; i < first . FirstLookup . Length ; i ++ )
        {
            if ( first . FirstLookup [ i ] != second . FirstLookup [ i ] )
            {
                return false ;
            }
        }

        for ( int j = 0 ; j < first . SecondLookup . Length ; j ++ )
        {
            if ( first . SecondLookup [ j ] != second . SecondLookup [ j ] )
            {
                return false ;
            }
        }

        for ( int k = 0 ; k < first . ThirdLookup . Length ; k ++ )
        {
            if ( first . ThirdLookup [ k ] != second . ThirdLookup [ k ] )
            {
                return false ;
            }
        }

        return true ;
    }

}
