using Oblania.Controller.Response;
using Oblania.Generated;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

public class ControllerBase : System.IDisposable
{
    /// <summary>
    /// A ulong address of 0 means the local processor rather than a device.
    /// </summary>
    const ulong LocalAddress = 0;

    // The communications library to use to send messages to the Oblania controller processor
    protected CommandChannel transport;

    // Initially false - set to true after startup (once we've confirmed the connection is working well enough to be used)
    protected bool isStarted = false;

    // The holder of transaction and response (and discriminator) data
    protected TransactionManager transactions;

    /// <summary>
    /// Subscribing before a TransactionManager exists, or after Dispose, is silently ignored and
    /// the handler is never attached.
    /// </summary>
    public event ValueChangedHandler MessageReceived
    {
        add
        {
            if (transactions != null)
            {
                transactions.UnmatchedMessageReceived += value;
            }
        }

        remove
        {
            if(transactions != null)
            {
                transactions.UnmatchedMessageReceived -= value;
            }
        }
    }

    /// <summary>
    /// Forwards to the manager's outgoing-message event. The same null rule applies as for
    /// MessageReceived.
    /// </summary>
    public event ValueRequestedHandler ErrorRaised
    {
        add
        {
            if (transactions != null)
            {
                transactions.OutgoingMessageSending += value;
            }
        }

        remove
        {
            if (transactions != null)
            {
                transactions.OutgoingMessageSending -= value;
            }
        }
    }

    public CommandChannel TransportLink
    {
        get
        {
            return transport;
        }
    }

    /// <summary>
    /// Leaves transport and transactions null. A subclass must set transport before Start, which
    /// then creates the manager.
    /// </summary>
    public ControllerBase()
    {

    }

    // Constructor. ICTrans must be dispose-able, since we'll be timing
    // it out to shut down the processor
    public ControllerBase(CommandChannel channel)
    {
        transport = channel;
        transactions = new TransactionManager(transport);
    }

    /// <summary>
    /// After this, any send throws from EnsureTransactionManager. The transport is disposed but not
    /// set to null.
    /// </summary>
    public void Dispose()
    {
        if (transactions != null)
        {
            transactions.Dispose();
            transactions = null;
        }

        if (transport != null)
        {
            transport.Dispose();
        }
    }

    public bool IsStarted
    {
        get
        {
            return isStarted;
        }
    }

    /// <summary>
    /// Reads and writes the manager's DefaultDelay.
    /// </summary>
    public int RetryCount
    {
        get
        {
            return transactions.DefaultDelay;
        }

        set
        {
            transactions.DefaultDelay = value;
        }
    }

    /// <summary>
    /// Reads and writes the manager's MinDelay.
    /// </summary>
    public int RetryDelay
    {
        get
        {
            return transactions.MinDelay;
        }

        set
        {
            transactions.MinDelay = value;
        }
    }


    // Must be called before any other functions are called!
    // Starts everything up.
    public virtual void Start()
    {
        // Only start once
        if (!isStarted)
        {
            // isStarted becomes true only after Open succeeds, so a failed open can be retried by
            // calling Start again.
            try
            {
                // Recreates the manager if Dispose cleared it.
                if (transactions == null)
                {
                    transactions = new TransactionManager(transport);
                }

                transport.Open();

                // If nothing has failed, we're good!
                isStarted = true;
            }
            catch (System.Exception e)
            {
                isStarted = false;

                // Lets someone outside know we're not even in a good state to keep going
                throw e;
            }
        }
    }

    public virtual async Task StartAsync()
    {
        // Async twin of Start, with the same once-only and retry rules.
        if (!isStarted)
        {
            try
            {
                if (transactions == null)
                {
                    transactions = new TransactionManager(transport);
                }

                await transport.OpenAsync();

                // If nothing has failed, we're good!
                isStarted = true;
            }
            catch (System.Exception e)
            {
                isStarted = false;

                // Lets someone outside know we're not even in a good state to keep going
                throw e;
            }
        }
    }

    public void Stop()
    {
        // A second Stop does nothing. The manager is kept, so Start can reopen the transport.
        if (isStarted)
        {
            transport.Close();
            isStarted = false;
        }
    }

    /// <summary>
    /// Passed to the manager's ResizeIdPool. This throws if the manager is null.
    /// </summary>
    public void SetMaxConcurrency(int size)
    {
        transactions.ResizeIdPool(size);
    }

    public CommandChannel GetTransport()
    {
        return transport;
    }

    // Transmit the transaction to the specified app mesh recipient(s)
    public virtual void Send(MessageTarget target, CommandMessage message, GenericHandler handler)
    {
        // Exact type match only: subclasses of these types, and any other target type, send
        // nothing and raise no error.
        if (target.GetType() == typeof(ClientDeviceWrapper))
        {
            // Unicast routing!
            ulong casted_routeInfo = ((ClientDeviceWrapper)target).MacAddress;
            Send(casted_routeInfo, message, handler);
        }
        else if (target.GetType() == typeof(NetworkSettings))
        {
            // Both the NetworkSettings and ZigbeeAddress targets broadcast with source 12.
            SendBroadcast(message, handler, 12);
        }
        else if (target.GetType() == typeof(Oblania.Controller.ZigbeeAddress))
        {
            SendBroadcast(message, handler, 12);
        }
    }

    /// <summary>
    /// Messages and handlers are paired in order by Zip. If one sequence is longer, its extra items
    /// are dropped and never sent.
    /// </summary>
    public virtual void SendBatch(ulong address, IEnumerable<CommandMessage> messages, IEnumerable<GenericHandler> handlers)
    {
        // Set every response handlers' transaction type to local
        foreach (GenericHandler handler in handlers)
        {
            handler.MessageType = GenericHandler.TransactionType.Local;
        }

        // Set every transaction's interface type to local, if not explicitly set already
        foreach (CommandMessage port in messages)
        {
            // Keeps HttpLocalModeWithCooldown if it is already set. Any other interface type
            // becomes HttpLocalMode.
            if (port._xportComponents.InterfaceType != ProtocolEnums.InterfaceType.HttpLocalMode &&
                port._xportComponents.InterfaceType != ProtocolEnums.InterfaceType.HttpLocalModeWithCooldown)
            {
                port._xportComponents.InterfaceType = ProtocolEnums.InterfaceType.HttpLocalMode;
            }
        }

        // Create the routing information (same across all)
        Destination specified_routing_info = new Destination();
        specified_routing_info.InterfaceType = ProtocolEnums.InterfaceType.HttpLocalMode;
        
        // Hand over the transactions and handlers to the Transaction Manager, so they get to the programmer
        EnsureTransactionManager();
        transactions.SendBatch(specified_routing_info, messages.Zip(handlers, (port, handler) => new Tuple<CommandMessage, GenericHandler>(port, handler)).ToList());
    }

    // Transmit the transaction to the specified app mesh recipient(s)
    public virtual void Send(ulong address, CommandMessage message, GenericHandler handler)
    {
        // Address 0 goes to SendLocal. Any other value is converted to an EUI-64 and sent unicast.
        if (address == LocalAddress)
        {
            SendLocal(message, handler);
        }
        else
        {
            SendUnicastByEui64(message, DeviceConverter.UInt64ToEui64(address), handler);
        }
    }

    // Unicast by route using an internal mac address object
    public virtual void SendUnicastByEui64(CommandMessage message, OblaniaEUI64 macAddress, GenericHandler handler)
    {
        // The handler type must match the routing chosen below so responses are matched correctly.
        handler.MessageType = GenericHandler.TransactionType.Unicast;

        Destination specified_routing_info = new Destination();
        specified_routing_info.InterfaceType = ProtocolEnums.InterfaceType.HttpConnectionToOblania;
        specified_routing_info.ZigbeeRoutingInformation.AddressType = ProtocolEnums.ZigbeeAddressType.InterPanInitiatorOrUnknownEntry;
        specified_routing_info.ZigbeeRoutingInformation.InterPanInitiatorOrUnknownEntry.MacAddress = macAddress;
        EnsureTransactionManager();
        transactions.SendMessage(specified_routing_info, message, handler);
    }

    // No routing involved, this is just sent to any nodes which are listening.
    // No worry about the mac address, the transaction descriptors will take care of that
    public void SendBroadcast(CommandMessage message, GenericHandler handler, byte source=12)
    {
        handler.MessageType = GenericHandler.TransactionType.Broadcast;

        Destination specified_routing_info = new Destination();
        specified_routing_info.InterfaceType = ProtocolEnums.InterfaceType.HttpConnectionToOblania;
        // A fresh AddressingInfo is created before the LocalEndpoint source is set.
        specified_routing_info.ZigbeeRoutingInformation = new AddressingInfo();
        specified_routing_info.ZigbeeRoutingInformation.AddressType = ProtocolEnums.ZigbeeAddressType.LocalEndpoint;
        specified_routing_info.ZigbeeRoutingInformation.LocalEndpoint.Source = source;
        EnsureTransactionManager();
        transactions.SendMessage(specified_routing_info, message, handler);
    }

    public void SendUnicastAddressed(CommandMessage message, ushort nwkAddress, OblaniaEUI64 macAddress, GenericHandler handler, bool indirect)
    {
        handler.MessageType = GenericHandler.TransactionType.Unicast;

        Destination specified_routing_info = new Destination();
        specified_routing_info.InterfaceType = ProtocolEnums.InterfaceType.HttpConnectionToOblania;
        specified_routing_info.ZigbeeRoutingInformation = new AddressingInfo();
        // indirect selects the Indirect entry instead of NwkAddressWithMac. Both entries carry the
        // same MAC and network address.
        if(indirect == false)
        {
            specified_routing_info.ZigbeeRoutingInformation.AddressType = ProtocolEnums.ZigbeeAddressType.NwkAddressWithMac;
            specified_routing_info.ZigbeeRoutingInformation.NwkAddressWithMac.MacAddress = macAddress;
            specified_routing_info.ZigbeeRoutingInformation.NwkAddressWithMac.NwkAddress = nwkAddress;
        }
        else
        {
            specified_routing_info.ZigbeeRoutingInformation.AddressType = ProtocolEnums.ZigbeeAddressType.Indirect;
            specified_routing_info.ZigbeeRoutingInformation.Indirect.MacAddress = macAddress;
            specified_routing_info.ZigbeeRoutingInformation.Indirect.NwkAddress = nwkAddress;
        }            

        EnsureTransactionManager();
        transactions.SendMessage(specified_routing_info, message, handler);
    }

    public void SendLocal(CommandMessage message, GenericHandler handler)
    {
        handler.MessageType = GenericHandler.TransactionType.Local;

        Destination specified_routing_info = new Destination();
        specified_routing_info.InterfaceType = ProtocolEnums.InterfaceType.Local;

        // As in SendBatch, the HttpLocalMode types are left as set. Anything else is marked Local.
        if(message._xportComponents.InterfaceType != ProtocolEnums.InterfaceType.HttpLocalMode &&
            message._xportComponents.InterfaceType != ProtocolEnums.InterfaceType.HttpLocalModeWithCooldown)
        {
            message._xportComponents.InterfaceType = ProtocolEnums.InterfaceType.Local;
        }

        EnsureTransactionManager();
        transactions.SendMessage(specified_routing_info, message, handler);
    }


    /// <summary>
    /// Guards every send path against use after Dispose.
    /// </summary>
    private void EnsureTransactionManager()
    {
        if(transactions == null)
        {
            throw new System.Exception("Transaction manager == null! You probably disposed of the parent OblaniaController then tried to use it.");
        }
    }
}
