public partial class EnumCodec
{
    /// <summary>
    /// Each member's number identifies a message type exchanged between tools, controllers and
    /// devices, so a value cannot be changed or reused unless both sides change with it.
    /// Declaration order carries no meaning: members are neither sorted nor contiguous, and hex and
    /// decimal literals are mixed, so check the numeric value rather than the neighbouring line
    /// before picking a new code. The compiler accepts two members with the same value without
    /// warning, and ToString on such a value may return either name. The underlying type is int,
    /// and codes above 255 do not fit in a single byte. Casting a received number that no member
    /// carries to OpcodeType does not throw. Enum.IsDefined tells whether the number is known, and
    /// ToString of an unknown value yields the bare number.
    /// </summary>
    public enum OpcodeType
    {
        /// <summary>
        /// GetVersion has value 0, which is also default(OpcodeType). A field or array element of
        /// this type that was never assigned reads as GetVersion, not as "no opcode".
        /// </summary>
        kOpcodeType_GetVersion = 0x0000,
        kOpcodeType_ControlSetLampState = 0x0003,
        /// <summary>
        /// 0x07 is the same value as 0x0007; the number of digits in a hex literal has no effect.
        /// </summary>
        kOpcodeType_ControlSetPowerSavingLumens = 0x07,
        kOpcodeType_ControlSetConstantLumens = 0x08,
        kOpcodeType_ShowStore = 0x0009,
        kOpcodeType_ShowPlay = 0x0A,
        kOpcodeType_ShowStop = 0x0B,
        kOpcodeType_ShowPause = 0x0C,
        kOpcodeType_ShowMasterIntensity = 0x0D,
        kOpcodeType_RGB_8bit = 0x000E,
        kOpcodeType_RGB_16bit = 0x000F,
        kOpcodeType_RGBW_8bit = 0x0010,
        kOpcodeType_RGBW_16bit = 0x0011,
        kOpcodeType_RGBI_8bit = 0x0012,
        kOpcodeType_RGBI_16bit = 0x0013,
        kOpcodeType_CCT_Duv_8bit = 0x0014,
        kOpcodeType_CCT_Duv_16bit = 0x0015,
        kOpcodeType_ZERO_10V_RGB = 0x0016,
        kOpcodeType_ZERO_10V_RGBI = 0x0017,
        kOpcodeType_ZERO_10V_RGBW = 0x0018,
        kOpcodeType_ZERO_10V_CCT = 0x0019,
        kOpcodeType_LampEmulation_Tungsten = 0x001A,
        kOpcodeType_LampEmulation_Halogen = 0x001B,
        kOpcodeType_LampEmulation_Fluorescent = 0x001C,
        kOpcodeType_LampEmulation_HID = 0x001D,
        kOpcodeType_LampEmulation_CMH = 0x001E,
        kOpcodeType_CCT_2700K = 0x001F,
        kOpcodeType_CCT_3000K = 0x0020,
        kOpcodeType_CCT_3500K = 0x0021,
        kOpcodeType_CCT_4000K = 0x0022, // 34
        kOpcodeType_CCT_5000K = 0x0023,
        kOpcodeType_CCT_6500K = 0x0024, // 36
        kOpcodeType_ColorPoint_CCT = 0x0025,
        kOpcodeType_ColorPoint_RGB = 0x0026,
        kOpcodeType_ColorPoint_RGBW = 0x0027,
        kOpcodeType_ColorPoint_HSV = 0x0028,
        kOpcodeType_FleshTone = 0x0029,
        kOpcodeType_TimeUpdate = 0x002A,
        kOpcodeType_TimeUpdateList = 0x002B,
        kOpcodeType_TimeUpdateDone = 0x002C,
        kOpcodeType_DALI_DIM_8_MODE = 0x002D, // 45
        kOpcodeType_Z_10V_XY_COORDINATE_16BIT = 0x002E, // 46
        kOpcodeType_AddToGroup = 0x002F,
        kOpcodeType_RemoveFromGroup = 0x0030,
        kOpcodeType_ResetGroups = 0x0031,
        /// <summary>
        /// QueryGroups and its response (0x34, 0x35) are declared before ProductionCal (0x32,
        /// 0x33), so values do not increase down the list here.
        /// </summary>
        kOpcodeType_QueryGroups = 0x0034,
        kOpcodeType_QueryGroupsResponse = 0x0035,
        kOpcodeType_ProductionCal = 0x0032,
        kOpcodeType_ProductionCalResponse = 0x0033,
        kOpcodeType_GetRadioHardwareType = 0x0036,
        kOpcodeType_GetRadioHardwareTypeResponse = 0x0037,
        kOpcodeType_FadeLampState = 0x0038,
        kOpcodeType_TimeSetTimeAndLocation = 0x0040,
        kOpcodeType_TimeSetDST = 0x0041,
        /// <summary>
        /// 84 is 0x54, so numerically this member belongs between ResetDeviceState (0x53) and
        /// EventRuleSaveToXML (85, 0x55), not between the 0x41 and 0x42 members it is declared
        /// beside.
        /// </summary>
        kOpcodeType_TimeDisableDST = 84,
        kOpcodeType_EventRuleCreate = 0x0042,
        kOpcodeType_EventRuleErase = 0x0043,
        kOpcodeType_EventRuleEraseAll = 0x0044,
        kOpcodeType_BlackoutRuleCreate = 0x0045,
        kOpcodeType_BlackoutRuleErase = 0x0046,
        kOpcodeType_BlackoutRuleEraseAll = 0x0047,
        /// <summary>
        /// 85 is 0x55, directly after TimeDisableDST (84).
        /// </summary>
        kOpcodeType_EventRuleSaveToXML = 85,
        kOpcodeType_EventRuleQuery = 0x0048,
        kOpcodeType_EventRuleQueryResponse = 0x0049,
        kOpcodeType_BlackoutRuleQuery = 0x004A,
        kOpcodeType_BlackoutRuleQueryResponse = 0x004B,
        kOpcodeType_EventSchedulingSetDebugMode = 0x004C,
        kOpcodeType_EventSchedulingDebugFireNextEvent = 0x004D,
        kOpcodeType_EventSchedulingDebugFireNextEventResponse = 0x004E,
        kOpcodeType_TimeGetCurrentTime = 0x004F,
        kOpcodeType_TimeGetCurrentTimeResponse = 0x0050,
        kOpcodeType_TimeGetNextAlarm = 0x0051,
        kOpcodeType_TimeGetNextAlarmResponse = 0x0052,
        kOpcodeType_ResetDeviceState = 0x0053,
        /// <summary>
        /// In hex these four are 0x5A (90), 0x5C (92), 0x5B (91) and 0x58 (88). The trigger query
        /// and its response are not adjacent, because FireTimeTrigger takes the value between them.
        /// </summary>
        kOpcodeType_QueryMostRecentlyFiredTimeTrigger = 90,
        kOpcodeType_QueryMostRecentlyFiredTimeTriggerResponse = 92,
        kOpcodeType_FireTimeTrigger = 91,
        kOpcodeType_GenericTriggerResponse = 88,
        kOpcodeType_GetRadioMAC = 0x0056, // 86
        kOpcodeType_GetRadioMACResponse = 0x0057, // 87
        kOpcodeType_VisualDiagnosticQuery = 0x00F0,
        kOpcodeType_VisualDiagnosticQueryResponse = 0x00F1,
        kOpcodeType_HardwareDiagnosticQuery = 0x00F2,
        kOpcodeType_HardwareDiagnosticQueryResponse = 0x00F3,
        /// <summary>
        /// The DEPRECATED members still hold their codes. If one were removed, casts of that number
        /// would still succeed, but the value would print as a bare number, and a new member could
        /// take the number without any error.
        /// </summary>
        kOpcodeType_SetSplineDimToWarm_DEPRECATED = 0x00F4,
        kOpcodeType_SetSplineDimCurve_DEPRECATED = 0x00F5,
        kOpcodeType_UseCurrentSettingsAsDefaults_DEPRECATED = 0x00F6,
        kOpcodeType_GetDefaultSettings = 0x00F7,
        kOpcodeType_DefaultDimToWarm_DEPRECATED = 0x00F8,
        kOpcodeType_DefaultDim_DEPRECATED = 0x00F9,
        kOpcodeType_SetDefaultSettings = 0x00FA,
        kOpcodeType_GetDefaultSettingsResponse = 0x00FB,
        kOpcodeType_DefaultSettingsPublishFinished = 0x00FC, // 252
        kOpcodeType_UseCurrentSettingsAsFactoryDefaults_DEPRECATED = 0x00FD,
        kOpcodeType_SetFactoryDefaultSettings = 0x00FE,
        kOpcodeType_GetFactoryDefaultSettings = 0x00FF,
        /// <summary>
        /// 0x0126 (294) fills the slot between RemoveLogicalsFromGroup (0x0125) and
        /// RemoveAllLogicalsFromGroup (0x0127) further down, not the 0x00Fx range around it.
        /// </summary>
        kOpcodeType_GetFactoryDefaultSettingsResponse = 0x0126,
        kOpcodeType_GphyForwardMME = 0x0100,
        kOpcodeType_OTPRead = 0x0101,
        kOpcodeType_OTPReadResponse = 0x0102,
        kOpcodeType_OTPWrite = 0x0103,
        kOpcodeType_OTPWriteResponse = 0x0104,
        kOpcodeType_MTPRead = 0x0105,
        kOpcodeType_MTPReadResponse = 0x0106,
        kOpcodeType_MTPWrite = 0x0107,
        kOpcodeType_MTPWriteResponse = 0x0108,
        kOpcodeType_DebugXDataWrite = 0x0109,
        kOpcodeType_DebugXDataRead = 0x010A,
        kOpcodeType_DebugXDataReadResponse = 0x010B,
        kOpcodeType_StopUC = 0x010C,
        kOpcodeType_StartUC = 0x010D,
        kOpcodeType_DebugXDataWriteResponse = 0x010E,
        kOpcodeType_ReadLogFile = 0x010F,
        kOpcodeType_ReadLogFileResponse = 0x0110,
        kOpcodeType_ResetLogFile = 0x0111,
        kOpcodeType_DisableLogging = 0x0112,
        kOpcodeType_EnableLogging = 0x0113,
        kOpcodeType_DebugIDataWrite = 0x0114,
        kOpcodeType_DebugIDataRead = 0x0115,
        kOpcodeType_DebugIDataReadResponse = 0x0116,
        kOpcodeType_DebugIDataWriteResponse = 0x0117,
        kOpcodeType_LoopBack = 0x0118,
        kOpcodeType_StoreTrigger = 0x0119,
        kOpcodeType_EraseTriggers = 0x011A,
        kOpcodeType_EraseAllTriggers = 0x011B,
        kOpcodeType_StoreZBMACs = 0x011C,
        kOpcodeType_EraseAllZBMACs = 0x011D,
        kOpcodeType_EraseZBMACs = 0x011E,
        kOpcodeType_XDataRead = 0x011F,
        kOpcodeType_XDataReadResponse = 0x0120,
        kOpcodeType_XDataWrite = 0x0121,
        kOpcodeType_AddLocalAddressesToGroup = 0x0122,
        kOpcodeType_AddLogicalsToGroup = 0x0123,
        kOpcodeType_RemoveLocalAddressesFromGroup = 0x0124,
        kOpcodeType_RemoveLogicalsFromGroup = 0x0125,
        kOpcodeType_RemoveAllLogicalsFromGroup = 0x0127,
        kOpcodeType_SetupDMXFixture = 0x0128,
        kOpcodeType_RemoveDMXFixture = 0x0129,
        kOpcodeType_RemoveAllDMXFixtures = 0x012A,
        kOpcodeType_DMXPacket = 0x012B,
        kOpcodeType_ResetAllGroupCommissioningData = 0x012C,
        kOpcodeType_RemoveAllLocalAddressesFromGroup = 0x012D,
        kOpcodeType_RGBWI_8bit = 0x012E,
        kOpcodeType_RGBWI_16bit = 0x012F,
        /// <summary>
        /// This response pairs with GetVersion (0x0000) at the top, not with a neighbouring
        /// request.
        /// </summary>
        kOpcodeType_GetVersionResponse = 0x0130,
        kOpcodeType_I_8bit = 0x0131,
        kOpcodeType_I_16bit = 0x0132,
        kOpcodeType_CCT_8bit = 0x0133,
        kOpcodeType_CCT_16bit = 0x0134,
        kOpcodeType_CCT_I_8bit = 0x0135,
        kOpcodeType_CCT_I_16bit = 0x0136,
        kOpcodeType_KeypadCommand = 0x0137,
        kOpcodeType_GetTrigger = 0x0138,
        kOpcodeType_GetTriggerResponse = 0x0139,
        kOpcodeType_GetLogicalsFromGroup = 0x013A,
        kOpcodeType_GetLogicalsFromGroupResponse = 0x013B,
        kOpcodeType_GetDMXFixtures = 0x013C,
        kOpcodeType_GetDMXFixturesResponse = 0x013D,
        kOpcodeType_GetZBMACs = 0x013E,
        kOpcodeType_GetZBMACsResponse = 0x013F,
        kOpcodeType_GetConfigFileHash = 0x0146,
        kOpcodeType_GetConfigFileHashResponse = 0x0147,
        kOpcodeType_EnableColortuneCycle_Evens = 0x0148,
        kOpcodeType_EnableColortuneCycle_Odds = 0x0149,
        kOpcodeType_GetLocalAddressesFromGroup = 0x014A,
        kOpcodeType_GetLocalAddressesFromGroupResponse = 0x014B,
        kOpcodeType_SetupAnalogIOPorts = 0x014C,
        kOpcodeType_RemoveAnalogIOFixture = 0x014D,
        kOpcodeType_SetupAnalogIOFixture = 0x014E,
        kOpcodeType_AnalogIOPacket = 0x014F,
        kOpcodeType_SetupIntesityScale = 0x0150,
        kOpcodeType_ExecuteScaledIntensity = 0x0151,
        /// <summary>
        /// 338 to 343 are 0x152 to 0x157, continuing the hex run that ends at 0x151 above.
        /// </summary>
        kOpcodeType_GetLogicalAddress = 338,
        kOpcodeType_GetLogicalAddressResponse = 339,
        kOpcodeType_ControlSetMasterBrightness = 340,
        kOpcodeType_KeypadSetMasterGroup = 341,
        kOpcodeType_SetFaceplateConfig = 342,
        kOpcodeType_SetButtonConfig = 343,
        kOpcodeType_QueryAnalogIOConfiguration = 0x0158,
        kOpcodeType_QueryAnalogIOConfigurationResponse = 0x0159,
        kOpcodeType_AnalogIOTestPacket = 0x015A,
        kOpcodeType_AnalogIOQueryOutput = 0x015B,
        kOpcodeType_AnalogIOQueryOutputResponse = 0x015C,
        kOpcodeType_QueryKeypadButtonState = 0x015d,
        kOpcodeType_QueryKeypadButtonStateResponse = 0x015e,
        kOpcodeType_SetFaceplateConfigResponse = 0x015f,
        kOpcodeType_SetButtonConfigResponse = 0x0160,
        kOpcodeType_VisualDiagnosticRamQuery = 0x0161,
        kOpcodeType_VisualDiagnosticRamQueryResponse = 0x0162,
        kOpcodeType_TouchBoardDiagnosticQuery = 0x0163,
        kOpcodeType_TouchBoardDiagnosticQueryResponse = 0x0164,
        kOpcodeType_OblaniaStatusResponse = 0x0165,
        kOpcodeType_SetFaceplateFactorySettings = 0x0166,
        kOpcodeType_SetFaceplateFactorySettingsResponse = 0x0167,
        kOpcodeType_GetFaceplateFactorySettings = 0x0168,
        kOpcodeType_GetFaceplateFactorySettingsResponse = 0x0169,
        kOpcodeType_NewContent = 0x016A,
        kOpcodeType_StoreContentLegacy = 0x016B,
        kOpcodeType_PlayContent = 0x016C,
        kOpcodeType_RemoveContent = 0x016E,

        kOpcodeType_VerifyContent = 0x016F,
        kOpcodeType_QueryContent = 0x0170,
        kOpcodeType_QueryContentResponse = 0x0171,
        kOpcodeType_RemoveAllContent = 0x0172,
        kOpcodeType_AddLocalAddressesToGroupNoSendToRadio = 0x0173,
        /// <summary>
        /// 372 is 0x174, 374 is 0x176, 377 is 0x179 and 378 is 0x17A, so these fall between 0x0173
        /// above and 0x017b below.
        /// </summary>
        kOpcodeType_SaveCfgFile = 372,
        kOpcodeType_PublishFixtures = 374,
        kOpcodeType_AddToGroupMulti = 377,
        kOpcodeType_RemoveFromGroupMulti = 378,
        kOpcodeType_GetContentSummary = 0x017b,
        kOpcodeType_GetContentSummaryResponse = 0x017c,
        kOpcodeType_StoreDestinationAddress = 0x0187,
        kOpcodeType_QueryDestinationAddress = 0x0188,
        kOpcodeType_QueryDestinationAddressResponse = 0x0189,
        kOpcodeType_DiagnosticReadNeighborTableEntry = 0x0190,
        kOpcodeType_DiagnosticReadNeighborTableEntryResponse = 0x0191,
        kOpcodeType_DiagnosticReadRouteTableEntry = 0x0192,
        kOpcodeType_DiagnosticReadRouteTableEntryResponse = 0x0193,
        kOpcodeType_DiagnosticReadSourceRouteTableEntry = 0x0194,
        kOpcodeType_DiagnosticReadSourceRouteTableEntryResponse = 0x0195,
        kOpcodeType_DiagnosticRunTest = 0x0196,
        kOpcodeType_ResetAnalogPorts = 0x0198,
        kOpcodeType_GetFaceplateConfig = 0x0199,
        kOpcodeType_GetButtonConfig = 0x019A,
        kOpcodeType_GetFaceplateConfigResponse = 0x019B,
        kOpcodeType_GetButtonConfigResponse = 0x019C,
        /// <summary>
        /// 413 and 414 are 0x19D and 0x19E.
        /// </summary>
        kOpcodeType_GetLegacyFixture = 413,
        kOpcodeType_GetLegacyFixtureResponse = 414,
        kOpcodeType_GetLinearUpdateStatus = 0x01A0,
        kOpcodeType_GetLinearUpdateStatusResponse = 0x01A1,
        kOpcodeType_AddLinearToUpdateList = 0x01A2,
        kOpcodeType_ClearLinearUpdateList = 0x01A3,
        kOpcodeType_DiagnosticReadAddressTableEntry = 0x01A6,
        kOpcodeType_DiagnosticReadAddressTableEntryResponse = 0x01A7,
        kOpcodeType_DMXTestPacket = 0x01A8,
        kOpcodeType_StoreAnalogCutoff = 0x01A9,
        kOpcodeType_GetAnalogCutoffInfo = 0x01AA,
        kOpcodeType_GetAnalogCutoffInfoResponse = 0x01AB,
        kOpcodeType_StoreAnalogPortFadeSettings = 0x01AC,
        kOpcodeType_GetAnalogPortFadeSettings = 0x01AD,
        kOpcodeType_GetAnalogPortFadeSettingsResponse = 0x01AE,
        kOpcodeType_ControlSetAllLampState = 0x01AF,
        kOpcodeType_ControlRebootDevice = 0x01B0,
        kOpcodeType_EnableOrDisableMasterBrightness = 0x01B1,
        kOpcodeType_StoreDmxAddress = 0x01B2,
        kOpcodeType_RemoveDmxAddress = 0x01B3,
        kOpcodeType_RemoveAllDmxAddress = 0x01B4,
        kOpcodeType_QueryDmxAddress = 0x01B5,
        kOpcodeType_QueryDmxAddressResponse = 0x01B6,
        kOpcodeType_SetDMXType = 0x01B7,
        kOpcodeType_GetDMXType = 0x01B8,
        kOpcodeType_GetDMXTypeResponse = 0x01B9,
        kOpcodeType_RepeatGreenphyBroadcasts = 0x01BA,
        kOpcodeType_SetGreenphyReturnPath = 0x01BB,
        kOpcodeType_WriteDebugRegister = 0x01BC,
        kOpcodeType_ReadDebugRegister = 0x01BD,
        kOpcodeType_ReadDebugRegisterResponse = 0x01BE,
        kOpcodeType_SetActiveTimeTriggerGroups = 0x01BF,
        kOpcodeType_SetStartupTimeTriggerGroups = 0x01C0,
        kOpcodeType_RunLinearDiscovery = 0x01C1,
        kOpcodeType_QueryActiveTimeTriggerGroups = 0x01C4,
        kOpcodeType_QueryActiveTimeTriggerGroupsResponse = 0x01C5,
        kOpcodeType_QueryDMXOutputBuffer = 0x01C6,
        kOpcodeType_QueryDMXOutputBufferResponse = 0x01C7,
        kOpcodeType_ForceAnalogPortConfiguration = 0x01C8,
        kOpcodeType_GetAnalogPortConfigurations = 0x01C9,
        kOpcodeType_GetAnalogPortConfigurationsResponse = 0x01CA,
        kOpcodeType_GetLinearFOTAIsRunning = 0x01CB,
        kOpcodeType_GetLinearFOTAIsRunningResponse = 0x01CC,
        kOpcodeType_SetSerialNumber = 0x01CF,
        kOpcodeType_GetSerialNumber = 0x01D0,
        kOpcodeType_GetSerialNumberResponse = 0x01D1,
        kOpcodeType_SetTristimulusValues = 0x01D2,
        kOpcodeType_GetTristimulusValues = 0x01D3,
        kOpcodeType_GetTristimulusValuesResponse = 0x01D4,
        kOpcodeType_GetCfgFile = 0x01D5,
        kOpcodeType_GetCfgFileResponse = 0x01D6,
        kOpcodeType_PublishingPropagatorCommand = 0x01D7,
        kOpcodeType_PublishingPropagatorCommandResponse = 0x01D8,
        kOpcodeType_UpgradeTargetFirmware = 0x01D9,
        kOpcodeType_GetUpgradeTargetFirmwareProgress = 0x01DA,
        kOpcodeType_GetUpgradeTargetFirmwareProgressResponse = 0x01DB,
        kOpcodeType_GetMaxAndMinLinearVersion = 0x01DC,
        kOpcodeType_GetMaxAndMinLinearVersionResponse = 0x01DD,
        kOpcodeType_GetBootloaderVersion = 0x01DE,
        kOpcodeType_GetBootloaderVersionResponse = 0x01DF,
        kOpcodeType_SetMinBrightness = 0x01E0,
        kOpcodeType_GetMinBrightness = 0x01E1,
        kOpcodeType_GetMinBrightnessResponse = 0x01E2,
        kOpcodeType_SetDefaultSettingsOpts = 0x01E3,
        kOpcodeType_ControlSetAllLampStateDim = 0x01E4,
        kOpcodeType_SetupDMXFixtureAndOffsets = 0x01E5,
        kOpcodeType_RemoveDMXFixtureWithoutRelaying = 0x01E6,
        kOpcodeType_RemoveAllDMXFixturesWithoutRelaying = 0x01E7,
        kOpcodeType_SetLinearPeripheralState = 0x01E8,
        kOpcodeType_GetLinearPeripheralState = 0x01E9,
        kOpcodeType_GetLinearPeripheralStateResponse = 0x01EA,
        kOpcodeType_SetLinearCalStage = 0x01EB,
        kOpcodeType_GetLinearCalStage = 0x01EC,
        kOpcodeType_GetLinearCalStageResponse = 0x01ED,
        kOpcodeType_LegacyFixtureCommand = 0x01EE,
        kOpcodeType_GetDMXFixtureAndOffsets = 0x01EF,
        kOpcodeType_ReadWriteMemory = 0x01F0,
        kOpcodeType_ReadWriteMemoryResponse = 0x01F1,
        kOpcodeType_GetMemoryPartitions = 0x01F2,
        kOpcodeType_GetMemoryPartitionsResponse = 0x01F3,
        kOpcodeType_GetContent = 0x01F4,
        kOpcodeType_GetContentResponse = 0x01F5,
        kOpcodeType_GetFullContentSummary = 0x01F6,
        kOpcodeType_GetFullContentSummaryResponse = 0x01F7,
        kOpcodeType_EmergencyMode = 0x01F8, // command that the device should start emergency mode
        kOpcodeType_GetEmergencyMode= 0x01F9,
        kOpcodeType_GetEmergencyModeResponse = 0x01FA,
        kOpcodeType_SetEmergencyMode = 0x01FB, // how to configure emergency mode
        kOpcodeType_PreviewDmx = 0x01FC,
        kOpcodeType_GetMessageStatus = 0x01FD,
        kOpcodeType_GetMessageStatusResponse = 0x01FE,
        kOpcodeType_StoreContent = 0x01FF,
        kOpcodeType_GetPublishingPropResponses = 0x0200,
        kOpcodeType_GetPublishingPropResponsesResp = 0x0201,
        kOpcodeType_GetMissedPublishingPropResponses = 0x0202,
        kOpcodeType_GetLinearInfo = 0x0203,
        kOpcodeType_GetLinearInfoResponse = 0x0204,
        kOpcodeType_GetK3150Version = 0x0205,
        kOpcodeType_GetK3150VersionResponse = 0x0206,
        kOpcodeType_MultiGroupControlSetLampState = 0x0207,
        kOpcodeType_StoreXMLSubtreeData = 0x0208,
        kOpcodeType_StoreXMLSubtreeDataResponse = 0x0209,
        kOpcodeType_GetXMLSubtreeFromConfiguration = 0x020A,
        kOpcodeType_GetXMLSubtreeFromConfigurationResponse = 0x020B,
        kOpcodeType_StoreTimestamp = 0x020C,
        kOpcodeType_StoreTimestampResponse = 0x020D,
        kOpcodeType_GetTimestamp = 0x020E,
        kOpcodeType_GetTimestampResponse = 0x020F,
        kOpcodeType_HardwareDiagnosticFullQuery = 0x210,
        kOpcodeType_HardwareDiagnosticFullQueryResponse = 0x211,
        kOpcodeType_SetCCOutputNormalState = 0x212,
        kOpcodeType_GetCCOutputNormalStates = 0x213,
        kOpcodeType_GetCCOutputNormalStatesResponse = 0x214,
        kOpcodeType_CloudButtonCommand = 0x215,
        kOpcodeType_GetSatelliteACMagnitude = 0x216,
        kOpcodeType_GetSatelliteACMagnitudeResponse = 0x217,
        kOpcodeType_GetK3150FWStatusToken = 0x218,
        kOpcodeType_GetK3150FWStatusTokenResponse = 0x219,
        kOpcodeType_SetBrownoutSignalTiming = 0x21a,
        kOpcodeType_GetBrownoutInfo = 0x21b,
        kOpcodeType_GetBrownoutInfoResponse = 0x21c,
        kOpcodeType_SatelliteBrownoutCmd = 0x21d,
        kOpcodeType_GetSignalingWireValues = 0x21e,
        kOpcodeType_GetSignalingWireValuesResponse = 0x21f,
        kOpcodeType_GetDMXPackedPacketOffsetsResponse = 0x220,
        kOpcodeType_DMXPackedPacket = 0x221,
        /// <summary>
        /// 546 to 556 are 0x222 to 0x22C. They continue from DMXPackedPacket (0x221) and end before
        /// ReadCCLogFile (0x230).
        /// </summary>
        kOpcodeType_FragmentedPacket = 546,
        kOpcodeType_BroadcastAckResponses = 547,
        kOpcodeType_AddPeerPANs = 548,
        kOpcodeType_RemovePeerPANs = 549,
        kOpcodeType_RemoveAllPeerPANs = 550,
        kOpcodeType_SetBroadcastAck = 551,
        kOpcodeType_GetGreenPHYMAC = 552,
        kOpcodeType_GetGreenPHYMACResponse = 553,
        kOpcodeType_SetGreenPHYNMKOverride = 554,
        kOpcodeType_BroadcastAckTest = 555,
        kOpcodeType_BroadcastAckTestResponse = 556,
        kOpcodeType_ReadCCLogFile = 0x230,
        kOpcodeType_ReadCCLogFileResponse = 0x231,
        kOpcodeType_ResetCCLogFile = 0x232,
        kOpcodeType_SetPeripheralStateMessage = 0x233,
        kOpcodeType_GetHALAnalogOutputValues = 0x234,
        kOpcodeType_GetHALAnalogOutputValuesResponse = 0x235,
        kOpcodeType_GetDMXFixtureAndOffsetsResponse = 0x236,
        kOpcodeType_SetupDMXPackedPacketOffsets = 0x237,
        kOpcodeType_GetDMXPackedPacketOffsets = 0x238,
        kOpcodeType_SetSatelliteACMagToken = 0x239,
        kOpcodeType_GetSatelliteACMagToken = 0x23a,
        kOpcodeType_GetSatelliteACMagTokenResponse = 0x23b,
        kOpcodeType_SetDimmerPhaseMode = 0x23c,
        kOpcodeType_DMXPacketV2 = 0x23d,
        kOpcodeType_SetupDMXFixtureV2 = 0x23e,
        kOpcodeType_SetZigbeeRoutingMethod = 0x23f,
        kOpcodeType_NoOp = 0x240,
        kOpcodeType_SetAnalogInputOptions = 0x241,
        kOpcodeType_GetAnalogInputOptions = 0x242,
        kOpcodeType_GetAnalogInputOptionsResponse = 0x243,
        /// <summary>
        /// 580 is 0x244, between 0x243 and 0x245.
        /// </summary>
        kOpcodeType_SetupAnalogIOFixtureV2 = 580,
        kOpcodeType_SetArtNetConfiguration = 0x245,
        /// <summary>
        /// 582, 583 and 584 are 0x246, 0x247 and 0x248, leading into 0x0249 below.
        /// </summary>
        kOpcodeType_GetColortuneData = 582,
        kOpcodeType_GetColortuneDataResponse = 583,
        kOpcodeType_SetColortuneData = 584,
        // two hop stats for greenphy network
        kOpcodeType_DiagnosticTwoHopStatsTestResponse = 0x0249,
        // sets the limited triac control setting
        kOpcodeType_SetTriacControlLimited = 0x024a,
        // sets the triac control setting
        kOpcodeType_SetTriacControl = 0x024b,
        // gets the triac control setting
        kOpcodeType_GetTriacControl = 0x024c,
        kOpcodeType_GetTriacControlResponse = 0x024d,
        // sets the extended triac control setting
        kOpcodeType_SetTriacControlExtended = 0x024e,
        // gets the extended triac control setting
        kOpcodeType_GetTriacControlExtended = 0x024f,
        kOpcodeType_GetTriacControlExtendedResponse = 0x0250,
        // gets the current temperature reading of the dimmer
        kOpcodeType_GetDimmerTemp = 0x0251,
        kOpcodeType_GetDimmerTempResponse = 0x0252,
        // gets the current phase error of the dimmer
        kOpcodeType_GetDimmerPhaseError = 0x0253,
        kOpcodeType_GetDimmerPhaseErrorResponse = 0x0254,
        // gets the peer PAN ids
        kOpcodeType_GetPeerPANs = 0x0255,
        kOpcodeType_GetPeerPANsResponse = 0x0256,
        // gets local groups that target a specified interface
        kOpcodeType_GetLocalGroupsTargetingInterface = 0x0257,
        kOpcodeType_GetLocalGroupsTargetingInterfaceResponse = 0x0258,
        // generic diagnostic info
        kOpcodeType_SetGenericDiagnosticInfo = 0x0259,
        kOpcodeType_GetGenericDiagnosticInfo = 0x025a,
        kOpcodeType_GetGenericDiagnosticInfoResponse = 0x025b,
        kOpcodeType_GetLogic = 0x025c,
        kOpcodeType_GetLogicResponse = 0x025d,
        kOpcodeType_SetLogic = 0x025e,
        kOpcodeType_SetDistributedControllerConfig = 0x025f,
        kOpcodeType_GetDistributedControllerConfig = 0x0260,
        kOpcodeType_GetDistributedControllerConfigResponse = 0x0261,
        kOpcodeType_GetX2FaceplateFactorySettings = 0x0262,
        kOpcodeType_GetX2FaceplateFactorySettingsResponse = 0x0263,
        kOpcodeType_EnableOrDisableLegacyControls = 0x0264,
        kOpcodeType_EnableOrDisableLegacyControlsQuery = 0x0265,
        kOpcodeType_EnableOrDisableLegacyControlsQueryResponse = 0x0266,
        kOpcodeType_AnalogIOPacketV2 = 0x0267,
        kOpcodeType_DMXTerminationOptions = 0x0268,
        kOpcodeType_DMXTerminationOptionsQuery = 0x0269,
        kOpcodeType_DMXTerminationOptionsQueryResponse = 0x026a,
        kOpcodeType_DMXConfigurationQuery = 0x026b,
        kOpcodeType_DMXConfigurationQueryResponse = 0x026c,
        kOpcodeType_GetBroadcastAck = 0x026d,
        kOpcodeType_GetBroadcastAckResponse = 0x026e,
        /// <summary>
        /// 623, 624 and 626 are 0x26F, 0x270 and 0x272; ErrorIndicatorCommand (0x0271) falls
        /// between the last two.
        /// </summary>
        kOpcodeType_DistributedControllerDiagnosticCommand = 623,
        kOpcodeType_DistributedControllerDiagnosticCommandResponse = 624,
        kOpcodeType_ErrorIndicatorCommand = 0x0271,
        kOpcodeType_ErrorIndicatorQuery = 626,
        kOpcodeType_ErrorIndicatorQueryResponse = 0x0273,
        kOpcodeType_SetVbTarget = 0x0274,
        kOpcodeType_SetVbTargetResponse = 0x0275,
        kOpcodeType_GetVbTarget = 0x0276,
        kOpcodeType_GetVbTargetResponse = 0x0277,
        kOpcodeType_SetLoggingAddress = 0x0278,
        kOpcodeType_SetLoggingAddressResponse = 0x0279,
        kOpcodeType_SetNetworkInterfaceParameters = 0x027a,
        /// <summary>
        /// 635 is 0x27B, between 0x027a and 0x027c.
        /// </summary>
        kOpcodeType_GetNetworkInterfaceParameters = 635,
        kOpcodeType_GetNetworkInterfaceParametersResponse = 0x027c,
        kOpcodeType_SetWiFiSSID = 0x027d,
        kOpcodeType_SetWiFiSecurityParameters = 0x027e,
        kOpcodeType_SetColortuneStepSize = 0x027f,
        kOpcodeType_GetColortuneStepSize = 0x0280,
        kOpcodeType_GetColortuneStepSizeResponse = 0x0281,
        kOpcodeType_SetACDCWattHour = 0x0282,
        kOpcodeType_SetACDCWattHourResponse = 0x0283,
        kOpcodeType_GetACDCWattHour = 0x0284,
        kOpcodeType_GetACDCWattHourResponse = 0x0285,
        kOpcodeType_SetACDCLifetimeCount = 0x0286,
        kOpcodeType_SetACDCLifetimeCountResponse = 0x0287,
        kOpcodeType_GetACDCLifetimeCount = 0x0288,
        kOpcodeType_GetACDCLifetimeCountResponse = 0x0289,
        kOpcodeType_SetACDCLumensSafetyThresh = 0x028a,
        kOpcodeType_SetACDCLumensSafetyThreshResponse = 0x028b,
        kOpcodeType_GetACDCLumensSafetyThresh = 0x028c,
        kOpcodeType_GetACDCLumensSafetyThreshResponse = 0x028d,
        kOpcodeType_QueryDMXInputBuffer = 0x028e,
        kOpcodeType_QueryDMXInputBufferResponse = 0x028f,
        kOpcodeType_QueryDMXInputStatus = 0x0290,
        kOpcodeType_QueryDMXInputStatusResponse = 0x0291,
        kOpcodeType_QueryAnalogInputValues = 0x0292,
        kOpcodeType_QueryAnalogInputValuesResponse = 0x0293,
        kOpcodeType_DebugSFRRead = 0x0294,
        kOpcodeType_DebugSFRReadResponse = 0x0295,
        kOpcodeType_AnalogSettingsCommand = 0x0296,
        kOpcodeType_AnalogSettingsCommandResponse = 0x0297,
        kOpcodeType_ConfigureProductionCalStation = 0x0298,
        kOpcodeType_TimeSetArbitraryDST = 0x299,
        kOpcodeType_SetupDMXForLamp = 0x29a,
        kOpcodeType_SetupDMXForController = 0x29b,
        kOpcodeType_QueryDMXInputMapping = 0x29c,
        kOpcodeType_QueryDMXInputMappingResponse = 0x29d,
        kOpcodeType_GetDMXFixturesV2 = 0x29e,
        kOpcodeType_GetDMXFixturesResponseV2 = 0x29f,
        kOpcodeType_StartupBeacon = 0x2a0,
        /// <summary>
        /// 673 to 680 are 0x2A1 to 0x2A8, following StartupBeacon (0x2a0).
        /// </summary>
        kOpcodeType_ConfigStartup = 673,
        kOpcodeType_ConfigStartupResponse = 674,
        kOpcodeType_ShowFadeTime = 675,
        kOpcodeType_ShowFadeTimeResponse = 676,
        kOpcodeType_HalAnalogCommand = 677,
        kOpcodeType_HalAnalogCommandResponse = 678,
        kOpcodeType_GetFadeValue = 679,
        kOpcodeType_GetFadeValueResponse = 680,
        /// <summary>
        /// RunTest is 0x0001, not a value in the 0x2A_ range around it; its position in the list
        /// has no effect on its number.
        /// </summary>
        kOpcodeType_RunTest = 0x0001,
        /// <summary>
        /// 682 is 0x2AA. The decimal run continues to 705 (0x2C1), just before the hex value 0x2c2
        /// below.
        /// </summary>
        kOpcodeType_SetMessageBrokerClientConfiguration = 682,
        kOpcodeType_GetMessageBrokerClientConfiguration = 683,
        kOpcodeType_GetMessageBrokerClientConfigurationResponse = 684,
        kOpcodeType_GetADCCalibration = 685,
        kOpcodeType_GetADCCalibrationResponse = 686,
        kOpcodeType_SetADCCalibration = 687,
        kOpcodeType_GetOpticID = 688,
        kOpcodeType_GetOpticIDResponse = 689,
        kOpcodeType_ForceCalTableTransfer = 690,
        kOpcodeType_GetModularBulbInfo = 691,
        kOpcodeType_GetModularBulbInfoResponse = 692,
        kOpcodeType_GetRadioHardwareRev = 693,
        kOpcodeType_GetRadioHardwareRevResponse = 694,
        kOpcodeType_SetRadioHardwareRev = 695,
        kOpcodeType_SetLinearRepair = 696,
        kOpcodeType_SetLinearInfo = 697,
        kOpcodeType_GetProductionStationInformation = 698,
        kOpcodeType_GetProductionStationInformationResponse = 699,
        kOpcodeType_SetGreenPHYBridgeState = 700,
        kOpcodeType_MsgFilter = 701,
        kOpcodeType_MsgFilterResponse = 702,
        kOpcodeType_MsgFilterWhiteList = 703,
        kOpcodeType_MsgFilterWhiteListResponse = 704,
        kOpcodeType_EnableDCOut = 705,
        kOpcodeType_EnableDCOutSense = 0x2c2,
        kOpcodeType_GetSatelliteHWRev = 0x2c3,
        kOpcodeType_GetSatelliteHWRevResponse = 0x2c4,
        kOpcodeType_SetDCOutSense = 0x2c5,
        kOpcodeType_SetDCOutSenseResponse = 0x2c6,
        kOpcodeType_ColortuneGainToken = 0x2c7,
        kOpcodeType_ColortuneGainTokenResponse = 0x2c8,
        /// <summary>
        /// 713 to 719 are 0x2C9 to 0x2CF, following 0x2c8.
        /// </summary>
        kOpcodeType_SetACMagDetection = 713,
        kOpcodeType_GetACMagDetection = 714,
        kOpcodeType_GetACMagDetectionResponse = 715,
        kOpcodeType_SetACDCOnTimeLimits = 716,
        kOpcodeType_GetACDCOnTimeLimits = 717,
        kOpcodeType_GetACDCOnTimeLimitsResponse = 718,
        kOpcodeType_SetPLLInitConfig = 719,
        /// <summary>
        /// 768 (0x300) and 769 (0x301) come right after the implicit 767 of
        /// ResetADREndDeviceConfig. The matching Set opcode is 719 (0x2CF), so the pair is split
        /// across the list.
        /// </summary>
        kOpcodeType_GetPLLInitConfig = 768,
        kOpcodeType_GetPLLInitConfigResponse = 769,
        /// <summary>
        /// 720 to 723 are 0x2D0 to 0x2D3, leading into 0x2d4 below.
        /// </summary>
        kOpcodeType_SetPrimaryK3150Version = 720,
        kOpcodeType_GetPrimaryK3150Version = 721,
        kOpcodeType_GetPrimaryK3150VersionResponse = 722,
        kOpcodeType_xyCorrection = 723,
        kOpcodeType_GetTestrackControlChipDiagnostics = 0x2d4,
        kOpcodeType_GetTestrackControlChipDiagnosticsResponse = 0x2d5,
        kOpcodeType_SetAcMagScalar = 0x2d6,
        kOpcodeType_GetAcMagScalar = 0x2d7,
        kOpcodeType_GetAcMagScalarResponse = 0x2d8,
        kOpcodeType_IrqTriggerThresholdCommand = 0x2d9,
        /// <summary>
        /// 730 is 0x2DA, between 0x2d9 and 0x2DB.
        /// </summary>
        kOpcodeType_IrqTriggerThresholdCommandResponse = 730,
        kOpcodeType_SignalingWireEnable = 0x2DB,
        kOpcodeType_SignalingWireEnableResponse = 0x2DC,
        kOpcodeType_SetDeviceType = 0x2dd,
        kOpcodeType_SetStartInternalCalibration = 0x2de,
        kOpcodeType_GetInternalCalibrationResults = 0x2df,
        kOpcodeType_GetInternalCalibrationResultsResponse = 0x2e0,
        kOpcodeType_SetNetworkInterfaceDns = 0x2e1,
        kOpcodeType_GetNetworkInterfaceDns = 0x2e2,
        kOpcodeType_GetNetworkInterfaceDnsResponse = 0x2e3,
        kOpcodeType_AstroClampSet = 0x2e4,
        kOpcodeType_AstroClampClearAll = 0x2e5,
        kOpcodeType_AstroClampGet = 0x2e6,
        kOpcodeType_AstroClampGetResponse = 0x2e7,
        kOpcodeType_GetBurnOutState = 0x2e8,
        kOpcodeType_GetBurnOutStateResponse = 0x2e9,
        /// <summary>
        /// 746 and 747 are 0x2EA and 0x2EB, just before 0x2eC (748). 749 is 0x2ED.
        /// </summary>
        kOpcodeType_BurnInEEpromTokens = 746,
        kOpcodeType_BurnInEEpromTokensResponse = 747,
        kOpcodeType_BurnInEEpromLog = 0x2eC,
        kOpcodeType_VfMonitorTokenCommand = 749,
        /// <summary>
        /// 752 is 0x2F0 and 753 is 0x2F1, so VfMonitorTokenCommand (749) and its response are not
        /// adjacent, and SetBurnOutState sits between them.
        /// </summary>
        kOpcodeType_SetBurnOutState = 752,
        kOpcodeType_VfMonitorTokenCommandResponse = 753,
        /// <summary>
        /// 754 to 758 are 0x2F2 to 0x2F6, leading into 0x2F7.
        /// </summary>
        kOpcodeType_AcResetCharacteristics = 754,
        kOpcodeType_GetAcResetCharacteristicsResponse = 755,
        kOpcodeType_AstroClampSave = 756,
        kOpcodeType_BurnInCommand = 757,
        kOpcodeType_BurnInCommandResponse = 758,
        kOpcodeType_SetupPCALPWMPort = 0x2F7,
        kOpcodeType_SetADREndDeviceConfig = 0x2f8,
        kOpcodeType_GetADREndDeviceInfo = 0x2f9,
        /// <summary>
        /// 762 is 0x2FA, and 765 below is 0x2FD.
        /// </summary>
        kOpcodeType_GetADREndDeviceInfoResponse = 762,
        kOpcodeType_SetADREndDeviceState = 0x2FB,
        kOpcodeType_SetADRMasterConfig = 0x2FC,
        kOpcodeType_GetADRMasterInfo = 765,
        kOpcodeType_GetADRMasterInfoResponse = 0x2FE,
        /// <summary>
        /// No value is given, so this member takes the previous member's value plus one: 0x2FE + 1
        /// = 0x2FF (767). Moving it, inserting a member above it, or changing the value above it
        /// silently changes the code it stands for. Two steps past 0x2FE is 768, which
        /// GetPLLInitConfig already uses.
        /// </summary>
        kOpcodeType_ResetADREndDeviceConfig,
        /// <summary>
        /// 0x302 is 770, the value directly after GetPLLInitConfigResponse (769).
        /// </summary>
        kOpcodeType_TelnetFeedback = 0x302,
        kOpcodeType_IncreaseMb = 0x303,
        kOpcodeType_DecreaseMb = 0x304,
        kOpcodeType_StopMb = 0x305,
        kOpcodeType_SetOTPPatchStatus = 0x306,
        kOpcodeType_GetOTPPatchStatus = 0x307,
        kOpcodeType_GetOTPPatchStatusResponse = 0x308,
        kOpcodeType_N2AuxBoardStatus = 0x0309,
        /// <summary>
        /// 778 is 0x30A, directly after N2AuxBoardStatus (0x0309). The decimal run continues from
        /// here to 828 (0x33C).
        /// </summary>
        kOpcodeType_N2AuxBoardStatusResponse = 778,
        kOpcodeType_setBinaryInputDelay = 779,
        kOpcodeType_getBinaryInputDelay = 780,
        kOpcodeType_getBinaryInputDelayResponse = 781,
        kOpcodeType_activateMomentaryOutput = 782,
        kOpcodeType_auxBoardCommand = 783,
        kOpcodeType_auxBoardCommandResponse = 784,
        kOpcodeType_enableAnalogCutoff = 785,
        kOpcodeType_enableAnalogCutoffQuery = 786,
        kOpcodeType_enableAnalogCutoffQueryResponse = 787,
        kOpcodeType_n2TesterCommand = 788,
        kOpcodeType_n2TesterCommandResponse = 789,
        kOpcodeType_LockRadio = 790,
        kOpcodeType_SetDisabledSites = 791,
        kOpcodeType_GetDisabledSites = 792,
        kOpcodeType_GetDisabledSitesResponse = 793,
        kOpcodeType_SetAnalogPacketDelay = 794,
        kOpcodeType_GetAnalogPacketDelay = 795,
        kOpcodeType_GetAnalogPacketDelayResponse = 796,
        kOpcodeType_VlsRamQuery = 797,
        kOpcodeType_VlsRamQueryResponse = 798,
        kOpcodeType_GetModuleTestToken = 799,
        kOpcodeType_GetModuleTestTokenResponse = 800,
        kOpcodeType_SetModuleTestToken = 801,
        kOpcodeType_QuerySingleAIOConfig = 802,
        kOpcodeType_QuerySingleAIOConfigResponse = 803,
        kOpcodeType_ReadTriggerLog = 804,
        kOpcodeType_ReadTriggerLogResponse = 805,
        kOpcodeType_FaderCommand = 806,
        kOpcodeType_PlayContentV2 = 807,
        kOpcodeType_SetRxCompDCOffset = 808,
        kOpcodeType_GetRxCompDCOffset = 809,
        kOpcodeType_GetRxCompDCOffsetResponse = 810,
        kOpcodeType_SetRxCompPeakOffset = 811,
        kOpcodeType_GetRxCompPeakOffset = 812,
        kOpcodeType_GetRxCompPeakOffsetResponse = 813,
        kOpcodeType_SetColortuneEnable = 814,
        kOpcodeType_GetColortuneEnable = 815,
        kOpcodeType_GetColortuneEnableResponse = 816,
        /// <summary>
        /// 819 and 820 are 0x333 and 0x334.
        /// </summary>
        kOpcodeType_GetQueueHighWatermark = 819,
        kOpcodeType_GetQueueHighWatermarkResponse = 820,
        /// <summary>
        /// 0x335 is 821, between the decimal 820 above and 822 below.
        /// </summary>
        kOpcodeType_VerifiedInterpanStatusResponse = 0x335,
        kOpcodeType_CommitMessage = 822,
        kOpcodeType_DeviceFamily = 823,
        kOpcodeType_DeviceFamilyResponse = 824,
        kOpcodeType_EnableOrDisableConfigFile = 825,
        kOpcodeType_EnableOrDisableConfigFileQuery = 826,
        kOpcodeType_EnableOrDisableConfigFileQueryResponse = 827,
        kOpcodeType_SatelliteSPIDebugCommand = 828,
    };
}
