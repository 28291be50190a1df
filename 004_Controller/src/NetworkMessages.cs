/*
 * Builds command entries for subscription and addressed setup messages, and defines
 * DeviceDestination, the address object CommandBuilder hands to CommandFactory. DeviceDestination
 * reports fixed unicast, interpan and delivery settings and serializes only its node id through a
 * DefaultDeviceRecord. It compares and hashes by node id alone.
 */
using System;
using System.Collections.Generic;

public class RouteMessageBuilder
{
	public List<CommandEntry> BuildSubscriptionMessages(IDeviceController controller, HashSet<DeviceIdentity> destinations)
	{
		var list = new List<CommandEntry>();
		CommandEntry msg = new CommandEntry();
		// Stores the caller's set itself, so later changes to destinations also show up in this
		// entry.
		msg.DestDevice = destinations;
		var packets = new List<CommandPacket>();
		packets.Add((CommandPacket)CommandFactory.MakeSubscriptionMessage(new ClientDeviceWrapper(), true, null).actionMessage);
		msg.NetworkMessages = packets;
		list.Add(msg);
		return list;
	}

	public static List<CommandEntry> BuildAddressedMessages(DeviceIdentity destination, NetworkParameters parameters, ushort groupId, ushort nodeId, bool requireResponse)
	{
		var packets = new List<CommandPacket>();
		// The factory's last flag is the inverse of requireResponse, and the setupMessage is sent
		// rather than the actionMessage.
		packets.Add((CommandPacket)CommandFactory.MakeAddressedMessage(parameters, true, nodeId, groupId, 0, null, null, null, null, !requireResponse).setupMessage);
		var list = new List<CommandEntry>();
		CommandEntry msg = new CommandEntry();
		msg.DestDevice = new HashSet<DeviceIdentity> { destination };
		msg.NetworkMessages = packets;
		list.Add(msg);
		return list;
	}
}

public class DeviceDestination : DeviceIdentity, IAddressable, IEquatable<DeviceIdentity>
{
	private ushort _shortAddr;
	private ulong _eui64;
	private ushort _nodeId;
	private ushort _endpoint;
	private ushort _profile;


	#region IAddressable Members
	public CommandFactory.AddressMode ProtocolType
	{
		get { return CommandFactory.AddressMode.Unicast; }
	}
	public CommandFactory.FrameOption DeliveryMode
	{
		get { return CommandFactory.FrameOption.Default2; }
	}
	public CommandFactory.OBLANIA_MESSAGE_INTERFACE MessageInterface
	{
		get { return CommandFactory.OBLANIA_MESSAGE_INTERFACE.ZIGBEE; }
	}
	public ushort ShortAddress
	{
		get { return _shortAddr; }
		set { _shortAddr = value; }
	}
	/// <summary>
	/// Broadcast values are fixed at 0xFFFF and their setters discard whatever is assigned.
	/// </summary>
	public ushort BroadcastAddress
	{
		get { return 0xFFFF; }
		set { }
	}
	public ulong LongAddress
	{
		get { return _eui64; }
		set { _eui64 = value; }
	}
	public ushort NodeId
	{
		get { return _nodeId; }
		set { _nodeId = value; }
	}
	public ushort BroadcastNodeId
	{
		get { return 0xFFFF; }
		set { }
	}
	public ushort Endpoint
	{
		get { return _endpoint; }
		set { _endpoint = value; }
	}
	public ushort Profile
	{
		get { return _profile; }
		set { _profile = value; }
	}

	public DeviceRecord GetAddressPayload()
	{
		return new DefaultDeviceRecord(NodeId);
	}
	public ProtocolEnums.MessageType GetMessageType()
	{
		return ProtocolEnums.MessageType.Interpan;
	}
	public ISet<DeviceAddress> GetRoutes(ISet<DeviceAddress> routes)
	{
		// Ignores the routes argument and always returns a new empty set.
		return new HashSet<DeviceAddress>();
	}
	/// <summary>
	/// Returns a string summary the intended recipient's of the message
	/// </summary>		
	public string Describe()
	{
		return "No Destination";
	}

	/// <summary>
	/// Returns a byte array consisting of the addressing information for the intended recipient of 
	/// the message
	/// </summary>		
	public byte[] Serialize()
	{
		// GetAddressPayload is called twice, creating two records from the same NodeId: one to
		// size the buffer and one to fill it.
		byte[] retVal = new byte[GetAddressPayload().tlvBytesCount()];
		GetAddressPayload().toTlvBytes(retVal, 0);
		return retVal;
	}

	#endregion

	public bool Equals(DeviceIdentity obj)
	{
		// Only an object whose runtime type is exactly DeviceDestination can be equal, and two
		// such objects match when their NodeId values match. GetHashCode also returns NodeId, so
		// equal objects hash alike in the HashSet used as DestDevice.
		if (obj != null && obj.GetType() == typeof(DeviceDestination))
		{
			DeviceDestination temp = obj as DeviceDestination;
			return (this.NodeId == temp.NodeId);
		}
		else
		{
			return false;
		}
	}
	public override bool Equals(object obj)
	{
		return Equals(obj as DeviceIdentity);
	}
	public override int GetHashCode()
	{
		return this.NodeId;
	}
}
