public partial class EnumCodec
{
    // TStartupConfig
    public static int WriteStartupConfig(byte[] buffer, int offset, TStartupConfig value)
    {
        // The enum is widened to its unsigned numeric value before narrowing. The caller must
        // supply a buffer with at least offset + 1 elements, or the array store throws
        // IndexOutOfRangeException.
        var raw = (uint)value;
        // Only the low eight bits reach the buffer, so a value of 0x105 is stored as 0x05. Such a
        // value does not survive a later read.
        buffer[offset] = (byte)(raw & 0xff);
        // Returning the next free index lets callers chain field writes: starting at offset 4, the
        // following field goes at 5.
        return offset + 1;
    }

    /// <summary>
    /// The argument is ignored and one byte is always reported, matching the single byte the write
    /// method stores and the one-position advance it returns.
    /// </summary>
    public static int GetStartupConfigSize(TStartupConfig value)
    {
        return 1;
    }

    /// <summary>
    /// Each named member maps to a display string fetched by numeric id from
    /// StringLookup.GetString.
    /// </summary>
    public static string GetStartupConfigName(TStartupConfig value)
    {
        switch (value)
        {
            case TStartupConfig.kStartupConfig_off:
                return StringLookup.GetString(32876); 
            case TStartupConfig.kStartupConfig_on:
                return StringLookup.GetString(32859); 
            case TStartupConfig.kStartupConfig_delayPowerOn:
                return StringLookup.GetString(32841); 
            // Any value without a case here, such as a number cast into the enum with no matching
            // member, falls through to id 23269. Every name method in this class shares that
            // fallback.
            default: 
                return StringLookup.GetString(23269);
        }
    }

    // TStartupCmd
    public static int ReadStartupCommand(byte[] buffer, int offset, out TStartupCmd value)
    {
        // The accumulator starts at zero and is shifted before the byte is OR-ed in. With a single
        // byte the shift has no effect, so raw is just the byte, from 0 to 255.
        var raw = 0U;
        raw = (raw << 8) | ((uint)(buffer[offset]));
        // The cast does not check the value against the declared members. A byte such as 0xEE
        // becomes a TStartupCmd holding 238, which the name method reports through its default
        // branch.
        value = (TStartupCmd)raw;
        // Exactly one byte is consumed, so a read at offset 9 returns 10 for the next field.
        return offset + 1;
    }

    public static int WriteStartupCommand(byte[] buffer, int offset, TStartupCmd value)
    {
        // The enum is widened to uint and then masked, so only its lowest byte is kept.
        var raw = (uint)value;
        buffer[offset] = (byte)(raw & 0xff);
        return offset + 1;
    }

    /// <summary>
    /// The size is constant at one byte, so a caller can reserve space without looking at the
    /// value.
    /// </summary>
    public static int GetStartupCommandSize(TStartupCmd value)
    {
        return 1;
    }

    /// <summary>
    /// Only the set and get members have their own ids.
    /// </summary>
    public static string GetStartupCommandName(TStartupCmd value)
    {
        switch (value)
        {
            case TStartupCmd.kStartupCmd_set:
                return StringLookup.GetString(32813); 
            case TStartupCmd.kStartupCmd_get:
                return StringLookup.GetString(32797); 
            // Bytes read from the buffer that match neither member end up here.
            default: 
                return StringLookup.GetString(23269);
        }
    }

    // TEmergencyCfg
    public static int ReadEmergencyConfig(byte[] buffer, int offset, out TEmergencyCfg value)
    {
        // This decodes a single byte: the eight-bit shift of a zero accumulator leaves raw equal
        // to the byte at offset.
        var raw = 0U;
        raw = (raw << 8) | ((uint)(buffer[offset]));
        // No range check happens here, so a stored byte of 3 yields a TEmergencyCfg of 3 whether
        // or not a member has that value.
        value = (TEmergencyCfg)raw;
        return offset + 1;
    }

    public static int WriteEmergencyConfig(byte[] buffer, int offset, TEmergencyCfg value)
    {
        // A value whose number exceeds 255 loses its upper bits when masked to 0xff: 0x201 is
        // written as 0x01.
        var raw = (uint)value;
        buffer[offset] = (byte)(raw & 0xff);
        return offset + 1;
    }

    /// <summary>
    /// One byte always, consistent with the write method returning offset + 1.
    /// </summary>
    public static int GetEmergencyConfigSize(TEmergencyCfg value)
    {
        return 1;
    }

    /// <summary>
    /// Three named members (off, broadcast, gphyOnly) have their own ids. Anything else uses the
    /// shared default.
    /// </summary>
    public static string GetEmergencyConfigName(TEmergencyCfg value)
    {
        switch (value)
        {
            case TEmergencyCfg.kEmergencyCfg_off:
                return StringLookup.GetString(32781); 
            case TEmergencyCfg.kEmergencyCfg_broadcast:
                return StringLookup.GetString(33019); 
            case TEmergencyCfg.kEmergencyCfg_gphyOnly:
                return StringLookup.GetString(32979); 
            default: 
                return StringLookup.GetString(23269);
        }
    }

    // EEmergencyState
    public static int ReadEmergencyState(byte[] buffer, int offset, out EEmergencyState value)
    {
        // Because raw is a uint, the byte is widened without sign extension: 0xFF becomes 255, not
        // -1.
        var raw = 0U;
        raw = (raw << 8) | ((uint)(buffer[offset]));
        value = (EEmergencyState)raw;
        return offset + 1;
    }

    /// <summary>
    /// Writing a value of 2 at offset 0 stores 2 in buffer[0] and returns 1. Reading at offset 0
    /// then gives back 2 and the same next offset.
    /// </summary>
    public static int WriteEmergencyState(byte[] buffer, int offset, EEmergencyState value)
    {
        var raw = (uint)value;
        buffer[offset] = (byte)(raw & 0xff);
        return offset + 1;
    }

    /// <summary>
    /// The size is independent of which state is passed.
    /// </summary>
    public static int GetEmergencyStateSize(EEmergencyState value)
    {
        return 1;
    }

    /// <summary>
    /// Only the cfg and active states are named. A raw byte read for any other number lands in the
    /// default branch.
    /// </summary>
    public static string GetEmergencyStateName(EEmergencyState value)
    {
        switch (value)
        {
            case EEmergencyState.kEmergencyState_cfg:
                return StringLookup.GetString(32970); 
            case EEmergencyState.kEmergencyState_active:
                return StringLookup.GetString(32934); 
            default: 
                return StringLookup.GetString(23269);
        }
    }

    // TFaceplateStatus
    public static int ReadFaceplateStatus(byte[] buffer, int offset, out TFaceplateStatus value)
    {
        // The faceplate status occupies one byte. The shift-and-OR form reduces to raw =
        // buffer[offset].
        var raw = 0U;
        raw = (raw << 8) | ((uint)(buffer[offset]));
        value = (TFaceplateStatus)raw;
        return offset + 1;
    }

    /// <summary>
    /// The caller owns the buffer. This method writes only buffer[offset] and touches no other
    /// element.
    /// </summary>
    public static int WriteFaceplateStatus(byte[] buffer, int offset, TFaceplateStatus value)
    {
        // The value is masked to its low byte, so statuses are expected to fit in 0 to 255 to
        // round-trip.
        var raw = (uint)value;
        buffer[offset] = (byte)(raw & 0xff);
        return offset + 1;
    }

    /// <summary>
    /// Constant one-byte size, matching the single store in the write method.
    /// </summary>
    public static int GetFaceplateStatusSize(TFaceplateStatus value)
    {
        return 1;
    }

    /// <summary>
    /// Four statuses are named: no status, error, not valid and success.
    /// </summary>
    public static string GetFaceplateStatusName(TFaceplateStatus value)
    {
        switch (value)
        {
            case TFaceplateStatus.tFaceplate_NoStatus:
                return StringLookup.GetString(32913); 
            case TFaceplateStatus.tFaceplate_Error:
                return StringLookup.GetString(32909); 
            case TFaceplateStatus.tFaceplate_NotValid:
                return StringLookup.GetString(33146); 
            case TFaceplateStatus.tFaceplate_Success:
                return StringLookup.GetString(33110); 
            // An unrecognised status byte still produces a string instead of throwing.
            default: 
                return StringLookup.GetString(23269);
        }
    }

    // TBistFSM
    public static int ReadBistState(byte[] buffer, int offset, out TBistFSM value)
    {
        // The BIST state machine value is read as one unsigned byte with no validation against the
        // members.
        var raw = 0U;
        raw = (raw << 8) | ((uint)(buffer[offset]));
        value = (TBistFSM)raw;
        return offset + 1;
    }

    /// <summary>
    /// Encoding mirrors the reader, so any state whose number is below 256 round-trips unchanged.
    /// </summary>
    public static int WriteBistState(byte[] buffer, int offset, TBistFSM value)
    {
        var raw = (uint)value;
        buffer[offset] = (byte)(raw & 0xff);
        return offset + 1;
    }

    /// <summary>
    /// The size is fixed at one byte for every state.
    /// </summary>
    public static int GetBistStateSize(TBistFSM value)
    {
        return 1;
    }

    /// <summary>
    /// Thirteen named states each have their own lookup id. The case order does not affect the
    /// result, since each member matches only its own case.
    /// </summary>
    public static string GetBistStateName(TBistFSM value)
    {
        switch (value)
        {
            case TBistFSM.kNotRunning:
                return StringLookup.GetString(33093); 
            case TBistFSM.kBistComplete:
                return StringLookup.GetString(33097); 
            case TBistFSM.kFeedbackOff:
                return StringLookup.GetString(33083); 
            case TBistFSM.kStopUC:
                return StringLookup.GetString(33068); 
            case TBistFSM.kConfigureTrimSettings:
                return StringLookup.GetString(33044); 
            case TBistFSM.kDisableLockDetectors:
                return StringLookup.GetString(33039); 
            case TBistFSM.kConfigureVCO:
                return StringLookup.GetString(33273); 
            case TBistFSM.kConfigureClock:
                return StringLookup.GetString(33259); 
            case TBistFSM.kStartBist:
                return StringLookup.GetString(33243); 
            case TBistFSM.kPollingBist:
                return StringLookup.GetString(33230); 
            case TBistFSM.kLampOff:
                return StringLookup.GetString(33203); 
            case TBistFSM.kRecoverPrimary:
                return StringLookup.GetString(33208); 
            case TBistFSM.kRecoverSecondary:
                return StringLookup.GetString(33192); 
            // States outside the thirteen listed, including raw bytes with no member, return the
            // shared fallback id.
            default: 
                return StringLookup.GetString(23269);
        }
    }

    // TI2CDeviceType
    public static int ReadI2cDeviceType(byte[] buffer, int offset, out TI2CDeviceType value)
    {
        // The device type is decoded from the single byte at offset, giving a value from 0 to 255.
        var raw = 0U;
        raw = (raw << 8) | ((uint)(buffer[offset]));
        value = (TI2CDeviceType)raw;
        return offset + 1;
    }

    public static int WriteI2cDeviceType(byte[] buffer, int offset, TI2CDeviceType value)
    {
        // As with the other writers, bits above the lowest byte are dropped before the store.
        var raw = (uint)value;
        buffer[offset] = (byte)(raw & 0xff);
        return offset + 1;
    }

    public static int GetI2cDeviceTypeSize(TI2CDeviceType value)
    {
        return 1;
    }

    /// <summary>
    /// Secondary, primary and EEPROM are the only named device types.
    /// </summary>
    public static string GetI2cDeviceTypeName(TI2CDeviceType value)
    {
        switch (value)
        {
            case TI2CDeviceType.kSecondary:
                return StringLookup.GetString(33158); 
            case TI2CDeviceType.kPrimary:
                return StringLookup.GetString(33165); 
            case TI2CDeviceType.kEEPROM:
                return StringLookup.GetString(33394); 
            default: 
                return StringLookup.GetString(23269);
        }
    }

    // TExists
    public static int ReadExistenceState(byte[] buffer, int offset, out TExists value)
    {
        // The existence flag is read as one byte. A byte other than the no or yes values still
        // converts to TExists.
        var raw = 0U;
        raw = (raw << 8) | ((uint)(buffer[offset]));
        value = (TExists)raw;
        return offset + 1;
    }

    public static int WriteExistenceState(byte[] buffer, int offset, TExists value)
    {
        // One byte is written for the flag; the masked value of a flag that fits in a byte is
        // unchanged.
        var raw = (uint)value;
        buffer[offset] = (byte)(raw & 0xff);
        return offset + 1;
    }

    public static int GetExistenceStateSize(TExists value)
    {
        return 1;
    }

    /// <summary>
    /// No and yes are named. Any other number read from the buffer gets the fallback string.
    /// </summary>
    public static string GetExistenceStateName(TExists value)
    {
        switch (value)
        {
            case TExists.kExists_no:
                return StringLookup.GetString(33402); 
            case TExists.kExists_yes:
                return StringLookup.GetString(33377); 
            default: 
                return StringLookup.GetString(23269);
        }
    }

    // TLogicType
    public static int ReadLogicType(byte[] buffer, int offset, out TLogicType value)
    {
        // The logic type comes from a single byte at offset, and the returned offset is one past
        // it.
        var raw = 0U;
        raw = (raw << 8) | ((uint)(buffer[offset]));
        value = (TLogicType)raw;
        return offset + 1;
    }

    public static int WriteLogicType(byte[] buffer, int offset, TLogicType value)
    {
        // The mask keeps bits 0 to 7, so a value of 0x100 would be written as 0.
        var raw = (uint)value;
        buffer[offset] = (byte)(raw & 0xff);
        return offset + 1;
    }

    public static int GetLogicTypeSize(TLogicType value)
    {
        return 1;
    }

    /// <summary>
    /// Only sync and excl are named.
    /// </summary>
    public static string GetLogicTypeName(TLogicType value)
    {
        switch (value)
        {
            case TLogicType.kLogicType_sync:
                return StringLookup.GetString(33365); 
            case TLogicType.kLogicType_excl:
                return StringLookup.GetString(33349); 
            default: 
                return StringLookup.GetString(23269);
        }
    }

    // TLogicAction
    public static int ReadLogicAction(byte[] buffer, int offset, out TLogicAction value)
    {
        // The logic action is one byte. The read result is the byte value cast straight to
        // TLogicAction.
        var raw = 0U;
        raw = (raw << 8) | ((uint)(buffer[offset]));
        value = (TLogicAction)raw;
        return offset + 1;
    }

    public static int WriteLogicAction(byte[] buffer, int offset, TLogicAction value)
    {
        // Each action is stored in one byte. The next field in a chain goes at the returned
        // offset.
        var raw = (uint)value;
        buffer[offset] = (byte)(raw & 0xff);
        return offset + 1;
    }

    public static int GetLogicActionSize(TLogicAction value)
    {
        return 1;
    }

    /// <summary>
    /// Eight actions have their own ids; every other value uses the shared fallback.
    /// </summary>
    public static string GetLogicActionName(TLogicAction value)
    {
        switch (value)
        {
            case TLogicAction.kLogicAction_removeAll:
                return StringLookup.GetString(33333); 
            case TLogicAction.kLogicAction_removeAddr:
                return StringLookup.GetString(33324); 
            case TLogicAction.kLogicAction_normal:
                return StringLookup.GetString(33284); 
            case TLogicAction.kLogicAction_add:
                return StringLookup.GetString(33520); 
            case TLogicAction.kLogicAction_rem:
                return StringLookup.GetString(33505); 
            case TLogicAction.kLogicAction_removeAllForLogical:
                return StringLookup.GetString(33502); 
            case TLogicAction.kLogicAction_save:
                return StringLookup.GetString(33471); 
            case TLogicAction.kLogicAction_saveAll:
                return StringLookup.GetString(33453); 
            default: 
                return StringLookup.GetString(23269);
        }
    }

    // TAIOChannelInterface
    public static int ReadAioChannelInterface(byte[] buffer, int offset, out TAIOChannelInterface value)
    {
        // The channel interface mode is read from one byte without checking that it names a
        // member.
        var raw = 0U;
        raw = (raw << 8) | ((uint)(buffer[offset]));
        value = (TAIOChannelInterface)raw;
        return offset + 1;
    }

    public static int WriteAioChannelInterface(byte[] buffer, int offset, TAIOChannelInterface value)
    {
        // Only the low byte of the interface value is kept in the buffer.
        var raw = (uint)value;
        buffer[offset] = (byte)(raw & 0xff);
        return offset + 1;
    }

    public static int GetAioChannelInterfaceSize(TAIOChannelInterface value)
    {
        return 1;
    }

    /// <summary>
    /// Six interface modes are named, from the two 0-10V modes through momentary output.
    /// </summary>
    public static string GetAioChannelInterfaceName(TAIOChannelInterface value)
    {
        switch (value)
        {
            case TAIOChannelInterface.kAIOChannelInterface_010VBallastMode:
                return StringLookup.GetString(33414); 
            case TAIOChannelInterface.kAIOChannelInterface_010VConsoleMode:
                return StringLookup.GetString(33635); 
            case TAIOChannelInterface.kAIOChannelInterface_024V:
                return StringLookup.GetString(33612); 
            case TAIOChannelInterface.kAIOChannelInterface_contactClosure:
                return StringLookup.GetString(33570); 
            case TAIOChannelInterface.kAIOChannelInterface_contactClosure020V:
                return StringLookup.GetString(33550); 
            case TAIOChannelInterface.kAIOChannelInterface_momentaryOutput:
                return StringLookup.GetString(33750); 
            default: 
                return StringLookup.GetString(23269);
        }
    }

    // TAIOChannelDirection
    public static int ReadAioChannelDirection(byte[] buffer, int offset, out TAIOChannelDirection value)
    {
        // The channel direction is decoded from one byte. For example, a byte of 1 at offset 7
        // gives value 1 and returns 8.
        var raw = 0U;
        raw = (raw << 8) | ((uint)(buffer[offset]));
        value = (TAIOChannelDirection)raw;
        return offset + 1;
    }

    public static int WriteAioChannelDirection(byte[] buffer, int offset, TAIOChannelDirection value)
    {
        // One byte is written, so input and output must both have numbers that fit in a byte to
        // round-trip.
        var raw = (uint)value;
        buffer[offset] = (byte)(raw & 0xff);
        return offset + 1;
    }

    public static int GetAioChannelDirectionSize(TAIOChannelDirection value)
    {
        return 1;
    }

    /// <summary>
    /// Input and output are named; any other direction byte reports the fallback string.
    /// </summary>
    public static string GetAioChannelDirectionName(TAIOChannelDirection value)
    {
        switch (value)
        {
            case TAIOChannelDirection.kAIOChannelDirection_input:
                return StringLookup.GetString(33715); 
            case TAIOChannelDirection.kAIOChannelDirection_output:
                return StringLookup.GetString(33686); 
            default: 
                return StringLookup.GetString(23269);
        }
    }

    // TAIOChannelFixture
    public static int ReadAioChannelFixture(byte[] buffer, int offset, out TAIOChannelFixture value)
    {
        // The per-channel fixture role is a single byte. raw ends up equal to buffer[offset].
        var raw = 0U;
        raw = (raw << 8) | ((uint)(buffer[offset]));
        value = (TAIOChannelFixture)raw;
        return offset + 1;
    }

    public static int WriteAioChannelFixture(byte[] buffer, int offset, TAIOChannelFixture value)
    {
        // The mask discards anything above 255 before the byte store.
        var raw = (uint)value;
        buffer[offset] = (byte)(raw & 0xff);
        return offset + 1;
    }

    public static int GetAioChannelFixtureSize(TAIOChannelFixture value)
    {
        return 1;
    }

    /// <summary>
    /// Fifteen channel roles are named, covering colour components, CCT/duv, x/y, timer, binary,
    /// scaled, master intensity and vibrancy.
    /// </summary>
    public static string GetAioChannelFixtureName(TAIOChannelFixture value)
    {
        switch (value)
        {
            case TAIOChannelFixture.kAIOChannelFixture_none:
                return StringLookup.GetString(33674); 
            case TAIOChannelFixture.kAIOChannelFixture_i:
                return StringLookup.GetString(48226); 
            case TAIOChannelFixture.kAIOChannelFixture_r:
                return StringLookup.GetString(48223); 
            case TAIOChannelFixture.kAIOChannelFixture_g:
                return StringLookup.GetString(48200); 
            case TAIOChannelFixture.kAIOChannelFixture_b:
                return StringLookup.GetString(48165); 
            case TAIOChannelFixture.kAIOChannelFixture_w:
                return StringLookup.GetString(48158); 
            case TAIOChannelFixture.kAIOChannelFixture_cct:
                return StringLookup.GetString(48139); 
            case TAIOChannelFixture.kAIOChannelFixture_duv:
                return StringLookup.GetString(48354); 
            case TAIOChannelFixture.kAIOChannelFixture_resetTimer:
                return StringLookup.GetString(48349); 
            case TAIOChannelFixture.kAIOChannelFixture_binaryDigit:
                return StringLookup.GetString(48319); 
            case TAIOChannelFixture.kAIOChannelFixture_scaledValue:
                return StringLookup.GetString(48286); 
            case TAIOChannelFixture.kAIOChannelFixture_masterIntensity:
                return StringLookup.GetString(48497); 
            case TAIOChannelFixture.kAIOChannelFixture_x:
                return StringLookup.GetString(48476); 
            case TAIOChannelFixture.kAIOChannelFixture_y:
                return StringLookup.GetString(48457); 
            case TAIOChannelFixture.kAIOChannelFixture_vibrancy:
                return StringLookup.GetString(48418); 
            default: 
                return StringLookup.GetString(23269);
        }
    }

    // TAIOResetValue
    public static int ReadAioResetValue(byte[] buffer, int offset, out TAIOResetValue value)
    {
        // The reset value is read from one byte and cast without validation.
        var raw = 0U;
        raw = (raw << 8) | ((uint)(buffer[offset]));
        value = (TAIOResetValue)raw;
        return offset + 1;
    }

    public static int WriteAioResetValue(byte[] buffer, int offset, TAIOResetValue value)
    {
        // The reset value is stored in the low byte only.
        var raw = (uint)value;
        buffer[offset] = (byte)(raw & 0xff);
        return offset + 1;
    }

    public static int GetAioResetValueSize(TAIOResetValue value)
    {
        return 1;
    }

    /// <summary>
    /// Only low and high are named.
    /// </summary>
    public static string GetAioResetValueName(TAIOResetValue value)
    {
        switch (value)
        {
            case TAIOResetValue.kAIOResetValue_low:
                return StringLookup.GetString(48390); 
            case TAIOResetValue.kAIOResetValue_high:
                return StringLookup.GetString(48629); 
            default: 
                return StringLookup.GetString(23269);
        }
    }

    // TAIOFixture
    public static int ReadAioFixture(byte[] buffer, int offset, out TAIOFixture value)
    {
        // The fixture type is decoded from one byte at offset; raw cannot exceed 255 here.
        var raw = 0U;
        raw = (raw << 8) | ((uint)(buffer[offset]));
        value = (TAIOFixture)raw;
        return offset + 1;
    }

    public static int WriteAioFixture(byte[] buffer, int offset, TAIOFixture value)
    {
        // As with the other writers, the caller must ensure offset is inside the buffer, and the
        // next field starts at offset + 1.
        var raw = (uint)value;
        buffer[offset] = (byte)(raw & 0xff);
        return offset + 1;
    }

    public static int GetAioFixtureSize(TAIOFixture value)
    {
        return 1;
    }

    /// <summary>
    /// Eighteen fixture types are named; combinations not listed here, or raw bytes with no member,
    /// fall to the default.
    /// </summary>
    public static string GetAioFixtureName(TAIOFixture value)
    {
        switch (value)
        {
            case TAIOFixture.kAIOFixture_none:
                return StringLookup.GetString(48609); 
            case TAIOFixture.kAIOFixture_i:
                return StringLookup.GetString(48606); 
            case TAIOFixture.kAIOFixture_rgb:
                return StringLookup.GetString(48576); 
            case TAIOFixture.kAIOFixture_rgbi:
                return StringLookup.GetString(48560); 
            case TAIOFixture.kAIOFixture_rgbw:
                return StringLookup.GetString(48545); 
            case TAIOFixture.kAIOFixture_cct:
                return StringLookup.GetString(48542); 
            case TAIOFixture.kAIOFixture_ccti:
                return StringLookup.GetString(48526); 
            case TAIOFixture.kAIOFixture_cctduvi:
                return StringLookup.GetString(48767); 
            case TAIOFixture.kAIOFixture_binaryDigit:
                return StringLookup.GetString(48747); 
            case TAIOFixture.kAIOFixture_resetTimer:
                return StringLookup.GetString(48707); 
            case TAIOFixture.kAIOFixture_scaledValue:
                return StringLookup.GetString(48698); 
            case TAIOFixture.kAIOFixture_masterIntensity:
                return StringLookup.GetString(48658); 
            case TAIOFixture.kAIOFixture_XYIVibrancy:
                return StringLookup.GetString(48886); 
            case TAIOFixture.kAIOFixture_cctDuvIVibrancy:
                return StringLookup.GetString(48878); 
            case TAIOFixture.kAIOFixture_cctIVibrancy:
                return StringLookup.GetString(48834); 
            case TAIOFixture.kAIOFixture_cctVibrancy:
                return StringLookup.GetString(48827); 
            case TAIOFixture.kAIOFixture_IVibrancy:
                return StringLookup.GetString(48787); 
            case TAIOFixture.kAIOFixture_vibrancy:
                return StringLookup.GetString(48781); 
            default: 
                return StringLookup.GetString(23269);
        }
    }

    // MomentaryMode
    public static int ReadMomentaryMode(byte[] buffer, int offset, out MomentaryMode value)
    {
        // The momentary mode is read as a single byte and cast directly to MomentaryMode.
        var raw = 0U;
        raw = (raw << 8) | ((uint)(buffer[offset]));
        value = (MomentaryMode)raw;
        return offset + 1;
    }

    public static int WriteMomentaryMode(byte[] buffer, int offset, MomentaryMode value)
    {
        // Only the low eight bits of the mode are written.
        var raw = (uint)value;
        buffer[offset] = (byte)(raw & 0xff);
        return offset + 1;
    }

    public static int GetMomentaryModeSize(MomentaryMode value)
    {
        return 1;
    }

    /// <summary>
    /// Channel0 through Channel3 are the four named modes.
    /// </summary>
    public static string GetMomentaryModeName(MomentaryMode value)
    {
        switch (value)
        {
            case MomentaryMode.Channel0:
                return StringLookup.GetString(48998); 
            case MomentaryMode.Channel1:
                return StringLookup.GetString(48988); 
            case MomentaryMode.Channel2:
                return StringLookup.GetString(48946); 
            case MomentaryMode.Channel3:
                return StringLookup.GetString(48937); 
            default: 
                return StringLookup.GetString(23269);
        }
    }

    // TMomentaryOutputType
    public static int ReadMomentaryOutputType(byte[] buffer, int offset, out TMomentaryOutputType value)
    {
        // The momentary output type is one byte wide, and the returned offset advances by exactly
        // one.
        var raw = 0U;
        raw = (raw << 8) | ((uint)(buffer[offset]));
        value = (TMomentaryOutputType)raw;
        return offset + 1;
    }

    public static int WriteMomentaryOutputType(byte[] buffer, int offset, TMomentaryOutputType value)
    {
        // The value is masked to a byte, so sink and DAC round-trip as long as their numbers are
        // below 256.
        var raw = (uint)value;
        buffer[offset] = (byte)(raw & 0xff);
        return offset + 1;
    }

    public static int GetMomentaryOutputTypeSize(TMomentaryOutputType value)
    {
        return 1;
    }

    /// <summary>
    /// useSink and useDAC are named; any other byte yields the fallback string.
    /// </summary>
    public static string GetMomentaryOutputTypeName(TMomentaryOutputType value)
    {
        switch (value)
        {
            case TMomentaryOutputType.kMomentaryOutputType_useSink:
                return StringLookup.GetString(48908); 
            case TMomentaryOutputType.kMomentaryOutputType_useDAC:
                return StringLookup.GetString(49121); 
            default: 
                return StringLookup.GetString(23269);
        }
    }

    // TMomentaryOutputPolarity
    public static int ReadMomentaryOutputPolarity(byte[] buffer, int offset, out TMomentaryOutputPolarity value)
    {
        // The polarity is a single byte read with no range check.
        var raw = 0U;
        raw = (raw << 8) | ((uint)(buffer[offset]));
        value = (TMomentaryOutputPolarity)raw;
        return offset + 1;
    }

    public static int WriteMomentaryOutputPolarity(byte[] buffer, int offset, TMomentaryOutputPolarity value)
    {
        // One byte is stored for the polarity, whatever the enum's underlying width.
        var raw = (uint)value;
        buffer[offset] = (byte)(raw & 0xff);
        return offset + 1;
    }

    public static int GetMomentaryOutputPolaritySize(TMomentaryOutputPolarity value)
    {
        return 1;
    }

    /// <summary>
    /// Only negative and positive have their own ids.
    /// </summary>
    public static string GetMomentaryOutputPolarityName(TMomentaryOutputPolarity value)
    {
        switch (value)
        {
            case TMomentaryOutputPolarity.kMomentaryOutputPolarity_negative:
                return StringLookup.GetString(49093); 
            case TMomentaryOutputPolarity.kMomentaryOutputPolarity_positive:
                return StringLookup.GetString(49059); 
            default: 
                return StringLookup.GetString(23269);
        }
    }

    // PublishingPropagatorStatus
    public static int ReadPublishingPropagatorStatus(byte[] buffer, int offset, out PublishingPropagatorStatus value)
    {
        // The propagator status is read from one byte. For example, a byte of 5 at offset 12
        // yields status 5 and returns 13.
        var raw = 0U;
        raw = (raw << 8) | ((uint)(buffer[offset]));
        value = (PublishingPropagatorStatus)raw;
        return offset + 1;
    }

    public static int WritePublishingPropagatorStatus(byte[] buffer, int offset, PublishingPropagatorStatus value)
    {
        // Writing uses the same single-byte layout the reader expects, so a status below 256
        // written then read is unchanged.
        var raw = (uint)value;
        buffer[offset] = (byte)(raw & 0xff);
        return offset + 1;
    }

    /// <summary>
    /// Every status is reported as one byte, matching both the reader and the writer.
    /// </summary>
    public static int GetPublishingPropagatorStatusSize(PublishingPropagatorStatus value)
    {
        return 1;
    }

    /// <summary>
    /// Nine statuses are named, from command OK through task not started yet.
    /// </summary>
    public static string GetPublishingPropagatorStatusName(PublishingPropagatorStatus value)
    {
        switch (value)
        {
            case PublishingPropagatorStatus.kPublishingPropagatorStatus_CommandOK:
                return StringLookup.GetString(49025); 
            case PublishingPropagatorStatus.kPublishingPropagatorStatus_StillRunning:
                return StringLookup.GetString(47211); 
            case PublishingPropagatorStatus.kPublishingPropagatorStatus_InvalidHash:
                return StringLookup.GetString(47152); 
            case PublishingPropagatorStatus.kPublishingPropagatorStatus_RunSuccess:
                return StringLookup.GetString(47128); 
            case PublishingPropagatorStatus.kPublishingPropagatorStatus_RunFailed:
                return StringLookup.GetString(47331); 
            case PublishingPropagatorStatus.kPublishingPropagatorStatus_RunCancelled:
                return StringLookup.GetString(47309); 
            case PublishingPropagatorStatus.kPublishingPropagatorStatus_IndexOutOfRange:
                return StringLookup.GetString(47250); 
            case PublishingPropagatorStatus.kPublishingPropagatorStatus_NotStarted:
                return StringLookup.GetString(47462); 
            case PublishingPropagatorStatus.kPublishingPropagatorStatus_TaskNotStartedYet:
                return StringLookup.GetString(47425); 
            // Status numbers with no case, including any byte the reader accepted that has no
            // member, return the shared fallback id 23269.
            default: 
                return StringLookup.GetString(23269);
        }
    }
}
