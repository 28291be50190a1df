/*
 * Routes controller commands over a transport built from a settings string, addressing every send
 * by MAC: single devices get their own MAC and network-wide targets get the all-ones MAC. The
 * constructor builds the transport and then calls Start, which creates the transaction manager
 * that the send methods hand their Destination to. Each send path first sets the handler's
 * transaction type, then fills a Destination.
 */
using Oblania.Controller.Response;
using Oblania.Generated;

public class ConfiguredController : ControllerBase
{
    public ConfiguredController(string settings = null)
    {
        // Bind to the dispose-ably shared _transH object
        transport = TransportFactory.Create(settings);
        // Cleared so that Start, which skips its body once started, runs its setup and opens the
        // transport.
        isStarted = false;

        // Now do the startup
        Start();
    }

    // Transmit the transaction to the specified app mesh recipient(s)
    public override void Send(MessageTarget target, CommandMessage message, GenericHandler handler)
    {
        // Types are compared exactly, so a subclass of these target types matches no branch and
        // nothing is sent.
        if (target.GetType() == typeof(ClientDeviceWrapper))
        {
            // Unicast routing!
            MacAddress2 mac_address = DeviceConverter.MacFromUInt64(((ClientDeviceWrapper)target).MacAddress);
            SendToMac(message, mac_address, handler);
        }
        else if (target.GetType() == typeof(NetworkSettings))
        {
            SendBroadcastAll(message, handler);
        }
        else if (target.GetType() == typeof(Oblania.Controller.ZigbeeAddress))
        {
            // Transaction to device routed by the node
            SendBroadcastAll(message, handler);
        }
    }

    public override void Send(ulong address, CommandMessage message, GenericHandler handler)
    {
        // Unlike the base class, address zero gets no local path here; it converts to a MAC like
        // any other address.
        SendToMac(message, DeviceConverter.MacFromUInt64(address), handler);
    }

    // Unicast, mac address style
    public override void SendUnicastByEui64(CommandMessage message, OblaniaEUI64 macAddress, GenericHandler handler)
    {
        // The EUI-64 is turned into a 64-bit integer, then into a MAC.
        SendToMac(message, DeviceConverter.MacFromUInt64(DeviceConverter.Eui64ToUInt64(macAddress, false)), handler);
    }

    public void SendToMac(CommandMessage message, MacAddress2 macAddress, GenericHandler handler)
    {
        handler.MessageType = GenericHandler.TransactionType.Unicast;

        // Always set a unicast MAC
        Destination specified_routing_info = new Destination();
        specified_routing_info.InterfaceType = ProtocolEnums.InterfaceType.WmpUnicastMac;
        specified_routing_info.WmpUnicastMac.RemoteMac = macAddress;
        transactions.SendMessage(specified_routing_info, message, handler);
    }

    public void SendBroadcastAll(CommandMessage message, GenericHandler handler)
    {
        handler.MessageType = GenericHandler.TransactionType.Broadcast;

        Destination specified_routing_info = new Destination();
        specified_routing_info.InterfaceType = ProtocolEnums.InterfaceType.WmpUnicastMac;
        // Six 0xFF bytes form the standard broadcast MAC, sent through the same unicast-MAC
        // interface type.
        specified_routing_info.WmpUnicastMac.RemoteMac = new MacAddress2(new byte[] { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF });
        transactions.SendMessage(specified_routing_info, message, handler);
    }
}
