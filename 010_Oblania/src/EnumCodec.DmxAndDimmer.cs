/*
 * Converts the program's enum values to and from a compact byte form and to readable text. The
 * Read methods decode a value from a byte array at a given offset, and the Write methods encode
 * one there. Both return the offset just past the bytes they handled, so a caller can chain calls
 * across a packed message by feeding each result into the next call. The Get...Size methods report
 * the fixed byte width of a type, which matches what its Read and Write move. The ToString methods
 * map each named member to its identifier text. Every method is static and shares no state, so
 * call order matters only through the offsets the caller passes along.
 */
using System;

public partial class EnumCodec
{
    /// <summary>
    /// Maps each of the ten named test members to its exact identifier text. The switch compares
    /// whole values, so an integer cast to this type that matches no member produces "unknown" and
    /// does not throw.
    /// </summary>
    public static string DiagnosticTestNameToString( EnumCodec.DiagnosticTestName value)
    {
        switch( value )
        {
        case EnumCodec.DiagnosticTestName.kDiagnosticTestName_neighborTableUtilization:
            return "kDiagnosticTestName_neighborTableUtilization";
        case EnumCodec.DiagnosticTestName.kDiagnosticTestName_numberOfHopsFromSource:
            return "kDiagnosticTestName_numberOfHopsFromSource";
        case EnumCodec.DiagnosticTestName.kDiagnosticTestName_NHopTest:
            return "kDiagnosticTestName_NHopTest";
        case EnumCodec.DiagnosticTestName.kDiagnosticTestName_NHopTestStep2:
            return "kDiagnosticTestName_NHopTestStep2";
        case EnumCodec.DiagnosticTestName.kDiagnosticTestName_LQI:
            return "kDiagnosticTestName_LQI";
        case EnumCodec.DiagnosticTestName.kDiagnosticTestName_LQIStep2:
            return "kDiagnosticTestName_LQIStep2";
        case EnumCodec.DiagnosticTestName.kDiagnosticTestName_RSSI:
            return "kDiagnosticTestName_RSSI";
        case EnumCodec.DiagnosticTestName.kDiagnosticTestName_RSSIStep2:
            return "kDiagnosticTestName_RSSIStep2";
        case EnumCodec.DiagnosticTestName.kDiagnosticTestName_TwoHopStatsTest:
            return "kDiagnosticTestName_TwoHopStatsTest";
        case EnumCodec.DiagnosticTestName.kDiagnosticTestName_TwoHopStatsTestStep2:
            return "kDiagnosticTestName_TwoHopStatsTestStep2";
        // This fallback means every ToString method in this class returns a non-null string for
        // any input, including values decoded from bytes that were never validated.
        default:
            return "unknown";
        }
    }
    

    /// <summary>
    /// The argument is ignored and the answer depends only on the type, so the width can be looked
    /// up before any value exists, for example to size a buffer.
    /// </summary>
    public static Int32 GetUpdateLinearsOpcodeSize( TUpdateLinearsWithStoredImageOpcode value )
    {
        return 1;
    }
    

    /// <summary>
    /// Covers six named opcodes. Any other numeric value falls to "unknown", so a log line can
    /// still be printed for an unexpected opcode.
    /// </summary>
    public static string UpdateLinearsOpcodeToString( TUpdateLinearsWithStoredImageOpcode value )
    {
        switch( value )
        {
        case TUpdateLinearsWithStoredImageOpcode.kUpdateLinearsWithStoredImageOpcode_StartUnicastToAllKnown:
            return "kUpdateLinearsWithStoredImageOpcode_StartUnicastToAllKnown";
        case TUpdateLinearsWithStoredImageOpcode.kUpdateLinearsWithStoredImageOpcode_StartBroadcast:
            return "kUpdateLinearsWithStoredImageOpcode_StartBroadcast";
        case TUpdateLinearsWithStoredImageOpcode.kUpdateLinearsWithStoredImageOpcode_Stop:
            return "kUpdateLinearsWithStoredImageOpcode_Stop";
        case TUpdateLinearsWithStoredImageOpcode.kUpdateLinearsWithStoredImageOpcode_StartBroadcastAndUnicastToAllKnown:
            return "kUpdateLinearsWithStoredImageOpcode_StartBroadcastAndUnicastToAllKnown";
        case TUpdateLinearsWithStoredImageOpcode.kUpdateLinearsWithStoredImageOpcode_StartUnicastToPreviouslySetSubset:
            return "kUpdateLinearsWithStoredImageOpcode_StartUnicastToPreviouslySetSubset";
        case TUpdateLinearsWithStoredImageOpcode.kUpdateLinearsWithStoredImageOpcode_StartUnicastToAllKnownAndSkipVersionCheck:
            return "kUpdateLinearsWithStoredImageOpcode_StartUnicastToAllKnownAndSkipVersionCheck";
        default:
            return "unknown";
        }
    }
    

    /// <summary>
    /// Fixed one-byte width, independent of which satellite type is passed.
    /// </summary>
    public static Int32 GetSatelliteTypeSize( TSatelliteType value )
    {
        return 1;
    }
    

    /// <summary>
    /// The member named kSatelliteType_Unknown returns its own identifier,
    /// "kSatelliteType_Unknown". That is distinct from the lowercase "unknown" returned for values
    /// with no member, which lets a log tell a declared-unknown value from an unrecognised one.
    /// </summary>
    public static string SatelliteTypeToString( TSatelliteType value )
    {
        switch( value )
        {
        case TSatelliteType.kSatelliteType_Unknown:
            return "kSatelliteType_Unknown";
        case TSatelliteType.kSatelliteType_Mini:
            return "kSatelliteType_Mini";
        case TSatelliteType.kSatelliteType_Legacy:
            return "kSatelliteType_Legacy";
        case TSatelliteType.kSatelliteType_KeypadAC:
            return "kSatelliteType_KeypadAC";
        case TSatelliteType.kSatelliteType_KeypadDC:
            return "kSatelliteType_KeypadDC";
        case TSatelliteType.kSatelliteType_Cloud:
            return "kSatelliteType_Cloud";
        default:
            return "unknown";
        }
    }
    

    /// <summary>
    /// One-byte width for the phase mode, whatever its value.
    /// </summary>
    public static Int32 GetDimmerPhaseModeSize( TDimmerPhaseMode value )
    {
        return 1;
    }
    

    /// <summary>
    /// Only the two phase modes have names. Any other value reads as "unknown".
    /// </summary>
    public static string DimmerPhaseModeToString( TDimmerPhaseMode value )
    {
        switch( value )
        {
        case TDimmerPhaseMode.kDimmerPhaseMode_reverse:
            return "kDimmerPhaseMode_reverse";
        case TDimmerPhaseMode.kDimmerPhaseMode_forward:
            return "kDimmerPhaseMode_forward";
        default:
            return "unknown";
        }
    }
    

    /// <summary>
    /// Decodes one byte at byte_offset into a FaceplateType and returns byte_offset + 1. There is
    /// no bounds check, so an offset at or past buffer.Length throws IndexOutOfRangeException and a
    /// null buffer throws NullReferenceException.
    /// </summary>
    public static Int32 ReadFaceplateType( /*  in  */ byte[] buffer, /*  in  */ Int32 byte_offset, out FaceplateType value )
    {
        UInt32 t = 0;
        // With t starting at zero, the shift has no effect on a single byte. For example, byte
        // 0x02 gives t = 2. The same shift-then-OR step extended over more bytes builds big-endian
        // values, as in ReadPeripheralBitmask.
        t = (t << 8) | buffer[byte_offset];
        
        // The cast does not check that t names a member, so a byte such as 0xFF still becomes a
        // FaceplateType. FaceplateTypeToString then reports it as "unknown".
        value = (FaceplateType)t;
        
        
        return byte_offset + 1;
    }
    

    /// <summary>
    /// Mirror of ReadFaceplateType. It stores the value as one byte at byte_offset, so a Read at
    /// the same offset gives the value back when that value fits in 8 bits.
    /// </summary>
    public static Int32 WriteFaceplateType( /*  in  */ byte[] buffer, /*  in  */ Int32 byte_offset, FaceplateType value )
    {
        UInt32 t = (UInt32)value;
        
        // Masking keeps only the low 8 bits. A value of 0x1FF would be stored as 0xFF and read
        // back as 255.
        buffer[byte_offset] = (byte)(t & 0xff);
        
        
        // Returning the next free offset lets a sequence of writes lay fields end to end without
        // the caller computing positions.
        return byte_offset + 1;
    }
    

    /// <summary>
    /// Matches the single byte that ReadFaceplateType and WriteFaceplateType move.
    /// </summary>
    public static Int32 GetFaceplateTypeSize( FaceplateType value )
    {
        return 1;
    }
    

    /// <summary>
    /// kFaceplateType_unknown is a real member with its own text, separate from the "unknown"
    /// fallback.
    /// </summary>
    public static string FaceplateTypeToString( FaceplateType value )
    {
        switch( value )
        {
        case FaceplateType.kFaceplateType_unknown:
            return "kFaceplateType_unknown";
        case FaceplateType.kFaceplateType_scene:
            return "kFaceplateType_scene";
        case FaceplateType.kFaceplateType_zone:
            return "kFaceplateType_zone";
        case FaceplateType.kFaceplateType_theme:
            return "kFaceplateType_theme";
        default:
            return "unknown";
        }
    }
    

    /// <summary>
    /// One-byte width for the fixture type.
    /// </summary>
    public static Int32 GetDmxFixtureTypeSize( DmxFixtureType value )
    {
        return 1;
    }
    

    /// <summary>
    /// Twenty named fixture types, each mapped to its identifier. New members added to the enum
    /// print as "unknown" until a case is added here.
    /// </summary>
    public static string DmxFixtureTypeToString( DmxFixtureType value )
    {
        switch( value )
        {
        case DmxFixtureType.kDMX_rgb:
            return "kDMX_rgb";
        case DmxFixtureType.kDMX_rgbi:
            return "kDMX_rgbi";
        case DmxFixtureType.kDMX_rgbw:
            return "kDMX_rgbw";
        case DmxFixtureType.kDMX_rgbwi:
            return "kDMX_rgbwi";
        case DmxFixtureType.kDMX_cctDuvI:
            return "kDMX_cctDuvI";
        case DmxFixtureType.kDMX_I:
            return "kDMX_I";
        case DmxFixtureType.kDMX_cct:
            return "kDMX_cct";
        case DmxFixtureType.kDMX_cctI:
            return "kDMX_cctI";
        case DmxFixtureType.kDMX_scaledI:
            return "kDMX_scaledI";
        case DmxFixtureType.kDMX_masterI:
            return "kDMX_masterI";
        case DmxFixtureType.kDMX_Relay:
            return "kDMX_Relay";
        case DmxFixtureType.kDMX_rgba:
            return "kDMX_rgba";
        case DmxFixtureType.kDMX_rgbai:
            return "kDMX_rgbai";
        case DmxFixtureType.kDMX_XYIVibrancy:
            return "kDMX_XYIVibrancy";
        case DmxFixtureType.kDMX_cctDuvIVibrancy:
            return "kDMX_cctDuvIVibrancy";
        case DmxFixtureType.kDMX_cctIVibrancy:
            return "kDMX_cctIVibrancy";
        case DmxFixtureType.kDMX_cctVibrancy:
            return "kDMX_cctVibrancy";
        case DmxFixtureType.kDMX_IVibrancy:
            return "kDMX_IVibrancy";
        case DmxFixtureType.kDMX_vibrancy:
            return "kDMX_vibrancy";
        case DmxFixtureType.kDMX_power:
            return "kDMX_power";
        default:
            return "unknown";
        }
    }
    

    /// <summary>
    /// One-byte width for the bit-size setting.
    /// </summary>
    public static Int32 GetDmxBitSizeSize( DmxBitSize value )
    {
        return 1;
    }
    

    /// <summary>
    /// Only the two named sizes are recognised.
    /// </summary>
    public static string DmxBitSizeToString( DmxBitSize value )
    {
        switch( value )
        {
        case DmxBitSize.kDMX_8bit:
            return "kDMX_8bit";
        case DmxBitSize.kDMX_16bit:
            return "kDMX_16bit";
        default:
            return "unknown";
        }
    }
    

    /// <summary>
    /// One-byte width for the options value.
    /// </summary>
    public static Int32 GetDmxOptionsSize( DmxOptions value )
    {
        return 1;
    }
    

    /// <summary>
    /// The switch matches whole values only. A value that equals no single member, such as a
    /// bitwise combination of two options that is not itself declared, gives "unknown" rather than
    /// a list of parts.
    /// </summary>
    public static string DmxOptionsToString( DmxOptions value )
    {
        switch( value )
        {
        case DmxOptions.kDMX_none:
            return "kDMX_none";
        case DmxOptions.kDMX_hasFade:
            return "kDMX_hasFade";
        case DmxOptions.kDMX_setMasterBrightness:
            return "kDMX_setMasterBrightness";
        case DmxOptions.kDMX_alwaysApply:
            return "kDMX_alwaysApply";
        case DmxOptions.kDMX_sourceAlwaysApply:
            return "kDMX_sourceAlwaysApply";
        case DmxOptions.kDMX_applyPower:
            return "kDMX_applyPower";
        default:
            return "unknown";
        }
    }
    

    /// <summary>
    /// Same one-byte decode as ReadFaceplateType. It returns byte_offset + 1 and leaves the value
    /// unvalidated.
    /// </summary>
    public static Int32 ReadDmxType( /*  in  */ byte[] buffer, /*  in  */ Int32 byte_offset, out TDMXType value )
    {
        UInt32 t = 0;
        t = (t << 8) | buffer[byte_offset];
        
        value = (TDMXType)t;
        
        
        return byte_offset + 1;
    }
    

    /// <summary>
    /// Stores the low 8 bits of the value at byte_offset and returns the next offset.
    /// </summary>
    public static Int32 WriteDmxType( /*  in  */ byte[] buffer, /*  in  */ Int32 byte_offset, TDMXType value )
    {
        UInt32 t = (UInt32)value;
        
        buffer[byte_offset] = (byte)(t & 0xff);
        
        
        return byte_offset + 1;
    }
    

    /// <summary>
    /// Agrees with the single byte moved by ReadDmxType and WriteDmxType.
    /// </summary>
    public static Int32 GetDmxTypeSize( TDMXType value )
    {
        return 1;
    }
    

    /// <summary>
    /// Three named roles. Any other decoded byte prints as "unknown".
    /// </summary>
    public static string DmxTypeToString( TDMXType value )
    {
        switch( value )
        {
        case TDMXType.kDMXType_slave:
            return "kDMXType_slave";
        case TDMXType.kDMXType_master:
            return "kDMXType_master";
        case TDMXType.kDMXType_none:
            return "kDMXType_none";
        default:
            return "unknown";
        }
    }
    

    /// <summary>
    /// Decodes two bytes in big-endian order and returns byte_offset + 2. Both byte_offset and
    /// byte_offset + 1 must be inside the buffer, or an IndexOutOfRangeException is thrown.
    /// </summary>
    public static Int32 ReadPeripheralBitmask( /*  in  */ byte[] buffer, /*  in  */ Int32 byte_offset, out PeripheralBitmask value )
    {
        UInt32 t = 0;
        // The first byte ends up as the high byte after the second shift. For example, bytes 0x01
        // then 0x40 give t = 0x0100 | 0x40 = 0x0140.
        t = (t << 8) | buffer[byte_offset];
        t = (t << 8) | buffer[byte_offset + 1];
        
        value = (PeripheralBitmask)t;
        
        
        return byte_offset + 2;
    }
    

    /// <summary>
    /// Encodes the value as two big-endian bytes, the inverse of ReadPeripheralBitmask. Bits above
    /// the low 16 are dropped.
    /// </summary>
    public static Int32 WritePeripheralBitmask( /*  in  */ byte[] buffer, /*  in  */ Int32 byte_offset, PeripheralBitmask value )
    {
        UInt32 t = (UInt32)value;
        
        // The high byte goes first to match the read order. For example, 0x0140 writes 0x01 at
        // byte_offset and 0x40 at byte_offset + 1.
        buffer[byte_offset] = (byte)((t >> 8) & 0xff);
        buffer[byte_offset + 1] = (byte)(t & 0xff);
        
        
        return byte_offset + 2;
    }
    

    /// <summary>
    /// Two bytes, consistent with the read and write above, unlike the one-byte types around it.
    /// </summary>
    public static Int32 GetPeripheralBitmaskSize( PeripheralBitmask value )
    {
        return 2;
    }
    

    /// <summary>
    /// Matches exact values only. A mask with more than one bit set that is not itself a declared
    /// member prints as "unknown" instead of naming each bit.
    /// </summary>
    public static string PeripheralBitmaskToString( PeripheralBitmask value )
    {
        switch( value )
        {
        case PeripheralBitmask.kPeripheralBitmask_Triac_Rev0:
            return "kPeripheralBitmask_Triac_Rev0";
        case PeripheralBitmask.kPeripheralBitmask_10V_Rev0:
            return "kPeripheralBitmask_10V_Rev0";
        case PeripheralBitmask.kPeripheralBitmask_24V_Rev0:
            return "kPeripheralBitmask_24V_Rev0";
        case PeripheralBitmask.kPeripheralBitmask_Relay_Rev0:
            return "kPeripheralBitmask_Relay_Rev0";
        case PeripheralBitmask.kPeripheralBitmask_Keypad_Rev0:
            return "kPeripheralBitmask_Keypad_Rev0";
        case PeripheralBitmask.kPeripheralBitmask_IndicatorLight_Rev0:
            return "kPeripheralBitmask_IndicatorLight_Rev0";
        case PeripheralBitmask.kPeripheralBitmask_PrimarySideK3150_Rev0:
            return "kPeripheralBitmask_PrimarySideK3150_Rev0";
        default:
            return "unknown";
        }
    }
    

    /// <summary>
    /// One byte, even though the related bitmask type takes two.
    /// </summary>
    public static Int32 ReadPeripheralOffset( /*  in  */ byte[] buffer, /*  in  */ Int32 byte_offset, out PeripheralOffset value )
    {
        UInt32 t = 0;
        t = (t << 8) | buffer[byte_offset];
        
        value = (PeripheralOffset)t;
        
        
        return byte_offset + 1;
    }
    

    /// <summary>
    /// Keeps the low 8 bits and returns byte_offset + 1.
    /// </summary>
    public static Int32 WritePeripheralOffset( /*  in  */ byte[] buffer, /*  in  */ Int32 byte_offset, PeripheralOffset value )
    {
        UInt32 t = (UInt32)value;
        
        buffer[byte_offset] = (byte)(t & 0xff);
        
        
        return byte_offset + 1;
    }
    

    /// <summary>
    /// Agrees with the one byte read and written for this type.
    /// </summary>
    public static Int32 GetPeripheralOffsetSize( PeripheralOffset value )
    {
        return 1;
    }
    

    /// <summary>
    /// Text form for the seven offset members. Unmatched values give "unknown".
    /// </summary>
    public static string PeripheralOffsetToString( PeripheralOffset value )
    {
        switch( value )
        {
        case PeripheralOffset.kPeripheralOffset_Triac_Rev0:
            return "kPeripheralOffset_Triac_Rev0";
        case PeripheralOffset.kPeripheralOffset_10V_Rev0:
            return "kPeripheralOffset_10V_Rev0";
        case PeripheralOffset.kPeripheralOffset_24V_Rev0:
            return "kPeripheralOffset_24V_Rev0";
        case PeripheralOffset.kPeripheralOffset_Relay_Rev0:
            return "kPeripheralOffset_Relay_Rev0";
        case PeripheralOffset.kPeripheralOffset_Keypad_Rev0:
            return "kPeripheralOffset_Keypad_Rev0";
        case PeripheralOffset.kPeripheralOffset_IndicatorLight_Rev0:
            return "kPeripheralOffset_IndicatorLight_Rev0";
        case PeripheralOffset.kPeripheralOffset_PrimarySideK3150_Rev0:
            return "kPeripheralOffset_PrimarySideK3150_Rev";
        default:
            return "unknown";
        }
    }
    

    /// <summary>
    /// One-byte width for the address type.
    /// </summary>
    public static Int32 GetZigbeeAddressTypeSize( ZigbeeAddressType value )
    {
        return 1;
    }
    

    /// <summary>
    /// Six named address kinds. Any other value gives "unknown".
    /// </summary>
    public static string ZigbeeAddressTypeToString( ZigbeeAddressType value )
    {
        switch( value )
        {
        case ZigbeeAddressType.kZigbeeAddressType_NetworkedShort:
            return "kZigbeeAddressType_NetworkedShort";
        case ZigbeeAddressType.kZigbeeAddressType_NetworkedLong:
            return "kZigbeeAddressType_NetworkedLong";
        case ZigbeeAddressType.kZigbeeAddressType_InterpanShort:
            return "kZigbeeAddressType_InterpanShort";
        case ZigbeeAddressType.kZigbeeAddressType_InterpanLong:
            return "kZigbeeAddressType_InterpanLong";
        case ZigbeeAddressType.kZigbeeAddressType_NetworkedBroadcast:
            return "kZigbeeAddressType_NetworkedBroadcast";
        case ZigbeeAddressType.kZigbeeAddressType_EncryptedInterpanLong:
            return "kZigbeeAddressType_EncryptedInterpanLong";
        default:
            return "unknown";
        }
    }
    

    /// <summary>
    /// One-byte width for the power state.
    /// </summary>
    public static Int32 GetPowerStateSize( PowerState value )
    {
        return 1;
    }
    

    /// <summary>
    /// Only off and on have names. Any other value gives "unknown".
    /// </summary>
    public static string PowerStateToString( PowerState value )
    {
        switch( value )
        {
        case PowerState.kPowerStateType_PowerOff:
            return "kPowerStateType_PowerOff";
        case PowerState.kPowerStateType_PowerOn:
            return "kPowerStateType_PowerOn";
        default:
            return "unknown";
        }
    }
    

    /// <summary>
    /// One-byte width for the fade type.
    /// </summary>
    public static Int32 GetFadeTypeSize( FadeType value )
    {
        return 1;
    }
    

    /// <summary>
    /// Linear is the only named fade, so every other value prints as "unknown".
    /// </summary>
    public static string FadeTypeToString( FadeType value )
    {
        switch( value )
        {
        case FadeType.kFadeType_Linear:
            return "kFadeType_Linear";
        default:
            return "unknown";
        }
    }
    

    /// <summary>
    /// This type is reported as two bytes wide, unlike most one-byte types in this class, so
    /// buffers built from these sizes reserve two bytes for it.
    /// </summary>
    public static Int32 GetPublishOptionsSize( PublishOptions value )
    {
        return 2;
    }
    

    /// <summary>
    /// kPublishOption_AllUser and kPublishOption_AllFactory have their own cases. Any other
    /// combined value that is not declared falls through to "unknown".
    /// </summary>
    public static string PublishOptionsToString( PublishOptions value )
    {
        switch( value )
        {
        case PublishOptions.kPublishOption_None:
            return "kPublishOption_None";
        case PublishOptions.kPublishOption_Dtw:
            return "kPublishOption_Dtw";
        case PublishOptions.kPublishOption_Dim:
            return "kPublishOption_Dim";
        case PublishOptions.kPublishOption_Brightness:
            return "kPublishOption_Brightness";
        case PublishOptions.kPublishOption_WhiteLevel:
            return "kPublishOption_WhiteLevel";
        case PublishOptions.kPublishOption_FactoryDtw:
            return "kPublishOption_FactoryDtw";
        case PublishOptions.kPublishOption_FactoryDim:
            return "kPublishOption_FactoryDim";
        case PublishOptions.kPublishOption_FactoryBrightness:
            return "kPublishOption_FactoryBrightness";
        case PublishOptions.kPublishOption_FactoryWhiteLevel:
            return "kPublishOption_FactoryWhiteLevel";
        case PublishOptions.kPublishOption_MinBrightness:
            return "kPublishOption_MinBrightness";
        case PublishOptions.kPublishOption_Vls:
            return "kPublishOption_Vls";
        case PublishOptions.kPublishOption_AllUser:
            return "kPublishOption_AllUser";
        case PublishOptions.kPublishOption_AllFactory:
            return "kPublishOption_AllFactory";
        default:
            return "unknown";
        }
    }
    

    /// <summary>
    /// Text form only, with two named members and "unknown" for the rest.
    /// </summary>
    public static string LampStateTypeToString( LampStateType value )
    {
        switch( value )
        {
        case LampStateType.kLampStateType_VLS:
            return "kLampStateType_VLS";
        case LampStateType.kLampStateType_CCT:
            return "kLampStateType_CCT";
        default:
            return "unknown";
        }
    }
    

    /// <summary>
    /// The returned strings use the members' setAntennaAction_ prefix exactly as declared, not the
    /// type name.
    /// </summary>
    public static string PAModeToString( PAMode value )
    {
        switch( value )
        {
        case PAMode.setAntennaAction_DeferToPhyToken:
            return "setAntennaAction_DeferToPhyToken";
        case PAMode.setAntennaAction_PA:
            return "setAntennaAction_PA";
        case PAMode.setAntennaAction_NoPA:
            return "setAntennaAction_NoPA";
        case PAMode.setAntennaAction_PA_ExternalAntenna:
            return "setAntennaAction_PA_ExternalAntenna";
        case PAMode.setAntennaAction_UseCEPowerLevels:
            return "setAntennaAction_UseCEPowerLevels";
        default:
            return "unknown";
        }
    }
    

    /// <summary>
    /// One-byte decode of a flash block status. It returns byte_offset + 1 and does not check that
    /// the byte names a member.
    /// </summary>
    public static Int32 ReadFlashBlockStatus( /*  in  */ byte[] buffer, /*  in  */ Int32 byte_offset, out FlashBlockStatus value )
    {
        UInt32 t = 0;
        t = (t << 8) | buffer[byte_offset];
        
        value = (FlashBlockStatus)t;
        
        
        return byte_offset + 1;
    }
    

    /// <summary>
    /// Stores the low 8 bits at byte_offset and returns the next offset.
    /// </summary>
    public static Int32 WriteFlashBlockStatus( /*  in  */ byte[] buffer, /*  in  */ Int32 byte_offset, FlashBlockStatus value )
    {
        UInt32 t = (UInt32)value;
        
        buffer[byte_offset] = (byte)(t & 0xff);
        
        
        return byte_offset + 1;
    }
    

    /// <summary>
    /// Matches the one byte read and written for this type.
    /// </summary>
    public static Int32 GetFlashBlockStatusSize( FlashBlockStatus value )
    {
        return 1;
    }
    

    /// <summary>
    /// kFlashBlockStatus_SpaceStatusUnknown is a declared member with its own text, distinct from
    /// the "unknown" fallback.
    /// </summary>
    public static string FlashBlockStatusToString( FlashBlockStatus value )
    {
        switch( value )
        {
        case FlashBlockStatus.kFlashBlockStatus_SpaceCleared:
            return "kFlashBlockStatus_SpaceCleared";
        case FlashBlockStatus.kFlashBlockStatus_SpaceWritten:
            return "kFlashBlockStatus_SpaceWritten";
        case FlashBlockStatus.kFlashBlockStatus_SpaceStatusUnknown:
            return "kFlashBlockStatus_SpaceStatusUnknown";
        default:
            return "unknown";
        }
    }
    

    /// <summary>
    /// Only one test name is declared. Every other value gives "unknown".
    /// </summary>
    public static string RadioTestNameToString( RadioTestName value )
    {
        switch( value )
        {
        case RadioTestName.radioTestName_testPins:
            return "radioTestName_testPins";
        default:
            return "unknown";
        }
    }
    

    /// <summary>
    /// One-byte decode of a command code. It returns byte_offset + 1, and a code with no declared
    /// member still decodes and later prints as "unknown".
    /// </summary>
    public static Int32 ReadDiagnosticCommandCode( /*  in  */ byte[] buffer, /*  in  */ Int32 byte_offset, out TDCDiagnosticCommandCode value )
    {
        UInt32 t = 0;
        t = (t << 8) | buffer[byte_offset];
        
        value = (TDCDiagnosticCommandCode)t;
        
        
        return byte_offset + 1;
    }
    

    /// <summary>
    /// Writes the low 8 bits of the code and returns byte_offset + 1.
    /// </summary>
    public static Int32 WriteDiagnosticCommandCode( /*  in  */ byte[] buffer, /*  in  */ Int32 byte_offset, TDCDiagnosticCommandCode value )
    {
        UInt32 t = (UInt32)value;
        
        buffer[byte_offset] = (byte)(t & 0xff);
        
        
        return byte_offset + 1;
    }
    

    /// <summary>
    /// Agrees with the single byte used by ReadDiagnosticCommandCode and
    /// WriteDiagnosticCommandCode.
    /// </summary>
    public static Int32 GetDiagnosticCommandCodeSize( TDCDiagnosticCommandCode value )
    {
        return 1;
    }
    

    /// <summary>
    /// Three named command codes. Unmatched codes give "unknown".
    /// </summary>
    public static string DiagnosticCommandCodeToString( TDCDiagnosticCommandCode value )
    {
        switch( value )
        {
        case TDCDiagnosticCommandCode.kDCDiagnosticCommandCode_GetButtonPushedMask:
            return "kDCDiagnosticCommandCode_GetButtonPushedMask";
        case TDCDiagnosticCommandCode.kDCDiagnosticCommandCode_ResetButtonPushedMask:
            return "kDCDiagnosticCommandCode_ResetButtonPushedMask";
        case TDCDiagnosticCommandCode.kDCDiagnosticCommandCode_GetTriacProductionInfo:
            return "kDCDiagnosticCommandCode_GetTriacProductionInfo";
        default:
            return "unknown";
        }
    }
    

    /// <summary>
    /// One-byte decode. It returns byte_offset + 1 so the next field can be read right after.
    /// </summary>
    public static Int32 ReadShowFadeTimeCmd( /*  in  */ byte[] buffer, /*  in  */ Int32 byte_offset, out TShowFadeTimeCmd value )
    {
        UInt32 t = 0;
        t = (t << 8) | buffer[byte_offset];
        
        value = (TShowFadeTimeCmd)t;
        
        
        return byte_offset + 1;
    }
    

    /// <summary>
    /// Writes the command's low 8 bits at byte_offset. The result is the offset after it, ready for
    /// the next Write in a chain.
    /// </summary>
    public static Int32 WriteShowFadeTimeCmd( /*  in  */ byte[] buffer, /*  in  */ Int32 byte_offset, TShowFadeTimeCmd value )
    {
        UInt32 t = (UInt32)value;
        
        buffer[byte_offset] = (byte)(t & 0xff);
        
        
        return byte_offset + 1;
    }
}
