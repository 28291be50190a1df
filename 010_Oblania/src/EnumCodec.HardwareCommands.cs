/*
 * Converts hardware-command enum values to and from bytes in a caller-supplied array, and to text
 * labels. Each enum has up to four static methods. A reader builds an unsigned integer from
 * big-endian bytes at an offset, casts it to the enum, and returns the offset just past those
 * bytes. A writer does the reverse into the same kind of array. A size method returns the fixed
 * byte count, and a name method maps known members to strings. Because readers and writers return
 * the next offset, fields of one message can be chained by passing each result into the next call.
 * Most enums here take one byte; the fade value type and the extended status code take two.
 */
using System;

public partial class EnumCodec
{
    /// <summary>
    /// Reads one byte at data[offset] and returns offset + 1, so offset 4 yields 5. The cast
    /// performs no range check, so a byte with no matching member still becomes a
    /// TFactoryTestModeStatus, which GetFactoryTestModeStatusName then labels "&lt;error&gt;". An
    /// offset at or past data.Length throws IndexOutOfRangeException before value is assigned.
    /// </summary>
    public static Int32 ReadFactoryTestModeStatus(byte[] data, Int32 offset, out TFactoryTestModeStatus value)
    {
        // Starting at zero and shifting left by 8 before each OR is the same pattern the two-byte
        // readers use. With one byte the shift changes nothing, and raw ends equal to that byte,
        // in the range 0 to 255.
        uint raw = 0;
        raw                        = (uint)((raw << 8) | data[offset]); offset += 1;
        value                      = (TFactoryTestModeStatus)raw;
        return offset;
    }
    
    /// <summary>
    /// Stores the low 8 bits of value at data[offset] and returns offset + 1. The caller owns the
    /// array and must leave room for the byte; nothing is resized or allocated here.
    /// </summary>
    public static Int32 WriteFactoryTestModeStatus(byte[] data, Int32 offset, TFactoryTestModeStatus value)
    {
        var raw = (uint)value;
        // Masking with 0xFF keeps only the lowest byte. An underlying value of 0x1234 would be
        // written as 0x34 and read back as 0x34, so only values 0 to 255 survive a round trip.
        data[offset]               = (byte)((raw) & 0xFF); offset += 1;
        return offset;
    }
    
    /// <summary>
    /// Returns 1 for every value, matching the single byte the reader and writer move. Callers can
    /// use it to size or check a buffer before writing.
    /// </summary>
    public static Int32 GetFactoryTestModeStatusSize(TFactoryTestModeStatus value)
    {
        return 1;
    }
    
    /// <summary>
    /// Returns the identifier text for the two known statuses and "&lt;error&gt;" for any other
    /// number, such as one produced by ReadFactoryTestModeStatus from an unexpected byte. It never
    /// returns null, so the result can be logged directly.
    /// </summary>
    public static string GetFactoryTestModeStatusName(TFactoryTestModeStatus value)
    {
        switch (value)
        {
            case TFactoryTestModeStatus.kFactoryTestModeStatus_inTestMode:
                return "kFactoryTestModeStatus_inTestMode";
            case TFactoryTestModeStatus.kFactoryTestModeStatus_notInTestMode:
                return "kFactoryTestModeStatus_notInTestMode";
            default:
                return "<error>";
        }
    }
    
    /// <summary>
    /// Same one-byte layout as the factory test mode reader: consumes data[offset], returns offset
    /// + 1, and accepts any byte without checking it against the enum's members.
    /// </summary>
    public static Int32 ReadAuxBoardFwUpdateStatus(byte[] data, Int32 offset, out TAuxBoardFWUpdateStatus value)
    {
        uint raw = 0;
        raw                        = (uint)((raw << 8) | data[offset]); offset += 1;
        value                      = (TAuxBoardFWUpdateStatus)raw;
        return offset;
    }
    
    /// <summary>
    /// Writes the low byte of the status and returns offset + 1. Paired with
    /// ReadAuxBoardFwUpdateStatus, a value in 0 to 255 comes back unchanged.
    /// </summary>
    public static Int32 WriteAuxBoardFwUpdateStatus(byte[] data, Int32 offset, TAuxBoardFWUpdateStatus value)
    {
        var raw = (uint)value;
        data[offset]               = (byte)((raw) & 0xFF); offset += 1;
        return offset;
    }
    
    public static Int32 GetAuxBoardFwUpdateStatusSize(TAuxBoardFWUpdateStatus value)
    {
        return 1;
    }
    
    /// <summary>
    /// The three known statuses (in progress, success, failed) map to their identifier text; any
    /// other number falls through to the default and yields "&lt;error&gt;".
    /// </summary>
    public static string GetAuxBoardFwUpdateStatusName(TAuxBoardFWUpdateStatus value)
    {
        switch (value)
        {
            case TAuxBoardFWUpdateStatus.kAuxBoardFWUpdateStatus_inProgress:
                return "kAuxBoardFWUpdateStatus_inProgress";
            case TAuxBoardFWUpdateStatus.kAuxBoardFWUpdateStatus_success:
                return "kAuxBoardFWUpdateStatus_success";
            case TAuxBoardFWUpdateStatus.kAuxBoardFWUpdateStatus_failed:
                return "kAuxBoardFWUpdateStatus_failed";
            default:
                return "<error>";
        }
    }
    
    /// <summary>
    /// Reads the opcode as one raw byte. Only kBurnInOpcode_ForceRadioState has a name, so any
    /// other decoded opcode is still returned here but labelled "&lt;error&gt;" by
    /// GetBurnInOpcodeName.
    /// </summary>
    public static Int32 ReadBurnInOpcode(byte[] data, Int32 offset, out TBurnInOpcode value)
    {
        uint raw = 0;
        raw                        = (uint)((raw << 8) | data[offset]); offset += 1;
        value                      = (TBurnInOpcode)raw;
        return offset;
    }
    
    /// <summary>
    /// Writes the opcode's low byte at offset and returns offset + 1 so the next field can follow
    /// directly.
    /// </summary>
    public static Int32 WriteBurnInOpcode(byte[] data, Int32 offset, TBurnInOpcode value)
    {
        var raw = (uint)value;
        data[offset]               = (byte)((raw) & 0xFF); offset += 1;
        return offset;
    }
    
    public static Int32 GetBurnInOpcodeSize(TBurnInOpcode value)
    {
        return 1;
    }
    
    /// <summary>
    /// Single-case switch: ForceRadioState gets its identifier text, and every other value gets
    /// "&lt;error&gt;".
    /// </summary>
    public static string GetBurnInOpcodeName(TBurnInOpcode value)
    {
        switch(value)
        {
            case TBurnInOpcode.kBurnInOpcode_ForceRadioState:
                return "kBurnInOpcode_ForceRadioState";
            default:
                return "<error>";
        }
    }
    
    /// <summary>
    /// One-byte opcode reader with the same steps as the others. Range checking is left to the
    /// caller or to GetSetDcOutSenseOpcodeName.
    /// </summary>
    public static Int32 ReadSetDcOutSenseOpcode(byte[] data, Int32 offset, out TSetDCOutSenseOpcode value)
    {
        uint raw = 0;
        raw                        = (uint)((raw << 8) | data[offset]); offset += 1;
        value                      = (TSetDCOutSenseOpcode)raw;
        return offset;
    }
    
    /// <summary>
    /// Writes the low byte at offset and returns the advanced offset, so the next field of the same
    /// message can be written directly after it.
    /// </summary>
    public static Int32 WriteSetDcOutSenseOpcode(byte[] data, Int32 offset, TSetDCOutSenseOpcode value)
    {
        var raw = (uint)value;
        data[offset]               = (byte)((raw) & 0xFF); offset += 1;
        return offset;
    }
    
    public static Int32 GetSetDcOutSenseOpcodeSize(TSetDCOutSenseOpcode value)
    {
        return 1;
    }
    
    /// <summary>
    /// Maps the set-threshold, get-threshold and overload opcodes to their identifier text; unknown
    /// numbers give "&lt;error&gt;".
    /// </summary>
    public static string GetSetDcOutSenseOpcodeName(TSetDCOutSenseOpcode value)
    {
        switch (value)
        {
            case TSetDCOutSenseOpcode.kSetDCOutSenseOpcode_SetThreshold:
                return "kSetDCOutSenseOpcode_SetThreshold";
            case TSetDCOutSenseOpcode.kSetDCOutSenseOpcode_GetThreshold:
                return "kSetDCOutSenseOpcode_GetThreshold";
            case TSetDCOutSenseOpcode.kSetDCOutSenseOpcode_GetOverloadStuff:
                return "kSetDCOutSenseOpcode_GetOverloadStuff";
            default:
                return "<error>";
        }
    }
    
    /// <summary>
    /// Reads the sub-type from a single byte and returns offset + 1; any byte value is accepted.
    /// </summary>
    public static Int32 ReadSigWireSubType(byte[] data, Int32 offset, out TSigWireSubType value)
    {
        uint raw = 0;
        raw                        = (uint)((raw << 8) | data[offset]); offset += 1;
        value                      = (TSigWireSubType)raw;
        return offset;
    }
    
    /// <summary>
    /// Writes the sub-type's low byte; bits above the first eight are dropped by the mask.
    /// </summary>
    public static Int32 WriteSigWireSubType(byte[] data, Int32 offset, TSigWireSubType value)
    {
        var raw = (uint)value;
        data[offset]               = (byte)((raw) & 0xFF); offset += 1;
        return offset;
    }
    
    public static Int32 GetSigWireSubTypeSize(TSigWireSubType value)
    {
        return 1;
    }
    
    /// <summary>
    /// The two known sub-types, SigIn and SigOut, get their identifier text; anything else gives
    /// "&lt;error&gt;".
    /// </summary>
    public static string GetSigWireSubTypeName(TSigWireSubType value)
    {
        switch (value)
        {
            case TSigWireSubType.kSigWireSubType_SigIn:
                return "kSigWireSubType_SigIn";
            case TSigWireSubType.kSigWireSubType_SigOut:
                return "kSigWireSubType_SigOut";
            default:
                return "<error>";
        }
    }

    /// <summary>
    /// Token ids occupy one byte in the array, so this reader can only produce ids 0 to 255.
    /// </summary>
    public static Int32 ReadI2cEeTokenId(byte[] data, Int32 offset, out TI2cEETokenIds value)
    {
        uint raw = 0;
        raw                        = (uint)((raw << 8) | data[offset]); offset += 1;
        value                      = (TI2cEETokenIds)raw;
        return offset;
    }
    
    /// <summary>
    /// Writes only the low byte. A token id whose underlying value exceeds 255 would lose its upper
    /// bits and read back as a different id.
    /// </summary>
    public static Int32 WriteI2cEeTokenId(byte[] data, Int32 offset, TI2cEETokenIds value)
    {
        var raw = (uint)value;
        data[offset]               = (byte)((raw) & 0xFF); offset += 1;
        return offset;
    }
    
    public static Int32 GetI2cEeTokenIdSize(TI2cEETokenIds value)
    {
        return 1;
    }
    
    /// <summary>
    /// Returns the bare member name, with no type prefix, for the five known token ids, and
    /// "&lt;error&gt;" otherwise.
    /// </summary>
    public static string GetI2cEeTokenIdName(TI2cEETokenIds value)
    {
        switch (value)
        {
            case TI2cEETokenIds.kAllTokens:
                return "kAllTokens";
            case TI2cEETokenIds.kBurnInSeconds:
                return "kBurnInSeconds";
            case TI2cEETokenIds.kBurnInFails:
                return "kBurnInFails";
            case TI2cEETokenIds.kBurnInVfStatus:
                return "kBurnInVfStatus";
            case TI2cEETokenIds.kBurnInSuccessStatus:
                return "kBurnInSuccessStatus";
            default:
                return "<error>";
        }
    }
    
    /// <summary>
    /// One-byte state reader; consumes data[offset] and returns offset + 1.
    /// </summary>
    public static Int32 ReadEbiState(byte[] data, Int32 offset, out TEBIState value)
    {
        uint raw = 0;
        raw                        = (uint)((raw << 8) | data[offset]); offset += 1;
        value                      = (TEBIState)raw;
        return offset;
    }
    
    /// <summary>
    /// Writes the state's low byte and advances offset by one.
    /// </summary>
    public static Int32 WriteEbiState(byte[] data, Int32 offset, TEBIState value)
    {
        var raw = (uint)value;
        data[offset]               = (byte)((raw) & 0xFF); offset += 1;
        return offset;
    }
    
    public static Int32 GetEbiStateSize(TEBIState value)
    {
        return 1;
    }
    
    /// <summary>
    /// The four known states get their names. kUnknown is a real member and returns "kUnknown",
    /// while a number with no member returns "&lt;error&gt;", so the two cases stay distinguishable
    /// in output.
    /// </summary>
    public static string GetEbiStateName(TEBIState value)
    {
        switch (value)
        {
            case TEBIState.kBurningIn:
                return "kBurningIn";
            case TEBIState.kBurnInSuccess:
                return "kBurnInSuccess";
            case TEBIState.kBurnInFail:
                return "kBurnInFail";
            case TEBIState.kUnknown:
                return "kUnknown";
            default:
                return "<error>";
        }
    }
    
    /// <summary>
    /// Reads the log action as one byte and advances offset by one; any byte is cast without
    /// validation.
    /// </summary>
    public static Int32 ReadI2cEeLogAction(byte[] data, Int32 offset, out TI2cEELogAction value)
    {
        uint raw = 0;
        raw                        = (uint)((raw << 8) | data[offset]); offset += 1;
        value                      = (TI2cEELogAction)raw;
        return offset;
    }
    
    /// <summary>
    /// Writes the action's low byte at offset and returns offset + 1.
    /// </summary>
    public static Int32 WriteI2cEeLogAction(byte[] data, Int32 offset, TI2cEELogAction value)
    {
        var raw = (uint)value;
        data[offset]               = (byte)((raw) & 0xFF); offset += 1;
        return offset;
    }
    
    public static Int32 GetI2cEeLogActionSize(TI2cEELogAction value)
    {
        return 1;
    }
    
    /// <summary>
    /// Only kCommitToFlash is named; every other value maps to "&lt;error&gt;".
    /// </summary>
    public static string GetI2cEeLogActionName(TI2cEELogAction value)
    {
        switch(value)
        {
            case TI2cEELogAction.kCommitToFlash:
                return "kCommitToFlash";
            default:
                return "<error>";
        }
    }
    
    /// <summary>
    /// Reads two bytes, most significant first, and returns offset + 2. For bytes 0x01 0x0A at
    /// offset 3, raw becomes 0x01 after the first step and 0x010A (266) after the second, and the
    /// method returns 5. Both bytes must lie inside the array.
    /// </summary>
    public static Int32 ReadFadeValueType(byte[] data, Int32 offset, out TFadeValueType value)
    {
        uint raw = 0;
        raw                        = (uint)((raw << 8) | data[offset]); offset += 1;
        // The second shift moves the first byte into bits 8 to 15 before the next byte fills bits
        // 0 to 7. Swapping the byte sources would reverse the byte order.
        raw                        = (uint)((raw << 8) | data[offset]); offset += 1;
        value                      = (TFadeValueType)raw;
        return offset;
    }
    
    /// <summary>
    /// Writes the value big-endian in two bytes, high byte at offset and low byte at offset + 1,
    /// and returns offset + 2. For 266 (0x010A) the bytes are 0x01 then 0x0A, which
    /// ReadFadeValueType turns back into 266.
    /// </summary>
    public static Int32 WriteFadeValueType(byte[] data, Int32 offset, TFadeValueType value)
    {
        var raw = (uint)value;
        // Shifting right by 8 and masking picks bits 8 to 15; bits above 15 are dropped, so only
        // values up to 0xFFFF round-trip.
        data[offset]               = (byte)((raw >> 8) & 0xFF); offset += 1;
        data[offset]               = (byte)((raw) & 0xFF); offset += 1;
        return offset;
    }
    
    /// <summary>
    /// Returns 2 for every value, unlike the one-byte sizes elsewhere in this class, because the
    /// reader and writer both move two bytes.
    /// </summary>
    public static Int32 GetFadeValueTypeSize(TFadeValueType value)
    {
        return 2;
    }
    
    /// <summary>
    /// Each of the sixteen listed fade value types returns its identifier text; any other number
    /// gives "&lt;error&gt;".
    /// </summary>
    public static string GetFadeValueTypeName(TFadeValueType value)
    {
        switch (value)
        {
            case TFadeValueType.kFadeValueType_masterI:
                return "kFadeValueType_masterI";
            case TFadeValueType.kFadeValueType_i:
                return "kFadeValueType_i";
            case TFadeValueType.kFadeValueType_power:
                return "kFadeValueType_power";
            case TFadeValueType.kFadeValueType_r:
                return "kFadeValueType_r";
            case TFadeValueType.kFadeValueType_g:
                return "kFadeValueType_g";
            case TFadeValueType.kFadeValueType_b:
                return "kFadeValueType_b";
            case TFadeValueType.kFadeValueType_w:
                return "kFadeValueType_w";
            case TFadeValueType.kFadeValueType_a:
                return "kFadeValueType_a";
            case TFadeValueType.kFadeValueType_cct:
                return "kFadeValueType_cct";
            case TFadeValueType.kFadeValueType_duv:
                return "kFadeValueType_duv";
            case TFadeValueType.kFadeValueType_fade:
                return "kFadeValueType_fade";
            case TFadeValueType.kFadeValueType_x:
                return "kFadeValueType_x";
            case TFadeValueType.kFadeValueType_y:
                return "kFadeValueType_y";
            case TFadeValueType.kFadeValueType_v:
                return "kFadeValueType_v";
            case TFadeValueType.kFadeValueType_lumen:
                return "kFadeValueType_lumen";
            case TFadeValueType.kFadeValueType_rel:
                return "kFadeValueType_rel";
            default:
                return "<error>";
        }
    }

    /// <summary>
    /// Same two-byte big-endian layout as ReadFadeValueType: raw equals first byte times 256 plus
    /// second byte, so 0x00 0x03 gives 3. Returns offset + 2.
    /// </summary>
    public static Int32 ReadExtendedStatusCode(byte[] data, Int32 offset, out ExtendedStatusCode value)
    {
        uint raw = 0;
        raw                        = (uint)((raw << 8) | data[offset]); offset += 1;
        raw                        = (uint)((raw << 8) | data[offset]); offset += 1;
        value                      = (ExtendedStatusCode)raw;
        return offset;
    }
    
    /// <summary>
    /// Writes the high byte, then the low byte, and returns offset + 2. Only the lower 16 bits of
    /// the code reach the array.
    /// </summary>
    public static Int32 WriteExtendedStatusCode(byte[] data, Int32 offset, ExtendedStatusCode value)
    {
        var raw = (uint)value;
        data[offset]               = (byte)((raw >> 8) & 0xFF); offset += 1;
        data[offset]               = (byte)((raw) & 0xFF); offset += 1;
        return offset;
    }
    
    /// <summary>
    /// Constant 2, matching the two bytes written by WriteExtendedStatusCode and consumed by
    /// ReadExtendedStatusCode.
    /// </summary>
    public static Int32 GetExtendedStatusCodeSize(ExtendedStatusCode value)
    {
        return 2;
    }
    
    /// <summary>
    /// Each of the four sensor members returns the fixed string written in its case; unlisted codes
    /// return "&lt;error&gt;".
    /// </summary>
    public static string GetExtendedStatusCodeName(ExtendedStatusCode value)
    {
        switch (value)
        {
            case ExtendedStatusCode.SensorA:
                return "kDimmingLevelType_power";
            case ExtendedStatusCode.SensorB:
                return "kDimmingLevelType_i";
            case ExtendedStatusCode.SensorC:
                return "kDimmingLevelType_duv";
            case ExtendedStatusCode.SensorD:
                return "kDimmingLevelType_rel";
            default:
                return "<error>";
        }
    }
    
    /// <summary>
    /// The command takes one byte; returns offset + 1 and casts the byte without checking it
    /// against the listed commands.
    /// </summary>
    public static Int32 ReadHalAnalogCommand(byte[] data, Int32 offset, out THalAnalogCommand value)
    {
        uint raw = 0;
        raw                        = (uint)((raw << 8) | data[offset]); offset += 1;
        value                      = (THalAnalogCommand)raw;
        return offset;
    }
    
    /// <summary>
    /// Writes the command's low byte and returns offset + 1.
    /// </summary>
    public static Int32 WriteHalAnalogCommand(byte[] data, Int32 offset, THalAnalogCommand value)
    {
        var raw = (uint)value;
        data[offset]               = (byte)((raw) & 0xFF); offset += 1;
        return offset;
    }
    
    public static Int32 GetHalAnalogCommandSize(THalAnalogCommand value)
    {
        return 1;
    }
    
    /// <summary>
    /// Each listed command returns its identifier text. Any number outside the listed commands,
    /// including one read from an unexpected byte, returns "&lt;error&gt;".
    /// </summary>
    public static string GetHalAnalogCommandName(THalAnalogCommand value)
    {
        switch (value)
        {
            case THalAnalogCommand.kHalAnalogCommand_setDACOffset:
                return "kHalAnalogCommand_setDACOffset";
            case THalAnalogCommand.kHalAnalogCommand_getDACOffset:
                return "kHalAnalogCommand_getDACOffset";
            case THalAnalogCommand.kHalAnalogCommand_setDACGain:
                return "kHalAnalogCommand_setDACGain";
            case THalAnalogCommand.kHalAnalogCommand_getDACGain:
                return "kHalAnalogCommand_getDACGain";
            case THalAnalogCommand.kHalAnalogCommand_setADCOffset:
                return "kHalAnalogCommand_setADCOffset";
            case THalAnalogCommand.kHalAnalogCommand_getADCOffset:
                return "kHalAnalogCommand_getADCOffset";
            case THalAnalogCommand.kHalAnalogCommand_setADCGain:
                return "kHalAnalogCommand_setADCGain";
            case THalAnalogCommand.kHalAnalogCommand_getADCGain:
                return "kHalAnalogCommand_getADCGain";
            case THalAnalogCommand.kHalAnalogCommand_enablePower:
                return "kHalAnalogCommand_enablePower";
            case THalAnalogCommand.kHalAnalogCommand_enableCurrentSource:
                return "kHalAnalogCommand_enableCurrentSource";
            case THalAnalogCommand.kHalAnalogCommand_setCurrentSourceRange:
                return "kHalAnalogCommand_setCurrentSourceRange";
            case THalAnalogCommand.kHalAnalogCommand_enableSink:
                return "kHalAnalogCommand_enableSink";
            case THalAnalogCommand.kHalAnalogCommand_setRegulator:
                return "kHalAnalogCommand_setRegulator";
            case THalAnalogCommand.kHalAnalogCommand_isPowerEnabled:
                return "kHalAnalogCommand_isPowerEnabled";
            case THalAnalogCommand.kHalAnalogCommand_isCurrentSourceEnabled:
                return "kHalAnalogCommand_isCurrentSourceEnabled";
            case THalAnalogCommand.kHalAnalogCommand_getCurrentSourceRange:
                return "kHalAnalogCommand_getCurrentSourceRange";
            case THalAnalogCommand.kHalAnalogCommand_isSinkEnabled:
                return "kHalAnalogCommand_isSinkEnabled";
            case THalAnalogCommand.kHalAnalogCommand_getRegulator:
                return "kHalAnalogCommand_getRegulator";
            case THalAnalogCommand.kHalAnalogCommand_setRelay:
                return "kHalAnalogCommand_setRelay";
            case THalAnalogCommand.kHalAnalogCommand_getRelay:
                return "kHalAnalogCommand_getRelay";
            case THalAnalogCommand.kHalAnalogCommand_getMAC:
                return "kHalAnalogCommand_getMAC";
            case THalAnalogCommand.kHalAnalogCommand_setPCALPassToken:
                return "kHalAnalogCommand_setPCALPassToken";
            case THalAnalogCommand.kHalAnalogCommand_getPCALPassToken:
                return "kHalAnalogCommand_getPCALPassToken";
            default:
                return "<error>";
        }
    }
    
    /// <summary>
    /// Reads the payload type from one byte and returns offset + 1.
    /// </summary>
    public static Int32 ReadDmxInputPayloadType(byte[] data, Int32 offset, out TDMXInputPayloadType value)
    {
        uint raw = 0;
        raw                        = (uint)((raw << 8) | data[offset]); offset += 1;
        value                      = (TDMXInputPayloadType)raw;
        return offset;
    }
    
    /// <summary>
    /// Writes the payload type's low byte at offset and advances by one.
    /// </summary>
    public static Int32 WriteDmxInputPayloadType(byte[] data, Int32 offset, TDMXInputPayloadType value)
    {
        var raw = (uint)value;
        data[offset]               = (byte)((raw) & 0xFF); offset += 1;
        return offset;
    }
    
    public static Int32 GetDmxInputPayloadTypeSize(TDMXInputPayloadType value)
    {
        return 1;
    }
    
    /// <summary>
    /// relay and noRelay are named; every other value returns "&lt;error&gt;".
    /// </summary>
    public static string GetDmxInputPayloadTypeName(TDMXInputPayloadType value)
    {
        switch (value)
        {
            case TDMXInputPayloadType.kDMXInputPayloadType_relay:
                return "kDMXInputPayloadType_relay";
            case TDMXInputPayloadType.kDMXInputPayloadType_noRelay:
                return "kDMXInputPayloadType_noRelay";
            default:
                return "<error>";
        }
    }
    
    /// <summary>
    /// One-byte opcode reader; consumes data[offset] and returns offset + 1.
    /// </summary>
    public static Int32 ReadSetupDmxForLampOpcode(byte[] data, Int32 offset, out TSetupDMXForLampOpcode value)
    {
        uint raw = 0;
        raw                        = (uint)((raw << 8) | data[offset]); offset += 1;
        value                      = (TSetupDMXForLampOpcode)raw;
        return offset;
    }
    
    /// <summary>
    /// Writes the opcode's low byte and returns offset + 1.
    /// </summary>
    public static Int32 WriteSetupDmxForLampOpcode(byte[] data, Int32 offset, TSetupDMXForLampOpcode value)
    {
        var raw = (uint)value;
        data[offset]               = (byte)((raw) & 0xFF); offset += 1;
        return offset;
    }
    
    public static Int32 GetSetupDmxForLampOpcodeSize(TSetupDMXForLampOpcode value)
    {
        return 1;
    }
    
    /// <summary>
    /// add and remove are named; any other opcode returns "&lt;error&gt;".
    /// </summary>
    public static string GetSetupDmxForLampOpcodeName(TSetupDMXForLampOpcode value)
    {
        switch (value)
        {
            case TSetupDMXForLampOpcode.kSetupDMXForLampOpcode_add:
                return "kSetupDMXForLampOpcode_add";
            case TSetupDMXForLampOpcode.kSetupDMXForLampOpcode_remove:
                return "kSetupDMXForLampOpcode_remove";
            default:
                return "<error>";
        }
    }
    
    /// <summary>
    /// Reads the polarity as one byte and returns offset + 1; values outside the two members are
    /// still cast.
    /// </summary>
    public static Int32 ReadGangedPortPolarity(byte[] data, Int32 offset, out TGangedPortPolarity value)
    {
        uint raw = 0;
        raw                        = (uint)((raw << 8) | data[offset]); offset += 1;
        value                      = (TGangedPortPolarity)raw;
        return offset;
    }
    
    /// <summary>
    /// Writes the polarity's low byte and returns offset + 1.
    /// </summary>
    public static Int32 WriteGangedPortPolarity(byte[] data, Int32 offset, TGangedPortPolarity value)
    {
        var raw = (uint)value;
        data[offset]               = (byte)((raw) & 0xFF); offset += 1;
        return offset;
    }
    
    public static Int32 GetGangedPortPolaritySize(TGangedPortPolarity value)
    {
        return 1;
    }
    
    /// <summary>
    /// belowValue and aboveValue are named; anything else returns "&lt;error&gt;".
    /// </summary>
    public static string GetGangedPortPolarityName(TGangedPortPolarity value)
    {
        switch (value)
        {
            case TGangedPortPolarity.kGangedPortPolarity_belowValue:
                return "kGangedPortPolarity_belowValue";
            case TGangedPortPolarity.kGangedPortPolarity_aboveValue:
                return "kGangedPortPolarity_aboveValue";
            default:
                return "<error>";
        }
    }
    
    /// <summary>
    /// One-byte command reader with the same steps as the others in this class.
    /// </summary>
    public static Int32 ReadAnalogSettingsCommand(byte[] data, Int32 offset, out TAnalogSettingsCommand value)
    {
        uint raw = 0;
        raw                        = (uint)((raw << 8) | data[offset]); offset += 1;
        value                      = (TAnalogSettingsCommand)raw;
        return offset;
    }
    
    /// <summary>
    /// Writes the command's low byte at offset and returns offset + 1.
    /// </summary>
    public static Int32 WriteAnalogSettingsCommand(byte[] data, Int32 offset, TAnalogSettingsCommand value)
    {
        var raw = (uint)value;
        data[offset]               = (byte)((raw) & 0xFF); offset += 1;
        return offset;
    }
    
    public static Int32 GetAnalogSettingsCommandSize(TAnalogSettingsCommand value)
    {
        return 1;
    }
    
    /// <summary>
    /// The four set/get pairs (step size, sample period, ganged port settings, analog input
    /// scaling) are named; other numbers return "&lt;error&gt;".
    /// </summary>
    public static string GetAnalogSettingsCommandName(TAnalogSettingsCommand value)
    {
        switch (value)
        {
            case TAnalogSettingsCommand.kAnalogSettingsCommand_setStepSize:
                return "kAnalogSettingsCommand_setStepSize";
            case TAnalogSettingsCommand.kAnalogSettingsCommand_getStepSize:
                return "kAnalogSettingsCommand_getStepSize";
            case TAnalogSettingsCommand.kAnalogSettingsCommand_setSamplePeriod:
                return "kAnalogSettingsCommand_setSamplePeriod";
            case TAnalogSettingsCommand.kAnalogSettingsCommand_getSamplePeriod:
                return "kAnalogSettingsCommand_getSamplePeriod";
            case TAnalogSettingsCommand.kAnalogSettingsCommand_setGangedPortSettings:
                return "kAnalogSettingsCommand_setGangedPortSettings";
            case TAnalogSettingsCommand.kAnalogSettingsCommand_getGangedPortSettings:
                return "kAnalogSettingsCommand_getGangedPortSettings";
            case TAnalogSettingsCommand.kAnalogSettingsCommand_setAnalogInputScaling:
                return "kAnalogSettingsCommand_setAnalogInputScaling";
            case TAnalogSettingsCommand.kAnalogSettingsCommand_getAnalogInputScaling:
                return "kAnalogSettingsCommand_getAnalogInputScaling";
            default:
                return "<error>";
        }
    }
    
    /// <summary>
    /// Reads the interface type from one byte and returns offset + 1.
    /// </summary>
    public static Int32 ReadNetworkInterfaceType(byte[] data, Int32 offset, out TNetworkInterfaceType value)
    {
        uint raw = 0;
        raw                        = (uint)((raw << 8) | data[offset]); offset += 1;
        value                      = (TNetworkInterfaceType)raw;
        return offset;
    }
    
    /// <summary>
    /// Writes the interface type's low byte and returns offset + 1.
    /// </summary>
    public static Int32 WriteNetworkInterfaceType(byte[] data, Int32 offset, TNetworkInterfaceType value)
    {
        var raw = (uint)value;
        data[offset]               = (byte)((raw) & 0xFF); offset += 1;
        return offset;
    }
    
    public static Int32 GetNetworkInterfaceTypeSize(TNetworkInterfaceType value)
    {
        return 1;
    }
    
    /// <summary>
    /// The Eth0, Eth1 and WiFi0 interfaces are named; any other value returns "&lt;error&gt;".
    /// </summary>
    public static string GetNetworkInterfaceTypeName(TNetworkInterfaceType value)
    {
        switch (value)
        {
            case TNetworkInterfaceType.kNetworkInterfaceType_Eth0:
                return "kNetworkInterfaceType_Eth0";
            case TNetworkInterfaceType.kNetworkInterfaceType_Eth1:
                return "kNetworkInterfaceType_Eth1";
            case TNetworkInterfaceType.kNetworkInterfaceType_WiFi0:
                return "kNetworkInterfaceType_WiFi0";
            default:
                return "<error>";
        }
    }
    
    /// <summary>
    /// One-byte security type reader; returns offset + 1.
    /// </summary>
    public static Int32 ReadWiFiSecurityType(byte[] data, Int32 offset, out TWiFiSecurityType value)
    {
        uint raw = 0;
        raw                        = (uint)((raw << 8) | data[offset]); offset += 1;
        value                      = (TWiFiSecurityType)raw;
        return offset;
    }
    
    /// <summary>
    /// Writes the security type's low byte and returns offset + 1.
    /// </summary>
    public static Int32 WriteWiFiSecurityType(byte[] data, Int32 offset, TWiFiSecurityType value)
    {
        var raw = (uint)value;
        data[offset]               = (byte)((raw) & 0xFF); offset += 1;
        return offset;
    }
    
    public static Int32 GetWiFiSecurityTypeSize(TWiFiSecurityType value)
    {
        return 1;
    }
    
    /// <summary>
    /// kWiFiSecurityType_NA is a real member and returns its own text, distinct from the
    /// "&lt;error&gt;" given to numbers with no member.
    /// </summary>
    public static string GetWiFiSecurityTypeName(TWiFiSecurityType value)
    {
        switch(value)
        {
            case TWiFiSecurityType.kWiFiSecurityType_Open:
                return "kWiFiSecurityType_Open";
            case TWiFiSecurityType.kWiFiSecurityType_WEP:
                return "kWiFiSecurityType_WEP";
            case TWiFiSecurityType.kWiFiSecurityType_WPA:
                return "kWiFiSecurityType_WPA";
            case TWiFiSecurityType.kWiFiSecurityType_WPA2:
                return "kWiFiSecurityType_WPA2";
            case TWiFiSecurityType.kWiFiSecurityType_WPAEnterprise:
                return "kWiFiSecurityType_WPAEnterprise";
            case TWiFiSecurityType.kWiFiSecurityType_WPA2Enterprise:
                return "kWiFiSecurityType_WPA2Enterprise";
            case TWiFiSecurityType.kWiFiSecurityType_NA:
                return "kWiFiSecurityType_NA";
            default:
                return "<error>";
        }
    }
    
    /// <summary>
    /// Reads the encryption type from one byte and advances offset by one.
    /// </summary>
    public static Int32 ReadWiFiWpaEncryptionType(byte[] data, Int32 offset, out TWiFiWPAEncryptionType value)
    {
        uint raw = 0;
        raw                        = (uint)((raw << 8) | data[offset]); offset += 1;
        value                      = (TWiFiWPAEncryptionType)raw;
        return offset;
    }
    
    /// <summary>
    /// Writes the encryption type's low byte and returns offset + 1.
    /// </summary>
    public static Int32 WriteWiFiWpaEncryptionType(byte[] data, Int32 offset, TWiFiWPAEncryptionType value)
    {
        var raw = (uint)value;
        data[offset]               = (byte)((raw) & 0xFF); offset += 1;
        return offset;
    }
    
    public static Int32 GetWiFiWpaEncryptionTypeSize(TWiFiWPAEncryptionType value)
    {
        return 1;
    }
    
    /// <summary>
    /// TKIP, CCMP and NA are named; NA returns its own text, and unknown numbers return
    /// "&lt;error&gt;".
    /// </summary>
    public static string GetWiFiWpaEncryptionTypeName(TWiFiWPAEncryptionType value)
    {
        switch (value)
        {
            case TWiFiWPAEncryptionType.kWiFiWPAEncryptionType_TKIP:
                return "kWiFiWPAEncryptionType_TKIP";
            case TWiFiWPAEncryptionType.kWiFiWPAEncryptionType_CCMP:
                return "kWiFiWPAEncryptionType_CCMP";
            case TWiFiWPAEncryptionType.kWiFiWPAEncryptionType_NA:
                return "kWiFiWPAEncryptionType_NA";
            default:
                return "<error>";
        }
    }
    
    /// <summary>
    /// One-byte reader for the error indicator opcode; returns offset + 1 and performs no range
    /// check on the byte.
    /// </summary>
    public static Int32 ReadErrorIndicatorOpcode(byte[] data, Int32 offset, out TErrorIndicatorOpcode value)
    {
        uint raw = 0;
        raw                        = (uint)((raw << 8) | data[offset]); offset += 1;
        value                      = (TErrorIndicatorOpcode)raw;
        return offset;
    }
    
    /// <summary>
    /// Writes the opcode's low byte at offset and returns offset + 1, in the same layout
    /// ReadErrorIndicatorOpcode reads.
    /// </summary>
    public static Int32 WriteErrorIndicatorOpcode(byte[] data, Int32 offset, TErrorIndicatorOpcode value)
    {
        var raw = (uint)value;
        data[offset]               = (byte)((raw) & 0xFF); offset += 1;
        return offset;
    }
    
    /// <summary>
    /// Returns 1 for every opcode, matching the single byte moved by the reader and writer.
    /// </summary>
    public static Int32 GetErrorIndicatorOpcodeSize(TErrorIndicatorOpcode value)
    {
        return 1;
    }
}
