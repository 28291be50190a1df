public partial class EnumCodec
{
    /// <summary>
    /// Every kFaceplateCfg member is a single bit, from 1 up to 32768, so options combine with
    /// bitwise OR into one 16-bit set, for example allowPowerDown | allowLock = 2 | 4 = 6. The enum
    /// has no Flags attribute, so ToString of a combined value such as 6 prints the number, not
    /// names.
    /// </summary>
    public enum TFaceplateOptions
    {
        kFaceplateCfg_useTriggerBrightness = 1, kFaceplateCfg_allowPowerDown = 2, kFaceplateCfg_allowLock = 4, kFaceplateCfg_allPower = 8, 
        kFaceplateCfg_useGlobalMaster = 16, kFaceplateCfg_globalSlider = 32, kFaceplateCfg_haveDoubleTap = 64, kFaceplateCfg_havePressAndHold = 128, 
        kFaceplateCfg_dimOnTrigger = 256, kFaceplateCfg_cascaded = 512, kFaceplateCfg_disableFader = 1024, kFaceplateCfg_onToLocal = 2048,
        // 008's KeypadLogicBuilder (an Ember keypad's faceplate): the lock button may lock, the
        // faceplate starts in programming mode, a power action is added to its buttons, and the
        // location's firmware needs the update.
        kFaceplateCfg_canLock = 4096, kFaceplateCfg_programmingMode = 8192, kFaceplateCfg_addPower = 16384, kFaceplateCfg_updateRequired = 32768,
        // 004's FaceplateInfoHandler: options one to six, in bit order (its file-name layout, FaceplateV1Chunk,
        // carries the first four as the bytes useTriggerBrightness to allPower).
        FACEPLATE_OPTION_NONE = 0, FACEPLATE_OPTION_MESH = kFaceplateCfg_useTriggerBrightness,
        /// <summary>
        /// Each FACEPLATE_OPTION name shares its value with a kFaceplateCfg member. Where two names
        /// share a value, Enum.ToString returns one of them and which one is not defined, so code
        /// should compare values rather than names.
        /// </summary>
        FACEPLATE_OPTION_BRIDGE = kFaceplateCfg_allowPowerDown, FACEPLATE_OPTION_IR = kFaceplateCfg_allowLock,
        FACEPLATE_OPTION_DATA = kFaceplateCfg_allPower, FACEPLATE_OPTION_OVERRIDE_KEY = kFaceplateCfg_useGlobalMaster,
        FACEPLATE_OPTION_OVERRIDE_IP = kFaceplateCfg_globalSlider
    }

    /// <summary>
    /// Value 2 has no member, so a 2 cast to this type is kept, but Enum.IsDefined reports false
    /// for it; NoStatus is the zero default.
    /// </summary>
    public enum TFaceplateStatus
    {
        tFaceplate_NoStatus = 0, tFaceplate_Error = 1, tFaceplate_NotValid = 3, tFaceplate_Success = 4
    }

    /// <summary>
    /// Header kinds run 0 to 9 with 3 unnamed. The aliases below repeat values, so a switch cannot
    /// give two aliases of one value their own case labels, because the compiler rejects them as
    /// duplicates; WRITE and FACEPLATE_STORAGE_FILE_NAME, for example, are both 2.
    /// </summary>
    public enum TFaceplateStorageHeaderChunk
    {
        kFaceplateStorageHeader_schema = 0, kFaceplateStorageHeader_endOfFile = 1, kFaceplateStorageHeader_faceplate_ver1 = 2, kFaceplateStorageHeader_button_ver1 = 4, 
        kFaceplateStorageHeader_factory = 5, kFaceplateStorageHeader_button = 6, kFaceplateStorageHeader_faceplate = 7, kFaceplateStorageHeader_x2Factory = 8, 
        kFaceplateStorageHeader_x2FactoryButtonNames = 9,
        // Aliases of members above: an X2 keypad's factory settings (model, colour, buttons), which
        // 008's NetworkProvisioner reads.
        Factory = kFaceplateStorageHeader_x2Factory,
        // 007's lighting screen: an X2 faceplate's factory settings and its button names.
        CHUNKID_X2INIT = kFaceplateStorageHeader_x2Factory,
        CHUNKID_STRLST = kFaceplateStorageHeader_x2FactoryButtonNames,
        // 008's NetworkProvisioner: an X2 keypad's button names.
        ButtonNames = kFaceplateStorageHeader_x2FactoryButtonNames,
        // 004's faceplate handlers: the header kinds whose chunks they read (ButtonV1Chunk, ButtonChunk,
        // FaceplateV1Chunk, FaceplateChunk, by their layouts).
        ButtonColorChunk = kFaceplateStorageHeader_button_ver1,
        BriefButtonConfigChunk = kFaceplateStorageHeader_button,
        /// <summary>
        /// GLOBAL_LATCHING and ButtonColorChunk are both 4, and MOMENTARY_COMBINATION and
        /// BriefButtonConfigChunk are both 6, so a received 4 or 6 matches both names of its pair.
        /// </summary>
        FACEPLATE_STORAGE_HEADER_GLOBAL_LATCHING = kFaceplateStorageHeader_button_ver1,
        FACEPLATE_STORAGE_HEADER_MOMENTARY_COMBINATION = kFaceplateStorageHeader_button,
        FACEPLATE_STORAGE_FILE_NAME = kFaceplateStorageHeader_faceplate_ver1,
        FACEPLATE_STORAGE_MQTT_TOPIC = kFaceplateStorageHeader_faceplate,
        // 004's TFaceplateStorageHeaderResponseHandler: a written faceplate (version 1 chunk), a read one.
        WRITE = kFaceplateStorageHeader_faceplate_ver1,
        READ = kFaceplateStorageHeader_faceplate
    }

    /// <summary>
    /// Zero means in test mode, so a field of this type that is never assigned reads as inTestMode,
    /// not notInTestMode.
    /// </summary>
    public enum TFactoryTestModeStatus
    {
        kFactoryTestModeStatus_inTestMode = 0, kFactoryTestModeStatus_notInTestMode = 1
    }

    /// <summary>
    /// Members run 0 to 15 without gaps, so a raw value has a name exactly when it lies in that
    /// range.
    /// </summary>
    public enum TFadeValueType
    {
        kFadeValueType_masterI = 0, kFadeValueType_i = 1, kFadeValueType_power = 2, kFadeValueType_r = 3, 
        kFadeValueType_g = 4, kFadeValueType_b = 5, kFadeValueType_w = 6, kFadeValueType_a = 7, kFadeValueType_cct = 8, 
        kFadeValueType_duv = 9, kFadeValueType_fade = 10, kFadeValueType_x = 11, kFadeValueType_y = 12, kFadeValueType_v = 13, 
        kFadeValueType_lumen = 14, kFadeValueType_rel = 15
    }

    public enum TGangedPortPolarity
    {
        kGangedPortPolarity_belowValue = 0, kGangedPortPolarity_aboveValue = 1
    }

    /// <summary>
    /// Opcodes run 0 to 26 without gaps and then resume at 32 through 46; 27 to 31 have no member,
    /// so casting one of them yields an unnamed opcode.
    /// </summary>
    public enum TGenericDiagnosticOpcode
    {
        kGenericDiagnosticOpcode_LsnsDetectData = 0, kGenericDiagnosticOpcode_FaultMonitorData = 1, kGenericDiagnosticOpcode_ReadOrWriteEEPROM = 2, kGenericDiagnosticOpcode_SetTargetIpAddress = 3, 
        kGenericDiagnosticOpcode_GetStackUsage = 4, kGenericDiagnosticOpcode_RenewIpAddress = 5, kGenericDiagnosticOpcode_GetTaskInfo = 6, kGenericDiagnosticOpcode_SaveObjectDatabase = 7, 
        kGenericDiagnosticOpcode_ResetObjectDatabase = 8, kGenericDiagnosticOpcode_StoreSSLKeys = 9, kGenericDiagnosticOpcode_EnableFTPServer = 10, kGenericDiagnosticOpcode_FWUpdateReboot = 11, 
        kGenericDiagnosticOpcode_GetRebootCount = 12, kGenericDiagnosticOpcode_GetLastRebootReason = 13, kGenericDiagnosticOpcode_GetNumReceivedInterpanMessages = 14, kGenericDiagnosticOpcode_GetNumSentInterpanMessages = 15, 
        kGenericDiagnosticOpcode_GetNumRxInterpanConnections = 16, kGenericDiagnosticOpcode_GetNumTxInterpanConnections = 17, kGenericDiagnosticOpcode_GetMemHighwater = 18, kGenericDiagnosticOpcode_GetExceptionAddress = 19, 
        kGenericDiagnosticOpcode_GetExceptionTaskId = 20, kGenericDiagnosticOpcode_I2cDiagnostics = 21, kGenericDiagnosticOpcode_EnableCloudEventLogging = 22, kGenericDiagnosticOpcode_EnableFastShowPlayer = 23, 
        kGenericDiagnosticOpcode_GetNetworkLinkStatus = 24, kGenericDiagnosticOpcode_GetNetworkIpAddress = 25, kGenericDiagnosticOpcode_RadioControlCommand = 26, kGenericDiagnosticOpcode_I2cStressTest = 32, 
        kGenericDiagnosticOpcode_PrimaryDiagnostics = 33, kGenericDiagnosticOpcode_BurnInDiagnostics = 34, kGenericDiagnosticOpcode_GetRebootHistory = 35, kGenericDiagnosticOpcode_ConfigureGpio = 36, 
        kGenericDiagnosticOpcode_GpioAction = 37, kGenericDiagnosticOpcode_TestBattery = 38, kGenericDiagnosticOpcode_EnableInsecureHTTPServer = 39, kGenericDiagnosticOpcode_PerformOTPBist = 40, 
        kGenericDiagnosticOpcode_EnableHubAuthentication = 41, kGenericDiagnosticOpcode_GetHwVer = 42, kGenericDiagnosticOpcode_GetDnsAddresses = 43, kGenericDiagnosticOpcode_EBIType = 44, 
        kGenericDiagnosticOpcode_DimPacketInjection = 45, kGenericDiagnosticOpcode_ProxyServer = 46,
    }

    /// <summary>
    /// Each state is a single bit, so several can be held at once, for example nmkReceived |
    /// joinedGreenphyNetwork = 1 | 2 = 3; zero has no member.
    /// </summary>
    public enum TGreenphyNetworkState
    {
        kGreenphyNetworkState_nmkReceived = 1, kGreenphyNetworkState_joinedGreenphyNetwork = 2, kGreenphyNetworkState_receivedGreenphyReturnPath = 4, kGreenphyNetworkState_duplicatePositionError = 8, 
    }

    /// <summary>
    /// From 0 to 7, each setter sits on an even value and its getter on the next odd one
    /// (setDACOffset 0, getDACOffset 1). The five settings at 8 to 12 have their queries at 13 to
    /// 17 in the same order, so each query is its setting plus 5, for example enableSink 11 and
    /// isSinkEnabled 16. The relay and token pairs return to even and odd at 18 to 22.
    /// </summary>
    public enum THalAnalogCommand
    {
        kHalAnalogCommand_setDACOffset = 0, kHalAnalogCommand_getDACOffset = 1, kHalAnalogCommand_setDACGain = 2, kHalAnalogCommand_getDACGain = 3, 
        kHalAnalogCommand_setADCOffset = 4, kHalAnalogCommand_getADCOffset = 5, kHalAnalogCommand_setADCGain = 6, kHalAnalogCommand_getADCGain = 7, 
        kHalAnalogCommand_enablePower = 8, kHalAnalogCommand_enableCurrentSource = 9, kHalAnalogCommand_setCurrentSourceRange = 10, kHalAnalogCommand_enableSink = 11, 
        kHalAnalogCommand_setRegulator = 12, kHalAnalogCommand_isPowerEnabled = 13, kHalAnalogCommand_isCurrentSourceEnabled = 14, kHalAnalogCommand_getCurrentSourceRange = 15, 
        kHalAnalogCommand_isSinkEnabled = 16, kHalAnalogCommand_getRegulator = 17, kHalAnalogCommand_setRelay = 18, kHalAnalogCommand_getRelay = 19, kHalAnalogCommand_getMAC = 20, kHalAnalogCommand_setPCALPassToken = 21, kHalAnalogCommand_getPCALPassToken = 22,
    }

    /// <summary>
    /// Numbering starts at 1, so the zero default of a field of this type matches no member.
    /// </summary>
    public enum TI2CDeviceType
    {
        kSecondary = 1, kPrimary = 2, kEEPROM = 3
    }

    /// <summary>
    /// The only member is 0, so an unassigned value of this type already equals kCommitToFlash.
    /// </summary>
    public enum TI2cEELogAction
    {
        kCommitToFlash = 0
    }

    public enum TI2cEETokenIds
    {
        kAllTokens = 0, kBurnInSeconds = 1, kBurnInFails = 2, kBurnInVfStatus = 3, 
        kBurnInSuccessStatus = 4,
    }

    /// <summary>
    /// Statuses run 0 to 8 without gaps, and notSet, zero, is what an unassigned field holds.
    /// </summary>
    public enum TK3150FWStatus
    {
        kK3150FWStatus_notSet = 0, kK3150FWStatus_unpatched46 = 1, kK3150FWStatus_unpatched47 = 2, kK3150FWStatus_patched46 = 3, 
        kK3150FWStatus_patched47 = 4, kK3150FWStatus_unknown = 5, kK3150FWStatus_inProgress = 6, kK3150FWStatus_bootloaderOnly = 7, 
        kK3150FWStatus_okay = 8
    }

    /// <summary>
    /// Value 1 has no member, so button types are 0 and 2 to 5. None is another name for 0, so a
    /// scene button and the None fallback compare equal and cannot be told apart by value.
    /// </summary>
    public enum TKeypadButtonType
    {
        kKeypadButtonType_scene = 0, kKeypadButtonType_intensity = 2, kKeypadButtonType_step = 3, kKeypadButtonType_power = 4, 
        kKeypadButtonType_lock = 5,
        // 004's faceplate handlers' fallback for another chunk (StorageHeaderHandler's is 0).
        None = kKeypadButtonType_scene
    }

    /// <summary>
    /// Value 10 has no member, between setTriggerPage 9 and selectButton 11.
    /// eConfigurationButtonPress is 3, so it equals buttonPushed in any comparison or switch.
    /// </summary>
    public enum TKeypadCommand
    {
        kKeypadCommand_gotoDisconnectedState = 0, kKeypadCommand_identify = 1, kKeypadCommand_unidentify = 2, kKeypadCommand_buttonPushed = 3, 
        kKeypadCommand_touchTimeout = 4, kKeypadCommand_proximitySensorDetected = 5, kKeypadCommand_faceplateConnected = 6, kKeypadCommand_lock = 7, 
        kKeypadCommand_unlock = 8, kKeypadCommand_setTriggerPage = 9, kKeypadCommand_selectButton = 11, kKeypadCommand_buttonReleased = 12, 
        kKeypadCommand_multiPush = 13, kKeypadCommand_multiRelease = 14, kKeypadCommand_doubleTap = 15, kKeypadCommand_singleTap = 16,
        // 008's AnalogCommandBuilder: an analog input pressing a linked keypad's button.
        eConfigurationButtonPress = kKeypadCommand_buttonPushed
    }

    public enum TKimgFirmwareImageFormat
    {
        kKimgFirmwareImageFormat_EncryptedEBL = 0, kKimgFirmwareImageFormat_UncompressedIARSimFile = 1, kKimgFirmwareImageFormat_CompressedIARSimFile = 2
    }

    public enum TLEDString
    {
        kLEDString_Red = 0, kLEDString_Green = 1, kLEDString_Blue = 2, kLEDString_White = 3
    }

    public enum TLegacyFixtureType
    {
        kLegacyType_DMX = 0, kLegacyType_Analog = 1
    }

    /// <summary>
    /// The eight actions run 1 to 8 and zero has no member. MQTT_STATE 9 and Report 10 add new
    /// values above saveAll, while the other names below reuse 1, 3, 6, 7 and 8;
    /// ClearAllLogicActions and DeleteAllLogicGroups are therefore the same action.
    /// </summary>
    public enum TLogicAction
    {
        kLogicAction_removeAll = 1, kLogicAction_removeAddr = 2, kLogicAction_normal = 3, kLogicAction_add = 4, 
        kLogicAction_rem = 5, kLogicAction_removeAllForLogical = 6, kLogicAction_save = 7, kLogicAction_saveAll = 8,
        // 008's KeypadLogicBuilder: all of a keypad's logic cleared, a button's logic replaced by the
        // entries given, and the keypad's logic saved for it to take up.
        ClearAllLogicActions = kLogicAction_removeAll,
        ClearLogicByActionProfile = kLogicAction_removeAllForLogical,
        ParseListFromLogicFile = kLogicAction_save,
        // Aliases of members above in the device facade (DeviceController, ControllerSession).
        DeleteAllLogicGroups = kLogicAction_removeAll,
        // A keypad's state reported to the cloud's message broker (008's SatelliteCloudPublisher).
        MQTT_STATE = 9,
        // 008's SatelliteCloudPublisher on a hub: a button's own logic (the entries given), that button's logic
        // saved and the hub's whole logic saved; and a keypad's lamp dimming time reported (no member of that
        // meaning above).
        SET_USER = kLogicAction_normal,
        /// <summary>
        /// SET_ACTIVE, ParseListFromLogicFile and kLogicAction_save are all 7, and SET_SAVE equals
        /// kLogicAction_saveAll at 8, so a receiver sees only the number and cannot tell which name
        /// the sender used.
        /// </summary>
        SET_ACTIVE = kLogicAction_save,
        SET_SAVE = kLogicAction_saveAll,
        Report = 10
    }

    public enum TLogicType
    {
        kLogicType_sync = 1, kLogicType_excl = 2
    }

    public enum TMemoryPartionType
    {
        kPartion_Code = 0, kPartion_Content = 1, kPartion_CalTable = 2, kPartion_GroupStorage = 3
    }

    public enum TMomentaryOutputPolarity
    {
        kMomentaryOutputPolarity_negative = 0, kMomentaryOutputPolarity_positive = 1
    }

    public enum TMomentaryOutputType
    {
        kMomentaryOutputType_useSink = 0, kMomentaryOutputType_useDAC = 1
    }

    /// <summary>
    /// Eth0, Default and Ethernet all hold 0, so ToString on 0 may print any of the three names;
    /// WiFi0 is 2.
    /// </summary>
    public enum TNetworkInterfaceType
    {
        kNetworkInterfaceType_Eth0 = 0, kNetworkInterfaceType_Eth1 = 1, kNetworkInterfaceType_WiFi0 = 2,
        // The hub's first interface, as the hub registry (008's CloudHub) reads it.
        Default = kNetworkInterfaceType_Eth0,
        // The hub's Ethernet interface (its static or DHCP addressing), as 008's SatelliteCloudPublisher sets it.
        Ethernet = kNetworkInterfaceType_Eth0
    }

    /// <summary>
    /// Value 2 has no member, between SetCurrentAndPWM 1 and ReadOTP 3; the rest run without gaps
    /// up to PCALStatus 17.
    /// </summary>
    public enum TPCALCommand
    {
        kPCALCommand_EnableProductionCalMode = 0, kPCALCommand_SetCurrentAndPWM = 1, kPCALCommand_ReadOTP = 3, kPCALCommand_WriteToOTP = 4, 
        kPCALCommand_WriteMTPPage = 5, kPCALCommand_ReadMTPPage = 6, kPCALCommand_DisableColorTune = 7, kPCALCommand_ForceColorTuneState = 8, 
        kPCALCommand_ReadColorTuneMeasurement = 9, kPCALCommand_ReadXData = 10, kPCALCommand_WriteXData = 11, kPCALCommand_MoveoOffChannel = 12, 
        kPCALCommand_GetOTPWriteStatus = 13, kPCALCommand_SignalEthernetAttached = 14, kPCALCommand_SignalNoEthernetAttached = 15, kPCALCommand_ResetDiagnostics = 16, 
        kPCALCommand_PCALStatus = 17
    }

    public enum TPCALStatus
    {
        kPCALStatus_None = 0, kPCALStatus_Running = 1, kPCALStatus_Failure = 2, kPCALStatus_Done = 3, 
        kPCALStatus_Cooling = 4
    }

    public enum TSatelliteType
    {
        kSatelliteType_Unknown = 0, kSatelliteType_Mini = 1, kSatelliteType_Legacy = 2, kSatelliteType_KeypadAC = 3, 
        kSatelliteType_KeypadDC = 4, kSatelliteType_Cloud = 5
    }

    /// <summary>
    /// Unsigned is zero, so a field of this type that is never set reports no signature.
    /// </summary>
    public enum TSecureFirmwareSignatureType
    {
        kSecureFirmwareSignatureType_Unsigned = 0, kSecureFirmwareSignatureType_PKCS1_v1_5 = 1, kSecureFirmwareSignatureType_Authenticode = 2
    }

    public enum TSetDCOutSenseOpcode
    {
        kSetDCOutSenseOpcode_SetThreshold = 0, kSetDCOutSenseOpcode_GetThreshold = 1, kSetDCOutSenseOpcode_GetOverloadStuff = 2
    }

    public enum TSetupAnalogIOFixtureV2PayloadVersion
    {
        kSetupAnalogIOFixtureV2PayloadVersion_0 = 0
    }

    /// <summary>
    /// OP_SETUP_DMX_FOR_FIXTURE is 0, the same as add, so it is the add opcode under another name;
    /// remove is 1.
    /// </summary>
    public enum TSetupDMXForLampOpcode
    {
        kSetupDMXForLampOpcode_add = 0, kSetupDMXForLampOpcode_remove = 1,
        // 008's DmxFixtureMapper: a fixture's setup (its DMX slots' places in the packets).
        OP_SETUP_DMX_FOR_FIXTURE = kSetupDMXForLampOpcode_add
    }

    /// <summary>
    /// Here Get is 0 and Set is 1, the reverse of TStartupCmd below, where set is 0 and get is 1,
    /// so casting a value from one command type to the other swaps its meaning.
    /// </summary>
    public enum TShowFadeTimeCmd
    {
        kShowFadeTime_Get = 0, kShowFadeTime_Set = 1
    }

    public enum TShowFilterMode
    {
        /// <summary>
        /// Off, Legacy and Standard reuse 0, 1 and 2, so each alias compares equal to the member it
        /// repeats.
        /// </summary>
        kShowFilterMode_off = 0, kShowFilterMode_colorOnly = 1, kShowFilterMode_any = 2,
        // Aliases of members above.
        Off = kShowFilterMode_off,
        // 008's TimeTriggerCommandBuilder: a classic-compatibility location's filter (colour only) and
        // any other's (any content).
        Legacy = kShowFilterMode_colorOnly,
        Standard = kShowFilterMode_any
    }

    public enum TSigWireSubType
    {
        kSigWireSubType_SigIn = 1, kSigWireSubType_SigOut = 2
    }

    public enum TStartupCmd
    {
        kStartupCmd_set = 0, kStartupCmd_get = 1
    }

    public enum TStartupConfig
    {
        /// <summary>
        /// Off is zero, so an unassigned startup configuration reads as off; delayPowerOn is 2.
        /// </summary>
        kStartupConfig_off = 0, kStartupConfig_on = 1, kStartupConfig_delayPowerOn = 2
    }

    public enum TStartupState
    {
        kStartupState_request = 0
    }

    public enum TTriacPhaseMode
    {
        kTriacConfig_phaseModeAutomatic = 0, kTraicConfig_phaseModeForward = 1, kTriacConfig_phaseModeReverse = 2
    }

    public enum TUpdateLinearsWithStoredImageOpcode
    {
        /// <summary>
        /// Opcodes run 0 to 5 without gaps, with Stop, 2, placed among the start opcodes rather
        /// than after them.
        /// </summary>
        kUpdateLinearsWithStoredImageOpcode_StartUnicastToAllKnown = 0, kUpdateLinearsWithStoredImageOpcode_StartBroadcast = 1, kUpdateLinearsWithStoredImageOpcode_Stop = 2, kUpdateLinearsWithStoredImageOpcode_StartBroadcastAndUnicastToAllKnown = 3, 
        kUpdateLinearsWithStoredImageOpcode_StartUnicastToPreviouslySetSubset = 4, kUpdateLinearsWithStoredImageOpcode_StartUnicastToAllKnownAndSkipVersionCheck = 5,
    }

    public enum TVerifiedInterpanOptions
    {
        kVerifiedInterpanOptions_none = 0, kVerifiedInterpanOptions_waitForGrouptrackerCommit = 1
    }

    public enum TVerifiedInterpanStatus
    {
        kVerifiedInterpanStatus_success = 0, kVerifiedInterpanStatus_oneOrMoreQueuesFull = 1
    }

    public enum TWiFiSecurityType
    {
        kWiFiSecurityType_Open = 0, kWiFiSecurityType_WEP = 1, kWiFiSecurityType_WPA = 2, kWiFiSecurityType_WPA2 = 3, 
        kWiFiSecurityType_WPAEnterprise = 4, kWiFiSecurityType_WPA2Enterprise = 5, kWiFiSecurityType_NA = 6
    }

    /// <summary>
    /// TKIP is zero, so an unassigned encryption type reads as TKIP rather than NA, which is 2.
    /// </summary>
    public enum TWiFiWPAEncryptionType
    {
        kWiFiWPAEncryptionType_TKIP = 0, kWiFiWPAEncryptionType_CCMP = 1, kWiFiWPAEncryptionType_NA = 2
    }

    public enum TX2FaceplateButtonConfiguration
    {
        /// <summary>
        /// Configurations 1 to 7 each have a member and unknown is zero, so any value above 7 is
        /// unnamed.
        /// </summary>
        kX2FaceplaceButtonConfiguration_unknown = 0, kX2FaceplaceButtonConfiguration_01 = 1, kX2FaceplaceButtonConfiguration_02 = 2, kX2FaceplaceButtonConfiguration_03 = 3, 
        kX2FaceplaceButtonConfiguration_04 = 4, kX2FaceplaceButtonConfiguration_05 = 5, kX2FaceplaceButtonConfiguration_06 = 6, kX2FaceplaceButtonConfiguration_07 = 7
    }

    /// <summary>
    /// Opcodes are declared out of numeric order: RemoteUsb is 72 but comes first, while Interpan
    /// through CommitMessage are 58 to 60. Enum.GetValues returns members sorted by value, so it
    /// lists Interpan first and MultiKetranet, 107, last.
    /// </summary>
    public enum TcpOpcode
    {
        kTcpOpcode_RemoteUsb = 72, kTcpOpcode_Interpan = 58, kTcpOpcode_VerifiedInterpan = 59, kTcpOpcode_CommitMessage = 60, 
        kTcpOpcode_Ketranet = 87, kTcpOpcode_Keepalive = 103, kTcpOpcode_APIRequest = 104, kTcpOpcode_APIResponse = 105, 
        kTcpOpcode_MultiRemoteUsb = 106, kTcpOpcode_MultiKetranet = 107,
        // Aliases of members above.
        Ketranet = kTcpOpcode_Ketranet
    }

    /// <summary>
    /// Codes 0 to 23 have members except 13, then 249 to 255 form a second group at the top of the
    /// byte range, and 24 to 248 are unnamed. UnknownEndPageError, 15, is declared before
    /// EndFileTransferFailed, 14; success is another name for 0.
    /// </summary>
    public enum UpgradeTargetFirmwareStatus
    {
        kFirmwarePropagatorStatus_Success = 0, kFirmwarePropagatorStatus_AlreadyRunning = 1, kFirmwarePropagatorStatus_SavedVersionMismatch = 2, kFirmwarePropagatorStatus_NotImplemented = 3, 
        kFirmwarePropagatorStatus_InvalidTargetAddress = 4, kFirmwarePropagatorStatus_NoResponseReceived = 5, kFirmwarePropagatorStatus_FirmwareUpgradeError = 6, kFirmwarePropagatorStatus_Cancelled = 7, 
        kFirmwarePropagatorStatus_UnknownError = 8, kFirmwarePropagatorStatus_BeginFileTransferFailed = 9, kFirmwarePropagatorStatus_BeginPageTransferFailed = 10, kFirmwarePropagatorStatus_UnexpectedPage = 11, 
        kFirmwarePropagatorStatus_NotRxingBlocks = 12, kFirmwarePropagatorStatus_UnknownEndPageError = 15, kFirmwarePropagatorStatus_EndFileTransferFailed = 14, kFirmwarePropagatorStatus_SatelliteCommitFailed = 16, 
        kFirmwarePropagatorStatus_NoRespGetVersion = 17, kFirmwarePropagatorStatus_VersionCompareFailed = 18, kFirmwarePropagatorStatus_StartLinearFOTAFailed = 19, kFirmwarePropagatorStatus_PageSkipError = 20, 
        kFirmwarePropagatorStatus_CRCMismatch = 21, kFirmwarePropagatorStatus_FileNotFound = 22, kFirmwarePropagatorStatus_PayloadCorrupted = 23, kFirmwarePropagatorStatus_PublishingPropagatorCommitFailed = 249, 
        kFirmwarePropagatorStatus_PublishingPropagatorStartFailed = 250, kFirmwarePropagatorStatus_EntityNotFound = 251, kFirmwarePropagatorStatus_GetFWListFailed = 252, kFirmwarePropagatorStatus_JSONDeserializationFail = 253, 
        kFirmwarePropagatorStatus_ServableFWAlreadyUpToDate = 254, kFirmwarePropagatorStatus_GetFWImgFailed = 255,
        // Aliases of members above.
        success = kFirmwarePropagatorStatus_Success
    }

    public enum VbSetpointTokenStatus
    {
        tEmberVbTokenStatus_Success = 0, tEmberVbTokenStatus_Fail = 1
    }

    public enum WebSocketObserverV2RegType
    {
        /// <summary>
        /// Each registration type is one bit, so several can be requested together, for example
        /// ButtonChange | HubReady = 1 | 4 = 5.
        /// </summary>
        kWebSocketObserverV2RegType_ButtonChange = 1, kWebSocketObserverV2RegType_PublishBegin = 2, kWebSocketObserverV2RegType_HubReady = 4, kWebSocketObserverV2RegType_GroupStateChanged = 8
    }

    public enum WebSocketOpcode
    {
        /// <summary>
        /// Opcodes run 1 to 7 and zero has no member; RegisterObserverV2 is 6 and
        /// ObserverV2Notification is 7.
        /// </summary>
        kWebSocketOpcode_RegisterButtonChangeObserver = 1, kWebSocketOpcode_RegisterObjectChangeObserver = 2, kWebSocketOpcode_ButtonChangeNotification = 3, kWebSocketOpcode_ObjectChangeNotification = 4, 
        kWebSocketOpcode_RegisterExtendedButtonChangeObserver = 5, kWebSocketOpcode_RegisterObserverV2 = 6, kWebSocketOpcode_ObserverV2Notification = 7
    }

    public enum ZigbeeAddressType
    {
        /// <summary>
        /// Address types run 0 to 5; InterPanInitiatorOrUnknownEntry is 3, the same as
        /// InterpanLong, so the two compare equal.
        /// </summary>
        kZigbeeAddressType_NetworkedShort = 0, kZigbeeAddressType_NetworkedLong = 1, kZigbeeAddressType_InterpanShort = 2, kZigbeeAddressType_InterpanLong = 3, 
        kZigbeeAddressType_NetworkedBroadcast = 4, kZigbeeAddressType_EncryptedInterpanLong = 5,
        // Aliases of members above in the device facade (DeviceController, ControllerSession).
        InterPanInitiatorOrUnknownEntry = kZigbeeAddressType_InterpanLong
    }

    public enum ZigbeeRoutingMethod
    {
        kZigbeeRoutingMethod_ManyToOne = 0, kZigbeeRoutingMethod_Table = 1
    }

    public enum MarkerValue
    {
        /// <summary>
        /// Both markers fit in 16 bits, so either can be held in two bytes.
        /// </summary>
        PrimaryMarker = 0xDEAF, SecondaryMarker = 0x4242
    }

    public enum FlagKind
    {
        /// <summary>
        /// Values rise by one from 1 to 4 and are not separate bits, so FlagThree, 3, equals
        /// FlagOne | FlagTwo, and a bitwise test for FlagOne also matches FlagThree.
        /// </summary>
        FlagOne = 0x01, FlagTwo = 0x02, FlagThree = 0x03, FlagFour = 0x04
    }

    public enum RequestKind
    {
        RequestFirst = 0x01, RequestSecond = 0x02, RequestThird = 0x03
    }

    public enum ZoneLevel
    {
        ZoneOff = 0x00, ZoneLow = 0x01, ZoneMid = 0x02, ZoneHigh = 0x03, 
        ZoneFull = 0x04, ZoneBoost = 0x05, ZoneLocked = 0x06
    }

    public enum SettingDefault
    {
        Default = 0x00
    }

    public enum FeatureMask
    {
        /// <summary>
        /// Features 1 to 64 are single bits 0x1 to 0x40, so all seven ORed give 0x7F, 127.
        /// AllFeatures, 0xFFFF, sets sixteen bits, so it also covers bits 0x80 to 0x8000, which no
        /// named feature uses.
        /// </summary>
        Feature1 = 0x1, Feature2 = 0x2, Feature4 = 0x4, Feature8 = 0x8, 
        Feature16 = 0x10, Feature32 = 0x20, Feature64 = 0x40, AllFeatures = 0xFFFF
    }

    public enum DeviceCode
    {
        /// <summary>
        /// Codes are declared out of order: CodeC 0x1233, CodeB 0x1234, CodeA 0x1235 and CodeE
        /// 0x1236 are four consecutive values, and CodeD, 0x88E1, stands apart.
        /// </summary>
        CodeA = 0x1235, CodeB = 0x1234, CodeC = 0x1233, CodeD = 0x88E1, 
        CodeE = 0x1236, 
    }

    public enum BoundValue
    {
        /// <summary>
        /// LowerBound, 0xFFFF, is 65535, the largest 16-bit unsigned value; ExtendedBound is one
        /// more, 65536, and UpperBound is twice that, 131072. Only LowerBound keeps its value when
        /// cast to ushort; the other two both become 0.
        /// </summary>
        LowerBound = 0xFFFF, ExtendedBound = 0x10000, UpperBound = 0x20000
    }

    public enum RangeKind
    {
        /// <summary>
        /// Extended is 0x1E, 30, and Primary is 1; no value between them is named.
        /// </summary>
        Primary = 0x01, Extended = 0x1E
    }

    public enum AddressRange
    {
        /// <summary>
        /// HighRangeStart is one past LowRangeEnd, so the two ranges together cover 0xFB00 to
        /// 0xFFFF without a gap. Counting both ends, the low range holds 1024 values and the high
        /// range 256.
        /// </summary>
        LowRangeStart = 0xFB00, LowRangeEnd = 0xFEFF, HighRangeStart = 0xFF00, HighRangeEnd = 0xFFFF
    }

    public enum CounterKind
    {
        FirstCounter = 5, SecondCounter = 6
    }

    public enum SensorMask
    {
        /// <summary>
        /// Each sensor is one bit, so all four together give 0x0F, 15.
        /// </summary>
        SensorA = 0x01, SensorB = 0x02, SensorC = 0x04, SensorD = 0x08
    }

    public enum ChannelIndex
    {
        Channel0 = 0x00, Channel1 = 0x01, Channel2 = 0x02, Channel3 = 0x03
    }

    /// <summary>
    /// MaximumPacket is 0x3C, 60, the same number as ProtocolLimits2.MaxPayloadLength;
    /// MinimumPacket is 2.
    /// </summary>
    public enum PacketSize
    {
        MinimumPacket = 0x02, MaximumPacket = 0x3C
    }

    public enum SingleOption
    {
        OnlyOption = 0x01
    }

    public enum Stage
    {
        StageOne = 0x01, StageTwo = 0x02, StageThree = 0x03
    }

    public enum SwitchState
    {
        Off = 0x00, On = 0x01
    }

    public enum LevelKind
    {
        Low = 0x00, Medium = 0x01, High = 0x02
    }

    public enum Phase
    {
        PhaseZero = 0x00, PhaseOne = 0x01, PhaseTwo = 0x02, PhaseThree = 0x03
    }

    public enum OptionFlag
    {
        /// <summary>
        /// OptionB, 0x0E, sets three bits at once, 2, 4 and 8, while each other option is a single
        /// bit from 0x01 up to 0x100. No two values overlap, so all seven ORed give 0x1FF, 511,
        /// without one hiding another.
        /// </summary>
        OptionA = 0x01, OptionB = 0x0E, OptionC = 0x10, OptionD = 0x20, 
        OptionE = 0x40, OptionF = 0x80, OptionG = 0x100,
    }

    public enum ReportKind
    {
        /// <summary>
        /// Values 2 and 3 have no member: ReportFirst is 1, then ReportSecond jumps to 4 and the
        /// rest run up to ReportSixth at 8.
        /// </summary>
        ReportNone = 0x00, ReportFirst = 0x01, ReportSecond = 0x04, ReportThird = 0x05, 
        ReportFourth = 0x06, ReportFifth = 0x07, ReportSixth = 0x08
    }

    public enum TierLevel
    {
        LevelZero = 0x00, LevelOne = 0x01, LevelTwo = 0x02
    }

    public enum ResultFlag
    {
        /// <summary>
        /// Each result is one bit, so the three together give at most 7.
        /// </summary>
        ResultFirst = 0x01, ResultSecond = 0x02, ResultThird = 0x04
    }

    public enum SlotIndex
    {
        /// <summary>
        /// Slots run 0 to 0x12, 18, which makes nineteen of them, while BankIndex below has eight,
        /// 0 to 7.
        /// </summary>
        Slot0 = 0x00, Slot1 = 0x01, Slot2 = 0x02, Slot3 = 0x03, 
        Slot4 = 0x04, Slot5 = 0x05, Slot6 = 0x06, Slot7 = 0x07, 
        Slot8 = 0x08, Slot9 = 0x09, Slot10 = 0x0A, Slot11 = 0x0B, 
        Slot12 = 0x0C, Slot13 = 0x0D, Slot14 = 0x0E, Slot15 = 0x0F, 
        Slot16 = 0x10, Slot17 = 0x11, Slot18 = 0x12
    }

    public enum BankIndex
    {
        Bank0 = 0x00, Bank1 = 0x01, Bank2 = 0x02, Bank3 = 0x03, 
        Bank4 = 0x04, Bank5 = 0x05, Bank6 = 0x06, Bank7 = 0x07
    }

    /// <summary>
    /// The one member is 1, so zero, the default, is not a named state.
    /// </summary>
    public enum ActiveState
    {
        Active = 0x01
    }

    public enum OverrideFlag
    {
        Override = 0x08
    }

    public enum MatchLevel
    {
        MatchNone = 0x00, MatchPartial = 0x01, MatchFull = 0x02
    }

    public enum AckState
    {
        AckNone = 0x00, AckYes = 0x01
    }

}
