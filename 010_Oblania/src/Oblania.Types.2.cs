public partial class EnumCodec
{
    /// <summary>
    /// Bit mask: options combine with OR, and each single option owns one bit. Vls is 0x200, so the
    /// full set needs more than one byte. The type carries no Flags attribute, so ToString prints a
    /// combined value as a number rather than as names.
    /// </summary>
    public enum PublishOptions
    {
        // _kPublishOption_None won't actually publish, but will ask the device for the total transaction size
        kPublishOption_None = 0,

        // Client Settings 

        kPublishOption_Dtw = 1 << 0,
        kPublishOption_Dim = 1 << 1,
        kPublishOption_Brightness = 1 << 2,
        kPublishOption_WhiteLevel = 1 << 3,

        // Factory Settings 

        kPublishOption_FactoryDtw = 1 << 4,
        /// <summary>
        /// Each factory bit sits four places above its client counterpart: Dim is 0x02 and
        /// FactoryDim is 0x20.
        /// </summary>
        kPublishOption_FactoryDim = 1 << 5,
        kPublishOption_FactoryBrightness = 1 << 6,
        kPublishOption_FactoryWhiteLevel = 1 << 7,

        //User Brightness

        kPublishOption_MinBrightness = 1 << 8,

        // VLS

        kPublishOption_Vls = 1 << 9,

        // Helper values

        kPublishOption_AllUser = kPublishOption_Dtw | kPublishOption_Dim | kPublishOption_Brightness | kPublishOption_WhiteLevel | kPublishOption_MinBrightness,
        /// <summary>
        /// Both helper masks include MinBrightness, so they share bit 8 and are not disjoint.
        /// AllUser is 0x10F and AllFactory is 0x1F0. Vls is in neither mask and must be added on
        /// its own.
        /// </summary>
        kPublishOption_AllFactory = kPublishOption_FactoryDtw | kPublishOption_FactoryDim | kPublishOption_FactoryBrightness | kPublishOption_FactoryWhiteLevel | kPublishOption_MinBrightness,
    }

    public enum SetMasterOptions
    {
        kSetMasterOptions_Ignore = 0x0,
        kSetMasterOptions_Apply = 0x1,
        kSetMasterOptions_ApplyWithLampFade = 0x2,
        /// <summary>
        /// These are distinct codes, not bits. OverrideContent 0x3 equals Apply |
        /// ApplyWithLampFade, so a bitwise test for either of those would also match it. Compare
        /// with equality.
        /// </summary>
        kSetMasterOptions_OverrideContent = 0x3,
    }

    /// <summary>
    /// States are numbered 0x00 to 0x0C in sequence. Zero means the self-test is not running.
    /// </summary>
    public enum TBistFSM
    {
        kNotRunning = 0x00,
        kBistComplete = 0x01,
        kFeedbackOff = 0x02,
        kStopUC = 0x03,
        kConfigureTrimSettings = 0x04,
        kDisableLockDetectors = 0x05,
        kConfigureVCO = 0x06,
        kConfigureClock = 0x07,
        kStartBist = 0x08,
        kPollingBist = 0x09,
        kLampOff = 0x0A,
        kRecoverPrimary = 0x0B,
        kRecoverSecondary = 0x0C,
    }

    public enum TEmergencyState
    {
        kEmergencyState_exitLamp = 0x0,
        kEmergencyState_enterLamp = 0x1,
        kEmergencyState_beacon = 0x2,
        kEmergencyState_exitSat = 0x3,
        kEmergencyState_enterSat = 0x4,
    }

    public enum TEmergencyCfg
    {
        kEmergencyCfg_off = 0,
        kEmergencyCfg_broadcast = 1,
        kEmergencyCfg_gphyOnly = 2
    }

    /// <summary>
    /// Bit mask: several errors can be set at once, and OK (0) means no bit is set. For example, a
    /// brownout with no return path is 0x48.
    /// </summary>
    public enum TErrorIndicatorState
    {
        kErrorIndicatorState_OK = 0x00,
        kErrorIndicatorState_nmkNotReceived = (1 << 0),
        kErrorIndicatorState_tooManyLinears = (1 << 1),
        kErrorIndicatorState_didNotJoinGreenphyNetwork = (1 << 2),
        kErrorIndicatorState_noGreenphyReturnPath = (1 << 3),
        kErrorIndicatorState_acmain_out_of_phase = (1 << 4),
        kErrorIndicatorState_duplicatePosition = (1 << 5),
        kErrorIndicatorState_brownout = (1 << 6),
    }

    public enum TDistributedControllerConfigHeader
    {
        kDistributedControllerHeader_HardwareConfig_ver1 = 0x00,
        kDistributedControllerHeader_TriacConfig_ver1 = 0x01,
    }

    public enum TErrorIndicatorOpcode
    {
        kErrorIndicatorOpcode_setEnableToken = 0x00,
        kErrorIndicatorOpcode_setProvisionedToken = 0x01,
        kErrorIndicatorOpcode_changeToErrorColor = 0x02,
        kErrorIndicatorOpcode_blinkIndicatorLight = 0x03,
    }

    /// <summary>
    /// Codes run without gaps from 0x00 to 0x0B.
    /// </summary>
    public enum TErrorColor
    {
        kErrorColor_startup = 0x00,
        kErrorColor_red = 0x01,
        kErrorColor_turquoise = 0x02,
        kErrorColor_magenta = 0x03,
        kErrorColor_green = 0x04,
        kErrorColor_yellow = 0x05,
        kErrorColor_darkBlue = 0x06,
        kErrorColor_christmas = 0x07,
        kErrorColor_default = 0x08,
        kErrorColor_hardwareFault = 0x09,
        kErrorColor_actionReadyTimeout = 0x0A,
        kErrorColor_blueLowOutput = 0x0b
    }

    public enum TCalType
    {
        kCalType_coldOrHot = 0x00,
        kCalType_warm = 0x01,
    }

    public enum TAuxBoardCommandType
    {
        kAuxBoardCommandType_i2cMessage = 0x00,
        kAuxBoardCommandType_n2Message = 0x01,
    }

    /// <summary>
    /// Each request has an even code, and its response is that code plus one.
    /// </summary>
    public enum TAuxBoardCommandOpcode
    {
        kAuxBoardCommandOpcode_clearFWUpdateToken = 0x00,
        kAuxBoardCommandOpcode_clearFWUpdateTokenResponse = 0x01,
        kAuxBoardCommandOpcode_setN2TestModeToken = 0x02,
        kAuxBoardCommandOpcode_setN2TestModeTokenResponse = 0x03,
        kAuxBoardCommandOpcode_getFWUpdateToken = 0x04,
        kAuxBoardCommandOpcode_getFWUpdateTokenResponse = 0x05,
        kAuxBoardCommandOpcode_getN2TestModeToken = 0x06,
        kAuxBoardCommandOpcode_getN2TestModeTokenResponse = 0x07,
        kAuxBoardCommandOpcode_disableHeartbeat = 0x08,
        kAuxBoardCommandOpcode_disableHeartbeatResponse = 0x09,
        kAuxBoardCommandOpcode_heartbeatStateQuery = 0x0a,
        kAuxBoardCommandOpcode_heartbeatStateQueryResponse = 0x0b,
    }

    public enum TAuxBoardCommandStatus
    {
        kAuxBoardCommandStatus_ok = 0x00,
        kAuxBoardCommandStatus_i2cError = 0x01,
    }

    public enum TAuxBoardFWUpdateStatus
    {
        kAuxBoardFWUpdateStatus_inProgress = 0x00,
        kAuxBoardFWUpdateStatus_success = 0x01,
        kAuxBoardFWUpdateStatus_failed = 0x02,
    }

    public enum PublishingPropagatorOpcode
    {
        kPublishingPropagatorOpcode_Start = 0x00,
        kPublishingPropagatorOpcode_Stop = 0x01,
        kPublishingPropagatorOpcode_GetProgress = 0x02,
        kPublishingPropagatorOpcode_GetError = 0x03,
    };

    public enum PublishingPropagatorStatus
    {
        /// <summary>
        /// CommandOK (0x00) and RunSuccess (0x03) are different results. A zero status does not
        /// mean a run succeeded.
        /// </summary>
        kPublishingPropagatorStatus_CommandOK = 0x00,
        kPublishingPropagatorStatus_StillRunning = 0x01,
        kPublishingPropagatorStatus_InvalidHash = 0x02,
        kPublishingPropagatorStatus_RunSuccess = 0x03,
        kPublishingPropagatorStatus_RunFailed = 0x04,
        kPublishingPropagatorStatus_RunCancelled = 0x05,
        kPublishingPropagatorStatus_IndexOutOfRange = 0x06,
        kPublishingPropagatorStatus_NotStarted = 0x07,
        kPublishingPropagatorStatus_TaskNotStartedYet = 0x08,        
    };

    /// <summary>
    /// Response opcodes have their own numbering. A GetProgress request (0x02) is answered by
    /// GetProgressResponse 0x01, so do not reuse request values when decoding.
    /// </summary>
    public enum PublishingPropagatorResponseOpcode
    {
        kPublishingPropagatorResponseOpcode_NoExtraData = 0x00,
        kPublishingPropagatorResponseOpcode_GetProgressResponse = 0x01,
        kPublishingPropagatorResponseOpcode_GetErrorResponse = 0x02,
        kPublishingPropagatorResponseOpcode_StartStopResponse = 0x03,
    }

    /// <summary>
    /// Each set command is even, and its matching get is the set plus one.
    /// </summary>
    public enum TAnalogSettingsCommand
    {
        kAnalogSettingsCommand_setStepSize = 0x00,
        kAnalogSettingsCommand_getStepSize = 0x01,
        kAnalogSettingsCommand_setSamplePeriod = 0x02,
        kAnalogSettingsCommand_getSamplePeriod = 0x03,
        kAnalogSettingsCommand_setGangedPortSettings = 0x04,
        kAnalogSettingsCommand_getGangedPortSettings = 0x05,

        // Custom scaling
        kAnalogSettingsCommand_setAnalogInputScaling = 0x06,
        kAnalogSettingsCommand_getAnalogInputScaling = 0x07,
    }

    public enum TArtNetConfigurationType
    {
        kArtNetConfig_artdmx = 0x00,
    }

    /// <summary>
    /// None is 0x02, so a zero value means slave, not "no DMX".
    /// </summary>
    public enum TDMXType
    {
        kDMXType_slave = 0x00,
        kDMXType_master = 0x01,
        kDMXType_none = 0x02,
    }

    public enum TDMXPacketMode
    {
        kDMXPacketMode_fragmented = 0x00,
        kDMXPacketMode_single = 0x01,
    }

    public enum TDMXInputPayloadType
    {
        kDMXInputPayloadType_relay = 0x00,
        kDMXInputPayloadType_noRelay = 0x01
    }

    public enum TDMXTerminationOptions
    {
        /// <summary>
        /// Values 0x03 and 0x04 are separate codes, not OR combinations of 0x00 with 0x01 or 0x02.
        /// </summary>
        kDMXTerminationOptions_listenToTheSwitch = 0x00,
        kDMXTerminationOptions_setTermination = 0x01,
        kDMXTerminationOptions_resetTermination = 0x02,
        kDMXTerminationOptions_setTermAndListenToTheSwitch = 0x03,
        kDMXTerminationOptions_resetTermAndListenToTheSwitch = 0x04,
    }

    public enum TDMXTerminationState
    {
        kDMXTerminationState_set = 0x00,
        kDMXTerminationState_reset = 0x01,
    }

    public enum TDMXInputStatus
    {
        kDMXInputStatus_ok = 0x00,
        kDMXInputStatus_noConnection = 0x01,
        kDMXInputStatus_error = 0x02,
    }

    public enum TDCDiagnosticCommandCode
    {
        kDCDiagnosticCommandCode_GetButtonPushedMask = 0x00,
        kDCDiagnosticCommandCode_ResetButtonPushedMask = 0x01,
        kDCDiagnosticCommandCode_GetTriacProductionInfo = 0x02,
    }

    /// <summary>
    /// Zero asks for a response, so a default value does not suppress one.
    /// </summary>
    public enum SuppressResponse
    {
        kPacket_SendResponse = 0x00,
        kPacket_SuppressResponse = 0x01,
    }

    public enum TColortuneGainState
    {
        ColortuneGainToken_TokenUnassigned = 0x00,
        ColortuneGainToken_FieldMigration = 0x01,
        ColortuneGainToken_TokenSet = 0x02,
        ColortuneGainToken_ForcedOverride = 0x03,
        /// <summary>
        /// The error state is 0xFF, well apart from the valid states 0x00 to 0x03.
        /// </summary>
        ColortuneGainToken_TokenErrorState = 0xFF,
    };

    public enum PacketHasSource
    {
        kPacket_NoSourceAddress = 0x00,
        kPacket_HasSourceAddress = 0x01,
    }

    public enum StoreTimestampOptions
    {
        kStoreTimestampResponse_NoOptions = 0x00,
        kStoreTimestampResponse_ForceNewTimestamp = 0x01,
    }

    public enum StoreTimestampResponseStatus
    {
        kStoreTimestampResponse_Success = 0x00,
        kStoreTimestampResponse_TimestampMismatch = 0x01,
        kStoreTimestampResponse_Error = 0x02,
    }

    public enum StoreXMLSubtreeDataResponseStatus
    {
        kStoreXMLSubtreeDataResponse_OK = 0x00,
        kStoreXMLSubtreeDataResponse_TotalLengthTooBig = 0x01,
        kStoreXMLSubtreeDataResponse_TotalLengthMismatch = 0x02,
        kStoreXMLSubtreeDataResponse_OffsetError = 0x03,
        kStoreXMLSubtreeDataResponse_MissingData = 0x04,
        kStoreXMLSubtreeDataResponse_ConfigStorageError = 0x05,
        kStoreXMLSubtreeDataResponse_InvalidXMLFormat = 0x06,
    }

    /**
    These enumerations MUST stay in this order for backwards
    compatibility with firmware. Be very careful when adding
    new types because the order of the pre-existing types shouldn't
    be changed. Instead, append to the list
    */
    public enum SetupCommand
    {
        /// <summary>
        /// Every member has an explicit value, so the wire code comes from the literal, not from
        /// the position. A new member must take a byte that is still free. Values are not in
        /// numeric order, and a response is not always the request plus one. For example,
        /// GetLsnsCount 0x5A answers with 0x0A, CommitFirmwareUpdateStoreImage 0x4F with 0xDC, and
        /// GetPAConfig 0x6F with 0x5E.
        /// </summary>
        kSetupCommandType_GenerateNewNetwork = 0x00,
        kSetupCommandType_GenerateNewNetworkResponse = 0x01,
        kSetupCommandType_GetDevicesOnCurrentNetwork = 0x02,
        kSetupCommandType_GetDevicesOnCurrentNetworkLegacyResponse = 0x03,
        kSetupCommandType_JoinDeviceToNetwork = 0x04,
        kSetupCommandType_JoinOrUnjoinResponse = 0x05,
        kSetupCommandType_UnjoinDeviceFromNetwork = 0x06,
        kSetupCommandType_GetDevicesOnCurrentNetworkResponse = 0x07,
        /// <summary>
        /// The V2 response uses 0x68, far from the 0x07 it sits beside.
        /// </summary>
        kSetupCommandType_GetDevicesOnCurrentNetworkResponseV2 = 0x68,
        kSetupCommandType_ForceMTORR = 0x08,
        kSetupCommandType_TriggerRouteRecord = 0x09,
        kSetupCommandType_GetLsnsCount = 0x5A,
        kSetupCommandType_GetLsnsCountResponse = 0x0A,
        kSetupCommandType_TurnBucksBlueOverDebugI2C = 0x0E,
        kSetupCommandType_PCALJoinDeviceToNetwork = 0x0B,
        kSetupCommandType_PCALJoinOrUnjoinResponse = 0x0C,
        kSetupCommandType_PCALUnjoinDeviceFromNetwork = 0x0D,
        kSetupCommandType_SetLastMTPPage = 0x0F,
        kSetupCommandType_EraseAddressTable = 0x10,
        /// <summary>
        /// TriggerCommissioning is 0x12 but is listed before MoveStagedDevices at 0x11. The listing
        /// order has no effect on the values.
        /// </summary>
        kSetupCommandType_TriggerCommissioning = 0x12,
        kSetupCommandType_MoveStagedDevices = 0x11,
        kSetupCommandType_SetLocalGroups = 0x13,
        kSetupCommandType_Identify = 0x14,
        kSetupCommandType_Unidentify = 0x15,
        kSetupCommandType_AddToKeyTable = 0x16,
        kSetupCommandType_AddToKeyTableResponse = 0x17,
        kSetupCommandType_GetDimSettingsBackup = 0x18,
        kSetupCommandType_GetDimSettingsBackupResponse = 0x19,
        kSetupCommandType_GetPowerCycleCount = 0x1A,
        kSetupCommandType_GetPowerCycleCountResponse = 0x1B,
        kSetupCommandType_GetProvisioningState = 0x1c,
        kSetupCommandType_GetProvisioningStateResponse = 0x1d,
        kSetupCommandType_GetStagingNetwork = 0x1e,
        kSetupCommandType_GetStagingNetworkResponse = 0x1f,
        kSetupCommandType_GetVfCheckStatus = 0x20,
        kSetupCommandType_GetVfCheckStatusResponse = 0x21,
        /// <summary>
        /// The set code 0xBE is far from its get pair at 0x20 and 0x21.
        /// </summary>
        kSetupCommandType_SetVfCheckStatus = 0xBE,
        kSetupCommandType_SetEnableVfChecking = 0x22,
        kSetupCommandType_SetEnableVfCheckingResponse = 0x23,
        kSetupCommandType_GetEnableVfChecking = 0x24,
        kSetupCommandType_GetEnableVfCheckingResponse = 0x25,
        kSetupCommandType_KL15VersionInfo = 0x26,
        kSetupCommandType_KL15VersionResponse = 0x27,
        kSetupCommandType_GetRxCompDCOffset = 0x29,
        kSetupCommandType_GetRxCompDCOffsetResponse = 0x2A,
        kSetupCommandType_SetRxCompDCOffset = 0x2B,
        kSetupCommandType_SetRxCompDCOffsetResponse = 0x2C,
        kSetupCommandType_GetRxCompPeakOffset = 0x2D,
        kSetupCommandType_GetRxCompPeakOffsetResponse = 0x2E,
        kSetupCommandType_SetRxCompPeakOffset = 0x2F,
        kSetupCommandType_SetRxCompPeakOffsetResponse = 0x30,
        kSetupCommandType_GetMeasurePeakRxOffset = 0x31,
        kSetupCommandType_GetMeasurePeakRxOffsetResponse = 0x32,
        kSetupCommandType_SetMeasurePeakRxOffset = 0x33,
        kSetupCommandType_SetMeasurePeakRxOffsetResponse = 0x34,
        kSetupCommandType_SetColortuneData = 0x35,
        kSetupCommandType_GetColortuneData = 0x36,
        kSetupCommandType_GetColortuneDataResponse = 0x37,
        kSetupCommandType_GetCalTablePage = 0x39,
        kSetupCommandType_GetCalTablePageResponse = 0x3A,
        kSetupCommandType_SetCalTablePage = 0x3B,
        kSetupCommandType_SetCalTablePageResponse = 0x3C,
        kSetupCommandType_EraseCalTable = 0x3D,
        kSetupCommandType_EraseCalTableResponse = 0x3E,
        kSetupCommandType_UpdateLinearsWithStoredImage = 0x38,
        kSetupCommandType_LocalCommand = 0x3F,
        kSetupCommandType_GetLocalVersion = 0x40,
        kSetupCommandType_GetLocalVersionResponse = 0x41,
        kSetupCommandType_GetLocalRadioMAC = 0x42,
        kSetupCommandType_GetLocalRadioMACResponse = 0x43,
        kSetupCommandType_GetLastMTPPage = 0x44,
        kSetupCommandType_GetLastMTPPageResponse = 0x45,
        kSetupCommandType_BeginFirmwareFileTransfer = 0x50,
        kSetupCommandType_BeginFirmwareFileTransferResponse = 0x51,
        kSetupCommandType_BeginFirmwareFileTransferPage = 0x52,
        kSetupCommandType_BeginFirmwareFileTransferPageResponse = 0x53,
        kSetupCommandType_FirmwareFileTransferBlock = 0x54,
        kSetupCommandType_EndFirmwareFileTransferPage = 0x55,
        kSetupCommandType_EndFirmwareFileTransferPageResponse = 0x56,
        kSetupCommandType_EndFirmwareFileTransfer = 0x57,
        kSetupCommandType_EndFirmwareFileTransferResponse = 0x58,
        kSetupCommandType_CommitFirmwareUpdate = 0x59,
        kSetupCommandType_CommitFirmwareUpdateStoreImage = 0x4f,
        kSetupCommandType_CommitFirmwareUpdateStoreImageResponse = 0xdc,
        kSetupCommandType_CommitPublishingPropagator = 0x5B,
        kSetupCommandType_CommitPublishingPropagatorResponse = 0x5C,
        kSetupCommandType_EraseFirmwareImages = 0x5D,
        kSetupCommandType_GetSatelliteParams = 0x46,
        kSetupCommandType_GetSatelliteParamsResponse = 0x47,
        kSetupCommandType_GetLocalNetworkParams = 0x48,
        kSetupCommandType_GetLocalNetworkParamsResponse = 0x49,
        kSetupCommandType_LocalLeaveNetwork = 0x4A,
        kSetupCommandType_LocalSetDefaultChannel = 0x4B,
        kSetupCommandType_QueryEmberGPIO = 0x4C,
        kSetupCommandType_QueryEmberGPIOResponse = 0x4D,
        kSetupCommandType_GetVersionInfo = 0x60,
        kSetupCommandType_GetVersionInfoResponse = 0x61,
        kSetupCommandType_SetPeripheralState = 0x62,
        kSetupCommandType_GetK3150ProgrammingStatus = 0x63,
        kSetupCommandType_GetK3150ProgrammingStatusResponse = 0x64,
        kSetupCommandType_GetHeaterSettledTimer = 0xB5,
        kSetupCommandType_GetHeaterSettledTimerResponse = 0xB6,
        kSetupCommandType_SetACDCOnTimeLimits = 0xBB,
        kSetupCommandType_GetACDCOnTimeLimits = 0xBC,
        kSetupCommandType_GetACDCOnTimeLimitsResponse = 0xBD,
        kSetupCommandType_SetEmitterDetectorVfTolerance = 0xBF,
        kSetupCommandType_GetEmitterDetectorVfTolerance = 0xC0,
        kSetupCommandType_GetEmitterDetectorVfToleranceResponse = 0xC1,
        kSetupCommandType_SetLumensChangedTolerance = 0xC2,
        kSetupCommandType_GetLumensChangedTolerance = 0xC3,
        kSetupCommandType_GetLumensChangedToleranceResponse = 0xC4,
        kSetupCommandType_SetCCTestMode = 0xC5,
        kSetupCommandType_GetCCTestMode = 0xC6,
        kSetupCommandType_GetCCTestModeResponse = 0xC7,
        kSetupCommandType_SetDisableUVLO = 0xC8,
        kSetupCommandType_GetDisableUVLO = 0xC9,
        kSetupCommandType_GetDisableUVLOResponse = 0xCA,
        kSetupCommandType_SetMinTransitioningBrightness = 0xCB,
        kSetupCommandType_GetMinTransitioningBrightness = 0xCC,
        kSetupCommandType_GetMinTransitioningBrightnessResponse = 0xCD,
        kSetupCommandType_SetHeaterSettledIndicator = 0xCE,
        kSetupCommandType_GetHeaterSettledIndicator = 0xCF,
        /// <summary>
        /// The response is 0xDB, not 0xD0, because 0xD0 to 0xD2 belong to the K3150 power limit
        /// commands.
        /// </summary>
        kSetupCommandType_GetHeaterSettledIndicatorResponse = 0xDB,
        kSetupCommandType_SetEnableK3150PowerLimit = 0xD0,
        kSetupCommandType_GetEnableK3150PowerLimit = 0xD1,
        kSetupCommandType_GetEnableK3150PowerLimitResponse = 0xD2,
        kSetupCommandType_SetSerialNumber = 0xD3,
        kSetupCommandType_GetSerialNumber = 0xD4,
        kSetupCommandType_GetSerialNumberResponse = 0xD5,
        kSetupCommandType_GetAttachedDevices = 0xFD,
        kSetupCommandType_GetAttachedDevicesResponse = 0xFE,
        kSetupCommandType_SetLogical = 0x28,
        kSetupCommandType_SetAntenna = 0x5F,
        kSetupCommandType_GetPAConfig = 0x6F,
        kSetupCommandType_GetPAConfigResponse = 0x5E,
        kSetupCommandType_TestTxRx = 0xE0,
        kSetupCommandType_TestTxRxResponse = 0xE1,
        kSetupCommandType_RadioTest = 0xE2,
        kSetupCommandType_RadioTestResponse = 0xE3,
        kSetupCommandType_DisableMTORRs = 0x4E,
        kSetupCommandType_SetTransmitPower = 0xF6,
        kSetupCommandType_GetTransmitPower = 0xF7,
        kSetupCommandType_GetTransmitPowerResponse = 0xF8,
        kSetupCommandType_kNodetestRunTest = 0xFc,
        kSetupCommandType_GetRadioMAC = 0xD6,
        kSetupCommandType_GetRadioMACResponse = 0xD7,
        kSetupCommandType_ResetIMXToDefaults = 0xD8,
        kSetupCommandType_ResetK3150s = 0xD9,
        kSetupCommandType_StopK3150UCs = 0xDa,
        kSetupCommandType_ShutdownBucksOverDebugI2C = 0xE4,
        kSetupCommandType_TurnBucksRedOverDebugI2C = 0xE5,
        kSetupCommandType_TurnBucksGreenOverDebugI2C = 0xE6,
        kSetupCommandType_MessageSent = 0xE7,
        kSetupCommandType_SetCalStage = 0xE8,
        kSetupCommandType_GetCalStage = 0xE9,
        kSetupCommandType_GetCalStageResponse = 0xEA,
        kSetupCommandType_TurnBucksOnOverDebugI2C = 0xeb,
        kSetupCommandType_BurnedInQuery = 0xEC,
        kSetupCommandType_BurnedInQueryResponse = 0xED,
        kSetupCommandType_UnsafeSetBurnedIn = 0xEE,
        kSetupCommandType_CheckOTP = 0xEF,
        kSetupCommandType_CheckOTPResponse = 0xF0,
        kSetupCommandType_GetBurnInSeconds = 0xF1,
        kSetupCommandType_GetBurnInSecondsResponse = 0xF2,
        kSetupCommandType_SetBurnInSeconds = 0xF3,
        kSetupCommandType_GetPeripheralState = 0xF4,
        kSetupCommandType_GetPeripheralStateResponse = 0xF5,
        kSetupCommandType_SetColortuneEnable = 0xF9,
        kSetupCommandType_GetColortuneEnable = 0xFA,
        kSetupCommandType_GetColortuneEnableResponse = 0xFB,
        kSetupCommandType_Reset = 0xFF,
        kSetupCommandType_GetMeasuredExpectedRadiance = 0x8F,
        kSetupCommandType_GetMeasuredExpectedRadianceResponse = 0x90,
        kSetupCommandType_GetTargetxy = 0x91,
        kSetupCommandType_GetTargetxyResponse = 0x92,
        kSetupCommandType_GetCurrentPower = 0xA8,
        kSetupCommandType_GetCurrentPowerResponse = 0xA9,
        kSetupCommandType_GetACMagDetection = 0xAA,
        kSetupCommandType_GetACMagDetectionResponse = 0xAB,
        kSetupCommandType_SetACMagDetection = 0xAC,
        kSetupCommandType_GetPCALMeasurements = 0xAD,
        kSetupCommandType_GetPCALMeasurementsResponse = 0xAE,
        kSetupCommandType_GetCalTableVersion = 0xAF,
        kSetupCommandType_GetCalTableVersionResponse = 0xB0,
        kSetupCommandType_SetCalTableVersion = 0xB1,
        kSetupCommandType_GetCurrentOutputLumens = 0xB2,
        kSetupCommandType_GetCurrentOutputLumensResponse = 0xB3,
        kSetupCommandType_SetHeaterSettledTimer = 0xB4,        
        kSetupCommandType_SetADCCompEnable = 0x80,
        kSetupCommandType_GetADCCompEnable = 0x81,
        kSetupCommandType_GetADCCompEnableResponse = 0x82,
        kSetupCommandType_SetRXCompEnable = 0x83,
        kSetupCommandType_GetRXCompEnable = 0x84,
        kSetupCommandType_GetRXCompEnableResponse = 0x85,
        kSetupCommandType_SetColorTuneRatios = 0x8C,
        kSetupCommandType_GetColorTuneRatios = 0x8D,
        kSetupCommandType_GetColorTuneRatiosResponse = 0x8E,
        kSetupCommandType_SetPowerLimit = 0x86,
        kSetupCommandType_GetPowerLimit = 0x87,
        kSetupCommandType_GetPowerLimitResponse = 0x88,
        kSetupCommandType_SetLumensLimit = 0x89,
        kSetupCommandType_GetLumensLimit = 0x8A,
        kSetupCommandType_GetLumensLimitResponse = 0x8B,
        kSetupCommandType_SetLumensSafetyStepSize = 0x93,
        kSetupCommandType_GetLumensSafetyStepSize = 0x94,
        kSetupCommandType_GetLumensSafetyStepSizeResponse = 0x95,
        kSetupCommandType_SetPLLInitConfig = 0x96,
        kSetupCommandType_GetPLLInitConfig = 0x97,
        kSetupCommandType_GetPLLInitConfigResponse = 0x98,
        kSetupCommandType_SetPLLDTWOnly = 0x99,
        kSetupCommandType_GetPLLDTWOnly = 0x9A,
        kSetupCommandType_GetPLLDTWOnlyResponse = 0x9B,
        kSetupCommandType_SetPLLBrightnessSpline = 0x9C,
        kSetupCommandType_GetPLLBrightnessSpline = 0x9D,
        kSetupCommandType_GetPLLBrightnessSplineResponse = 0x9E,
        kSetupCommandType_SetEmitterRev = 0x9F,
        kSetupCommandType_GetEmitterRev = 0xA0,
        kSetupCommandType_GetEmitterRevResponse = 0xA1,
        kSetupCommandType_SetSoftOnScalars = 0xA2,
        kSetupCommandType_GetSoftOnScalars = 0xA3,
        kSetupCommandType_GetSoftOnScalarsResponse = 0xA4,
        kSetupCommandType_SetLsnsPowerDetectThresholds = 0xA5,
        kSetupCommandType_GetLsnsPowerDetectThresholds = 0xA6,
        kSetupCommandType_GetLsnsPowerDetectThresholdsResponse = 0xA7,
        kSetupCommandType_ControllerInfoReport = 0xB7,
        kSetupCommandType_ReestablishRoute = 0x7E,
        kSetupCommandType_SetLearnedLineSenseLevel = 0x65,
        kSetupCommandType_DeviceFamilyType = 0x66,
        kSetupCommandType_DeviceFamilyTypeResponse = 0x67,
        kSetupCommandType_GetDefaultChannel = 0x70,
        kSetupCommandType_GetDefaultChannelResponse = 0x71,
        kSetupCommandType_SetDefaultChannel = 0x72,
        kSetupCommandType_GetNetworkParams = 0x74,
        kSetupCommandType_GetNetworkParamsResponse = 0x75,
        kSetupCommandType_GetDefaultNetwork = 0x76,
        kSetupCommandType_SetMTORRInterval = 0x78,
        kSetupCommandType_TemporaryUnjoinDeviceFromNetwork = 0x7F,
        kSetupCommandType_TemporaryUnjoinDeviceToArbitraryNetwork = 0xDD,
        kSetupCommandType_JoinDeviceToNetworkNoGroup = 0x77,
        kSetupCommandType_EmberSPIDebugCommand = 0x6A,
        kSetupCommandType_MissingLampsReport = 0x69,
    }

    /**
    These enumerations MUST stay in this order for backwards
    compatibility with firmware. Be very careful when adding
    new types because the order of the pre-existing types shouldn't
    be changed. Instead, append to the list
    */
    public enum SerialOpcode
    {
        /// <summary>
        /// Both members are explicit byte values, so adding one does not shift these two.
        /// </summary>
        kSerialOpcode_PacketHeader = 0xCF,
        kSerialOpcode_PacketAck = 0xAB,
    }

    public enum ProvisioningStateType
    {
        kProvisioningStateType_None        = 0x00,

        kProvisioningStateType_Staging     = 0x01,
        kProvisioningStateType_StagingTemporary = 0x02,

        /// <summary>
        /// Invalid is 0xFF, apart from the valid states 0x00 to 0x02.
        /// </summary>
        kProvisioningStateType_Invalid     = 0xFF,
    }

    /// <summary>
    /// There is no zero member, and codes 0x05, 0x07, 0x09, 0x0F and 0x10 are unassigned. A cast
    /// from any of these yields an unnamed value.
    /// </summary>
    public enum ShowInstructionType
    {
        kShowInstructionType_Scene = 0x01,
        kShowInstructionType_SceneStep = 0x02,
        kShowInstructionType_Loop = 0x03,
        kShowInstructionType_Cct = 0x04,
        kShowInstructionType_DimmingProfileScene = 0x06,
        kShowInstructionType_SceneWithDim = 0x08, 
        kShowInstructionType_PlayContent = 0x0a,
        kShowInstructionType_Trace = 0x0b,
        kShowInstructionType_Sals = 0x0c,
        kShowInstructionType_DmxScene = 0x0D,
        kShowInstructionType_DmxSceneStep = 0x0E,
        kShowInstructionType_KeypadCommand = 0x11,
        kShowInstructionType_DmxMode = 0x12,
        kShowInstructionType_SetTT = 0x13,
        kShowInstructionType_GenericStep = 0x14,
        kShowInstructionType_SceneWithMb = 0x15,
        kShowInstructionType_DimmingProfileSceneWithMb = 0x16,
        kShowInstructionType_RemoteShow = 0x17,
        kShowInstructionType_ContentPointer = 0x18,
    }

    public enum SetLampStateOptions
    {
        kSetLampStateOptions_SetChromaticity = 0x1,
        kSetLampStateOptions_SetBrightness = 0x2,
        kSetLampStateOptions_SetWhiteLevel = 0x4,
        kSetLampStateOptions_SetOnOff = 0x8,
        /// <summary>
        /// SetAll is 0xF, the OR of the four single option bits 0x1, 0x2, 0x4 and 0x8.
        /// </summary>
        kSetLampStateOptions_SetAll = 0xF,
    }

    public enum PowerState
    {
        kPowerStateType_PowerOff = 0,
        kPowerStateType_PowerOn = 1,
    }

    public enum SPIDebugCommand
    {
        kSPIDebugCommand_queryErrors = 0x0,
        kSPIDebugCommand_queryErrorsResponse = 0x1,
        kSPIDebugCommand_resetErrors = 0x2,
        kSPIDebugCommand_resetErrorsResponse = 0x3,
    }

    public enum RadioTestName
    {
        radioTestName_testPins = 0,
    }

    /// <summary>
    /// Values run 0 to 17 with no gaps. Zero means no fixture.
    /// </summary>
    public enum TAIOFixture
    {
        kAIOFixture_none = 0,
        kAIOFixture_i = 1,
        kAIOFixture_rgb = 2,
        kAIOFixture_rgbi = 3,
        kAIOFixture_rgbw = 4,
        kAIOFixture_cct = 5,
        kAIOFixture_ccti = 6,
        kAIOFixture_cctduvi = 7,
        kAIOFixture_binaryDigit = 8,
        kAIOFixture_resetTimer = 9,
        kAIOFixture_scaledValue = 10,
        kAIOFixture_masterIntensity = 11, 
        kAIOFixture_XYIVibrancy = 12,
        kAIOFixture_cctDuvIVibrancy = 13,
        kAIOFixture_cctIVibrancy = 14,
        kAIOFixture_cctVibrancy = 15,
        kAIOFixture_IVibrancy = 16,
        kAIOFixture_vibrancy = 17,
    }

    public enum TAIOChannelInterface
    {
        kAIOChannelInterface_010VBallastMode = 0,
        kAIOChannelInterface_010VConsoleMode = 1,
        kAIOChannelInterface_024V = 2,
        kAIOChannelInterface_contactClosure = 3,
        kAIOChannelInterface_contactClosure020V = 4,
        kAIOChannelInterface_momentaryOutput = 5,
    }

    /// <summary>
    /// The numbering differs from TAIOFixture for matching names. resetTimer is 8 here but 9 there,
    /// and binaryDigit is 9 here but 8 there. Never convert between the two types by casting the
    /// value.
    /// </summary>
    public enum TAIOChannelFixture
    {
        kAIOChannelFixture_none = 0,
        kAIOChannelFixture_i = 1,
        kAIOChannelFixture_r = 2,
        kAIOChannelFixture_g = 3,
        kAIOChannelFixture_b = 4,
        kAIOChannelFixture_w = 5,
        kAIOChannelFixture_cct = 6,
        kAIOChannelFixture_duv = 7,
        kAIOChannelFixture_resetTimer = 8,
        kAIOChannelFixture_binaryDigit = 9,
        kAIOChannelFixture_scaledValue = 10,
        kAIOChannelFixture_masterIntensity = 11,
        kAIOChannelFixture_x = 12,
        kAIOChannelFixture_y = 13,
        kAIOChannelFixture_vibrancy = 14,
    }

    public enum TAIOChannelDirection
    {
        kAIOChannelDirection_input = 0,
        kAIOChannelDirection_output = 1,
    }

    public enum TAIOResetValue
    {
        kAIOResetValue_low = 0,
        kAIOResetValue_high = 1,
    }

    public enum TBurnInOpcode
    {
        kBurnInOpcode_ForceRadioState = 0x01
    }

    public enum TEBIState
    {
        kBurningIn = 0x00,
        kBurnInSuccess = 0x01,
        kBurnInFail = 0x02,
        /// <summary>
        /// Unknown is 0xFF, apart from the three burn-in results 0x00 to 0x02.
        /// </summary>
        kUnknown = 0xFF,
    }

    public enum TExists
    {
        kExists_no = 0x00,
        kExists_yes = 0x01,
    }

    public enum TDimmerPhaseMode
    {
        kDimmerPhaseMode_reverse = 0x00,
        kDimmerPhaseMode_forward = 0x01,
    }

    public enum RadioHardwareType
    {
        kRadioHardwareType_Unknown                  = 0x00,
        kRadioHardwareType_EM357                    = 0x01,
        kRadioHardwareType_EM3585                   = 0x02,
    }

    public enum OtpMtpStatus
    {
        /// <summary>
        /// Success is 0x00, and every nonzero value is a failure or a transfer still in progress.
        /// </summary>
        tK3150OTPMTPStatus_Success                  = 0x00,
        tK3150OTPMTPStatus_XferInProgress           = 0x01,
        tK3150OTPMTPStatus_InternalError            = 0x02,
        tK3150OTPMTPStatus_DataLengthError          = 0x03,
        tK3150OTPMTPStatus_AddressError             = 0x04,
        tK3150OTPMTPStatus_OTPWriteError            = 0x05,
    }

    public enum OtpCheckStatus
    {
        /// <summary>
        /// Zero here is a failure (BadHWType), not success.
        /// </summary>
        kOtpCheck_BadHWType = 0x00,
        kOtpCheck_NoImage = 0x01,
        kOtpCheck_Started = 0x02,
    }

    public enum PAMode
    {
        setAntennaAction_DeferToPhyToken = 0x00,
        setAntennaAction_PA = 0x01,
        setAntennaAction_NoPA = 0x02,
        setAntennaAction_PA_ExternalAntenna = 0x03,
        /// <summary>
        /// UseCEPowerLevels is 0x80, outside the 0x00 to 0x03 range of the antenna actions.
        /// </summary>
        setAntennaAction_UseCEPowerLevels = 0x80,
    }

    public enum TEnableOrDisableConfigFile
    {
        kEnableOrDisableConfigFile_disable = 0x00,
        kEnableOrDisableConfigFile_enable = 0x01,
    }

    /// <summary>
    /// Disable is 1 and Enable is 2, unlike TEnableOrDisableConfigFile where disable is 0. A zero
    /// value matches no member of this type.
    /// </summary>
    public enum TEnableOrDisableLegacyEnum
    {
        kEnableOrDisableLegacyEnum_Disable = 0x01,
        kEnableOrDisableLegacyEnum_Enable = 0x02,
    }
}
