/*
 * Builds protocol request packets for a controller and sends them, with one public method per
 * device operation. Almost every method follows one pattern: create the typed response object,
 * have MessageFactory build a Packet2 from the routing header (usually with Config), hand header,
 * packet and response object to SendRequest, and return that same response object so the caller
 * reads the reply from it. Methods taking a DeviceAddress2 wrap it in a new RoutedMessage first,
 * while others take a ready RoutedMessage or IMessage. The batching methods split data into
 * several packets, send them strictly one after another, wait for each reply and stop at the first
 * non-Success status.
 */
using System.Collections.Generic;
using System;
using System.Threading.Tasks;
public partial class Controller : controllerRaw, IDisposable {
	/// <summary>
	/// Nothing here waits for the reply: the object returned is the one SendRequest was given, so
	/// its status or data is read from it by the caller. The type of that object decides how the
	/// reply is read, which is why several methods below build the same packet but return different
	/// types.
	/// </summary>
	public QueryResponse ReadStatus(RoutedMessage request) {
		var ret = new QueryResponse();
		Packet2 msg = MessageFactory.CreateStatusQuery(request, Config);
		SendRequest(request, msg, ret);
		return ret;
	}
	public GenericResponseHandler ReadSenseStatus(RoutedMessage request) {
		var ret = new GenericResponseHandler();
		// Only Opcode is set, so every other SenseOptions field keeps its default when the factory
		// encodes the packet.
		SenseOptions options = new SenseOptions();
		options.Opcode = ProtocolEnums.TSetDCOutSenseOpcode.GET_STATUS;
		Packet2 msg = MessageFactory.CreateSenseCommand(request, options, Config);
		SendRequest(request, msg, ret);
		return ret;
	}
	public CommandResult SetDcOutSense(RoutedMessage request, bool enableSensing) {
		var ret = new CommandResult();
		Packet2 msg = MessageFactory.CreateDcOutSense(request, enableSensing, Config);
		SendRequest(request, msg, ret);
		return ret;
	}
	public CommandResult SetDcDestination(RoutedMessage request, bool onlyActiveBoard) {
		var ret = new CommandResult();
		Packet2 msg = MessageFactory.CreateDcDestination(request, onlyActiveBoard, Config);
		SendRequest(request, msg, ret);
		return ret;
	}
	/// <summary>
	/// The caller passes only an address, so a fresh RoutedMessage is built from it alone; the
	/// range value is a uint, unlike the ushort level in SetAnalogLevel, so a different
	/// AnalogCommand constructor overload is chosen.
	/// </summary>
	public AnalogResponse SetAnalogRange(DeviceAddress2 target, uint value) {
		var ret = new AnalogResponse();
		RoutedMessage request = new RoutedMessage(target);
		AnalogCommand command = new AnalogCommand(ProtocolEnums.TAnalogSettingsCommand.SET_RANGE, value);
		Packet2 msg = MessageFactory.CreateAnalogCommand(request, command, Config);
		SendRequest(request, msg, ret);
		return ret;
	}
	public AnalogResponse ReadAnalogRange(DeviceAddress2 target) {
		var ret = new AnalogResponse();
		RoutedMessage request = new RoutedMessage(target);
		// A read command carries no value, so zero is sent as filler; the cast to ushort makes
		// overload resolution pick the constructor that takes a ushort.
		AnalogCommand command = new AnalogCommand(ProtocolEnums.TAnalogSettingsCommand.GET_RANGE, (ushort)0);
		Packet2 msg = MessageFactory.CreateAnalogCommand(request, command, Config);
		SendRequest(request, msg, ret);
		return ret;
	}
	public AnalogResponse SetAnalogLevel(DeviceAddress2 target, ushort level) {
		var ret = new AnalogResponse();
		RoutedMessage request = new RoutedMessage(target);
		AnalogCommand command = new AnalogCommand(ProtocolEnums.TAnalogSettingsCommand.SET_LEVEL, level);
		Packet2 msg = MessageFactory.CreateAnalogCommand(request, command, Config);
		SendRequest(request, msg, ret);
		return ret;
	}
	public AnalogResponse ReadAnalogLevel(DeviceAddress2 target) {
		var ret = new AnalogResponse();
		RoutedMessage request = new RoutedMessage(target);
		AnalogCommand command = new AnalogCommand(ProtocolEnums.TAnalogSettingsCommand.GET_LEVEL, (ushort)0);
		Packet2 msg = MessageFactory.CreateAnalogCommand(request, command, Config);
		SendRequest(request, msg, ret);
		return ret;
	}
	/// <summary>
	/// Unlike the range and level methods, this one takes a ready RoutedMessage, so the caller
	/// controls the routing header.
	/// </summary>
	public AnalogResponse SetAnalogValue(RoutedMessage request, AnalogValue value) {
		var ret = new AnalogResponse();
		AnalogCommand command = new AnalogCommand(ProtocolEnums.TAnalogSettingsCommand.SET_VALUE, value);
		Packet2 msg = MessageFactory.CreateAnalogCommand(request, command, Config);
		SendRequest(request, msg, ret);
		return ret;
	}
	public AnalogResponse ReadAnalogValue(RoutedMessage request) {
		var ret = new AnalogResponse();
		AnalogCommand command = new AnalogCommand(ProtocolEnums.TAnalogSettingsCommand.GET_VALUE, (ushort)0);
		Packet2 msg = MessageFactory.CreateAnalogCommand(request, command, Config);
		SendRequest(request, msg, ret);
		return ret;
	}
	public AnalogResponse SetAnalogTimeout(RoutedMessage request, uint timeout) {
		var ret = new AnalogResponse();
		// The command is built with the parameterless constructor and its Command and UIntValue
		// fields are set one by one, instead of through the two-argument constructor used by the
		// other analog methods.
		AnalogCommand command = new AnalogCommand();
		command.Command = ProtocolEnums.TAnalogSettingsCommand.SET_TIMEOUT;
		command.UIntValue = timeout;
		Packet2 msg = MessageFactory.CreateAnalogCommand(request, command, Config);
		SendRequest(request, msg, ret);
		return ret;
	}
	public AnalogResponse ReadAnalogTimeout(RoutedMessage request) {
		var ret = new AnalogResponse();
		AnalogCommand command = new AnalogCommand(ProtocolEnums.TAnalogSettingsCommand.GET_TIMEOUT, (ushort)0);
		Packet2 msg = MessageFactory.CreateAnalogCommand(request, command, Config);
		SendRequest(request, msg, ret);
		return ret;
	}
	public CommandResult SetByteSettings(RoutedMessage request, byte first, byte second) {
		var ret = new CommandResult();
		Packet2 msg = MessageFactory.CreateByteSettings(request, first, second, Config);
		SendRequest(request, msg, ret);
		return ret;
	}
	public ConfigurationHandler ReadConfiguration(RoutedMessage request) {
		var ret = new ConfigurationHandler();
		Packet2 msg = MessageFactory.CreateConfigurationQuery(request, Config);
		SendRequest(request, msg, ret);
		return ret;
	}
	/// <summary>
	/// Builds the same settings packet as SendSettingsCommand, but the reply is read into a
	/// ModeResponse rather than a CommandResult.
	/// </summary>
	public ModeResponse ReadSettingsMode(RoutedMessage request, SettingsCommand command) {
		var ret = new ModeResponse();
		Packet2 msg = MessageFactory.CreateSettingsCommand(request, command, Config);
		SendRequest(request, msg, ret);
		return ret;
	}
	/// <summary>
	/// Same packet as ReadSettingsMode; here only the command outcome is kept.
	/// </summary>
	public CommandResult SendSettingsCommand(RoutedMessage request, SettingsCommand command) {
		var ret = new CommandResult();
		Packet2 msg = MessageFactory.CreateSettingsCommand(request, command, Config);
		SendRequest(request, msg, ret);
		return ret;
	}
	public ListResponse ReadList(DeviceAddress2 target) {
		var ret = new ListResponse();
		RoutedMessage request = new RoutedMessage(target);
		Packet2 msg = MessageFactory.CreateListQuery(request, Config);
		SendRequest(request, msg, ret);
		return ret;
	}
	public ItemsResponse ReadItems(DeviceAddress2 target) {
		var ret = new ItemsResponse();
		RoutedMessage request = new RoutedMessage(target);
		Packet2 msg = MessageFactory.CreateItemsQuery(request, Config);
		SendRequest(request, msg, ret);
		return ret;
	}
	public CommandResult SendEnableFlag(RoutedMessage request, bool enable) {
		var ret = new CommandResult();
		Packet2 msg = MessageFactory.CreateEnableFlag(request, enable, Config);
		SendRequest(request, msg, ret);
		return ret;
	}
	public CommandResult SetErrorColor(RoutedMessage request, ProtocolEnums.TErrorColor color) {
		var ret = new CommandResult();
		Packet2 msg = MessageFactory.CreateErrorColor(request, color, Config);
		SendRequest(request, msg, ret);
		return ret;
	}
	public CommandResult SetTimedValue(RoutedMessage request, uint x_q24, uint y_q24) {
		var ret = new CommandResult();
		Packet2 msg = MessageFactory.CreateTimedValue(request, x_q24, y_q24, Config);
		SendRequest(request, msg, ret);
		return ret;
	}
	public CommandResult SetBoolSetting(RoutedMessage request, bool enable) {
		var ret = new CommandResult();
		Packet2 msg = MessageFactory.CreateBoolSetting(request, enable, Config);
		SendRequest(request, msg, ret);
		return ret;
	}
	/// <summary>
	/// The query goes out with the caller's header unchanged and the reply is read as a
	/// DetailResponse3.
	/// </summary>
	public DetailResponse3 ReadDetails(RoutedMessage request) {
		var ret = new DetailResponse3();
		Packet2 msg = MessageFactory.CreateDetailQuery(request, Config);
		SendRequest(request, msg, ret);
		return ret;
	}
	public TimestampResponseHandler SendTextMessage(RoutedMessage request, string ssidToConnect, string passphrase = "") {
		bool openNetwork = false;
		// Only an exact empty string marks the network as open; a null passphrase is not equal to
		// "" and leaves openNetwork false.
		if (passphrase == "") {
			openNetwork = true;
		}
		var ret = new TimestampResponseHandler();
		Packet2 msg = MessageFactory.CreateTextMessage(request, ssidToConnect, passphrase, openNetwork, Config);
		SendRequest(request, msg, ret);
		return ret;
	}
	public StringResponseHandler ReadTextSettings(RoutedMessage request) {
		var ret = new StringResponseHandler();
		Packet2 msg = MessageFactory.CreateTextSettingsQuery(request, Config);
		SendRequest(request, msg, ret);
		return ret;
	}
	public NameResponse SendName(RoutedMessage request, string name) {
		var ret = new NameResponse();
		Packet2 msg = MessageFactory.CreateNameMessage(request, name, Config);
		SendRequest(request, msg, ret);
		return ret;
	}
	[Obsolete("Don't await this! Use the async edition")]
	public CommandResult ProcessGuidBatches(RoutedMessage request, List<Guid> controllers) {
		// Sends the GUIDs three per packet and blocks the calling thread on each batch before
		// sending the next. Each batch gets its own result object, so the status is that of the
		// last batch sent. It returns at the first batch whose status is not Success.
		// An empty list sends nothing and returns a result that was never passed to SendRequest.
		var ret = new CommandResult();
		// Example with 7 GUIDs: i=0 sends items 0-2, i=3 sends items 3-5, and at i=6 the test 6+3
		// > 7 is true, so numThisLoop is 7-6 = 1 and the last packet holds one GUID.
		for (var i = 0; i < controllers.Count; i += 3) {
			var lastLoop = (i + 3 > controllers.Count);
			var numThisLoop = (lastLoop ? controllers.Count - i : 3);
			Packet2 msg = MessageFactory.CreateGuidBatch(request, controllers.GetRange(i, numThisLoop), Config);
			// A new result object per batch means each status check reads only the reply to the
			// packet just sent.
			ret = new CommandResult();
			SendRequest(request, msg, ret);
			// Blocking here before the next loop keeps the batches in order and lets a failed
			// batch stop the rest from being sent.
			ret.WaitForCompletion();
			if (ret.Status.oblaniaStatus != ProtocolEnums.OblaniaStatusCode.Success) {
				return ret;
			}
		}
		return ret;
	}
	public CommandResult ReadDeviceInfo(RoutedMessage request) {
		var ret = new CommandResult();
		Packet2 msg = MessageFactory.CreateDeviceInfoQuery(request, Config);
		SendRequest(request, msg, ret);
		return ret;
	}
	/// <summary>
	/// The reply is collected into a GuidCollector whose timeout is raised to 3000 before the
	/// request is sent, so the longer wait applies to this query.
	/// </summary>
	public GuidCollector SendWithLongTimeout(RoutedMessage request) {
		var ret = new GuidCollector();
		ret.SetTimeout(3000);
		Packet2 msg = MessageFactory.CreateGuidQuery(request, Config);
		SendRequest(request, msg, ret);
		return ret;
	}
	public CommandResult SetDimmerPhaseMode(RoutedMessage request, ProtocolEnums.TDimmerPhaseMode mode) {
		var ret = new CommandResult();
		Packet2 msg = MessageFactory.CreateDimmerPhaseMode(request, mode, Config);
		SendRequest(request, msg, ret);
		return ret;
	}
	/// <summary>
	/// The transport interface is taken from associatedInterface when one is given; otherwise it is
	/// chosen from the diagnostic command.
	/// </summary>
	public ContextHandler SendInterfaceMessage(DeviceAddress2 target, DiagnosticCommand requestedTest, ProtocolEnums.InterfaceType associatedInterface = ProtocolEnums.InterfaceType.NULL_INTERFACE_TYPE) {
		var ret = new ContextHandler();
		// ZIGBEE is the default, so any command not listed in the switch below, with no interface
		// passed, goes out on ZIGBEE.
		MessageFactory.OBLANIA_MESSAGE_INTERFACE interfaceToUse = MessageFactory.OBLANIA_MESSAGE_INTERFACE.ZIGBEE;
		if (associatedInterface == ProtocolEnums.InterfaceType.NULL_INTERFACE_TYPE) {
			switch (requestedTest.Command) {
			// The two Bluetooth tests go through KEYPAD and SET_DC_OUT_SENSE through TRIAC.
			case ProtocolEnums.TDCDiagnosticCommandCode.TEST_BLUETOOTH_TX_RESPONSE:
				interfaceToUse = MessageFactory.OBLANIA_MESSAGE_INTERFACE.KEYPAD;
				break;
			case ProtocolEnums.TDCDiagnosticCommandCode.TEST_BLUETOOTH_RX:
				interfaceToUse = MessageFactory.OBLANIA_MESSAGE_INTERFACE.KEYPAD;
				break;
			case ProtocolEnums.TDCDiagnosticCommandCode.SET_DC_OUT_SENSE:
				interfaceToUse = MessageFactory.OBLANIA_MESSAGE_INTERFACE.TRIAC;
				break;
			}
		}
		else {
			// An explicit interface is mapped from the protocol's InterfaceType to the factory's
			// interface enum.
			interfaceToUse = ByteCodec.ToMessageInterface(associatedInterface);
		}
		// The header is built here rather than passed in, with both middle arguments zero and the
		// interface chosen above; its Timestamp field is then filled from the target's Address.
		RoutedMessage header = new RoutedMessage(target, 0, 0, interfaceToUse);
		header.Timestamp = target.Address;
		Packet2 msg = MessageFactory.CreateInterfaceMessage(header, Config, requestedTest);
		SendRequest(header, msg, ret);
		return ret;
	}
	/// <summary>
	/// Same packet as SendChannelLevels; only the response type differs, BasicResult here and
	/// CommandResult there.
	/// </summary>
	public BasicResult SetChannelLevels(IMessage request, byte channel, ushort[] levels) {
		var ret = new BasicResult();
		Packet2 msg = MessageFactory.CreateChannelLevels(request, channel, levels, Config);
		SendRequest(request, msg, ret);
		return ret;
	}
	public CommandResult SendChannelLevels(IMessage request, byte channel, ushort[] levels) {
		var ret = new CommandResult();
		Packet2 msg = MessageFactory.CreateChannelLevels(request, channel, levels, Config);
		SendRequest(request, msg, ret);
		return ret;
	}
	public BasicResult SendRawPayload(IMessage request, byte[] payload) {
		var ret = new BasicResult();
		// The payload bytes are handed to the factory as they are and, unlike most builders here,
		// without Config.
		Packet2 msg = MessageFactory.CreateRawPayload(request, payload);
		SendRequest(request, msg, ret);
		return ret;
	}
	public BufferHandler ReadChannelState(IMessage request) {
		var ret = new BufferHandler();
		// This and the next two channel queries build their packets without Config, each reading
		// the reply into a different handler type.
		Packet2 msg = MessageFactory.CreateChannelStateQuery(request);
		SendRequest(request, msg, ret);
		return ret;
	}
	public InfoHandler ReadChannelConfig(IMessage request) {
		var ret = new InfoHandler();
		Packet2 msg = MessageFactory.CreateChannelConfigQuery(request);
		SendRequest(request, msg, ret);
		return ret;
	}
	public TokenHandler ReadChannelTiming(IMessage request) {
		var ret = new TokenHandler();
		Packet2 msg = MessageFactory.CreateChannelTimingQuery(request);
		SendRequest(request, msg, ret);
		return ret;
	}
	public DescriptorResponse3 ReadChannelSummary(IMessage request) {
		var ret = new DescriptorResponse3();
		Packet2 msg = MessageFactory.CreateChannelSummaryQuery(request, Config);
		SendRequest(request, msg, ret);
		return ret;
	}
	public CommandResult SetDescriptor(IMessage request, DescriptorData descriptor) {
		var ret = new CommandResult();
		Packet2 msg = MessageFactory.CreateDescriptor(request, descriptor, Config);
		SendRequest(request, msg, ret);
		return ret;
	}
	public CommandResult SetProfileSettings(IMessage request, ProfileSettings settings) {
		var ret = new CommandResult();
		Packet2 msg = MessageFactory.CreateProfileSettings(request, settings, Config);
		SendRequest(request, msg, ret);
		return ret;
	}
	public ProfileResponse ReadProfile(IMessage request) {
		var ret = new ProfileResponse();
		Packet2 msg = MessageFactory.CreateProfileQuery(request, Config);
		SendRequest(request, msg, ret);
		return ret;
	}
	/// <summary>
	/// Unlike SetByteSettings, this builder gets no Config and the reply is read as a BasicResult.
	/// </summary>
	public BasicResult SetProfileBytes(IMessage request, byte first, byte second) {
		var ret = new BasicResult();
		Packet2 msg = MessageFactory.CreateProfileBytes(request, first, second);
		SendRequest(request, msg, ret);
		return ret;
	}
	/// <summary>
	/// The three uint arguments go to the factory unchanged; any meaning or range they carry is up
	/// to CreateNetworkInterfaceConfig.
	/// </summary>
	public CommandResult ConfigureNetworkInterface(IMessage request, ProtocolEnums.TNetworkInterfaceType interfaceType, bool enable, uint first, uint second, uint third) {
		var ret = new CommandResult();
		Packet2 msg = MessageFactory.CreateNetworkInterfaceConfig(request, interfaceType, enable, first, second, third, Config);
		SendRequest(request, msg, ret);
		return ret;
	}
	/// <summary>
	/// Each network interface query passes the interface type into the packet, so one call reads
	/// only one interface.
	/// </summary>
	public RecordHandler ReadNetworkInterfaceState(IMessage request, ProtocolEnums.TNetworkInterfaceType interfaceType) {
		var ret = new RecordHandler();
		Packet2 msg = MessageFactory.CreateNetworkInterfaceStateQuery(request, interfaceType, Config);
		SendRequest(request, msg, ret);
		return ret;
	}
	public CommandResult SetNetworkInterfaceParams(IMessage request, ProtocolEnums.TNetworkInterfaceType interfaceType, uint first, uint second) {
		var ret = new CommandResult();
		Packet2 msg = MessageFactory.CreateNetworkInterfaceParams(request, interfaceType, first, second, Config);
		SendRequest(request, msg, ret);
		return ret;
	}
	public EntryHandler QueryNetworkInterfaceType(IMessage request, ProtocolEnums.TNetworkInterfaceType interfaceType) {
		var ret = new EntryHandler();
		Packet2 msg = MessageFactory.CreateNetworkInterfaceTypeQuery(request, interfaceType, Config);
		SendRequest(request, msg, ret);
		return ret;
	}
	public CommandResult SetNetworkHostName(IMessage request, string hostName) {
		var ret = new CommandResult();
		Packet2 msg = MessageFactory.CreateHostName(request, hostName, Config);
		SendRequest(request, msg, ret);
		return ret;
	}
	public CommandResult ConnectWifiNetwork(IMessage request, string ssidToConnect, ProtocolEnums.TWiFiSecurityType securityType, ProtocolEnums.TWiFiWPAEncryptionType encryptionType) {
		var ret = new CommandResult();
		Packet2 msg = MessageFactory.CreateWifiConnect(request, ssidToConnect, securityType, encryptionType, Config);
		SendRequest(request, msg, ret);
		return ret;
	}
	public BasicResult SendConfigurationBlock(IMessage request, ConfigurationBlock block) {
		var ret = new BasicResult();
		// The same request object is passed twice, filling both of the factory's leading message
		// parameters.
		Packet2 msg = MessageFactory.CreateConfigurationBlock(request, request, block, Config);
		SendRequest(request, msg, ret);
		return ret;
	}
	public CommandResult ReadWifiStatus(IMessage request) {
		var ret = new CommandResult();
		Packet2 msg = MessageFactory.CreateWifiStatusQuery(request, Config);
		SendRequest(request, msg, ret);
		return ret;
	}
	public BasicResult SendRawNotification(IMessage request, DetailData3 detail) {
		var ret = new BasicResult();
		Packet2 msg = MessageFactory.CreateRawNotification(request, Config, detail);
		SendRequest(request, msg, ret);
		return ret;
	}
	public MessageStatusResponse ReadMessageStatus(IMessage request) {
		var ret = new MessageStatusResponse();
		Packet2 msg = MessageFactory.CreateMessageStatusQuery(request, Config);
		SendRequest(request, msg, ret);
		return ret;
	}
	/// <summary>
	/// The priority byte is passed without Config, and this method checks no range on it.
	/// </summary>
	public BasicResult SetMessagePriority(IMessage request, byte priority) {
		var ret = new BasicResult();
		Packet2 msg = MessageFactory.CreateMessagePriority(request, priority);
		SendRequest(request, msg, ret);
		return ret;
	}
	public FlagsHandler ReadMessageLog(IMessage request) {
		var ret = new FlagsHandler();
		Packet2 msg = MessageFactory.CreateMessageLogQuery(request);
		SendRequest(request, msg, ret);
		return ret;
	}
	/// <summary>
	/// ErrorData is passed after Config, the argument order this factory method takes.
	/// </summary>
	public CommandResult SendTimedCommand(RoutedMessage request, ErrorData error) {
		var ret = new CommandResult();
		Packet2 msg = MessageFactory.CreateTimedCommand(request, Config, error);
		SendRequest(request, msg, ret);
		return ret;
	}
	public DiagnosticsResponse ReadDiagnostics(RoutedMessage request) {
		var ret = new DiagnosticsResponse();
		Packet2 msg = MessageFactory.CreateDiagnosticsQuery(request, Config);
		SendRequest(request, msg, ret);
		return ret;
	}
	[Obsolete("Don't await this! Use the async edition")]
	public StatusHandler SendContentInBatches(RoutedMessage request, Address info, InstructionGroup chunkSize) {
		var ret = new StatusHandler();
		// The content is the byte form of chunkSize, always tagged CONFIG, and the factory decides
		// how many packets it becomes; an empty list returns the first handler, which was never
		// sent.
		List<Packet2> msgs = MessageFactory.CreateContentChunks(request, info, ProtocolEnums.ContentType.CONFIG, chunkSize.ToBytes(), Config);
		foreach (Packet2 msg in msgs) {
			ret = new StatusHandler();
			// The 8000 timeout is set on each new handler before it is sent, so every chunk gets
			// the same wait.
			ret.SetTimeout(8000);
			SendRequest(request, msg, ret);
			// Blocking on each chunk keeps them in order and stops sending after the first chunk
			// that does not report Success.
			ret.WaitForCompletion();
			if (ret.Status.oblaniaStatus != ProtocolEnums.OblaniaStatusCode.Success) {
				return ret;
			}
		}
		return ret;
	}
	/// <summary>
	/// Same chunking and stop rule as SendContentInBatches, but each reply is awaited, so the
	/// calling thread is not blocked between chunks.
	/// </summary>
	public async Task<StatusHandler> SendContentInBatchesAsync(RoutedMessage request, Address info, InstructionGroup chunkSize) {
		var ret = new StatusHandler();
		List<Packet2> msgs = MessageFactory.CreateContentChunks(request, info, ProtocolEnums.ContentType.CONFIG, chunkSize.ToBytes(), Config);
		foreach (Packet2 msg in msgs) {
			ret = new StatusHandler();
			SendRequest(request, msg, ret);
			// No SetTimeout call is made here; the 8000 limit is passed to TaskComplete instead.
			await ret.TaskComplete(8000);
			if (ret.Status.oblaniaStatus != ProtocolEnums.OblaniaStatusCode.Success) {
				return ret;
			}
		}
		return ret;
	}
	[Obsolete("Don't await this! Use the async edition")]
	public StatusHandler SendContentWithType(IMessage request, ushort index, DeviceId deviceId, byte[] guid, ProtocolEnums.ContentType contentType) {
		var ret = new StatusHandler();
		// The address is built from index and deviceId, and the guid bytes are the content, tagged
		// with the caller's content type rather than a fixed CONFIG.
		List<Packet2> msgs = MessageFactory.CreateContentChunks(request, new Address(index, deviceId), contentType, guid, Config);
		foreach (Packet2 msg in msgs) {
			ret = new StatusHandler();
			// Each chunk gets a fresh handler with an 8000 timeout and is waited on before the
			// next, and the first non-Success reply ends the loop.
			ret.SetTimeout(8000);
			SendRequest(request, msg, ret);
			ret.WaitForCompletion();
			if (ret.Status.oblaniaStatus != ProtocolEnums.OblaniaStatusCode.Success) {
				return ret;
			}
		}
		return ret;
	}
}
