/*
 * Frames setup-protocol messages as a command code followed by an optional payload whose concrete
 * type depends on the command. Encoding writes the command through EnumCodec and then lets the
 * payload write itself, with MessageLength giving the byte count that Serialize uses to size a
 * fresh buffer. Decoding reads the command first, asks CreatePayload for an empty payload object
 * of the matching type, and lets that object read the following bytes, so the command must be
 * known before any payload bytes are touched. The many As* properties are typed views of the one
 * stored payload, and each returns null when the stored object is of another type.
 */
using SetupCommand = EnumCodec.SetupCommand;

public class SetupMessage : IMessageSerializer, IChunkCodec
{
	/// <summary>
	/// Set by ReadMessage through an out argument, by the two-argument constructor or by the
	/// Command setter. On writing, it decides the leading bytes, and on reading, it decides which
	/// payload type CreatePayload builds.
	/// </summary>
	private SetupCommand mCommand;
	/// <summary>
	/// The single payload object behind Payload and every As* view. Null means the message is
	/// command only and adds no bytes to MessageLength or WriteMessage.
	/// </summary>
	private IMatrixSerializer mVariantMessage;

	/// <summary>
	/// Setting Command does not rebuild Payload. A message built for one command and then given
	/// another keeps its old payload object, so set both together before writing.
	/// </summary>
	public SetupCommand Command { get { return mCommand; } set { mCommand = value; } }
	/// <summary>
	/// Accepts any IMatrixSerializer, including null. ReadMessage replaces it only when
	/// CreatePayload returns an object for the command it read.
	/// </summary>
	public IMatrixSerializer Payload { get { return mVariantMessage; } set { mVariantMessage = value; } }

	/// <summary>
	/// Each As* property is a plain as-cast of the stored payload, so it returns null when Payload
	/// is null or of another type, and it never looks at Command. UIntValue3 is built for both
	/// GetHeaterSettledTimerResponse and SetHeaterSettledTimer, so this view and
	/// AsHeaterSettledTimerAlt return the same object for either command.
	/// </summary>
	public UIntValue3 AsHeaterSettledTimer { get { return mVariantMessage as UIntValue3; } }
	/// <summary>
	/// ByteValueMessage2 is the payload for sixteen flag commands in CreatePayload, from
	/// GetHeaterSettledIndicatorResponse to GetEnableK3150PowerLimitResponse. This view and every
	/// other AsEnableFlag* view return the same object for any of them, so Command must be checked
	/// to know which flag it holds.
	/// </summary>
	public ByteValueMessage2 AsEnableFlag { get { return mVariantMessage as ByteValueMessage2; } }
	/// <summary>
	/// Only GetPCALMeasurementsResponse builds NestedRecordFive.
	/// </summary>
	public NestedRecordFive AsPcalMeasurements { get { return mVariantMessage as NestedRecordFive; } }
	public ByteValueMessage2 AsEnableFlagAlt { get { return mVariantMessage as ByteValueMessage2; } }
	public ByteValueMessage2 AsEnableFlagSecond { get { return mVariantMessage as ByteValueMessage2; } }
	/// <summary>
	/// UIntCounter is shared by GetBurnInSecondsResponse and SetBurnInSeconds, and both views
	/// return the same reference.
	/// </summary>
	public UIntCounter AsBurnInSeconds { get { return mVariantMessage as UIntCounter; } }
	public UIntCounter AsBurnInSecondsAlt { get { return mVariantMessage as UIntCounter; } }
	/// <summary>
	/// UIntCode2 serves nine commands in CreatePayload: PLL init config, AC/DC on-time limits,
	/// power limit, lumens limit and current power. Every AsLimitValues* view and AsCurrentPower
	/// casts to it, so all of them return the same object whatever the command.
	/// </summary>
	public UIntCode2 AsLimitValues { get { return mVariantMessage as UIntCode2; } }
	public UIntCode2 AsLimitValuesAlt { get { return mVariantMessage as UIntCode2; } }
	/// <summary>
	/// Built only when reading SetLearnedLineSenseLevel. No response case decodes into
	/// UIntValueMessage.
	/// </summary>
	public UIntValueMessage AsLearnedLineSenseLevel { get { return mVariantMessage as UIntValueMessage; } }

	/// <summary>
	/// The request, the response and the V2 response of GetDevicesOnCurrentNetwork each build a
	/// different type. A V2 reply is read through AsDevicesOnNetworkResponseV2, not through
	/// AsDevicesOnNetworkResponse.
	/// </summary>
	public LampStateMessage2 AsDevicesQuery { get { return mVariantMessage as LampStateMessage2; } }
	public DeviceRecord2 AsDevicesOnNetworkResponse { get { return mVariantMessage as DeviceRecord2; } }
	public DeviceDescriptor2 AsDevicesOnNetworkResponseV2 { get { return mVariantMessage as DeviceDescriptor2; } }

	/// <summary>
	/// LampStateRecord3 is built for both JoinDeviceToNetwork and PCALJoinDeviceToNetwork, and
	/// LampStateEntry2 for both unjoin commands. These views and their Alt twins therefore cannot
	/// tell the PCAL variant from the plain one; only Command can.
	/// </summary>
	public LampStateRecord3 AsJoinNetworkRequest { get { return mVariantMessage as LampStateRecord3; } }
	public FlaggedLampState AsJoinNetworkNoGroupRequest { get { return mVariantMessage as FlaggedLampState; } }
	public LampStateEntry2 AsUnjoinNetworkRequest { get { return mVariantMessage as LampStateEntry2; } }

	/// <summary>
	/// Identify builds LampTarget and GetVersionInfoResponse builds WrapperRecord, and no other
	/// case builds either type.
	/// </summary>
	public LampTarget AsIdentifyRequest { get { return mVariantMessage as LampTarget; } }
	public WrapperRecord AsVersionInfoResponse { get { return mVariantMessage as WrapperRecord; } }

	/// <summary>
	/// The two directions of peripheral state use different types. SetPeripheralState builds
	/// PeripheralStateMessage, while GetPeripheralStateResponse builds PeripheralStateValue, which
	/// is read through AsPeripheralStateResponse.
	/// </summary>
	public PeripheralStateMessage AsPeripheralStateRequest { get { return mVariantMessage as PeripheralStateMessage; } }

	/// <summary>
	/// CalStageValue is shared by SetCalStage and GetCalStageResponse.
	/// </summary>
	public CalStageValue AsCalStage { get { return mVariantMessage as CalStageValue; } }
	public CalStageValue AsCalStageAlt { get { return mVariantMessage as CalStageValue; } }

	/// <summary>
	/// ByteIndex is built for BurnedInQueryResponse and UnsafeSetBurnedIn, and AsBurnedInStateAlt
	/// is the same cast.
	/// </summary>
	public ByteIndex AsBurnedInState { get { return mVariantMessage as ByteIndex; } }
	public ByteValueMessage2 AsEnableFlagThird { get { return mVariantMessage as ByteValueMessage2; } }
	public ByteValueMessage2 AsEnableFlagFourth { get { return mVariantMessage as ByteValueMessage2; } }
	/// <summary>
	/// FixedByteArray serves GetSerialNumberResponse and SetSerialNumber. Its size on the wire is
	/// whatever its own MatrixLength reports.
	/// </summary>
	public FixedByteArray AsSerialNumber { get { return mVariantMessage as FixedByteArray; } }
	public FixedByteArray AsSerialNumberAlt { get { return mVariantMessage as FixedByteArray; } }

	public PeripheralStateValue AsPeripheralStateResponse { get { return mVariantMessage as PeripheralStateValue; } }
	/// <summary>
	/// UShortCode is shared by SetEmitterRev and GetEmitterRevResponse.
	/// </summary>
	public UShortCode AsEmitterRev { get { return mVariantMessage as UShortCode; } }
	public UShortCode AsEmitterRevAlt { get { return mVariantMessage as UShortCode; } }

	/// <summary>
	/// Only GetLsnsCountResponse builds UShortValueMessage2.
	/// </summary>
	public UShortValueMessage2 AsLsnsCountResponse { get { return mVariantMessage as UShortValueMessage2; } }

	public ByteValueMessage2 AsEnableFlagFifth { get { return mVariantMessage as ByteValueMessage2; } }
	public ByteValueMessage2 AsEnableFlagSixth { get { return mVariantMessage as ByteValueMessage2; } }
	public ByteValueMessage2 AsEnableFlagSeventh { get { return mVariantMessage as ByteValueMessage2; } }
	public ByteValueMessage2 AsEnableFlagEighth { get { return mVariantMessage as ByteValueMessage2; } }

	/// <summary>
	/// UIntMeasure is shared by SetVfCheckStatus and GetVfCheckStatusResponse.
	/// </summary>
	public UIntMeasure AsVfCheckStatus { get { return mVariantMessage as UIntMeasure; } }
	public UIntMeasure AsVfCheckStatusAlt { get { return mVariantMessage as UIntMeasure; } }
	public UIntCode2 AsLimitValuesThird { get { return mVariantMessage as UIntCode2; } }
	public UIntCode2 AsLimitValuesFourth { get { return mVariantMessage as UIntCode2; } }

	/// <summary>
	/// NestedRecordFour is built for both GetACMagDetectionResponse and SetACMagDetection.
	/// </summary>
	public NestedRecordFour AsAcMagDetection { get { return mVariantMessage as NestedRecordFour; } }
	public NestedRecordFour AsAcMagDetectionAlt { get { return mVariantMessage as NestedRecordFour; } }

	public StatusMessage3 AsGenerateNetworkRequest { get { return mVariantMessage as StatusMessage3; } }
	public PayloadMessage AsGenerateNetworkResponse { get { return mVariantMessage as PayloadMessage; } }
	public EuiAddressMessage AsReestablishRouteRequest { get { return mVariantMessage as EuiAddressMessage; } }
	public DeviceIdentity2 AsDevicesOnNetworkLegacyResponse { get { return mVariantMessage as DeviceIdentity2; } }

	public ReservedRecord AsTemporaryUnjoinRequest { get { return mVariantMessage as ReservedRecord; } }
	/// <summary>
	/// CreatePayload also builds HeaderRecord4 for AddToKeyTable, SetNetworkParameters and
	/// CommitNetworkParameters. This is the only view of that type, so it is the one to use for
	/// those commands too.
	/// </summary>
	public HeaderRecord4 AsTemporaryUnjoinArbitraryRequest { get { return mVariantMessage as HeaderRecord4; } }
	public ShortValue AsLogicalSetting { get { return mVariantMessage as ShortValue; } }

	/// <summary>
	/// TaggedRecord3 is built for both GetNetworkParamsResponse and GetDefaultNetworkResponse.
	/// </summary>
	public TaggedRecord3 AsNetworkParamsResponse { get { return mVariantMessage as TaggedRecord3; } }
	/// <summary>
	/// StatusRecord6 is built for JoinOrUnjoinResponse and PCALJoinOrUnjoinResponse, and
	/// AsJoinOrUnjoinResponseAlt is the same cast.
	/// </summary>
	public StatusRecord6 AsJoinOrUnjoinResponse { get { return mVariantMessage as StatusRecord6; } }

	/// <summary>
	/// The firmware views follow the firmware cases in CreatePayload: begin file, begin page,
	/// block, end page, end file, then the commits. Each of those requests and responses builds its
	/// own type.
	/// </summary>
	public DeviceDescriptorMessage AsBeginFirmwareFileTransfer { get { return mVariantMessage as DeviceDescriptorMessage; } }
	public ModeByteMessage AsBeginFirmwareFileTransferResponse { get { return mVariantMessage as ModeByteMessage; } }

	public PacketHeader3 AsBeginPageTransfer { get { return mVariantMessage as PacketHeader3; } }
	public StatusPacket AsBeginPageTransferResponse { get { return mVariantMessage as StatusPacket; } }

	/// <summary>
	/// DataPacket3 is built only for FirmwareFileTransferBlock, and no response case is paired with
	/// it.
	/// </summary>
	public DataPacket3 AsFirmwareBlock { get { return mVariantMessage as DataPacket3; } }

	public ControlPacket AsEndPageTransfer { get { return mVariantMessage as ControlPacket; } }
	public KeyedPacket AsEndPageTransferResponse { get { return mVariantMessage as KeyedPacket; } }

	public VersionPacket AsEndFileTransfer { get { return mVariantMessage as VersionPacket; } }
	public TaggedPacket AsEndFileTransferResponse { get { return mVariantMessage as TaggedPacket; } }

	/// <summary>
	/// Each commit command has its own request type. Only the store-image and publishing-propagator
	/// commits have response cases.
	/// </summary>
	public RangePacket AsCommitFirmwareUpdate { get { return mVariantMessage as RangePacket; } }
	public EnvelopePacket AsCommitStoreImage { get { return mVariantMessage as EnvelopePacket; } }
	public ByteValue8 AsCommitStoreImageResponse { get { return mVariantMessage as ByteValue8; } }

	public UIntValue2 AsCommitPublishingPropagator { get { return mVariantMessage as UIntValue2; } }
	public ByteCode2 AsCommitPublishingPropagatorResponse { get { return mVariantMessage as ByteCode2; } }

	/// <summary>
	/// Only the response side of K3150 programming status and of TestTxRx has a case in
	/// CreatePayload.
	/// </summary>
	public CompoundHeader AsK3150ProgrammingStatusResponse { get { return mVariantMessage as CompoundHeader; } }
	public ExtendedAddressMessage AsTestTxRxResponse { get { return mVariantMessage as ExtendedAddressMessage; } }

	/// <summary>
	/// SignedByteMessage is shared by SetTransmitPower and GetTransmitPowerResponse.
	/// </summary>
	public SignedByteMessage AsTransmitPower { get { return mVariantMessage as SignedByteMessage; } }
	public SignedByteMessage AsTransmitPowerAlt { get { return mVariantMessage as SignedByteMessage; } }
	/// <summary>
	/// CheckOTP and its response differ: the request builds UShortValue2 and the reply builds
	/// OtpStatusValue.
	/// </summary>
	public UShortValue2 AsCheckOtp { get { return mVariantMessage as UShortValue2; } }
	public OtpStatusValue AsCheckOtpResponse { get { return mVariantMessage as OtpStatusValue; } }

	/// <summary>
	/// SetDefaultChannel builds ControlByteMessage and GetDefaultChannelResponse builds
	/// ByteMessage2. LocalSetDefaultChannel builds a third type, ByteValue9, read through
	/// AsLocalSetDefaultChannel.
	/// </summary>
	public ControlByteMessage AsSetDefaultChannel { get { return mVariantMessage as ControlByteMessage; } }
	public ByteMessage2 AsDefaultChannelResponse { get { return mVariantMessage as ByteMessage2; } }

	/// <summary>
	/// Each view from here through AsStagingNetworkResponse matches a single case in CreatePayload.
	/// </summary>
	public ChildContainerField AsNodetestRunTest { get { return mVariantMessage as ChildContainerField; } }
	public StatusMessage4 AsAddToKeyTableResponse { get { return mVariantMessage as StatusMessage4; } }
	public Bytes16Message AsDimSettingsBackupResponse { get { return mVariantMessage as Bytes16Message; } }
	public UShortMessage AsPowerCycleCountResponse { get { return mVariantMessage as UShortMessage; } }
	public ProvisioningStateMessage AsProvisioningStateResponse { get { return mVariantMessage as ProvisioningStateMessage; } }
	public SubRecordMessage AsStagingNetworkResponse { get { return mVariantMessage as SubRecordMessage; } }

	/// <summary>
	/// Eui64Record belongs to GetRadioMACResponse, while GetLocalRadioMACResponse builds
	/// Eui64Holder. The remote and local MAC replies therefore need different views.
	/// </summary>
	public Eui64Record AsRadioMacResponse { get { return mVariantMessage as Eui64Record; } }

	/// <summary>
	/// For calibration-table pages, GetCalTablePage builds VersionInfo2 and its response builds
	/// DataBlock2. SetCalTablePage builds ExtendedDataBlock and its response builds StatusByte, and
	/// EraseCalTableResponse builds ModeByte.
	/// </summary>
	public VersionInfo2 AsCalTablePage { get { return mVariantMessage as VersionInfo2; } }
	public DataBlock2 AsCalTablePageResponse { get { return mVariantMessage as DataBlock2; } }

	public ExtendedDataBlock AsSetCalTablePage { get { return mVariantMessage as ExtendedDataBlock; } }
	public StatusByte AsSetCalTablePageResponse { get { return mVariantMessage as StatusByte; } }
	public ModeByte AsEraseCalTableResponse { get { return mVariantMessage as ModeByte; } }

	/// <summary>
	/// GetLocalVersion and its response have distinct types, as do the local MAC and local network
	/// parameter replies below.
	/// </summary>
	public HardwareInfo2 AsLocalVersion { get { return mVariantMessage as HardwareInfo2; } }
	public HardwareEntry AsLocalVersionResponse { get { return mVariantMessage as HardwareEntry; } }

	public Eui64Holder AsLocalRadioMacResponse { get { return mVariantMessage as Eui64Holder; } }
	public PayloadBlock2 AsLocalNetworkParamsResponse { get { return mVariantMessage as PayloadBlock2; } }

	public ByteValue9 AsLocalSetDefaultChannel { get { return mVariantMessage as ByteValue9; } }

	/// <summary>
	/// Only QueryEmberGPIOResponse builds TripleByte.
	/// </summary>
	public TripleByte AsQueryEmberGpioResponse { get { return mVariantMessage as TripleByte; } }
	public UIntCode2 AsLimitValuesFifth { get { return mVariantMessage as UIntCode2; } }
	public UIntCode2 AsLimitValuesSixth { get { return mVariantMessage as UIntCode2; } }
	public UIntCode2 AsLimitValuesSeventh { get { return mVariantMessage as UIntCode2; } }
	public UIntCode2 AsLimitValuesEighth { get { return mVariantMessage as UIntCode2; } }

	/// <summary>
	/// MetadataBlock is shared by SetColorTuneRatios and GetColorTuneRatiosResponse. The measured
	/// radiance and target xy replies below each have their own type.
	/// </summary>
	public MetadataBlock AsColorTuneRatios { get { return mVariantMessage as MetadataBlock; } }
	public MetadataBlock AsColorTuneRatiosAlt { get { return mVariantMessage as MetadataBlock; } }
	public AttributesBlock AsMeasuredExpectedRadianceResponse { get { return mVariantMessage as AttributesBlock; } }
	public DescriptorBlock AsTargetXyResponse { get { return mVariantMessage as DescriptorBlock; } }

	/// <summary>
	/// UShortValue3 is shared by SetLumensSafetyStepSize and GetLumensSafetyStepSizeResponse.
	/// </summary>
	public UShortValue3 AsLumensSafetyStepSize { get { return mVariantMessage as UShortValue3; } }
	public UShortValue3 AsLumensSafetyStepSizeAlt { get { return mVariantMessage as UShortValue3; } }
	public ByteValueMessage2 AsEnableFlagNinth { get { return mVariantMessage as ByteValueMessage2; } }
	public ByteValueMessage2 AsEnableFlagTenth { get { return mVariantMessage as ByteValueMessage2; } }

	/// <summary>
	/// NestedRecordOne serves both directions of the PLL brightness spline, and NestedRecordTwo
	/// serves both directions of the soft-on scalars.
	/// </summary>
	public NestedRecordOne AsPllBrightnessSpline { get { return mVariantMessage as NestedRecordOne; } }
	public NestedRecordOne AsPllBrightnessSplineAlt { get { return mVariantMessage as NestedRecordOne; } }

	public NestedRecordTwo AsSoftOnScalars { get { return mVariantMessage as NestedRecordTwo; } }
	public NestedRecordTwo AsSoftOnScalarsAlt { get { return mVariantMessage as NestedRecordTwo; } }

	public UIntCode2 AsCurrentPower { get { return mVariantMessage as UIntCode2; } }
	/// <summary>
	/// UShortCodeTwo is shared by GetCalTableVersionResponse and SetCalTableVersion.
	/// </summary>
	public UShortCodeTwo AsCalTableVersion { get { return mVariantMessage as UShortCodeTwo; } }
	public UShortCodeTwo AsCalTableVersionAlt { get { return mVariantMessage as UShortCodeTwo; } }

	/// <summary>
	/// GetCurrentOutputLumensResponse and ControllerInfoReport each build a type no other case
	/// builds.
	/// </summary>
	public NestedRecordSix AsCurrentOutputLumensResponse { get { return mVariantMessage as NestedRecordSix; } }
	public NestedRecordSeven AsControllerInfoReport { get { return mVariantMessage as NestedRecordSeven; } }

	/// <summary>
	/// SetAntenna builds PaModeMessage while GetPAConfigResponse builds PaConfig, so the antenna
	/// setting and the PA configuration reply are read through different views.
	/// </summary>
	public PaModeMessage AsSetAntenna { get { return mVariantMessage as PaModeMessage; } }
	public PaConfig AsPaConfigResponse { get { return mVariantMessage as PaConfig; } }

	/// <summary>
	/// Each of the three type pairs that follow is built for its matching Get...Response and Set...
	/// command: Vf tolerance, lumens changed tolerance and CC test mode.
	/// </summary>
	public UShortCodeThree AsEmitterDetectorVfTolerance { get { return mVariantMessage as UShortCodeThree; } }
	public UShortCodeThree AsEmitterDetectorVfToleranceAlt { get { return mVariantMessage as UShortCodeThree; } }

	public NestedRecordEight AsLumensChangedTolerance { get { return mVariantMessage as NestedRecordEight; } }
	public NestedRecordEight AsLumensChangedToleranceAlt { get { return mVariantMessage as NestedRecordEight; } }

	public NestedRecordNine AsCcTestMode { get { return mVariantMessage as NestedRecordNine; } }
	public NestedRecordNine AsCcTestModeAlt { get { return mVariantMessage as NestedRecordNine; } }
	/// <summary>
	/// SetMTORRInterval builds UIntByteCompound, and no response case uses it.
	/// </summary>
	public UIntByteCompound AsMtorrInterval { get { return mVariantMessage as UIntByteCompound; } }

	/// <summary>
	/// ByteValue10 is shared by GetDisableUVLOResponse and SetDisableUVLO. UShortCodeFour is shared
	/// by the two minimum transitioning brightness commands.
	/// </summary>
	public ByteValue10 AsDisableUvlo { get { return mVariantMessage as ByteValue10; } }
	public ByteValue10 AsDisableUvloAlt { get { return mVariantMessage as ByteValue10; } }
	public UShortCodeFour AsMinTransitioningBrightness { get { return mVariantMessage as UShortCodeFour; } }
	public UShortCodeFour AsMinTransitioningBrightnessAlt { get { return mVariantMessage as UShortCodeFour; } }
	public ByteValueMessage2 AsEnableFlagEleventh { get { return mVariantMessage as ByteValueMessage2; } }
	public UIntValue3 AsHeaterSettledTimerAlt { get { return mVariantMessage as UIntValue3; } }

	/// <summary>
	/// Only SetLocalGroups builds UShortArrayMessage.
	/// </summary>
	public UShortArrayMessage AsLocalGroups { get { return mVariantMessage as UShortArrayMessage; } }

	/// <summary>
	/// These are the same casts as AsJoinNetworkRequest, AsUnjoinNetworkRequest and
	/// AsJoinOrUnjoinResponse, and they return the same objects.
	/// </summary>
	public LampStateRecord3 AsJoinNetworkRequestAlt { get { return mVariantMessage as LampStateRecord3; } }
	public LampStateEntry2 AsUnjoinNetworkRequestAlt { get { return mVariantMessage as LampStateEntry2; } }
	public StatusRecord6 AsJoinOrUnjoinResponseAlt { get { return mVariantMessage as StatusRecord6; } }

	/// <summary>
	/// RadioTest and RadioTestResponse build different types.
	/// </summary>
	public RadioTestInfo AsRadioTest { get { return mVariantMessage as RadioTestInfo; } }
	public FlaggedByteArrayMessage AsRadioTestResponse { get { return mVariantMessage as FlaggedByteArrayMessage; } }

	/// <summary>
	/// NestedMessage serves SetLastMTPPage and GetLastMTPPageResponse, and DeviceFamilyMessage
	/// serves DeviceFamilyType and DeviceFamilyTypeResponse.
	/// </summary>
	public NestedMessage AsLastMtpPage { get { return mVariantMessage as NestedMessage; } }
	public NestedMessage AsLastMtpPageAlt { get { return mVariantMessage as NestedMessage; } }
	public DeviceFamilyMessage AsDeviceFamilyType { get { return mVariantMessage as DeviceFamilyMessage; } }
	public DeviceFamilyMessage AsDeviceFamilyTypeAlt { get { return mVariantMessage as DeviceFamilyMessage; } }

	/// <summary>
	/// EmberSPIDebugCommand and GetSatelliteParamsResponse each build their own type.
	/// </summary>
	public SpiDebugMessage AsEmberSpiDebugCommand { get { return mVariantMessage as SpiDebugMessage; } }
	public SatelliteEntry AsSatelliteParamsResponse { get { return mVariantMessage as SatelliteEntry; } }

	/// <summary>
	/// NestedRecordThree is shared by SetLsnsPowerDetectThresholds and
	/// GetLsnsPowerDetectThresholdsResponse.
	/// </summary>
	public NestedRecordThree AsLsnsPowerDetectThresholds { get { return mVariantMessage as NestedRecordThree; } }
	public NestedRecordThree AsLsnsPowerDetectThresholdsAlt { get { return mVariantMessage as NestedRecordThree; } }
	public ByteIndex AsBurnedInStateAlt { get { return mVariantMessage as ByteIndex; } }

	/// <summary>
	/// ChildRecordField covers both RX comp DC offset commands, and ChildRecordRef below covers
	/// both RX comp peak offset commands.
	/// </summary>
	public ChildRecordField AsRxCompDcOffset { get { return mVariantMessage as ChildRecordField; } }
	public ChildRecordField AsRxCompDcOffsetAlt { get { return mVariantMessage as ChildRecordField; } }

	public ChildRecordRef AsRxCompPeakOffset { get { return mVariantMessage as ChildRecordRef; } }
	public ChildRecordRef AsRxCompPeakOffsetAlt { get { return mVariantMessage as ChildRecordRef; } }

	public ByteValueMessage2 AsEnableFlagTwelfth { get { return mVariantMessage as ByteValueMessage2; } }
	public ByteValueMessage2 AsEnableFlagThirteenth { get { return mVariantMessage as ByteValueMessage2; } }
	public ByteValueMessage2 AsEnableFlagFourteenth { get { return mVariantMessage as ByteValueMessage2; } }
	public ByteValueMessage2 AsEnableFlagFifteenth { get { return mVariantMessage as ByteValueMessage2; } }

	/// <summary>
	/// GetAttachedDevices is a request that carries a payload, InterfaceTypeValue, and its reply
	/// builds InterfaceBlock.
	/// </summary>
	public InterfaceTypeValue AsAttachedDevicesRequest { get { return mVariantMessage as InterfaceTypeValue; } }
	public InterfaceBlock AsAttachedDevicesResponse { get { return mVariantMessage as InterfaceBlock; } }

	/// <summary>
	/// UpdateLinearsWithStoredImage and KL15VersionResponse each map to a single type.
	/// </summary>
	public LinearUpdateRecord AsUpdateLinearsWithStoredImage { get { return mVariantMessage as LinearUpdateRecord; } }
	public CounterRecord6 AsKL15VersionResponse { get { return mVariantMessage as CounterRecord6; } }
	/// <summary>
	/// SetColortuneData builds PrimaryLink and GetColortuneDataResponse builds SecondaryLink. The
	/// colortune enable flag is a separate command read through the AsEnableFlag* views.
	/// </summary>
	public PrimaryLink AsColortuneData { get { return mVariantMessage as PrimaryLink; } }
	public SecondaryLink AsColortuneDataResponse { get { return mVariantMessage as SecondaryLink; } }

	/// <summary>
	/// Leaves Command at its default and Payload null, so Serialize writes only the command until
	/// both are set or ReadMessage fills them.
	/// </summary>
	public SetupMessage()
	{
	}

	/// <summary>
	/// Stores both values as given and keeps the payload reference rather than a copy, so later
	/// changes to that object change what this message writes. A null payload gives a command-only
	/// message.
	/// </summary>
	public SetupMessage(SetupCommand command, IMatrixSerializer payload)
	{
		mCommand = command;
		mVariantMessage = payload;
	}

	/// <summary>
	/// Returns a new array sized exactly to MessageLength() and filled from index zero. A null
	/// Payload writes only the command.
	/// </summary>
	public byte[] Serialize()
	{
		// Because the buffer is sized before writing, the payload's MatrixLength and WriteMatrix
		// must agree. For example, if the command took 2 bytes and MatrixLength reported 4, the
		// buffer has 6 bytes and WriteMessage must end at 6.
		byte[] buffer = new byte[MessageLength()];
		WriteMessage(buffer, 0);
		return buffer;
	}

	/// <summary>
	/// Writes the command, then the payload, starting at offset, and returns the offset just past
	/// the last byte written. The buffer must hold at least MessageLength() bytes from offset. A
	/// null Payload writes only the command. The payload object is
	/// written as is; nothing checks that its type matches what CreatePayload would pick for
	/// Command.
	/// </summary>
	public int WriteMessage(byte[] buffer, int offset)
	{
		// EnumCodec returns the offset after the command, which becomes the payload's start.
		// WriteMatrix likewise returns its own end, so the chained offsets give the final
		// position.
		offset = EnumCodec.WriteSetupCommand(buffer, offset, Command);
		if (Payload != null)
		{
			offset = Payload.WriteMatrix(buffer, offset);
		}
		return offset;
	}

	/// <summary>
	/// Reads from index 0 and drops the end offset that ReadMessage returns. A caller that needs
	/// the number of bytes consumed must call ReadMessage on a new SetupMessage instead.
	/// </summary>
	public static SetupMessage Deserialize(byte[] buffer)
	{
		return DeserializeAt(buffer, 0);
	}

	/// <summary>
	/// Always starts from a fresh instance, so Payload stays null when the command read has no case
	/// in CreatePayload.
	/// </summary>
	public static SetupMessage DeserializeAt(byte[] buffer, int offset)
	{
		SetupMessage message = new SetupMessage();
		message.ReadMessage(buffer, offset);
		return message;
	}

	public int ReadMessage(byte[] buffer, int offset)
	{
		// The command must be decoded first because it alone selects the payload type. mCommand is
		// filled directly through the out argument.
		offset = EnumCodec.ReadSetupCommand(buffer, offset, out mCommand);
		// For example, a command read as SetBurnInSeconds gives a new UIntCounter here, which then
		// reads its own bytes starting right after the command.
		IMatrixSerializer payload = CreatePayload(Command);
		// When the command has no payload type, reading stops after the command bytes and the
		// returned offset points just past them. Any later bytes in the buffer are left unread.
		if (payload != null)
		{
			mVariantMessage = payload;
			offset = Payload.ReadMatrix(buffer, offset);
		}
		// Returns the offset after the payload, so a caller reading several messages from one
		// buffer can pass it as the next start.
		return offset;
	}

	/// <summary>
	/// Returns a new, empty payload object on each call, so decoded messages never share payload
	/// instances. One type often covers both a Set command and its Get...Response, which is why
	/// many As* views come in pairs.
	/// </summary>
	private static IMatrixSerializer CreatePayload(SetupCommand command)
	{
		switch (command)
		{
			// The set request and the get response share one type, so the same ReadMatrix handles
			// both directions.
			case SetupCommand.kSetupCommandType_GetHeaterSettledTimerResponse:
			case SetupCommand.kSetupCommandType_SetHeaterSettledTimer:
				return new UIntValue3();

			case SetupCommand.kSetupCommandType_GetHeaterSettledIndicatorResponse:
			case SetupCommand.kSetupCommandType_GetEnableVfCheckingResponse:
			case SetupCommand.kSetupCommandType_SetEnableVfChecking:
			case SetupCommand.kSetupCommandType_SetColortuneEnable:
			case SetupCommand.kSetupCommandType_GetColortuneEnableResponse:
			case SetupCommand.kSetupCommandType_SetRXCompEnable:
			case SetupCommand.kSetupCommandType_GetRXCompEnableResponse:
			case SetupCommand.kSetupCommandType_SetADCCompEnable:
			case SetupCommand.kSetupCommandType_GetADCCompEnableResponse:
			case SetupCommand.kSetupCommandType_SetPLLDTWOnly:
			case SetupCommand.kSetupCommandType_GetPLLDTWOnlyResponse:
			case SetupCommand.kSetupCommandType_SetHeaterSettledIndicator:
			case SetupCommand.kSetupCommandType_GetMeasurePeakRxOffsetResponse:
			case SetupCommand.kSetupCommandType_SetMeasurePeakRxOffset:
			case SetupCommand.kSetupCommandType_SetEnableK3150PowerLimit:
			case SetupCommand.kSetupCommandType_GetEnableK3150PowerLimitResponse:
				return new ByteValueMessage2();

			case SetupCommand.kSetupCommandType_GetPCALMeasurementsResponse:
				return new NestedRecordFive();

			case SetupCommand.kSetupCommandType_GetBurnInSecondsResponse:
			case SetupCommand.kSetupCommandType_SetBurnInSeconds:
				return new UIntCounter();

			case SetupCommand.kSetupCommandType_SetPLLInitConfig:
			case SetupCommand.kSetupCommandType_GetPLLInitConfigResponse:
			case SetupCommand.kSetupCommandType_GetACDCOnTimeLimitsResponse:
			case SetupCommand.kSetupCommandType_SetACDCOnTimeLimits:
			case SetupCommand.kSetupCommandType_SetPowerLimit:
			case SetupCommand.kSetupCommandType_GetPowerLimitResponse:
			case SetupCommand.kSetupCommandType_SetLumensLimit:
			case SetupCommand.kSetupCommandType_GetLumensLimitResponse:
			case SetupCommand.kSetupCommandType_GetCurrentPowerResponse:
				return new UIntCode2();

			case SetupCommand.kSetupCommandType_SetLearnedLineSenseLevel:
				return new UIntValueMessage();

			// The device list request, its response and its V2 response build three different
			// types.
			case SetupCommand.kSetupCommandType_GetDevicesOnCurrentNetwork:
				return new LampStateMessage2();
			case SetupCommand.kSetupCommandType_GetDevicesOnCurrentNetworkResponse:
				return new DeviceRecord2();
			case SetupCommand.kSetupCommandType_GetDevicesOnCurrentNetworkResponseV2:
				return new DeviceDescriptor2();

			case SetupCommand.kSetupCommandType_JoinDeviceToNetwork:
			case SetupCommand.kSetupCommandType_PCALJoinDeviceToNetwork:
				return new LampStateRecord3();
			// JoinDeviceToNetworkNoGroup builds FlaggedLampState, a type separate from the
			// LampStateRecord3 used by the two join commands above.
			case SetupCommand.kSetupCommandType_JoinDeviceToNetworkNoGroup:
				return new FlaggedLampState();
			case SetupCommand.kSetupCommandType_UnjoinDeviceFromNetwork:
			case SetupCommand.kSetupCommandType_PCALUnjoinDeviceFromNetwork:
				return new LampStateEntry2();

			case SetupCommand.kSetupCommandType_Identify:
				return new LampTarget();
			case SetupCommand.kSetupCommandType_GetVersionInfoResponse:
				return new WrapperRecord();
			case SetupCommand.kSetupCommandType_SetPeripheralState:
				return new PeripheralStateMessage();

			case SetupCommand.kSetupCommandType_SetCalStage:
			case SetupCommand.kSetupCommandType_GetCalStageResponse:
				return new CalStageValue();

			case SetupCommand.kSetupCommandType_BurnedInQueryResponse:
			case SetupCommand.kSetupCommandType_UnsafeSetBurnedIn:
				return new ByteIndex();

			case SetupCommand.kSetupCommandType_GetSerialNumberResponse:
			case SetupCommand.kSetupCommandType_SetSerialNumber:
				return new FixedByteArray();

			case SetupCommand.kSetupCommandType_GetPeripheralStateResponse:
				return new PeripheralStateValue();

			case SetupCommand.kSetupCommandType_SetEmitterRev:
			case SetupCommand.kSetupCommandType_GetEmitterRevResponse:
				return new UShortCode();

			case SetupCommand.kSetupCommandType_GetLsnsCountResponse:
				return new UShortValueMessage2();

			case SetupCommand.kSetupCommandType_SetVfCheckStatus:
			case SetupCommand.kSetupCommandType_GetVfCheckStatusResponse:
				return new UIntMeasure();

			case SetupCommand.kSetupCommandType_GetACMagDetectionResponse:
			case SetupCommand.kSetupCommandType_SetACMagDetection:
				return new NestedRecordFour();

			case SetupCommand.kSetupCommandType_GenerateNewNetwork:
				return new StatusMessage3();
			case SetupCommand.kSetupCommandType_GenerateNewNetworkResponse:
				return new PayloadMessage();
			case SetupCommand.kSetupCommandType_ReestablishRoute:
				return new EuiAddressMessage();
			case SetupCommand.kSetupCommandType_GetDevicesOnCurrentNetworkLegacyResponse:
				return new DeviceIdentity2();
			case SetupCommand.kSetupCommandType_TemporaryUnjoinDeviceFromNetwork:
				return new ReservedRecord();
			case SetupCommand.kSetupCommandType_TemporaryUnjoinDeviceToArbitraryNetwork:
				return new HeaderRecord4();
			case SetupCommand.kSetupCommandType_SetLogical:
				return new ShortValue();
			case SetupCommand.kSetupCommandType_GetNetworkParamsResponse:
			case SetupCommand.kSetupCommandType_GetDefaultNetworkResponse:
				return new TaggedRecord3();

			case SetupCommand.kSetupCommandType_JoinOrUnjoinResponse:
			case SetupCommand.kSetupCommandType_PCALJoinOrUnjoinResponse:
				return new StatusRecord6();

			// Each firmware transfer step has its own case, and requests and responses never share
			// a type here.
			case SetupCommand.kSetupCommandType_BeginFirmwareFileTransfer:
				return new DeviceDescriptorMessage();
			case SetupCommand.kSetupCommandType_BeginFirmwareFileTransferResponse:
				return new ModeByteMessage();
			case SetupCommand.kSetupCommandType_BeginFirmwareFileTransferPage:
				return new PacketHeader3();
			case SetupCommand.kSetupCommandType_BeginFirmwareFileTransferPageResponse:
				return new StatusPacket();
			case SetupCommand.kSetupCommandType_FirmwareFileTransferBlock:
				return new DataPacket3();
			case SetupCommand.kSetupCommandType_EndFirmwareFileTransferPage:
				return new ControlPacket();
			case SetupCommand.kSetupCommandType_EndFirmwareFileTransferPageResponse:
				return new KeyedPacket();
			case SetupCommand.kSetupCommandType_EndFirmwareFileTransfer:
				return new VersionPacket();
			case SetupCommand.kSetupCommandType_EndFirmwareFileTransferResponse:
				return new TaggedPacket();
			case SetupCommand.kSetupCommandType_CommitFirmwareUpdate:
				return new RangePacket();
			case SetupCommand.kSetupCommandType_CommitFirmwareUpdateStoreImage:
				return new EnvelopePacket();
			case SetupCommand.kSetupCommandType_CommitFirmwareUpdateStoreImageResponse:
				return new ByteValue8();
			case SetupCommand.kSetupCommandType_CommitPublishingPropagator:
				return new UIntValue2();
			case SetupCommand.kSetupCommandType_CommitPublishingPropagatorResponse:
				return new ByteCode2();
			case SetupCommand.kSetupCommandType_GetK3150ProgrammingStatusResponse:
				return new CompoundHeader();
			case SetupCommand.kSetupCommandType_TestTxRxResponse:
				return new ExtendedAddressMessage();

			case SetupCommand.kSetupCommandType_SetTransmitPower:
			case SetupCommand.kSetupCommandType_GetTransmitPowerResponse:
				return new SignedByteMessage();

			case SetupCommand.kSetupCommandType_CheckOTP:
				return new UShortValue2();
			case SetupCommand.kSetupCommandType_CheckOTPResponse:
				return new OtpStatusValue();
			case SetupCommand.kSetupCommandType_SetDefaultChannel:
				return new ControlByteMessage();
			case SetupCommand.kSetupCommandType_GetDefaultChannelResponse:
				return new ByteMessage2();
			case SetupCommand.kSetupCommandType_kNodetestRunTest:
				return new ChildContainerField();
			case SetupCommand.kSetupCommandType_AddToKeyTableResponse:
				return new StatusMessage4();
			case SetupCommand.kSetupCommandType_GetDimSettingsBackupResponse:
				return new Bytes16Message();
			case SetupCommand.kSetupCommandType_GetPowerCycleCountResponse:
				return new UShortMessage();
			case SetupCommand.kSetupCommandType_GetProvisioningStateResponse:
				return new ProvisioningStateMessage();
			case SetupCommand.kSetupCommandType_GetStagingNetworkResponse:
				return new SubRecordMessage();
			case SetupCommand.kSetupCommandType_GetRadioMACResponse:
				return new Eui64Record();
			case SetupCommand.kSetupCommandType_GetCalTablePage:
				return new VersionInfo2();
			case SetupCommand.kSetupCommandType_GetCalTablePageResponse:
				return new DataBlock2();
			case SetupCommand.kSetupCommandType_SetCalTablePage:
				return new ExtendedDataBlock();
			case SetupCommand.kSetupCommandType_SetCalTablePageResponse:
				return new StatusByte();
			case SetupCommand.kSetupCommandType_EraseCalTableResponse:
				return new ModeByte();
			case SetupCommand.kSetupCommandType_GetLocalVersion:
				return new HardwareInfo2();
			case SetupCommand.kSetupCommandType_GetLocalVersionResponse:
				return new HardwareEntry();
			case SetupCommand.kSetupCommandType_GetLocalRadioMACResponse:
				return new Eui64Holder();
			case SetupCommand.kSetupCommandType_GetLocalNetworkParamsResponse:
				return new PayloadBlock2();
			case SetupCommand.kSetupCommandType_LocalSetDefaultChannel:
				return new ByteValue9();
			case SetupCommand.kSetupCommandType_QueryEmberGPIOResponse:
				return new TripleByte();

			case SetupCommand.kSetupCommandType_SetColorTuneRatios:
			case SetupCommand.kSetupCommandType_GetColorTuneRatiosResponse:
				return new MetadataBlock();

			case SetupCommand.kSetupCommandType_GetMeasuredExpectedRadianceResponse:
				return new AttributesBlock();
			case SetupCommand.kSetupCommandType_GetTargetxyResponse:
				return new DescriptorBlock();

			case SetupCommand.kSetupCommandType_SetLumensSafetyStepSize:
			case SetupCommand.kSetupCommandType_GetLumensSafetyStepSizeResponse:
				return new UShortValue3();

			case SetupCommand.kSetupCommandType_SetPLLBrightnessSpline:
			case SetupCommand.kSetupCommandType_GetPLLBrightnessSplineResponse:
				return new NestedRecordOne();

			case SetupCommand.kSetupCommandType_SetSoftOnScalars:
			case SetupCommand.kSetupCommandType_GetSoftOnScalarsResponse:
				return new NestedRecordTwo();

			case SetupCommand.kSetupCommandType_GetCalTableVersionResponse:
			case SetupCommand.kSetupCommandType_SetCalTableVersion:
				return new UShortCodeTwo();

			case SetupCommand.kSetupCommandType_GetCurrentOutputLumensResponse:
				return new NestedRecordSix();
			case SetupCommand.kSetupCommandType_ControllerInfoReport:
				return new NestedRecordSeven();
			case SetupCommand.kSetupCommandType_SetAntenna:
				return new PaModeMessage();
			case SetupCommand.kSetupCommandType_GetPAConfigResponse:
				return new PaConfig();

			case SetupCommand.kSetupCommandType_GetEmitterDetectorVfToleranceResponse:
			case SetupCommand.kSetupCommandType_SetEmitterDetectorVfTolerance:
				return new UShortCodeThree();

			case SetupCommand.kSetupCommandType_GetLumensChangedToleranceResponse:
			case SetupCommand.kSetupCommandType_SetLumensChangedTolerance:
				return new NestedRecordEight();

			case SetupCommand.kSetupCommandType_GetCCTestModeResponse:
			case SetupCommand.kSetupCommandType_SetCCTestMode:
				return new NestedRecordNine();

			case SetupCommand.kSetupCommandType_SetMTORRInterval:
				return new UIntByteCompound();

			case SetupCommand.kSetupCommandType_GetDisableUVLOResponse:
			case SetupCommand.kSetupCommandType_SetDisableUVLO:
				return new ByteValue10();

			case SetupCommand.kSetupCommandType_GetMinTransitioningBrightnessResponse:
			case SetupCommand.kSetupCommandType_SetMinTransitioningBrightness:
				return new UShortCodeFour();

			case SetupCommand.kSetupCommandType_SetLocalGroups:
				return new UShortArrayMessage();
			case SetupCommand.kSetupCommandType_RadioTest:
				return new RadioTestInfo();
			case SetupCommand.kSetupCommandType_RadioTestResponse:
				return new FlaggedByteArrayMessage();

			case SetupCommand.kSetupCommandType_SetLastMTPPage:
			case SetupCommand.kSetupCommandType_GetLastMTPPageResponse:
				return new NestedMessage();

			case SetupCommand.kSetupCommandType_DeviceFamilyType:
			case SetupCommand.kSetupCommandType_DeviceFamilyTypeResponse:
				return new DeviceFamilyMessage();

			case SetupCommand.kSetupCommandType_EmberSPIDebugCommand:
				return new SpiDebugMessage();
			case SetupCommand.kSetupCommandType_GetSatelliteParamsResponse:
				return new SatelliteEntry();

			case SetupCommand.kSetupCommandType_SetLsnsPowerDetectThresholds:
			case SetupCommand.kSetupCommandType_GetLsnsPowerDetectThresholdsResponse:
				return new NestedRecordThree();

			case SetupCommand.kSetupCommandType_GetRxCompDCOffsetResponse:
			case SetupCommand.kSetupCommandType_SetRxCompDCOffset:
				return new ChildRecordField();

			case SetupCommand.kSetupCommandType_GetRxCompPeakOffsetResponse:
			case SetupCommand.kSetupCommandType_SetRxCompPeakOffset:
				return new ChildRecordRef();

			case SetupCommand.kSetupCommandType_GetAttachedDevices:
				return new InterfaceTypeValue();
			case SetupCommand.kSetupCommandType_GetAttachedDevicesResponse:
				return new InterfaceBlock();
			case SetupCommand.kSetupCommandType_UpdateLinearsWithStoredImage:
				return new LinearUpdateRecord();
			case SetupCommand.kSetupCommandType_KL15VersionResponse:
				return new CounterRecord6();
			case SetupCommand.kSetupCommandType_SetColortuneData:
				return new PrimaryLink();
			case SetupCommand.kSetupCommandType_GetColortuneDataResponse:
				return new SecondaryLink();
			// A hub's network key: the network's parameters as Record3 carries them (pan id, extended
			// pan id, the 16-byte key, trust centre, channel), as for TemporaryUnjoinDeviceToArbitraryNetwork.
			case SetupCommand.kSetupCommandType_AddToKeyTable:
			// These two network-parameter commands share HeaderRecord4 with AddToKeyTable and
			// TemporaryUnjoinDeviceToArbitraryNetwork, so all four read and write the same layout.
			case SetupCommand.kSetupCommandType_SetNetworkParameters:
			case SetupCommand.kSetupCommandType_CommitNetworkParameters:
				return new HeaderRecord4();

			// Any command without a case above gets null, and ReadMessage then treats the message
			// as the command alone. Adding a case here is what makes ReadMessage read a payload
			// for a command.
			default:
				return null;
		}
	}

	/// <summary>
	/// Total byte count for the message: the command's encoded size plus the payload's own length.
	/// It must match what WriteMessage writes, because Serialize sizes its buffer from it. A null
	/// Payload adds nothing.
	/// </summary>
	public int MessageLength()
	{
		int length = 0;
		// EnumCodec is asked for the size of the current Command value, which must be the same
		// value WriteMessage will write.
		length += EnumCodec.GetSetupCommandSize(Command);
		if (Payload != null)
		{
			length += Payload.MatrixLength();
		}
		return length;
	}

	/// <summary>
	/// Builds a readable dump from looked-up text pieces around the command name and the payload's
	/// own text. A null Payload adds no text.
	/// </summary>
	public override string ToString()
	{
		// Each text piece comes from StringLookup by numeric id, and the command appears by its
		// enum member name through Command.ToString().
		string text = StringLookup.GetString(23614);
		text += StringLookup.GetString(23612);
		text += Command.ToString();
		text += StringLookup.GetString(23589);
		text += StringLookup.GetString(30218);
		if (Payload != null)
		{
			// The payload text comes from the payload's own ToString, which falls back to the type
			// name if that type does not override it.
			text += Payload.ToString();
		}
		text += StringLookup.GetString(24020);
		return text;
	}
	// IChunkCodec's write, length and read: the same as WriteMessage, MessageLength and ReadMessage.
	public int Serialize(byte[] buffer, int offset)
	{
		return WriteMessage(buffer, offset);
	}

	public int SerialLength()
	{
		return MessageLength();
	}

	/// <summary>
	/// Returns the end offset as ReadMessage does. Unlike the static Deserialize(byte[]), this
	/// overload fills the current instance rather than creating one.
	/// </summary>
	public int Deserialize(byte[] buffer, int offset)
	{
		return ReadMessage(buffer, offset);
	}
}
