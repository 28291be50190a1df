public partial class EnumCodec
{
    /// <summary>
    /// Each member's number is the code itself, so renumbering changes its meaning. A deprecated
    /// stage keeps its number so that later stages do not shift.
    /// </summary>
    public enum CalStage
    {
        kCalStage_Unknown = 0,
        kCalStage_BurnIn_DEPRECATED = 1,
        kCalStage_BurnInFinishedRed = 2,
        kCalStage_BurnInFinishedGreen = 3,
        kCalStage_BurnInFinishedOff = 4,
        kCalStage_K3150Programmed = 5,
        kCalStage_ColdCalibrationComplete = 6,
        kCalStage_HotCalibrationComplete = 7,
        kCalStage_CalibrationComplete = 8,
        kCalStage_CalTableProgrammed = 9,
        kCalStage_BurnInRGB400mA = 10,
        kCalStage_BurnInRGB450mA = 11,
        kCalStage_BurnInRGB500mA = 12,
        kCalStage_BurnInWhite900mA = 13,
        kCalStage_BurnInWhite1A = 14,
        kCalStage_BurnInRGB420mA_A = 15,
        kCalStage_BurnInRGB420mA_B = 16,
        kCalStage_BurnInWhite620mA = 17,
        kCalStage_CalReset = 18,
        kCalStage_DiscoveryMode = 19,
        kCalStage_DiscoveryModeBypassPLL = 20,
        kCalStage_BurnInFinishedBlue = 21,
        kCalStage_HardwareFault = 22,
        kCalStage_ActionReady = 23,
        /// <summary>
        /// Kept at 255, apart from the running sequence 0 to 23, so new stages can follow 23
        /// without reaching it.
        /// </summary>
        kCalStage_Invalid = 255,
    };

    public enum CcOutputNormalState
    {
        kCCOutputNormalState_NormallyOpen = 0,
        kCCOutputNormalState_NormallyClosed = 1,
    };

    /// <summary>
    /// Codes 8 and 9 have no member; numbering resumes at 10.
    /// </summary>
    public enum ContentType
    {
        kContentType_Any = 0,
        kContentType_Show = 1,
        kContentType_DmxShow = 2,
        kContentType_ShowStep = 3,
        kContentType_DmxShowStep = 4,
        kContentType_DtwCurve = 5,
        kContentType_DimCurve = 6,
        kContentType_ControllerShow = 7,
        kContentType_TraceShow = 10,
        kContentType_NoContent = 11,
        kContentType_Groups = 12,
        kContentType_FaceplateCfg = 13,
        kContentType_Trigger = 14,
        kContentType_Logic = 15,
        kContentType_LegacyFixtureInfo = 16,
        kContentType_ExtendedDimCurve = 17,
        kContentType_GroupingTree = 18,
        kContentType_GroupingBv = 19,
        kContentType_FastShow = 20,
    };

    public enum DeviceFamilyType
    {
        kDeviceFamilyType_OblaniaStandAlone = 0,
        kDeviceFamilyType_ResiHwqs = 1,
        kDeviceFamilyType_CommQuantum = 2,
        /// <summary>
        /// Unknown sits at 255, apart from the family codes 0 to 2.
        /// </summary>
        kDeviceFamilyType_Unknown = 255,
    };

    public enum DeviceType
    {
        kDeviceType_Bulb = 0,
        kDeviceType_Linear = 1,
        kDeviceType_USBStick = 2,
        kDeviceType_Keypad = 3,
        kDeviceType_Satellite = 4,
        kDeviceType_N4 = 5,
        kDeviceType_DistributedController = 6,
        kDeviceType_Repeater = 7,
        kDeviceType_ModularBulb = 8,
        /// <summary>
        /// Unknown sits at 255, apart from the device codes 0 to 8.
        /// </summary>
        kDeviceType_Unknown = 255,
    };

    public enum DiagnosticTestName
    {
        /// <summary>
        /// From 2 on, each test is followed by its second step at the next number; for example, LQI
        /// is 4 and LQIStep2 is 5.
        /// </summary>
        kDiagnosticTestName_neighborTableUtilization = 0,
        kDiagnosticTestName_numberOfHopsFromSource = 1,
        kDiagnosticTestName_NHopTest = 2,
        kDiagnosticTestName_NHopTestStep2 = 3,
        kDiagnosticTestName_LQI = 4,
        kDiagnosticTestName_LQIStep2 = 5,
        kDiagnosticTestName_RSSI = 6,
        kDiagnosticTestName_RSSIStep2 = 7,
        kDiagnosticTestName_TwoHopStatsTest = 8,
        kDiagnosticTestName_TwoHopStatsTestStep2 = 9,
    };

    public enum DmxBitSize
    {
        kDMX_8bit = 0,
        kDMX_16bit = 1,
    };

    public enum DmxFixtureType
    {
        kDMX_rgb = 0,
        kDMX_rgbi = 1,
        kDMX_rgbw = 2,
        kDMX_rgbwi = 3,
        kDMX_cctDuvI = 4,
        kDMX_I = 5,
        kDMX_cct = 6,
        /// <summary>
        /// Evaluates to 7: 6 (binary 110) OR 5 (binary 101) gives 111. This is one code in the
        /// sequence, not a combination of options, so changing kDMX_cct or kDMX_I moves it and can
        /// make it collide with another member.
        /// </summary>
        kDMX_cctI = kDMX_cct | kDMX_I,
        kDMX_scaledI = 8,
        kDMX_masterI = 9,
        kDMX_Relay = 10,
        kDMX_rgba = 11,
        kDMX_rgbai = 12,
        kDMX_XYIVibrancy = 13,
        kDMX_cctDuvIVibrancy = 14,
        /// <summary>
        /// Evaluates to 15 (13 + 2), which keeps 13 through 19 contiguous. Moving kDMX_XYIVibrancy
        /// moves this member as well.
        /// </summary>
        kDMX_cctIVibrancy = kDMX_XYIVibrancy + 2,
        kDMX_cctVibrancy = 16,
        /// <summary>
        /// Evaluates to 17 (13 + 4), between kDMX_cctVibrancy at 16 and kDMX_vibrancy at 18.
        /// </summary>
        kDMX_IVibrancy = kDMX_XYIVibrancy + 4,
        kDMX_vibrancy = 18,
        kDMX_power = 19,
    };

    /// <summary>
    /// Each option is a distinct power of two, so options combine with |. For example, kDMX_hasFade
    /// | kDMX_applyPower is 17. Without a Flags attribute, ToString on such a combination prints
    /// the number "17" rather than the member names.
    /// </summary>
    public enum DmxOptions
    {
        kDMX_none = 0,
        kDMX_hasFade = 1,
        kDMX_setMasterBrightness = 2,
        kDMX_alwaysApply = 4,
        kDMX_sourceAlwaysApply = 8,
        kDMX_applyPower = 16,
    };

    /// <summary>
    /// No member is 0, so an unset field of this type holds a value outside the listed states.
    /// </summary>
    public enum EEmergencyState
    {
        kEmergencyState_cfg = 1,
        kEmergencyState_active = 2,
    };

    /// <summary>
    /// Each option is a distinct power of two and combines with |. No member is 0, so
    /// default(EFaderCommandOptions) holds a value that no member names.
    /// </summary>
    public enum EFaderCommandOptions
    {
        kFaderCmdOption_absolute = 1,
        kFaderCmdOption_additive = 2,
        kFaderCmdOption_start = 4,
        kFaderCmdOption_stop = 8,
        kFaderCmdOption_lowerToOff = 16,
        kFaderCmdOption_doNotRaiseFromOff = 32,
        kFaderCmdOption_noBacktracking = 64,
    };

    /// <summary>
    /// Each option is a distinct power of two and combines with |. No member is 0.
    /// </summary>
    public enum EOptionSelect
    {
        kOptionSelect_useContentMbValue = 1,
        kOptionSelect_ignoreMb = 2,
        kOptionSelect_useFade = 4,
    };

    /// <summary>
    /// Each option is a distinct power of two and combines with |. No member is 0.
    /// </summary>
    public enum EPublishCmdOptions
    {
        kPublishCmd_ResponseExpected = 1,
        kPublishCmd_MultipleResponsesExpected = 2,
        kPublishCmd_SuppressResponse = 4,
        kPublishCmd_SaveResponse = 8,
    };

    public enum ERamAction
    {
        kRam_Read = 1,
        kRam_Write = 2,
    };

    public enum EShowAction
    {
        kShowAction_set = 0,
        kShowAction_append = 1,
    };

    public enum ETelnetLampStatus
    {
        kTelnetLampStatus_Off = 0,
        kTelnetLampStatus_On = 1,
        kTelnetLampStatus_Unknown = 2,
    };

    public enum EmitterState
    {
        kApplyToValidEmitterState = 1,
        kApplyToInvalidEmitterState = 2,
        /// <summary>
        /// Both bits set: 1 | 2 = 3.
        /// </summary>
        kApplyToAll = kApplyToValidEmitterState | kApplyToInvalidEmitterState,
    };

    /// <summary>
    /// No member is 0, so default(FadeType) is not kFadeType_Linear.
    /// </summary>
    public enum FadeType
    {
        kFadeType_Linear = 1,
    };

    public enum GetXMLSubtreeFromConfigurationResponseStatus
    {
        kGetXMLSubtreeFromConfigurationResponse_OK = 0,
        kGetXMLSubtreeFromConfigurationResponse_TotalLengthTooBig = 1,
        kGetXMLSubtreeFromConfigurationResponse_ParentNodeDoesNotExist = 2,
        kGetXMLSubtreeFromConfigurationResponse_XMLParseError = 3,
    };

    public enum HardwareType
    {
        kHardwareType_ZigBee = 1,
        kHardwareType_Satellite = 3,
        kHardwareType_Linear = 4,
        kHardwareType_K3150 = 5,
        kHardwareType_StoreOnTargetController = 6,
        kHardwareType_PublishingPropagatorData = 7,
        kHardwareType_SatelliteSecureImage = 8,
        kHardwareType_AuxBoard = 9,
        /// <summary>
        /// Unknown is 10, directly after the last kind, so the next free code is 11. Code 2 has no
        /// member.
        /// </summary>
        kHardwareType_Unknown = 10,
    };

    /// <summary>
    /// Code 12 has no member.
    /// </summary>
    public enum InterfaceType
    {
        kInterfaceType_ZigBee = 0,
        kInterfaceType_Wifi = 1,
        kInterfaceType_Eth = 2,
        kInterfaceType_Timer = 3,
        kInterfaceType_Gphy = 4,
        kInterfaceType_DALI_In = 5,
        kInterfaceType_DALI_Out = 6,
        kInterfaceType_DMX = 7,
        kInterfaceType_DMXInput = 8,
        kInterfaceType_AnalogInput = 9,
        kInterfaceType_Triac = 10,
        kInterfaceType_Button = 11,
        kInterfaceType_Memory = 13,
        kInterfaceType_Clk = 14,
        kInterfaceType_Usb = 15,
        kInterfaceType_SPI = 16,
        kInterfaceType_SAT = 17,
        kInterfaceType_Keypad = 18,
        kInterfaceType_ContactClosure = 19,
        kInterfaceType_AnalogOutput = 20,
        kInterfaceType_GphyRepeater = 21,
        kInterfaceType_SAT_TxnManager = 22,
        kInterfaceType_GroupUnicast = 23,
        kInterfaceType_ShowPlayer = 24,
        kInterfaceType_None = 25,
        kInterfaceType_Interpan = 26,
        kInterfaceType_ButtonGroup = 27,
        kInterfaceType_Cloud = 28,
        kInterfaceType_Belridor = 29,
        kInterfaceType_Telnet = 30,
        kInterfaceType_ADR = 31,
        kInterfaceType_LampGroup = 32,
        kInterfaceType_PublishingPropagator = 33,
        kInterfaceType_InterpanStatus = 34,
        kInterfaceType_ZigBeeUnicast = 35,
        kInterfaceType_ZigBeeBroadcast = 36,
    };

    public enum K3150HardwareVersion
    {
        kK3150_HW_PAR25 = 0,
        kK3150_HW_PAR30 = 1,
    };

    public enum KNodetestMode
    {
        kNodetestMode_Tx = 0,
        kNodetestMode_Rx = 1,
        kNodetestMode_Stream = 2,
    };

    public enum OblaniaPeripheralState
    {
        kPeripheralState_Unknown = 0,
        kPeripheralState_USB = 1,
        kPeripheralState_I2CDebug = 2,
        kPeripheralState_I2CApplication = 3,
        kPeripheralState_SPI = 4,
        kPeripheralState_kNodetest = 5,
        kPeripheralState_kNodetest_Start = 6,
        kPeripheralState_TriacDimmer = 7,
        kPeripheralState_Analog = 8,
        kPeripheralState_SPINoCTS = 9,
        kPeripheralState_DistributedController = 10,
        kPeripheralState_Invalid = 255,
    };

    /// <summary>
    /// 0 is the only success code. Code 14 has no member.
    /// </summary>
    public enum OblaniaStatusCode
    {
        kStatus_Success = 0,
        kStatus_NodeAlreadyProvisioned = 1,
        kStatus_NoResponseReceived = 2,
        kStatus_ProvisioningDongleNotJoined = 3,
        kStatus_ProvisioningTimeoutError = 4,
        kStatus_ProvisioningDevicesFailedToJoin = 5,
        kStatus_NetworkingStackStatusLocked = 6,
        kStatus_InvalidHardwareType = 7,
        kStatus_InvalidAddressType = 8,
        kStatus_SerialMessageSendFail = 9,
        kStatus_ZigbeeMessageSendFail = 10,
        kStatus_InvalidNetwork = 11,
        kStatus_NoStatusSet = 12,
        kStatus_Error = 13,
        kStatus_InsufficientMemory = 15,
        kStatus_InvalidHash = 16,
        kStatus_VersionCheckFailed = 17,
        kStatus_FirmwarePropagatorError = 18,
        kStatus_PublishingPropagatorError = 19,
        kStatus_MessageNotSentNoDestination = 20,
        kStatus_ProvisioningFileUploadFailed = 21,
        kStatus_TargetDoesNotExist = 22,
        kStatus_ConnectionNotAvailable = 23,
        kStatus_FileSaveFailed = 24,
        kStatus_SPIMessageSendFail = 25,
        kStatus_WaitForMessageCompleteCancelled = 26,
        kStatus_SuppressedResponseRetrievalTimeout = 27,
        kStatus_PeerPANsFull = 28,
        kStatus_InvalidCommand = 29,
        kStatus_InvalidLength = 30,
        kStatus_PublishInProgress = 31,
        kStatus_DeviceNotInitialized = 32,
        kStatus_InvalidKimg = 33,
        kStatus_linkStatusTimeout = 34,
        kStatus_RadioLocked = 35,
        kStatus_RadioNotLocked = 36,
        kStatus_oblaniaTransactionInvalidPointer = 37,
        kStatus_oblaniaTransactionQueueIsFull = 38,
    };

    public enum OblaniaStatusPayloadType
    {
        oblaniaStatusPayloadType_upgradeTargetFirmwareStatus = 0,
        oblaniaStatusPayloadType_none = 1,
    };

    public enum LampStateType
    {
        kLampStateType_VLS = 1,
        kLampStateType_CCT = 2,
    };

    public enum LinkOpcode
    {
        kLinkOpcode_SendPacket = 0,
        kLinkOpcode_PacketReceived = 1,
        kLinkOpcode_PacketStatus = 2,
    };

    public enum LoggingAddressSetStatus
    {
        tEmberLoggingAddressSet_Success = 0,
        tEmberLoggingAddressSet_Fail = 1,
    };

    public enum MessageType
    {
        kMessageType_Unicast = 0,
        kMessageType_Groupcast = 1,
        kMessageType_Broadcast = 2,
        kMessageType_Setup = 3,
        kMessageType_Local = 4,
        kMessageType_NoDestination = 5,
    };
}
