/*
 * Session variant that sends everything over Ethernet. Routed messages and EUI-64 or numeric
 * addresses become a MAC address for unicast, while the other known message kinds go to the
 * broadcast MAC. The constructor creates the adapter and opens it immediately.
 */
using Oblania.Generated;

public class ZigBeeInter : StackSessionBase
{

    /// <summary>
    /// Uses the parameterless base constructor, so the queue is first built inside Open; an open
    /// failure propagates out of the constructor.
    /// </summary>
    public ZigBeeInter(string initializerPath = null)
    {
        adapter = AdapterFactory.Create(initializerPath);
        opened = false;
        Open();
    }

    public override void SendCommand(IMessage message, Packet2 destinations, RequestStatus status)
    {
        if (message.GetType() == typeof(RoutedMessage))
        {
            MacAddress mac = ByteCodec.UInt64ToMac(message.Timestamp);
            SendToDevice(destinations, mac, status);
            return;
        }
        else if (message.GetType() == typeof(ZigbeeMessage))
        {
            SendBroadcast(destinations, status);
            return;
        }
        else if(message.GetType() == typeof(NodeAddress))
        {
            SendBroadcast(destinations, status);
            return;
        }
    }

    /// <summary>
    /// Unlike the base class, zero is not treated specially here; every address is converted to a
    /// MAC.
    /// </summary>
    public override void SendToAddress(ulong ZigbeeEUI64, Packet2 destinations, RequestStatus status)
    {
        SendToDevice(destinations, ByteCodec.UInt64ToMac(ZigbeeEUI64), status);
    }

    public override void SendToEui64(Packet2 destinations, OblaniaEUI64 addr64, RequestStatus status)
    {
        SendToDevice(destinations, ByteCodec.UInt64ToMac(ByteCodec.EuiToUInt64(addr64, false)), status);
    }

    public void SendToDevice(Packet2 destinations, MacAddress mac, RequestStatus status)
    {
        status.State = RequestStatus.RequestState.Pending;
        InterfaceHeader interfaceMessage = new InterfaceHeader();
        interfaceMessage.destinationType = ProtocolEnums.InterfaceType.Ethernet;
        interfaceMessage.ethernet.macAddress = mac;
        this.store.EnqueueSingle(interfaceMessage, destinations, status);
    }

    public void SendBroadcast(Packet2 destinations, RequestStatus status)
    {
        // Broadcast marks the status Active, matching the base broadcast path, while unicast uses
        // Pending.
        status.State = RequestStatus.RequestState.Active;
        InterfaceHeader interfaceMessage = new InterfaceHeader();
        interfaceMessage.destinationType = ProtocolEnums.InterfaceType.Ethernet;
        // Six bytes of 0xFF form the standard Ethernet broadcast address.
        interfaceMessage.ethernet.macAddress = new MacAddress(new byte[] { 255, 255, 255, 255, 255, 255 });
        this.store.EnqueueSingle(interfaceMessage, destinations, status);
    }
}
