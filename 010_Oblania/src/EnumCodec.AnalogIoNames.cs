public partial class EnumCodec {

    /// <summary>
    /// Returns the exact identifier text of each of the two listed EEmergencyState members, so
    /// diagnostics show the member name rather than its number. The result is never null.
    /// </summary>
    public static string EmergencyStateName(EEmergencyState value) {
        switch (value) {
            case EEmergencyState.kEmergencyState_cfg: {
                return "kEmergencyState_cfg";
            }

            case EEmergencyState.kEmergencyState_active: {
                return "kEmergencyState_active";
            }

            // Any other value lands here, such as an integer cast into the enum that matches
            // neither case. It yields the literal "unknown" instead of throwing, and every name
            // method in this class falls back the same way.
            default: {
                return "unknown";
            }
        }
    }

    /// <summary>
    /// Maps the four listed TFaceplateStatus members to their identifier text. Matching is by
    /// value, so the order of the cases has no effect on the result.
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
    /// Names the thirteen listed TBistFSM states. The case order follows the switch only and says
    /// nothing about the order in which a running state machine visits these states. Reordering the
    /// cases changes no result, because a switch matches each value directly.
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

            // Reached by any TBistFSM value outside the thirteen cases above. Callers formatting
            // state traces get "unknown" rather than an exception when an unexpected state value
            // appears.
            default: {
                return "unknown";
            }
        }
    }

    /// <summary>
    /// Names the three listed TI2CDeviceType members; any other value gives "unknown".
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
    /// Decodes one TExists from the byte at offset and returns the position just past it, so
    /// consecutive Read calls can be chained by feeding each return value into the next call. The
    /// buffer must hold at least offset + 1 bytes, or the array access throws.
    /// </summary>
    public static int ReadExistence(byte[] buffer, int offset, out TExists value) {
        uint raw = 0;
        // Starting from zero, shifting left by 8 and OR-ing in one byte leaves raw equal to that
        // byte alone. For example, a byte of 0x02 gives raw 2, so raw always lies in 0 to 255.
        raw = raw << 8 | buffer[offset];
        // The cast does not check that the byte matches a declared member. An undefined byte still
        // produces a TExists value, which ExistenceName then reports as "unknown".
        value = (TExists)(int)raw;
        return offset + 1;
    }

    /// <summary>
    /// Encodes value as a single byte at offset and returns offset + 1, the position where the next
    /// field should be written. The caller owns the buffer and must leave room for that byte.
    /// </summary>
    public static int WriteExistence(byte[] buffer, int offset, TExists value) {
        uint raw = (uint)value;
        // Only the low 8 bits are kept. For example, a value of 0x105 is stored as 0x05 and reads
        // back through ReadExistence as 5, so only values from 0 to 255 round-trip unchanged.
        buffer[offset] = (byte)(raw & 0xff);
        return offset + 1;
    }

    /// <summary>
    /// The argument is ignored: every TExists value encodes to exactly one byte. This matches the
    /// single byte that WriteExistence stores and ReadExistence consumes, so the size can be used
    /// to reserve buffer space before writing.
    /// </summary>
    public static int GetExistenceSize(TExists value) {
        return 1;
    }

    /// <summary>
    /// Gives the identifier text of the two listed TExists members. This is also the place where
    /// undefined bytes decoded by ReadExistence show up as "unknown".
    /// </summary>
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
    /// Names the two listed TLogicType members; anything else yields "unknown".
    /// </summary>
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
    /// Maps the eight listed TLogicAction members to their identifier text. Members with
    /// similar-looking names are distinct cases matched by value, so, for example, the removeAll
    /// and removeAllForLogical entries never share a result.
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
    /// Names the six listed TAIOChannelInterface members. A value outside them, for instance one
    /// produced by casting an arbitrary integer, returns "unknown".
    /// </summary>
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
    /// Names the two listed TAIOChannelDirection members; no value is treated as a default
    /// direction, and any other value reads "unknown".
    /// </summary>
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
    /// Maps the fifteen listed TAIOChannelFixture members to their identifier text. Single-letter
    /// members such as i, r, g, b, w, x and y are returned exactly as they are spelled in the enum.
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

    /// <summary>
    /// Names the two listed TAIOResetValue members, with "unknown" for anything else.
    /// </summary>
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
    /// Names the eighteen listed TAIOFixture members. Many of these names resemble
    /// TAIOChannelFixture members, but this method switches on the separate TAIOFixture type. A
    /// value of the other enum therefore cannot be passed here without an explicit cast, and the
    /// two enums' numeric values should not be assumed to line up.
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
    /// Reads one CutoffAnalogType from the byte at offset and returns offset + 1, using the same
    /// one-byte scheme as ReadExistence. The decoded value lies in 0 to 255 and is not checked
    /// against the declared members. An undefined byte therefore only becomes visible when
    /// CutoffAnalogTypeName returns "unknown".
    /// </summary>
    public static int ReadCutoffAnalogType(byte[] buffer, int offset, out CutoffAnalogType value) {
        uint raw = 0;
        raw = raw << 8 | buffer[offset];
        value = (CutoffAnalogType)(int)raw;
        return offset + 1;
    }

    /// <summary>
    /// Stores the low 8 bits of value at offset and returns the next write position. Values above
    /// 255 lose their upper bits; for example, 0x104 is written as 0x04. Such values will not
    /// decode back to the same member.
    /// </summary>
    public static int WriteCutoffAnalogType(byte[] buffer, int offset, CutoffAnalogType value) {
        uint raw = (uint)value;
        buffer[offset] = (byte)(raw & 0xff);
        return offset + 1;
    }

    /// <summary>
    /// Always 1 whatever the value, matching the single byte handled by WriteCutoffAnalogType and
    /// ReadCutoffAnalogType.
    /// </summary>
    public static int GetCutoffAnalogTypeSize(CutoffAnalogType value) {
        return 1;
    }

    /// <summary>
    /// Names the four listed CutoffAnalogType members; other values, including undefined bytes
    /// decoded by ReadCutoffAnalogType, return "unknown".
    /// </summary>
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
    /// Names the two listed TMomentaryOutputType members; anything else gives "unknown".
    /// </summary>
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
    /// Names the negative and positive TMomentaryOutputPolarity members; any third value is
    /// reported as "unknown", not as either polarity.
    /// </summary>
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
    /// Maps the nine listed PublishingPropagatorStatus members to their identifier text. The result
    /// only describes the status value and does not inspect or change any task state.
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
    /// Names the four listed PublishingPropagatorOpcode members; an opcode outside them gives
    /// "unknown".
    /// </summary>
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
    /// Names the four listed PublishingPropagatorResponseOpcode members. This is a separate enum
    /// from PublishingPropagatorOpcode, so request and response opcodes each need their own name
    /// method.
    /// </summary>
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
    /// Decodes a StoreXMLSubtreeDataResponseStatus from one byte and returns offset + 1 for the
    /// next field. The buffer must contain index offset, and the decoded value, from 0 to 255, is
    /// not validated against the declared statuses.
    /// </summary>
    public static int ReadStoreXmlSubtreeDataResponseStatus(byte[] buffer, int offset, out StoreXMLSubtreeDataResponseStatus value) {
        uint raw = 0;
        raw = raw << 8 | buffer[offset];
        value = (StoreXMLSubtreeDataResponseStatus)(int)raw;
        return offset + 1;
    }

    /// <summary>
    /// Writes value as one byte at offset and returns the following position. The mask keeps only
    /// the low 8 bits, so a value such as 0x201 would be stored as 0x01 and read back as 1.
    /// </summary>
    public static int WriteStoreXmlSubtreeDataResponseStatus(byte[] buffer, int offset, StoreXMLSubtreeDataResponseStatus value) {
        uint raw = (uint)value;
        buffer[offset] = (byte)(raw & 0xff);
        return offset + 1;
    }

    /// <summary>
    /// Ignores its argument and returns 1, since every status is encoded in exactly one byte by the
    /// Write and Read methods above.
    /// </summary>
    public static int GetStoreXmlSubtreeDataResponseStatusSize(StoreXMLSubtreeDataResponseStatus value) {
        return 1;
    }

    /// <summary>
    /// Maps the seven listed StoreXMLSubtreeDataResponseStatus members to their identifier text.
    /// Any byte decoded by ReadStoreXmlSubtreeDataResponseStatus that matches none of them returns
    /// "unknown".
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
