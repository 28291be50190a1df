/*
 * Wraps a network adapter and a message queue into a session that opens and closes the adapter and
 * routes outgoing packets by address kind. Each Send method stamps the request status, builds an
 * InterfaceHeader naming the destination type and address, checks that the queue still exists,
 * then hands header, packet and status to the queue. SendCommand picks a route from the message's
 * exact runtime type, and SendToAddress turns a zero address into a coordinator send. Dispose
 * releases the queue and adapter; Open or OpenAsync recreate a missing queue, but only while the
 * session is not marked open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Oblania.Generated;

public class StackSessionBase : IDisposable
{
    /// <summary>
    /// Address value that SendToAddress treats as "send to the coordinator" instead of as a device
    /// EUI-64.
    /// </summary>
    private const ulong defaultAddr = 0;
    protected NetworkAdapter adapter;
    protected bool opened;
    protected MessageQueue store;

    /// <summary>
    /// Subscriptions are forwarded to the queue's unmatched-message event. If no queue exists when
    /// adding, the handler is silently dropped and is not attached later.
    /// </summary>
    public event ConfigCallback FrameReceived
    {
        add
        {
            if (store != null)
            {
                store.UnmatchedMessageReceived += value;
            }
        }
        remove
        {
            if (store != null)
            {
                store.UnmatchedMessageReceived -= value;
            }
        }
    }

    public event FrameCallback FrameSent
    {
        add
        {
            if (store != null)
            {
                store.MessageSending += value;
            }
        }
        remove
        {
            if (store != null)
            {
                store.MessageSending -= value;
            }
        }
    }

    public NetworkAdapter Client
    {
        get
        {
            return adapter;
        }
    }

    /// <summary>
    /// Leaves adapter and queue null; a subclass sets the adapter before calling Open, which
    /// creates the queue.
    /// </summary>
    public StackSessionBase()
    {
    }

    public StackSessionBase(NetworkAdapter networkAdapter)
    {
        adapter = networkAdapter;
        store = new MessageQueue(adapter);
    }

    public void Dispose()
    {
        // The queue is nulled so later sends fail in start() and Open can build a new one; the
        // adapter reference is kept.
        if (store != null)
        {
            store.Dispose();
            store = null;
        }
        if (adapter != null)
        {
            adapter.Dispose();
        }
    }

    public bool IsOpen
    {
        get
        {
            return opened;
        }
    }

    /// <summary>
    /// Retries maps to the queue's HighDelay and Timeout below maps to DeferredDelay. Both go
    /// straight to the queue and throw if it has been disposed.
    /// </summary>
    public int Retries
    {
        get
        {
            return store.HighDelay;
        }
        set
        {
            store.HighDelay = value;
        }
    }

    public int Timeout
    {
        get
        {
            return store.DeferredDelay;
        }
        set
        {
            store.DeferredDelay = value;
        }
    }

    public virtual void Open()
    {
        if (!opened)
        {
            // On any failure opened stays false and the exception is rethrown, so a later call
            // attempts the open again.
            try
            {
                if (store == null)
                {
                    store = new MessageQueue(adapter);
                }
                adapter.Open();
                opened = true;
            }
            catch (Exception)
            {
                opened = false;
                throw;
            }
        }
    }

    public virtual async Task OpenAsync()
    {
        if (!opened)
        {
            try
            {
                if (store == null)
                {
                    store = new MessageQueue(adapter);
                }
                await adapter.OpenAsync();
                opened = true;
            }
            catch (Exception)
            {
                opened = false;
                throw;
            }
        }
    }

    /// <summary>
    /// Closes the adapter only if the session is marked open. The queue is kept, so a reopen reuses
    /// it.
    /// </summary>
    public void Close()
    {
        if (opened)
        {
            adapter.Close();
            opened = false;
        }
    }

    public void SetChannel(int channel)
    {
        store.ResetSequence(channel);
    }

    public NetworkAdapter GetAdapter()
    {
        return adapter;
    }

    public virtual void SendCommand(IMessage message, Packet2 destinations, RequestStatus status)
    {
        // These are exact type comparisons, so a subclass of these message types matches no
        // branch. An unmatched type sends nothing and leaves the status untouched.
        if (message.GetType() == typeof(RoutedMessage))
        {
            // For routed messages the Timestamp value is used as the destination address, so zero
            // routes to the coordinator.
            ulong oldAddress = message.Timestamp;
            SendToAddress(oldAddress, destinations, status);
            return;
        }
        else if (message.GetType() == typeof(ZigbeeMessage))
        {
            SendEndpoint(destinations, status, 12);
            return;
        }
        else if (message.GetType() == typeof(NodeAddress))
        {
            SendEndpoint(destinations, status, 12);
            return;
        }
    }

    public virtual void SendBatch(ulong address, IEnumerable<Packet2> destinations, IEnumerable<RequestStatus> statuses)
    {
        // Every status is marked Expired before queuing, and packets not already on serial or
        // RESERVED_28 are moved to serial.
        foreach (RequestStatus status in statuses)
        {
            status.State = RequestStatus.RequestState.Expired;
        }

        foreach (Packet2 destination in destinations)
        {
            if (destination.sdrinterface.interfaceType != ProtocolEnums.InterfaceType.SERIAL_PORT
                  && destination.sdrinterface.interfaceType != ProtocolEnums.InterfaceType.RESERVED_28)
            {
                destination.sdrinterface.interfaceType = ProtocolEnums.InterfaceType.SERIAL_PORT;
            }
        }
        InterfaceHeader interfaceMessage = new InterfaceHeader();
        interfaceMessage.destinationType = ProtocolEnums.InterfaceType.SERIAL_PORT;
        start();
        // Zip pairs packets with statuses by position; if the counts differ, the extras of the
        // longer sequence are not queued.
        this.store.EnqueueBatch(interfaceMessage, destinations.Zip(statuses, (p, s) => new Tuple<Packet2, RequestStatus>(p, s)).ToList());
    }

    public virtual void SendToAddress(ulong ZigbeeEUI64, Packet2 destinations, RequestStatus status)
    {
        if (ZigbeeEUI64 == defaultAddr)
        {
            SendToCoordinator(destinations, status);
            return;
        }

        // Non-zero addresses are converted to an EUI-64 and sent as a 64-bit unicast.
        SendToEui64(destinations, ByteCodec.EuiFromUInt64(ZigbeeEUI64), status);
    }

    public virtual void SendToEui64(Packet2 destinations, OblaniaEUI64 addr64, RequestStatus status)
    {
        status.State = RequestStatus.RequestState.Pending;
        InterfaceHeader interfaceMessage = new InterfaceHeader();
        interfaceMessage.destinationType = ProtocolEnums.InterfaceType.Zigbee;
        interfaceMessage.zigbee.addressType = ProtocolEnums.ZigbeeAddressType._64bit;
        interfaceMessage.zigbee.addr64.address = addr64;
        start();
        this.store.EnqueueSingle(interfaceMessage, destinations, status);
    }

    /// <summary>
    /// Broadcast send with a radius that defaults to 12, the same value SendCommand passes. The
    /// status is set to Active rather than Pending.
    /// </summary>
    public void SendEndpoint(Packet2 destinations, RequestStatus status, byte radius = 12)
    {
        status.State = RequestStatus.RequestState.Active;
        InterfaceHeader interfaceMessage = new InterfaceHeader();
        interfaceMessage.destinationType = ProtocolEnums.InterfaceType.Zigbee;
        interfaceMessage.zigbee = new DeviceAddress();
        interfaceMessage.zigbee.addressType = ProtocolEnums.ZigbeeAddressType.Broadcast;
        interfaceMessage.zigbee.addrBroadcast.radius = radius;
        start();
        this.store.EnqueueSingle(interfaceMessage, destinations, status);
    }

    public void SendToGroup(Packet2 destinations, ushort Address16Bit, OblaniaEUI64 Address64, RequestStatus status, bool Extended)
    {
        status.State = RequestStatus.RequestState.Pending;
        InterfaceHeader interfaceMessage = new InterfaceHeader();
        interfaceMessage.destinationType = ProtocolEnums.InterfaceType.Zigbee;
        interfaceMessage.zigbee = new DeviceAddress();
        // The non-extended case uses the combined 16-and-64-bit address form; the extended case
        // stores the same two addresses in the extended 64-bit form.
        if(!Extended)
        {
            interfaceMessage.zigbee.addressType = ProtocolEnums.ZigbeeAddressType._16And64bit;
            interfaceMessage.zigbee.addr16And64.address64Bit = Address64;
            interfaceMessage.zigbee.addr16And64.address16Bit = Address16Bit;
        }
        else
        {
            interfaceMessage.zigbee.addressType = ProtocolEnums.ZigbeeAddressType._64bitExtended;
            interfaceMessage.zigbee._64BitExtended.address64Bit = Address64;
            interfaceMessage.zigbee._64BitExtended.address16Bit = Address16Bit;
        }
        start();
        this.store.EnqueueSingle(interfaceMessage, destinations, status);
    }

    public void SendToCoordinator(Packet2 destinations, RequestStatus status)
    {
        status.State = RequestStatus.RequestState.Expired;
        InterfaceHeader interfaceMessage = new InterfaceHeader();
        interfaceMessage.destinationType = ProtocolEnums.InterfaceType.Coordinator;
        // Packets on serial or RESERVED_28 keep their interface; any other interface is retargeted
        // to Coordinator.
        if (destinations.sdrinterface.interfaceType != ProtocolEnums.InterfaceType.SERIAL_PORT
              && destinations.sdrinterface.interfaceType != ProtocolEnums.InterfaceType.RESERVED_28)
        {
            destinations.sdrinterface.interfaceType = ProtocolEnums.InterfaceType.Coordinator;
        }
        start();
        this.store.EnqueueSingle(interfaceMessage, destinations, status);
    }

    /// <summary>
    /// Guard run before each base-class enqueue: any send after Dispose throws with a message taken
    /// from the string table.
    /// </summary>
    private void start()
    {
        if(this.store == null)
        {
            throw new Exception(StringTable.Resolve(29561));
        }
    }
}
