/*
 * Builds protocol request packets with MessageFactory and sends each one through SendRequest or
 * SendBatch, together with a response handler object that the method then returns. Most methods
 * create a new handler. The ApplyStatusEffect overloads instead fill and return a handler supplied
 * by the caller. Timeouts are set on the handler before the send call, because the handler is
 * passed into that call. InvokeBatch splits long action lists into packets of at most 16 items and
 * sends them all together. InvokeWithActionListAsync wraps a one-entry batch with a suspend and
 * resume of the connection.
 */
using MoreLinq;
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading.Tasks;

public partial class ControllerSession : ControllerSessionBase, IDisposable
{
    #region base commands

    public StatusResponseHandler3 RequestStatus(RoutedMessage message)
    {
        StatusQuery query = new StatusQuery();
        // The selector is left at zero for every status request built here.
        query.Selector = 0;
        var packet = MessageFactory.CreateStatusRequest(message, query, Config);

        // init return value
        var response = new StatusResponseHandler3();
        // The longer timeout must be set before SendRequest, since SendRequest takes this handler.
        response.SetCustomTimeout(4000);

        // handle return
        SendRequest(message, packet, response);

        return response;
    }

    public LongRunningResponse InvokeLongRunning(RoutedMessage message)
    {
        // create command
        var packet = MessageFactory.CreateLongRunningRequest(message, Config);

        // init return value
        var response = new LongRunningResponse();
        response.SetCustomTimeout(10000);

        // handle return
        SendRequest(message, packet, response);

        return response;
    }

    /// <summary>
    /// No custom timeout is set here, so the handler keeps whatever timeout it has by default; the
    /// same holds for InvokeCalculation, InvokeQuery and InvokeWithBytes.
    /// </summary>
    public ArgsResponse InvokeWithArgs(RoutedMessage message, ChannelAddress address)
    {
        // create command
        var packet = MessageFactory.CreateArgsRequest(message, address, Config);

        // init return value
        var response = new ArgsResponse();

        // handle return
        SendRequest(message, packet, response);

        return response;
    }

    public ActionResponse InvokeWithActionList(RoutedMessage message, ChannelAddress address, ProtocolEnums.TLogicAction action,
        List<LogicAction> items = null)
    {
        // A null list is replaced by an empty one, so the factory always receives a list.
        if (items == null)
        {
            items = new List<LogicAction>();
        }

        var response = new ActionResponse();

        // create command
        var packet = MessageFactory.CreateLogicActionRequest(message, address, action, items, Config);

        // handle return
        SendRequest(message, packet, response);

        return response;
    }

    public async Task<ActionResponse> InvokeWithActionListAsync(RoutedMessage message, ChannelAddress address,
        ProtocolEnums.TLogicAction action, List<LogicAction> items)
    {
        ActionResponse response = null;
        try
        {
            // Suspend is skipped for DeleteAllLogicGroups or when there is no connection, and the
            // resume below uses the same condition, so the two calls stay paired.
            if (action != ProtocolEnums.TLogicAction.DeleteAllLogicGroups &&
                connection != null)
            {
                await connection.SuspendAsync();
            }
            // Runs a one-entry batch and returns only the first handler. With more than 16 items
            // the batch makes several packets, for example 20 items give two, and the handler for
            // the second chunk is not returned.
            response = (ActionResponse)await InvokeBatch(message, new[]
                {new Tuple<ChannelAddress, ProtocolEnums.TLogicAction, List<LogicAction>>(address, action, items),}).ToList()[0];
            if (action != ProtocolEnums.TLogicAction.DeleteAllLogicGroups &&
                connection != null)
            {
                await connection.ResumeAsync();
                // After resuming, the connected flag is taken from the connection's settings.
                connection.IsConnected = connection.Settings.IsConnected;
            }
        }
        catch (Exception)
        {
            // Any exception skips the resume, marks the connection as disconnected and leaves the
            // result null.
            if (connection != null)
            {
                connection.IsConnected = false;
            }
        }
        return response;
    }

    public IEnumerable<ActionResponse> InvokeBatch(RoutedMessage message,
        IEnumerable<Tuple<ChannelAddress, ProtocolEnums.TLogicAction, List<LogicAction>>> entries)
    {
        var responses = new List<ActionResponse>();
        var packets = new List<Packet2>();
        foreach (var entry in entries)
        {
            // An empty list still produces one packet with no items, so every entry gets at least
            // one handler.
            if (entry.Item3.Count == 0)
            {
                var response = new ActionResponse();
                var packet = MessageFactory.CreateLogicActionRequest(message, entry.Item1, entry.Item2, entry.Item3, Config);
                responses.Add(response);
                packets.Add(packet);
            }
            else
            {
                // Splits the items into chunks of 16. For example, 40 items give offsets 0, 16 and
                // 32, which make packets of 16, 16 and 8 items and three handlers.
                for (int offset = 0; offset < entry.Item3.Count; offset += 16)
                {
                    var response = new ActionResponse();
                    var packet = MessageFactory.CreateLogicActionRequest(message, entry.Item1, entry.Item2, entry.Item3.Skip(offset).Take(16).ToList(),
                        Config);
                    responses.Add(response);
                    packets.Add(packet);
                }
            }
        }

        // Every handler in the batch gets the same timeout, replacing whatever each had before.
        foreach (var item in responses)
        {
            item.SetCustomTimeout(20000);
        }

        // Packets and handlers are added in the same order, so index i in one list matches index i
        // in the other.
        SendBatch(message.Timestamp, packets, responses);

        return responses;
    }

    public PendingResponse InvokeCalculation(RoutedMessage message, ProtocolEnums.TCalType calType)
    {
        var response = new PendingResponse();

        // create command
        var packet = MessageFactory.CreateCalculationRequest(message, Config, calType);

        // handle return
        SendRequest(message, packet, response);

        return response;
    }

    public QueryResponse InvokeQuery(RoutedMessage message)
    {
        var response = new QueryResponse();

        // create command
        var packet = MessageFactory.CreateQueryRequest(message, Config);

        // handle return
        SendRequest(message, packet, response);

        return response;
    }

    public ActionResponse InvokeWithBytes(RoutedMessage message, byte first, byte second, byte third)
    {
        var response = new ActionResponse();

        // create command
        var packet = MessageFactory.CreateBytesRequest(message, Config, first, second, third);

        // handle return
        SendRequest(message, packet, response);

        return response;
    }

    #endregion // base commands

    #region special commands

    #region SetLightStateCommand

    public PendingResponse ApplyStatusEffect(IMessage message, ProtocolMessage protocolMessage, PendingResponse pending)
    {
        // Anything that is not a CommandEntry is cast to SetupPacket with as, so any other type
        // reaches the setup overload as null.
        if (protocolMessage is CommandEntry)
        {
            return ApplyStatusEffect(message, protocolMessage as CommandEntry, pending);
        }

        return ApplyStatusEffect(message, protocolMessage as SetupPacket, pending);
    }

    #region SetLightSettingsCommand

    public PendingResponse ApplyStatusEffect(IMessage message, CommandEntry entry, PendingResponse pending)
    {
        // create command
        var packet = MessageFactory.CreateCommandRequest(message, entry.Code, entry.Data, Config);

        // The timeout changes only for timed opcodes; otherwise the caller's handler keeps its own
        // timeout.
        if (OpcodeExtensions.IsTimedOpcode(entry))
        {
            pending.SetCustomTimeout(OpcodeExtensions.GetOpcodeDelay(entry));
        }

        // handle return
        SendRequest(message, packet, pending);

        return pending;
    }

    #endregion // SetLightSettingsCommand

    #region SetVirtualLightStateCommand

    public PendingResponse ApplyStatusEffect(IMessage message, SetupPacket setup, PendingResponse pending)
    {
        // create command
        var packet = MessageFactory.CreateSetupRequest(setup.Header, setup.Body);

        // As with commands, only setups that carry a delay get a timeout taken from that delay.
        if (OpcodeExtensions.IsSetupWithDelay(setup))
        {
            pending.SetCustomTimeout(OpcodeExtensions.GetSetupDelay(setup));
        }

        // handle return
        SendRequest(message, packet, pending);

        return pending;
    }

    #endregion // SetVirtualLightStateCommand

    #endregion // SetLightStateCommand

    #region TimerCommand

    private static Pair<EntryItem, byte> CreatePair(
        EntryItem item, byte value)
    {
        return new Pair<EntryItem, byte>(item, value);
    }

    #endregion // TimerCommand

    #endregion // special commands
}
