/*
 * Converts a set of enum types to and from fixed-width bytes in a caller-supplied array, and maps
 * their values to display text through StringLookup. Each Write method, and most Read methods,
 * takes the buffer and a start index and returns the index just past the bytes it touched. A
 * caller can chain several fields by passing each returned index into the next call. The Size
 * methods report the same one- or two-byte widths and must stay in step with the matching Read and
 * Write. Two-byte values are stored high byte first, and Name methods fall back to one shared
 * string index for values without their own case.
 */
using System;

public partial class EnumCodec
{
    /*
     Encode WebSocketOpcode into the given byte array.
     Advances the index by the number of bytes in this type.
     */
    public static int WriteWebSocketOpcode(byte[] buffer, int index, EnumCodec.WebSocketOpcode value)
    {
        // Widening to UInt32 gives a plain unsigned number to mask. Only the low byte survives the
        // next step, so an opcode number of 0x1FF would be stored as 0xFF.
        UInt32 enum_int = (UInt32)value;
        buffer[index] = (byte)(enum_int & 255);
        // The returned index is where the next field starts and advances by exactly
        // GetWebSocketOpcodeSize. The buffer needs at least index + 1 elements, or the array
        // access throws IndexOutOfRangeException.
        return (index + 1);
    }

    /*
     Get the descriptor fixed size for WebSocketOpcode.
     */
    public static int GetWebSocketOpcodeSize(EnumCodec.WebSocketOpcode value)
    {
        // This width matches the single byte that WriteWebSocketOpcode stores. The argument does
        // not affect the result, so the size can be used to reserve buffer space before encoding.
        return 1;
    }

    /*
     Get the descriptor string for WebSocketOpcode.
     */
    public static string GetWebSocketOpcodeName(EnumCodec.WebSocketOpcode value)
    {
        // Each listed opcode maps to its own StringLookup index. The text itself comes from
        // StringLookup and is not built here.
        switch (value)
        {
            case EnumCodec.WebSocketOpcode.kWebSocketOpcode_RegisterButtonChangeObserver:
                return StringLookup.GetString(45599);
            case EnumCodec.WebSocketOpcode.kWebSocketOpcode_RegisterObjectChangeObserver:
                return StringLookup.GetString(45793);
            case EnumCodec.WebSocketOpcode.kWebSocketOpcode_ButtonChangeNotification:
                return StringLookup.GetString(45747);
            case EnumCodec.WebSocketOpcode.kWebSocketOpcode_ObjectChangeNotification:
                return StringLookup.GetString(45721);
            case EnumCodec.WebSocketOpcode.kWebSocketOpcode_RegisterExtendedButtonChangeObserver:
                return StringLookup.GetString(45935);
            case EnumCodec.WebSocketOpcode.kWebSocketOpcode_RegisterObserverV2:
                return StringLookup.GetString(45881);
            case EnumCodec.WebSocketOpcode.kWebSocketOpcode_ObserverV2Notification:
                return StringLookup.GetString(45829);
            // Any value without a case reaches this index, including numbers outside the declared
            // members that a cast can produce. Every other Name method in this file uses the same
            // fallback index.
            default:
                return StringLookup.GetString(23269);
        }
    }

    /*
     Decode WebSocketObserverV2RegType from the given byte array.
     Advances the index by the number of bytes in this type.
     */
    public static int ReadWebSocketObserverV2RegType(byte[] buffer, int index, out EnumCodec.WebSocketObserverV2RegType value)
    {
        // Because the accumulator starts at zero, the first shift moves nothing in. After both
        // steps, temp_int holds buffer[index] in bits 8–15 and buffer[index+1] in bits 0–7.
        UInt32 temp_int = 0;
        temp_int = (temp_int << 8) | buffer[index];
        // For example, bytes 0x00 0x03 give (0 << 8 | 0x00) = 0 and then (0 << 8 | 0x03) = 3, so
        // the value read is 3. Bytes 0x01 0x00 give 256.
        temp_int = (temp_int << 8) | buffer[index+1];
        // The cast does not check membership. An undeclared number flows on and later shows up as
        // the fallback text in GetWebSocketObserverV2RegTypeName.
        value = (EnumCodec.WebSocketObserverV2RegType)temp_int;
        // The index advances by two, matching GetWebSocketObserverV2RegTypeSize. Both
        // buffer[index] and buffer[index+1] must exist, or the read throws
        // IndexOutOfRangeException.
        return (index + 2);
    }
    /// <summary>
    /// This is the mirror of ReadWebSocketObserverV2RegType: it writes the high byte first, so a
    /// round trip returns the same number for anything that fits in 16 bits.
    /// </summary>
    public static int WriteWebSocketObserverV2RegType(byte[] buffer, int index, EnumCodec.WebSocketObserverV2RegType value)
    {
        UInt32 enum_int = (UInt32)value;
        // Shifting right by 8 and masking isolates bits 8–15. For 0x0102, this writes 0x01 here
        // and 0x02 on the next line. Bits above 15 are dropped, so 0x10002 is stored as 0x00 0x02.
        buffer[index] = (byte)((enum_int >> 8) & 255);
        buffer[index+1] = (byte)(enum_int & 255);
        return (index + 2);
    }

    /*
     Get the descriptor fixed size for WebSocketObserverV2RegType.
     */
    public static int GetWebSocketObserverV2RegTypeSize(EnumCodec.WebSocketObserverV2RegType value)
    {
        // This is the two bytes moved by the Read and Write for this type. Any caller that sums
        // field sizes to lay out a message depends on this number matching them.
        return 2;
    }

    /*
     Get the descriptor string for WebSocketObserverV2RegType.
     */
    public static string GetWebSocketObserverV2RegTypeName(EnumCodec.WebSocketObserverV2RegType value)
    {
        // The four listed registration kinds map to their own string indices. A number decoded
        // from a buffer that matches none of them reaches the default branch.
        switch (value)
        {
            case EnumCodec.WebSocketObserverV2RegType.kWebSocketObserverV2RegType_ButtonChange:
                return StringLookup.GetString(46061);
            case EnumCodec.WebSocketObserverV2RegType.kWebSocketObserverV2RegType_PublishBegin:
                return StringLookup.GetString(46002);
            case EnumCodec.WebSocketObserverV2RegType.kWebSocketObserverV2RegType_HubReady:
                return StringLookup.GetString(45979);
            case EnumCodec.WebSocketObserverV2RegType.kWebSocketObserverV2RegType_GroupStateChanged:
                return StringLookup.GetString(44132);
            default:
                return StringLookup.GetString(23269);
        }
    }

    /*
     Decode OblaniaStatusCode from the given byte array.
     Advances the index by the number of bytes in this type.
     */
    public static int ReadOblaniaStatusCode(byte[] buffer, int index, out EnumCodec.OblaniaStatusCode value)
    {
        UInt32 temp_int = 0;
        // Status codes are two bytes, high byte first. This must stay the mirror of
        // WriteOblaniaStatusCode or every status will decode byte-swapped. The cast does not
        // check membership, so unknown codes pass through as plain numbers.
        temp_int = (temp_int << 8) | buffer[index];
        temp_int = (temp_int << 8) | buffer[index+1];
        value = (EnumCodec.OblaniaStatusCode)temp_int;
        return (index + 2);
    }
    /// <summary>
    /// Uses the big-endian layout that ReadOblaniaStatusCode expects. For a code of 0x0203,
    /// buffer[index] becomes 0x02, buffer[index+1] becomes 0x03, and the returned index is two past
    /// the start.
    /// </summary>
    public static int WriteOblaniaStatusCode(byte[] buffer, int index, EnumCodec.OblaniaStatusCode value)
    {
        UInt32 enum_int = (UInt32)value;
        buffer[index] = (byte)((enum_int >> 8) & 255);
        buffer[index+1] = (byte)(enum_int & 255);
        return (index + 2);
    }

    /*
     Get the descriptor fixed size for OblaniaStatusCode.
     */
    public static int GetOblaniaStatusCodeSize(EnumCodec.OblaniaStatusCode value)
    {
        // This must match the two bytes that ReadOblaniaStatusCode and WriteOblaniaStatusCode
        // move. Changing one without the others misaligns every later field in a message.
        return 2;
    }

    /*
     Get the descriptor string for OblaniaStatusCode.
     */
    public static string GetOblaniaStatusCodeName(EnumCodec.OblaniaStatusCode value)
    {
        // Each status member has its own StringLookup index. A status member added without a case
        // here is not an error; it shows the shared fallback text.
        switch (value)
        {
            case EnumCodec.OblaniaStatusCode.kStatus_Success:
                return StringLookup.GetString(44086);
            case EnumCodec.OblaniaStatusCode.kStatus_NodeAlreadyProvisioned:
                return StringLookup.GetString(44070);
            case EnumCodec.OblaniaStatusCode.kStatus_NoResponseReceived:
                return StringLookup.GetString(44057);
            case EnumCodec.OblaniaStatusCode.kStatus_ProvisioningDongleNotJoined:
                return StringLookup.GetString(44284);
            case EnumCodec.OblaniaStatusCode.kStatus_ProvisioningTimeoutError:
                return StringLookup.GetString(44248);
            case EnumCodec.OblaniaStatusCode.kStatus_ProvisioningDevicesFailedToJoin:
                return StringLookup.GetString(44217);
            case EnumCodec.OblaniaStatusCode.kStatus_NetworkingStackStatusLocked:
                return StringLookup.GetString(44161);
            case EnumCodec.OblaniaStatusCode.kStatus_InvalidHardwareType:
                return StringLookup.GetString(44397);
            case EnumCodec.OblaniaStatusCode.kStatus_InvalidAddressType:
                return StringLookup.GetString(44353);
            case EnumCodec.OblaniaStatusCode.kStatus_SerialMessageSendFail:
                return StringLookup.GetString(44324);
            case EnumCodec.OblaniaStatusCode.kStatus_ZigbeeMessageSendFail:
                return StringLookup.GetString(44294);
            case EnumCodec.OblaniaStatusCode.kStatus_InvalidNetwork:
                return StringLookup.GetString(44536);
            case EnumCodec.OblaniaStatusCode.kStatus_NoStatusSet:
                return StringLookup.GetString(44499);
            case EnumCodec.OblaniaStatusCode.kStatus_Error:
                return StringLookup.GetString(44495);
            case EnumCodec.OblaniaStatusCode.kStatus_InsufficientMemory:
                return StringLookup.GetString(44465);
            case EnumCodec.OblaniaStatusCode.kStatus_InvalidHash:
                return StringLookup.GetString(44436);
            case EnumCodec.OblaniaStatusCode.kStatus_VersionCheckFailed:
                return StringLookup.GetString(44416);
            case EnumCodec.OblaniaStatusCode.kStatus_FirmwarePropagatorError:
                return StringLookup.GetString(44647);
            case EnumCodec.OblaniaStatusCode.kStatus_PublishingPropagatorError:
                return StringLookup.GetString(44615);
            case EnumCodec.OblaniaStatusCode.kStatus_MessageNotSentNoDestination:
                return StringLookup.GetString(44581);
            case EnumCodec.OblaniaStatusCode.kStatus_ProvisioningFileUploadFailed:
                return StringLookup.GetString(44545);
            case EnumCodec.OblaniaStatusCode.kStatus_TargetDoesNotExist:
                return StringLookup.GetString(44778);
            case EnumCodec.OblaniaStatusCode.kStatus_ConnectionNotAvailable:
                return StringLookup.GetString(44737);
            case EnumCodec.OblaniaStatusCode.kStatus_FileSaveFailed:
                return StringLookup.GetString(44704);
            case EnumCodec.OblaniaStatusCode.kStatus_SPIMessageSendFail:
                return StringLookup.GetString(44699);
            case EnumCodec.OblaniaStatusCode.kStatus_WaitForMessageCompleteCancelled:
                return StringLookup.GetString(44926);
            case EnumCodec.OblaniaStatusCode.kStatus_SuppressedResponseRetrievalTimeout:
                return StringLookup.GetString(44870);
            case EnumCodec.OblaniaStatusCode.kStatus_PeerPANsFull:
                return StringLookup.GetString(44845);
            case EnumCodec.OblaniaStatusCode.kStatus_InvalidCommand:
                return StringLookup.GetString(44806);
            case EnumCodec.OblaniaStatusCode.kStatus_InvalidLength:
                return StringLookup.GetString(45041);
            case EnumCodec.OblaniaStatusCode.kStatus_PublishInProgress:
                return StringLookup.GetString(45035);
            case EnumCodec.OblaniaStatusCode.kStatus_DeviceNotInitialized:
                return StringLookup.GetString(44993);
            case EnumCodec.OblaniaStatusCode.kStatus_InvalidKimg:
                return StringLookup.GetString(44962);
            case EnumCodec.OblaniaStatusCode.kStatus_linkStatusTimeout:
                return StringLookup.GetString(44958);
            case EnumCodec.OblaniaStatusCode.kStatus_RadioLocked:
                return StringLookup.GetString(43124);
            case EnumCodec.OblaniaStatusCode.kStatus_RadioNotLocked:
                return StringLookup.GetString(43104);
            case EnumCodec.OblaniaStatusCode.kStatus_oblaniaTransactionInvalidPointer:
                return StringLookup.GetString(43099);
            case EnumCodec.OblaniaStatusCode.kStatus_oblaniaTransactionQueueIsFull:
                return StringLookup.GetString(43042);
            // This branch is reached for any status number with no case above, such as an
            // undeclared code decoded by ReadOblaniaStatusCode.
            default:
                return StringLookup.GetString(23269);
        }
    }

    /*
     Decode ShortStatusCode from the given byte array.
     Advances the index by the number of bytes in this type.
     */
    public static int ReadShortStatusCode(byte[] buffer, int index, out EnumCodec.ShortStatusCode value)
    {
        UInt32 temp_int = 0;
        // ShortStatusCode uses the same two-byte, high-first layout as OblaniaStatusCode. Tracing
        // bytes 0xAB 0xCD gives 0xAB after this line and 0xABCD after the next.
        temp_int = (temp_int << 8) | buffer[index];
        temp_int = (temp_int << 8) | buffer[index+1];
        // The number is cast without validation. Only GetShortStatusCodeName tells a declared
        // member apart from any other 16-bit value.
        value = (EnumCodec.ShortStatusCode)temp_int;
        return (index + 2);
    }
    /// <summary>
    /// Writes the high byte, then the low byte, and returns index + 2. A value above 0xFFFF loses
    /// its upper bits through the masks.
    /// </summary>
    public static int WriteShortStatusCode(byte[] buffer, int index, EnumCodec.ShortStatusCode value)
    {
        UInt32 enum_int = (UInt32)value;
        buffer[index] = (byte)((enum_int >> 8) & 255);
        buffer[index+1] = (byte)(enum_int & 255);
        return (index + 2);
    }

    /*
     Get the descriptor fixed size for ShortStatusCode.
     */
    public static int GetShortStatusCodeSize(EnumCodec.ShortStatusCode value)
    {
        // The width is two bytes even though GetShortStatusCodeName recognises a single member.
        // The width comes from the encoding, not from how many members exist.
        return 2;
    }

    /*
     Get the descriptor string for ShortStatusCode.
     */
    public static string GetShortStatusCodeName(EnumCodec.ShortStatusCode value)
    {
        // Only one member has a case. Every other number that ReadShortStatusCode can produce gets
        // the fallback index.
        switch (value)
        {
            case EnumCodec.ShortStatusCode.OnlyOption:
                return StringLookup.GetString(43022);
            default:
                return StringLookup.GetString(23269);
        }
    }

    /*
     Decode OblaniaPeripheralState from the given byte array.
     Advances the index by the number of bytes in this type.
     */
    public static int ReadOblaniaPeripheralState(byte[] buffer, int index, out EnumCodec.OblaniaPeripheralState value)
    {
        // The one-byte types keep the same accumulator pattern. Shifting zero left does nothing,
        // so temp_int is just buffer[index], in the range 0–255.
        UInt32 temp_int = 0;
        temp_int = (temp_int << 8) | buffer[index];
        // Every byte value from 0 to 255 becomes some OblaniaPeripheralState, whether declared or
        // not, because the cast does not validate.
        value = (EnumCodec.OblaniaPeripheralState)temp_int;
        // One byte is consumed, matching GetOblaniaPeripheralStateSize. The next field starts at
        // index + 1.
        return (index + 1);
    }
    public static int WriteOblaniaPeripheralState(byte[] buffer, int index, EnumCodec.OblaniaPeripheralState value)
    {
        UInt32 enum_int = (UInt32)value;
        // Masking with 255 keeps bits 0–7. A number of 300 (0x12C) would be stored as 0x2C, which
        // is 44, and would decode as 44 on the way back.
        buffer[index] = (byte)(enum_int & 255);
        return (index + 1);
    }

    /*
     Get the descriptor fixed size for OblaniaPeripheralState.
     */
    public static int GetOblaniaPeripheralStateSize(EnumCodec.OblaniaPeripheralState value)
    {
        // This width must match the one byte that ReadOblaniaPeripheralState and
        // WriteOblaniaPeripheralState move. Otherwise fields after this one would be read at the
        // wrong offsets.
        return 1;
    }

    /*
     Get the descriptor string for OblaniaPeripheralState.
     */
    public static string GetOblaniaPeripheralStateName(EnumCodec.OblaniaPeripheralState value)
    {
        // kPeripheralState_Unknown and kPeripheralState_Invalid each have their own case and
        // string index. The default branch covers only numbers that match no case.
        switch (value)
        {
            case EnumCodec.OblaniaPeripheralState.kPeripheralState_Unknown:
                return StringLookup.GetString(43233);
            case EnumCodec.OblaniaPeripheralState.kPeripheralState_USB:
                return StringLookup.GetString(43206);
            case EnumCodec.OblaniaPeripheralState.kPeripheralState_I2CDebug:
                return StringLookup.GetString(43187);
            case EnumCodec.OblaniaPeripheralState.kPeripheralState_I2CApplication:
                return StringLookup.GetString(43177);
            case EnumCodec.OblaniaPeripheralState.kPeripheralState_SPI:
                return StringLookup.GetString(43145);
            case EnumCodec.OblaniaPeripheralState.kPeripheralState_kNodetest:
                return StringLookup.GetString(43362);
            case EnumCodec.OblaniaPeripheralState.kPeripheralState_kNodetest_Start:
                return StringLookup.GetString(43353);
            case EnumCodec.OblaniaPeripheralState.kPeripheralState_TriacDimmer:
                return StringLookup.GetString(43302);
            case EnumCodec.OblaniaPeripheralState.kPeripheralState_Analog:
                return StringLookup.GetString(43291);
            case EnumCodec.OblaniaPeripheralState.kPeripheralState_SPINoCTS:
                return StringLookup.GetString(43507);
            case EnumCodec.OblaniaPeripheralState.kPeripheralState_DistributedController:
                return StringLookup.GetString(43497);
            case EnumCodec.OblaniaPeripheralState.kPeripheralState_Invalid:
                return StringLookup.GetString(43440);
            // This fallback applies to undeclared byte values, not to the Unknown or Invalid
            // members listed above.
            default:
                return StringLookup.GetString(23269);
        }
    }

    /*
     Decode DeviceType from the given byte array.
     Advances the index by the number of bytes in this type.
     */
    public static int ReadDeviceType(byte[] buffer, int index, out EnumCodec.DeviceType value)
    {
        UInt32 temp_int = 0;
        // The device type occupies a single byte, so the decoded number is simply buffer[index],
        // from 0 to 255.
        temp_int = (temp_int << 8) | buffer[index];
        value = (EnumCodec.DeviceType)temp_int;
        // Returns the position right after the byte just read, which is the offset a caller uses
        // for the following field.
        return (index + 1);
    }
    public static int WriteDeviceType(byte[] buffer, int index, EnumCodec.DeviceType value)
    {
        UInt32 enum_int = (UInt32)value;
        // Only the low eight bits of the device type are stored. Any member numbered above 255
        // would not survive a write-read round trip unchanged.
        buffer[index] = (byte)(enum_int & 255);
        return (index + 1);
    }

    /*
     Get the descriptor fixed size for DeviceType.
     */
    public static int GetDeviceTypeSize(EnumCodec.DeviceType value)
    {
        // This one-byte width must match ReadDeviceType and WriteDeviceType.
        return 1;
    }

    /*
     Get the descriptor string for DeviceType.
     */
    public static string GetDeviceTypeName(EnumCodec.DeviceType value)
    {
        // kDeviceType_Unknown has its own string index, separate from the fallback used below for
        // numbers no case matches.
        switch (value)
        {
            case EnumCodec.DeviceType.kDeviceType_Bulb:
                return StringLookup.GetString(43433);
            case EnumCodec.DeviceType.kDeviceType_Linear:
                return StringLookup.GetString(43398);
            case EnumCodec.DeviceType.kDeviceType_USBStick:
                return StringLookup.GetString(43637);
            case EnumCodec.DeviceType.kDeviceType_Keypad:
                return StringLookup.GetString(43630);
            case EnumCodec.DeviceType.kDeviceType_Satellite:
                return StringLookup.GetString(43613);
            case EnumCodec.DeviceType.kDeviceType_N4:
                return StringLookup.GetString(43575);
            case EnumCodec.DeviceType.kDeviceType_DistributedController:
                return StringLookup.GetString(43558);
            case EnumCodec.DeviceType.kDeviceType_Repeater:
                return StringLookup.GetString(43524);
            case EnumCodec.DeviceType.kDeviceType_ModularBulb:
                return StringLookup.GetString(43761);
            case EnumCodec.DeviceType.kDeviceType_Unknown:
                return StringLookup.GetString(43753);
            default:
                return StringLookup.GetString(23269);
        }
    }

    /*
     Decode SmallModeSetting from the given byte array.
     Advances the index by the number of bytes in this type.
     */
    public static int ReadSmallModeSetting(byte[] buffer, int index, out EnumCodec.SmallModeSetting value)
    {
        UInt32 temp_int = 0;
        // SmallModeSetting is read as one byte; values from 0 to 255 are all accepted by the cast.
        temp_int = (temp_int << 8) | buffer[index];
        value = (EnumCodec.SmallModeSetting)temp_int;
        // Advances by one, consistent with GetSmallModeSettingSize.
        return (index + 1);
    }
    public static int WriteSmallModeSetting(byte[] buffer, int index, EnumCodec.SmallModeSetting value)
    {
        UInt32 enum_int = (UInt32)value;
        // The mask truncates to the low byte, the same rule as the other one-byte writers here.
        buffer[index] = (byte)(enum_int & 255);
        return (index + 1);
    }

    /*
     Get the descriptor fixed size for SmallModeSetting.
     */
    public static int GetSmallModeSettingSize(EnumCodec.SmallModeSetting value)
    {
        // This is a fixed one-byte width for every SmallModeSetting value.
        return 1;
    }

    /*
     Get the descriptor string for SmallModeSetting.
     */
    public static string GetSmallModeSettingName(EnumCodec.SmallModeSetting value)
    {
        // The three stage members each have a case. Any other decoded number gets the fallback
        // index.
        switch (value)
        {
            case EnumCodec.SmallModeSetting.StageOne:
                return StringLookup.GetString(43717);
            case EnumCodec.SmallModeSetting.StageTwo:
                return StringLookup.GetString(43710);
            case EnumCodec.SmallModeSetting.StageThree:
                return StringLookup.GetString(43693);
            default:
                return StringLookup.GetString(23269);
        }
    }

    /*
     Decode ToggleState from the given byte array.
     Advances the index by the number of bytes in this type.
     */
    public static int ReadToggleState(byte[] buffer, int index, out EnumCodec.ToggleState value)
    {
        UInt32 temp_int = 0;
        // The toggle state is a single byte; the decoded number is buffer[index] unchanged.
        temp_int = (temp_int << 8) | buffer[index];
        value = (EnumCodec.ToggleState)temp_int;
        // Returns index + 1, so a toggle followed by another field puts that field at the next
        // byte.
        return (index + 1);
    }
    public static int WriteToggleState(byte[] buffer, int index, EnumCodec.ToggleState value)
    {
        UInt32 enum_int = (UInt32)value;
        // Stores only the low eight bits of the toggle value.
        buffer[index] = (byte)(enum_int & 255);
        return (index + 1);
    }

    /*
     Get the descriptor fixed size for ToggleState.
     */
    public static int GetToggleStateSize(EnumCodec.ToggleState value)
    {
        // This one-byte width must match ReadToggleState and WriteToggleState.
        return 1;
    }

    /*
     Get the descriptor string for ToggleState.
     */
    public static string GetToggleStateName(EnumCodec.ToggleState value)
    {
        // Only the numbers of Off and On have cases. Any other byte decodes without error in
        // ReadToggleState, but its name is the fallback text.
        switch (value)
        {
            case EnumCodec.ToggleState.Off:
                return StringLookup.GetString(43675);
            case EnumCodec.ToggleState.On:
                return StringLookup.GetString(43889);
            default:
                return StringLookup.GetString(23269);
        }
    }

    /*
     Decode ZigbeeRoutingMethod from the given byte array.
     Advances the index by the number of bytes in this type.
     */
    public static int ReadZigbeeRoutingMethod(byte[] buffer, int index, out EnumCodec.ZigbeeRoutingMethod value)
    {
        UInt32 temp_int = 0;
        // The routing method is one byte, read with the same zero-start accumulator as the other
        // single-byte readers.
        temp_int = (temp_int << 8) | buffer[index];
        value = (EnumCodec.ZigbeeRoutingMethod)temp_int;
        // Advances past the single byte, matching GetZigbeeRoutingMethodSize.
        return (index + 1);
    }
    public static int WriteZigbeeRoutingMethod(byte[] buffer, int index, EnumCodec.ZigbeeRoutingMethod value)
    {
        UInt32 enum_int = (UInt32)value;
        // Keeps bits 0–7 of the routing method number.
        buffer[index] = (byte)(enum_int & 255);
        return (index + 1);
    }

    /*
     Get the descriptor fixed size for ZigbeeRoutingMethod.
     */
    public static int GetZigbeeRoutingMethodSize(EnumCodec.ZigbeeRoutingMethod value)
    {
        // This fixed width is shared with the Read and Write for this type.
        return 1;
    }

    /*
     Get the descriptor string for ZigbeeRoutingMethod.
     */
    public static string GetZigbeeRoutingMethodName(EnumCodec.ZigbeeRoutingMethod value)
    {
        // Two routing methods have names. Any other number stored in the byte falls back.
        switch (value)
        {
            case EnumCodec.ZigbeeRoutingMethod.kZigbeeRoutingMethod_ManyToOne:
                return StringLookup.GetString(43861);
            case EnumCodec.ZigbeeRoutingMethod.kZigbeeRoutingMethod_Table:
                return StringLookup.GetString(43828);
            default:
                return StringLookup.GetString(23269);
        }
    }

    /*
     Decode HardwareType from the given byte array.
     Advances the index by the number of bytes in this type.
     */
    public static int ReadHardwareType(byte[] buffer, int index, out EnumCodec.HardwareType value)
    {
        UInt32 temp_int = 0;
        // The hardware type is one byte, so decoding cannot fail for any byte value; the cast
        // accepts undeclared numbers.
        temp_int = (temp_int << 8) | buffer[index];
        value = (EnumCodec.HardwareType)temp_int;
        return (index + 1);
    }
    public static int WriteHardwareType(byte[] buffer, int index, EnumCodec.HardwareType value)
    {
        UInt32 enum_int = (UInt32)value;
        // The mask stores the low byte. For example, a number of 0x0105 would be written as 0x05.
        buffer[index] = (byte)(enum_int & 255);
        return (index + 1);
    }

    /*
     Get the descriptor fixed size for HardwareType.
     */
    public static int GetHardwareTypeSize(EnumCodec.HardwareType value)
    {
        // One byte, kept in step with ReadHardwareType and WriteHardwareType.
        return 1;
    }

    /*
     Get the descriptor string for HardwareType.
     */
    public static string GetHardwareTypeName(EnumCodec.HardwareType value)
    {
        // kHardwareType_Unknown has its own string index. The default branch handles only numbers
        // that match none of the listed members.
        switch (value)
        {
            case EnumCodec.HardwareType.kHardwareType_ZigBee:
                return StringLookup.GetString(43819);
            case EnumCodec.HardwareType.kHardwareType_Satellite:
                return StringLookup.GetString(43780);
            case EnumCodec.HardwareType.kHardwareType_Linear:
                return StringLookup.GetString(44028);
            case EnumCodec.HardwareType.kHardwareType_K3150:
                return StringLookup.GetString(44009);
            case EnumCodec.HardwareType.kHardwareType_StoreOnTargetController:
                return StringLookup.GetString(43973);
            case EnumCodec.HardwareType.kHardwareType_PublishingPropagatorData:
                return StringLookup.GetString(43951);
            case EnumCodec.HardwareType.kHardwareType_SatelliteSecureImage:
                return StringLookup.GetString(42102);
            case EnumCodec.HardwareType.kHardwareType_AuxBoard:
                return StringLookup.GetString(42069);
            case EnumCodec.HardwareType.kHardwareType_Unknown:
                return StringLookup.GetString(42060);
            default:
                return StringLookup.GetString(23269);
        }
    }

    /*
     Decode K3150HardwareVersion from the given byte array.
     Advances the index by the number of bytes in this type.
     */
    public static int ReadK3150HardwareVersion(byte[] buffer, int index, out EnumCodec.K3150HardwareVersion value)
    {
        UInt32 temp_int = 0;
        // The K3150 hardware version is one byte, decoded as buffer[index] without validation.
        temp_int = (temp_int << 8) | buffer[index];
        value = (EnumCodec.K3150HardwareVersion)temp_int;
        return (index + 1);
    }
    public static int WriteK3150HardwareVersion(byte[] buffer, int index, EnumCodec.K3150HardwareVersion value)
    {
        UInt32 enum_int = (UInt32)value;
        // Writes the low eight bits and returns the next index.
        buffer[index] = (byte)(enum_int & 255);
        return (index + 1);
    }

    /*
     Get the descriptor fixed size for K3150HardwareVersion.
     */
    public static int GetK3150HardwareVersionSize(EnumCodec.K3150HardwareVersion value)
    {
        // This is the fixed one-byte width for K3150HardwareVersion.
        return 1;
    }

    /*
     Get the descriptor string for K3150HardwareVersion.
     */
    public static string GetK3150HardwareVersionName(EnumCodec.K3150HardwareVersion value)
    {
        // Only the two listed versions have names. Other numbers use the shared fallback.
        switch (value)
        {
            case EnumCodec.K3150HardwareVersion.kK3150_HW_PAR25:
                return StringLookup.GetString(42022);
            case EnumCodec.K3150HardwareVersion.kK3150_HW_PAR30:
                return StringLookup.GetString(42006);
            default:
                return StringLookup.GetString(23269);
        }
    }

    /*
     Decode ProvisioningStateType from the given byte array.
     Advances the index by the number of bytes in this type.
     */
    public static int ReadProvisioningStateType(byte[] buffer, int index, out EnumCodec.ProvisioningStateType value)
    {
        UInt32 temp_int = 0;
        // The provisioning state is one byte wide; the cast turns any byte into a
        // ProvisioningStateType.
        temp_int = (temp_int << 8) | buffer[index];
        value = (EnumCodec.ProvisioningStateType)temp_int;
        return (index + 1);
    }
    public static int WriteProvisioningStateType(byte[] buffer, int index, EnumCodec.ProvisioningStateType value)
    {
        UInt32 enum_int = (UInt32)value;
        // Only the low byte is written, matching the single byte ReadProvisioningStateType
        // consumes.
        buffer[index] = (byte)(enum_int & 255);
        return (index + 1);
    }

    /*
     Get the descriptor fixed size for ProvisioningStateType.
     */
    public static int GetProvisioningStateTypeSize(EnumCodec.ProvisioningStateType value)
    {
        // Returns 1 to match the bytes moved by the Read and Write for this type.
        return 1;
    }

    /*
     Get the descriptor string for ProvisioningStateType.
     */
    public static string GetProvisioningStateTypeName(EnumCodec.ProvisioningStateType value)
    {
        // kProvisioningStateType_None and kProvisioningStateType_Invalid are named members with
        // their own indices, distinct from the default used for undeclared numbers.
        switch (value)
        {
            case EnumCodec.ProvisioningStateType.kProvisioningStateType_None:
                return StringLookup.GetString(41990);
            case EnumCodec.ProvisioningStateType.kProvisioningStateType_Staging:
                return StringLookup.GetString(42234);
            case EnumCodec.ProvisioningStateType.kProvisioningStateType_StagingTemporary:
                return StringLookup.GetString(42205);
            case EnumCodec.ProvisioningStateType.kProvisioningStateType_Invalid:
                return StringLookup.GetString(42149);
            default:
                return StringLookup.GetString(23269);
        }
    }

    /*
     Decode CalStage from the given byte array.
     Advances the index by the number of bytes in this type.
     */
    public static int ReadCalStage(byte[] buffer, int index, out EnumCodec.CalStage value)
    {
        UInt32 temp_int = 0;
        // The calibration stage is one byte, so at most 256 distinct stage numbers can be carried.
        temp_int = (temp_int << 8) | buffer[index];
        value = (EnumCodec.CalStage)temp_int;
        // Returns index + 1; the next field begins immediately after the stage byte.
        return (index + 1);
    }
    public static int WriteCalStage(byte[] buffer, int index, EnumCodec.CalStage value)
    {
        UInt32 enum_int = (UInt32)value;
        // Masking to 255 means stage numbers above 255 cannot be encoded without losing their
        // upper bits.
        buffer[index] = (byte)(enum_int & 255);
        return (index + 1);
    }

    /*
     Get the descriptor fixed size for CalStage.
     */
    public static int GetCalStageSize(EnumCodec.CalStage value)
    {
        // This is the fixed one-byte width for CalStage, matching ReadCalStage and WriteCalStage.
        return 1;
    }

    /*
     Get the descriptor string for CalStage.
     */
    public static string GetCalStageName(EnumCodec.CalStage value)
    {
        // Each stage member, including kCalStage_BurnIn_DEPRECATED, kCalStage_Unknown and
        // kCalStage_Invalid, has its own index. Those values are named rather than given the
        // fallback.
        switch (value)
        {
            case EnumCodec.CalStage.kCalStage_Unknown:
                return StringLookup.GetString(42116);
            case EnumCodec.CalStage.kCalStage_BurnIn_DEPRECATED:
                return StringLookup.GetString(42354);
            case EnumCodec.CalStage.kCalStage_BurnInFinishedRed:
                return StringLookup.GetString(42326);
            case EnumCodec.CalStage.kCalStage_BurnInFinishedGreen:
                return StringLookup.GetString(42314);
            case EnumCodec.CalStage.kCalStage_BurnInFinishedOff:
                return StringLookup.GetString(42284);
            case EnumCodec.CalStage.kCalStage_K3150Programmed:
                return StringLookup.GetString(42240);
            case EnumCodec.CalStage.kCalStage_ColdCalibrationComplete:
                return StringLookup.GetString(42470);
            case EnumCodec.CalStage.kCalStage_HotCalibrationComplete:
                return StringLookup.GetString(42436);
            case EnumCodec.CalStage.kCalStage_CalibrationComplete:
                return StringLookup.GetString(42405);
            case EnumCodec.CalStage.kCalStage_CalTableProgrammed:
                return StringLookup.GetString(42375);
            case EnumCodec.CalStage.kCalStage_BurnInRGB400mA:
                return StringLookup.GetString(42616);
            case EnumCodec.CalStage.kCalStage_BurnInRGB450mA:
                return StringLookup.GetString(42577);
            case EnumCodec.CalStage.kCalStage_BurnInRGB500mA:
                return StringLookup.GetString(42550);
            case EnumCodec.CalStage.kCalStage_BurnInWhite900mA:
                return StringLookup.GetString(42543);
            case EnumCodec.CalStage.kCalStage_BurnInWhite1A:
                return StringLookup.GetString(42498);
            case EnumCodec.CalStage.kCalStage_BurnInRGB420mA_A:
                return StringLookup.GetString(42746);
            case EnumCodec.CalStage.kCalStage_BurnInRGB420mA_B:
                return StringLookup.GetString(42705);
            case EnumCodec.CalStage.kCalStage_BurnInWhite620mA:
                return StringLookup.GetString(42676);
            case EnumCodec.CalStage.kCalStage_CalReset:
                return StringLookup.GetString(42667);
            case EnumCodec.CalStage.kCalStage_DiscoveryMode:
                return StringLookup.GetString(42630);
            case EnumCodec.CalStage.kCalStage_DiscoveryModeBypassPLL:
                return StringLookup.GetString(42878);
            case EnumCodec.CalStage.kCalStage_BurnInFinishedBlue:
                return StringLookup.GetString(42847);
            case EnumCodec.CalStage.kCalStage_HardwareFault:
                return StringLookup.GetString(42800);
            case EnumCodec.CalStage.kCalStage_ActionReady:
                return StringLookup.GetString(42792);
            case EnumCodec.CalStage.kCalStage_Invalid:
                return StringLookup.GetString(42754);
            // This branch is reached only for numbers that match none of the stage members above.
            default:
                return StringLookup.GetString(23269);
        }
    }

    /*
     Decode OtpCheckStatus from the given byte array.
     Advances the index by the number of bytes in this type.
     */
    public static int ReadOtpCheckStatus(byte[] buffer, int index, out EnumCodec.OtpCheckStatus value)
    {
        UInt32 temp_int = 0;
        // OtpCheckStatus is read from a single byte with no range check.
        temp_int = (temp_int << 8) | buffer[index];
        value = (EnumCodec.OtpCheckStatus)temp_int;
        return (index + 1);
    }
    public static int WriteOtpCheckStatus(byte[] buffer, int index, EnumCodec.OtpCheckStatus value)
    {
        UInt32 enum_int = (UInt32)value;
        // Stores the low byte and advances by one.
        buffer[index] = (byte)(enum_int & 255);
        return (index + 1);
    }

    /*
     Get the descriptor fixed size for OtpCheckStatus.
     */
    public static int GetOtpCheckStatusSize(EnumCodec.OtpCheckStatus value)
    {
        // This one-byte width must match ReadOtpCheckStatus and WriteOtpCheckStatus.
        return 1;
    }

    /*
     Get the descriptor string for OtpCheckStatus.
     */
    public static string GetOtpCheckStatusName(EnumCodec.OtpCheckStatus value)
    {
        // Three check outcomes have names. Any other number decoded from the byte gets the
        // fallback index.
        switch (value)
        {
            case EnumCodec.OtpCheckStatus.kOtpCheck_BadHWType:
                return StringLookup.GetString(42992);
            case EnumCodec.OtpCheckStatus.kOtpCheck_NoImage:
                return StringLookup.GetString(42988);
            case EnumCodec.OtpCheckStatus.kOtpCheck_Started:
                return StringLookup.GetString(42970);
            default:
                return StringLookup.GetString(23269);
        }
    }

    /*
     Decode KNodetestMode from the given byte array.
     Advances the index by the number of bytes in this type.
     */
    public static int ReadKNodetestMode(byte[] buffer, int index, out EnumCodec.KNodetestMode value)
    {
        UInt32 temp_int = 0;
        // KNodetestMode is a single byte; the decoded number is buffer[index], from 0 to 255.
        temp_int = (temp_int << 8) | buffer[index];
        value = (EnumCodec.KNodetestMode)temp_int;
        // Advances by one, consistent with GetKNodetestModeSize.
        return (index + 1);
    }
    public static int WriteKNodetestMode(byte[] buffer, int index, EnumCodec.KNodetestMode value)
    {
        UInt32 enum_int = (UInt32)value;
        // Only bits 0–7 of the mode are stored, following the same truncating rule as the other
        // one-byte writers.
        buffer[index] = (byte)(enum_int & 255);
        return (index + 1);
    }

    /*
     Get the descriptor fixed size for KNodetestMode.
     */
    public static int GetKNodetestModeSize(EnumCodec.KNodetestMode value)
    {
        // Fixed at one byte, the same width the Read and Write for KNodetestMode use.
        return 1;
    }
}
