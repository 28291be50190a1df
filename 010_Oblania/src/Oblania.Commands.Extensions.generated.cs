/*
 * Handles one opcode-tagged message: an EnumCodec.OpcodeType value followed by a payload object
 * that serializes itself, and converts that pair to and from bytes. WriteMessage and MessageLength
 * handle the opcode's encoding first and then the payload's bytes. ReadMessage reads the opcode
 * first and uses one large switch to choose which payload class to construct and fill, so the
 * opcode alone decides how the rest of the buffer is read. The many typed accessors only cast the
 * one shared payload field. ToBytes, FromBytes and the IChunkCodec methods are thin wrappers over
 * the same three core routines, and opcodes the switch does not list decode without reading any
 * payload bytes.
 */
using System;
using System.Diagnostics.Contracts;

/// <summary>
/// Keeps the pair that travels together on the wire. Callers must keep opcode and payload class in
/// step, because the writer emits whatever payload is set while the reader picks the payload class
/// from the opcode alone. Both serializer interfaces route to the same methods, so either view of
/// the object produces identical bytes.
/// </summary>
public class OpcodePacket : IMessageSerializer, IChunkCodec
{
    /// <summary>
    /// Sets the leading bytes that WriteMessage emits and, when reading, which payload class
    /// ReadMessage builds. A default-constructed packet holds the enum's zero value until it is set
    /// or read.
    /// </summary>
    private EnumCodec.OpcodeType opcode;
    /// <summary>
    /// May be null. WriteMessage and MessageLength then cover only the opcode, and ToString prints
    /// null. ReadMessage replaces it with a newly constructed object for every opcode its switch
    /// lists.
    /// </summary>
    private IRecordSerializer payload;

    /// <summary>
    /// A plain wrapper over the field. Setting it does not touch the payload, so changing the
    /// opcode on a decoded packet and writing it again sends the old payload under the new opcode.
    /// </summary>
    public EnumCodec.OpcodeType Opcode
    {
        get { return opcode; }
        // Nothing is checked here: any enum value is accepted and later written as is, whether or
        // not ReadMessage has a case for it.
        set { opcode = value; }
    }

    /// <summary>
    /// Typed as the serializer interface so that any payload class can be held; the typed accessors
    /// below narrow it back to a concrete class.
    /// </summary>
    public IRecordSerializer Payload
    {
        get { return payload; }
        // Accepts null and any IRecordSerializer, whatever the current opcode is, and does not
        // check whether it is the class ReadMessage would build for that opcode.
        set { payload = value; }
    }

    #region Typed payload accessors
    /// <summary>
    /// Each accessor in this region is a bare `as` cast of the same field. It returns null when
    /// payload is null or is not that class (or a class derived from it), and it never looks at the
    /// opcode. The first three all cast to BytePair, so whenever one of them returns an object the
    /// others return that same object.
    /// </summary>
    public BytePair SetADREndDeviceConfigPayload { get { return payload as BytePair; } }
    /// <summary>
    /// Returns the same BytePair as the accessor above. To know whether it came from a
    /// GetADREndDeviceInfoResponse, read Opcode; a non-null result does not prove it.
    /// </summary>
    public BytePair GetADREndDeviceInfoResponsePayload { get { return payload as BytePair; } }
    public BytePair SetADREndDeviceStatePayload { get { return payload as BytePair; } }
    /// <summary>
    /// After ReadMessage decodes kOpcodeType_SetupAnalogIOFixture, this returns the decoded
    /// FixtureData. V2 fixture setups are built as VersionedFixtureSetup and are read through
    /// SetupAnalogIOFixtureV2Payload.
    /// </summary>
    public FixtureData SetupAnalogIOFixturePayload { get { return payload as FixtureData; } }
    /// <summary>
    /// Version 1 analog IO packets decode into NestedWordRecord, while AnalogIOPacketV2Payload
    /// reads the ChannelBlock that V2 packets get.
    /// </summary>
    public NestedWordRecord AnalogIOPacketPayload { get { return payload as NestedWordRecord; } }
    /// <summary>
    /// ReadMessage builds LegacyFixture for the request opcode and PayloadRecord for its response,
    /// so each of these two accessors matches the object built for its own opcode.
    /// </summary>
    public LegacyFixture GetLegacyFixturePayload { get { return payload as LegacyFixture; } }
    public PayloadRecord GetLegacyFixtureResponsePayload { get { return payload as PayloadRecord; } }
    /// <summary>
    /// AddToGroupMulti and RemoveFromGroupMulti both decode to CountedWords, so these two accessors
    /// cannot tell an add from a remove; only Opcode carries that difference.
    /// </summary>
    public CountedWords AddToGroupMultiPayload { get { return payload as CountedWords; } }
    public CountedWords RemoveFromGroupMultiPayload { get { return payload as CountedWords; } }
    public HeaderedBytes QueryGroupsResponsePayload { get { return payload as HeaderedBytes; } }
    /// <summary>
    /// QueryGroups decodes to SingleByteValue, which is also the class built for
    /// SetLinearProvisionedToken, so SetLinearProvisionedTokenPayload returns the same object for
    /// either opcode.
    /// </summary>
    public SingleByteValue QueryGroupsPayload { get { return payload as SingleByteValue; } }
    /// <summary>
    /// SetupDMXFixture and its V2 form are built as different classes, Message and MessageBody, and
    /// ReadMessage chooses between them from the opcode.
    /// </summary>
    public Message SetupDMXFixturePayload { get { return payload as Message; } }
    public MessageBody SetupDMXFixtureV2Payload { get { return payload as MessageBody; } }
    /// <summary>
    /// Removal with or without relaying shares Message2, so whether to relay is known only from
    /// Opcode and not from this payload.
    /// </summary>
    public Message2 RemoveDMXFixturePayload { get { return payload as Message2; } }
    public Message2 RemoveDMXFixtureWithoutRelayingPayload { get { return payload as Message2; } }
    /// <summary>
    /// DMXPacket decodes into PayloadFrame and DMXPacketV2 into ShortPayloadFrame; each accessor
    /// matches the object ReadMessage built for its own version.
    /// </summary>
    public PayloadFrame DMXPacketPayload { get { return payload as PayloadFrame; } }
    public ShortPayloadFrame DMXPacketV2Payload { get { return payload as ShortPayloadFrame; } }
    public CompositePacket LegacyFixtureCommandPayload { get { return payload as CompositePacket; } }
    public TaggedPayload GetDMXFixturesResponsePayload { get { return payload as TaggedPayload; } }
    public CodeMessage GetLogicalAddressResponsePayload { get { return payload as CodeMessage; } }
    /// <summary>
    /// NewContent, StoreContentLegacy, StoreContent, PlayContent, VerifyContent and RemoveContent
    /// are each built as a class of their own in ReadMessage, so these six accessors each match one
    /// content opcode.
    /// </summary>
    public ContentHeader NewContentPayload { get { return payload as ContentHeader; } }
    public ContentPacket StoreContentLegacyPayload { get { return payload as ContentPacket; } }
    /// <summary>
    /// Fully qualified, so the cast targets the type in Oblania.Types no matter what the file's
    /// using directives bring into scope. ReadMessage constructs the same qualified type.
    /// </summary>
    public Oblania.Types.DataBlock StoreContentPayload { get { return payload as Oblania.Types.DataBlock; } }
    public ContentWrapper PlayContentPayload { get { return payload as ContentWrapper; } }
    public HeaderOnlyMessage VerifyContentPayload { get { return payload as HeaderOnlyMessage; } }
    public HeaderWithValue RemoveContentPayload { get { return payload as HeaderWithValue; } }
    /// <summary>
    /// ResetGroups decodes to ByteValue2, a class that ReadMessage builds for no other opcode.
    /// </summary>
    public ByteValue2 ResetGroupsPayload { get { return payload as ByteValue2; } }
    public UShortTriplet GetContentSummaryResponsePayload { get { return payload as UShortTriplet; } }
    /// <summary>
    /// The V2 analog fixture setup payload. The version 1 setup uses FixtureData and is read
    /// through SetupAnalogIOFixturePayload.
    /// </summary>
    public VersionedFixtureSetup SetupAnalogIOFixtureV2Payload { get { return payload as VersionedFixtureSetup; } }
    /// <summary>
    /// The command and its query response use different classes, LegacyEnableStateFirst and
    /// LegacyEnableStateSecond, so each accessor matches the object built for its own opcode.
    /// </summary>
    public LegacyEnableStateFirst EnableOrDisableLegacyControlsPayload { get { return payload as LegacyEnableStateFirst; } }
    public LegacyEnableStateSecond EnableOrDisableLegacyControlsQueryResponsePayload { get { return payload as LegacyEnableStateSecond; } }
    public ChannelBlock AnalogIOPacketV2Payload { get { return payload as ChannelBlock; } }
    /// <summary>
    /// LoopBack packets decode into DataChunk, which the packet returns without looking at its
    /// contents.
    /// </summary>
    public DataChunk LoopBackPayload { get { return payload as DataChunk; } }
    /// <summary>
    /// Set, Get and GetResponse for generic diagnostic info all decode into
    /// GenericDiagnosticPayload, so this accessor and the next two return the same object for any
    /// of the three opcodes.
    /// </summary>
    public GenericDiagnosticPayload SetGenericDiagnosticInfoPayload { get { return payload as GenericDiagnosticPayload; } }
    public GenericDiagnosticPayload GetGenericDiagnosticInfoPayload { get { return payload as GenericDiagnosticPayload; } }
    public GenericDiagnosticPayload GetGenericDiagnosticInfoResponsePayload { get { return payload as GenericDiagnosticPayload; } }
    public EmbeddedPayload GetVersionResponsePayload { get { return payload as EmbeddedPayload; } }
    /// <summary>
    /// The property has the same name as its type, and the full namespace keeps the type reference
    /// apart from the member name.
    /// </summary>
    public Oblania.Generated.OblaniaStatusResponsePayload OblaniaStatusResponsePayload { get { return payload as Oblania.Generated.OblaniaStatusResponsePayload; } }
    /// <summary>
    /// ControlSetMasterBrightness decodes to NestedStatePayload, and
    /// EnableOrDisableMasterBrightness further down uses ByteValue3 instead.
    /// </summary>
    public NestedStatePayload ControlSetMasterBrightnessPayload { get { return payload as NestedStatePayload; } }
    public StatusGroup FaderCommandPayload { get { return payload as StatusGroup; } }
    public LampStateRecord PlayContentV2Payload { get { return payload as LampStateRecord; } }
    public PayloadContainer ControlSetAllLampStatePayload { get { return payload as PayloadContainer; } }
    /// <summary>
    /// ByteValue3 is also the class ReadMessage builds for SetGroupDevicesActive, so
    /// SetGroupDevicesActivePayload returns the same object for either opcode.
    /// </summary>
    public ByteValue3 EnableOrDisableMasterBrightnessPayload { get { return payload as ByteValue3; } }
    /// <summary>
    /// The serial number get response and set command share FixedByteBlock, and
    /// GetLinearSerialNumberResponsePayload casts to the same class, so all three accessors agree
    /// on any such payload.
    /// </summary>
    public FixedByteBlock GetSerialNumberResponsePayload { get { return payload as FixedByteBlock; } }
    public FixedByteBlock SetSerialNumberPayload { get { return payload as FixedByteBlock; } }
    public StatusListMessage GetMessageStatusResponsePayload { get { return payload as StatusListMessage; } }
    public ErrorIndicatorCommand ErrorIndicatorCommandPayload { get { return payload as ErrorIndicatorCommand; } }
    public ErrorIndicatorStatus ErrorIndicatorQueryResponsePayload { get { return payload as ErrorIndicatorStatus; } }
    /// <summary>
    /// Uint32Value is the payload class for five triac-control opcodes and for SetShowValue, so
    /// every accessor typed Uint32Value returns the same object for any of those six opcodes.
    /// </summary>
    public Uint32Value SetTriacControlPayload { get { return payload as Uint32Value; } }
    public Uint32Value GetTriacControlResponsePayload { get { return payload as Uint32Value; } }
    /// <summary>
    /// The message filter request and response share FilterSettings, and the whitelist pair below
    /// shares IndexedPayload.
    /// </summary>
    public FilterSettings MsgFilterPayload { get { return payload as FilterSettings; } }
    public FilterSettings MsgFilterResponsePayload { get { return payload as FilterSettings; } }
    public IndexedPayload MsgFilterWhiteListPayload { get { return payload as IndexedPayload; } }
    public IndexedPayload MsgFilterWhiteListResponsePayload { get { return payload as IndexedPayload; } }
    /// <summary>
    /// SetDeviceType decodes to DeviceTypeMessage, while the device family request and response
    /// share ContainerMessage.
    /// </summary>
    public DeviceTypeMessage SetDeviceTypePayload { get { return payload as DeviceTypeMessage; } }
    public ContainerMessage DeviceFamilyPayload { get { return payload as ContainerMessage; } }
    public ContainerMessage DeviceFamilyResponsePayload { get { return payload as ContainerMessage; } }
    /// <summary>
    /// The memory partition response decodes to MemoryPartitionTable; ReadMessage builds none for
    /// the request, so a request of that kind is treated like any unlisted opcode.
    /// </summary>
    public MemoryPartitionTable GetMemoryPartitionsResponsePayload { get { return payload as MemoryPartitionTable; } }
    /// <summary>
    /// GetContent requests use PayloadEnvelope, and responses use ContentHeader2, a class separate
    /// from the ContentHeader used for NewContent.
    /// </summary>
    public PayloadEnvelope GetContentPayload { get { return payload as PayloadEnvelope; } }
    public ContentHeader2 GetContentResponsePayload { get { return payload as ContentHeader2; } }
    /// <summary>
    /// The full content summary response uses ContentTable, while the shorter summary response
    /// above uses UShortTriplet.
    /// </summary>
    public ContentTable GetFullContentSummaryResponsePayload { get { return payload as ContentTable; } }
    public BurnInCommand BurnInCommandPayload { get { return payload as BurnInCommand; } }
    /// <summary>
    /// The VfMonitorToken command and its response share RadioCommand; Opcode shows which direction
    /// a given packet travels.
    /// </summary>
    public RadioCommand VfMonitorTokenCommandPayload { get { return payload as RadioCommand; } }
    public RadioCommand VfMonitorTokenCommandResponsePayload { get { return payload as RadioCommand; } }
    public SetupDmxCommand SetupDMXForLampPayload { get { return payload as SetupDmxCommand; } }
    /// <summary>
    /// ControlSetLampState decodes to LampStateRequest, and the multi-group form uses
    /// LampStateBatch. FadeLampState uses a third class, SetLampStateRequest.
    /// </summary>
    public LampStateRequest ControlSetLampStatePayload { get { return payload as LampStateRequest; } }
    public LampStateBatch MultiGroupControlSetLampStatePayload { get { return payload as LampStateBatch; } }
    /// <summary>
    /// The visual diagnostic, visual RAM and hardware diagnostic responses are built as three
    /// separate classes, LampTargetMessage, LampAddressedValue and LampSelectorMessage.
    /// </summary>
    public LampTargetMessage VisualDiagnosticQueryResponsePayload { get { return payload as LampTargetMessage; } }
    public LampAddressedValue VisualDiagnosticRamQueryResponsePayload { get { return payload as LampAddressedValue; } }
    public LampSelectorMessage HardwareDiagnosticQueryResponsePayload { get { return payload as LampSelectorMessage; } }
    /// <summary>
    /// OTPRead requests decode to ChannelSettings and their responses to PayloadStatusFrame;
    /// OTPWrite and its response, further down, use PayloadFrame2 and StatusRecord.
    /// </summary>
    public ChannelSettings OTPReadPayload { get { return payload as ChannelSettings; } }
    public PayloadStatusFrame OTPReadResponsePayload { get { return payload as PayloadStatusFrame; } }
    /// <summary>
    /// The MTP read and write requests and responses each get their own class, four in all, so each
    /// of these four accessors matches exactly one MTP opcode as decoded by ReadMessage.
    /// </summary>
    public BytePairRecord MTPReadPayload { get { return payload as BytePairRecord; } }
    public StatusFixedFrame MTPReadResponsePayload { get { return payload as StatusFixedFrame; } }
    public FixedBlockFrame MTPWritePayload { get { return payload as FixedBlockFrame; } }
    public StatusByteRecord MTPWriteResponsePayload { get { return payload as StatusByteRecord; } }
    /// <summary>
    /// The debug XData read and write requests and responses also map to four separate classes,
    /// unlike the non-debug XDataRead and XDataWrite below, which use ChannelSetting, SizedBuffer
    /// and SizedBufferWithId.
    /// </summary>
    public ShortPairRecord DebugXDataReadPayload { get { return payload as ShortPairRecord; } }
    public ExtendedStatusFrame DebugXDataReadResponsePayload { get { return payload as ExtendedStatusFrame; } }
    public ExtendedDataFrame DebugXDataWritePayload { get { return payload as ExtendedDataFrame; } }
    public OtpMtpStatusInfo DebugXDataWriteResponsePayload { get { return payload as OtpMtpStatusInfo; } }
    /// <summary>
    /// StartUC and StopUC share SingleByteValue2, so this accessor and the next return the same
    /// object for either opcode.
    /// </summary>
    public SingleByteValue2 StartUCPayload { get { return payload as SingleByteValue2; } }
    public SingleByteValue2 StopUCPayload { get { return payload as SingleByteValue2; } }
    /// <summary>
    /// ProductionCal requests use TpcalCommandMessage and responses use PcalCommand.
    /// </summary>
    public TpcalCommandMessage ProductionCalPayload { get { return payload as TpcalCommandMessage; } }
    public PcalCommand ProductionCalResponsePayload { get { return payload as PcalCommand; } }
    /// <summary>
    /// All four default-settings opcodes, set and get response, factory and normal, share
    /// ColorTuneData, so these four accessors return the same object for any of them.
    /// </summary>
    public ColorTuneData SetDefaultSettingsPayload { get { return payload as ColorTuneData; } }
    public ColorTuneData SetFactoryDefaultSettingsPayload { get { return payload as ColorTuneData; } }
    public ColorTuneData GetDefaultSettingsResponsePayload { get { return payload as ColorTuneData; } }
    public ColorTuneData GetFactoryDefaultSettingsResponsePayload { get { return payload as ColorTuneData; } }
    /// <summary>
    /// DefaultSettingsPublishFinished decodes to IntPayload.
    /// </summary>
    public IntPayload DefaultSettingsPublishFinishedPayload { get { return payload as IntPayload; } }
    public ChannelSetting XDataReadPayload { get { return payload as ChannelSetting; } }
    public SizedBuffer XDataReadResponsePayload { get { return payload as SizedBuffer; } }
    public SizedBufferWithId XDataWritePayload { get { return payload as SizedBufferWithId; } }
    /// <summary>
    /// FadeLampState decodes to SetLampStateRequest, which is a different class from the
    /// LampStateRequest returned by ControlSetLampStatePayload.
    /// </summary>
    public SetLampStateRequest FadeLampStatePayload { get { return payload as SetLampStateRequest; } }
    /// <summary>
    /// The tristimulus set and get-response share FourPartRecord, and TimeSetTimeAndLocation uses
    /// the separate FourPartRecord2.
    /// </summary>
    public FourPartRecord SetTristimulusValuesPayload { get { return payload as FourPartRecord; } }
    public FourPartRecord GetTristimulusValuesResponsePayload { get { return payload as FourPartRecord; } }
    /// <summary>
    /// Minimum brightness set and get-response share WrappedRecord2, so either accessor serves both
    /// opcodes.
    /// </summary>
    public WrappedRecord2 SetMinBrightnessPayload { get { return payload as WrappedRecord2; } }
    public WrappedRecord2 GetMinBrightnessResponsePayload { get { return payload as WrappedRecord2; } }
    /// <summary>
    /// SetDefaultSettingsOpts decodes to PublishHeader, separate from the ColorTuneData used by the
    /// other default-settings opcodes.
    /// </summary>
    public PublishHeader SetDefaultSettingsOptsPayload { get { return payload as PublishHeader; } }
    public TaggedRecord ControlSetAllLampStateDimPayload { get { return payload as TaggedRecord; } }
    /// <summary>
    /// ReadMessage builds ValueRecord2 for kOpcodeType_SetupIntesityScale, and this accessor casts
    /// to that class.
    /// </summary>
    public ValueRecord2 SetupIntensityScalePayload { get { return payload as ValueRecord2; } }
    public IdAndOffsetRecord ExecuteScaledIntensityPayload { get { return payload as IdAndOffsetRecord; } }
    /// <summary>
    /// ReadWriteMemory requests use RamBlockRecord and responses use CountedBytesRecord.
    /// </summary>
    public RamBlockRecord ReadWriteMemoryPayload { get { return payload as RamBlockRecord; } }
    public CountedBytesRecord ReadWriteMemoryResponsePayload { get { return payload as CountedBytesRecord; } }
    /// <summary>
    /// StartupBeacon, ConfigStartup and the ConfigStartup response each get their own class:
    /// StartupRecord, StartupRecord2 and StartupConfigRecord.
    /// </summary>
    public StartupRecord StartupBeaconPayload { get { return payload as StartupRecord; } }
    public StartupRecord2 ConfigStartupPayload { get { return payload as StartupRecord2; } }
    public StartupConfigRecord ConfigStartupResponsePayload { get { return payload as StartupConfigRecord; } }
    /// <summary>
    /// The three emergency-mode opcodes use three separate classes, so each accessor here matches
    /// the object built for its own opcode.
    /// </summary>
    public EmergencyStateRecord EmergencyModePayload { get { return payload as EmergencyStateRecord; } }
    public EmergencyStatusRecord GetEmergencyModeResponsePayload { get { return payload as EmergencyStatusRecord; } }
    public EmergencyConfigRecord SetEmergencyModePayload { get { return payload as EmergencyConfigRecord; } }
    /// <summary>
    /// PayloadRecord2 is built for the K3150 version response and for the primary K3150 version set
    /// and response, so accessors typed PayloadRecord2 return the same object for all three
    /// opcodes.
    /// </summary>
    public PayloadRecord2 GetK3150VersionResponsePayload { get { return payload as PayloadRecord2; } }
    /// <summary>
    /// Colortune data responses decode to SignedDigestRecord and set commands to
    /// SignedDigestShortRecord.
    /// </summary>
    public SignedDigestRecord GetColortuneDataResponsePayload { get { return payload as SignedDigestRecord; } }
    public SignedDigestShortRecord SetColortuneDataPayload { get { return payload as SignedDigestShortRecord; } }
    public NestedPayloadRecord HardwareDiagnosticFullQueryResponsePayload { get { return payload as NestedPayloadRecord; } }
    /// <summary>
    /// ShowFadeTime commands use FadeTimeCommandRecord and their responses use TimeValueRecord.
    /// </summary>
    public FadeTimeCommandRecord ShowFadeTimePayload { get { return payload as FadeTimeCommandRecord; } }
    public TimeValueRecord ShowFadeTimeResponsePayload { get { return payload as TimeValueRecord; } }
    public PayloadFrame2 OTPWritePayload { get { return payload as PayloadFrame2; } }
    public StatusRecord OTPWriteResponsePayload { get { return payload as StatusRecord; } }
    public PayloadRecord2 SetPrimaryK3150VersionPayload { get { return payload as PayloadRecord2; } }
    public PayloadRecord2 GetPrimaryK3150VersionResponsePayload { get { return payload as PayloadRecord2; } }
    /// <summary>
    /// AC magnitude scalar set and get-response share ItemRecord.
    /// </summary>
    public ItemRecord SetAcMagScalarPayload { get { return payload as ItemRecord; } }
    public ItemRecord GetAcMagScalarResponsePayload { get { return payload as ItemRecord; } }
    /// <summary>
    /// Burn-out state get-response and set share MeasurementRecord, so either accessor serves both
    /// opcodes.
    /// </summary>
    public MeasurementRecord GetBurnOutStateResponsePayload { get { return payload as MeasurementRecord; } }
    public MeasurementRecord SetBurnOutStatePayload { get { return payload as MeasurementRecord; } }
    /// <summary>
    /// ReadMessage builds CommandRecord for kOpcodeType_xyCorrection, and this accessor casts to
    /// that class.
    /// </summary>
    public CommandRecord XyCorrectionPayload { get { return payload as CommandRecord; } }
    /// <summary>
    /// The internal calibration results response uses ThresholdBankSet, and starting calibration
    /// uses CalibrationRecord.
    /// </summary>
    public ThresholdBankSet GetInternalCalibrationResultsResponsePayload { get { return payload as ThresholdBankSet; } }
    public CalibrationRecord SetStartInternalCalibrationPayload { get { return payload as CalibrationRecord; } }
    /// <summary>
    /// Analog input options set and get-response share DmxOptionsRecord.
    /// </summary>
    public DmxOptionsRecord SetAnalogInputOptionsPayload { get { return payload as DmxOptionsRecord; } }
    public DmxOptionsRecord GetAnalogInputOptionsResponsePayload { get { return payload as DmxOptionsRecord; } }
    /// <summary>
    /// Analog port fade settings are stored as TaggedRecord2 but come back in the get response as
    /// WrappedRecord3, so the two directions use different layouts.
    /// </summary>
    public TaggedRecord2 StoreAnalogPortFadeSettingsPayload { get { return payload as TaggedRecord2; } }
    public WrappedRecord3 GetAnalogPortFadeSettingsResponsePayload { get { return payload as WrappedRecord3; } }
    /// <summary>
    /// The full AIO configuration response and the single-slot response share AioSlotConfig, while
    /// the single-slot request is read as ByteValue4.
    /// </summary>
    public AioSlotConfig QueryAnalogIOConfigurationResponsePayload { get { return payload as AioSlotConfig; } }
    public AioSlotConfig QuerySingleAIOConfigResponsePayload { get { return payload as AioSlotConfig; } }
    public ByteValue4 QuerySingleAIOConfigPayload { get { return payload as ByteValue4; } }
    /// <summary>
    /// AnalogIOTestPacket uses AioValueBlock, and the output query response uses UShortPairBlock.
    /// </summary>
    public AioValueBlock AnalogIOTestPacketPayload { get { return payload as AioValueBlock; } }
    public UShortPairBlock AnalogIOQueryOutputResponsePayload { get { return payload as UShortPairBlock; } }
    /// <summary>
    /// MessageEnvelope serves four opcodes: store and query-response of the destination address
    /// here, and StoreSourceAddress and SetInterfaceMixing further down. The four accessors typed
    /// MessageEnvelope all return the same object for any of them.
    /// </summary>
    public MessageEnvelope StoreDestinationAddressPayload { get { return payload as MessageEnvelope; } }
    public MessageEnvelope QueryDestinationAddressResponsePayload { get { return payload as MessageEnvelope; } }
    /// <summary>
    /// SetupAnalogIOPorts uses ItemList, forcing a port configuration uses PrefixedEntry, and the
    /// configurations response uses RecordWrapper.
    /// </summary>
    public ItemList SetupAnalogIOPortsPayload { get { return payload as ItemList; } }
    public PrefixedEntry ForceAnalogPortConfigurationPayload { get { return payload as PrefixedEntry; } }
    public RecordWrapper GetAnalogPortConfigurationsResponsePayload { get { return payload as RecordWrapper; } }
    /// <summary>
    /// The HAL analog output values response decodes to WordArrayBlock.
    /// </summary>
    public WordArrayBlock GetHALAnalogOutputValuesResponsePayload { get { return payload as WordArrayBlock; } }
    /// <summary>
    /// A single CC output normal state is set with NormalStateRecord, while the get response
    /// carries NormalStateArrayWrapper.
    /// </summary>
    public NormalStateRecord SetCCOutputNormalStatePayload { get { return payload as NormalStateRecord; } }
    public NormalStateArrayWrapper GetCCOutputNormalStatesResponsePayload { get { return payload as NormalStateArrayWrapper; } }
    /// <summary>
    /// ChannelHeader is built for the set command and for the get response of the binary input
    /// delay. The get request between them uses ChannelFlag, which SetResetDimmerOnEmergency also
    /// uses.
    /// </summary>
    public ChannelHeader SetBinaryInputDelayPayload { get { return payload as ChannelHeader; } }
    public ChannelFlag GetBinaryInputDelayPayload { get { return payload as ChannelFlag; } }
    public ChannelHeader GetBinaryInputDelayResponsePayload { get { return payload as ChannelHeader; } }
    /// <summary>
    /// The HAL analog command and the analog settings command each use a different class for the
    /// request and for the response.
    /// </summary>
    public AnalogCommandPacket HalAnalogCommandPayload { get { return payload as AnalogCommandPacket; } }
    public PortSettingsMessage HalAnalogCommandResponsePayload { get { return payload as PortSettingsMessage; } }
    public AnalogSettingsMessage AnalogSettingsCommandPayload { get { return payload as AnalogSettingsMessage; } }
    public AnalogSettingsEnvelope AnalogSettingsCommandResponsePayload { get { return payload as AnalogSettingsEnvelope; } }
    /// <summary>
    /// The analog input values response decodes to UInt16ArrayMessage.
    /// </summary>
    public UInt16ArrayMessage QueryAnalogInputValuesResponsePayload { get { return payload as UInt16ArrayMessage; } }
    /// <summary>
    /// Analog cutoff enable requests use BytePairMessage, and their query response uses
    /// ByteArrayMessage.
    /// </summary>
    public BytePairMessage EnableAnalogCutoffPayload { get { return payload as BytePairMessage; } }
    public ByteArrayMessage EnableAnalogCutoffQueryResponsePayload { get { return payload as ByteArrayMessage; } }
    /// <summary>
    /// N2AuxBoardStatusResponse decodes to FwUpdateResponse.
    /// </summary>
    public FwUpdateResponse N2AuxBoardStatusResponsePayload { get { return payload as FwUpdateResponse; } }
    /// <summary>
    /// Aux board commands and their responses share AuxBoardMessage, and N2 tester commands and
    /// responses share AuxBoardEnvelope.
    /// </summary>
    public AuxBoardMessage AuxBoardCommandPayload { get { return payload as AuxBoardMessage; } }
    public AuxBoardMessage AuxBoardCommandResponsePayload { get { return payload as AuxBoardMessage; } }
    public AuxBoardEnvelope N2TesterCommandPayload { get { return payload as AuxBoardEnvelope; } }
    public AuxBoardEnvelope N2TesterCommandResponsePayload { get { return payload as AuxBoardEnvelope; } }
    /// <summary>
    /// DebugIDataRead and DebugSFRRead both decode to ConfigRecord, and their responses both decode
    /// to OtpRecord, so these four accessors pair up by class rather than by opcode.
    /// </summary>
    public ConfigRecord DebugIDataReadPayload { get { return payload as ConfigRecord; } }
    public OtpRecord DebugIDataReadResponsePayload { get { return payload as OtpRecord; } }
    public ConfigRecord DebugSFRReadPayload { get { return payload as ConfigRecord; } }
    public OtpRecord DebugSFRReadResponsePayload { get { return payload as OtpRecord; } }
    /// <summary>
    /// DebugIDataWrite uses ExtendedRecord, and its response uses StatusRecord2.
    /// </summary>
    public ExtendedRecord DebugIDataWritePayload { get { return payload as ExtendedRecord; } }
    public StatusRecord2 DebugIDataWriteResponsePayload { get { return payload as StatusRecord2; } }
    /// <summary>
    /// WriteDebugRegister and ReadDebugRegisterResponse share CounterRecord2.
    /// </summary>
    public CounterRecord2 WriteDebugRegisterPayload { get { return payload as CounterRecord2; } }
    public CounterRecord2 ReadDebugRegisterResponsePayload { get { return payload as CounterRecord2; } }
    /// <summary>
    /// Colortune gain token requests use BufferRecord and responses use GainRecord.
    /// </summary>
    public BufferRecord ColortuneGainTokenPayload { get { return payload as BufferRecord; } }
    public GainRecord ColortuneGainTokenResponsePayload { get { return payload as GainRecord; } }
    /// <summary>
    /// Linear info responses decode to ChannelRecord2 and set commands to ChannelList;
    /// SetLinearRepair uses TimedValue.
    /// </summary>
    public ChannelRecord2 GetLinearInfoResponsePayload { get { return payload as ChannelRecord2; } }
    public ChannelList SetLinearInfoPayload { get { return payload as ChannelList; } }
    public TimedValue SetLinearRepairPayload { get { return payload as TimedValue; } }
    /// <summary>
    /// global:: starts the name lookup at the global namespace, so this names the top-level Payload
    /// type, which has nothing to do with this class's Payload property.
    /// </summary>
    public global::Payload GphyForwardMMEPayload { get { return payload as global::Payload; } }
    /// <summary>
    /// Linear peripheral state and linear calibration stage each use one class for set and another
    /// for the get response.
    /// </summary>
    public PeripheralStatus SetLinearPeripheralStatePayload { get { return payload as PeripheralStatus; } }
    public PeripheralReport GetLinearPeripheralStateResponsePayload { get { return payload as PeripheralReport; } }
    public CalStageStatus SetLinearCalStagePayload { get { return payload as CalStageStatus; } }
    public CalStageReport GetLinearCalStageResponsePayload { get { return payload as CalStageReport; } }
    /// <summary>
    /// The linear update status response decodes to BytePair2, a class separate from the BytePair
    /// used by the ADR end-device opcodes.
    /// </summary>
    public BytePair2 GetLinearUpdateStatusResponsePayload { get { return payload as BytePair2; } }
    /// <summary>
    /// RepeatGreenphyBroadcasts uses CounterValue and SetGreenphyReturnPath uses NestedList.
    /// </summary>
    public CounterValue RepeatGreenphyBroadcastsPayload { get { return payload as CounterValue; } }
    public NestedList SetGreenphyReturnPathPayload { get { return payload as NestedList; } }
    /// <summary>
    /// Brownout signal timing is set with DurationValue, and brownout info comes back as
    /// CompositeRecord2.
    /// </summary>
    public DurationValue SetBrownoutSignalTimingPayload { get { return payload as DurationValue; } }
    public CompositeRecord2 GetBrownoutInfoResponsePayload { get { return payload as CompositeRecord2; } }
    /// <summary>
    /// The signaling wire values response decodes to BytePairRecord2.
    /// </summary>
    public BytePairRecord2 GetSignalingWireValuesResponsePayload { get { return payload as BytePairRecord2; } }
    /// <summary>
    /// Disabled sites set and get-response share NestedRecord, so either accessor serves both
    /// opcodes.
    /// </summary>
    public NestedRecord SetDisabledSitesPayload { get { return payload as NestedRecord; } }
    public NestedRecord GetDisabledSitesResponsePayload { get { return payload as NestedRecord; } }
    /// <summary>
    /// The IRQ trigger threshold command and its response share ControlPair, and the signaling wire
    /// enable pair below shares SubTypeRecord.
    /// </summary>
    public ControlPair IrqTriggerThresholdCommandPayload { get { return payload as ControlPair; } }
    public ControlPair IrqTriggerThresholdCommandResponsePayload { get { return payload as ControlPair; } }
    public SubTypeRecord SignalingWireEnablePayload { get { return payload as SubTypeRecord; } }
    public SubTypeRecord SignalingWireEnableResponsePayload { get { return payload as SubTypeRecord; } }
    /// <summary>
    /// The publishing propagator command and response use separate classes.
    /// </summary>
    public PublishingPropagatorCommand PublishingPropagatorCommandPayload { get { return payload as PublishingPropagatorCommand; } }
    public PublishingPropagatorResponse PublishingPropagatorCommandResponsePayload { get { return payload as PublishingPropagatorResponse; } }
    /// <summary>
    /// The Zigbee routing method, the peripheral state message and the radio hardware type response
    /// each decode to a class of their own.
    /// </summary>
    public ZigbeeRoutingMethodPayload SetZigbeeRoutingMethodPayload { get { return payload as ZigbeeRoutingMethodPayload; } }
    public PeripheralStatePayload SetPeripheralStateMessagePayload { get { return payload as PeripheralStatePayload; } }
    public RadioHardwareTypePayload GetRadioHardwareTypeResponsePayload { get { return payload as RadioHardwareTypePayload; } }
    /// <summary>
    /// Each diagnostic table read below has one class for the request and a different one for the
    /// response.
    /// </summary>
    public ByteValuePayload DiagnosticReadNeighborTableEntryPayload { get { return payload as ByteValuePayload; } }
    /// <summary>
    /// Fully qualified because the property has the same name as its type.
    /// </summary>
    public Oblania.Generated.DiagnosticReadNeighborTableEntryResponsePayload DiagnosticReadNeighborTableEntryResponsePayload { get { return payload as Oblania.Generated.DiagnosticReadNeighborTableEntryResponsePayload; } }
    public ByteStatePayload DiagnosticReadRouteTableEntryPayload { get { return payload as ByteStatePayload; } }
    public IntValuePayload DiagnosticReadRouteTableEntryResponsePayload { get { return payload as IntValuePayload; } }
    public ByteCodePayload DiagnosticReadSourceRouteTableEntryPayload { get { return payload as ByteCodePayload; } }
    public PacketHeader DiagnosticReadSourceRouteTableEntryResponsePayload { get { return payload as PacketHeader; } }
    /// <summary>
    /// DiagnosticRunTest requests decode to DiagnosticTestResult, and the two-hop stats response
    /// uses CounterRecord3.
    /// </summary>
    public DiagnosticTestResult DiagnosticRunTestPayload { get { return payload as DiagnosticTestResult; } }
    public CounterRecord3 DiagnosticTwoHopStatsTestResponsePayload { get { return payload as CounterRecord3; } }
    public ByteValue5 DiagnosticReadAddressTableEntryPayload { get { return payload as ByteValue5; } }
    public ExtendedAddressRecord DiagnosticReadAddressTableEntryResponsePayload { get { return payload as ExtendedAddressRecord; } }
    /// <summary>
    /// Dimmer phase mode is set with DimmerPhaseModeValue. The dimmer temperature and phase error
    /// reads each use one class for the request and another for the response.
    /// </summary>
    public DimmerPhaseModeValue SetDimmerPhaseModePayload { get { return payload as DimmerPhaseModeValue; } }
    public ByteSetting GetDimmerTempPayload { get { return payload as ByteSetting; } }
    public ByteLevel GetDimmerTempResponsePayload { get { return payload as ByteLevel; } }
    /// <summary>
    /// GetDimmerPhaseError requests decode to Int32Placeholder, and responses decode to Int32Value.
    /// </summary>
    public Int32Placeholder GetDimmerPhaseErrorPayload { get { return payload as Int32Placeholder; } }
    public Int32Value GetDimmerPhaseErrorResponsePayload { get { return payload as Int32Value; } }
    /// <summary>
    /// BroadcastAckResponses decodes to ExtendedConfigRecord.
    /// </summary>
    public ExtendedConfigRecord BroadcastAckResponsesPayload { get { return payload as ExtendedConfigRecord; } }
    /// <summary>
    /// The limited and extended triac variants reuse Uint32Value, so this accessor, the next two
    /// and SetTriacControlPayload all return the same object for any triac-control packet.
    /// </summary>
    public Uint32Value SetTriacControlLimitedPayload { get { return payload as Uint32Value; } }
    public Uint32Value SetTriacControlExtendedPayload { get { return payload as Uint32Value; } }
    public Uint32Value GetTriacControlExtendedResponsePayload { get { return payload as Uint32Value; } }
    /// <summary>
    /// Colortune step size set and get-response share ByteFlag.
    /// </summary>
    public ByteFlag SetColortuneStepSizePayload { get { return payload as ByteFlag; } }
    public ByteFlag GetColortuneStepSizeResponsePayload { get { return payload as ByteFlag; } }
    /// <summary>
    /// UInt32Value differs from the Uint32Value used for triac control, because C# names are
    /// case-sensitive. ReadMessage builds UInt32Value for the two lumens safety threshold opcodes.
    /// </summary>
    public UInt32Value SetACDCLumensSafetyThreshPayload { get { return payload as UInt32Value; } }
    public UInt32Value GetACDCLumensSafetyThreshResponsePayload { get { return payload as UInt32Value; } }
    /// <summary>
    /// The watt-hour set command, its response and the get response use three separate classes.
    /// </summary>
    public UInt32Measure SetACDCWattHourPayload { get { return payload as UInt32Measure; } }
    public AcdcWatthourStatusValue SetACDCWattHourResponsePayload { get { return payload as AcdcWatthourStatusValue; } }
    public WatthourStatusReading GetACDCWattHourResponsePayload { get { return payload as WatthourStatusReading; } }
    /// <summary>
    /// The lifetime count set command, its response and the get response also use three separate
    /// classes.
    /// </summary>
    public UInt32Reading SetACDCLifetimeCountPayload { get { return payload as UInt32Reading; } }
    public LifetimeCountStatusMessage SetACDCLifetimeCountResponsePayload { get { return payload as LifetimeCountStatusMessage; } }
    public LifetimeStatusAndCountMessage GetACDCLifetimeCountResponsePayload { get { return payload as LifetimeStatusAndCountMessage; } }
    /// <summary>
    /// SetLoggingAddress uses FlaggedEntryTable, and its response uses AddressSetStatusMessage.
    /// </summary>
    public FlaggedEntryTable SetLoggingAddressPayload { get { return payload as FlaggedEntryTable; } }
    public AddressSetStatusMessage SetLoggingAddressResponsePayload { get { return payload as AddressSetStatusMessage; } }
    /// <summary>
    /// Eui64Message is also built for GetShortAddress, so GetShortAddressPayload returns the same
    /// object for either opcode.
    /// </summary>
    public Eui64Message GetRadioMACResponsePayload { get { return payload as Eui64Message; } }
    /// <summary>
    /// The CC log and trigger log read requests share UintPairMessage, so this accessor and the
    /// next return the same object for either request.
    /// </summary>
    public UintPairMessage ReadCCLogFilePayload { get { return payload as UintPairMessage; } }
    public UintPairMessage ReadTriggerLogPayload { get { return payload as UintPairMessage; } }
    /// <summary>
    /// The three log-read responses share CountersWithPayloadMessage, so these three accessors
    /// return the same object for any of them.
    /// </summary>
    public CountersWithPayloadMessage ReadLogFileResponsePayload { get { return payload as CountersWithPayloadMessage; } }
    public CountersWithPayloadMessage ReadCCLogFileResponsePayload { get { return payload as CountersWithPayloadMessage; } }
    public CountersWithPayloadMessage ReadTriggerLogResponsePayload { get { return payload as CountersWithPayloadMessage; } }
    /// <summary>
    /// NullPayloadMessage is built for GetADCCalibration, ResetAnalogPorts and EraseAllTriggers, so
    /// the three accessors typed NullPayloadMessage all return it for any of those opcodes.
    /// </summary>
    public NullPayloadMessage GetADCCalibrationPayload { get { return payload as NullPayloadMessage; } }
    /// <summary>
    /// The ADC calibration response decodes to CounterMessage.
    /// </summary>
    public CounterMessage GetADCCalibrationResponsePayload { get { return payload as CounterMessage; } }
    public SingleByteMessage GetOpticIDResponsePayload { get { return payload as SingleByteMessage; } }
    /// <summary>
    /// The modular bulb info response decodes to ChildRecordMessage.
    /// </summary>
    public ChildRecordMessage GetModularBulbInfoResponsePayload { get { return payload as ChildRecordMessage; } }
    /// <summary>
    /// The radio hardware revision get-response and set share NestedPayloadMessage.
    /// </summary>
    public NestedPayloadMessage GetRadioHardwareRevResponsePayload { get { return payload as NestedPayloadMessage; } }
    public NestedPayloadMessage SetRadioHardwareRevPayload { get { return payload as NestedPayloadMessage; } }
    /// <summary>
    /// The AC reset characteristics command and its get response share IdentifiedPayload.
    /// </summary>
    public IdentifiedPayload AcResetCharacteristicsPayload { get { return payload as IdentifiedPayload; } }
    public IdentifiedPayload GetAcResetCharacteristicsResponsePayload { get { return payload as IdentifiedPayload; } }
    /// <summary>
    /// OTP patch status set and get-response share ByteMessage.
    /// </summary>
    public ByteMessage SetOTPPatchStatusPayload { get { return payload as ByteMessage; } }
    public ByteMessage GetOTPPatchStatusResponsePayload { get { return payload as ByteMessage; } }
    /// <summary>
    /// KeypadCommand and CloudButtonCommand each use a class of their own.
    /// </summary>
    public KeypadCommandMessage KeypadCommandPayload { get { return payload as KeypadCommandMessage; } }
    /// <summary>
    /// Active and startup time trigger groups share TimeTriggerGroupsMessage, so Opcode is what
    /// tells the two apart.
    /// </summary>
    public TimeTriggerGroupsMessage SetActiveTimeTriggerGroupsPayload { get { return payload as TimeTriggerGroupsMessage; } }
    public TimeTriggerGroupsMessage SetStartupTimeTriggerGroupsPayload { get { return payload as TimeTriggerGroupsMessage; } }
    public CloudButtonMessage CloudButtonCommandPayload { get { return payload as CloudButtonMessage; } }
    /// <summary>
    /// StoreTrigger, the GetTrigger response, EraseTriggers and GetTrigger each decode to a
    /// separate class: OpcodeMessage, CommandPacket, LampStateBlock and SingleLampStateCommand.
    /// </summary>
    public OpcodeMessage StoreTriggerPayload { get { return payload as OpcodeMessage; } }
    public CommandPacket GetTriggerResponsePayload { get { return payload as CommandPacket; } }
    public LampStateBlock EraseTriggersPayload { get { return payload as LampStateBlock; } }
    public SingleLampStateCommand GetTriggerPayload { get { return payload as SingleLampStateCommand; } }
    /// <summary>
    /// The ADR master config set and info response share RgbColor.
    /// </summary>
    public RgbColor SetADRMasterConfigPayload { get { return payload as RgbColor; } }
    public RgbColor GetADRMasterInfoResponsePayload { get { return payload as RgbColor; } }
    /// <summary>
    /// Adding local addresses to a group, with or without sending to the radio, shares
    /// TriggerGroupSet, and Opcode carries the radio choice.
    /// </summary>
    public TriggerGroupSet AddLocalAddressesToGroupNoSendToRadioPayload { get { return payload as TriggerGroupSet; } }
    public TriggerGroupSet AddLocalAddressesToGroupPayload { get { return payload as TriggerGroupSet; } }
    /// <summary>
    /// Each logical and local address group operation below decodes to its own class, so each of
    /// these accessors matches one opcode.
    /// </summary>
    public ChannelSamples AddLogicalsToGroupPayload { get { return payload as ChannelSamples; } }
    public GroupRecord RemoveLocalAddressesFromGroupPayload { get { return payload as GroupRecord; } }
    public ChannelLevels RemoveLogicalsFromGroupPayload { get { return payload as ChannelLevels; } }
    public CounterRecord4 RemoveAllLocalAddressesFromGroupPayload { get { return payload as CounterRecord4; } }
    public OffsetRecord RemoveAllLogicalsFromGroupPayload { get { return payload as OffsetRecord; } }
    public LengthRecord GetLogicalsFromGroupPayload { get { return payload as LengthRecord; } }
    public FlaggedSamples GetLogicalsFromGroupResponsePayload { get { return payload as FlaggedSamples; } }
    public TimerRecord GetLocalAddressesFromGroupPayload { get { return payload as TimerRecord; } }
    public FlaggedGroups GetLocalAddressesFromGroupResponsePayload { get { return payload as FlaggedGroups; } }
    /// <summary>
    /// KeypadSetMasterGroup decodes to StatusRecord3.
    /// </summary>
    public StatusRecord3 KeypadSetMasterGroupPayload { get { return payload as StatusRecord3; } }
    /// <summary>
    /// Five faceplate and button set or get-response opcodes share FaceplateStorageRecord, so these
    /// five accessors return the same object for any of them.
    /// </summary>
    public FaceplateStorageRecord SetFaceplateConfigPayload { get { return payload as FaceplateStorageRecord; } }
    public FaceplateStorageRecord SetButtonConfigPayload { get { return payload as FaceplateStorageRecord; } }
    public FaceplateStorageRecord SetFaceplateFactorySettingsPayload { get { return payload as FaceplateStorageRecord; } }
    public FaceplateStorageRecord GetFaceplateConfigResponsePayload { get { return payload as FaceplateStorageRecord; } }
    public FaceplateStorageRecord GetButtonConfigResponsePayload { get { return payload as FaceplateStorageRecord; } }
    /// <summary>
    /// The three set responses share FaceplateStatusRecord.
    /// </summary>
    public FaceplateStatusRecord SetFaceplateConfigResponsePayload { get { return payload as FaceplateStatusRecord; } }
    public FaceplateStatusRecord SetButtonConfigResponsePayload { get { return payload as FaceplateStatusRecord; } }
    public FaceplateStatusRecord SetFaceplateFactorySettingsResponsePayload { get { return payload as FaceplateStatusRecord; } }
    /// <summary>
    /// GetButtonConfig requests use CounterRecord5, and the faceplate factory settings response
    /// uses FaceplateEntry.
    /// </summary>
    public CounterRecord5 GetButtonConfigPayload { get { return payload as CounterRecord5; } }
    public FaceplateEntry GetFaceplateFactorySettingsResponsePayload { get { return payload as FaceplateEntry; } }
    /// <summary>
    /// The keypad button state response decodes to ByteArrayRecord2.
    /// </summary>
    public ByteArrayRecord2 QueryKeypadButtonStateResponsePayload { get { return payload as ByteArrayRecord2; } }
    /// <summary>
    /// HeaderRecord2 is built for GetLogic and for InvokeWithArgs, so InvokeWithArgsPayload returns
    /// the same object for either opcode.
    /// </summary>
    public HeaderRecord2 GetLogicPayload { get { return payload as HeaderRecord2; } }
    /// <summary>
    /// The GetLogic response uses LogicHeaderRecord, and SetLogic uses LogicBlock.
    /// </summary>
    public LogicHeaderRecord GetLogicResponsePayload { get { return payload as LogicHeaderRecord; } }
    public LogicBlock SetLogicPayload { get { return payload as LogicBlock; } }
    /// <summary>
    /// The distributed controller config set, get request and get response each use a separate
    /// class.
    /// </summary>
    public ReferenceRecord SetDistributedControllerConfigPayload { get { return payload as ReferenceRecord; } }
    public ControllerConfigRecord GetDistributedControllerConfigPayload { get { return payload as ControllerConfigRecord; } }
    public SubHeaderRecord GetDistributedControllerConfigResponsePayload { get { return payload as SubHeaderRecord; } }
    /// <summary>
    /// X2 faceplate factory settings requests use FaceplateHeader, and their responses use
    /// ObjectChunk.
    /// </summary>
    public FaceplateHeader GetX2FaceplateFactorySettingsPayload { get { return payload as FaceplateHeader; } }
    public ObjectChunk GetX2FaceplateFactorySettingsResponsePayload { get { return payload as ObjectChunk; } }
    /// <summary>
    /// The distributed controller diagnostic command and its response use PrimaryRecord and
    /// SecondaryRecord.
    /// </summary>
    public PrimaryRecord DistributedControllerDiagnosticCommandPayload { get { return payload as PrimaryRecord; } }
    public SecondaryRecord DistributedControllerDiagnosticCommandResponsePayload { get { return payload as SecondaryRecord; } }
    /// <summary>
    /// GetFadeValue requests decode to FadeValueField, and responses decode to UIntField.
    /// </summary>
    public FadeValueField GetFadeValuePayload { get { return payload as FadeValueField; } }
    public UIntField GetFadeValueResponsePayload { get { return payload as UIntField; } }
    /// <summary>
    /// ByteTriple is built for SetupPCALPWMPort and for InvokeWithBytes, so both accessors return
    /// the same object for either opcode.
    /// </summary>
    public ByteTriple SetupPCALPWMPortPayload { get { return payload as ByteTriple; } }
    /// <summary>
    /// The message broker client configuration set and get-response share ExtendedPayloadBlock.
    /// </summary>
    public ExtendedPayloadBlock SetMessageBrokerClientConfigurationPayload { get { return payload as ExtendedPayloadBlock; } }
    public ExtendedPayloadBlock GetMessageBrokerClientConfigurationResponsePayload { get { return payload as ExtendedPayloadBlock; } }
    /// <summary>
    /// The DMX input buffer, input status and input mapping responses each decode to a separate
    /// class.
    /// </summary>
    public FixedDataBlock QueryDMXInputBufferResponsePayload { get { return payload as FixedDataBlock; } }
    /// <summary>
    /// The Testrack control chip diagnostics response decodes to UShortField.
    /// </summary>
    public UShortField GetTestrackControlChipDiagnosticsResponsePayload { get { return payload as UShortField; } }
    public DmxInputStatusField QueryDMXInputStatusResponsePayload { get { return payload as DmxInputStatusField; } }
    public ChannelTable QueryDMXInputMappingResponsePayload { get { return payload as ChannelTable; } }
    /// <summary>
    /// The content query response decodes to RecordTable.
    /// </summary>
    public RecordTable QueryContentResponsePayload { get { return payload as RecordTable; } }
    /// <summary>
    /// Set, get request and get response of the network interface parameters share
    /// NetworkInterfaceInfo, so the get request is read with the same layout as the response.
    /// </summary>
    public NetworkInterfaceInfo SetNetworkInterfaceParametersPayload { get { return payload as NetworkInterfaceInfo; } }
    public NetworkInterfaceInfo GetNetworkInterfaceParametersPayload { get { return payload as NetworkInterfaceInfo; } }
    public NetworkInterfaceInfo GetNetworkInterfaceParametersResponsePayload { get { return payload as NetworkInterfaceInfo; } }
    /// <summary>
    /// The same three-way sharing holds for DNS settings with InterfaceSettings.
    /// </summary>
    public InterfaceSettings SetNetworkInterfaceDnsPayload { get { return payload as InterfaceSettings; } }
    public InterfaceSettings GetNetworkInterfaceDnsPayload { get { return payload as InterfaceSettings; } }
    public InterfaceSettings GetNetworkInterfaceDnsResponsePayload { get { return payload as InterfaceSettings; } }
    /// <summary>
    /// SetWiFiSSID decodes to PublicKey, and SetWiFiSecurityParameters decodes to WiFiCredentials.
    /// </summary>
    public PublicKey SetWiFiSSIDPayload { get { return payload as PublicKey; } }
    public WiFiCredentials SetWiFiSecurityParametersPayload { get { return payload as WiFiCredentials; } }
    /// <summary>
    /// The local groups targeting interface request uses InterfaceInfo, and its response uses
    /// RadioSettings2.
    /// </summary>
    public InterfaceInfo GetLocalGroupsTargetingInterfacePayload { get { return payload as InterfaceInfo; } }
    public RadioSettings2 GetLocalGroupsTargetingInterfaceResponsePayload { get { return payload as RadioSettings2; } }
    /// <summary>
    /// The peer PAN response, add and remove each use a separate class.
    /// </summary>
    public Envelope GetPeerPANsResponsePayload { get { return payload as Envelope; } }
    public TripleSlotBlock AddPeerPANsPayload { get { return payload as TripleSlotBlock; } }
    public TripleSlotRecord RemovePeerPANsPayload { get { return payload as TripleSlotRecord; } }
    /// <summary>
    /// ShortArrayBlock is also built for SetAssignedNetwork, so SetAssignedNetworkPayload returns
    /// the same object for either opcode.
    /// </summary>
    public ShortArrayBlock StoreZBMACsPayload { get { return payload as ShortArrayBlock; } }
    /// <summary>
    /// EraseZBMACs uses LongShortBlock, and the ZB MAC response uses ExtendedBlock.
    /// </summary>
    public LongShortBlock EraseZBMACsPayload { get { return payload as LongShortBlock; } }
    public ExtendedBlock GetZBMACsResponsePayload { get { return payload as ExtendedBlock; } }
    /// <summary>
    /// The config file hash response decodes to Hash16Block.
    /// </summary>
    public Hash16Block GetConfigFileHashResponsePayload { get { return payload as Hash16Block; } }
    /// <summary>
    /// The three time-setting opcodes use FourPartRecord2, ThreePartRecord and Region.
    /// </summary>
    public FourPartRecord2 TimeSetTimeAndLocationPayload { get { return payload as FourPartRecord2; } }
    public ThreePartRecord TimeSetDSTPayload { get { return payload as ThreePartRecord; } }
    public Region TimeSetArbitraryDSTPayload { get { return payload as Region; } }
    /// <summary>
    /// Each event and blackout rule create, erase, query and query-response opcode maps to a
    /// separate class, so each of these accessors matches one opcode.
    /// </summary>
    public Packet EventRuleCreatePayload { get { return payload as Packet; } }
    public Token EventRuleErasePayload { get { return payload as Token; } }
    /// <summary>
    /// The active time trigger groups query response decodes to Digest.
    /// </summary>
    public Digest QueryActiveTimeTriggerGroupsResponsePayload { get { return payload as Digest; } }
    public Message3 BlackoutRuleCreatePayload { get { return payload as Message3; } }
    public Switch BlackoutRuleErasePayload { get { return payload as Switch; } }
    public Tag16 EventRuleQueryPayload { get { return payload as Tag16; } }
    public Priority BlackoutRuleQueryPayload { get { return payload as Priority; } }
    public Record EventRuleQueryResponsePayload { get { return payload as Record; } }
    public Notice BlackoutRuleQueryResponsePayload { get { return payload as Notice; } }
    /// <summary>
    /// EventSchedulingSetDebugMode decodes to Pair.
    /// </summary>
    public Pair EventSchedulingSetDebugModePayload { get { return payload as Pair; } }
    /// <summary>
    /// The debug fire-next-event, current time and next alarm responses use SessionHeader,
    /// SessionTag and SessionToken.
    /// </summary>
    public SessionHeader EventSchedulingDebugFireNextEventResponsePayload { get { return payload as SessionHeader; } }
    public SessionTag TimeGetCurrentTimeResponsePayload { get { return payload as SessionTag; } }
    public SessionToken TimeGetNextAlarmResponsePayload { get { return payload as SessionToken; } }
    /// <summary>
    /// AstroClampSet uses ChannelConfig, and its get response uses ModeDescriptor.
    /// </summary>
    public ChannelConfig AstroClampSetPayload { get { return payload as ChannelConfig; } }
    /// <summary>
    /// PortNumber is built for AstroClampGet, GetChipInfo and GetLinearSerialNumber, so this
    /// accessor, GetChipInfoPayload and GetLinearSerialNumberPayload return the same object for all
    /// three.
    /// </summary>
    public PortNumber AstroClampGetPayload { get { return payload as PortNumber; } }
    public ModeDescriptor AstroClampGetResponsePayload { get { return payload as ModeDescriptor; } }
    /// <summary>
    /// The generic trigger response decodes to ShortCounter.
    /// </summary>
    public ShortCounter GenericTriggerResponsePayload { get { return payload as ShortCounter; } }
    /// <summary>
    /// The touch board diagnostic query uses WideCounter, and its response uses TaggedValue.
    /// </summary>
    public WideCounter TouchBoardDiagnosticQueryPayload { get { return payload as WideCounter; } }
    public TaggedValue TouchBoardDiagnosticQueryResponsePayload { get { return payload as TaggedValue; } }
    /// <summary>
    /// SetupDMXForController uses ChannelTable2, and the V2 DMX fixtures response uses
    /// ChannelRecord3.
    /// </summary>
    public ChannelTable2 SetupDMXForControllerPayload { get { return payload as ChannelTable2; } }
    public ChannelRecord3 GetDMXFixturesResponseV2Payload { get { return payload as ChannelRecord3; } }
    /// <summary>
    /// DMXTestPacket decodes to DataPacket, separate from the PayloadFrame and ShortPayloadFrame
    /// used by live DMX packets.
    /// </summary>
    public DataPacket DMXTestPacketPayload { get { return payload as DataPacket; } }
    /// <summary>
    /// Storing, removing and querying DMX addresses use three separate classes.
    /// </summary>
    public KeyValueRecord StoreDmxAddressPayload { get { return payload as KeyValueRecord; } }
    public TagRecord RemoveDmxAddressPayload { get { return payload as TagRecord; } }
    public EntryList QueryDmxAddressResponsePayload { get { return payload as EntryList; } }
    /// <summary>
    /// DMX type set and get-response share TypedValue.
    /// </summary>
    public TypedValue SetDMXTypePayload { get { return payload as TypedValue; } }
    public TypedValue GetDMXTypeResponsePayload { get { return payload as TypedValue; } }
    /// <summary>
    /// The most recently fired time trigger response uses CompositeRecord3, and FireTimeTrigger
    /// uses NumberRecord.
    /// </summary>
    public CompositeRecord3 QueryMostRecentlyFiredTimeTriggerResponsePayload { get { return payload as CompositeRecord3; } }
    public NumberRecord FireTimeTriggerPayload { get { return payload as NumberRecord; } }
    /// <summary>
    /// The configuration file response decodes to PayloadBlock.
    /// </summary>
    public PayloadBlock GetCfgFileResponsePayload { get { return payload as PayloadBlock; } }
    /// <summary>
    /// UpgradeTargetFirmware uses DeviceIdentity, and its progress response uses the fully
    /// qualified Oblania.Types.DeviceDescriptor.
    /// </summary>
    public DeviceIdentity UpgradeTargetFirmwarePayload { get { return payload as DeviceIdentity; } }
    public Oblania.Types.DeviceDescriptor GetUpgradeTargetFirmwareProgressResponsePayload { get { return payload as Oblania.Types.DeviceDescriptor; } }
    /// <summary>
    /// The max and min linear version response decodes to EndpointPair, and the bootloader version
    /// response decodes to SingleEndpoint.
    /// </summary>
    public EndpointPair GetMaxAndMinLinearVersionResponsePayload { get { return payload as EndpointPair; } }
    public SingleEndpoint GetBootloaderVersionResponsePayload { get { return payload as SingleEndpoint; } }
    /// <summary>
    /// The linear FOTA running response decodes to RgbColor2, a class separate from the RgbColor
    /// used for ADR master config.
    /// </summary>
    public RgbColor2 GetLinearFOTAIsRunningResponsePayload { get { return payload as RgbColor2; } }
    /// <summary>
    /// The publishing propagator response retrieval uses LongDataBlock, and the missed responses
    /// request uses ChannelList2.
    /// </summary>
    public LongDataBlock GetPublishingPropResponsesRespPayload { get { return payload as LongDataBlock; } }
    public ChannelList2 GetMissedPublishingPropResponsesPayload { get { return payload as ChannelList2; } }
    /// <summary>
    /// PreviewDmx decodes to SampleBlock.
    /// </summary>
    public SampleBlock PreviewDmxPayload { get { return payload as SampleBlock; } }
    /// <summary>
    /// XML subtree store and get each use one class for the request and another for the response.
    /// </summary>
    public RecordEnvelope2 StoreXMLSubtreeDataPayload { get { return payload as RecordEnvelope2; } }
    public SubtreeDataResponse StoreXMLSubtreeDataResponsePayload { get { return payload as SubtreeDataResponse; } }
    public HeaderWrapper GetXMLSubtreeFromConfigurationPayload { get { return payload as HeaderWrapper; } }
    public ConfigurationResponse GetXMLSubtreeFromConfigurationResponsePayload { get { return payload as ConfigurationResponse; } }
    /// <summary>
    /// The timestamp store, its response and the get response use three separate classes.
    /// </summary>
    public TimestampRecord StoreTimestampPayload { get { return payload as TimestampRecord; } }
    public TimestampStatusMessage StoreTimestampResponsePayload { get { return payload as TimestampStatusMessage; } }
    public NestedStatusMessage GetTimestampResponsePayload { get { return payload as NestedStatusMessage; } }
    /// <summary>
    /// The satellite AC magnitude response uses PowerStatusMessage, and the K3150 firmware status
    /// response uses FirmwareStatusMessage.
    /// </summary>
    public PowerStatusMessage GetSatelliteACMagnitudeResponsePayload { get { return payload as PowerStatusMessage; } }
    public FirmwareStatusMessage GetK3150FWStatusTokenResponsePayload { get { return payload as FirmwareStatusMessage; } }
    /// <summary>
    /// BytePairMessage3 is also built for GetTriacMode, so GetTriacModePayload returns the same
    /// object for either opcode.
    /// </summary>
    public BytePairMessage3 SatelliteBrownoutCmdPayload { get { return payload as BytePairMessage3; } }
    /// <summary>
    /// SetBroadcastAck decodes to ByteValueMessage.
    /// </summary>
    public ByteValueMessage SetBroadcastAckPayload { get { return payload as ByteValueMessage; } }
    /// <summary>
    /// UShortValueMessage is also built for SetEmergencyMasterAddress, so both accessors return the
    /// same object for either opcode.
    /// </summary>
    public UShortValueMessage BroadcastAckTestPayload { get { return payload as UShortValueMessage; } }
    /// <summary>
    /// The broadcast ack test response decodes to OblaniaDataMessage.
    /// </summary>
    public OblaniaDataMessage BroadcastAckTestResponsePayload { get { return payload as OblaniaDataMessage; } }
    /// <summary>
    /// The GreenPHY MAC response decodes to WrappedStatusMessage.
    /// </summary>
    public WrappedStatusMessage GetGreenPHYMACResponsePayload { get { return payload as WrappedStatusMessage; } }
    public PortNumber GetChipInfoPayload { get { return payload as PortNumber; } }
    /// <summary>
    /// The chip info response decodes to ChipInfoMessage.
    /// </summary>
    public ChipInfoMessage GetChipInfoResponsePayload { get { return payload as ChipInfoMessage; } }
    /// <summary>
    /// The provider long addresses response decodes to LinearAddressList.
    /// </summary>
    public LinearAddressList GetProviderLongAddressesResponsePayload { get { return payload as LinearAddressList; } }
    public SingleByteValue SetLinearProvisionedTokenPayload { get { return payload as SingleByteValue; } }
    /// <summary>
    /// The hardware interface configuration response decodes to HardwareInterfaceConfiguration.
    /// </summary>
    public HardwareInterfaceConfiguration GetHardwareInterfaceConfigurationResponsePayload { get { return payload as HardwareInterfaceConfiguration; } }
    /// <summary>
    /// StartPropResponse decodes to LinearInfoFragment.
    /// </summary>
    public LinearInfoFragment StartPropResponsePayload { get { return payload as LinearInfoFragment; } }
    public PortNumber GetLinearSerialNumberPayload { get { return payload as PortNumber; } }
    public FixedByteBlock GetLinearSerialNumberResponsePayload { get { return payload as FixedByteBlock; } }
    public BytePairMessage3 GetTriacModePayload { get { return payload as BytePairMessage3; } }
    /// <summary>
    /// The triac mode response decodes to ByteCountedBlock.
    /// </summary>
    public ByteCountedBlock GetTriacModeResponsePayload { get { return payload as ByteCountedBlock; } }
    public HeaderRecord2 InvokeWithArgsPayload { get { return payload as HeaderRecord2; } }
    /// <summary>
    /// SetTargetWindow decodes to TargetWindowRecord.
    /// </summary>
    public TargetWindowRecord SetTargetWindowPayload { get { return payload as TargetWindowRecord; } }
    /// <summary>
    /// ConnectedPanIds is built for StoreGuidBatch and SetConnectedPanIds, so both accessors return
    /// the same object for either opcode.
    /// </summary>
    public ConnectedPanIds StoreGuidBatchPayload { get { return payload as ConnectedPanIds; } }
    public ByteTriple InvokeWithBytesPayload { get { return payload as ByteTriple; } }
    /// <summary>
    /// StoreHubSecurity decodes to HubSecurityRecord.
    /// </summary>
    public HubSecurityRecord StoreHubSecurityPayload { get { return payload as HubSecurityRecord; } }
    /// <summary>
    /// The GreenPHY NMK override uses BlockMessage, a class separate from the BlockMessage2 shared
    /// by the on-time limit and PLL opcodes.
    /// </summary>
    public BlockMessage SetGreenPHYNMKOverridePayload { get { return payload as BlockMessage; } }
    /// <summary>
    /// Setting the satellite AC magnitude token uses ReferenceMessage, and its get response uses
    /// ArtNetPacket.
    /// </summary>
    public ReferenceMessage SetSatelliteACMagTokenPayload { get { return payload as ReferenceMessage; } }
    public ArtNetPacket GetSatelliteACMagTokenResponsePayload { get { return payload as ArtNetPacket; } }
    /// <summary>
    /// SetArtNetConfiguration decodes to ConfigEntry.
    /// </summary>
    public ConfigEntry SetArtNetConfigurationPayload { get { return payload as ConfigEntry; } }
    /// <summary>
    /// DMX termination options use DmxTerminationSetting, their query response uses
    /// TerminationSettings, and the DMX configuration query response uses UIntQuad.
    /// </summary>
    public DmxTerminationSetting DMXTerminationOptionsPayload { get { return payload as DmxTerminationSetting; } }
    public TerminationSettings DMXTerminationOptionsQueryResponsePayload { get { return payload as TerminationSettings; } }
    public UIntQuad DMXConfigurationQueryResponsePayload { get { return payload as UIntQuad; } }
    /// <summary>
    /// The broadcast ack response decodes to ByteUIntPair.
    /// </summary>
    public ByteUIntPair GetBroadcastAckResponsePayload { get { return payload as ByteUIntPair; } }
    /// <summary>
    /// The DMX output buffer response decodes to FixedBuffer, separate from the FixedDataBlock used
    /// for the input buffer.
    /// </summary>
    public FixedBuffer QueryDMXOutputBufferResponsePayload { get { return payload as FixedBuffer; } }
    /// <summary>
    /// Production calibration station setup uses UIntPairBuffer, and the station information
    /// response uses BufferedBlock.
    /// </summary>
    public UIntPairBuffer ConfigureProductionCalStationPayload { get { return payload as UIntPairBuffer; } }
    public BufferedBlock GetProductionStationInformationResponsePayload { get { return payload as BufferedBlock; } }
    /// <summary>
    /// SetGreenPHYBridgeState decodes to ByteValue6.
    /// </summary>
    public ByteValue6 SetGreenPHYBridgeStatePayload { get { return payload as ByteValue6; } }
    /// <summary>
    /// The DC out sense set and its response use SetDCOutSenseRequest and SetDCOutSenseResponse.
    /// </summary>
    public SetDCOutSenseRequest SetDCOutSensePayload { get { return payload as SetDCOutSenseRequest; } }
    public SetDCOutSenseResponse SetDCOutSenseResponsePayload { get { return payload as SetDCOutSenseResponse; } }
    /// <summary>
    /// EnableDCOut uses ValueWord, and EnableDCOutSense uses StatusWord.
    /// </summary>
    public ValueWord EnableDCOutPayload { get { return payload as ValueWord; } }
    public StatusWord EnableDCOutSensePayload { get { return payload as StatusWord; } }
    /// <summary>
    /// The satellite hardware revision response decodes to SatelliteInfo.
    /// </summary>
    public SatelliteInfo GetSatelliteHWRevResponsePayload { get { return payload as SatelliteInfo; } }
    /// <summary>
    /// TelnetFeedback decodes to TelnetLampState.
    /// </summary>
    public TelnetLampState TelnetFeedbackPayload { get { return payload as TelnetLampState; } }
    /// <summary>
    /// Analog packet delay is set with IndexWord and reported back as TimeWord.
    /// </summary>
    public IndexWord SetAnalogPacketDelayPayload { get { return payload as IndexWord; } }
    public TimeWord GetAnalogPacketDelayResponsePayload { get { return payload as TimeWord; } }
    /// <summary>
    /// GetQueueHighWatermark requests use InterfaceMessage.
    /// </summary>
    public InterfaceMessage GetQueueHighWatermarkPayload { get { return payload as InterfaceMessage; } }
    /// <summary>
    /// UInt32Message is built for this response, for GetNumKeypadsResponse and for
    /// GetShortAddressResponse, so the three accessors typed UInt32Message return the same object
    /// for any of them.
    /// </summary>
    public UInt32Message GetQueueHighWatermarkResponsePayload { get { return payload as UInt32Message; } }
    /// <summary>
    /// The verified interpan status response decodes to InterpanStatusMessage.
    /// </summary>
    public InterpanStatusMessage VerifiedInterpanStatusResponsePayload { get { return payload as InterpanStatusMessage; } }
    /// <summary>
    /// CommitMessage decodes to UInt16Message.
    /// </summary>
    public UInt16Message CommitMessagePayload { get { return payload as UInt16Message; } }
    /// <summary>
    /// SatelliteSPIDebugCommand decodes to SpiDebugCommandMessage.
    /// </summary>
    public SpiDebugCommandMessage SatelliteSPIDebugCommandPayload { get { return payload as SpiDebugCommandMessage; } }
    /// <summary>
    /// Config file enable or disable and its query response share ConfigFileMessage.
    /// </summary>
    public ConfigFileMessage EnableOrDisableConfigFilePayload { get { return payload as ConfigFileMessage; } }
    public ConfigFileMessage EnableOrDisableConfigFileQueryResponsePayload { get { return payload as ConfigFileMessage; } }
    /// <summary>
    /// AC magnitude detection set and get-response share RecordMessage.
    /// </summary>
    public RecordMessage SetACMagDetectionPayload { get { return payload as RecordMessage; } }
    public RecordMessage GetACMagDetectionResponsePayload { get { return payload as RecordMessage; } }
    /// <summary>
    /// BlockMessage2 serves four opcodes, the on-time limits get-response and set and the PLL init
    /// config set and get-response, so these four accessors return the same object for any of them.
    /// </summary>
    public BlockMessage2 GetACDCOnTimeLimitsResponsePayload { get { return payload as BlockMessage2; } }
    public BlockMessage2 SetACDCOnTimeLimitsPayload { get { return payload as BlockMessage2; } }
    public BlockMessage2 SetPLLInitConfigPayload { get { return payload as BlockMessage2; } }
    public BlockMessage2 GetPLLInitConfigResponsePayload { get { return payload as BlockMessage2; } }
    /// <summary>
    /// SetVbTarget uses FourByteMessage, and the get and set responses use SetpointTokenMessage and
    /// SetpointTokenStatusMessage.
    /// </summary>
    public FourByteMessage SetVbTargetPayload { get { return payload as FourByteMessage; } }
    public SetpointTokenMessage GetVbTargetResponsePayload { get { return payload as SetpointTokenMessage; } }
    public SetpointTokenStatusMessage SetVbTargetResponsePayload { get { return payload as SetpointTokenStatusMessage; } }
    /// <summary>
    /// The burn-in EEPROM tokens command uses the fully qualified Oblania.Types.Packet2, and its
    /// response uses Frame.
    /// </summary>
    public Oblania.Types.Packet2 BurnInEEpromTokensPayload { get { return payload as Oblania.Types.Packet2; } }
    public Frame BurnInEEpromTokensResponsePayload { get { return payload as Frame; } }
    /// <summary>
    /// BurnInEEpromLog decodes to I2cLogActionMessage.
    /// </summary>
    public I2cLogActionMessage BurnInEEpromLogPayload { get { return payload as I2cLogActionMessage; } }
    public UShortValueMessage SetEmergencyMasterAddressPayload { get { return payload as UShortValueMessage; } }
    /// <summary>
    /// SetIntensityTrims uses IntensityTrims, and SetAnalogInputConfidence uses WordQuad.
    /// </summary>
    public IntensityTrims SetIntensityTrimsPayload { get { return payload as IntensityTrims; } }
    public WordQuad SetAnalogInputConfidencePayload { get { return payload as WordQuad; } }
    /// <summary>
    /// ChannelFlag is also built for getBinaryInputDelay, so GetBinaryInputDelayPayload returns the
    /// same object for either opcode.
    /// </summary>
    public ChannelFlag SetResetDimmerOnEmergencyPayload { get { return payload as ChannelFlag; } }
    public NullPayloadMessage ResetAnalogPortsPayload { get { return payload as NullPayloadMessage; } }
    public NullPayloadMessage EraseAllTriggersPayload { get { return payload as NullPayloadMessage; } }
    /// <summary>
    /// SetDeviceSelfAddress and SetLampComponentAddresses each use a class of their own.
    /// </summary>
    public DeviceSelfAddress SetDeviceSelfAddressPayload { get { return payload as DeviceSelfAddress; } }
    public ComponentAddressTable SetLampComponentAddressesPayload { get { return payload as ComponentAddressTable; } }
    public ConnectedPanIds SetConnectedPanIdsPayload { get { return payload as ConnectedPanIds; } }
    /// <summary>
    /// SetGroupHierarchy decodes to GroupHierarchyRecord.
    /// </summary>
    public GroupHierarchyRecord SetGroupHierarchyPayload { get { return payload as GroupHierarchyRecord; } }
    /// <summary>
    /// The lamp, analog and dimmer scene steps share SceneLampStep, so these three accessors return
    /// the same object for any of the three opcodes.
    /// </summary>
    public SceneLampStep StoreSceneLampStepPayload { get { return payload as SceneLampStep; } }
    public SceneLampStep StoreSceneAnalogStepPayload { get { return payload as SceneLampStep; } }
    public SceneLampStep StoreSceneDimmerStepPayload { get { return payload as SceneLampStep; } }
    /// <summary>
    /// DMX, curve and trigger scene entries each use a separate class.
    /// </summary>
    public SceneDmxStep StoreSceneDmxStepPayload { get { return payload as SceneDmxStep; } }
    public SceneCurveStep StoreSceneCurveStepPayload { get { return payload as SceneCurveStep; } }
    public SceneTrigger StoreSceneTriggerPayload { get { return payload as SceneTrigger; } }
    /// <summary>
    /// SetContentTrigger decodes to OutputAddress.
    /// </summary>
    public OutputAddress SetContentTriggerPayload { get { return payload as OutputAddress; } }
    public ByteValue3 SetGroupDevicesActivePayload { get { return payload as ByteValue3; } }
    public MessageEnvelope StoreSourceAddressPayload { get { return payload as MessageEnvelope; } }
    public MessageEnvelope SetInterfaceMixingPayload { get { return payload as MessageEnvelope; } }
    /// <summary>
    /// SetNetworkCommand decodes to NetworkCommandRecord.
    /// </summary>
    public NetworkCommandRecord SetNetworkCommandPayload { get { return payload as NetworkCommandRecord; } }
    public UInt32Message GetNumKeypadsResponsePayload { get { return payload as UInt32Message; } }
    /// <summary>
    /// StoreHubProvisioning decodes to HubProvisioningRecord.
    /// </summary>
    public HubProvisioningRecord StoreHubProvisioningPayload { get { return payload as HubProvisioningRecord; } }
    /// <summary>
    /// Hub PAN store and get-response share HubPanRecord.
    /// </summary>
    public HubPanRecord StoreHubPanPayload { get { return payload as HubPanRecord; } }
    public HubPanRecord GetHubPanResponsePayload { get { return payload as HubPanRecord; } }
    /// <summary>
    /// StorePanTelnet uses TelnetSettingsRecord, and StorePanObject uses PanObjectRecord.
    /// </summary>
    public TelnetSettingsRecord StorePanTelnetPayload { get { return payload as TelnetSettingsRecord; } }
    /// <summary>
    /// PAN object list store and get-response share ObjectIdsRecord.
    /// </summary>
    public ObjectIdsRecord StorePanObjectsPayload { get { return payload as ObjectIdsRecord; } }
    public PanObjectRecord StorePanObjectPayload { get { return payload as PanObjectRecord; } }
    public ObjectIdsRecord GetPanObjectsResponsePayload { get { return payload as ObjectIdsRecord; } }
    public Eui64Message GetShortAddressPayload { get { return payload as Eui64Message; } }
    public UInt32Message GetShortAddressResponsePayload { get { return payload as UInt32Message; } }
    public ShortArrayBlock SetAssignedNetworkPayload { get { return payload as ShortArrayBlock; } }
    /// <summary>
    /// StoreTimeTrigger and StoreOverrideStep each use a class of their own.
    /// </summary>
    public StoredTimeTrigger StoreTimeTriggerPayload { get { return payload as StoredTimeTrigger; } }
    public StoredOverrideStep StoreOverrideStepPayload { get { return payload as StoredOverrideStep; } }
    /// <summary>
    /// SetShowMask decodes to BitMask128.
    /// </summary>
    public BitMask128 SetShowMaskPayload { get { return payload as BitMask128; } }
    public Uint32Value SetShowValuePayload { get { return payload as Uint32Value; } }
    /// <summary>
    /// The last two accessors cover button subscriptions and keypad time triggers, each with its
    /// own class.
    /// </summary>
    public ButtonSubscriptions SetButtonSubscriptionsPayload { get { return payload as ButtonSubscriptions; } }
    public KeypadTimeTriggers SetKeypadTimeTriggersPayload { get { return payload as KeypadTimeTriggers; } }
    #endregion Typed payload accessors

    #region Constructors
    /// <summary>
    /// Leaves the opcode at the enum's zero value and the payload null. FromBytesAt relies on this
    /// empty state before ReadMessage fills in the fields.
    /// </summary>
    public OpcodePacket()
    {
    }

    /// <summary>
    /// Nothing checks that the payload class matches the one ReadMessage would build for type. A
    /// mismatched pair serializes without error, but on reading it decodes into whatever class the
    /// opcode selects.
    /// </summary>
    public OpcodePacket(EnumCodec.OpcodeType type, IRecordSerializer payload)
    {
        // The field is assigned directly while the payload goes through its property setter; both
        // setters are plain assignments, so the two forms behave the same.
        this.opcode = type;
        Payload = payload;
    }
    #endregion Constructors

    #region IMessageSerializer
    /// <summary>
    /// Serializes OpcodePacket to a new byte[].
    /// </summary>
    /// <returns>OpcodePacket serialized as a byte[].</returns>
    public byte[] ToBytes()
    {
        // Sizes the array from MessageLength before writing, so the payload's serialLength must
        // agree with what its serialize writes. If the opcode encoding takes 2 bytes and the
        // payload reports 6, the array is 8 bytes long and is filled from index 0 to 7.
        byte[] array = new byte[MessageLength()];
        // The end offset returned by WriteMessage is ignored here; when the lengths agree it
        // equals the array length.
        WriteMessage(array, 0);
        return array;
    }

    /// <summary>
    /// Serializes OpcodePacket to an existing byte[].
    /// </summary>
    /// <param name="array">Byte array to add serialized OpcodePacket to at
    /// specified offset.</param>
    /// <param name="offset">Offset within array to write serialized OpcodePacket to.</param>
    /// <returns>Index of the byte after the last byte added.</returns>
    public int WriteMessage(byte[] array, int offset)
    {
        // The opcode is written first because ReadMessage needs it before it can choose a payload
        // class. The offset EnumCodec returns is where the payload bytes start, and the array must
        // have room for MessageLength bytes from the given offset.
        offset = EnumCodec.WriteOpcode(array, offset, this.opcode);
        // A null payload is allowed and gives an opcode-only message; MessageLength skips the same
        // term, so the two stay in agreement.
        if (Payload != null)
            offset = Payload.serialize(array, offset);
        // The returned position lets callers chain writes: an 8-byte packet written at offset 10
        // returns 18, where the next record can begin.
        return offset;
    }

    /// <summary>
    /// Deserializes a OpcodePacket from byte[].
    /// </summary>
    /// <returns>OpcodePacket deserialized from byte[] array.</returns>
    public static OpcodePacket FromBytes(byte[] array)
    {
        // Always starts at index 0 and discards the end position. A caller that needs to know how
        // many bytes were consumed gets it from ReadMessage or Deserialize on an instance.
        return FromBytesAt(array, 0);
    }

    /// <summary>
    /// Deserializes a OpcodePacket from byte[].
    /// </summary>
    /// <param name='array'>Byte array to deserialize OpcodePacket from.</param>
    /// <param name="offset">Offset within array to begin deserializing from.</param>
    /// <returns>Deserialized OpcodePacket.</returns>
    public static OpcodePacket FromBytesAt(byte[] array, int offset)
    {
        // A new instance means the payload starts out null, so an opcode outside ReadMessage's
        // switch yields a packet whose Payload is null.
        OpcodePacket parsedObj = new OpcodePacket();
        // The end offset that ReadMessage returns is dropped here.
        parsedObj.ReadMessage(array, offset);
        return parsedObj;
    }
    #endregion IMessageSerializer

    /// <summary>
    /// Deserializes and populates object from byte[] in place.
    /// </summary>
    /// <param name="array">Byte array to deserialize from.</param>
    /// <param name="offset">Offset within array to begin deserializing from.</param>
    /// <returns>Index of the byte after the last byte deserialized.</returns>
    public int ReadMessage(byte[] array, int offset)
    {
        // ReadOpcode writes straight into the field through out, so the opcode is updated even
        // when the switch later falls to default. The returned offset marks where the payload
        // bytes begin.
        offset = EnumCodec.ReadOpcode(array, offset, out this.opcode);
        // Each case only constructs an empty payload of the class for that opcode; the bytes
        // themselves are read once, after the switch, by a single deserialize call. A new opcode
        // therefore needs a case here, and an accessor above if typed access is wanted.
        switch (opcode)
        {
            // Grouped labels share one body, so all three ADR end-device opcodes read the same
            // BytePair layout. The new object replaces whatever payload the packet held before.
            case EnumCodec.OpcodeType.kOpcodeType_SetADREndDeviceConfig:
            case EnumCodec.OpcodeType.kOpcodeType_GetADREndDeviceInfoResponse:
            case EnumCodec.OpcodeType.kOpcodeType_SetADREndDeviceState:
                payload = new BytePair();
                break;
            // The V2 fixture setup further down builds VersionedFixtureSetup, so the two versions
            // read different layouts.
            case EnumCodec.OpcodeType.kOpcodeType_SetupAnalogIOFixture:
                payload = new FixtureData();
                break;
            // The V2 analog packet case builds ChannelBlock instead of this class.
            case EnumCodec.OpcodeType.kOpcodeType_AnalogIOPacket:
                payload = new NestedWordRecord();
                break;
            // The request and the response of the legacy fixture lookup are read with different
            // classes.
            case EnumCodec.OpcodeType.kOpcodeType_GetLegacyFixture:
                payload = new LegacyFixture();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_GetLegacyFixtureResponse:
                payload = new PayloadRecord();
                break;
            // Add and remove multi-group requests share one wire layout, and only the opcode
            // already read tells them apart.
            case EnumCodec.OpcodeType.kOpcodeType_AddToGroupMulti:
            case EnumCodec.OpcodeType.kOpcodeType_RemoveFromGroupMulti:
                payload = new CountedWords();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_QueryGroupsResponse:
                payload = new HeaderedBytes();
                break;
            // SingleByteValue is built again in its own case for SetLinearProvisionedToken near
            // the end of the switch.
            case EnumCodec.OpcodeType.kOpcodeType_QueryGroups:
                payload = new SingleByteValue();
                break;
            // The original and V2 DMX fixture setups read different classes.
            case EnumCodec.OpcodeType.kOpcodeType_SetupDMXFixture:
                payload = new Message();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_SetupDMXFixtureV2:
                payload = new MessageBody();
                break;
            // Removal with or without relaying shares one layout; the relaying choice lives only
            // in the opcode.
            case EnumCodec.OpcodeType.kOpcodeType_RemoveDMXFixture:
            case EnumCodec.OpcodeType.kOpcodeType_RemoveDMXFixtureWithoutRelaying:
                payload = new Message2();
                break;
            // Live DMX packets in version 1 and V2 read different frame classes.
            case EnumCodec.OpcodeType.kOpcodeType_DMXPacket:
                payload = new PayloadFrame();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_DMXPacketV2:
                payload = new ShortPayloadFrame();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_LegacyFixtureCommand:
                payload = new CompositePacket();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_GetDMXFixturesResponse:
                payload = new TaggedPayload();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_GetLogicalAddressResponse:
                payload = new CodeMessage();
                break;
            // Each content opcode from here to RemoveContent builds its own class.
            case EnumCodec.OpcodeType.kOpcodeType_NewContent:
                payload = new ContentHeader();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_StoreContentLegacy:
                payload = new ContentPacket();
                break;
            // The fully qualified construction matches the type the StoreContentPayload accessor
            // casts to.
            case EnumCodec.OpcodeType.kOpcodeType_StoreContent:
                payload = new Oblania.Types.DataBlock();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_PlayContent:
                payload = new ContentWrapper();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_VerifyContent:
                payload = new HeaderOnlyMessage();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_RemoveContent:
                payload = new HeaderWithValue();
                break;
            // ResetGroups reads ByteValue2, which no other case builds.
            case EnumCodec.OpcodeType.kOpcodeType_ResetGroups:
                payload = new ByteValue2();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_GetContentSummaryResponse:
                payload = new UShortTriplet();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_SetupAnalogIOFixtureV2:
                payload = new VersionedFixtureSetup();
                break;
            // The legacy controls request and its query response read two different classes.
            case EnumCodec.OpcodeType.kOpcodeType_EnableOrDisableLegacyControls:
                payload = new LegacyEnableStateFirst();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_EnableOrDisableLegacyControlsQueryResponse:
                payload = new LegacyEnableStateSecond();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_AnalogIOPacketV2:
                payload = new ChannelBlock();
                break;
            // LoopBack packets read into DataChunk like any other payload, through the same
            // deserialize call after the switch.
            case EnumCodec.OpcodeType.kOpcodeType_LoopBack:
                payload = new DataChunk();
                break;
            // Set, the Get request and the response share GenericDiagnosticPayload, so the Get
            // request is read with the same layout as the response.
            case EnumCodec.OpcodeType.kOpcodeType_SetGenericDiagnosticInfo:
            case EnumCodec.OpcodeType.kOpcodeType_GetGenericDiagnosticInfo:
            case EnumCodec.OpcodeType.kOpcodeType_GetGenericDiagnosticInfoResponse:
                payload = new GenericDiagnosticPayload();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_GetVersionResponse:
                payload = new EmbeddedPayload();
                break;
            // Fully qualified because the type shares its name with a property of this class.
            case EnumCodec.OpcodeType.kOpcodeType_OblaniaStatusResponse:
                payload = new Oblania.Generated.OblaniaStatusResponsePayload();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_ControlSetMasterBrightness:
                payload = new NestedStatePayload();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_FaderCommand:
                payload = new StatusGroup();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_PlayContentV2:
                payload = new LampStateRecord();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_ControlSetAllLampState:
                payload = new PayloadContainer();
                break;
            // ByteValue3 is also built later for SetGroupDevicesActive.
            case EnumCodec.OpcodeType.kOpcodeType_EnableOrDisableMasterBrightness:
                payload = new ByteValue3();
                break;
            // The response and the set command share FixedByteBlock, and
            // GetLinearSerialNumberResponse builds the same class in a separate case near the end.
            case EnumCodec.OpcodeType.kOpcodeType_GetSerialNumberResponse:
            case EnumCodec.OpcodeType.kOpcodeType_SetSerialNumber:
                payload = new FixedByteBlock();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_GetMessageStatusResponse:
                payload = new StatusListMessage();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_ErrorIndicatorCommand:
                payload = new ErrorIndicatorCommand();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_ErrorIndicatorQueryResponse:
                payload = new ErrorIndicatorStatus();
                break;
            // This is the first of three blocks that build Uint32Value; the others handle the
            // limited and extended triac variants and SetShowValue.
            case EnumCodec.OpcodeType.kOpcodeType_SetTriacControl:
            case EnumCodec.OpcodeType.kOpcodeType_GetTriacControlResponse:
                payload = new Uint32Value();
                break;
            // Request and response share a layout here, and in the whitelist and device family
            // pairs just below.
            case EnumCodec.OpcodeType.kOpcodeType_MsgFilter:
            case EnumCodec.OpcodeType.kOpcodeType_MsgFilterResponse:
                payload = new FilterSettings();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_MsgFilterWhiteList:
            case EnumCodec.OpcodeType.kOpcodeType_MsgFilterWhiteListResponse:
                payload = new IndexedPayload();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_SetDeviceType:
                payload = new DeviceTypeMessage();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_DeviceFamily:
            case EnumCodec.OpcodeType.kOpcodeType_DeviceFamilyResponse:
                payload = new ContainerMessage();
                break;
            // Only the partition response has a case, so the matching request falls to default and
            // reads no payload bytes.
            case EnumCodec.OpcodeType.kOpcodeType_GetMemoryPartitionsResponse:
                payload = new MemoryPartitionTable();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_GetContent:
                payload = new PayloadEnvelope();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_GetContentResponse:
                payload = new ContentHeader2();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_GetFullContentSummaryResponse:
                payload = new ContentTable();
                break;
            // The payload class has the same name as its opcode suffix, BurnInCommand.
            case EnumCodec.OpcodeType.kOpcodeType_BurnInCommand:
                payload = new BurnInCommand();
                break;
            // The VfMonitorToken command and its response read the same RadioCommand layout.
            case EnumCodec.OpcodeType.kOpcodeType_VfMonitorTokenCommand:
            case EnumCodec.OpcodeType.kOpcodeType_VfMonitorTokenCommandResponse:
                payload = new RadioCommand();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_SetupDMXForLamp:
                payload = new SetupDmxCommand();
                break;
            // ControlSetLampState and its multi-group form read different classes, and
            // FadeLampState further down reads a third.
            case EnumCodec.OpcodeType.kOpcodeType_ControlSetLampState:
                payload = new LampStateRequest();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_MultiGroupControlSetLampState:
                payload = new LampStateBatch();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_VisualDiagnosticQueryResponse:
                payload = new LampTargetMessage();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_VisualDiagnosticRamQueryResponse:
                payload = new LampAddressedValue();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_HardwareDiagnosticQueryResponse:
                payload = new LampSelectorMessage();
                break;
            // From here to DebugXDataWriteResponse, each OTP, MTP and debug XData request and
            // response builds a separate class.
            case EnumCodec.OpcodeType.kOpcodeType_OTPRead:
                payload = new ChannelSettings();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_OTPReadResponse:
                payload = new PayloadStatusFrame();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_MTPRead:
                payload = new BytePairRecord();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_MTPReadResponse:
                payload = new StatusFixedFrame();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_MTPWrite:
                payload = new FixedBlockFrame();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_MTPWriteResponse:
                payload = new StatusByteRecord();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_DebugXDataRead:
                payload = new ShortPairRecord();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_DebugXDataReadResponse:
                payload = new ExtendedStatusFrame();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_DebugXDataWrite:
                payload = new ExtendedDataFrame();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_DebugXDataWriteResponse:
                payload = new OtpMtpStatusInfo();
                break;
            // StartUC and StopUC share SingleByteValue2, a class separate from SingleByteValue.
            case EnumCodec.OpcodeType.kOpcodeType_StartUC:
            case EnumCodec.OpcodeType.kOpcodeType_StopUC:
                payload = new SingleByteValue2();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_ProductionCal:
                payload = new TpcalCommandMessage();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_ProductionCalResponse:
                payload = new PcalCommand();
                break;
            // Four default-settings opcodes, set and get response, factory and normal, share
            // ColorTuneData, so one class serves both directions.
            case EnumCodec.OpcodeType.kOpcodeType_SetDefaultSettings:
            case EnumCodec.OpcodeType.kOpcodeType_SetFactoryDefaultSettings:
            case EnumCodec.OpcodeType.kOpcodeType_GetDefaultSettingsResponse:
            case EnumCodec.OpcodeType.kOpcodeType_GetFactoryDefaultSettingsResponse:
                payload = new ColorTuneData();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_DefaultSettingsPublishFinished:
                payload = new IntPayload();
                break;
            // The non-debug XData read request, read response and write each build a separate
            // class.
            case EnumCodec.OpcodeType.kOpcodeType_XDataRead:
                payload = new ChannelSetting();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_XDataReadResponse:
                payload = new SizedBuffer();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_XDataWrite:
                payload = new SizedBufferWithId();
                break;
            // FadeLampState builds SetLampStateRequest, not the LampStateRequest built for
            // ControlSetLampState.
            case EnumCodec.OpcodeType.kOpcodeType_FadeLampState:
                payload = new SetLampStateRequest();
                break;
            // The tristimulus set and get-response share FourPartRecord, and the minimum
            // brightness pair below shares WrappedRecord2.
            case EnumCodec.OpcodeType.kOpcodeType_SetTristimulusValues:
            case EnumCodec.OpcodeType.kOpcodeType_GetTristimulusValuesResponse:
                payload = new FourPartRecord();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_SetMinBrightness:
            case EnumCodec.OpcodeType.kOpcodeType_GetMinBrightnessResponse:
                payload = new WrappedRecord2();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_SetDefaultSettingsOpts:
                payload = new PublishHeader();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_ControlSetAllLampStateDim:
                payload = new TaggedRecord();
                break;
            // ValueRecord2 is built for this opcode only.
            case EnumCodec.OpcodeType.kOpcodeType_SetupIntesityScale:
                payload = new ValueRecord2();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_ExecuteScaledIntensity:
                payload = new IdAndOffsetRecord();
                break;
            // Memory read-write requests and responses read different classes.
            case EnumCodec.OpcodeType.kOpcodeType_ReadWriteMemory:
                payload = new RamBlockRecord();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_ReadWriteMemoryResponse:
                payload = new CountedBytesRecord();
                break;
            // The startup beacon and the config startup request and response build three separate
            // classes.
            case EnumCodec.OpcodeType.kOpcodeType_StartupBeacon:
                payload = new StartupRecord();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_ConfigStartup:
                payload = new StartupRecord2();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_ConfigStartupResponse:
                payload = new StartupConfigRecord();
                break;
            // The three emergency-mode opcodes build three separate classes.
            case EnumCodec.OpcodeType.kOpcodeType_EmergencyMode:
                payload = new EmergencyStateRecord();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_GetEmergencyModeResponse:
                payload = new EmergencyStatusRecord();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_SetEmergencyMode:
                payload = new EmergencyConfigRecord();
                break;
            // PayloadRecord2 is built here for the version response and again below for the
            // primary-version set and response.
            case EnumCodec.OpcodeType.kOpcodeType_GetK3150VersionResponse:
                payload = new PayloadRecord2();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_GetColortuneDataResponse:
                payload = new SignedDigestRecord();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_SetColortuneData:
                payload = new SignedDigestShortRecord();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_HardwareDiagnosticFullQueryResponse:
                payload = new NestedPayloadRecord();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_ShowFadeTime:
                payload = new FadeTimeCommandRecord();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_ShowFadeTimeResponse:
                payload = new TimeValueRecord();
                break;
            // OTP writes build PayloadFrame2, and their responses build StatusRecord.
            case EnumCodec.OpcodeType.kOpcodeType_OTPWrite:
                payload = new PayloadFrame2();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_OTPWriteResponse:
                payload = new StatusRecord();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_SetPrimaryK3150Version:
            case EnumCodec.OpcodeType.kOpcodeType_GetPrimaryK3150VersionResponse:
                payload = new PayloadRecord2();
                break;
            // AC magnitude scalar set and get-response share ItemRecord, and the burn-out state
            // pair below shares MeasurementRecord.
            case EnumCodec.OpcodeType.kOpcodeType_SetAcMagScalar:
            case EnumCodec.OpcodeType.kOpcodeType_GetAcMagScalarResponse:
                payload = new ItemRecord();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_GetBurnOutStateResponse:
            case EnumCodec.OpcodeType.kOpcodeType_SetBurnOutState:
                payload = new MeasurementRecord();
                break;
            // CommandRecord is built for xyCorrection and for no other opcode.
            case EnumCodec.OpcodeType.kOpcodeType_xyCorrection:
                payload = new CommandRecord();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_GetInternalCalibrationResultsResponse:
                payload = new ThresholdBankSet();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_SetStartInternalCalibration:
                payload = new CalibrationRecord();
                break;
            // Analog input option set and get-response share DmxOptionsRecord.
            case EnumCodec.OpcodeType.kOpcodeType_SetAnalogInputOptions:
            case EnumCodec.OpcodeType.kOpcodeType_GetAnalogInputOptionsResponse:
                payload = new DmxOptionsRecord();
                break;
            // Storing analog port fade settings and reading them back use different classes,
            // TaggedRecord2 and WrappedRecord3.
            case EnumCodec.OpcodeType.kOpcodeType_StoreAnalogPortFadeSettings:
                payload = new TaggedRecord2();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_GetAnalogPortFadeSettingsResponse:
                payload = new WrappedRecord3();
                break;
            // The full configuration response and the single-slot response share AioSlotConfig,
            // while the single-slot request is read as ByteValue4.
            case EnumCodec.OpcodeType.kOpcodeType_QueryAnalogIOConfigurationResponse:
            case EnumCodec.OpcodeType.kOpcodeType_QuerySingleAIOConfigResponse:
                payload = new AioSlotConfig();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_QuerySingleAIOConfig:
                payload = new ByteValue4();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_AnalogIOTestPacket:
                payload = new AioValueBlock();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_AnalogIOQueryOutputResponse:
                payload = new UShortPairBlock();
                break;
            // MessageEnvelope is built here and again for StoreSourceAddress and
            // SetInterfaceMixing, four opcodes in all.
            case EnumCodec.OpcodeType.kOpcodeType_StoreDestinationAddress:
            case EnumCodec.OpcodeType.kOpcodeType_QueryDestinationAddressResponse:
                payload = new MessageEnvelope();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_SetupAnalogIOPorts:
                payload = new ItemList();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_ForceAnalogPortConfiguration:
                payload = new PrefixedEntry();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_GetAnalogPortConfigurationsResponse:
                payload = new RecordWrapper();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_GetHALAnalogOutputValuesResponse:
                payload = new WordArrayBlock();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_SetCCOutputNormalState:
                payload = new NormalStateRecord();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_GetCCOutputNormalStatesResponse:
                payload = new NormalStateArrayWrapper();
                break;
            // ChannelHeader is built here and in the response case two blocks down. The get
            // request between them builds ChannelFlag, which SetResetDimmerOnEmergency also uses.
            case EnumCodec.OpcodeType.kOpcodeType_setBinaryInputDelay:
                payload = new ChannelHeader();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_getBinaryInputDelay:
                payload = new ChannelFlag();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_getBinaryInputDelayResponse:
                payload = new ChannelHeader();
                break;
            // The HAL analog command and the analog settings command each build one class for the
            // request and another for the response.
            case EnumCodec.OpcodeType.kOpcodeType_HalAnalogCommand:
                payload = new AnalogCommandPacket();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_HalAnalogCommandResponse:
                payload = new PortSettingsMessage();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_AnalogSettingsCommand:
                payload = new AnalogSettingsMessage();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_AnalogSettingsCommandResponse:
                payload = new AnalogSettingsEnvelope();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_QueryAnalogInputValuesResponse:
                payload = new UInt16ArrayMessage();
                break;
            // The analog cutoff enable request and its query response read different classes.
            case EnumCodec.OpcodeType.kOpcodeType_enableAnalogCutoff:
                payload = new BytePairMessage();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_enableAnalogCutoffQueryResponse:
                payload = new ByteArrayMessage();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_N2AuxBoardStatusResponse:
                payload = new FwUpdateResponse();
                break;
            // Aux board and N2 tester commands each share one class with their responses.
            case EnumCodec.OpcodeType.kOpcodeType_auxBoardCommand:
            case EnumCodec.OpcodeType.kOpcodeType_auxBoardCommandResponse:
                payload = new AuxBoardMessage();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_n2TesterCommand:
            case EnumCodec.OpcodeType.kOpcodeType_n2TesterCommandResponse:
                payload = new AuxBoardEnvelope();
                break;
            // DebugIDataRead and DebugSFRRead each have their own case, though both build
            // ConfigRecord; their responses likewise both build OtpRecord.
            case EnumCodec.OpcodeType.kOpcodeType_DebugIDataRead:
                payload = new ConfigRecord();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_DebugIDataReadResponse:
                payload = new OtpRecord();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_DebugSFRRead:
                payload = new ConfigRecord();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_DebugSFRReadResponse:
                payload = new OtpRecord();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_DebugIDataWrite:
                payload = new ExtendedRecord();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_DebugIDataWriteResponse:
                payload = new StatusRecord2();
                break;
            // WriteDebugRegister and ReadDebugRegisterResponse share CounterRecord2.
            case EnumCodec.OpcodeType.kOpcodeType_WriteDebugRegister:
            case EnumCodec.OpcodeType.kOpcodeType_ReadDebugRegisterResponse:
                payload = new CounterRecord2();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_ColortuneGainToken:
                payload = new BufferRecord();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_ColortuneGainTokenResponse:
                payload = new GainRecord();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_GetLinearInfoResponse:
                payload = new ChannelRecord2();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_SetLinearInfo:
                payload = new ChannelList();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_SetLinearRepair:
                payload = new TimedValue();
                break;
            // global:: names the top-level Payload type, the same type the GphyForwardMMEPayload
            // accessor casts to.
            case EnumCodec.OpcodeType.kOpcodeType_GphyForwardMME:
                payload = new global::Payload();
                break;
            // The linear peripheral state and calibration stage set commands and get responses
            // build four separate classes.
            case EnumCodec.OpcodeType.kOpcodeType_SetLinearPeripheralState:
                payload = new PeripheralStatus();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_GetLinearPeripheralStateResponse:
                payload = new PeripheralReport();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_SetLinearCalStage:
                payload = new CalStageStatus();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_GetLinearCalStageResponse:
                payload = new CalStageReport();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_GetLinearUpdateStatusResponse:
                payload = new BytePair2();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_RepeatGreenphyBroadcasts:
                payload = new CounterValue();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_SetGreenphyReturnPath:
                payload = new NestedList();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_SetBrownoutSignalTiming:
                payload = new DurationValue();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_GetBrownoutInfoResponse:
                payload = new CompositeRecord2();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_GetSignalingWireValuesResponse:
                payload = new BytePairRecord2();
                break;
            // Set and get-response share one class here, and in the IRQ threshold and signaling
            // wire pairs below.
            case EnumCodec.OpcodeType.kOpcodeType_SetDisabledSites:
            case EnumCodec.OpcodeType.kOpcodeType_GetDisabledSitesResponse:
                payload = new NestedRecord();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_IrqTriggerThresholdCommand:
            case EnumCodec.OpcodeType.kOpcodeType_IrqTriggerThresholdCommandResponse:
                payload = new ControlPair();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_SignalingWireEnable:
            case EnumCodec.OpcodeType.kOpcodeType_SignalingWireEnableResponse:
                payload = new SubTypeRecord();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_PublishingPropagatorCommand:
                payload = new PublishingPropagatorCommand();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_PublishingPropagatorCommandResponse:
                payload = new PublishingPropagatorResponse();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_SetZigbeeRoutingMethod:
                payload = new ZigbeeRoutingMethodPayload();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_SetPeripheralStateMessage:
                payload = new PeripheralStatePayload();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_GetRadioHardwareTypeResponse:
                payload = new RadioHardwareTypePayload();
                break;
            // Each diagnostic table read from here on builds one class for the request and a
            // different class for the response.
            case EnumCodec.OpcodeType.kOpcodeType_DiagnosticReadNeighborTableEntry:
                payload = new ByteValuePayload();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_DiagnosticReadNeighborTableEntryResponse:
                // Fully qualified because the type shares its name with a property of this class.
                payload = new Oblania.Generated.DiagnosticReadNeighborTableEntryResponsePayload();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_DiagnosticReadRouteTableEntry:
                payload = new ByteStatePayload();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_DiagnosticReadRouteTableEntryResponse:
                payload = new IntValuePayload();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_DiagnosticReadSourceRouteTableEntry:
                payload = new ByteCodePayload();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_DiagnosticReadSourceRouteTableEntryResponse:
                payload = new PacketHeader();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_DiagnosticRunTest:
                payload = new DiagnosticTestResult();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_DiagnosticTwoHopStatsTestResponse:
                payload = new CounterRecord3();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_DiagnosticReadAddressTableEntry:
                payload = new ByteValue5();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_DiagnosticReadAddressTableEntryResponse:
                payload = new ExtendedAddressRecord();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_SetDimmerPhaseMode:
                payload = new DimmerPhaseModeValue();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_GetDimmerTemp:
                payload = new ByteSetting();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_GetDimmerTempResponse:
                payload = new ByteLevel();
                break;
            // The phase error request builds Int32Placeholder, and its response builds Int32Value.
            case EnumCodec.OpcodeType.kOpcodeType_GetDimmerPhaseError:
                payload = new Int32Placeholder();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_GetDimmerPhaseErrorResponse:
                payload = new Int32Value();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_BroadcastAckResponses:
                payload = new ExtendedConfigRecord();
                break;
            // Three more triac opcodes reuse Uint32Value, the class already built for
            // SetTriacControl.
            case EnumCodec.OpcodeType.kOpcodeType_SetTriacControlLimited:
            case EnumCodec.OpcodeType.kOpcodeType_SetTriacControlExtended:
            case EnumCodec.OpcodeType.kOpcodeType_GetTriacControlExtendedResponse:
                payload = new Uint32Value();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_SetColortuneStepSize:
            case EnumCodec.OpcodeType.kOpcodeType_GetColortuneStepSizeResponse:
                payload = new ByteFlag();
                break;
            // UInt32Value is a separate class from Uint32Value above, because C# names are
            // case-sensitive.
            case EnumCodec.OpcodeType.kOpcodeType_SetACDCLumensSafetyThresh:
            case EnumCodec.OpcodeType.kOpcodeType_GetACDCLumensSafetyThreshResponse:
                payload = new UInt32Value();
                break;
            // The watt-hour and lifetime count opcodes build six separate classes, one for each
            // set, set response and get response.
            case EnumCodec.OpcodeType.kOpcodeType_SetACDCWattHour:
                payload = new UInt32Measure();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_SetACDCWattHourResponse:
                payload = new AcdcWatthourStatusValue();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_GetACDCWattHourResponse:
                payload = new WatthourStatusReading();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_SetACDCLifetimeCount:
                payload = new UInt32Reading();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_SetACDCLifetimeCountResponse:
                payload = new LifetimeCountStatusMessage();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_GetACDCLifetimeCountResponse:
                payload = new LifetimeStatusAndCountMessage();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_SetLoggingAddress:
                payload = new FlaggedEntryTable();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_SetLoggingAddressResponse:
                payload = new AddressSetStatusMessage();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_GetRadioMACResponse:
                payload = new Eui64Message();
                break;
            // The CC log and trigger log requests share UintPairMessage, and the three log
            // responses below share CountersWithPayloadMessage.
            case EnumCodec.OpcodeType.kOpcodeType_ReadCCLogFile:
            case EnumCodec.OpcodeType.kOpcodeType_ReadTriggerLog:
                payload = new UintPairMessage();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_ReadLogFileResponse:
            case EnumCodec.OpcodeType.kOpcodeType_ReadCCLogFileResponse:
            case EnumCodec.OpcodeType.kOpcodeType_ReadTriggerLogResponse:
                payload = new CountersWithPayloadMessage();
                break;
            // GetADCCalibration is listed with NullPayloadMessage instead of falling to default,
            // so deserialize is still called and Payload is non-null afterwards.
            case EnumCodec.OpcodeType.kOpcodeType_GetADCCalibration:
                payload = new NullPayloadMessage();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_GetADCCalibrationResponse:
                payload = new CounterMessage();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_GetOpticIDResponse:
                payload = new SingleByteMessage();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_GetModularBulbInfoResponse:
                payload = new ChildRecordMessage();
                break;
            // Radio hardware revision get-response and set share one class, and so do the AC reset
            // and OTP patch pairs below.
            case EnumCodec.OpcodeType.kOpcodeType_GetRadioHardwareRevResponse:
            case EnumCodec.OpcodeType.kOpcodeType_SetRadioHardwareRev:
                payload = new NestedPayloadMessage();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_AcResetCharacteristics:
            case EnumCodec.OpcodeType.kOpcodeType_GetAcResetCharacteristicsResponse:
                payload = new IdentifiedPayload();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_SetOTPPatchStatus:
            case EnumCodec.OpcodeType.kOpcodeType_GetOTPPatchStatusResponse:
                payload = new ByteMessage();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_KeypadCommand:
                payload = new KeypadCommandMessage();
                break;
            // Active and startup time trigger groups read the same layout, and only the opcode
            // tells them apart.
            case EnumCodec.OpcodeType.kOpcodeType_SetActiveTimeTriggerGroups:
            case EnumCodec.OpcodeType.kOpcodeType_SetStartupTimeTriggerGroups:
                payload = new TimeTriggerGroupsMessage();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_CloudButtonCommand:
                payload = new CloudButtonMessage();
                break;
            // The four trigger opcodes from StoreTrigger to GetTrigger each build their own class.
            case EnumCodec.OpcodeType.kOpcodeType_StoreTrigger:
                payload = new OpcodeMessage();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_GetTriggerResponse:
                payload = new CommandPacket();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_EraseTriggers:
                payload = new LampStateBlock();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_GetTrigger:
                payload = new SingleLampStateCommand();
                break;
            // ADR master config set and info response share RgbColor.
            case EnumCodec.OpcodeType.kOpcodeType_SetADRMasterConfig:
            case EnumCodec.OpcodeType.kOpcodeType_GetADRMasterInfoResponse:
                payload = new RgbColor();
                break;
            // Both forms of adding local addresses to a group share TriggerGroupSet, whether or
            // not the change is sent to the radio.
            case EnumCodec.OpcodeType.kOpcodeType_AddLocalAddressesToGroupNoSendToRadio:
            case EnumCodec.OpcodeType.kOpcodeType_AddLocalAddressesToGroup:
                payload = new TriggerGroupSet();
                break;
            // From here to GetLocalAddressesFromGroupResponse, each group membership opcode builds
            // its own class.
            case EnumCodec.OpcodeType.kOpcodeType_AddLogicalsToGroup:
                payload = new ChannelSamples();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_RemoveLocalAddressesFromGroup:
                payload = new GroupRecord();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_RemoveLogicalsFromGroup:
                payload = new ChannelLevels();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_RemoveAllLocalAddressesFromGroup:
                payload = new CounterRecord4();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_RemoveAllLogicalsFromGroup:
                payload = new OffsetRecord();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_GetLogicalsFromGroup:
                payload = new LengthRecord();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_GetLogicalsFromGroupResponse:
                payload = new FlaggedSamples();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_GetLocalAddressesFromGroup:
                payload = new TimerRecord();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_GetLocalAddressesFromGroupResponse:
                payload = new FlaggedGroups();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_KeypadSetMasterGroup:
                payload = new StatusRecord3();
                break;
            // Five faceplate and button set or get-response opcodes share FaceplateStorageRecord,
            // and the three set responses share FaceplateStatusRecord below.
            case EnumCodec.OpcodeType.kOpcodeType_SetFaceplateConfig:
            case EnumCodec.OpcodeType.kOpcodeType_SetButtonConfig:
            case EnumCodec.OpcodeType.kOpcodeType_SetFaceplateFactorySettings:
            case EnumCodec.OpcodeType.kOpcodeType_GetFaceplateConfigResponse:
            case EnumCodec.OpcodeType.kOpcodeType_GetButtonConfigResponse:
                payload = new FaceplateStorageRecord();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_SetFaceplateConfigResponse:
            case EnumCodec.OpcodeType.kOpcodeType_SetButtonConfigResponse:
            case EnumCodec.OpcodeType.kOpcodeType_SetFaceplateFactorySettingsResponse:
                payload = new FaceplateStatusRecord();
                break;
            // The button config request and the faceplate factory settings response each build a
            // class of their own.
            case EnumCodec.OpcodeType.kOpcodeType_GetButtonConfig:
                payload = new CounterRecord5();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_GetFaceplateFactorySettingsResponse:
                payload = new FaceplateEntry();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_QueryKeypadButtonStateResponse:
                payload = new ByteArrayRecord2();
                break;
            // GetLogic builds HeaderRecord2, as InvokeWithArgs does near the end of the switch.
            case EnumCodec.OpcodeType.kOpcodeType_GetLogic:
                payload = new HeaderRecord2();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_GetLogicResponse:
                payload = new LogicHeaderRecord();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_SetLogic:
                payload = new LogicBlock();
                break;
            // The distributed controller config set, get and get-response build three separate
            // classes.
            case EnumCodec.OpcodeType.kOpcodeType_SetDistributedControllerConfig:
                payload = new ReferenceRecord();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_GetDistributedControllerConfig:
                payload = new ControllerConfigRecord();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_GetDistributedControllerConfigResponse:
                payload = new SubHeaderRecord();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_GetX2FaceplateFactorySettings:
                payload = new FaceplateHeader();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_GetX2FaceplateFactorySettingsResponse:
                payload = new ObjectChunk();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_DistributedControllerDiagnosticCommand:
                payload = new PrimaryRecord();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_DistributedControllerDiagnosticCommandResponse:
                payload = new SecondaryRecord();
                break;
            // The fade value request and response read different classes.
            case EnumCodec.OpcodeType.kOpcodeType_GetFadeValue:
                payload = new FadeValueField();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_GetFadeValueResponse:
                payload = new UIntField();
                break;
            // ByteTriple is built again for InvokeWithBytes.
            case EnumCodec.OpcodeType.kOpcodeType_SetupPCALPWMPort:
                payload = new ByteTriple();
                break;
            // The message broker client configuration set and get-response share
            // ExtendedPayloadBlock.
            case EnumCodec.OpcodeType.kOpcodeType_SetMessageBrokerClientConfiguration:
            case EnumCodec.OpcodeType.kOpcodeType_GetMessageBrokerClientConfigurationResponse:
                payload = new ExtendedPayloadBlock();
                break;
            // The DMX input buffer, status and mapping responses each read their own class.
            case EnumCodec.OpcodeType.kOpcodeType_QueryDMXInputBufferResponse:
                payload = new FixedDataBlock();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_GetTestrackControlChipDiagnosticsResponse:
                payload = new UShortField();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_QueryDMXInputStatusResponse:
                payload = new DmxInputStatusField();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_QueryDMXInputMappingResponse:
                payload = new ChannelTable();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_QueryContentResponse:
                payload = new RecordTable();
                break;
            // Set, the get request and the get response of the network interface parameters share
            // NetworkInterfaceInfo, so the get request is read with the full layout.
            case EnumCodec.OpcodeType.kOpcodeType_SetNetworkInterfaceParameters:
            case EnumCodec.OpcodeType.kOpcodeType_GetNetworkInterfaceParameters:
            case EnumCodec.OpcodeType.kOpcodeType_GetNetworkInterfaceParametersResponse:
                payload = new NetworkInterfaceInfo();
                break;
            // DNS settings follow the same three-way sharing with InterfaceSettings.
            case EnumCodec.OpcodeType.kOpcodeType_SetNetworkInterfaceDns:
            case EnumCodec.OpcodeType.kOpcodeType_GetNetworkInterfaceDns:
            case EnumCodec.OpcodeType.kOpcodeType_GetNetworkInterfaceDnsResponse:
                payload = new InterfaceSettings();
                break;
            // The SSID and the security parameters are set with different classes.
            case EnumCodec.OpcodeType.kOpcodeType_SetWiFiSSID:
                payload = new PublicKey();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_SetWiFiSecurityParameters:
                payload = new WiFiCredentials();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_GetLocalGroupsTargetingInterface:
                payload = new InterfaceInfo();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_GetLocalGroupsTargetingInterfaceResponse:
                payload = new RadioSettings2();
                break;
            // The peer PAN response, add and remove build three separate classes.
            case EnumCodec.OpcodeType.kOpcodeType_GetPeerPANsResponse:
                payload = new Envelope();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_AddPeerPANs:
                payload = new TripleSlotBlock();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_RemovePeerPANs:
                payload = new TripleSlotRecord();
                break;
            // ShortArrayBlock is built again later for SetAssignedNetwork.
            case EnumCodec.OpcodeType.kOpcodeType_StoreZBMACs:
                payload = new ShortArrayBlock();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_EraseZBMACs:
                payload = new LongShortBlock();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_GetZBMACsResponse:
                payload = new ExtendedBlock();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_GetConfigFileHashResponse:
                payload = new Hash16Block();
                break;
            // The three time-setting opcodes build three separate classes.
            case EnumCodec.OpcodeType.kOpcodeType_TimeSetTimeAndLocation:
                payload = new FourPartRecord2();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_TimeSetDST:
                payload = new ThreePartRecord();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_TimeSetArbitraryDST:
                payload = new Region();
                break;
            // Each event rule and blackout rule opcode through BlackoutRuleQueryResponse builds
            // its own class.
            case EnumCodec.OpcodeType.kOpcodeType_EventRuleCreate:
                payload = new Packet();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_EventRuleErase:
                payload = new Token();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_QueryActiveTimeTriggerGroupsResponse:
                payload = new Digest();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_BlackoutRuleCreate:
                payload = new Message3();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_BlackoutRuleErase:
                payload = new Switch();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_EventRuleQuery:
                payload = new Tag16();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_BlackoutRuleQuery:
                payload = new Priority();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_EventRuleQueryResponse:
                payload = new Record();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_BlackoutRuleQueryResponse:
                payload = new Notice();
                break;
            // The scheduling debug and time query responses each build a class of their own.
            case EnumCodec.OpcodeType.kOpcodeType_EventSchedulingSetDebugMode:
                payload = new Pair();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_EventSchedulingDebugFireNextEventResponse:
                payload = new SessionHeader();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_TimeGetCurrentTimeResponse:
                payload = new SessionTag();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_TimeGetNextAlarmResponse:
                payload = new SessionToken();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_AstroClampSet:
                payload = new ChannelConfig();
                break;
            // PortNumber serves AstroClampGet here, and GetChipInfo and GetLinearSerialNumber in a
            // later block.
            case EnumCodec.OpcodeType.kOpcodeType_AstroClampGet:
                payload = new PortNumber();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_AstroClampGetResponse:
                payload = new ModeDescriptor();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_GenericTriggerResponse:
                payload = new ShortCounter();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_TouchBoardDiagnosticQuery:
                payload = new WideCounter();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_TouchBoardDiagnosticQueryResponse:
                payload = new TaggedValue();
                break;
            // The DMX controller setup, V2 fixtures response and test packet each build their own
            // class.
            case EnumCodec.OpcodeType.kOpcodeType_SetupDMXForController:
                payload = new ChannelTable2();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_GetDMXFixturesResponseV2:
                payload = new ChannelRecord3();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_DMXTestPacket:
                payload = new DataPacket();
                break;
            // Storing, removing and querying DMX addresses build three separate classes.
            case EnumCodec.OpcodeType.kOpcodeType_StoreDmxAddress:
                payload = new KeyValueRecord();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_RemoveDmxAddress:
                payload = new TagRecord();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_QueryDmxAddressResponse:
                payload = new EntryList();
                break;
            // DMX type set and get-response share TypedValue.
            case EnumCodec.OpcodeType.kOpcodeType_SetDMXType:
            case EnumCodec.OpcodeType.kOpcodeType_GetDMXTypeResponse:
                payload = new TypedValue();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_QueryMostRecentlyFiredTimeTriggerResponse:
                payload = new CompositeRecord3();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_FireTimeTrigger:
                payload = new NumberRecord();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_GetCfgFileResponse:
                payload = new PayloadBlock();
                break;
            // The firmware upgrade request builds DeviceIdentity, and its progress response builds
            // the fully qualified Oblania.Types.DeviceDescriptor.
            case EnumCodec.OpcodeType.kOpcodeType_UpgradeTargetFirmware:
                payload = new DeviceIdentity();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_GetUpgradeTargetFirmwareProgressResponse:
                payload = new Oblania.Types.DeviceDescriptor();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_GetMaxAndMinLinearVersionResponse:
                payload = new EndpointPair();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_GetBootloaderVersionResponse:
                payload = new SingleEndpoint();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_GetLinearFOTAIsRunningResponse:
                payload = new RgbColor2();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_GetPublishingPropResponsesResp:
                payload = new LongDataBlock();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_GetMissedPublishingPropResponses:
                payload = new ChannelList2();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_PreviewDmx:
                payload = new SampleBlock();
                break;
            // XML subtree store and get each build one class for the request and another for the
            // response.
            case EnumCodec.OpcodeType.kOpcodeType_StoreXMLSubtreeData:
                payload = new RecordEnvelope2();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_StoreXMLSubtreeDataResponse:
                payload = new SubtreeDataResponse();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_GetXMLSubtreeFromConfiguration:
                payload = new HeaderWrapper();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_GetXMLSubtreeFromConfigurationResponse:
                payload = new ConfigurationResponse();
                break;
            // The timestamp store, its response and the get response build three separate classes.
            case EnumCodec.OpcodeType.kOpcodeType_StoreTimestamp:
                payload = new TimestampRecord();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_StoreTimestampResponse:
                payload = new TimestampStatusMessage();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_GetTimestampResponse:
                payload = new NestedStatusMessage();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_GetSatelliteACMagnitudeResponse:
                payload = new PowerStatusMessage();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_GetK3150FWStatusTokenResponse:
                payload = new FirmwareStatusMessage();
                break;
            // BytePairMessage3 is built again later for GetTriacMode.
            case EnumCodec.OpcodeType.kOpcodeType_SatelliteBrownoutCmd:
                payload = new BytePairMessage3();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_SetBroadcastAck:
                payload = new ByteValueMessage();
                break;
            // UShortValueMessage is built again further down for SetEmergencyMasterAddress.
            case EnumCodec.OpcodeType.kOpcodeType_BroadcastAckTest:
                payload = new UShortValueMessage();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_BroadcastAckTestResponse:
                payload = new OblaniaDataMessage();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_GetGreenPHYMACResponse:
                payload = new WrappedStatusMessage();
                break;
            // The NMK override builds BlockMessage, which is separate from BlockMessage2 below.
            case EnumCodec.OpcodeType.kOpcodeType_SetGreenPHYNMKOverride:
                payload = new BlockMessage();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_SetSatelliteACMagToken:
                payload = new ReferenceMessage();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_GetSatelliteACMagTokenResponse:
                payload = new ArtNetPacket();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_SetArtNetConfiguration:
                payload = new ConfigEntry();
                break;
            // DMX termination options and their query response read different classes.
            case EnumCodec.OpcodeType.kOpcodeType_DMXTerminationOptions:
                payload = new DmxTerminationSetting();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_DMXTerminationOptionsQueryResponse:
                payload = new TerminationSettings();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_DMXConfigurationQueryResponse:
                payload = new UIntQuad();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_GetBroadcastAckResponse:
                payload = new ByteUIntPair();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_QueryDMXOutputBufferResponse:
                payload = new FixedBuffer();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_ConfigureProductionCalStation:
                payload = new UIntPairBuffer();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_GetProductionStationInformationResponse:
                payload = new BufferedBlock();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_SetGreenPHYBridgeState:
                payload = new ByteValue6();
                break;
            // The DC out sense set command and its response read different classes.
            case EnumCodec.OpcodeType.kOpcodeType_SetDCOutSense:
                payload = new SetDCOutSenseRequest();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_SetDCOutSenseResponse:
                payload = new SetDCOutSenseResponse();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_EnableDCOut:
                payload = new ValueWord();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_EnableDCOutSense:
                payload = new StatusWord();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_GetSatelliteHWRevResponse:
                payload = new SatelliteInfo();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_TelnetFeedback:
                payload = new TelnetLampState();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_SetAnalogPacketDelay:
                payload = new IndexWord();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_GetAnalogPacketDelayResponse:
                payload = new TimeWord();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_GetQueueHighWatermark:
                payload = new InterfaceMessage();
                break;
            // UInt32Message is built again below for GetNumKeypadsResponse and
            // GetShortAddressResponse.
            case EnumCodec.OpcodeType.kOpcodeType_GetQueueHighWatermarkResponse:
                payload = new UInt32Message();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_VerifiedInterpanStatusResponse:
                payload = new InterpanStatusMessage();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_CommitMessage:
                payload = new UInt16Message();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_SatelliteSPIDebugCommand:
                payload = new SpiDebugCommandMessage();
                break;
            // The config file enable request and its query response share ConfigFileMessage.
            case EnumCodec.OpcodeType.kOpcodeType_EnableOrDisableConfigFile:
            case EnumCodec.OpcodeType.kOpcodeType_EnableOrDisableConfigFileQueryResponse:
                payload = new ConfigFileMessage();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_SetACMagDetection:
            case EnumCodec.OpcodeType.kOpcodeType_GetACMagDetectionResponse:
                payload = new RecordMessage();
                break;
            // Four opcodes, the on-time limits and the PLL init config in both directions, share
            // BlockMessage2.
            case EnumCodec.OpcodeType.kOpcodeType_GetACDCOnTimeLimitsResponse:
            case EnumCodec.OpcodeType.kOpcodeType_SetACDCOnTimeLimits:
            case EnumCodec.OpcodeType.kOpcodeType_SetPLLInitConfig:
            case EnumCodec.OpcodeType.kOpcodeType_GetPLLInitConfigResponse:
                payload = new BlockMessage2();
                break;
            // The Vb target set command, get response and set response build three separate
            // classes.
            case EnumCodec.OpcodeType.kOpcodeType_SetVbTarget:
                payload = new FourByteMessage();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_GetVbTargetResponse:
                payload = new SetpointTokenMessage();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_SetVbTargetResponse:
                payload = new SetpointTokenStatusMessage();
                break;
            // The fully qualified Packet2 matches the type the BurnInEEpromTokensPayload accessor
            // casts to.
            case EnumCodec.OpcodeType.kOpcodeType_BurnInEEpromTokens:
                payload = new Oblania.Types.Packet2();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_BurnInEEpromTokensResponse:
                payload = new Frame();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_BurnInEEpromLog:
                payload = new I2cLogActionMessage();
                break;
            // UShortValueMessage is also built for BroadcastAckTest above.
            case EnumCodec.OpcodeType.kOpcodeType_SetEmergencyMasterAddress:
                payload = new UShortValueMessage();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_SetIntensityTrims:
                payload = new IntensityTrims();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_SetAnalogInputConfidence:
                payload = new WordQuad();
                break;
            // ChannelFlag is also built for getBinaryInputDelay.
            case EnumCodec.OpcodeType.kOpcodeType_SetResetDimmerOnEmergency:
                payload = new ChannelFlag();
                break;
            // Two more opcodes reuse NullPayloadMessage, as GetADCCalibration does; because they
            // are listed, they still reach deserialize.
            case EnumCodec.OpcodeType.kOpcodeType_ResetAnalogPorts:
            case EnumCodec.OpcodeType.kOpcodeType_EraseAllTriggers:
                payload = new NullPayloadMessage();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_SetDeviceSelfAddress:
                payload = new DeviceSelfAddress();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_SetLampComponentAddresses:
                payload = new ComponentAddressTable();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_SetConnectedPanIds:
                payload = new ConnectedPanIds();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_SetGroupHierarchy:
                payload = new GroupHierarchyRecord();
                break;
            // The lamp, analog and dimmer scene steps read the same SceneLampStep layout.
            case EnumCodec.OpcodeType.kOpcodeType_StoreSceneLampStep:
            case EnumCodec.OpcodeType.kOpcodeType_StoreSceneAnalogStep:
            case EnumCodec.OpcodeType.kOpcodeType_StoreSceneDimmerStep:
                payload = new SceneLampStep();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_StoreSceneDmxStep:
                payload = new SceneDmxStep();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_StoreSceneCurveStep:
                payload = new SceneCurveStep();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_StoreSceneTrigger:
                payload = new SceneTrigger();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_SetContentTrigger:
                payload = new OutputAddress();
                break;
            // ByteValue3 is also built for EnableOrDisableMasterBrightness.
            case EnumCodec.OpcodeType.kOpcodeType_SetGroupDevicesActive:
                payload = new ByteValue3();
                break;
            // These two opcodes reuse MessageEnvelope with the destination address pair.
            case EnumCodec.OpcodeType.kOpcodeType_StoreSourceAddress:
            case EnumCodec.OpcodeType.kOpcodeType_SetInterfaceMixing:
                payload = new MessageEnvelope();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_SetNetworkCommand:
                payload = new NetworkCommandRecord();
                break;
            // UInt32Message is also built for GetQueueHighWatermarkResponse in an earlier case.
            case EnumCodec.OpcodeType.kOpcodeType_GetNumKeypadsResponse:
            case EnumCodec.OpcodeType.kOpcodeType_GetShortAddressResponse:
                payload = new UInt32Message();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_StoreHubProvisioning:
                payload = new HubProvisioningRecord();
                break;
            // Hub PAN store and get-response share HubPanRecord, and the PAN objects store and
            // get-response share ObjectIdsRecord.
            case EnumCodec.OpcodeType.kOpcodeType_StoreHubPan:
            case EnumCodec.OpcodeType.kOpcodeType_GetHubPanResponse:
                payload = new HubPanRecord();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_StorePanTelnet:
                payload = new TelnetSettingsRecord();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_StorePanObjects:
            case EnumCodec.OpcodeType.kOpcodeType_GetPanObjectsResponse:
                payload = new ObjectIdsRecord();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_StorePanObject:
                payload = new PanObjectRecord();
                break;
            // GetShortAddress builds the Eui64Message that the radio MAC response also builds.
            case EnumCodec.OpcodeType.kOpcodeType_GetShortAddress:
                payload = new Eui64Message();
                break;
            // SetAssignedNetwork shares ShortArrayBlock with StoreZBMACs.
            case EnumCodec.OpcodeType.kOpcodeType_SetAssignedNetwork:
                payload = new ShortArrayBlock();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_StoreTimeTrigger:
                payload = new StoredTimeTrigger();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_StoreOverrideStep:
                payload = new StoredOverrideStep();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_SetShowMask:
                payload = new BitMask128();
                break;
            // SetShowValue reuses Uint32Value with the triac-control opcodes.
            case EnumCodec.OpcodeType.kOpcodeType_SetShowValue:
                payload = new Uint32Value();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_SetButtonSubscriptions:
                payload = new ButtonSubscriptions();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_SetKeypadTimeTriggers:
                payload = new KeypadTimeTriggers();
                break;
            // GetChipInfo and GetLinearSerialNumber share PortNumber with AstroClampGet.
            case EnumCodec.OpcodeType.kOpcodeType_GetChipInfo:
            case EnumCodec.OpcodeType.kOpcodeType_GetLinearSerialNumber:
                payload = new PortNumber();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_GetChipInfoResponse:
                payload = new ChipInfoMessage();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_GetProviderLongAddressesResponse:
                payload = new LinearAddressList();
                break;
            // SetLinearProvisionedToken shares SingleByteValue with QueryGroups.
            case EnumCodec.OpcodeType.kOpcodeType_SetLinearProvisionedToken:
                payload = new SingleByteValue();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_GetHardwareInterfaceConfigurationResponse:
                payload = new HardwareInterfaceConfiguration();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_StartPropResponse:
                payload = new LinearInfoFragment();
                break;
            // The linear serial number response shares FixedByteBlock with the serial number
            // opcodes.
            case EnumCodec.OpcodeType.kOpcodeType_GetLinearSerialNumberResponse:
                payload = new FixedByteBlock();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_GetTriacMode:
                payload = new BytePairMessage3();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_GetTriacModeResponse:
                payload = new ByteCountedBlock();
                break;
            // InvokeWithArgs reuses HeaderRecord2 from GetLogic.
            case EnumCodec.OpcodeType.kOpcodeType_InvokeWithArgs:
                payload = new HeaderRecord2();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_SetTargetWindow:
                payload = new TargetWindowRecord();
                break;
            // StoreGuidBatch reuses ConnectedPanIds, the class built for SetConnectedPanIds.
            case EnumCodec.OpcodeType.kOpcodeType_StoreGuidBatch:
                payload = new ConnectedPanIds();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_InvokeWithBytes:
                payload = new ByteTriple();
                break;
            case EnumCodec.OpcodeType.kOpcodeType_StoreHubSecurity:
                payload = new HubSecurityRecord();
                break;
            // Callers reach the resulting DataMessage through Payload with their own cast.
            case EnumCodec.OpcodeType.kOpcodeType_GetLampTelemetryResponse:
                payload = new DataMessage();
                break;
            default:
                // Any opcode without a case ends here. No payload is created or read, so the
                // returned offset points just past the opcode and any following bytes stay unread.
                // On a packet from FromBytesAt the payload stays null; on a reused instance it
                // keeps its earlier object.
                return offset;
        }
        // Runs for every listed case. The chosen object fills itself from the bytes after the
        // opcode and returns the position after its last byte, which ReadMessage passes back
        // unchanged. Because the field was assigned before this call, an exception thrown here
        // leaves the packet holding the partly read object.
        offset = Payload.deserialize(array, offset);
        return offset;
    }

    /// <summary>
    /// The length of the serialized object in bytes.
    /// </summary>
    /// <returns>Serialized length of this object in bytes.</returns>
    public int MessageLength()
    {
        // Must match exactly what WriteMessage writes, because ToBytes sizes its array from this
        // value.
        int retVal = 0;
        // The opcode's length is asked of EnumCodec for this particular value rather than assumed
        // to be fixed.
        retVal += EnumCodec.GetOpcodeLength(this.opcode);
        // A null payload adds nothing, mirroring the null check in WriteMessage.
        if (Payload != null)
            retVal += Payload.serialLength();
        // If the opcode reports 2 bytes and the payload reports 6, this returns 8.
        return retVal;
    }

    /// <summary>
    /// Builds a JSON-like string by concatenation. For a LoopBack packet with no payload the result
    /// is {"opcode": kOpcodeType_LoopBack, "payload": null}. The opcode name is not quoted, and the
    /// payload's text is inserted as its ToString produces it, without escaping.
    /// </summary>
    public override string ToString()
    {
        string retVal = "";
        retVal += "{";
        retVal += "\"opcode\": ";
        // Enum ToString gives the member name, or the number when the value has no named member.
        retVal += this.opcode.ToString();
        retVal += ", ";
        retVal += "\"payload\": ";
        // Guarded so that a header-only packet prints instead of throwing on a null payload.
        retVal += this.Payload != null ? this.Payload.ToString() : "null";
        retVal += "}";
        return retVal;
    }
    // IChunkCodec's write, length and read: the same as WriteMessage, MessageLength and ReadMessage.
    public int Serialize(byte[] buffer, int offset)
    {
        // Returning WriteMessage's end offset lets a container that holds this packet continue
        // writing right after it.
        return WriteMessage(buffer, offset);
    }

    public int SerialLength()
    {
        // A container that sizes its buffer from its chunks gets the same count ToBytes uses.
        return MessageLength();
    }

    public int Deserialize(byte[] buffer, int offset)
    {
        // For opcodes without a case this returns the position right after the opcode, so a
        // container reading a sequence of chunks resumes there.
        return ReadMessage(buffer, offset);
    }
} // class OpcodePacket
