/*
 * Converts hardware-command enum values to display names and, for two of them, to and from bytes
 * in a caller-supplied buffer, as one part of the static partial class EnumCodec. Each enum has a
 * SizeOf method that returns a fixed byte width whatever value is passed, and a NameOf method that
 * tests the value against each known member in turn and returns that member's identifier, or
 * "unknown" when nothing matches. TI2cEETokenIds and FadeValueOptions also get Read and Write
 * methods. These move big-endian bytes at an offset and return the offset just past the bytes they
 * touched, so calls can be chained to walk a message field by field. No state is shared; each
 * method works only on its arguments and the buffer it is given.
 */
using System;

public partial class EnumCodec
{

    /// <summary>
    /// Returns the constant width of 1 byte and never reads the argument; the value parameter only
    /// selects the overload by enum type.
    /// </summary>
    public static int SizeOfFactoryTestModeStatus(TFactoryTestModeStatus value)
    {
        return 1;
    }

    /// <summary>
    /// Each test is an exact equality check. A value cast from a number that matches neither member
    /// gets the fallback string, not an exception.
    /// </summary>
    public static String NameOfFactoryTestModeStatus(TFactoryTestModeStatus value)
    {
        if (value == TFactoryTestModeStatus.kFactoryTestModeStatus_inTestMode)
        {
            return "kFactoryTestModeStatus_inTestMode";
        }
        if (value == TFactoryTestModeStatus.kFactoryTestModeStatus_notInTestMode)
        {
            return "kFactoryTestModeStatus_notInTestMode";
        }
        // This fallback is lowercase "unknown", and it is the only result that is not a member
        // identifier.
        return "unknown";
    }

    /// <summary>
    /// Like every SizeOf method here, this ignores the value. A caller can pass any member, or
    /// default(TAuxBoardFWUpdateStatus), to get the width.
    /// </summary>
    public static int SizeOfAuxBoardFwUpdateStatus(TAuxBoardFWUpdateStatus value)
    {
        return 1;
    }

    /// <summary>
    /// The members are tested in order: inProgress, success, failed. If two members shared an
    /// underlying value, the earlier test would win and the later name could never be returned.
    /// </summary>
    public static String NameOfAuxBoardFwUpdateStatus(TAuxBoardFWUpdateStatus value)
    {
        if (value == TAuxBoardFWUpdateStatus.kAuxBoardFWUpdateStatus_inProgress)
        {
            return "kAuxBoardFWUpdateStatus_inProgress";
        }
        if (value == TAuxBoardFWUpdateStatus.kAuxBoardFWUpdateStatus_success)
        {
            return "kAuxBoardFWUpdateStatus_success";
        }
        if (value == TAuxBoardFWUpdateStatus.kAuxBoardFWUpdateStatus_failed)
        {
            return "kAuxBoardFWUpdateStatus_failed";
        }
        return "unknown";
    }

    public static int SizeOfBurnInOpcode(TBurnInOpcode value)
    {
        return 1;
    }

    /// <summary>
    /// Only the ForceRadioState member is recognised, so any other value of TBurnInOpcode comes
    /// back as "unknown".
    /// </summary>
    public static String NameOfBurnInOpcode(TBurnInOpcode value)
    {
        if (value == TBurnInOpcode.kBurnInOpcode_ForceRadioState)
        {
            return "kBurnInOpcode_ForceRadioState";
        }
        return "unknown";
    }

    public static int SizeOfSetDcOutSenseOpcode(TSetDCOutSenseOpcode value)
    {
        return 1;
    }

    /// <summary>
    /// Covers the threshold set and get opcodes and the overload query. Other values fall through
    /// to "unknown".
    /// </summary>
    public static String NameOfSetDcOutSenseOpcode(TSetDCOutSenseOpcode value)
    {
        if (value == TSetDCOutSenseOpcode.kSetDCOutSenseOpcode_SetThreshold)
        {
            return "kSetDCOutSenseOpcode_SetThreshold";
        }
        if (value == TSetDCOutSenseOpcode.kSetDCOutSenseOpcode_GetThreshold)
        {
            return "kSetDCOutSenseOpcode_GetThreshold";
        }
        if (value == TSetDCOutSenseOpcode.kSetDCOutSenseOpcode_GetOverloadStuff)
        {
            return "kSetDCOutSenseOpcode_GetOverloadStuff";
        }
        return "unknown";
    }

    public static int SizeOfSigWireSubType(TSigWireSubType value)
    {
        return 1;
    }

    /// <summary>
    /// Recognises only the input and output subtypes, and returns "unknown" for anything else.
    /// </summary>
    public static String NameOfSigWireSubType(TSigWireSubType value)
    {
        if (value == TSigWireSubType.kSigWireSubType_SigIn)
        {
            return "kSigWireSubType_SigIn";
        }
        if (value == TSigWireSubType.kSigWireSubType_SigOut)
        {
            return "kSigWireSubType_SigOut";
        }
        return "unknown";
    }

    /// <summary>
    /// Reads the single byte at offset, casts it to TI2cEETokenIds and returns offset + 1 so the
    /// next field can be read from there. For example, buffer {0x00, 0x03} at offset 1 yields the
    /// member whose value is 3 and returns 2. The cast accepts any byte, including values that are
    /// not members, and offset must be inside the array or indexing throws
    /// IndexOutOfRangeException.
    /// </summary>
    public static int ReadI2cEeTokenIds(byte[] buffer, int offset, out TI2cEETokenIds value)
    {
        uint raw = 0;
        // Shifting a zero raw is a no-op; this is the same shift-then-OR step the two-byte read
        // repeats, so for one byte raw simply becomes the byte value 0–255.
        raw = (raw << 8) | buffer[offset]; offset++;
        value = (TI2cEETokenIds)raw;
        return offset;
    }

    /// <summary>
    /// Stores only the low 8 bits of the value at offset and returns offset + 1, mirroring
    /// ReadI2cEeTokenIds. A value above 255 would lose its upper bits and read back as a different
    /// number.
    /// </summary>
    public static int WriteI2cEeTokenIds(byte[] buffer, int offset, TI2cEETokenIds value)
    {
        uint raw = (uint) value;
        buffer[offset] = (byte) (raw & 0xFF); offset++;
        return offset;
    }

    /// <summary>
    /// Matches the single byte that WriteI2cEeTokenIds writes and ReadI2cEeTokenIds consumes, so a
    /// caller can reserve space before writing.
    /// </summary>
    public static int SizeOfI2cEeTokenIds(TI2cEETokenIds value)
    {
        return 1;
    }

    /// <summary>
    /// kAllTokens is tested first, then the four burn-in tokens. A byte read by ReadI2cEeTokenIds
    /// that matches none of them is reported as "unknown".
    /// </summary>
    public static String NameOfI2cEeTokenIds(TI2cEETokenIds value)
    {
        if (value == TI2cEETokenIds.kAllTokens)
        {
            return "kAllTokens";
        }
        if (value == TI2cEETokenIds.kBurnInSeconds)
        {
            return "kBurnInSeconds";
        }
        if (value == TI2cEETokenIds.kBurnInFails)
        {
            return "kBurnInFails";
        }
        if (value == TI2cEETokenIds.kBurnInVfStatus)
        {
            return "kBurnInVfStatus";
        }
        if (value == TI2cEETokenIds.kBurnInSuccessStatus)
        {
            return "kBurnInSuccessStatus";
        }
        return "unknown";
    }

    public static int SizeOfEbiState(TEBIState value)
    {
        return 1;
    }

    /// <summary>
    /// Returns "kUnknown" for the enum's own kUnknown member but lowercase "unknown" for values
    /// outside the enum. A caller comparing these strings must keep the two apart.
    /// </summary>
    public static String NameOfEbiState(TEBIState value)
    {
        if (value == TEBIState.kBurningIn)
        {
            return "kBurningIn";
        }
        if (value == TEBIState.kBurnInSuccess)
        {
            return "kBurnInSuccess";
        }
        if (value == TEBIState.kBurnInFail)
        {
            return "kBurnInFail";
        }
        if (value == TEBIState.kUnknown)
        {
            // This is the named member, distinct from the fallback on the next return.
            return "kUnknown";
        }
        return "unknown";
    }

    /// <summary>
    /// Only kCommitToFlash has a name here, and the width is one byte like most enums in this
    /// class.
    /// </summary>
    public static int SizeOfI2cEeLogAction(TI2cEELogAction value)
    {
        return 1;
    }

    public static String NameOfI2cEeLogAction(TI2cEELogAction value)
    {
        if (value == TI2cEELogAction.kCommitToFlash)
        {
            return "kCommitToFlash";
        }
        return "unknown";
    }

    /// <summary>
    /// Two bytes, unlike the one-byte widths returned for most enums in this class.
    /// </summary>
    public static int SizeOfFadeValueType(TFadeValueType value)
    {
        return 2;
    }

    /// <summary>
    /// Sixteen members are tested one after another, so an unmatched value costs all sixteen
    /// comparisons before "unknown" is returned.
    /// </summary>
    public static String NameOfFadeValueType(TFadeValueType value)
    {
        if (value == TFadeValueType.kFadeValueType_masterI)
        {
            return "kFadeValueType_masterI";
        }
        if (value == TFadeValueType.kFadeValueType_i)
        {
            return "kFadeValueType_i";
        }
        if (value == TFadeValueType.kFadeValueType_power)
        {
            return "kFadeValueType_power";
        }
        if (value == TFadeValueType.kFadeValueType_r)
        {
            return "kFadeValueType_r";
        }
        if (value == TFadeValueType.kFadeValueType_g)
        {
            return "kFadeValueType_g";
        }
        if (value == TFadeValueType.kFadeValueType_b)
        {
            return "kFadeValueType_b";
        }
        if (value == TFadeValueType.kFadeValueType_w)
        {
            return "kFadeValueType_w";
        }
        if (value == TFadeValueType.kFadeValueType_a)
        {
            return "kFadeValueType_a";
        }
        if (value == TFadeValueType.kFadeValueType_cct)
        {
            return "kFadeValueType_cct";
        }
        if (value == TFadeValueType.kFadeValueType_duv)
        {
            return "kFadeValueType_duv";
        }
        if (value == TFadeValueType.kFadeValueType_fade)
        {
            return "kFadeValueType_fade";
        }
        if (value == TFadeValueType.kFadeValueType_x)
        {
            return "kFadeValueType_x";
        }
        if (value == TFadeValueType.kFadeValueType_y)
        {
            return "kFadeValueType_y";
        }
        if (value == TFadeValueType.kFadeValueType_v)
        {
            return "kFadeValueType_v";
        }
        if (value == TFadeValueType.kFadeValueType_lumen)
        {
            return "kFadeValueType_lumen";
        }
        if (value == TFadeValueType.kFadeValueType_rel)
        {
            return "kFadeValueType_rel";
        }
        return "unknown";
    }

    /// <summary>
    /// Reads two bytes big-endian, most significant first, and returns offset + 2. For example,
    /// bytes {0x01, 0x02} at offset 0 give raw 0x0102 = 258 and return 2. Both offset and offset +
    /// 1 must lie inside the buffer.
    /// </summary>
    public static int ReadFadeValueOptions(byte[] buffer, int offset, out FadeValueOptions value)
    {
        uint raw = 0;
        // The first byte lands in bits 0–7 here, then moves to bits 8–15 when the next line shifts
        // raw left by 8.
        raw = (raw << 8) | buffer[offset]; offset++;
        raw = (raw << 8) | buffer[offset]; offset++;
        value = (FadeValueOptions)raw;
        return offset;
    }

    /// <summary>
    /// Writes the high byte and then the low byte at offset, and returns offset + 2, which is the
    /// exact inverse of ReadFadeValueOptions. The value 0x0102 becomes bytes 0x01, 0x02, and any
    /// bits above 16 are dropped.
    /// </summary>
    public static int WriteFadeValueOptions(byte[] buffer, int offset, FadeValueOptions value)
    {
        uint raw = (uint) value;
        // This order has to match the read side. Writing the low byte first would make every value
        // read back byte-swapped, so 0x0102 would come back as 0x0201.
        buffer[offset] = (byte) ((raw >> 8) & 0xFF); offset++;
        buffer[offset] = (byte) (raw & 0xFF); offset++;
        return offset;
    }

    /// <summary>
    /// The 2 here agrees with the two bytes that WriteFadeValueOptions advances.
    /// </summary>
    public static int SizeOfFadeValueOptions(FadeValueOptions value)
    {
        return 2;
    }

    /// <summary>
    /// Only an exact match with one of the four members returns a name. Any other raw value read
    /// from the two bytes, including 0 unless a member equals 0, gives "unknown".
    /// </summary>
    public static String NameOfFadeValueOptions(FadeValueOptions value)
    {
        if (value == FadeValueOptions.kFadeValueOptions_scaleWithMasterI)
        {
            return "kFadeValueOptions_scaleWithMasterI";
        }
        if (value == FadeValueOptions.kFadeValueOptions_scaleWithI)
        {
            return "kFadeValueOptions_scaleWithI";
        }
        if (value == FadeValueOptions.kFadeValueOptions_scaleWithPower)
        {
            return "kFadeValueOptions_scaleWithPower";
        }
        if (value == FadeValueOptions.kFadeValueOptions_applyToOutput)
        {
            return "kFadeValueOptions_applyToOutput";
        }
        return "unknown";
    }

    public static int SizeOfHalAnalogCommand(THalAnalogCommand value)
    {
        return 1;
    }

    /// <summary>
    /// Twenty-three command members are tested in order, starting with the DAC and ADC offset and
    /// gain pairs and ending with the PCAL pass-token pair. Anything else returns "unknown".
    /// </summary>
    public static String NameOfHalAnalogCommand(THalAnalogCommand value)
    {
        if (value == THalAnalogCommand.kHalAnalogCommand_setDACOffset)
        {
            return "kHalAnalogCommand_setDACOffset";
        }
        if (value == THalAnalogCommand.kHalAnalogCommand_getDACOffset)
        {
            return "kHalAnalogCommand_getDACOffset";
        }
        if (value == THalAnalogCommand.kHalAnalogCommand_setDACGain)
        {
            return "kHalAnalogCommand_setDACGain";
        }
        if (value == THalAnalogCommand.kHalAnalogCommand_getDACGain)
        {
            return "kHalAnalogCommand_getDACGain";
        }
        if (value == THalAnalogCommand.kHalAnalogCommand_setADCOffset)
        {
            return "kHalAnalogCommand_setADCOffset";
        }
        if (value == THalAnalogCommand.kHalAnalogCommand_getADCOffset)
        {
            return "kHalAnalogCommand_getADCOffset";
        }
        if (value == THalAnalogCommand.kHalAnalogCommand_setADCGain)
        {
            return "kHalAnalogCommand_setADCGain";
        }
        if (value == THalAnalogCommand.kHalAnalogCommand_getADCGain)
        {
            return "kHalAnalogCommand_getADCGain";
        }
        if (value == THalAnalogCommand.kHalAnalogCommand_enablePower)
        {
            return "kHalAnalogCommand_enablePower";
        }
        if (value == THalAnalogCommand.kHalAnalogCommand_enableCurrentSource)
        {
            return "kHalAnalogCommand_enableCurrentSource";
        }
        if (value == THalAnalogCommand.kHalAnalogCommand_setCurrentSourceRange)
        {
            return "kHalAnalogCommand_setCurrentSourceRange";
        }
        if (value == THalAnalogCommand.kHalAnalogCommand_enableSink)
        {
            return "kHalAnalogCommand_enableSink";
        }
        if (value == THalAnalogCommand.kHalAnalogCommand_setRegulator)
        {
            return "kHalAnalogCommand_setRegulator";
        }
        if (value == THalAnalogCommand.kHalAnalogCommand_isPowerEnabled)
        {
            return "kHalAnalogCommand_isPowerEnabled";
        }
        if (value == THalAnalogCommand.kHalAnalogCommand_isCurrentSourceEnabled)
        {
            return "kHalAnalogCommand_isCurrentSourceEnabled";
        }
        if (value == THalAnalogCommand.kHalAnalogCommand_getCurrentSourceRange)
        {
            return "kHalAnalogCommand_getCurrentSourceRange";
        }
        if (value == THalAnalogCommand.kHalAnalogCommand_isSinkEnabled)
        {
            return "kHalAnalogCommand_isSinkEnabled";
        }
        if (value == THalAnalogCommand.kHalAnalogCommand_getRegulator)
        {
            return "kHalAnalogCommand_getRegulator";
        }
        if (value == THalAnalogCommand.kHalAnalogCommand_setRelay)
        {
            return "kHalAnalogCommand_setRelay";
        }
        if (value == THalAnalogCommand.kHalAnalogCommand_getRelay)
        {
            return "kHalAnalogCommand_getRelay";
        }
        if (value == THalAnalogCommand.kHalAnalogCommand_getMAC)
        {
            return "kHalAnalogCommand_getMAC";
        }
        if (value == THalAnalogCommand.kHalAnalogCommand_setPCALPassToken)
        {
            return "kHalAnalogCommand_setPCALPassToken";
        }
        if (value == THalAnalogCommand.kHalAnalogCommand_getPCALPassToken)
        {
            return "kHalAnalogCommand_getPCALPassToken";
        }
        // Reached by any THalAnalogCommand value equal to none of the 23 members tested above.
        return "unknown";
    }

    public static int SizeOfDmxInputPayloadType(TDMXInputPayloadType value)
    {
        return 1;
    }

    /// <summary>
    /// Distinguishes only the relay and noRelay payload types.
    /// </summary>
    public static String NameOfDmxInputPayloadType(TDMXInputPayloadType value)
    {
        if (value == TDMXInputPayloadType.kDMXInputPayloadType_relay)
        {
            return "kDMXInputPayloadType_relay";
        }
        if (value == TDMXInputPayloadType.kDMXInputPayloadType_noRelay)
        {
            return "kDMXInputPayloadType_noRelay";
        }
        return "unknown";
    }

    public static int SizeOfSetupDmxForLampOpcode(TSetupDMXForLampOpcode value)
    {
        return 1;
    }

    /// <summary>
    /// The add and remove opcodes are the only names returned.
    /// </summary>
    public static String NameOfSetupDmxForLampOpcode(TSetupDMXForLampOpcode value)
    {
        if (value == TSetupDMXForLampOpcode.kSetupDMXForLampOpcode_add)
        {
            return "kSetupDMXForLampOpcode_add";
        }
        if (value == TSetupDMXForLampOpcode.kSetupDMXForLampOpcode_remove)
        {
            return "kSetupDMXForLampOpcode_remove";
        }
        return "unknown";
    }

    public static int SizeOfGangedPortPolarity(TGangedPortPolarity value)
    {
        return 1;
    }

    /// <summary>
    /// Recognises belowValue and aboveValue, and returns "unknown" for anything else.
    /// </summary>
    public static String NameOfGangedPortPolarity(TGangedPortPolarity value)
    {
        if (value == TGangedPortPolarity.kGangedPortPolarity_belowValue)
        {
            return "kGangedPortPolarity_belowValue";
        }
        if (value == TGangedPortPolarity.kGangedPortPolarity_aboveValue)
        {
            return "kGangedPortPolarity_aboveValue";
        }
        return "unknown";
    }

    public static int SizeOfAnalogSettingsCommand(TAnalogSettingsCommand value)
    {
        return 1;
    }

    /// <summary>
    /// The eight commands form set/get pairs for step size, sample period, ganged port settings and
    /// analog input scaling.
    /// </summary>
    public static String NameOfAnalogSettingsCommand(TAnalogSettingsCommand value)
    {
        if (value == TAnalogSettingsCommand.kAnalogSettingsCommand_setStepSize)
        {
            return "kAnalogSettingsCommand_setStepSize";
        }
        if (value == TAnalogSettingsCommand.kAnalogSettingsCommand_getStepSize)
        {
            return "kAnalogSettingsCommand_getStepSize";
        }
        if (value == TAnalogSettingsCommand.kAnalogSettingsCommand_setSamplePeriod)
        {
            return "kAnalogSettingsCommand_setSamplePeriod";
        }
        if (value == TAnalogSettingsCommand.kAnalogSettingsCommand_getSamplePeriod)
        {
            return "kAnalogSettingsCommand_getSamplePeriod";
        }
        if (value == TAnalogSettingsCommand.kAnalogSettingsCommand_setGangedPortSettings)
        {
            return "kAnalogSettingsCommand_setGangedPortSettings";
        }
        if (value == TAnalogSettingsCommand.kAnalogSettingsCommand_getGangedPortSettings)
        {
            return "kAnalogSettingsCommand_getGangedPortSettings";
        }
        if (value == TAnalogSettingsCommand.kAnalogSettingsCommand_setAnalogInputScaling)
        {
            return "kAnalogSettingsCommand_setAnalogInputScaling";
        }
        if (value == TAnalogSettingsCommand.kAnalogSettingsCommand_getAnalogInputScaling)
        {
            return "kAnalogSettingsCommand_getAnalogInputScaling";
        }
        return "unknown";
    }

    public static int SizeOfNetworkInterfaceType(TNetworkInterfaceType value)
    {
        return 1;
    }

    /// <summary>
    /// Names the two wired interfaces and the single WiFi interface. Anything else is "unknown".
    /// </summary>
    public static String NameOfNetworkInterfaceType(TNetworkInterfaceType value)
    {
        if (value == TNetworkInterfaceType.kNetworkInterfaceType_Eth0)
        {
            return "kNetworkInterfaceType_Eth0";
        }
        if (value == TNetworkInterfaceType.kNetworkInterfaceType_Eth1)
        {
            return "kNetworkInterfaceType_Eth1";
        }
        if (value == TNetworkInterfaceType.kNetworkInterfaceType_WiFi0)
        {
            return "kNetworkInterfaceType_WiFi0";
        }
        return "unknown";
    }

    public static int SizeOfWiFiSecurityType(TWiFiSecurityType value)
    {
        return 1;
    }

    /// <summary>
    /// kWiFiSecurityType_NA is a real member and gets its own name, so it never produces the
    /// "unknown" fallback.
    /// </summary>
    public static String NameOfWiFiSecurityType(TWiFiSecurityType value)
    {
        if (value == TWiFiSecurityType.kWiFiSecurityType_Open)
        {
            return "kWiFiSecurityType_Open";
        }
        if (value == TWiFiSecurityType.kWiFiSecurityType_WEP)
        {
            return "kWiFiSecurityType_WEP";
        }
        if (value == TWiFiSecurityType.kWiFiSecurityType_WPA)
        {
            return "kWiFiSecurityType_WPA";
        }
        if (value == TWiFiSecurityType.kWiFiSecurityType_WPA2)
        {
            return "kWiFiSecurityType_WPA2";
        }
        if (value == TWiFiSecurityType.kWiFiSecurityType_WPAEnterprise)
        {
            return "kWiFiSecurityType_WPAEnterprise";
        }
        if (value == TWiFiSecurityType.kWiFiSecurityType_WPA2Enterprise)
        {
            return "kWiFiSecurityType_WPA2Enterprise";
        }
        if (value == TWiFiSecurityType.kWiFiSecurityType_NA)
        {
            return "kWiFiSecurityType_NA";
        }
        return "unknown";
    }

    public static int SizeOfWiFiWpaEncryptionType(TWiFiWPAEncryptionType value)
    {
        return 1;
    }

    /// <summary>
    /// As with the security type, the NA member has its own name and only values outside the enum
    /// fall back to "unknown".
    /// </summary>
    public static String NameOfWiFiWpaEncryptionType(TWiFiWPAEncryptionType value)
    {
        if (value == TWiFiWPAEncryptionType.kWiFiWPAEncryptionType_TKIP)
        {
            return "kWiFiWPAEncryptionType_TKIP";
        }
        if (value == TWiFiWPAEncryptionType.kWiFiWPAEncryptionType_CCMP)
        {
            return "kWiFiWPAEncryptionType_CCMP";
        }
        if (value == TWiFiWPAEncryptionType.kWiFiWPAEncryptionType_NA)
        {
            return "kWiFiWPAEncryptionType_NA";
        }
        return "unknown";
    }

    public static int SizeOfErrorIndicatorOpcode(TErrorIndicatorOpcode value)
    {
        return 1;
    }

    /// <summary>
    /// Four opcodes are recognised: the two token setters, the error-color change and the indicator
    /// blink.
    /// </summary>
    public static String NameOfErrorIndicatorOpcode(TErrorIndicatorOpcode value)
    {
        if (value == TErrorIndicatorOpcode.kErrorIndicatorOpcode_setEnableToken)
        {
            return "kErrorIndicatorOpcode_setEnableToken";
        }
        if (value == TErrorIndicatorOpcode.kErrorIndicatorOpcode_setProvisionedToken)
        {
            return "kErrorIndicatorOpcode_setProvisionedToken";
        }
        if (value == TErrorIndicatorOpcode.kErrorIndicatorOpcode_changeToErrorColor)
        {
            return "kErrorIndicatorOpcode_changeToErrorColor";
        }
        if (value == TErrorIndicatorOpcode.kErrorIndicatorOpcode_blinkIndicatorLight)
        {
            return "kErrorIndicatorOpcode_blinkIndicatorLight";
        }
        return "unknown";
    }
}
