/*
 * Builds protocol packets for lamp, query, keypad and content operations through MessageFactory,
 * sends them, and returns a response handler that the caller waits on. Most public methods follow
 * one pattern: the factory turns the message and Config into a Packet2, a fresh handler of the
 * matching type is created, SendRequest (or Send to a device address for keypad traffic)
 * dispatches it, and the handler comes back before any reply arrives. The Build*Instruction
 * methods only assemble instructions and derive their Address from a checksum of the serialized
 * bytes. SendInstructionGroup then ships such a group as a content header followed by chunks, and
 * the private Build*Command helpers wrap a factory payload into a CommandPacket routed to a target
 * channel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Oblania.Utils;
using Oblania.Utils.ControllerMessage;
using System.Net.NetworkInformation;
using M2Mqtt;
using System.Net.Sockets;
using System.Threading.Tasks;
using Oblania.Utils.MasterController;

public partial class MasterController : IMasterController, IDisposable
{
	/// <summary>
	/// Returns as soon as the request is handed to SendRequest, and the caller reads the reply from
	/// the returned handler once it completes. The query methods that follow share this shape and
	/// differ only in the factory call and the handler type.
	/// </summary>
	public StateQueryHandler QueryState(IMessage message, uint stateId)
	{
		Packet2 packet = MessageFactory.CreateQueryState(message, stateId, Config);
		StateQueryHandler handler = new StateQueryHandler();
		SendRequest(message, packet, handler);
		return handler;
	}

	public SizeHandler QueryInfo3(IMessage message)
	{
		Packet2 packet = MessageFactory.CreateQueryInfo3(message, Config);
		SizeHandler handler = new SizeHandler();
		SendRequest(message, packet, handler);
		return handler;
	}

	public StateQueryHandler QueryStateFiltered(IMessage message, ProtocolEnums.TShowFilterMode filterMode)
	{
		Packet2 packet = MessageFactory.CreateQueryStateFiltered(message, filterMode, Config);
		StateQueryHandler handler = new StateQueryHandler();
		SendRequest(message, packet, handler);
		return handler;
	}

	public FilterModeHandler QueryConfig2(IMessage message)
	{
		Packet2 packet = MessageFactory.CreateQueryConfig2(message, Config);
		FilterModeHandler handler = new FilterModeHandler();
		SendRequest(message, packet, handler);
		return handler;
	}

	public StateQueryHandler QueryStateWithMode(IMessage message, SessionData session)
	{
		Packet2 packet = MessageFactory.CreateQueryStateWithMode(message, session, Config);
		StateQueryHandler handler = new StateQueryHandler();
		SendRequest(message, packet, handler);
		return handler;
	}

	public StatusQueryHandler QueryStatus(IMessage message)
	{
		Packet2 packet = MessageFactory.CreateQueryStatus(message, Config);
		StatusQueryHandler handler = new StatusQueryHandler();
		SendRequest(message, packet, handler);
		return handler;
	}

	/// <summary>
	/// Only builds the packets for a content payload addressed to the group and device pair.
	/// Nothing is sent here, and the caller dispatches the list itself, for instance through
	/// SendPacket.
	/// </summary>
	public List<Packet2> BuildContentPackets(IMessage message, ushort group, ProtocolEnums.ContentType contentType, DeviceId deviceId, byte[] payload)
	{
		List<Packet2> packets = MessageFactory.CreateContentPackets(message, new Address(group, deviceId), contentType, payload, Config);
		return packets;
	}

	/// <summary>
	/// Sends an already built packet, such as one from BuildContentPackets, under a StatusHandler
	/// with its default timeout.
	/// </summary>
	public StatusHandler SendPacket(IMessage message, Packet2 packet)
	{
		StatusHandler handler = new StatusHandler();
		handler = new StatusHandler();
		SendRequest(message, packet, handler);
		return handler;
	}

	/// <summary>
	/// A null deviceId makes hasDevice false, so the factory builds the packet for the group alone.
	/// The target defaults to 65535, the same value the command builders further down pass as their
	/// target.
	/// </summary>
	public PendingResponse SetLampState(IMessage message, ushort group, DeviceId deviceId = null, uint time = 0, ushort target = 65535, ByteData data = null, ProtocolEnums.SetLampStateOptions options = ProtocolEnums.SetLampStateOptions.Default)
	{
		bool hasDevice = (deviceId != null);
		Packet2 packet = MessageFactory.CreateSetLampState(message, hasDevice, group, deviceId, time, target, data, options, Config);
		PendingResponse handler = new PendingResponse();
		SendRequest(message, packet, handler);
		return handler;
	}

	public PendingResponse SetLampStateWithFlags(IMessage message, ushort group, DeviceId deviceId = null, uint time = 0, ushort target = 65535, ProtocolEnums.SetLampStateOptions options = ProtocolEnums.SetLampStateOptions.Default, int index = -1, List<Flag> flags = null)
	{
		bool hasDevice = (deviceId != null);
		Packet2 packet = MessageFactory.CreateSetLampStateWithFlags(message, hasDevice, group, deviceId, time, target, options, index, flags, Config);
		PendingResponse handler = new PendingResponse();
		SendRequest(message, packet, handler);
		return handler;
	}

	/// <summary>
	/// Unlike SetLampState, the handler is told how many acknowledgements to expect. The factory's
	/// broadcast acknowledgement mode is switched to explicit only while this packet is built and
	/// sent, then put back, so later packets are built with the previous mode.
	/// </summary>
	public BroadcastAckHandler SetLampStateExplicitAck(IMessage message, ushort group, int expectedCount, DeviceId deviceId = null, uint time = 0, ushort target = 65535, ByteData data = null, ProtocolEnums.SetLampStateOptions options = ProtocolEnums.SetLampStateOptions.Default)
	{
		BroadcastAckHandler handler = new BroadcastAckHandler(expectedCount);
		bool hasDevice = (deviceId != null);
		ProtocolEnums.BcastAck previousAck = MessageFactory.BroadcastAckMode;
		MessageFactory.BroadcastAckMode = ProtocolEnums.BcastAck.ACK_EXPLICIT;
		Packet2 packet = MessageFactory.CreateSetLampState(message, hasDevice, group, deviceId, time, target, data, options, Config);
		SendRequest(message, packet, handler);
		MessageFactory.BroadcastAckMode = previousAck;
		return handler;
	}

	public StatusHandler SendKeypadCommand(RoutedMessage message, ushort group, DeviceId deviceId = null)
	{
		StatusHandler handler = new StatusHandler();
		// Gives the reply a timeout of 8000 instead of the handler default.
		handler.SetTimeout(8000);
		Packet2 packet = MessageFactory.CreateKeypadCommand(message, group, (deviceId != null), Config, deviceId);
		SendRequest(message, packet, handler);
		return handler;
	}

	public StatusHandler WaitForResponse(IMessage message)
	{
		StatusHandler handler = new StatusHandler();
		// Sets a timeout of 25000, longer than any other request here except content headers at
		// 30000.
		handler.SetTimeout(25000);
		Packet2 packet = MessageFactory.CreateWaitForResponse(message, Config);
		SendRequest(message, packet, handler);
		return handler;
	}

	public StatusHandler SendWithParam(IMessage message, ushort group, DeviceId deviceId)
	{
		StatusHandler handler = new StatusHandler();
		Packet2 packet = MessageFactory.CreateWithParam(message, group, deviceId, Config);
		SendRequest(message, packet, handler);
		return handler;
	}

	public FaceplateHandler GetVersion(IMessage message)
	{
		FaceplateHandler handler = new FaceplateHandler();
		Packet2 packet = MessageFactory.CreateGetVersion(message, Config);
		SendRequest(message, packet, handler);
		return handler;
	}

	/// <summary>
	/// Wraps a single LampOp in an instruction group of count 1 without sending it. The out address
	/// pairs the group with a DeviceId computed from the checksum of the serialized group, so any
	/// change to the group's contents changes the address. SendInstructionGroup logs when the two
	/// no longer agree.
	/// </summary>
	public InstructionGroup BuildLampOpInstruction(IMessage message, LampState state, ushort duration, uint time, ushort group, out Address address, ProtocolEnums.SetLampStateOptions options = ProtocolEnums.SetLampStateOptions.Default, ProtocolEnums.EOptionSelect select = ProtocolEnums.EOptionSelect.E_ADD)
	{
		LampOp lampOp = new LampOp(state, 0, time, duration, select, options);
		Instruction instruction = new Instruction(ProtocolEnums.ShowInstructionType.SIT_PENDING_SCENE_PARAMS, lampOp);
		Instruction[] instructions = new Instruction[] { instruction };
		InstructionGroup instructionGroup = new InstructionGroup(new AddressPair(message.GetMessageKind(), message.GetHeader()), 1, instructions);
		DeviceId deviceId = new DeviceId(Checksums.Compute(instructionGroup.Serialize()));
		address = new Address(group, deviceId);
		return instructionGroup;
	}

	public InstructionGroup BuildFadeInstruction(IMessage message, LampState state, ushort target, ushort source, ushort duration, uint time, ushort group, out Address address, ProtocolEnums.SetLampStateOptions options = ProtocolEnums.SetLampStateOptions.Default, ProtocolEnums.EOptionSelect select = ProtocolEnums.EOptionSelect.E_ADD)
	{
		// The FadeOp takes its fade duration and attenuation from state. The separate duration
		// argument goes to the enclosing instruction alongside time, and the address is derived
		// from the serialized group as in BuildLampOpInstruction.
		FadeOp fadeOp = new FadeOp(source, target, state.Fade.Duration, state.Attenuation.Value);
		FadeInstruction2 fadeInstruction = new FadeInstruction2(fadeOp, 0, time, duration, select, options);
		Instruction instruction = new Instruction(ProtocolEnums.ShowInstructionType.SIT_BRANCH, fadeInstruction);
		Instruction[] instructions = new Instruction[] { instruction };
		InstructionGroup instructionGroup = new InstructionGroup(new AddressPair(message.GetMessageKind(), message.GetHeader()), 1, instructions);
		DeviceId deviceId = new DeviceId(Checksums.Compute(instructionGroup.Serialize()));
		address = new Address(group, deviceId);
		return instructionGroup;
	}

	/// <summary>
	/// Builds a single PairInstruction rather than a group, and checksums that instruction's own
	/// serialization to form the address.
	/// </summary>
	public PairInstruction BuildRampInstruction(IMessage message, Address from, Address to, uint time, ushort group, ushort startValue, ushort endValue, out Address address, ProtocolEnums.SetLampStateOptions options = ProtocolEnums.SetLampStateOptions.Default, ProtocolEnums.EOptionSelect select = ProtocolEnums.EOptionSelect.E_ADD)
	{
		RampOp rampOp = new RampOp(from, to, startValue, endValue, select, options);
		PairInstruction instruction = new PairInstruction(new AddressPair(message.GetMessageKind(), message.GetHeader()), time, 0, ProtocolEnums.ShowInstructionType.SIT_NEW_LINK_SCENE_PARAMS, rampOp);
		address = new Address(group, new DeviceId(Checksums.Compute(instruction.Serialize())));
		return instruction;
	}

	/// <summary>
	/// Forwards the level, color, fade and attenuation parts of state to
	/// BuildLevelInstructionDetailed and passes its address straight through.
	/// </summary>
	public InstructionGroup BuildLevelInstruction(IMessage message, LampState state, uint time, ushort group, ProtocolEnums.SetLampStateOptions options, out Address address)
	{
		Address levelAddress;
		InstructionGroup instructionGroup = BuildLevelInstructionDetailed(message, state.Level, state.Color, state.Fade, state.Attenuation, time, group, options, out levelAddress);
		address = levelAddress;
		return instructionGroup;
	}

	/// <summary>
	/// Sets one bit of a 128-bit mask stored as 32-bit words: bit 70 goes to word 70 / 32 = 2 at
	/// position 70 % 32 = 6. A bit of 128 or more is ignored and every mask bit stays clear, but
	/// the group is still built and addressed.
	/// </summary>
	public InstructionGroup BuildNotifyMaskInstruction(IMessage message, byte bit, ushort group, out Address address)
	{
		BitmaskInstruction mask = new BitmaskInstruction();
		if (bit < 128)
			mask.Mask.Words[bit / 32] |= (1u << bit % 32);
		Instruction instruction = new Instruction(ProtocolEnums.ShowInstructionType.SIT_NOTIFY_ENABLE_MASK, mask);
		InstructionGroup instructionGroup = new InstructionGroup(new AddressPair(message.GetMessageKind(), message.GetHeader()), 1, new Instruction[] { instruction });
		DeviceId deviceId = new DeviceId(Checksums.Compute(instructionGroup.Serialize()));
		address = new Address(group, deviceId);
		return instructionGroup;
	}

	public InstructionGroup BuildLevelInstructionDetailed(IMessage message, AreaLevel level, ColorSettings color, FadeSettings fade, Attenuation attenuation, uint time, ushort group, ProtocolEnums.SetLampStateOptions options, out Address address)
	{
		// Rebuilds a LampState from its parts and encodes options with EncodeOptions before
		// wrapping it as a direct-control instruction, so the option byte always has its low bit
		// set.
		LampStateInstruction lampInstruction = new LampStateInstruction(new LampState(level, fade, attenuation, color), 0, time, EncodeOptions(options));
		Instruction instruction = new Instruction(ProtocolEnums.ShowInstructionType.SIT_DIRECT_CONTROL, lampInstruction);
		InstructionGroup instructionGroup = new InstructionGroup(new AddressPair(message.GetMessageKind(), message.GetHeader()), 1, new Instruction[] { instruction });
		DeviceId deviceId = new DeviceId(Checksums.Compute(instructionGroup.Serialize()));
		address = new Address(group, deviceId);
		return instructionGroup;
	}

	public InstructionGroup BuildLevelInstructionList(IMessage message, List<LampState> states, List<uint> times, List<uint> delays, ushort group, out Address address)
	{
		// Builds one direct-control instruction per state, pairing states[i] with delays[i] and
		// times[i], so both lists need at least as many entries as states or indexing throws. Each
		// instruction gets option byte 1, which is what EncodeOptions returns when all four flags
		// it checks are set. An empty states list gives a group of count 0 that is still
		// addressed.
		Instruction[] instructions = new Instruction[states.Count];
		for (int i = 0; i < states.Count; i++)
			instructions[i] = new Instruction(ProtocolEnums.ShowInstructionType.SIT_DIRECT_CONTROL, new LampStateInstruction(states[i], delays[i], times[i], 1));
		InstructionGroup instructionGroup = new InstructionGroup(new AddressPair(message.GetMessageKind(), message.GetHeader()), (ushort)states.Count, instructions);
		DeviceId deviceId = new DeviceId(Checksums.Compute(instructionGroup.Serialize()));
		address = new Address(group, deviceId);
		return instructionGroup;
	}

	public PairInstruction BuildPairInstruction(IMessage message, LampState from, LampState to, uint time, ushort group, out Address address, ProtocolEnums.SetLampStateOptions options = ProtocolEnums.SetLampStateOptions.Default)
	{
		PairInstruction instruction;
		// The target always uses the broadcast message type instead of the caller's message kind,
		// Time is fixed at 0, and the address comes from the checksum of this single instruction.
		var pairInstruction = new PairInstruction()
		{
			Target = new AddressPair(ProtocolEnums.MessageType.MESSAGE_TYPE_BROADCAST, message.GetHeader()),
			Time = 0,
			Options = EncodeOptions(options),
			InstructionType = ProtocolEnums.ShowInstructionType.SIT_NEW_FADE,
			Body = new PairOp() { From = from, To = to }
		};
		instruction = pairInstruction;
		address = new Address(group, new DeviceId(Checksums.Compute(instruction.Serialize())));
		return instruction;
	}

	/// <summary>
	/// Inverts four flags: each one is set in the result only when it is absent from options, and
	/// every other option bit is dropped.
	/// </summary>
	private byte EncodeOptions(ProtocolEnums.SetLampStateOptions options)
	{
		ProtocolEnums.SetLampStateOptions inverted = 0;
		if ((options & ProtocolEnums.SetLampStateOptions.SLSO_REL_CHANGE_IN_LEVEL) == 0)
			inverted |= ProtocolEnums.SetLampStateOptions.SLSO_REL_CHANGE_IN_LEVEL;
		if ((options & ProtocolEnums.SetLampStateOptions.SLSO_CIRCADIAN_ENABLE) == 0)
			inverted |= ProtocolEnums.SetLampStateOptions.SLSO_CIRCADIAN_ENABLE;
		if ((options & ProtocolEnums.SetLampStateOptions.SLSO_REL_CHANGE_IN_XY) == 0)
			inverted |= ProtocolEnums.SetLampStateOptions.SLSO_REL_CHANGE_IN_XY;
		if ((options & ProtocolEnums.SetLampStateOptions.SLSO_REL_CHANGE_IN_BRI) == 0)
			inverted |= ProtocolEnums.SetLampStateOptions.SLSO_REL_CHANGE_IN_BRI;
		// The low 8 bits are shifted left one place and the lowest bit forced to 1. An inverted
		// value of 5 becomes 11, and a value with its top bit set loses that bit.
		byte encoded = (byte)inverted;
		encoded <<= 1;
		encoded |= 1;
		return encoded;
	}

	[Obsolete("Don't await this! Use the async edition")]
	public StatusHandler SendInstructionGroup(RoutedMessage message, Address address, InstructionGroup instructionGroup)
	{
		// The checksum of the payload is expected to match the address's DeviceId, as produced by
		// the Build*Instruction methods. A mismatch is only logged and the send goes on.
		var payload = instructionGroup.Serialize();
		if (address.DeviceId.Value != Checksums.Compute(payload))
			Logger.Instance.Write(StringTable.Resolve(29141));
		// The header announces the payload length cast to ushort, so lengths above 65535 wrap. The
		// call blocks until the header is answered, and a non-OK status ends the send with the
		// header's handler.
		var headerHandler = SendContentHeader(message, address, ProtocolEnums.ContentType.CONTENT_TYPE_NO_ACK, (ushort)payload.Length);
		headerHandler.WaitForCompletion();
		if (headerHandler.Status.oblaniaStatus != ProtocolEnums.OblaniaStatusCode.OK) return headerHandler;
		// Chunks always start at offset 0. The returned handler belongs to the last chunk sent and
		// has already completed.
		var chunkHandler = SendContentChunks(message, address, 0, payload);
		return chunkHandler;
	}

	public async Task<StatusHandler> SendInstructionGroupAsync(RoutedMessage message, Address address, InstructionGroup instructionGroup)
	{
		// Runs the same steps as SendInstructionGroup, including the blocking waits on the header
		// and on each chunk, and returns the resulting handler through the task.
		var payload = instructionGroup.Serialize();
		if (address.DeviceId.Value != Checksums.Compute(payload))
			Logger.Instance.Write(StringTable.Resolve(29141));
		var headerHandler = SendContentHeader(message, address, ProtocolEnums.ContentType.CONTENT_TYPE_NO_ACK, (ushort)payload.Length);
		headerHandler.WaitForCompletion();
		if (headerHandler.Status.oblaniaStatus != ProtocolEnums.OblaniaStatusCode.OK) return headerHandler;
		var chunkHandler = SendContentChunks(message, address, 0, payload);
		return chunkHandler;
	}

	public StatusHandler SendContentHeader(IMessage message, Address address, ProtocolEnums.ContentType contentType, ushort length)
	{
		StatusHandler handler = new StatusHandler();
		Packet2 packet = MessageFactory.CreateContentHeader(message, address, contentType, length, Config);
		// Uses a timeout of 30000, the longest in this class.
		handler.SetTimeout(30000);
		SendRequest(message, packet, handler);
		return handler;
	}

	public StatusHandler SendContentChunks(IMessage message, Address address, ushort offset, byte[] payload)
	{
		// Sends the factory's chunks one at a time, each with its own handler and a timeout of
		// 8000, and waits for each before sending the next. The first chunk whose status is not OK
		// stops the loop and its handler is returned, so later chunks are never sent. If every
		// chunk succeeds, the last handler is returned. With an empty packet list, the initial
		// handler is returned with no request behind it.
		StatusHandler handler = new StatusHandler();
		List<Packet2> packets = MessageFactory.CreateContentChunks(message, address, payload, Config);
		foreach (var packet in packets)
		{
			handler = new StatusHandler();
			handler.SetTimeout(8000);
			SendRequest(message, packet, handler);
			handler.WaitForCompletion();
			if (handler.Status.oblaniaStatus != ProtocolEnums.OblaniaStatusCode.OK) return handler;
		}
		return handler;
	}

	private CommandPacket BuildLampStateCommand(IMessage message, ChannelAddress channel, IMessage target, LampState state, ProtocolEnums.SetLampStateOptions options, uint time, ByteData data, LampState previousState, bool toGroup = false, ushort group = 65535)
	{
		// Copies the channel's subnet, node and network into the command, builds a factory packet
		// only to take its payload as the command's Tag, and routes the command by the message
		// type and status payload of target. toGroup chooses between the group lamp-state payload
		// with its opcode and the extended lamp-state payload. The group defaults to 65535 and is
		// used only when toGroup is true.
		CommandPacket command = new CommandPacket();
		command.Channel.Subnet = channel.Subnet;
		command.Channel.Node = channel.Node;
		command.Channel.Network = channel.Network;
		Packet2 packet;
		if (toGroup)
		{
			packet = MessageFactory.CreateGroupLampStateCommand(message, state, group, data, options, time, 0, 65535, previousState, null);
			command.Tag = (CommandTag)packet.Payload.GroupLampState;
			command.Opcode = ProtocolEnums.OpcodeType.OPCODE_SET_GROUP_LAMP_STATE;
		}
		else
		{
			packet = MessageFactory.CreateLampStateCommand(message, state, data, options, time, 0, 65535, previousState, null);
			command.Tag = (CommandTag)packet.Payload.LampStateEx;
			command.Opcode = ProtocolEnums.OpcodeType.OPCODE_SET_LAMP_STATE_EX;
		}
		command.Route = new AddressPair(GetMessageType(target), GetStatusPayload(target));
		return command;
	}

	private CommandPacket BuildKeypadCommand(IMessage message, ChannelAddress channel, IMessage target, ProtocolEnums.TKeypadCommand keypadCommand, int value)
	{
		// Follows the same pattern as BuildLampStateCommand: the channel is copied, the
		// keypad-command payload is taken from a factory packet as the Tag, and the route is
		// derived from target.
		CommandPacket command = new CommandPacket();
		command.Opcode = ProtocolEnums.OpcodeType.OPCODE_KEYPAD_COMMAND;
		command.Channel.Subnet = channel.Subnet;
		command.Channel.Node = channel.Node;
		command.Channel.Network = channel.Network;
		Packet2 packet = MessageFactory.CreateKeypadCommandBody(message, keypadCommand, value);
		command.Tag = (CommandTag)packet.Payload.KeypadCommand;
		command.Route = new AddressPair(GetMessageType(target), GetStatusPayload(target));
		return command;
	}

	private CommandPacket BuildFadeCommand(IMessage message, ChannelAddress channel, IMessage target, uint time, FadeSettings fade)
	{
		// Same pattern, with the fade payload built from fade and time as the Tag under the
		// set-fade opcode.
		CommandPacket command = new CommandPacket();
		command.Opcode = ProtocolEnums.OpcodeType.OPCODE_SET_FADE;
		command.Channel.Subnet = channel.Subnet;
		command.Channel.Node = channel.Node;
		command.Channel.Network = channel.Network;
		Packet2 packet = MessageFactory.CreateFadeCommand(message, fade, time, null);
		command.Tag = (CommandTag)packet.Payload.Fade;
		command.Route = new AddressPair(GetMessageType(target), GetStatusPayload(target));
		return command;
	}

	private CommandPacket BuildSpecCommand(IMessage message, ChannelAddress channel, IMessage target, CommandSpec spec)
	{
		// Same pattern, carrying the command spec payload under the command-spec opcode.
		CommandPacket command = new CommandPacket();
		command.Opcode = ProtocolEnums.OpcodeType.OPCODE_COMMAND_SPEC;
		command.Channel.Subnet = channel.Subnet;
		command.Channel.Node = channel.Node;
		command.Channel.Network = channel.Network;
		Packet2 packet = MessageFactory.CreateCommandSpec(message, spec);
		command.Tag = (CommandTag)packet.Payload.CommandSpec;
		command.Route = new AddressPair(GetMessageType(target), GetStatusPayload(target));
		return command;
	}

	private CommandPacket BuildRegisterCommand(IMessage message, ChannelAddress channel, IMessage target, byte[] registers, byte[] values, ByteData data)
	{
		// Same pattern, with the register and value arrays going to the factory to form the
		// register-write payload; this is the only helper here that passes Config.
		CommandPacket command = new CommandPacket();
		command.Opcode = ProtocolEnums.OpcodeType.OPCODE_WRITE_REGISTER;
		command.Channel.Subnet = channel.Subnet;
		command.Channel.Node = channel.Node;
		command.Channel.Network = channel.Network;
		Packet2 packet = MessageFactory.CreateRegisterWrite(message, registers, values, data, Config);
		command.Tag = (CommandTag)packet.Payload.RegisterWrite;
		command.Route = new AddressPair(GetMessageType(target), GetStatusPayload(target));
		return command;
	}

	private CommandPacket BuildSetLampStateCommand(IMessage message, ChannelAddress channel, IMessage target, ByteData data, ushort group, DeviceId deviceId, uint time, ushort targetId, ProtocolEnums.SetLampStateOptions options)
	{
		// The factory gets a null configuration here, unlike SetLampState, which passes Config.
		// hasDevice again follows whether deviceId is null.
		CommandPacket command = new CommandPacket();
		command.Opcode = ProtocolEnums.OpcodeType.OPCODE_SET_LAMP_STATE;
		command.Channel.Subnet = channel.Subnet;
		command.Channel.Node = channel.Node;
		command.Channel.Network = channel.Network;
		bool hasDevice = (deviceId != null);
		Packet2 packet = MessageFactory.CreateSetLampState(message, hasDevice, group, deviceId, time, targetId, data, options, null);
		command.Tag = (CommandTag)packet.Payload.LampState;
		command.Route = new AddressPair(GetMessageType(target), GetStatusPayload(target));
		return command;
	}

	private CommandPacket BuildEmergencyCommand(IMessage message, ChannelAddress channel, IMessage target, ProtocolEnums.TEmergencyState emergencyState, uint time)
	{
		// Same pattern, with the emergency state and time forming the payload under the
		// set-emergency-state opcode.
		CommandPacket command = new CommandPacket();
		command.Opcode = ProtocolEnums.OpcodeType.OPCODE_SET_EMERGENCY_STATE;
		command.Channel.Subnet = channel.Subnet;
		command.Channel.Node = channel.Node;
		command.Channel.Network = channel.Network;
		Packet2 packet = MessageFactory.CreateEmergencyState(message, emergencyState, time);
		command.Tag = (CommandTag)packet.Payload.EmergencyState;
		command.Route = new AddressPair(GetMessageType(target), GetStatusPayload(target));
		return command;
	}

	public KeypadHandler SendKeypadButton(DeviceAddress2 device, ProtocolEnums.TKeypadButtonType buttonType, byte button, ushort group, int index, List<ushort> pressTargets, List<ushort> releaseTargets)
	{
		// Keypad traffic goes through Send to the device's own address instead of SendRequest,
		// with a timeout of 5000. The press and release target lists go to the factory unchanged.
		KeypadHandler handler = new KeypadHandler();
		Packet2 packet = MessageFactory.CreateKeypadButton(device, Config, buttonType, button, group, index, 0, pressTargets, releaseTargets);
		handler.SetTimeout(5000);
		Send(packet, device.Address, handler);
		return handler;
	}

	public KeypadHandler SendKeypadButtonWithOptions(DeviceAddress2 device, ProtocolEnums.TKeypadButtonType buttonType, byte button, ushort group, int index, List<ushort> targets, ProtocolEnums.SetLampStateOptions options = ProtocolEnums.SetLampStateOptions.Default)
	{
		// Wraps the device in a RoutedMessage on the keypad interface and sends options as their
		// bitwise complement in one byte. Options 0 becomes 255 and options 1 becomes 254, and
		// only the low 8 bits survive.
		KeypadHandler handler = new KeypadHandler();
		RoutedMessage routed = new RoutedMessage(device, device.Endpoint, device.Profile, MessageFactory.OBLANIA_MESSAGE_INTERFACE.KEYPAD);
		Packet2 packet = MessageFactory.CreateKeypadButtonWithOptions(routed, Config, buttonType, button, group, index, targets, (byte)~(int)options);
		handler.SetTimeout(5000);
		Send(packet, device.Address, handler);
		return handler;
	}

	public KeypadHandler SendKeypadText(DeviceAddress2 device, string text, byte line, ushort group, byte option1, byte option2, byte option3, byte option4)
	{
		// Sends one line of text with four option bytes straight to the device, with a timeout of
		// 5000.
		KeypadHandler handler = new KeypadHandler();
		Packet2 packet = MessageFactory.CreateKeypadText(device, Config, text, line, group, option1, option2, option3, option4);
		handler.SetTimeout(5000);
		Send(packet, device.Address, handler);
		return handler;
	}

	public KeypadHandler SendFaceplateText(DeviceAddress2 device, string text, byte line, List<ushort> targets, ProtocolEnums.TFaceplateOptions options)
	{
		// Uses the same routed keypad interface as SendKeypadButtonWithOptions, with a timeout of
		// 5000.
		KeypadHandler handler = new KeypadHandler();
		RoutedMessage routed = new RoutedMessage(device, device.Endpoint, device.Profile, MessageFactory.OBLANIA_MESSAGE_INTERFACE.KEYPAD);
		Packet2 packet = MessageFactory.CreateFaceplateText(routed, Config, text, line, targets, options);
		handler.SetTimeout(5000);
		Send(packet, device.Address, handler);
		return handler;
	}

	public KeypadHandler SendKeypadLabel(DeviceAddress2 device, uint labelId, string label, List<string> lines)
	{
		// Sets no timeout, so the handler's default applies, as it also does in SendKeypadClear.
		KeypadHandler handler = new KeypadHandler();
		Packet2 packet = MessageFactory.CreateKeypadLabel(device, Config, labelId, label, lines);
		Send(packet, device.Address, handler);
		return handler;
	}

	public KeypadHandler SendKeypadOptions(DeviceAddress2 device, ButtonConfigBlock configBlock)
	{
		// Uses a timeout of 6000, a little longer than the other keypad sends.
		KeypadHandler handler = new KeypadHandler();
		RoutedMessage routed = new RoutedMessage(device, device.Endpoint, device.Profile, MessageFactory.OBLANIA_MESSAGE_INTERFACE.KEYPAD);
		Packet2 packet = MessageFactory.CreateKeypadOptions(routed, Config, configBlock);
		handler.SetTimeout(6000);
		Send(packet, device.Address, handler);
		return handler;
	}

	public KeypadHandler SendKeypadClear(DeviceAddress2 device, KeypadLabel label)
	{
		// Routes the clear request through the keypad interface like the option and faceplate
		// sends.
		KeypadHandler handler = new KeypadHandler();
		RoutedMessage routed = new RoutedMessage(device, device.Endpoint, device.Profile, MessageFactory.OBLANIA_MESSAGE_INTERFACE.KEYPAD);
		Packet2 packet = MessageFactory.CreateKeypadClear(routed, Config, label);
		Send(packet, device.Address, handler);
		return handler;
	}

	public KeypadInfoHandler QueryKeypadInfo(DeviceAddress2 device)
	{
		// Uses the class's DefaultTimeout rather than a fixed value.
		KeypadInfoHandler handler = new KeypadInfoHandler();
		Packet2 packet = MessageFactory.CreateKeypadInfoQuery(device, Config);
		handler.SetTimeout(DefaultTimeout);
		Send(packet, device.Address, handler);
		return handler;
	}
}
