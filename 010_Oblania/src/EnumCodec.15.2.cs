# region


#endregion

public partial class EnumCodec
{
    /// <summary>
    /// Each option is a single bit, so options combine with bitwise OR: allowPowerDown | allowLock
    /// is 0x6. The enum has no Flags attribute, so ToString on a combined value prints the number
    /// rather than the member names.
    /// </summary>
    public enum TFaceplateOptions : int
    {
        kFaceplateCfg_useTriggerBrightness = 0x00000001,
        kFaceplateCfg_allowPowerDown = 0x00000002,
        kFaceplateCfg_allowLock = 0x00000004,
        kFaceplateCfg_allPower = 0x00000008,
        kFaceplateCfg_useGlobalMaster = 0x00000010,
        kFaceplateCfg_globalSlider = 0x00000020,
        kFaceplateCfg_haveDoubleTap = 0x00000040,
        kFaceplateCfg_havePressAndHold = 0x00000080,
        kFaceplateCfg_dimOnTrigger = 0x00000100,
        kFaceplateCfg_cascaded = 0x00000200,
        kFaceplateCfg_disableFader = 0x00000400,
        kFaceplateCfg_onToLocal = 0x00000800,
    }

    /// <summary>
    /// Value 2 has no member. A cast from int succeeds for any number, so Enum.IsDefined is needed
    /// to tell a named code from an unnamed one. NoStatus is 0, which is the value a
    /// default-initialized field holds.
    /// </summary>
    public enum TFaceplateStatus : int
    {
        tFaceplate_NoStatus = 0,
        tFaceplate_Error = 1,
        tFaceplate_NotValid = 3,
        tFaceplate_Success = 4
    }

    public enum TFaceplateStorageHeaderChunk : int
    {
        /// <summary>
        /// Value 3 has no member, and the ver1 chunks use codes separate from their later forms.
        /// </summary>
        kFaceplateStorageHeader_schema = 0,
        kFaceplateStorageHeader_endOfFile = 1,
        kFaceplateStorageHeader_faceplate_ver1 = 2,
        kFaceplateStorageHeader_button_ver1 = 4,
        kFaceplateStorageHeader_factory = 5,
        kFaceplateStorageHeader_button = 6,
        kFaceplateStorageHeader_faceplate = 7,
        kFaceplateStorageHeader_x2Factory = 8,
        kFaceplateStorageHeader_x2FactoryButtonNames = 9
    }

    public enum TFactoryTestModeStatus : int
    {
        kFactoryTestModeStatus_inTestMode = 0,
        kFactoryTestModeStatus_notInTestMode = 1
    }

    public enum TFadeValueType : int
    {
        /// <summary>
        /// Contiguous from 0 through 15, so every value fits in four bits.
        /// </summary>
        kFadeValueType_masterI = 0,
        kFadeValueType_i = 1,
        kFadeValueType_power = 2,
        kFadeValueType_r = 3,
        kFadeValueType_g = 4,
        kFadeValueType_b = 5,
        kFadeValueType_w = 6,
        kFadeValueType_a = 7,
        kFadeValueType_cct = 8,
        kFadeValueType_duv = 9,
        kFadeValueType_fade = 10,
        kFadeValueType_x = 11,
        kFadeValueType_y = 12,
        kFadeValueType_v = 13,
        kFadeValueType_lumen = 14,
        kFadeValueType_rel = 15
    }

    public enum TGangedPortPolarity : int
    {
        kGangedPortPolarity_belowValue = 0,
        kGangedPortPolarity_aboveValue = 1
    }

    /// <summary>
    /// Codes run without gaps from 0x00 to 0x1a and resume at 0x20. The codes 0x1b to 0x1f have no
    /// member.
    /// </summary>
    public enum TGenericDiagnosticOpcode : int
    {
        kGenericDiagnosticOpcode_LsnsDetectData = 0x00,
        kGenericDiagnosticOpcode_FaultMonitorData = 0x01,
        kGenericDiagnosticOpcode_ReadOrWriteEEPROM = 0x02,
        kGenericDiagnosticOpcode_SetTargetIpAddress = 0x03,
        kGenericDiagnosticOpcode_GetStackUsage = 0x04,
        kGenericDiagnosticOpcode_RenewIpAddress = 0x05,
        kGenericDiagnosticOpcode_GetTaskInfo = 0x06,
        kGenericDiagnosticOpcode_SaveObjectDatabase = 0x07,
        kGenericDiagnosticOpcode_ResetObjectDatabase = 0x08,
        kGenericDiagnosticOpcode_StoreSSLKeys = 0x09,
        kGenericDiagnosticOpcode_EnableFTPServer = 0x0a,
        kGenericDiagnosticOpcode_FWUpdateReboot = 0x0b,
        kGenericDiagnosticOpcode_GetRebootCount = 0x0c,
        kGenericDiagnosticOpcode_GetLastRebootReason = 0x0d,
        kGenericDiagnosticOpcode_GetNumReceivedInterpanMessages = 0x0e,
        kGenericDiagnosticOpcode_GetNumSentInterpanMessages = 0x0f,
        kGenericDiagnosticOpcode_GetNumRxInterpanConnections = 0x10,
        kGenericDiagnosticOpcode_GetNumTxInterpanConnections = 0x11,
        kGenericDiagnosticOpcode_GetMemHighwater = 0x12,
        kGenericDiagnosticOpcode_GetExceptionAddress = 0x13,
        kGenericDiagnosticOpcode_GetExceptionTaskId = 0x14,
        kGenericDiagnosticOpcode_I2cDiagnostics = 0x15,
        kGenericDiagnosticOpcode_EnableCloudEventLogging = 0x16,
        kGenericDiagnosticOpcode_EnableFastShowPlayer = 0x17,
        kGenericDiagnosticOpcode_GetNetworkLinkStatus = 0x18,
        kGenericDiagnosticOpcode_GetNetworkIpAddress = 0x19,
        kGenericDiagnosticOpcode_RadioControlCommand = 0x1a,
        kGenericDiagnosticOpcode_I2cStressTest = 0x20,
        kGenericDiagnosticOpcode_PrimaryDiagnostics = 0x21,
        kGenericDiagnosticOpcode_BurnInDiagnostics = 0x22,
        kGenericDiagnosticOpcode_GetRebootHistory = 0x23,
        kGenericDiagnosticOpcode_ConfigureGpio = 0x24,
        kGenericDiagnosticOpcode_GpioAction = 0x25,
        kGenericDiagnosticOpcode_TestBattery = 0x26,
        kGenericDiagnosticOpcode_EnableInsecureHTTPServer = 0x27,
        kGenericDiagnosticOpcode_PerformOTPBist = 0x28,
        kGenericDiagnosticOpcode_EnableHubAuthentication = 0x29,
        kGenericDiagnosticOpcode_GetHwVer = 0x2a,
        kGenericDiagnosticOpcode_GetDnsAddresses = 0x2b,
        kGenericDiagnosticOpcode_EBIType = 0x2c,
        kGenericDiagnosticOpcode_DimPacketInjection = 0x2d,
        kGenericDiagnosticOpcode_ProxyServer = 0x2e
    }

    public enum TGreenphyNetworkState : int
    {
        /// <summary>
        /// Single-bit states that can be set together. For example, 0x03 means nmkReceived and
        /// joinedGreenphyNetwork are both set. No member is 0, so a default value names no state.
        /// </summary>
        kGreenphyNetworkState_nmkReceived = 0x01,
        kGreenphyNetworkState_joinedGreenphyNetwork = 0x02,
        kGreenphyNetworkState_receivedGreenphyReturnPath = 0x04,
        kGreenphyNetworkState_duplicatePositionError = 0x08
    }

    public enum THalAnalogCommand : int
    {
        kHalAnalogCommand_setDACOffset = 0,
        kHalAnalogCommand_getDACOffset = 1,
        kHalAnalogCommand_setDACGain = 2,
        kHalAnalogCommand_getDACGain = 3,
        kHalAnalogCommand_setADCOffset = 4,
        kHalAnalogCommand_getADCOffset = 5,
        kHalAnalogCommand_setADCGain = 6,
        kHalAnalogCommand_getADCGain = 7,
        kHalAnalogCommand_enablePower = 8,
        kHalAnalogCommand_enableCurrentSource = 9,
        kHalAnalogCommand_setCurrentSourceRange = 10,
        kHalAnalogCommand_enableSink = 11,
        kHalAnalogCommand_setRegulator = 12,
        kHalAnalogCommand_isPowerEnabled = 13,
        kHalAnalogCommand_isCurrentSourceEnabled = 14,
        kHalAnalogCommand_getCurrentSourceRange = 15,
        kHalAnalogCommand_isSinkEnabled = 16,
        kHalAnalogCommand_getRegulator = 17,
        kHalAnalogCommand_setRelay = 18,
        kHalAnalogCommand_getRelay = 19,
        kHalAnalogCommand_getMAC = 20,
        kHalAnalogCommand_setPCALPassToken = 21,
        kHalAnalogCommand_getPCALPassToken = 22
    }

    public enum TI2CDeviceType : int
    {
        /// <summary>
        /// Starts at 1, so the default value 0 names no device type.
        /// </summary>
        kSecondary = 0x1,
        kPrimary = 0x2,
        kEEPROM = 0x3
    }

    public enum TI2cEELogAction : int
    {
        kCommitToFlash = 0x0
    }

    public enum TI2cEETokenIds : int
    {
        kAllTokens = 0x00,
        kBurnInSeconds = 0x01,
        kBurnInFails = 0x02,
        kBurnInVfStatus = 0x03,
        kBurnInSuccessStatus = 0x04
    }

    public enum TK3150FWStatus : int
    {
        /// <summary>
        /// notSet is 0, so a zero-initialized field reads as notSet.
        /// </summary>
        kK3150FWStatus_notSet = 0,
        kK3150FWStatus_unpatched46 = 1,
        kK3150FWStatus_unpatched47 = 2,
        kK3150FWStatus_patched46 = 3,
        kK3150FWStatus_patched47 = 4,
        kK3150FWStatus_unknown = 5,
        kK3150FWStatus_inProgress = 6,
        kK3150FWStatus_bootloaderOnly = 7,
        kK3150FWStatus_okay = 8
    }

    public enum TKeypadButtonType : int
    {
        /// <summary>
        /// Value 1 has no member.
        /// </summary>
        kKeypadButtonType_scene = 0,
        kKeypadButtonType_intensity = 2,
        kKeypadButtonType_step = 3,
        kKeypadButtonType_power = 4,
        kKeypadButtonType_lock = 5
    }

    public enum TKeypadCommand : int
    {
        /// <summary>
        /// Value 10 has no member.
        /// </summary>
        kKeypadCommand_gotoDisconnectedState = 0,
        kKeypadCommand_identify = 1,
        kKeypadCommand_unidentify = 2,
        kKeypadCommand_buttonPushed = 3,
        kKeypadCommand_touchTimeout = 4,
        kKeypadCommand_proximitySensorDetected = 5,
        kKeypadCommand_faceplateConnected = 6,
        kKeypadCommand_lock = 7,
        kKeypadCommand_unlock = 8,
        kKeypadCommand_setTriggerPage = 9,
        kKeypadCommand_selectButton = 11,
        kKeypadCommand_buttonReleased = 12,
        kKeypadCommand_multiPush = 13,
        kKeypadCommand_multiRelease = 14,
        kKeypadCommand_doubleTap = 15,
        kKeypadCommand_singleTap = 16
    }

    public enum TKimgFirmwareImageFormat : int
    {
        kKimgFirmwareImageFormat_EncryptedEBL = 0,
        kKimgFirmwareImageFormat_UncompressedIARSimFile = 1,
        kKimgFirmwareImageFormat_CompressedIARSimFile = 2
    }

    public enum TLEDString : int
    {
        kLEDString_Red = 0,
        kLEDString_Green = 1,
        kLEDString_Blue = 2,
        kLEDString_White = 3
    }

    public enum TLegacyFixtureType : int
    {
        kLegacyType_DMX = 0,
        kLegacyType_Analog = 1
    }

    public enum TLogicAction : int
    {
        /// <summary>
        /// Starts at 1, so default(TLogicAction) is 0 and names no action.
        /// </summary>
        kLogicAction_removeAll = 1,
        kLogicAction_removeAddr = 2,
        kLogicAction_normal = 3,
        kLogicAction_add = 4,
        kLogicAction_rem = 5,
        kLogicAction_removeAllForLogical = 6,
        kLogicAction_save = 7,
        kLogicAction_saveAll = 8
    }

    public enum TLogicType : int
    {
        /// <summary>
        /// Starts at 1, so the default value 0 names no logic type.
        /// </summary>
        kLogicType_sync = 1,
        kLogicType_excl = 2
    }

    public enum TMemoryPartionType : int
    {
        kPartion_Code = 0,
        kPartion_Content = 1,
        kPartion_CalTable = 2,
        kPartion_GroupStorage = 3
    }

    public enum TMomentaryOutputPolarity : int
    {
        kMomentaryOutputPolarity_negative = 0,
        kMomentaryOutputPolarity_positive = 1
    }

    public enum TMomentaryOutputType : int
    {
        kMomentaryOutputType_useSink = 0,
        kMomentaryOutputType_useDAC = 1
    }

    public enum TNetworkInterfaceType : int
    {
        kNetworkInterfaceType_Eth0 = 0,
        kNetworkInterfaceType_Eth1 = 1,
        kNetworkInterfaceType_WiFi0 = 2
    }

    public enum TPCALCommand : int
    {
        /// <summary>
        /// Value 2 has no member.
        /// </summary>
        kPCALCommand_EnableProductionCalMode = 0,
        kPCALCommand_SetCurrentAndPWM = 1,
        kPCALCommand_ReadOTP = 3,
        kPCALCommand_WriteToOTP = 4,
        kPCALCommand_WriteMTPPage = 5,
        kPCALCommand_ReadMTPPage = 6,
        kPCALCommand_DisableColorTune = 7,
        kPCALCommand_ForceColorTuneState = 8,
        kPCALCommand_ReadColorTuneMeasurement = 9,
        kPCALCommand_ReadXData = 10,
        kPCALCommand_WriteXData = 11,
        kPCALCommand_MoveoOffChannel = 12,
        kPCALCommand_GetOTPWriteStatus = 13,
        kPCALCommand_SignalEthernetAttached = 14,
        kPCALCommand_SignalNoEthernetAttached = 15,
        kPCALCommand_ResetDiagnostics = 16,
        kPCALCommand_PCALStatus = 17
    }

    public enum TPCALStatus : int
    {
        kPCALStatus_None = 0,
        kPCALStatus_Running = 1,
        kPCALStatus_Failure = 2,
        kPCALStatus_Done = 3,
        kPCALStatus_Cooling = 4
    }

    public enum TSatelliteType : int
    {
        kSatelliteType_Unknown = 0,
        kSatelliteType_Mini = 1,
        kSatelliteType_Legacy = 2,
        kSatelliteType_KeypadAC = 3,
        kSatelliteType_KeypadDC = 4,
        kSatelliteType_Cloud = 5
    }

    public enum TSecureFirmwareSignatureType : int
    {
        kSecureFirmwareSignatureType_Unsigned = 0,
        kSecureFirmwareSignatureType_PKCS1_v1_5 = 1,
        kSecureFirmwareSignatureType_Authenticode = 2
    }

    public enum TSetDCOutSenseOpcode : int
    {
        kSetDCOutSenseOpcode_SetThreshold = 0,
        kSetDCOutSenseOpcode_GetThreshold = 1,
        kSetDCOutSenseOpcode_GetOverloadStuff = 2
    }

    public enum TSetupAnalogIOFixtureV2PayloadVersion : int
    {
        kSetupAnalogIOFixtureV2PayloadVersion_0 = 0
    }

    public enum TSetupDMXForLampOpcode : int
    {
        kSetupDMXForLampOpcode_add = 0,
        kSetupDMXForLampOpcode_remove = 1
    }

    public enum TShowFadeTimeCmd : int
    {
        kShowFadeTime_Get = 0,
        kShowFadeTime_Set = 1
    }

    public enum TShowFilterMode : int
    {
        kShowFilterMode_off = 0,
        kShowFilterMode_colorOnly = 1,
        kShowFilterMode_any = 2
    }

    public enum TSigWireSubType : int
    {
        /// <summary>
        /// Starts at 1, so the default value 0 names no subtype.
        /// </summary>
        kSigWireSubType_SigIn = 1,
        kSigWireSubType_SigOut = 2
    }

    public enum TStartupCmd : int
    {
        kStartupCmd_set = 0,
        kStartupCmd_get = 1
    }

    public enum TStartupConfig : int
    {
        kStartupConfig_off = 0,
        kStartupConfig_on = 1,
        kStartupConfig_delayPowerOn = 2
    }

    public enum TStartupState : int
    {
        kStartupState_request = 0
    }

    public enum TTriacPhaseMode : int
    {
        kTriacConfig_phaseModeAutomatic = 0,
        kTraicConfig_phaseModeForward = 1,
        kTriacConfig_phaseModeReverse = 2
    }

    public enum TUpdateLinearsWithStoredImageOpcode : int
    {
        kUpdateLinearsWithStoredImageOpcode_StartUnicastToAllKnown = 0,
        kUpdateLinearsWithStoredImageOpcode_StartBroadcast = 1,
        kUpdateLinearsWithStoredImageOpcode_Stop = 2,
        kUpdateLinearsWithStoredImageOpcode_StartBroadcastAndUnicastToAllKnown = 3,
        kUpdateLinearsWithStoredImageOpcode_StartUnicastToPreviouslySetSubset = 4,
        kUpdateLinearsWithStoredImageOpcode_StartUnicastToAllKnownAndSkipVersionCheck = 5
    }

    public enum TVerifiedInterpanOptions : int
    {
        kVerifiedInterpanOptions_none = 0,
        kVerifiedInterpanOptions_waitForGrouptrackerCommit = 1
    }

    public enum TVerifiedInterpanStatus : int
    {
        kVerifiedInterpanStatus_success = 0,
        kVerifiedInterpanStatus_oneOrMoreQueuesFull = 1
    }

    public enum TWiFiSecurityType : int
    {
        kWiFiSecurityType_Open = 0,
        kWiFiSecurityType_WEP = 1,
        kWiFiSecurityType_WPA = 2,
        kWiFiSecurityType_WPA2 = 3,
        kWiFiSecurityType_WPAEnterprise = 4,
        kWiFiSecurityType_WPA2Enterprise = 5,
        kWiFiSecurityType_NA = 6
    }

    public enum TWiFiWPAEncryptionType : int
    {
        kWiFiWPAEncryptionType_TKIP = 0,
        kWiFiWPAEncryptionType_CCMP = 1,
        kWiFiWPAEncryptionType_NA = 2
    }

    public enum TX2FaceplateButtonConfiguration : int
    {
        kX2FaceplaceButtonConfiguration_unknown = 0,
        kX2FaceplaceButtonConfiguration_01 = 1,
        kX2FaceplaceButtonConfiguration_02 = 2,
        kX2FaceplaceButtonConfiguration_03 = 3,
        kX2FaceplaceButtonConfiguration_04 = 4,
        kX2FaceplaceButtonConfiguration_05 = 5,
        kX2FaceplaceButtonConfiguration_06 = 6,
        kX2FaceplaceButtonConfiguration_07 = 7
    }

    public enum TcpOpcode : int
    {
        /// <summary>
        /// Members are declared out of numeric order. Enum.GetValues returns them sorted by value,
        /// so 58 comes first, not 72.
        /// </summary>
        kTcpOpcode_RemoteUsb = 72,
        kTcpOpcode_Interpan = 58,
        kTcpOpcode_VerifiedInterpan = 59,
        kTcpOpcode_CommitMessage = 60,
        kTcpOpcode_Ketranet = 87,
        kTcpOpcode_Keepalive = 103,
        kTcpOpcode_APIRequest = 104,
        kTcpOpcode_APIResponse = 105,
        kTcpOpcode_MultiRemoteUsb = 106,
        kTcpOpcode_MultiKetranet = 107
    }

    public enum UpgradeTargetFirmwareStatus : int
    {
        /// <summary>
        /// Value 13 has no member, and 15 is declared before 14. Codes 249 to 255 form a separate
        /// block. The largest code is 255, so every code fits in one unsigned byte.
        /// </summary>
        kFirmwarePropagatorStatus_Success = 0,
        kFirmwarePropagatorStatus_AlreadyRunning = 1,
        kFirmwarePropagatorStatus_SavedVersionMismatch = 2,
        kFirmwarePropagatorStatus_NotImplemented = 3,
        kFirmwarePropagatorStatus_InvalidTargetAddress = 4,
        kFirmwarePropagatorStatus_NoResponseReceived = 5,
        kFirmwarePropagatorStatus_FirmwareUpgradeError = 6,
        kFirmwarePropagatorStatus_Cancelled = 7,
        kFirmwarePropagatorStatus_UnknownError = 8,
        kFirmwarePropagatorStatus_BeginFileTransferFailed = 9,
        kFirmwarePropagatorStatus_BeginPageTransferFailed = 10,
        kFirmwarePropagatorStatus_UnexpectedPage = 11,
        kFirmwarePropagatorStatus_NotRxingBlocks = 12,
        kFirmwarePropagatorStatus_UnknownEndPageError = 15,
        kFirmwarePropagatorStatus_EndFileTransferFailed = 14,
        kFirmwarePropagatorStatus_SatelliteCommitFailed = 16,
        kFirmwarePropagatorStatus_NoRespGetVersion = 17,
        kFirmwarePropagatorStatus_VersionCompareFailed = 18,
        kFirmwarePropagatorStatus_StartLinearFOTAFailed = 19,
        kFirmwarePropagatorStatus_PageSkipError = 20,
        kFirmwarePropagatorStatus_CRCMismatch = 21,
        kFirmwarePropagatorStatus_FileNotFound = 22,
        kFirmwarePropagatorStatus_PayloadCorrupted = 23,
        kFirmwarePropagatorStatus_PublishingPropagatorCommitFailed = 249,
        kFirmwarePropagatorStatus_PublishingPropagatorStartFailed = 250,
        kFirmwarePropagatorStatus_EntityNotFound = 251,
        kFirmwarePropagatorStatus_GetFWListFailed = 252,
        kFirmwarePropagatorStatus_JSONDeserializationFail = 253,
        kFirmwarePropagatorStatus_ServableFWAlreadyUpToDate = 254,
        kFirmwarePropagatorStatus_GetFWImgFailed = 255
    }

    public enum VbSetpointTokenStatus : int
    {
        tEmberVbTokenStatus_Success = 0,
        tEmberVbTokenStatus_Fail = 1
    }

    public enum WebSocketObserverV2RegType : int
    {
        /// <summary>
        /// Single-bit registration types that combine with OR. For example, ButtonChange | HubReady
        /// is 0x05.
        /// </summary>
        kWebSocketObserverV2RegType_ButtonChange = 0x01,
        kWebSocketObserverV2RegType_PublishBegin = 0x02,
        kWebSocketObserverV2RegType_HubReady = 0x04,
        kWebSocketObserverV2RegType_GroupStateChanged = 0x08
    }

    public enum WebSocketOpcode : int
    {
        kWebSocketOpcode_RegisterButtonChangeObserver = 1,
        kWebSocketOpcode_RegisterObjectChangeObserver = 2,
        kWebSocketOpcode_ButtonChangeNotification = 3,
        kWebSocketOpcode_ObjectChangeNotification = 4,
        kWebSocketOpcode_RegisterExtendedButtonChangeObserver = 5,
        kWebSocketOpcode_RegisterObserverV2 = 6,
        kWebSocketOpcode_ObserverV2Notification = 7
    }

    public enum ZigbeeAddressType : int
    {
        kZigbeeAddressType_NetworkedShort = 0,
        kZigbeeAddressType_NetworkedLong = 1,
        kZigbeeAddressType_InterpanShort = 2,
        kZigbeeAddressType_InterpanLong = 3,
        kZigbeeAddressType_NetworkedBroadcast = 4,
        kZigbeeAddressType_EncryptedInterpanLong = 5
    }

    public enum ZigbeeRoutingMethod : int
    {
        kZigbeeRoutingMethod_ManyToOne = 0,
        kZigbeeRoutingMethod_Table = 1
    }
    public enum FirmwareHeaderMagicNumber : int
    {
        PrimaryMagic = 0xdeaf,
        SecondaryMagic = 0x4242
    }
    public enum GpioMode : int
    {
        /// <summary>
        /// Starts at 1, so the default value 0 names no mode.
        /// </summary>
        Idle = 0x01,
        Connecting = 0x02,
        Connected = 0x03,
        Disconnecting = 0x04
    }
    public enum I2cStressTestOperation : int
    {
        Operation1 = 0x01,
        Operation2 = 0x02,
        Operation3 = 0x03
    }
    public enum DistributedControllerFault : int
    {
        Mode0 = 0x00,
        Mode1 = 0x01,
        Mode2 = 0x02,
        Mode3 = 0x03,
        Mode4 = 0x04,
        Mode5 = 0x05,
        Mode6 = 0x06
    }
    public enum ColorTuneState : int
    {
        Default = 0x00
    }
    public enum TriacConfigOptions : int
    {
        /// <summary>
        /// Bit0 to Bit6 are single bits. AllChannels sets all 16 low bits, so it includes each of
        /// them. For example, Bit0 | Bit3 is 0x09, and 0x09 &amp; AllChannels is still 0x09.
        /// </summary>
        Bit0 = 0x01,
        Bit1 = 0x02,
        Bit2 = 0x04,
        Bit3 = 0x08,
        Bit4 = 0x10,
        Bit5 = 0x20,
        Bit6 = 0x40,
        AllChannels = 0xffff
    }
    public enum EthernetType : int
    {
        Ack = 0x1235,
        Nak = 0x1234,
        Timeout = 0x1233,
        Extended = 0x88E1,
        Reserved = 0x1236
    }
    public enum SelectButtonMask : int
    {
        /// <summary>
        /// Low covers bits 0 to 15, and Mid and High are bits 16 and 17 above it. For 0x10005, the
        /// value &amp; Low gives 5 and the value &amp; Mid is nonzero.
        /// </summary>
        Low = 0xffff,
        Mid = 0x10000,
        High = 0x20000
    }
    public enum SceneOptions : int
    {
        /// <summary>
        /// Version30 is 0x1e, which is 30 in decimal.
        /// </summary>
        Version1 = 0x01,
        Version30 = 0x0001e
    }
    public enum ReservedContentId : int
    {
        Mask1 = 0xfb00,
        Mask2 = 0xfeff,
        Mask3 = 0xff00,
        Mask4 = 0xffff
    }
    public enum LocalCommandType : int
    {
        Kind5 = 0x00000005,
        Kind6 = 0x00000006
    }
    public enum FadeValueOptions : int
    {
        /// <summary>
        /// Single bits; all four set together give 0x0F.
        /// </summary>
        Flag1 = 0x01,
        Flag2 = 0x02,
        Flag4 = 0x04,
        Flag8 = 0x08
    }
    public enum CutoffAnalogType : int
    {
        Code0 = 0x00000000,
        Code1 = 0x00000001,
        Code2 = 0x00000002,
        Code3 = 0x00000003
    }
    public enum BroadcastAckConfig : int
    {
        /// <summary>
        /// High is 0x3c, which is 60 in decimal.
        /// </summary>
        Low = 0x00000002,
        High = 0x0000003c
    }
    public enum InnerStatus : int
    {
        Default = 0x00000001
    }
    public enum EbiDeviceType : int
    {
        First = 0x00000001,
        Second = 0x00000002,
        Third = 0x00000003
    }
    public enum ResponseOpcodeType : int
    {
        Off = 0x00,
        On = 0x01
    }
    public enum LinearHardwareType : int
    {
        Low = 0x00,
        Medium = 0x01,
        High = 0x02
    }
    public enum FaceplateType : int
    {
        Tier0 = 0x00,
        Tier1 = 0x01,
        Tier2 = 0x02,
        Tier3 = 0x03
    }
    public enum PeripheralBitmask : int
    {
        /// <summary>
        /// Option14 is 0x0E, the bits 0x02, 0x04 and 0x08 together, and none of those bits has its
        /// own member. Every other member is a single bit.
        /// </summary>
        Option1 = 0x01,
        Option14 = 0x0E,
        Option16 = 0x10,
        Option32 = 0x20,
        Option64 = 0x40,
        Option128 = 0x80,
        Option256 = 0x100
    }
    public enum PeripheralOffset : int
    {
        /// <summary>
        /// Offsets jump from 1 to 4, so 2 and 3 have no member.
        /// </summary>
        P0 = 0x00,
        P1 = 0x01,
        P4 = 0x04,
        P5 = 0x05,
        P6 = 0x06,
        P7 = 0x07,
        P8 = 0x08
    }
    public enum Direction : int
    {
        Forward = 0x00,
        Backward = 0x01,
        Both = 0x02
    }
    public enum ProvisioningError : int
    {
        /// <summary>
        /// Single bits. For example, a value of 0x03 holds Code1 and Code2 together.
        /// </summary>
        Code1 = 0x01,
        Code2 = 0x02,
        Code4 = 0x04
    }
    public enum OtpPatchStatus : int
    {
        /// <summary>
        /// Contiguous from 0 through 18 (0x12).
        /// </summary>
        Index0 = 0x00,
        Index1 = 0x01,
        Index2 = 0x02,
        Index3 = 0x03,
        Index4 = 0x04,
        Index5 = 0x05,
        Index6 = 0x06,
        Index7 = 0x07,
        Index8 = 0x08,
        Index9 = 0x09,
        Index10 = 0x0A,
        Index11 = 0x0B,
        Index12 = 0x0C,
        Index13 = 0x0D,
        Index14 = 0x0E,
        Index15 = 0x0F,
        Index16 = 0x10,
        Index17 = 0x11,
        Index18 = 0x12
    }
    public enum OtpPatchSite : int
    {
        /// <summary>
        /// Contiguous from 0 through 7, which fits in three bits.
        /// </summary>
        Slot0 = 0x00,
        Slot1 = 0x01,
        Slot2 = 0x02,
        Slot3 = 0x03,
        Slot4 = 0x04,
        Slot5 = 0x05,
        Slot6 = 0x06,
        Slot7 = 0x07
    }
    public enum GroupMbControlFlag : int
    {
        Default = 0x01
    }
    public enum GroupsPerBlock : int
    {
        Eight = 0x08
    }
    public enum RadioLockCommand : int
    {
        Off = 0x00,
        Auto = 0x01,
        On = 0x02
    }
    public enum VerifiedInterpanOpcode : int
    {
        Disabled = 0x00,
        Enabled = 0x01
    }
}
