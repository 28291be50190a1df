public partial class EnumCodec {
    /// <summary>
    /// Reads one byte as this enum with no range check. Any byte 0 to 255 becomes a value even if
    /// the enum does not define it, so callers should not assume the result is a named member.
    /// EmergencyStateName returns "unknown" for such values. The shift-then-OR step has no effect
    /// for a single byte, since raw starts at zero, so the result equals buffer[offset]. It keeps
    /// the shape of a big-endian multi-byte read: widening the field would repeat this step once
    /// per extra byte, with the most significant byte first. Returns the offset just past the byte
    /// consumed, so calls can be chained through a message.
    /// </summary>
    public static int ReadEmergencyState(byte[] buffer, int offset, out EEmergencyState value) {
        uint raw = 0;
        // There is no bounds check. An offset at or past buffer.Length throws
        // IndexOutOfRangeException, a negative offset throws the same, and a null buffer throws
        // NullReferenceException. Neither value nor the returned offset is produced in those
        // cases.
        raw = raw << 8 | buffer[offset];
        // The cast goes through int because the enum's underlying type is int or compatible. An
        // unsigned byte value such as 0xC8 becomes 200, never a negative number.
        value = (EEmergencyState)(int)raw;
        return offset + 1;
    }

    /// <summary>
    /// Writes exactly one byte at offset and returns offset + 1. Only the low 8 bits of the enum
    /// value survive. If an out-of-range value is passed in, it is silently truncated rather than
    /// rejected.
    /// </summary>
    public static int WriteEmergencyState(byte[] buffer, int offset, EEmergencyState value) {
        uint raw = (uint)value;
        // The mask keeps the low byte only. For example, a value of 0x1FF is written as 0xFF, and
        // a negative value such as -1 first becomes 0xFFFFFFFF as uint and then 0xFF. In both
        // cases, reading the byte back does not return the original value. Round-trips are exact
        // only for values 0 to 255.
        buffer[offset] = (byte)(raw & 0xff);
        return offset + 1;
    }

    /// <summary>
    /// The encoded size is fixed at one byte whatever the value, so the parameter is ignored. It
    /// must stay in step with the single byte that the Read and Write methods move. If one of them
    /// widens, this size, the offset step and the shift loop must all change together.
    /// </summary>
    public static int GetEmergencyStateSize(EEmergencyState value) {
        return 1;
    }

    /// <summary>
    /// Returns the member's identifier text, so it is meant for logs and diagnostics rather than as
    /// a wire value. Any value without a case, including bytes read from unknown protocol versions,
    /// maps to "unknown". This method never throws.
    /// </summary>
    public static string EmergencyStateName(EEmergencyState value) {
        switch (value) {
            case EEmergencyState.kEmergencyState_cfg: {
                return "kEmergencyState_cfg";
            }

            case EEmergencyState.kEmergencyState_active: {
                return "kEmergencyState_active";
            }

            default: {
                return "unknown";
            }
        }
    }

    /// <summary>
    /// Same single-byte layout as ReadEmergencyState: no validation, no bounds check, and the
    /// offset advances by one.
    /// </summary>
    public static int ReadFaceplateStatus(byte[] buffer, int offset, out TFaceplateStatus value) {
        uint raw = 0;
        raw = raw << 8 | buffer[offset];
        value = (TFaceplateStatus)(int)raw;
        return offset + 1;
    }

    /// <summary>
    /// Same single-byte layout as WriteEmergencyState. Values above 255 are truncated to their low
    /// byte.
    /// </summary>
    public static int WriteFaceplateStatus(byte[] buffer, int offset, TFaceplateStatus value) {
        uint raw = (uint)value;
        buffer[offset] = (byte)(raw & 0xff);
        return offset + 1;
    }

    public static int GetFaceplateStatusSize(TFaceplateStatus value) {
        return 1;
    }

    /// <summary>
    /// Status names for display. Unlisted bytes report "unknown" instead of failing, so a faceplate
    /// reply with a new status code still prints.
    /// </summary>
    public static string FaceplateStatusName(TFaceplateStatus value) {
        switch (value) {
            case TFaceplateStatus.tFaceplate_NoStatus: {
                return "tFaceplate_NoStatus";
            }

            case TFaceplateStatus.tFaceplate_Error: {
                return "tFaceplate_Error";
            }

            case TFaceplateStatus.tFaceplate_NotValid: {
                return "tFaceplate_NotValid";
            }

            case TFaceplateStatus.tFaceplate_Success: {
                return "tFaceplate_Success";
            }

            default: {
                return "unknown";
            }
        }
    }

    /// <summary>
    /// Reads one self-test state byte. Any byte is accepted, including steps this enum does not
    /// define.
    /// </summary>
    public static int ReadBistState(byte[] buffer, int offset, out TBistFSM value) {
        uint raw = 0;
        raw = raw << 8 | buffer[offset];
        value = (TBistFSM)(int)raw;
        return offset + 1;
    }

    public static int WriteBistState(byte[] buffer, int offset, TBistFSM value) {
        uint raw = (uint)value;
        buffer[offset] = (byte)(raw & 0xff);
        return offset + 1;
    }

    public static int GetBistStateSize(TBistFSM value) {
        return 1;
    }

    /// <summary>
    /// Lists each self-test step by its identifier. The case order here need not match the numeric
    /// order of the steps. Any step value not listed, for example one a newer device reports,
    /// prints as "unknown".
    /// </summary>
    public static string BistStateName(TBistFSM value) {
        switch (value) {
            case TBistFSM.kNotRunning: {
                return "kNotRunning";
            }

            case TBistFSM.kBistComplete: {
                return "kBistComplete";
            }

            case TBistFSM.kFeedbackOff: {
                return "kFeedbackOff";
            }

            case TBistFSM.kStopUC: {
                return "kStopUC";
            }

            case TBistFSM.kConfigureTrimSettings: {
                return "kConfigureTrimSettings";
            }

            case TBistFSM.kDisableLockDetectors: {
                return "kDisableLockDetectors";
            }

            case TBistFSM.kConfigureVCO: {
                return "kConfigureVCO";
            }

            case TBistFSM.kConfigureClock: {
                return "kConfigureClock";
            }

            case TBistFSM.kStartBist: {
                return "kStartBist";
            }

            case TBistFSM.kPollingBist: {
                return "kPollingBist";
            }

            case TBistFSM.kLampOff: {
                return "kLampOff";
            }

            case TBistFSM.kRecoverPrimary: {
                return "kRecoverPrimary";
            }

            case TBistFSM.kRecoverSecondary: {
                return "kRecoverSecondary";
            }

            default: {
                return "unknown";
            }
        }
    }

    /// <summary>
    /// Reads the bus device role from one byte. Undefined roles pass through unchecked, as with
    /// every reader here.
    /// </summary>
    public static int ReadI2cDeviceType(byte[] buffer, int offset, out TI2CDeviceType value) {
        uint raw = 0;
        raw = raw << 8 | buffer[offset];
        value = (TI2CDeviceType)(int)raw;
        return offset + 1;
    }

    public static int WriteI2cDeviceType(byte[] buffer, int offset, TI2CDeviceType value) {
        uint raw = (uint)value;
        buffer[offset] = (byte)(raw & 0xff);
        return offset + 1;
    }

    public static int GetI2cDeviceTypeSize(TI2CDeviceType value) {
        return 1;
    }

    /// <summary>
    /// A role byte that matches none of the listed roles yields "unknown", not an exception.
    /// </summary>
    public static string I2cDeviceTypeName(TI2CDeviceType value) {
        switch (value) {
            case TI2CDeviceType.kSecondary: {
                return "kSecondary";
            }

            case TI2CDeviceType.kPrimary: {
                return "kPrimary";
            }

            case TI2CDeviceType.kEEPROM: {
                return "kEEPROM";
            }

            default: {
                return "unknown";
            }
        }
    }

    /// <summary>
    /// Reads a yes/no existence flag stored as a whole byte. Bytes other than the two defined
    /// members are kept as-is and are not normalised to yes or no.
    /// </summary>
    public static int ReadExistence(byte[] buffer, int offset, out TExists value) {
        uint raw = 0;
        raw = raw << 8 | buffer[offset];
        value = (TExists)(int)raw;
        return offset + 1;
    }

    public static int WriteExistence(byte[] buffer, int offset, TExists value) {
        uint raw = (uint)value;
        buffer[offset] = (byte)(raw & 0xff);
        return offset + 1;
    }

    public static int GetExistenceSize(TExists value) {
        return 1;
    }

    public static string ExistenceName(TExists value) {
        switch (value) {
            case TExists.kExists_no: {
                return "kExists_no";
            }

            case TExists.kExists_yes: {
                return "kExists_yes";
            }

            default: {
                return "unknown";
            }
        }
    }

    /// <summary>
    /// Reads the logic group type byte. A byte outside the defined members is returned unchanged.
    /// </summary>
    public static int ReadLogicType(byte[] buffer, int offset, out TLogicType value) {
        uint raw = 0;
        raw = raw << 8 | buffer[offset];
        value = (TLogicType)(int)raw;
        return offset + 1;
    }

    public static int WriteLogicType(byte[] buffer, int offset, TLogicType value) {
        uint raw = (uint)value;
        buffer[offset] = (byte)(raw & 0xff);
        return offset + 1;
    }

    public static int GetLogicTypeSize(TLogicType value) {
        return 1;
    }

    public static string LogicTypeName(TLogicType value) {
        switch (value) {
            case TLogicType.kLogicType_sync: {
                return "kLogicType_sync";
            }

            case TLogicType.kLogicType_excl: {
                return "kLogicType_excl";
            }

            default: {
                return "unknown";
            }
        }
    }

    /// <summary>
    /// Reads one logic action byte. Actions are not checked against the defined set, so a caller
    /// acting on the result must handle unknown values itself.
    /// </summary>
    public static int ReadLogicAction(byte[] buffer, int offset, out TLogicAction value) {
        uint raw = 0;
        raw = raw << 8 | buffer[offset];
        value = (TLogicAction)(int)raw;
        return offset + 1;
    }

    public static int WriteLogicAction(byte[] buffer, int offset, TLogicAction value) {
        uint raw = (uint)value;
        buffer[offset] = (byte)(raw & 0xff);
        return offset + 1;
    }

    public static int GetLogicActionSize(TLogicAction value) {
        return 1;
    }

    /// <summary>
    /// Action names for logs. Each case returns its own identifier, so two members sharing one
    /// numeric value would not compile here.
    /// </summary>
    public static string LogicActionName(TLogicAction value) {
        switch (value) {
            case TLogicAction.kLogicAction_removeAll: {
                return "kLogicAction_removeAll";
            }

            case TLogicAction.kLogicAction_removeAddr: {
                return "kLogicAction_removeAddr";
            }

            case TLogicAction.kLogicAction_normal: {
                return "kLogicAction_normal";
            }

            case TLogicAction.kLogicAction_add: {
                return "kLogicAction_add";
            }

            case TLogicAction.kLogicAction_rem: {
                return "kLogicAction_rem";
            }

            case TLogicAction.kLogicAction_removeAllForLogical: {
                return "kLogicAction_removeAllForLogical";
            }

            case TLogicAction.kLogicAction_save: {
                return "kLogicAction_save";
            }

            case TLogicAction.kLogicAction_saveAll: {
                return "kLogicAction_saveAll";
            }

            default: {
                return "unknown";
            }
        }
    }

    /// <summary>
    /// Reads the analog channel interface mode from one byte without checking that the mode is
    /// defined.
    /// </summary>
    public static int ReadAioChannelInterface(byte[] buffer, int offset, out TAIOChannelInterface value) {
        uint raw = 0;
        raw = raw << 8 | buffer[offset];
        value = (TAIOChannelInterface)(int)raw;
        return offset + 1;
    }

    public static int WriteAioChannelInterface(byte[] buffer, int offset, TAIOChannelInterface value) {
        uint raw = (uint)value;
        buffer[offset] = (byte)(raw & 0xff);
        return offset + 1;
    }

    public static int GetAioChannelInterfaceSize(TAIOChannelInterface value) {
        return 1;
    }

    public static string AioChannelInterfaceName(TAIOChannelInterface value) {
        switch (value) {
            case TAIOChannelInterface.kAIOChannelInterface_010VBallastMode: {
                return "kAIOChannelInterface_010VBallastMode";
            }

            case TAIOChannelInterface.kAIOChannelInterface_010VConsoleMode: {
                return "kAIOChannelInterface_010VConsoleMode";
            }

            case TAIOChannelInterface.kAIOChannelInterface_024V: {
                return "kAIOChannelInterface_024V";
            }

            case TAIOChannelInterface.kAIOChannelInterface_contactClosure: {
                return "kAIOChannelInterface_contactClosure";
            }

            case TAIOChannelInterface.kAIOChannelInterface_contactClosure020V: {
                return "kAIOChannelInterface_contactClosure020V";
            }

            case TAIOChannelInterface.kAIOChannelInterface_momentaryOutput: {
                return "kAIOChannelInterface_momentaryOutput";
            }

            default: {
                return "unknown";
            }
        }
    }

    /// <summary>
    /// Reads the channel direction. Only input and output are named. Any other byte still decodes
    /// and prints as "unknown".
    /// </summary>
    public static int ReadAioChannelDirection(byte[] buffer, int offset, out TAIOChannelDirection value) {
        uint raw = 0;
        raw = raw << 8 | buffer[offset];
        value = (TAIOChannelDirection)(int)raw;
        return offset + 1;
    }

    public static int WriteAioChannelDirection(byte[] buffer, int offset, TAIOChannelDirection value) {
        uint raw = (uint)value;
        buffer[offset] = (byte)(raw & 0xff);
        return offset + 1;
    }

    public static int GetAioChannelDirectionSize(TAIOChannelDirection value) {
        return 1;
    }

    public static string AioChannelDirectionName(TAIOChannelDirection value) {
        switch (value) {
            case TAIOChannelDirection.kAIOChannelDirection_input: {
                return "kAIOChannelDirection_input";
            }

            case TAIOChannelDirection.kAIOChannelDirection_output: {
                return "kAIOChannelDirection_output";
            }

            default: {
                return "unknown";
            }
        }
    }

    /// <summary>
    /// Reads the per-channel fixture role. The list of roles is long, but all of them must still
    /// fit in one byte on the wire.
    /// </summary>
    public static int ReadAioChannelFixture(byte[] buffer, int offset, out TAIOChannelFixture value) {
        uint raw = 0;
        raw = raw << 8 | buffer[offset];
        value = (TAIOChannelFixture)(int)raw;
        return offset + 1;
    }

    public static int WriteAioChannelFixture(byte[] buffer, int offset, TAIOChannelFixture value) {
        uint raw = (uint)value;
        buffer[offset] = (byte)(raw & 0xff);
        return offset + 1;
    }

    public static int GetAioChannelFixtureSize(TAIOChannelFixture value) {
        return 1;
    }

    /// <summary>
    /// Each defined channel role maps to its identifier. A role added to the enum without a case
    /// here prints as "unknown".
    /// </summary>
    public static string AioChannelFixtureName(TAIOChannelFixture value) {
        switch (value) {
            case TAIOChannelFixture.kAIOChannelFixture_none: {
                return "kAIOChannelFixture_none";
            }

            case TAIOChannelFixture.kAIOChannelFixture_i: {
                return "kAIOChannelFixture_i";
            }

            case TAIOChannelFixture.kAIOChannelFixture_r: {
                return "kAIOChannelFixture_r";
            }

            case TAIOChannelFixture.kAIOChannelFixture_g: {
                return "kAIOChannelFixture_g";
            }

            case TAIOChannelFixture.kAIOChannelFixture_b: {
                return "kAIOChannelFixture_b";
            }

            case TAIOChannelFixture.kAIOChannelFixture_w: {
                return "kAIOChannelFixture_w";
            }

            case TAIOChannelFixture.kAIOChannelFixture_cct: {
                return "kAIOChannelFixture_cct";
            }

            case TAIOChannelFixture.kAIOChannelFixture_duv: {
                return "kAIOChannelFixture_duv";
            }

            case TAIOChannelFixture.kAIOChannelFixture_resetTimer: {
                return "kAIOChannelFixture_resetTimer";
            }

            case TAIOChannelFixture.kAIOChannelFixture_binaryDigit: {
                return "kAIOChannelFixture_binaryDigit";
            }

            case TAIOChannelFixture.kAIOChannelFixture_scaledValue: {
                return "kAIOChannelFixture_scaledValue";
            }

            case TAIOChannelFixture.kAIOChannelFixture_masterIntensity: {
                return "kAIOChannelFixture_masterIntensity";
            }

            case TAIOChannelFixture.kAIOChannelFixture_x: {
                return "kAIOChannelFixture_x";
            }

            case TAIOChannelFixture.kAIOChannelFixture_y: {
                return "kAIOChannelFixture_y";
            }

            case TAIOChannelFixture.kAIOChannelFixture_vibrancy: {
                return "kAIOChannelFixture_vibrancy";
            }

            default: {
                return "unknown";
            }
        }
    }

    public static int ReadAioResetValue(byte[] buffer, int offset, out TAIOResetValue value) {
        uint raw = 0;
        raw = raw << 8 | buffer[offset];
        value = (TAIOResetValue)(int)raw;
        return offset + 1;
    }

    public static int WriteAioResetValue(byte[] buffer, int offset, TAIOResetValue value) {
        uint raw = (uint)value;
        buffer[offset] = (byte)(raw & 0xff);
        return offset + 1;
    }

    public static int GetAioResetValueSize(TAIOResetValue value) {
        return 1;
    }

    public static string AioResetValueName(TAIOResetValue value) {
        switch (value) {
            case TAIOResetValue.kAIOResetValue_low: {
                return "kAIOResetValue_low";
            }

            case TAIOResetValue.kAIOResetValue_high: {
                return "kAIOResetValue_high";
            }

            default: {
                return "unknown";
            }
        }
    }

    /// <summary>
    /// Reads the fixture kind for the whole analog I/O block as one byte. No range check is done.
    /// </summary>
    public static int ReadAioFixture(byte[] buffer, int offset, out TAIOFixture value) {
        uint raw = 0;
        raw = raw << 8 | buffer[offset];
        value = (TAIOFixture)(int)raw;
        return offset + 1;
    }

    public static int WriteAioFixture(byte[] buffer, int offset, TAIOFixture value) {
        uint raw = (uint)value;
        buffer[offset] = (byte)(raw & 0xff);
        return offset + 1;
    }

    public static int GetAioFixtureSize(TAIOFixture value) {
        return 1;
    }

    /// <summary>
    /// Fixture kind names. Members missing from this switch fall through to "unknown" rather than
    /// failing.
    /// </summary>
    public static string AioFixtureName(TAIOFixture value) {
        switch (value) {
            case TAIOFixture.kAIOFixture_none: {
                return "kAIOFixture_none";
            }

            case TAIOFixture.kAIOFixture_i: {
                return "kAIOFixture_i";
            }

            case TAIOFixture.kAIOFixture_rgb: {
                return "kAIOFixture_rgb";
            }

            case TAIOFixture.kAIOFixture_rgbi: {
                return "kAIOFixture_rgbi";
            }

            case TAIOFixture.kAIOFixture_rgbw: {
                return "kAIOFixture_rgbw";
            }

            case TAIOFixture.kAIOFixture_cct: {
                return "kAIOFixture_cct";
            }

            case TAIOFixture.kAIOFixture_ccti: {
                return "kAIOFixture_ccti";
            }

            case TAIOFixture.kAIOFixture_cctduvi: {
                return "kAIOFixture_cctduvi";
            }

            case TAIOFixture.kAIOFixture_binaryDigit: {
                return "kAIOFixture_binaryDigit";
            }

            case TAIOFixture.kAIOFixture_resetTimer: {
                return "kAIOFixture_resetTimer";
            }

            case TAIOFixture.kAIOFixture_scaledValue: {
                return "kAIOFixture_scaledValue";
            }

            case TAIOFixture.kAIOFixture_masterIntensity: {
                return "kAIOFixture_masterIntensity";
            }

            case TAIOFixture.kAIOFixture_XYIVibrancy: {
                return "kAIOFixture_XYIVibrancy";
            }

            case TAIOFixture.kAIOFixture_cctDuvIVibrancy: {
                return "kAIOFixture_cctDuvIVibrancy";
            }

            case TAIOFixture.kAIOFixture_cctIVibrancy: {
                return "kAIOFixture_cctIVibrancy";
            }

            case TAIOFixture.kAIOFixture_cctVibrancy: {
                return "kAIOFixture_cctVibrancy";
            }

            case TAIOFixture.kAIOFixture_IVibrancy: {
                return "kAIOFixture_IVibrancy";
            }

            case TAIOFixture.kAIOFixture_vibrancy: {
                return "kAIOFixture_vibrancy";
            }

            default: {
                return "unknown";
            }
        }
    }

    /// <summary>
    /// Reads the analog cutoff type from a single byte.
    /// </summary>
    public static int ReadCutoffAnalogType(byte[] buffer, int offset, out CutoffAnalogType value) {
        uint raw = 0;
        raw = raw << 8 | buffer[offset];
        value = (CutoffAnalogType)(int)raw;
        return offset + 1;
    }

    public static int WriteCutoffAnalogType(byte[] buffer, int offset, CutoffAnalogType value) {
        uint raw = (uint)value;
        buffer[offset] = (byte)(raw & 0xff);
        return offset + 1;
    }

    public static int GetCutoffAnalogTypeSize(CutoffAnalogType value) {
        return 1;
    }

    public static string CutoffAnalogTypeName(CutoffAnalogType value) {
        switch (value) {
            case CutoffAnalogType.kCutoffAnalogType_Low010V: {
                return "kCutoffAnalogType_Low010V";
            }

            case CutoffAnalogType.kCutoffAnalogType_Low024V: {
                return "kCutoffAnalogType_Low024V";
            }

            case CutoffAnalogType.kCutoffAnalogType_High010V: {
                return "kCutoffAnalogType_High010V";
            }

            case CutoffAnalogType.kCutoffAnalogType_High024V: {
                return "kCutoffAnalogType_High024V";
            }

            default: {
                return "unknown";
            }
        }
    }

    /// <summary>
    /// Reads the momentary output drive type from a single byte.
    /// </summary>
    public static int ReadMomentaryOutputType(byte[] buffer, int offset, out TMomentaryOutputType value) {
        uint raw = 0;
        raw = raw << 8 | buffer[offset];
        value = (TMomentaryOutputType)(int)raw;
        return offset + 1;
    }

    public static int WriteMomentaryOutputType(byte[] buffer, int offset, TMomentaryOutputType value) {
        uint raw = (uint)value;
        buffer[offset] = (byte)(raw & 0xff);
        return offset + 1;
    }

    public static int GetMomentaryOutputTypeSize(TMomentaryOutputType value) {
        return 1;
    }

    public static string MomentaryOutputTypeName(TMomentaryOutputType value) {
        switch (value) {
            case TMomentaryOutputType.kMomentaryOutputType_useSink: {
                return "kMomentaryOutputType_useSink";
            }

            case TMomentaryOutputType.kMomentaryOutputType_useDAC: {
                return "kMomentaryOutputType_useDAC";
            }

            default: {
                return "unknown";
            }
        }
    }

    /// <summary>
    /// Reads the momentary output polarity. Bytes other than the two defined members are passed
    /// through unchanged.
    /// </summary>
    public static int ReadMomentaryOutputPolarity(byte[] buffer, int offset, out TMomentaryOutputPolarity value) {
        uint raw = 0;
        raw = raw << 8 | buffer[offset];
        value = (TMomentaryOutputPolarity)(int)raw;
        return offset + 1;
    }

    public static int WriteMomentaryOutputPolarity(byte[] buffer, int offset, TMomentaryOutputPolarity value) {
        uint raw = (uint)value;
        buffer[offset] = (byte)(raw & 0xff);
        return offset + 1;
    }

    public static int GetMomentaryOutputPolaritySize(TMomentaryOutputPolarity value) {
        return 1;
    }

    public static string MomentaryOutputPolarityName(TMomentaryOutputPolarity value) {
        switch (value) {
            case TMomentaryOutputPolarity.kMomentaryOutputPolarity_negative: {
                return "kMomentaryOutputPolarity_negative";
            }

            case TMomentaryOutputPolarity.kMomentaryOutputPolarity_positive: {
                return "kMomentaryOutputPolarity_positive";
            }

            default: {
                return "unknown";
            }
        }
    }

    /// <summary>
    /// Reads one publishing status byte. A status unknown to this enum is returned as its raw
    /// number, so callers comparing against named members will see no match.
    /// </summary>
    public static int ReadPublishingPropagatorStatus(byte[] buffer, int offset, out PublishingPropagatorStatus value) {
        uint raw = 0;
        raw = raw << 8 | buffer[offset];
        value = (PublishingPropagatorStatus)(int)raw;
        return offset + 1;
    }

    public static int WritePublishingPropagatorStatus(byte[] buffer, int offset, PublishingPropagatorStatus value) {
        uint raw = (uint)value;
        buffer[offset] = (byte)(raw & 0xff);
        return offset + 1;
    }

    public static int GetPublishingPropagatorStatusSize(PublishingPropagatorStatus value) {
        return 1;
    }

    /// <summary>
    /// Names the publishing statuses for display. Any other value prints "unknown", so new device
    /// statuses remain visible in logs without breaking them.
    /// </summary>
    public static string PublishingPropagatorStatusName(PublishingPropagatorStatus value) {
        switch (value) {
            case PublishingPropagatorStatus.kPublishingPropagatorStatus_CommandOK: {
                return "kPublishingPropagatorStatus_CommandOK";
            }

            case PublishingPropagatorStatus.kPublishingPropagatorStatus_StillRunning: {
                return "kPublishingPropagatorStatus_StillRunning";
            }

            case PublishingPropagatorStatus.kPublishingPropagatorStatus_InvalidHash: {
                return "kPublishingPropagatorStatus_InvalidHash";
            }

            case PublishingPropagatorStatus.kPublishingPropagatorStatus_RunSuccess: {
                return "kPublishingPropagatorStatus_RunSuccess";
            }

            case PublishingPropagatorStatus.kPublishingPropagatorStatus_RunFailed: {
                return "kPublishingPropagatorStatus_RunFailed";
            }

            case PublishingPropagatorStatus.kPublishingPropagatorStatus_RunCancelled: {
                return "kPublishingPropagatorStatus_RunCancelled";
            }

            case PublishingPropagatorStatus.kPublishingPropagatorStatus_IndexOutOfRange: {
                return "kPublishingPropagatorStatus_IndexOutOfRange";
            }

            case PublishingPropagatorStatus.kPublishingPropagatorStatus_NotStarted: {
                return "kPublishingPropagatorStatus_NotStarted";
            }

            case PublishingPropagatorStatus.kPublishingPropagatorStatus_TaskNotStartedYet: {
                return "kPublishingPropagatorStatus_TaskNotStartedYet";
            }

            default: {
                return "unknown";
            }
        }
    }

    /// <summary>
    /// Reads a publishing request opcode from one byte.
    /// </summary>
    public static int ReadPublishingPropagatorOpcode(byte[] buffer, int offset, out PublishingPropagatorOpcode value) {
        uint raw = 0;
        raw = raw << 8 | buffer[offset];
        value = (PublishingPropagatorOpcode)(int)raw;
        return offset + 1;
    }

    /// <summary>
    /// Writes a publishing request opcode. Only the low byte is sent, so opcodes must stay within 0
    /// to 255.
    /// </summary>
    public static int WritePublishingPropagatorOpcode(byte[] buffer, int offset, PublishingPropagatorOpcode value) {
        uint raw = (uint)value;
        buffer[offset] = (byte)(raw & 0xff);
        return offset + 1;
    }

    public static int GetPublishingPropagatorOpcodeSize(PublishingPropagatorOpcode value) {
        return 1;
    }

    public static string PublishingPropagatorOpcodeName(PublishingPropagatorOpcode value) {
        switch (value) {
            case PublishingPropagatorOpcode.kPublishingPropagatorOpcode_Start: {
                return "kPublishingPropagatorOpcode_Start";
            }

            case PublishingPropagatorOpcode.kPublishingPropagatorOpcode_Stop: {
                return "kPublishingPropagatorOpcode_Stop";
            }

            case PublishingPropagatorOpcode.kPublishingPropagatorOpcode_GetProgress: {
                return "kPublishingPropagatorOpcode_GetProgress";
            }

            case PublishingPropagatorOpcode.kPublishingPropagatorOpcode_GetError: {
                return "kPublishingPropagatorOpcode_GetError";
            }

            default: {
                return "unknown";
            }
        }
    }

    /// <summary>
    /// Reads the publishing response opcode byte. No check is made that it matches the request that
    /// was sent.
    /// </summary>
    public static int ReadPublishingPropagatorResponseOpcode(byte[] buffer, int offset, out PublishingPropagatorResponseOpcode value) {
        uint raw = 0;
        raw = raw << 8 | buffer[offset];
        value = (PublishingPropagatorResponseOpcode)(int)raw;
        return offset + 1;
    }

    public static int WritePublishingPropagatorResponseOpcode(byte[] buffer, int offset, PublishingPropagatorResponseOpcode value) {
        uint raw = (uint)value;
        buffer[offset] = (byte)(raw & 0xff);
        return offset + 1;
    }

    public static int GetPublishingPropagatorResponseOpcodeSize(PublishingPropagatorResponseOpcode value) {
        return 1;
    }

    public static string PublishingPropagatorResponseOpcodeName(PublishingPropagatorResponseOpcode value) {
        switch (value) {
            case PublishingPropagatorResponseOpcode.kPublishingPropagatorResponseOpcode_NoExtraData: {
                return "kPublishingPropagatorResponseOpcode_NoExtraData";
            }

            case PublishingPropagatorResponseOpcode.kPublishingPropagatorResponseOpcode_GetProgressResponse: {
                return "kPublishingPropagatorResponseOpcode_GetProgressResponse";
            }

            case PublishingPropagatorResponseOpcode.kPublishingPropagatorResponseOpcode_GetErrorResponse: {
                return "kPublishingPropagatorResponseOpcode_GetErrorResponse";
            }

            case PublishingPropagatorResponseOpcode.kPublishingPropagatorResponseOpcode_StartStopResponse: {
                return "kPublishingPropagatorResponseOpcode_StartStopResponse";
            }

            default: {
                return "unknown";
            }
        }
    }

    /// <summary>
    /// Reads the stored configuration reply status from one byte. Unknown codes are returned
    /// unchanged.
    /// </summary>
    public static int ReadStoreXmlSubtreeDataResponseStatus(byte[] buffer, int offset, out StoreXMLSubtreeDataResponseStatus value) {
        uint raw = 0;
        raw = raw << 8 | buffer[offset];
        value = (StoreXMLSubtreeDataResponseStatus)(int)raw;
        return offset + 1;
    }

    public static int WriteStoreXmlSubtreeDataResponseStatus(byte[] buffer, int offset, StoreXMLSubtreeDataResponseStatus value) {
        uint raw = (uint)value;
        buffer[offset] = (byte)(raw & 0xff);
        return offset + 1;
    }

    public static int GetStoreXmlSubtreeDataResponseStatusSize(StoreXMLSubtreeDataResponseStatus value) {
        return 1;
    }

    /// <summary>
    /// Reply status names. Any code without a case reports "unknown".
    /// </summary>
    public static string StoreXmlSubtreeDataResponseStatusName(StoreXMLSubtreeDataResponseStatus value) {
        switch (value) {
            case StoreXMLSubtreeDataResponseStatus.kStoreXMLSubtreeDataResponse_OK: {
                return "kStoreXMLSubtreeDataResponse_OK";
            }

            case StoreXMLSubtreeDataResponseStatus.kStoreXMLSubtreeDataResponse_TotalLengthTooBig: {
                return "kStoreXMLSubtreeDataResponse_TotalLengthTooBig";
            }

            case StoreXMLSubtreeDataResponseStatus.kStoreXMLSubtreeDataResponse_TotalLengthMismatch: {
                return "kStoreXMLSubtreeDataResponse_TotalLengthMismatch";
            }

            case StoreXMLSubtreeDataResponseStatus.kStoreXMLSubtreeDataResponse_OffsetError: {
                return "kStoreXMLSubtreeDataResponse_OffsetError";
            }

            case StoreXMLSubtreeDataResponseStatus.kStoreXMLSubtreeDataResponse_MissingData: {
                return "kStoreXMLSubtreeDataResponse_MissingData";
            }

            case StoreXMLSubtreeDataResponseStatus.kStoreXMLSubtreeDataResponse_ConfigStorageError: {
                return "kStoreXMLSubtreeDataResponse_ConfigStorageError";
            }

            case StoreXMLSubtreeDataResponseStatus.kStoreXMLSubtreeDataResponse_InvalidXMLFormat: {
                return "kStoreXMLSubtreeDataResponse_InvalidXMLFormat";
            }

            default: {
                return "unknown";
            }
        }
    }
}
