// ReSharper disable InconsistentNaming

public partial class EnumCodec
{
    /// <summary>
    /// The statuses take implicit values from 0 in declaration order: BadHWType 0, NoImage 1,
    /// Started 2. Unknown is set to 255, outside that 0 to 2 range, so it cannot be confused with
    /// any of the three statuses.
    /// </summary>
    public enum OtpCheckStatus
    {
        kOtpCheck_BadHWType,
        kOtpCheck_NoImage,
        kOtpCheck_Started,
        // The state of the OTP check handlers before a reply arrives.
        Unknown = 255,
        /// <summary>
        /// NotChecked is a second name for 255, not a new value. A comparison against either name
        /// matches the same byte. Enum.ToString on 255 may return either name, so code should not
        /// branch on the text.
        /// </summary>
        NotChecked = Unknown
    }

    /// <summary>
    /// The members take implicit values 0 through 5 in declaration order, so Success is 0 and is
    /// also default(OtpMtpStatus). Inserting a member mid-list without an explicit value would
    /// renumber every later status.
    /// </summary>
    public enum OtpMtpStatus
    {
        tK3150OTPMTPStatus_Success,
        tK3150OTPMTPStatus_XferInProgress,
        tK3150OTPMTPStatus_InternalError,
        tK3150OTPMTPStatus_DataLengthError,
        tK3150OTPMTPStatus_AddressError,
        tK3150OTPMTPStatus_OTPWriteError
    }

    /// <summary>
    /// The four antenna actions take 0 through 3. The two members set to 128 occupy bit 7, above
    /// those low values, so that bit can sit beside an action in one byte. For example, 128 | 1 =
    /// 129 is PA with the bit set.
    /// </summary>
    public enum PAMode
    {
        setAntennaAction_DeferToPhyToken,
        setAntennaAction_PA,
        setAntennaAction_NoPA,
        setAntennaAction_PA_ExternalAntenna,
        /// <summary>
        /// UseCEPowerLevels and PAMODE_LOCKED are the same value, 128. A test of that bit cannot
        /// tell the two names apart, and Enum.ToString on 128 may print either one.
        /// </summary>
        setAntennaAction_UseCEPowerLevels = 128,
        // The locked bit FrameHandler2 reads inside a mode.
        PAMODE_LOCKED = 128
    }

    /// <summary>
    /// NoSourceAddress is 0 and HasSourceAddress is 1, so a default or zeroed value means the
    /// packet carries no source address.
    /// </summary>
    public enum PacketHasSource
    {
        kPacket_NoSourceAddress,
        kPacket_HasSourceAddress
    }

    /// <summary>
    /// PowerOff is 0 and PowerOn is 1. On and Off only alias those two values, so
    /// default(PowerState) reads as off under every name.
    /// </summary>
    public enum PowerState
    {
        kPowerStateType_PowerOff,
        kPowerStateType_PowerOn,
        // 008's NetworkProvisioner.
        On = kPowerStateType_PowerOn,
        // 008's AnalogCommandBuilder (a linked keypad's off state).
        Off = kPowerStateType_PowerOff
    }

    /// <summary>
    /// None, Staging and StagingTemporary take 0, 1 and 2, while Invalid is pinned at 255. That
    /// leaves 3 through 254 unnamed: casting such a byte yields a value with no name, for which
    /// Enum.IsDefined returns false.
    /// </summary>
    public enum ProvisioningStateType
    {
        kProvisioningStateType_None,
        kProvisioningStateType_Staging,
        kProvisioningStateType_StagingTemporary,
        kProvisioningStateType_Invalid = 255
    }

    /// <summary>
    /// Each single option is its own power of two, 1 through 512, so options combine with bitwise
    /// OR and are tested with AND. The enum has no [Flags] attribute, so ToString on an unnamed
    /// combination such as 3 (Dtw | Dim) prints "3" rather than member names.
    /// </summary>
    public enum PublishOptions
    {
        kPublishOption_None = 0,
        kPublishOption_Dtw = 1,
        kPublishOption_Dim = 2,
        kPublishOption_Brightness = 4,
        kPublishOption_WhiteLevel = 8,
        kPublishOption_FactoryDtw = 16,
        kPublishOption_FactoryDim = 32,
        kPublishOption_FactoryBrightness = 64,
        kPublishOption_FactoryWhiteLevel = 128,
        kPublishOption_MinBrightness = 256,
        kPublishOption_Vls = 512,
        /// <summary>
        /// AllUser is 271 = 1 + 2 + 4 + 8 + 256, that is Dtw, Dim, Brightness, WhiteLevel and
        /// MinBrightness. Vls (512) is not part of it.
        /// </summary>
        kPublishOption_AllUser = 271,
        /// <summary>
        /// AllFactory is 496 = 16 + 32 + 64 + 128 + 256: the four factory bits plus MinBrightness.
        /// MinBrightness is therefore the one bit in both groups, and AllUser | AllFactory = 511,
        /// which is every option except Vls.
        /// </summary>
        kPublishOption_AllFactory = 496
    }

    /// <summary>
    /// The opcodes take implicit values in declaration order: Start 0, Stop 1, GetProgress 2,
    /// GetError 3.
    /// </summary>
    public enum PublishingPropagatorOpcode
    {
        kPublishingPropagatorOpcode_Start,
        kPublishingPropagatorOpcode_Stop,
        kPublishingPropagatorOpcode_GetProgress,
        kPublishingPropagatorOpcode_GetError
    }

    /// <summary>
    /// The four response opcodes take implicit values 0 to 3. The status members after them are
    /// given explicit values starting at 4, so they follow on without overlapping those opcodes.
    /// </summary>
    public enum PublishingPropagatorResponseOpcode
    {
        kPublishingPropagatorResponseOpcode_NoExtraData,
        kPublishingPropagatorResponseOpcode_GetProgressResponse,
        kPublishingPropagatorResponseOpcode_GetErrorResponse,
        kPublishingPropagatorResponseOpcode_StartStopResponse,
        // 004's PublishingPropagatorHandler: a start accepted, a run waiting for its next sequence, a run complete
        // (no reply of this protocol names such opcodes, so these take the next values).
        PublishingPropagatorStatusAccepted = 4,
        PublishingPropagatorStatusSequenceWaiting = 5,
        PublishingPropagatorStatusComplete = 6,
        // 004's SubscriptionResponseHandler: the same three (a publish answered, one asking for
        // the file selection, an edit's end).
        PubResp = PublishingPropagatorStatusAccepted,
        /// <summary>
        /// Each of these three names equals 4, 5 or 6 above. A switch can list only one name per
        /// value, since C# rejects two case labels with the same constant.
        /// </summary>
        PubRespWithFileSelectionReq = PublishingPropagatorStatusSequenceWaiting,
        EditResp = PublishingPropagatorStatusComplete
    }

    /// <summary>
    /// The statuses run implicitly from 0 to 8: CommandOK 0, StillRunning 1, InvalidHash 2,
    /// RunSuccess 3, RunFailed 4, RunCancelled 5, IndexOutOfRange 6, NotStarted 7,
    /// TaskNotStartedYet 8. CommandOK is therefore also the default value.
    /// </summary>
    public enum PublishingPropagatorStatus
    {
        kPublishingPropagatorStatus_CommandOK,
        kPublishingPropagatorStatus_StillRunning,
        kPublishingPropagatorStatus_InvalidHash,
        kPublishingPropagatorStatus_RunSuccess,
        kPublishingPropagatorStatus_RunFailed,
        kPublishingPropagatorStatus_RunCancelled,
        kPublishingPropagatorStatus_IndexOutOfRange,
        kPublishingPropagatorStatus_NotStarted,
        kPublishingPropagatorStatus_TaskNotStartedYet,
        // Aliases of members above.
        NotStarted = kPublishingPropagatorStatus_NotStarted,
        // 004's PublishingPropagatorHandler: a run ended without error.
        PublishingPropagatorStatusOK = kPublishingPropagatorStatus_CommandOK,
        // 004's SubscriptionResponseHandler.
        OK = kPublishingPropagatorStatus_CommandOK
    }

    /// <summary>
    /// Unknown is 0, so an unset or zeroed value reads as unknown hardware; EM357 is 1 and EM3585
    /// is 2.
    /// </summary>
    public enum RadioHardwareType
    {
        kRadioHardwareType_Unknown,
        kRadioHardwareType_EM357,
        kRadioHardwareType_EM3585
    }

    /// <summary>
    /// The only member is 0, so it is also default(RadioTestName).
    /// </summary>
    public enum RadioTestName
    {
        radioTestName_testPins
    }

    /// <summary>
    /// Requests and their responses alternate: queryErrors 0 is answered by 1, and resetErrors 2 by
    /// 3. Here each response is its request plus one.
    /// </summary>
    public enum SPIDebugCommand
    {
        kSPIDebugCommand_queryErrors,
        kSPIDebugCommand_queryErrorsResponse,
        kSPIDebugCommand_resetErrors,
        kSPIDebugCommand_resetErrorsResponse
    }

    /// <summary>
    /// Both opcodes are explicit and 0 has no name. A zeroed byte or default(SerialOpcode)
    /// therefore matches neither opcode and has to be handled as an unknown value.
    /// </summary>
    public enum SerialOpcode
    {
        kSerialOpcode_PacketAck = 171,
        kSerialOpcode_PacketHeader = 207
    }

    /// <summary>
    /// The low four bits select the parts of the lamp state being set: 1 chromaticity, 2
    /// brightness, 4 white level, 8 on/off. SetAll is 15, their OR. Values combine bitwise even
    /// though the enum carries no [Flags] attribute.
    /// </summary>
    public enum SetLampStateOptions
    {
        kSetLampStateOptions_SetChromaticity = 1,
        kSetLampStateOptions_SetBrightness = 2,
        kSetLampStateOptions_SetWhiteLevel = 4,
        kSetLampStateOptions_SetOnOff = 8,
        kSetLampStateOptions_SetAll = 15,
        // Aliases of members above in the device facade (DeviceController, ControllerSession).
        All = kSetLampStateOptions_SetAll,
        // 008's KeypadLogicBuilder: the part a photosensor sets (the brightness), and the parts a
        // button or scene sets beside a photosensor (all but the brightness).
        Photosensor = kSetLampStateOptions_SetBrightness,
        /// <summary>
        /// Sensor works out to 1 | 4 | 8 = 13, which is SetAll minus the brightness bit 2. So
        /// Photosensor | Sensor = 15, the full set of parts.
        /// </summary>
        Sensor = kSetLampStateOptions_SetChromaticity | kSetLampStateOptions_SetWhiteLevel | kSetLampStateOptions_SetOnOff,
        // 008's LightingService2: how the device takes the state (flags beside the parts set): it
        // leaves an off lamp's mode, interrupts an off pulse, stores the state as the last one, and
        // acknowledges.
        OfflineState = 16,
        /// <summary>
        /// The state flags use the upper four single bits: OfflineState 16, OnlineState 32,
        /// MasterState 64, BacklightState 128. Any of them ORed with the parts still fits one byte;
        /// for example, SetAll | OnlineState = 47.
        /// </summary>
        OnlineState = 32,
        MasterState = 64,
        BacklightState = 128,
        // 007's lighting screen: no part set, and the brightness alone (a group's intensity).
        None = 0,
        Intensity = kSetLampStateOptions_SetBrightness,
        // 008's NetworkProvisioner (a lamp's triac change): the on/off part, the brightness part (its target
        // lumen level); resetting the on/off state and setting the reporting bindings have no bit in the
        // one-byte option field (all eight are taken), so they select none.
        SetOnOffState = kSetLampStateOptions_SetOnOff,
        SetTargetLumen = kSetLampStateOptions_SetBrightness,
        /// <summary>
        /// None, ResetOnOffState, SetReportingBindings and NoChangeState all share 0, so a value of
        /// 0 cannot say which name was meant. Enum.HasFlag with a zero argument returns true for
        /// any value, so testing these names that way always succeeds.
        /// </summary>
        ResetOnOffState = 0,
        SetReportingBindings = 0,
        // 008's DeviceMessageBuilder (a scene's steps, stored with these options): no part changed,
        // the on/off part, the brightness part; the step follows the photosensor's intensity (bit 0:
        // 005's DMXOutputValues.GetGeneratedDMXScene reads that bit as its fade bit), and lamps left
        // on are turned off when the scene comes on (bit 2, the remaining one of the low four).
        NoChangeState = 0,
        OnOffValid = kSetLampStateOptions_SetOnOff,
        IntensityPercentageAbsolute = kSetLampStateOptions_SetBrightness,
        /// <summary>
        /// PhotosensorIntensityRelative reuses the chromaticity bit 1, and DisableLampsWhenTurnedOn
        /// reuses the white-level bit 4. In a value built from these names, a test for
        /// SetChromaticity or SetWhiteLevel also reads true, so what a bit means depends on which
        /// reader interprets the byte.
        /// </summary>
        PhotosensorIntensityRelative = kSetLampStateOptions_SetChromaticity,
        DisableLampsWhenTurnedOn = kSetLampStateOptions_SetWhiteLevel,
        // 004's faceplate handlers: a button's options when its chunk names none (all four parts).
        ActiveAlways = kSetLampStateOptions_SetAll,
        /// <summary>
        /// ActiveAlways and ALL_CHANNELS_ON are both 15, the same value as SetAll and All.
        /// </summary>
        ALL_CHANNELS_ON = kSetLampStateOptions_SetAll
    }

    /// <summary>
    /// The master options form a sequence, 0 to 3, rather than single bits. Every alias below maps
    /// onto 0, 1 or 2 only, so none of them names OverrideContent.
    /// </summary>
    public enum SetMasterOptions
    {
        kSetMasterOptions_Ignore,
        kSetMasterOptions_Apply,
        kSetMasterOptions_ApplyWithLampFade,
        kSetMasterOptions_OverrideContent,
        // 008's LightingService2: the master brightness / a dimmer's level applied with the state.
        Brightness = kSetMasterOptions_Apply,
        // 008's KeypadLogicBuilder: a scene trigger's master brightness, set at once or faded.
        SetBrightness = kSetMasterOptions_Apply,
        FadeBrightness = kSetMasterOptions_ApplyWithLampFade,
        Intensity = kSetMasterOptions_Apply,
        // 007's lighting screen: the master setting its group commands carry, applied.
        Enable = kSetMasterOptions_Apply,
        // 008's AnalogCommandBuilder: an analog trigger's master action, ignored, applied as a level,
        // or applied fading as the lamp fades.
        None = kSetMasterOptions_Ignore,
        ApplyLevel = kSetMasterOptions_Apply,
        ApplyLevelAndFade = kSetMasterOptions_ApplyWithLampFade
    }

    /// <summary>
    /// Every value is explicit, fits in one byte (0 to 255), and declaration order does not follow
    /// numeric order. Each k-prefixed member has its own value; only the three aliases at the end
    /// repeat one. A new command needs an unused number, and 110, 115, 121 to 125, 184 to 186, 222
    /// and 223 are free.
    /// </summary>
    public enum SetupCommand
    {
        kSetupCommandType_TriggerCommissioning = 18,
        kSetupCommandType_LocalCommand = 63,
        kSetupCommandType_BeginFirmwareFileTransfer = 80,
        kSetupCommandType_BeginFirmwareFileTransferResponse = 81,
        kSetupCommandType_BeginFirmwareFileTransferPage = 82,
        kSetupCommandType_BeginFirmwareFileTransferPageResponse = 83,
        kSetupCommandType_FirmwareFileTransferBlock = 84,
        kSetupCommandType_EndFirmwareFileTransferPage = 85,
        kSetupCommandType_EndFirmwareFileTransferPageResponse = 86,
        kSetupCommandType_EndFirmwareFileTransfer = 87,
        kSetupCommandType_EndFirmwareFileTransferResponse = 88,
        kSetupCommandType_CommitFirmwareUpdate = 89,
        /// <summary>
        /// A response code is not always its request plus one. CommitFirmwareUpdateStoreImage 79 is
        /// answered by 220. Likewise GetHeaterSettledIndicator 207 is answered by 219, GetLsnsCount
        /// 90 by 10, and GetPAConfig 111 by 94. A response code therefore cannot be derived
        /// arithmetically from its request.
        /// </summary>
        kSetupCommandType_CommitFirmwareUpdateStoreImage = 79,
        kSetupCommandType_CommitFirmwareUpdateStoreImageResponse = 220,
        kSetupCommandType_CommitPublishingPropagator = 91,
        kSetupCommandType_CommitPublishingPropagatorResponse = 92,
        kSetupCommandType_EraseFirmwareImages = 93,
        kSetupCommandType_GetVersionInfo = 96,
        kSetupCommandType_GetVersionInfoResponse = 97,
        kSetupCommandType_SetPeripheralState = 98,
        kSetupCommandType_GetK3150ProgrammingStatus = 99,
        kSetupCommandType_GetK3150ProgrammingStatusResponse = 100,
        kSetupCommandType_MissingLampsReport = 105,
        /// <summary>
        /// The network commands start at 0, so default(SetupCommand) or a zeroed byte equals
        /// GenerateNewNetwork, a real command rather than an empty value.
        /// </summary>
        kSetupCommandType_GenerateNewNetwork = 0,
        kSetupCommandType_GenerateNewNetworkResponse = 1,
        kSetupCommandType_GetDevicesOnCurrentNetwork = 2,
        kSetupCommandType_GetDevicesOnCurrentNetworkLegacyResponse = 3,
        kSetupCommandType_JoinDeviceToNetwork = 4,
        kSetupCommandType_JoinOrUnjoinResponse = 5,
        kSetupCommandType_UnjoinDeviceFromNetwork = 6,
        kSetupCommandType_GetDevicesOnCurrentNetworkResponse = 7,
        /// <summary>
        /// The V2 devices response (104) sits far from the earlier
        /// GetDevicesOnCurrentNetworkResponse (7) and the legacy response (3). All three are
        /// distinct values that a reader must tell apart.
        /// </summary>
        kSetupCommandType_GetDevicesOnCurrentNetworkResponseV2 = 104,
        kSetupCommandType_JoinDeviceToNetworkNoGroup = 119,
        kSetupCommandType_MoveStagedDevices = 17,
        kSetupCommandType_SetLocalGroups = 19,
        kSetupCommandType_TemporaryUnjoinDeviceFromNetwork = 127,
        kSetupCommandType_TemporaryUnjoinDeviceToArbitraryNetwork = 221,
        kSetupCommandType_PCALJoinDeviceToNetwork = 11,
        kSetupCommandType_PCALJoinOrUnjoinResponse = 12,
        kSetupCommandType_PCALUnjoinDeviceFromNetwork = 13,
        kSetupCommandType_ForceMTORR = 8,
        kSetupCommandType_TriggerRouteRecord = 9,
        kSetupCommandType_EraseAddressTable = 16,
        kSetupCommandType_Identify = 20,
        kSetupCommandType_Unidentify = 21,
        kSetupCommandType_AddToKeyTable = 22,
        kSetupCommandType_AddToKeyTableResponse = 23,
        kSetupCommandType_GetDefaultChannel = 112,
        kSetupCommandType_GetDefaultChannelResponse = 113,
        kSetupCommandType_SetDefaultChannel = 114,
        kSetupCommandType_GetNetworkParams = 116,
        kSetupCommandType_GetNetworkParamsResponse = 117,
        kSetupCommandType_GetDefaultNetwork = 118,
        kSetupCommandType_SetMTORRInterval = 120,
        kSetupCommandType_SetEnableK3150PowerLimit = 208,
        kSetupCommandType_GetEnableK3150PowerLimit = 209,
        kSetupCommandType_GetEnableK3150PowerLimitResponse = 210,
        kSetupCommandType_SetSerialNumber = 211,
        kSetupCommandType_GetSerialNumber = 212,
        kSetupCommandType_GetSerialNumberResponse = 213,
        kSetupCommandType_GetAttachedDevices = 253,
        kSetupCommandType_GetAttachedDevicesResponse = 254,
        kSetupCommandType_SetLogical = 40,
        kSetupCommandType_TestTxRx = 224,
        kSetupCommandType_TestTxRxResponse = 225,
        kSetupCommandType_RadioTest = 226,
        kSetupCommandType_RadioTestResponse = 227,
        kSetupCommandType_SetTransmitPower = 246,
        kSetupCommandType_GetTransmitPower = 247,
        kSetupCommandType_GetTransmitPowerResponse = 248,
        kSetupCommandType_kNodetestRunTest = 252,
        kSetupCommandType_GetRadioMAC = 214,
        kSetupCommandType_GetRadioMACResponse = 215,
        kSetupCommandType_ResetIMXToDefaults = 216,
        kSetupCommandType_ShutdownBucksOverDebugI2C = 228,
        kSetupCommandType_TurnBucksRedOverDebugI2C = 229,
        kSetupCommandType_TurnBucksGreenOverDebugI2C = 230,
        kSetupCommandType_TurnBucksBlueOverDebugI2C = 14,
        kSetupCommandType_MessageSent = 231,
        kSetupCommandType_SetCalStage = 232,
        kSetupCommandType_GetCalStage = 233,
        kSetupCommandType_GetCalStageResponse = 234,
        kSetupCommandType_TurnBucksOnOverDebugI2C = 235,
        kSetupCommandType_BurnedInQuery = 236,
        kSetupCommandType_BurnedInQueryResponse = 237,
        kSetupCommandType_UnsafeSetBurnedIn = 238,
        kSetupCommandType_CheckOTP = 239,
        kSetupCommandType_CheckOTPResponse = 240,
        kSetupCommandType_GetBurnInSeconds = 241,
        kSetupCommandType_GetBurnInSecondsResponse = 242,
        kSetupCommandType_SetBurnInSeconds = 243,
        kSetupCommandType_GetPeripheralState = 244,
        kSetupCommandType_GetPeripheralStateResponse = 245,
        kSetupCommandType_SetColortuneEnable = 249,
        kSetupCommandType_GetColortuneEnable = 250,
        kSetupCommandType_GetColortuneEnableResponse = 251,
        /// <summary>
        /// Reset takes 255, the top of the one-byte range.
        /// </summary>
        kSetupCommandType_Reset = 255,
        kSetupCommandType_ResetK3150s = 217,
        kSetupCommandType_StopK3150UCs = 218,
        kSetupCommandType_SetVfCheckStatus = 190,
        /// <summary>
        /// The Vf check commands are split across the range: SetVfCheckStatus is 190, while the get
        /// and enable commands run from 32 to 37.
        /// </summary>
        kSetupCommandType_GetVfCheckStatus = 32,
        kSetupCommandType_GetVfCheckStatusResponse = 33,
        kSetupCommandType_SetEnableVfChecking = 34,
        kSetupCommandType_SetEnableVfCheckingResponse = 35,
        kSetupCommandType_GetEnableVfChecking = 36,
        kSetupCommandType_GetEnableVfCheckingResponse = 37,
        kSetupCommandType_GetRxCompDCOffset = 41,
        kSetupCommandType_GetRxCompDCOffsetResponse = 42,
        kSetupCommandType_SetRxCompDCOffset = 43,
        kSetupCommandType_SetRxCompDCOffsetResponse = 44,
        kSetupCommandType_GetRxCompPeakOffset = 45,
        kSetupCommandType_GetRxCompPeakOffsetResponse = 46,
        kSetupCommandType_SetRxCompPeakOffset = 47,
        kSetupCommandType_SetRxCompPeakOffsetResponse = 48,
        kSetupCommandType_GetMeasurePeakRxOffset = 49,
        kSetupCommandType_GetMeasurePeakRxOffsetResponse = 50,
        kSetupCommandType_SetMeasurePeakRxOffset = 51,
        kSetupCommandType_SetMeasurePeakRxOffsetResponse = 52,
        kSetupCommandType_GetCalTablePage = 57,
        kSetupCommandType_GetCalTablePageResponse = 58,
        kSetupCommandType_SetCalTablePage = 59,
        kSetupCommandType_SetCalTablePageResponse = 60,
        kSetupCommandType_EraseCalTable = 61,
        kSetupCommandType_EraseCalTableResponse = 62,
        kSetupCommandType_SetADCCompEnable = 128,
        kSetupCommandType_GetADCCompEnable = 129,
        kSetupCommandType_GetADCCompEnableResponse = 130,
        kSetupCommandType_SetRXCompEnable = 131,
        kSetupCommandType_GetRXCompEnable = 132,
        kSetupCommandType_GetRXCompEnableResponse = 133,
        kSetupCommandType_SetPowerLimit = 134,
        kSetupCommandType_GetPowerLimit = 135,
        kSetupCommandType_GetPowerLimitResponse = 136,
        kSetupCommandType_SetLumensLimit = 137,
        kSetupCommandType_GetLumensLimit = 138,
        kSetupCommandType_GetLumensLimitResponse = 139,
        kSetupCommandType_SetColorTuneRatios = 140,
        kSetupCommandType_GetColorTuneRatios = 141,
        kSetupCommandType_GetColorTuneRatiosResponse = 142,
        kSetupCommandType_GetMeasuredExpectedRadiance = 143,
        kSetupCommandType_GetMeasuredExpectedRadianceResponse = 144,
        kSetupCommandType_GetTargetxy = 145,
        kSetupCommandType_GetTargetxyResponse = 146,
        kSetupCommandType_SetLumensSafetyStepSize = 147,
        kSetupCommandType_GetLumensSafetyStepSize = 148,
        kSetupCommandType_GetLumensSafetyStepSizeResponse = 149,
        kSetupCommandType_SetPLLInitConfig = 150,
        kSetupCommandType_GetPLLInitConfig = 151,
        kSetupCommandType_GetPLLInitConfigResponse = 152,
        kSetupCommandType_SetPLLDTWOnly = 153,
        kSetupCommandType_GetPLLDTWOnly = 154,
        kSetupCommandType_GetPLLDTWOnlyResponse = 155,
        kSetupCommandType_SetPLLBrightnessSpline = 156,
        kSetupCommandType_GetPLLBrightnessSpline = 157,
        kSetupCommandType_GetPLLBrightnessSplineResponse = 158,
        kSetupCommandType_SetEmitterRev = 159,
        kSetupCommandType_GetEmitterRev = 160,
        kSetupCommandType_GetEmitterRevResponse = 161,
        kSetupCommandType_SetSoftOnScalars = 162,
        kSetupCommandType_GetSoftOnScalars = 163,
        kSetupCommandType_GetSoftOnScalarsResponse = 164,
        kSetupCommandType_GetCurrentPower = 168,
        kSetupCommandType_GetCurrentPowerResponse = 169,
        kSetupCommandType_GetACMagDetection = 170,
        kSetupCommandType_GetACMagDetectionResponse = 171,
        kSetupCommandType_SetACMagDetection = 172,
        kSetupCommandType_GetPCALMeasurements = 173,
        kSetupCommandType_GetPCALMeasurementsResponse = 174,
        kSetupCommandType_GetCalTableVersion = 175,
        kSetupCommandType_GetCalTableVersionResponse = 176,
        kSetupCommandType_SetCalTableVersion = 177,
        kSetupCommandType_GetCurrentOutputLumens = 178,
        kSetupCommandType_GetCurrentOutputLumensResponse = 179,
        kSetupCommandType_SetHeaterSettledTimer = 180,
        kSetupCommandType_GetHeaterSettledTimer = 181,
        kSetupCommandType_GetHeaterSettledTimerResponse = 182,
        kSetupCommandType_SetACDCOnTimeLimits = 187,
        kSetupCommandType_GetACDCOnTimeLimits = 188,
        kSetupCommandType_GetACDCOnTimeLimitsResponse = 189,
        kSetupCommandType_SetEmitterDetectorVfTolerance = 191,
        kSetupCommandType_GetEmitterDetectorVfTolerance = 192,
        kSetupCommandType_GetEmitterDetectorVfToleranceResponse = 193,
        kSetupCommandType_SetLumensChangedTolerance = 194,
        kSetupCommandType_GetLumensChangedTolerance = 195,
        kSetupCommandType_GetLumensChangedToleranceResponse = 196,
        kSetupCommandType_SetCCTestMode = 197,
        kSetupCommandType_GetCCTestMode = 198,
        kSetupCommandType_GetCCTestModeResponse = 199,
        kSetupCommandType_SetDisableUVLO = 200,
        kSetupCommandType_GetDisableUVLO = 201,
        kSetupCommandType_GetDisableUVLOResponse = 202,
        kSetupCommandType_SetMinTransitioningBrightness = 203,
        kSetupCommandType_GetMinTransitioningBrightness = 204,
        kSetupCommandType_GetMinTransitioningBrightnessResponse = 205,
        kSetupCommandType_SetHeaterSettledIndicator = 206,
        kSetupCommandType_GetHeaterSettledIndicator = 207,
        kSetupCommandType_GetHeaterSettledIndicatorResponse = 219,
        kSetupCommandType_SetLastMTPPage = 15,
        kSetupCommandType_GetLastMTPPage = 68,
        kSetupCommandType_GetLastMTPPageResponse = 69,
        kSetupCommandType_GetDimSettingsBackup = 24,
        kSetupCommandType_GetDimSettingsBackupResponse = 25,
        kSetupCommandType_GetPowerCycleCount = 26,
        kSetupCommandType_GetPowerCycleCountResponse = 27,
        kSetupCommandType_GetProvisioningState = 28,
        kSetupCommandType_GetProvisioningStateResponse = 29,
        kSetupCommandType_GetStagingNetwork = 30,
        kSetupCommandType_GetStagingNetworkResponse = 31,
        kSetupCommandType_KL15VersionInfo = 38,
        kSetupCommandType_KL15VersionResponse = 39,
        kSetupCommandType_SetColortuneData = 53,
        kSetupCommandType_GetColortuneData = 54,
        kSetupCommandType_GetColortuneDataResponse = 55,
        kSetupCommandType_UpdateLinearsWithStoredImage = 56,
        kSetupCommandType_SetLsnsPowerDetectThresholds = 165,
        kSetupCommandType_GetLsnsPowerDetectThresholds = 166,
        kSetupCommandType_GetLsnsPowerDetectThresholdsResponse = 167,
        kSetupCommandType_GetLsnsCount = 90,
        kSetupCommandType_GetLsnsCountResponse = 10,
        kSetupCommandType_GetLocalVersion = 64,
        kSetupCommandType_GetLocalVersionResponse = 65,
        kSetupCommandType_GetLocalRadioMAC = 66,
        kSetupCommandType_GetLocalRadioMACResponse = 67,
        kSetupCommandType_GetSatelliteParams = 70,
        kSetupCommandType_GetSatelliteParamsResponse = 71,
        kSetupCommandType_GetLocalNetworkParams = 72,
        kSetupCommandType_GetLocalNetworkParamsResponse = 73,
        kSetupCommandType_LocalLeaveNetwork = 74,
        kSetupCommandType_LocalSetDefaultChannel = 75,
        kSetupCommandType_QueryEmberGPIO = 76,
        kSetupCommandType_QueryEmberGPIOResponse = 77,
        kSetupCommandType_GetPAConfig = 111,
        kSetupCommandType_GetPAConfigResponse = 94,
        kSetupCommandType_SetAntenna = 95,
        kSetupCommandType_DisableMTORRs = 78,
        kSetupCommandType_ControllerInfoReport = 183,
        kSetupCommandType_ReestablishRoute = 126,
        kSetupCommandType_SetLearnedLineSenseLevel = 101,
        kSetupCommandType_DeviceFamilyType = 102,
        kSetupCommandType_DeviceFamilyTypeResponse = 103,
        kSetupCommandType_EmberSPIDebugCommand = 106,
        /// <summary>
        /// The network a device falls back to (the reply to GetDefaultNetwork, laid out as
        /// GetNetworkParamsResponse), and a device's network parameters written and then committed
        /// (the network as AddToKeyTable carries it).
        /// </summary>
        kSetupCommandType_GetDefaultNetworkResponse = 107,
        kSetupCommandType_SetNetworkParameters = 108,
        kSetupCommandType_CommitNetworkParameters = 109,
        // 004's StatusResponseHandler2 and its subclasses (callbacks.cs): the firmware transfer replies they
        // take (a page's status, a page's end with its block map, the transfer's end).
        SetupPageStatus = kSetupCommandType_BeginFirmwareFileTransferPageResponse,
        SetupFirmwareVersion = kSetupCommandType_EndFirmwareFileTransferPageResponse,
        SetupAction = kSetupCommandType_EndFirmwareFileTransferResponse
    }

    /// <summary>
    /// Members without an initializer count on from the previous one: Scene 1, SceneStep 2, Loop 3,
    /// Cct 4, DimmingProfileScene 6, SceneWithDim 8, PlayContent 10, Trace 11, Sals 12, DmxScene
    /// 13, DmxSceneStep 14, KeypadCommand 17, then DmxMode 18 through ContentPointer 24. The 0
    /// value is the default.
    /// </summary>
    public enum ShowInstructionType
    {
        kShowInstructionType_Scene = 1,
        kShowInstructionType_SceneStep,
        kShowInstructionType_Loop,
        kShowInstructionType_Cct,
        kShowInstructionType_DimmingProfileScene = 6,
        kShowInstructionType_SceneWithDim = 8,
        kShowInstructionType_PlayContent = 10,
        kShowInstructionType_Trace,
        kShowInstructionType_Sals,
        kShowInstructionType_DmxScene,
        kShowInstructionType_DmxSceneStep,
        /// <summary>
        /// Inserting a member anywhere from KeypadCommand to ContentPointer without an explicit
        /// value would shift every later type by one. The gaps 5, 7, 9, 15 and 16 carry no name.
        /// </summary>
        kShowInstructionType_KeypadCommand = 17,
        kShowInstructionType_DmxMode,
        kShowInstructionType_SetTT,
        kShowInstructionType_GenericStep,
        kShowInstructionType_SceneWithMb,
        kShowInstructionType_DimmingProfileSceneWithMb,
        kShowInstructionType_RemoteShow,
        kShowInstructionType_ContentPointer,
        // 004's ContentDataHandler: the end of a show (no instruction type of this protocol is 0).
        SHOW_END_END = 0
    }

    /// <summary>
    /// NoOptions is 0 and ForceNewTimestamp is 1, so the default stores without forcing a new
    /// timestamp.
    /// </summary>
    public enum StoreTimestampOptions
    {
        kStoreTimestampResponse_NoOptions,
        kStoreTimestampResponse_ForceNewTimestamp
    }

    public enum StoreTimestampResponseStatus
    {
        kStoreTimestampResponse_Success,
        kStoreTimestampResponse_TimestampMismatch,
        kStoreTimestampResponse_Error,
        // Aliases of members above.
        Success = kStoreTimestampResponse_Success,
        /// <summary>
        /// Success and success differ only in case. C# treats them as distinct identifiers, and
        /// Enum.Parse with ignoreCase set resolves either spelling to value 0.
        /// </summary>
        success = kStoreTimestampResponse_Success
    }

    /// <summary>
    /// OK is 0 and each failure takes 1 through 6 in declaration order. XML_REQUEST_ERROR equals
    /// only 6, so an equality test against it misses failures 1 to 5, while a test for "not OK"
    /// catches all six.
    /// </summary>
    public enum StoreXMLSubtreeDataResponseStatus
    {
        kStoreXMLSubtreeDataResponse_OK,
        kStoreXMLSubtreeDataResponse_TotalLengthTooBig,
        kStoreXMLSubtreeDataResponse_TotalLengthMismatch,
        kStoreXMLSubtreeDataResponse_OffsetError,
        kStoreXMLSubtreeDataResponse_MissingData,
        kStoreXMLSubtreeDataResponse_ConfigStorageError,
        kStoreXMLSubtreeDataResponse_InvalidXMLFormat,
        // 004's SubtreeDataHandler: a store that failed.
        XML_REQUEST_ERROR = kStoreXMLSubtreeDataResponse_InvalidXMLFormat
    }

    /// <summary>
    /// SendResponse is 0, so a zeroed or default value asks for a response; SuppressResponse is 1.
    /// </summary>
    public enum SuppressResponse
    {
        kPacket_SendResponse,
        kPacket_SuppressResponse
    }

    /// <summary>
    /// input is 0 and output is 1; the aliases below add no new values.
    /// </summary>
    public enum TAIOChannelDirection
    {
        kAIOChannelDirection_input,
        kAIOChannelDirection_output,
        // 008's AnalogCommandBuilder.
        eAIO_Input = kAIOChannelDirection_input,
        eAIO_Output = kAIOChannelDirection_output
    }

    /// <summary>
    /// The channel kinds take 0 through 14 in declaration order, none being 0 and so also the
    /// default.
    /// </summary>
    public enum TAIOChannelFixture
    {
        kAIOChannelFixture_none,
        kAIOChannelFixture_i,
        kAIOChannelFixture_r,
        kAIOChannelFixture_g,
        kAIOChannelFixture_b,
        kAIOChannelFixture_w,
        kAIOChannelFixture_cct,
        kAIOChannelFixture_duv,
        kAIOChannelFixture_resetTimer,
        kAIOChannelFixture_binaryDigit,
        kAIOChannelFixture_scaledValue,
        kAIOChannelFixture_masterIntensity,
        kAIOChannelFixture_x,
        kAIOChannelFixture_y,
        kAIOChannelFixture_vibrancy,
        // 008's AnalogCommandBuilder: what a channel of an analog profile is. A port of a trigger-style
        // input is one binary digit of its trigger (its first channel and its place, the port offset);
        // a photocell's and an emergency light's input resets on a timer; the others carry no payload.
        eAIO_Unconfigured = kAIOChannelFixture_none,
        eAIO_Dim = kAIOChannelFixture_i,
        eAIO_Trigger = kAIOChannelFixture_i,
        eAIO_Channel1 = kAIOChannelFixture_r,
        eAIO_Channel2 = kAIOChannelFixture_g,
        eAIO_Channel3 = kAIOChannelFixture_b,
        eAIO_Channel4 = kAIOChannelFixture_w,
        eAIO_Switch = kAIOChannelFixture_masterIntensity,
        /// <summary>
        /// Several pairs share a value: Dim and Trigger are both 1, Switch and Scene both 11, and
        /// Photocell and Emergency both 8. A value cast back from a byte cannot say which of the
        /// paired names was used. Level is 9, the binary-digit channel.
        /// </summary>
        eAIO_Scene = kAIOChannelFixture_masterIntensity,
        eAIO_Level = kAIOChannelFixture_binaryDigit,
        eAIO_Photocell = kAIOChannelFixture_resetTimer,
        eAIO_Emergency = kAIOChannelFixture_resetTimer
    }

    /// <summary>
    /// The interfaces take 0 to 5. The aliases below map onto 0 to 4 in order, one each, and
    /// momentaryOutput (5) has no alias.
    /// </summary>
    public enum TAIOChannelInterface
    {
        kAIOChannelInterface_010VBallastMode,
        kAIOChannelInterface_010VConsoleMode,
        kAIOChannelInterface_024V,
        kAIOChannelInterface_contactClosure,
        kAIOChannelInterface_contactClosure020V,
        kAIOChannelInterface_momentaryOutput,
        // 008's AnalogCommandBuilder, by the attributes each interface's channel carries: a 0-10 V
        // channel sinking (ballast) or sourcing (console) its current and a contact-closure input (on
        // the 0-24 V interface) carry none; a DALI channel and a trigger input carry their thresholds
        // (a ganged output's on and off voltages).
        eAIO_Sink = kAIOChannelInterface_010VBallastMode,
        eAIO_Source = kAIOChannelInterface_010VConsoleMode,
        eAIO_ContactClosure = kAIOChannelInterface_024V,
        eAIO_DALI = kAIOChannelInterface_contactClosure,
        eAIO_Trigger = kAIOChannelInterface_contactClosure020V
    }

    /// <summary>
    /// The fixture kinds take 0 to 17. binaryDigit is 8 and resetTimer is 9 here, the reverse of
    /// TAIOChannelFixture (resetTimer 8, binaryDigit 9), so a value of one enum cannot simply be
    /// cast to the other.
    /// </summary>
    public enum TAIOFixture
    {
        kAIOFixture_none,
        kAIOFixture_i,
        kAIOFixture_rgb,
        kAIOFixture_rgbi,
        kAIOFixture_rgbw,
        kAIOFixture_cct,
        kAIOFixture_ccti,
        kAIOFixture_cctduvi,
        kAIOFixture_binaryDigit,
        kAIOFixture_resetTimer,
        kAIOFixture_scaledValue,
        kAIOFixture_masterIntensity,
        kAIOFixture_XYIVibrancy,
        kAIOFixture_cctDuvIVibrancy,
        kAIOFixture_cctIVibrancy,
        kAIOFixture_cctVibrancy,
        kAIOFixture_IVibrancy,
        kAIOFixture_vibrancy
    }

    /// <summary>
    /// low is 0 and high is 1; SequenceValue names 1 again.
    /// </summary>
    public enum TAIOResetValue
    {
        kAIOResetValue_low,
        kAIOResetValue_high,
        // 008's AnalogCommandBuilder: a photocell's input resets to its high value.
        SequenceValue = kAIOResetValue_high
    }

    /// <summary>
    /// Each set command is even and its get is the next odd value: setStepSize 0 with getStepSize
    /// 1, through setAnalogInputScaling 6 with getAnalogInputScaling 7.
    /// </summary>
    public enum TAnalogSettingsCommand
    {
        kAnalogSettingsCommand_setStepSize,
        kAnalogSettingsCommand_getStepSize,
        kAnalogSettingsCommand_setSamplePeriod,
        kAnalogSettingsCommand_getSamplePeriod,
        kAnalogSettingsCommand_setGangedPortSettings,
        kAnalogSettingsCommand_getGangedPortSettings,
        kAnalogSettingsCommand_setAnalogInputScaling,
        kAnalogSettingsCommand_getAnalogInputScaling
    }

    /// <summary>
    /// The single member is 0, so it is also the default.
    /// </summary>
    public enum TArtNetConfigurationType
    {
        kArtNetConfig_artdmx
    }

    /// <summary>
    /// Each request opcode is even and its response is the next odd one, from clearFWUpdateToken
    /// 0/1 to heartbeatStateQuery 10/11. So opcode &amp; 1 is 1 exactly for the responses.
    /// </summary>
    public enum TAuxBoardCommandOpcode
    {
        kAuxBoardCommandOpcode_clearFWUpdateToken,
        kAuxBoardCommandOpcode_clearFWUpdateTokenResponse,
        kAuxBoardCommandOpcode_setN2TestModeToken,
        kAuxBoardCommandOpcode_setN2TestModeTokenResponse,
        kAuxBoardCommandOpcode_getFWUpdateToken,
        kAuxBoardCommandOpcode_getFWUpdateTokenResponse,
        kAuxBoardCommandOpcode_getN2TestModeToken,
        kAuxBoardCommandOpcode_getN2TestModeTokenResponse,
        kAuxBoardCommandOpcode_disableHeartbeat,
        kAuxBoardCommandOpcode_disableHeartbeatResponse,
        kAuxBoardCommandOpcode_heartbeatStateQuery,
        kAuxBoardCommandOpcode_heartbeatStateQueryResponse
    }

    /// <summary>
    /// ok is 0 and i2cError is 1, so a default status reads as ok.
    /// </summary>
    public enum TAuxBoardCommandStatus
    {
        kAuxBoardCommandStatus_ok,
        kAuxBoardCommandStatus_i2cError
    }

    public enum TAuxBoardCommandType
    {
        kAuxBoardCommandType_i2cMessage,
        kAuxBoardCommandType_n2Message
    }

    /// <summary>
    /// inProgress is 0, success 1 and failed 2; Failed is only a second name for 2.
    /// </summary>
    public enum TAuxBoardFWUpdateStatus
    {
        kAuxBoardFWUpdateStatus_inProgress,
        kAuxBoardFWUpdateStatus_success,
        kAuxBoardFWUpdateStatus_failed,
        // Aliases of members above.
        Failed = kAuxBoardFWUpdateStatus_failed
    }

    /// <summary>
    /// The states are numbered 0 to 12 in declaration order, so kNotRunning is 0 and the default.
    /// Reordering the list would change the number every later state carries.
    /// </summary>
    public enum TBistFSM
    {
        kNotRunning,
        kBistComplete,
        kFeedbackOff,
        kStopUC,
        kConfigureTrimSettings,
        kDisableLockDetectors,
        kConfigureVCO,
        kConfigureClock,
        kStartBist,
        kPollingBist,
        kLampOff,
        kRecoverPrimary,
        kRecoverSecondary
    }

    /// <summary>
    /// The only opcode is 1 and 0 has no name, so default(TBurnInOpcode) matches no opcode.
    /// </summary>
    public enum TBurnInOpcode
    {
        kBurnInOpcode_ForceRadioState = 1
    }

    /// <summary>
    /// coldOrHot is 0 and warm is 1.
    /// </summary>
    public enum TCalType
    {
        kCalType_coldOrHot,
        kCalType_warm
    }

    /// <summary>
    /// The token states take 0 to 3, and TokenErrorState is pinned at 255, so 4 to 254 are unnamed
    /// and a default value reads as TokenUnassigned.
    /// </summary>
    public enum TColortuneGainState
    {
        ColortuneGainToken_TokenUnassigned,
        ColortuneGainToken_FieldMigration,
        ColortuneGainToken_TokenSet,
        ColortuneGainToken_ForcedOverride,
        ColortuneGainToken_TokenErrorState = 255
    }

    /// <summary>
    /// The diagnostic codes take 0, 1 and 2 in declaration order.
    /// </summary>
    public enum TDCDiagnosticCommandCode
    {
        kDCDiagnosticCommandCode_GetButtonPushedMask,
        kDCDiagnosticCommandCode_ResetButtonPushedMask,
        kDCDiagnosticCommandCode_GetTriacProductionInfo
    }

    /// <summary>
    /// relay is 0 and noRelay is 1.
    /// </summary>
    public enum TDMXInputPayloadType
    {
        kDMXInputPayloadType_relay,
        kDMXInputPayloadType_noRelay
    }

    /// <summary>
    /// ok is 0, noConnection 1 and error 2, so a zeroed status reads as ok.
    /// </summary>
    public enum TDMXInputStatus
    {
        kDMXInputStatus_ok,
        kDMXInputStatus_noConnection,
        kDMXInputStatus_error
    }

    public enum TDMXPacketMode
    {
        kDMXPacketMode_fragmented,
        kDMXPacketMode_single
    }

    /// <summary>
    /// The five termination options take 0 to 4. The combined set/reset-and-listen options are
    /// separate values 3 and 4, not ORs of the single options.
    /// </summary>
    public enum TDMXTerminationOptions
    {
        kDMXTerminationOptions_listenToTheSwitch,
        kDMXTerminationOptions_setTermination,
        kDMXTerminationOptions_resetTermination,
        kDMXTerminationOptions_setTermAndListenToTheSwitch,
        kDMXTerminationOptions_resetTermAndListenToTheSwitch
    }

    public enum TDMXTerminationState
    {
        kDMXTerminationState_set,
        kDMXTerminationState_reset
    }

    /// <summary>
    /// slave is 0, master 1 and none 2, so default(TDMXType) is slave, not none.
    /// </summary>
    public enum TDMXType
    {
        kDMXType_slave,
        kDMXType_master,
        kDMXType_none
    }

    /// <summary>
    /// reverse is 0 and forward is 1.
    /// </summary>
    public enum TDimmerPhaseMode
    {
        kDimmerPhaseMode_reverse,
        kDimmerPhaseMode_forward
    }

    /// <summary>
    /// The two header kinds are 0 and 1.
    /// </summary>
    public enum TDistributedControllerConfigHeader
    {
        kDistributedControllerHeader_HardwareConfig_ver1,
        kDistributedControllerHeader_TriacConfig_ver1
    }

    /// <summary>
    /// kBurningIn is 0, kBurnInSuccess 1, kBurnInFail 2 and kUnknown 255, so a zeroed state reads
    /// as burning in rather than unknown.
    /// </summary>
    public enum TEBIState
    {
        kBurningIn,
        kBurnInSuccess,
        kBurnInFail,
        kUnknown = 255
    }

    public enum TEmergencyCfg
    {
        kEmergencyCfg_off,
        kEmergencyCfg_broadcast,
        kEmergencyCfg_gphyOnly
    }

    /// <summary>
    /// The states take 0 to 4 in declaration order; Open is 4 (enterSat) and Closed is 3 (exitSat).
    /// </summary>
    public enum TEmergencyState
    {
        kEmergencyState_exitLamp,
        kEmergencyState_enterLamp,
        kEmergencyState_beacon,
        kEmergencyState_exitSat,
        kEmergencyState_enterSat,
        // 008's AnalogCommandBuilder: a satellite's emergency input opening enters the emergency
        // state, closing leaves it.
        Open = kEmergencyState_enterSat,
        Closed = kEmergencyState_exitSat
    }

    /// <summary>
    /// disable is 0 and enable is 1.
    /// </summary>
    public enum TEnableOrDisableConfigFile
    {
        kEnableOrDisableConfigFile_disable,
        kEnableOrDisableConfigFile_enable
    }

    /// <summary>
    /// Disable is 1 and Enable is 2, with no member at 0. default(TEnableOrDisableLegacyEnum) is
    /// therefore an unnamed value, unlike TEnableOrDisableConfigFile, where disable is 0.
    /// </summary>
    public enum TEnableOrDisableLegacyEnum
    {
        kEnableOrDisableLegacyEnum_Disable = 1,
        kEnableOrDisableLegacyEnum_Enable = 2
    }

    /// <summary>
    /// The colors take 0 to 11 in declaration order, startup being 0 and the default.
    /// </summary>
    public enum TErrorColor
    {
        kErrorColor_startup,
        kErrorColor_red,
        kErrorColor_turquoise,
        kErrorColor_magenta,
        kErrorColor_green,
        kErrorColor_yellow,
        kErrorColor_darkBlue,
        kErrorColor_christmas,
        kErrorColor_default,
        kErrorColor_hardwareFault,
        kErrorColor_actionReadyTimeout,
        kErrorColor_blueLowOutput
    }

    /// <summary>
    /// The opcodes take 0 to 3 in declaration order.
    /// </summary>
    public enum TErrorIndicatorOpcode
    {
        kErrorIndicatorOpcode_setEnableToken,
        kErrorIndicatorOpcode_setProvisionedToken,
        kErrorIndicatorOpcode_changeToErrorColor,
        kErrorIndicatorOpcode_blinkIndicatorLight
    }

    /// <summary>
    /// OK is 0, nmkNotReceived 1 and tooManyLinears 2 implicitly, then explicit powers of two from
    /// 4 to 64. Each error is its own bit and several can be ORed, for example 1 | 16 = 17. Without
    /// [Flags], ToString of 17 gives "17".
    /// </summary>
    public enum TErrorIndicatorState
    {
        kErrorIndicatorState_OK,
        kErrorIndicatorState_nmkNotReceived,
        kErrorIndicatorState_tooManyLinears,
        kErrorIndicatorState_didNotJoinGreenphyNetwork = 4,
        kErrorIndicatorState_noGreenphyReturnPath = 8,
        kErrorIndicatorState_acmain_out_of_phase = 16,
        kErrorIndicatorState_duplicatePosition = 32,
        kErrorIndicatorState_brownout = 64
    }

    /// <summary>
    /// kExists_no is 0 and kExists_yes is 1; TExistsNo is a second name for 0.
    /// </summary>
    public enum TExists
    {
        kExists_no,
        kExists_yes,
        // 004's ExistsStatusHandler: a device that does not exist.
        TExistsNo = kExists_no
    }
}
