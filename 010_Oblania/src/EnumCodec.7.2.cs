using System;

public partial class EnumCodec
{
    /// <summary>
    /// Reads one byte at offset and returns offset + 1, so calls can chain through a buffer. There
    /// is no bounds check, so an offset at or past buffer.Length throws IndexOutOfRangeException
    /// and leaves value unassigned to the caller.
    /// </summary>
    public static int ReadFactoryTestModeStatus(byte[] buffer, int offset, out TFactoryTestModeStatus value)
    {
        // raw starts at zero and shifts left by 8 before each byte is ORed in. This keeps the
        // one-byte readers the same shape as the two-byte readers, where the first byte read
        // becomes the high byte.
        uint raw = 0;
        raw = (raw << 8) | buffer[offset]; offset++;
        // The cast does not check the byte against the declared members. A byte with no matching
        // member still yields a value, and NameOf reports it as "unknown" rather than throwing.
        value = (TFactoryTestModeStatus)raw;
        return offset;
    }

    /// <summary>
    /// Writes the low 8 bits of the enum's numeric value at offset and returns offset + 1. The
    /// caller must size the buffer using SizeOf, since there is no bounds check.
    /// </summary>
    public static int WriteFactoryTestModeStatus(byte[] buffer, int offset, TFactoryTestModeStatus value)
    {
        uint raw = (uint) value;
        // Masking with 0xFF drops any bits above the first byte without an error. A member whose
        // value were 0x1FF would go out as 0xFF, and reading it back would give a different
        // member.
        buffer[offset] = (byte) (raw & 0xFF); offset++;
        return offset;
    }

    /// <summary>
    /// The size is fixed by type and does not depend on value. The argument only lets callers size
    /// each type the same way.
    /// </summary>
    public static int SizeOfFactoryTestModeStatus(TFactoryTestModeStatus value)
    {
        return 1;
    }

    /// <summary>
    /// Matches by equality in declaration order and returns the first member name that matches. If
    /// two members shared a number, the later name could never be returned. The result is meant for
    /// diagnostics only, and any value with no listed member gives "unknown".
    /// </summary>
    public static String NameOfFactoryTestModeStatus(TFactoryTestModeStatus value)
    {
        TFactoryTestModeStatus raw = value;
        if (raw == TFactoryTestModeStatus.kFactoryTestModeStatus_inTestMode)
        {
            return "kFactoryTestModeStatus_inTestMode";
        }
        if (raw == TFactoryTestModeStatus.kFactoryTestModeStatus_notInTestMode)
        {
            return "kFactoryTestModeStatus_notInTestMode";
        }
        return "unknown";
    }

    /// <summary>
    /// Same one-byte layout as ReadFactoryTestModeStatus: one byte in, and the offset advances by
    /// 1.
    /// </summary>
    public static int ReadAuxBoardFwUpdateStatus(byte[] buffer, int offset, out TAuxBoardFWUpdateStatus value)
    {
        uint raw = 0;
        raw = (raw << 8) | buffer[offset]; offset++;
        value = (TAuxBoardFWUpdateStatus)raw;
        return offset;
    }

    public static int WriteAuxBoardFwUpdateStatus(byte[] buffer, int offset, TAuxBoardFWUpdateStatus value)
    {
        uint raw = (uint) value;
        buffer[offset] = (byte) (raw & 0xFF); offset++;
        return offset;
    }

    public static int SizeOfAuxBoardFwUpdateStatus(TAuxBoardFWUpdateStatus value)
    {
        return 1;
    }

    public static String NameOfAuxBoardFwUpdateStatus(TAuxBoardFWUpdateStatus value)
    {
        TAuxBoardFWUpdateStatus raw = value;
        if (raw == TAuxBoardFWUpdateStatus.kAuxBoardFWUpdateStatus_inProgress)
        {
            return "kAuxBoardFWUpdateStatus_inProgress";
        }
        if (raw == TAuxBoardFWUpdateStatus.kAuxBoardFWUpdateStatus_success)
        {
            return "kAuxBoardFWUpdateStatus_success";
        }
        if (raw == TAuxBoardFWUpdateStatus.kAuxBoardFWUpdateStatus_failed)
        {
            return "kAuxBoardFWUpdateStatus_failed";
        }
        return "unknown";
    }

    public static int ReadBurnInOpcode(byte[] buffer, int offset, out TBurnInOpcode value)
    {
        uint raw = 0;
        raw = (raw << 8) | buffer[offset]; offset++;
        value = (TBurnInOpcode)raw;
        return offset;
    }

    public static int WriteBurnInOpcode(byte[] buffer, int offset, TBurnInOpcode value)
    {
        uint raw = (uint) value;
        buffer[offset] = (byte) (raw & 0xFF); offset++;
        return offset;
    }

    public static int SizeOfBurnInOpcode(TBurnInOpcode value)
    {
        return 1;
    }

    /// <summary>
    /// Only one member is named here. Every other byte that reaches this type reports as "unknown",
    /// even though ReadBurnInOpcode accepts it.
    /// </summary>
    public static String NameOfBurnInOpcode(TBurnInOpcode value)
    {
        TBurnInOpcode raw = value;
        if (raw == TBurnInOpcode.kBurnInOpcode_ForceRadioState)
        {
            return "kBurnInOpcode_ForceRadioState";
        }
        return "unknown";
    }

    public static int ReadSetDcOutSenseOpcode(byte[] buffer, int offset, out TSetDCOutSenseOpcode value)
    {
        uint raw = 0;
        raw = (raw << 8) | buffer[offset]; offset++;
        value = (TSetDCOutSenseOpcode)raw;
        return offset;
    }

    public static int WriteSetDcOutSenseOpcode(byte[] buffer, int offset, TSetDCOutSenseOpcode value)
    {
        uint raw = (uint) value;
        buffer[offset] = (byte) (raw & 0xFF); offset++;
        return offset;
    }

    public static int SizeOfSetDcOutSenseOpcode(TSetDCOutSenseOpcode value)
    {
        return 1;
    }

    public static String NameOfSetDcOutSenseOpcode(TSetDCOutSenseOpcode value)
    {
        TSetDCOutSenseOpcode raw = value;
        if (raw == TSetDCOutSenseOpcode.kSetDCOutSenseOpcode_SetThreshold)
        {
            return "kSetDCOutSenseOpcode_SetThreshold";
        }
        if (raw == TSetDCOutSenseOpcode.kSetDCOutSenseOpcode_GetThreshold)
        {
            return "kSetDCOutSenseOpcode_GetThreshold";
        }
        if (raw == TSetDCOutSenseOpcode.kSetDCOutSenseOpcode_GetOverloadStuff)
        {
            return "kSetDCOutSenseOpcode_GetOverloadStuff";
        }
        return "unknown";
    }

    public static int ReadSigWireSubType(byte[] buffer, int offset, out TSigWireSubType value)
    {
        uint raw = 0;
        raw = (raw << 8) | buffer[offset]; offset++;
        value = (TSigWireSubType)raw;
        return offset;
    }

    public static int WriteSigWireSubType(byte[] buffer, int offset, TSigWireSubType value)
    {
        uint raw = (uint) value;
        buffer[offset] = (byte) (raw & 0xFF); offset++;
        return offset;
    }

    public static int SizeOfSigWireSubType(TSigWireSubType value)
    {
        return 1;
    }

    public static String NameOfSigWireSubType(TSigWireSubType value)
    {
        TSigWireSubType raw = value;
        if (raw == TSigWireSubType.kSigWireSubType_SigIn)
        {
            return "kSigWireSubType_SigIn";
        }
        if (raw == TSigWireSubType.kSigWireSubType_SigOut)
        {
            return "kSigWireSubType_SigOut";
        }
        return "unknown";
    }

    public static int ReadI2cEeTokenIds(byte[] buffer, int offset, out TI2cEETokenIds value)
    {
        uint raw = 0;
        raw = (raw << 8) | buffer[offset]; offset++;
        value = (TI2cEETokenIds)raw;
        return offset;
    }

    public static int WriteI2cEeTokenIds(byte[] buffer, int offset, TI2cEETokenIds value)
    {
        uint raw = (uint) value;
        buffer[offset] = (byte) (raw & 0xFF); offset++;
        return offset;
    }

    public static int SizeOfI2cEeTokenIds(TI2cEETokenIds value)
    {
        return 1;
    }

    /// <summary>
    /// kAllTokens is just another member as far as naming goes. Nothing here treats it as covering
    /// the other tokens.
    /// </summary>
    public static String NameOfI2cEeTokenIds(TI2cEETokenIds value)
    {
        TI2cEETokenIds raw = value;
        if (raw == TI2cEETokenIds.kAllTokens)
        {
            return "kAllTokens";
        }
        if (raw == TI2cEETokenIds.kBurnInSeconds)
        {
            return "kBurnInSeconds";
        }
        if (raw == TI2cEETokenIds.kBurnInFails)
        {
            return "kBurnInFails";
        }
        if (raw == TI2cEETokenIds.kBurnInVfStatus)
        {
            return "kBurnInVfStatus";
        }
        if (raw == TI2cEETokenIds.kBurnInSuccessStatus)
        {
            return "kBurnInSuccessStatus";
        }
        return "unknown";
    }

    public static int ReadEbiState(byte[] buffer, int offset, out TEBIState value)
    {
        uint raw = 0;
        raw = (raw << 8) | buffer[offset]; offset++;
        value = (TEBIState)raw;
        return offset;
    }

    public static int WriteEbiState(byte[] buffer, int offset, TEBIState value)
    {
        uint raw = (uint) value;
        buffer[offset] = (byte) (raw & 0xFF); offset++;
        return offset;
    }

    public static int SizeOfEbiState(TEBIState value)
    {
        return 1;
    }

    /// <summary>
    /// TEBIState has a member named kUnknown, which returns "kUnknown". Unlisted values return
    /// lowercase "unknown". Log readers must keep the two apart, because they mean different
    /// things.
    /// </summary>
    public static String NameOfEbiState(TEBIState value)
    {
        TEBIState raw = value;
        if (raw == TEBIState.kBurningIn)
        {
            return "kBurningIn";
        }
        if (raw == TEBIState.kBurnInSuccess)
        {
            return "kBurnInSuccess";
        }
        if (raw == TEBIState.kBurnInFail)
        {
            return "kBurnInFail";
        }
        if (raw == TEBIState.kUnknown)
        {
            return "kUnknown";
        }
        return "unknown";
    }

    public static int ReadI2cEeLogAction(byte[] buffer, int offset, out TI2cEELogAction value)
    {
        uint raw = 0;
        raw = (raw << 8) | buffer[offset]; offset++;
        value = (TI2cEELogAction)raw;
        return offset;
    }

    public static int WriteI2cEeLogAction(byte[] buffer, int offset, TI2cEELogAction value)
    {
        uint raw = (uint) value;
        buffer[offset] = (byte) (raw & 0xFF); offset++;
        return offset;
    }

    public static int SizeOfI2cEeLogAction(TI2cEELogAction value)
    {
        return 1;
    }

    public static String NameOfI2cEeLogAction(TI2cEELogAction value)
    {
        TI2cEELogAction raw = value;
        if (raw == TI2cEELogAction.kCommitToFlash)
        {
            return "kCommitToFlash";
        }
        return "unknown";
    }

    /// <summary>
    /// Two-byte big-endian read. The first byte becomes the high byte, so bytes 0x01 0x02 read as
    /// 0x0102 = 258. Needs offset + 2 &lt;= buffer.Length and returns offset + 2.
    /// </summary>
    public static int ReadFadeValueType(byte[] buffer, int offset, out TFadeValueType value)
    {
        uint raw = 0;
        // This first byte is shifted up by the next line. Swapping these two statements would make
        // the read little-endian and break round trips with WriteFadeValueType.
        raw = (raw << 8) | buffer[offset]; offset++;
        raw = (raw << 8) | buffer[offset]; offset++;
        value = (TFadeValueType)raw;
        return offset;
    }

    /// <summary>
    /// Writes high byte first to match ReadFadeValueType. For example, 258 (0x0102) is written as
    /// 0x01 and then 0x02. Bits above 16 are dropped without an error.
    /// </summary>
    public static int WriteFadeValueType(byte[] buffer, int offset, TFadeValueType value)
    {
        uint raw = (uint) value;
        // The high byte must come before the low byte, the reverse of the shift order in the
        // reader. Changing the order here without changing the reader would corrupt every two-byte
        // value.
        buffer[offset] = (byte) ((raw >> 8) & 0xFF); offset++;
        buffer[offset] = (byte) (raw & 0xFF); offset++;
        return offset;
    }

    /// <summary>
    /// Two bytes for every value, including small ones such as zero. Encoders that total message
    /// lengths rely on this staying constant.
    /// </summary>
    public static int SizeOfFadeValueType(TFadeValueType value)
    {
        return 2;
    }

    public static String NameOfFadeValueType(TFadeValueType value)
    {
        TFadeValueType raw = value;
        if (raw == TFadeValueType.kFadeValueType_masterI)
        {
            return "kFadeValueType_masterI";
        }
        if (raw == TFadeValueType.kFadeValueType_i)
        {
            return "kFadeValueType_i";
        }
        if (raw == TFadeValueType.kFadeValueType_power)
        {
            return "kFadeValueType_power";
        }
        if (raw == TFadeValueType.kFadeValueType_r)
        {
            return "kFadeValueType_r";
        }
        if (raw == TFadeValueType.kFadeValueType_g)
        {
            return "kFadeValueType_g";
        }
        if (raw == TFadeValueType.kFadeValueType_b)
        {
            return "kFadeValueType_b";
        }
        if (raw == TFadeValueType.kFadeValueType_w)
        {
            return "kFadeValueType_w";
        }
        if (raw == TFadeValueType.kFadeValueType_a)
        {
            return "kFadeValueType_a";
        }
        if (raw == TFadeValueType.kFadeValueType_cct)
        {
            return "kFadeValueType_cct";
        }
        if (raw == TFadeValueType.kFadeValueType_duv)
        {
            return "kFadeValueType_duv";
        }
        if (raw == TFadeValueType.kFadeValueType_fade)
        {
            return "kFadeValueType_fade";
        }
        if (raw == TFadeValueType.kFadeValueType_x)
        {
            return "kFadeValueType_x";
        }
        if (raw == TFadeValueType.kFadeValueType_y)
        {
            return "kFadeValueType_y";
        }
        if (raw == TFadeValueType.kFadeValueType_v)
        {
            return "kFadeValueType_v";
        }
        if (raw == TFadeValueType.kFadeValueType_lumen)
        {
            return "kFadeValueType_lumen";
        }
        if (raw == TFadeValueType.kFadeValueType_rel)
        {
            return "kFadeValueType_rel";
        }
        return "unknown";
    }

    /// <summary>
    /// FadeValueOptions uses the same two-byte big-endian layout as TFadeValueType. Bytes 0x00 0x08
    /// decode to 8.
    /// </summary>
    public static int ReadFadeValueOptions(byte[] buffer, int offset, out FadeValueOptions value)
    {
        uint raw = 0;
        raw = (raw << 8) | buffer[offset]; offset++;
        raw = (raw << 8) | buffer[offset]; offset++;
        value = (FadeValueOptions)raw;
        return offset;
    }

    public static int WriteFadeValueOptions(byte[] buffer, int offset, FadeValueOptions value)
    {
        uint raw = (uint) value;
        buffer[offset] = (byte) ((raw >> 8) & 0xFF); offset++;
        buffer[offset] = (byte) (raw & 0xFF); offset++;
        return offset;
    }

    public static int SizeOfFadeValueOptions(FadeValueOptions value)
    {
        return 2;
    }

    /// <summary>
    /// Equality matching only. If FadeValueOptions values are combined as bit flags, any
    /// combination of two or more members matches none of them and reports "unknown", though
    /// ReadFadeValueOptions carries it through unchanged.
    /// </summary>
    public static String NameOfFadeValueOptions(FadeValueOptions value)
    {
        FadeValueOptions raw = value;
        if (raw == FadeValueOptions.kFadeValueOptions_scaleWithMasterI)
        {
            return "kFadeValueOptions_scaleWithMasterI";
        }
        if (raw == FadeValueOptions.kFadeValueOptions_scaleWithI)
        {
            return "kFadeValueOptions_scaleWithI";
        }
        if (raw == FadeValueOptions.kFadeValueOptions_scaleWithPower)
        {
            return "kFadeValueOptions_scaleWithPower";
        }
        if (raw == FadeValueOptions.kFadeValueOptions_applyToOutput)
        {
            return "kFadeValueOptions_applyToOutput";
        }
        return "unknown";
    }

    /// <summary>
    /// One byte, so at most 256 distinct commands can be carried. The 23 members named below must
    /// all fit in that byte, or WriteHalAnalogCommand will truncate them.
    /// </summary>
    public static int ReadHalAnalogCommand(byte[] buffer, int offset, out THalAnalogCommand value)
    {
        uint raw = 0;
        raw = (raw << 8) | buffer[offset]; offset++;
        value = (THalAnalogCommand)raw;
        return offset;
    }

    public static int WriteHalAnalogCommand(byte[] buffer, int offset, THalAnalogCommand value)
    {
        uint raw = (uint) value;
        buffer[offset] = (byte) (raw & 0xFF); offset++;
        return offset;
    }

    public static int SizeOfHalAnalogCommand(THalAnalogCommand value)
    {
        return 1;
    }

    /// <summary>
    /// Lists the set/get pairs and queries in declaration order. A new command added to
    /// THalAnalogCommand needs a branch here too, or it will report "unknown".
    /// </summary>
    public static String NameOfHalAnalogCommand(THalAnalogCommand value)
    {
        THalAnalogCommand raw = value;
        if (raw == THalAnalogCommand.kHalAnalogCommand_setDACOffset)
        {
            return "kHalAnalogCommand_setDACOffset";
        }
        if (raw == THalAnalogCommand.kHalAnalogCommand_getDACOffset)
        {
            return "kHalAnalogCommand_getDACOffset";
        }
        if (raw == THalAnalogCommand.kHalAnalogCommand_setDACGain)
        {
            return "kHalAnalogCommand_setDACGain";
        }
        if (raw == THalAnalogCommand.kHalAnalogCommand_getDACGain)
        {
            return "kHalAnalogCommand_getDACGain";
        }
        if (raw == THalAnalogCommand.kHalAnalogCommand_setADCOffset)
        {
            return "kHalAnalogCommand_setADCOffset";
        }
        if (raw == THalAnalogCommand.kHalAnalogCommand_getADCOffset)
        {
            return "kHalAnalogCommand_getADCOffset";
        }
        if (raw == THalAnalogCommand.kHalAnalogCommand_setADCGain)
        {
            return "kHalAnalogCommand_setADCGain";
        }
        if (raw == THalAnalogCommand.kHalAnalogCommand_getADCGain)
        {
            return "kHalAnalogCommand_getADCGain";
        }
        if (raw == THalAnalogCommand.kHalAnalogCommand_enablePower)
        {
            return "kHalAnalogCommand_enablePower";
        }
        if (raw == THalAnalogCommand.kHalAnalogCommand_enableCurrentSource)
        {
            return "kHalAnalogCommand_enableCurrentSource";
        }
        if (raw == THalAnalogCommand.kHalAnalogCommand_setCurrentSourceRange)
        {
            return "kHalAnalogCommand_setCurrentSourceRange";
        }
        if (raw == THalAnalogCommand.kHalAnalogCommand_enableSink)
        {
            return "kHalAnalogCommand_enableSink";
        }
        if (raw == THalAnalogCommand.kHalAnalogCommand_setRegulator)
        {
            return "kHalAnalogCommand_setRegulator";
        }
        if (raw == THalAnalogCommand.kHalAnalogCommand_isPowerEnabled)
        {
            return "kHalAnalogCommand_isPowerEnabled";
        }
        if (raw == THalAnalogCommand.kHalAnalogCommand_isCurrentSourceEnabled)
        {
            return "kHalAnalogCommand_isCurrentSourceEnabled";
        }
        if (raw == THalAnalogCommand.kHalAnalogCommand_getCurrentSourceRange)
        {
            return "kHalAnalogCommand_getCurrentSourceRange";
        }
        if (raw == THalAnalogCommand.kHalAnalogCommand_isSinkEnabled)
        {
            return "kHalAnalogCommand_isSinkEnabled";
        }
        if (raw == THalAnalogCommand.kHalAnalogCommand_getRegulator)
        {
            return "kHalAnalogCommand_getRegulator";
        }
        if (raw == THalAnalogCommand.kHalAnalogCommand_setRelay)
        {
            return "kHalAnalogCommand_setRelay";
        }
        if (raw == THalAnalogCommand.kHalAnalogCommand_getRelay)
        {
            return "kHalAnalogCommand_getRelay";
        }
        if (raw == THalAnalogCommand.kHalAnalogCommand_getMAC)
        {
            return "kHalAnalogCommand_getMAC";
        }
        if (raw == THalAnalogCommand.kHalAnalogCommand_setPCALPassToken)
        {
            return "kHalAnalogCommand_setPCALPassToken";
        }
        if (raw == THalAnalogCommand.kHalAnalogCommand_getPCALPassToken)
        {
            return "kHalAnalogCommand_getPCALPassToken";
        }
        return "unknown";
    }

    /// <summary>
    /// One byte, same layout and bounds rules as the other single-byte readers.
    /// </summary>
    public static int ReadDmxInputPayloadType(byte[] buffer, int offset, out TDMXInputPayloadType value)
    {
        uint raw = 0;
        raw = (raw << 8) | buffer[offset]; offset++;
        value = (TDMXInputPayloadType)raw;
        return offset;
    }

    public static int WriteDmxInputPayloadType(byte[] buffer, int offset, TDMXInputPayloadType value)
    {
        uint raw = (uint) value;
        buffer[offset] = (byte) (raw & 0xFF); offset++;
        return offset;
    }

    public static int SizeOfDmxInputPayloadType(TDMXInputPayloadType value)
    {
        return 1;
    }

    public static String NameOfDmxInputPayloadType(TDMXInputPayloadType value)
    {
        TDMXInputPayloadType raw = value;
        if (raw == TDMXInputPayloadType.kDMXInputPayloadType_relay)
        {
            return "kDMXInputPayloadType_relay";
        }
        if (raw == TDMXInputPayloadType.kDMXInputPayloadType_noRelay)
        {
            return "kDMXInputPayloadType_noRelay";
        }
        return "unknown";
    }

    public static int ReadSetupDmxForLampOpcode(byte[] buffer, int offset, out TSetupDMXForLampOpcode value)
    {
        uint raw = 0;
        raw = (raw << 8) | buffer[offset]; offset++;
        value = (TSetupDMXForLampOpcode)raw;
        return offset;
    }

    public static int WriteSetupDmxForLampOpcode(byte[] buffer, int offset, TSetupDMXForLampOpcode value)
    {
        uint raw = (uint) value;
        buffer[offset] = (byte) (raw & 0xFF); offset++;
        return offset;
    }

    public static int SizeOfSetupDmxForLampOpcode(TSetupDMXForLampOpcode value)
    {
        return 1;
    }

    public static String NameOfSetupDmxForLampOpcode(TSetupDMXForLampOpcode value)
    {
        TSetupDMXForLampOpcode raw = value;
        if (raw == TSetupDMXForLampOpcode.kSetupDMXForLampOpcode_add)
        {
            return "kSetupDMXForLampOpcode_add";
        }
        if (raw == TSetupDMXForLampOpcode.kSetupDMXForLampOpcode_remove)
        {
            return "kSetupDMXForLampOpcode_remove";
        }
        return "unknown";
    }

    /// <summary>
    /// Polarity travels as one byte. The comparison it selects is applied outside this codec.
    /// </summary>
    public static int ReadGangedPortPolarity(byte[] buffer, int offset, out TGangedPortPolarity value)
    {
        uint raw = 0;
        raw = (raw << 8) | buffer[offset]; offset++;
        value = (TGangedPortPolarity)raw;
        return offset;
    }

    public static int WriteGangedPortPolarity(byte[] buffer, int offset, TGangedPortPolarity value)
    {
        uint raw = (uint) value;
        buffer[offset] = (byte) (raw & 0xFF); offset++;
        return offset;
    }

    public static int SizeOfGangedPortPolarity(TGangedPortPolarity value)
    {
        return 1;
    }

    public static String NameOfGangedPortPolarity(TGangedPortPolarity value)
    {
        TGangedPortPolarity raw = value;
        if (raw == TGangedPortPolarity.kGangedPortPolarity_belowValue)
        {
            return "kGangedPortPolarity_belowValue";
        }
        if (raw == TGangedPortPolarity.kGangedPortPolarity_aboveValue)
        {
            return "kGangedPortPolarity_aboveValue";
        }
        return "unknown";
    }

    public static int ReadAnalogSettingsCommand(byte[] buffer, int offset, out TAnalogSettingsCommand value)
    {
        uint raw = 0;
        raw = (raw << 8) | buffer[offset]; offset++;
        value = (TAnalogSettingsCommand)raw;
        return offset;
    }

    public static int WriteAnalogSettingsCommand(byte[] buffer, int offset, TAnalogSettingsCommand value)
    {
        uint raw = (uint) value;
        buffer[offset] = (byte) (raw & 0xFF); offset++;
        return offset;
    }

    public static int SizeOfAnalogSettingsCommand(TAnalogSettingsCommand value)
    {
        return 1;
    }

    public static String NameOfAnalogSettingsCommand(TAnalogSettingsCommand value)
    {
        TAnalogSettingsCommand raw = value;
        if (raw == TAnalogSettingsCommand.kAnalogSettingsCommand_setStepSize)
        {
            return "kAnalogSettingsCommand_setStepSize";
        }
        if (raw == TAnalogSettingsCommand.kAnalogSettingsCommand_getStepSize)
        {
            return "kAnalogSettingsCommand_getStepSize";
        }
        if (raw == TAnalogSettingsCommand.kAnalogSettingsCommand_setSamplePeriod)
        {
            return "kAnalogSettingsCommand_setSamplePeriod";
        }
        if (raw == TAnalogSettingsCommand.kAnalogSettingsCommand_getSamplePeriod)
        {
            return "kAnalogSettingsCommand_getSamplePeriod";
        }
        if (raw == TAnalogSettingsCommand.kAnalogSettingsCommand_setGangedPortSettings)
        {
            return "kAnalogSettingsCommand_setGangedPortSettings";
        }
        if (raw == TAnalogSettingsCommand.kAnalogSettingsCommand_getGangedPortSettings)
        {
            return "kAnalogSettingsCommand_getGangedPortSettings";
        }
        if (raw == TAnalogSettingsCommand.kAnalogSettingsCommand_setAnalogInputScaling)
        {
            return "kAnalogSettingsCommand_setAnalogInputScaling";
        }
        if (raw == TAnalogSettingsCommand.kAnalogSettingsCommand_getAnalogInputScaling)
        {
            return "kAnalogSettingsCommand_getAnalogInputScaling";
        }
        return "unknown";
    }

    /// <summary>
    /// Only Eth0, Eth1 and WiFi0 are named. Any other interface byte is read without error and
    /// reported as "unknown".
    /// </summary>
    public static int ReadNetworkInterfaceType(byte[] buffer, int offset, out TNetworkInterfaceType value)
    {
        uint raw = 0;
        raw = (raw << 8) | buffer[offset]; offset++;
        value = (TNetworkInterfaceType)raw;
        return offset;
    }

    public static int WriteNetworkInterfaceType(byte[] buffer, int offset, TNetworkInterfaceType value)
    {
        uint raw = (uint) value;
        buffer[offset] = (byte) (raw & 0xFF); offset++;
        return offset;
    }

    public static int SizeOfNetworkInterfaceType(TNetworkInterfaceType value)
    {
        return 1;
    }

    public static String NameOfNetworkInterfaceType(TNetworkInterfaceType value)
    {
        TNetworkInterfaceType raw = value;
        if (raw == TNetworkInterfaceType.kNetworkInterfaceType_Eth0)
        {
            return "kNetworkInterfaceType_Eth0";
        }
        if (raw == TNetworkInterfaceType.kNetworkInterfaceType_Eth1)
        {
            return "kNetworkInterfaceType_Eth1";
        }
        if (raw == TNetworkInterfaceType.kNetworkInterfaceType_WiFi0)
        {
            return "kNetworkInterfaceType_WiFi0";
        }
        return "unknown";
    }

    public static int ReadWiFiSecurityType(byte[] buffer, int offset, out TWiFiSecurityType value)
    {
        uint raw = 0;
        raw = (raw << 8) | buffer[offset]; offset++;
        value = (TWiFiSecurityType)raw;
        return offset;
    }

    public static int WriteWiFiSecurityType(byte[] buffer, int offset, TWiFiSecurityType value)
    {
        uint raw = (uint) value;
        buffer[offset] = (byte) (raw & 0xFF); offset++;
        return offset;
    }

    public static int SizeOfWiFiSecurityType(TWiFiSecurityType value)
    {
        return 1;
    }

    /// <summary>
    /// kWiFiSecurityType_NA is a real member and returns its own name. It is not the same as the
    /// "unknown" fallback for unlisted values.
    /// </summary>
    public static String NameOfWiFiSecurityType(TWiFiSecurityType value)
    {
        TWiFiSecurityType raw = value;
        if (raw == TWiFiSecurityType.kWiFiSecurityType_Open)
        {
            return "kWiFiSecurityType_Open";
        }
        if (raw == TWiFiSecurityType.kWiFiSecurityType_WEP)
        {
            return "kWiFiSecurityType_WEP";
        }
        if (raw == TWiFiSecurityType.kWiFiSecurityType_WPA)
        {
            return "kWiFiSecurityType_WPA";
        }
        if (raw == TWiFiSecurityType.kWiFiSecurityType_WPA2)
        {
            return "kWiFiSecurityType_WPA2";
        }
        if (raw == TWiFiSecurityType.kWiFiSecurityType_WPAEnterprise)
        {
            return "kWiFiSecurityType_WPAEnterprise";
        }
        if (raw == TWiFiSecurityType.kWiFiSecurityType_WPA2Enterprise)
        {
            return "kWiFiSecurityType_WPA2Enterprise";
        }
        if (raw == TWiFiSecurityType.kWiFiSecurityType_NA)
        {
            return "kWiFiSecurityType_NA";
        }
        return "unknown";
    }

    public static int ReadWiFiWpaEncryptionType(byte[] buffer, int offset, out TWiFiWPAEncryptionType value)
    {
        uint raw = 0;
        raw = (raw << 8) | buffer[offset]; offset++;
        value = (TWiFiWPAEncryptionType)raw;
        return offset;
    }

    public static int WriteWiFiWpaEncryptionType(byte[] buffer, int offset, TWiFiWPAEncryptionType value)
    {
        uint raw = (uint) value;
        buffer[offset] = (byte) (raw & 0xFF); offset++;
        return offset;
    }

    public static int SizeOfWiFiWpaEncryptionType(TWiFiWPAEncryptionType value)
    {
        return 1;
    }

    /// <summary>
    /// kWiFiWPAEncryptionType_NA likewise names a declared member, unlike the "unknown" fallback.
    /// </summary>
    public static String NameOfWiFiWpaEncryptionType(TWiFiWPAEncryptionType value)
    {
        TWiFiWPAEncryptionType raw = value;
        if (raw == TWiFiWPAEncryptionType.kWiFiWPAEncryptionType_TKIP)
        {
            return "kWiFiWPAEncryptionType_TKIP";
        }
        if (raw == TWiFiWPAEncryptionType.kWiFiWPAEncryptionType_CCMP)
        {
            return "kWiFiWPAEncryptionType_CCMP";
        }
        if (raw == TWiFiWPAEncryptionType.kWiFiWPAEncryptionType_NA)
        {
            return "kWiFiWPAEncryptionType_NA";
        }
        return "unknown";
    }

    public static int ReadErrorIndicatorOpcode(byte[] buffer, int offset, out TErrorIndicatorOpcode value)
    {
        uint raw = 0;
        raw = (raw << 8) | buffer[offset]; offset++;
        value = (TErrorIndicatorOpcode)raw;
        return offset;
    }

    public static int WriteErrorIndicatorOpcode(byte[] buffer, int offset, TErrorIndicatorOpcode value)
    {
        uint raw = (uint) value;
        buffer[offset] = (byte) (raw & 0xFF); offset++;
        return offset;
    }

    public static int SizeOfErrorIndicatorOpcode(TErrorIndicatorOpcode value)
    {
        return 1;
    }

    public static String NameOfErrorIndicatorOpcode(TErrorIndicatorOpcode value)
    {
        TErrorIndicatorOpcode raw = value;
        if (raw == TErrorIndicatorOpcode.kErrorIndicatorOpcode_setEnableToken)
        {
            return "kErrorIndicatorOpcode_setEnableToken";
        }
        if (raw == TErrorIndicatorOpcode.kErrorIndicatorOpcode_setProvisionedToken)
        {
            return "kErrorIndicatorOpcode_setProvisionedToken";
        }
        if (raw == TErrorIndicatorOpcode.kErrorIndicatorOpcode_changeToErrorColor)
        {
            return "kErrorIndicatorOpcode_changeToErrorColor";
        }
        if (raw == TErrorIndicatorOpcode.kErrorIndicatorOpcode_blinkIndicatorLight)
        {
            return "kErrorIndicatorOpcode_blinkIndicatorLight";
        }
        return "unknown";
    }

    /// <summary>
    /// Two-byte big-endian, unlike TErrorIndicatorOpcode, which is one byte. A message parser has
    /// to advance the offset by 2 here, for example from offset 4 to offset 6.
    /// </summary>
    public static int ReadErrorIndicatorState(byte[] buffer, int offset, out TErrorIndicatorState value)
    {
        uint raw = 0;
        raw = (raw << 8) | buffer[offset]; offset++;
        raw = (raw << 8) | buffer[offset]; offset++;
        value = (TErrorIndicatorState)raw;
        return offset;
    }

    /// <summary>
    /// High byte first, matching ReadErrorIndicatorState. Only the low 16 bits of the value are
    /// kept.
    /// </summary>
    public static int WriteErrorIndicatorState(byte[] buffer, int offset, TErrorIndicatorState value)
    {
        uint raw = (uint) value;
        buffer[offset] = (byte) ((raw >> 8) & 0xFF); offset++;
        buffer[offset] = (byte) (raw & 0xFF); offset++;
        return offset;
    }

    /// <summary>
    /// Two bytes. This must match ReadErrorIndicatorState and WriteErrorIndicatorState, or offsets
    /// in the rest of a message will shift.
    /// </summary>
    public static int SizeOfErrorIndicatorState(TErrorIndicatorState value)
    {
        return 2;
    }
}
