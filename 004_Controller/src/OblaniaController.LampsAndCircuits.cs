/*
 * Turns lamp, channel, circuit, DMX and analog IO operations into protocol packets and sends them
 * to a target device. Each public method follows the same steps: create a status or handler
 * object, build a packet with MessageFactory (sometimes then overriding the header interface or
 * setting a timeout), pass both to SendRequest or Send, and return the status object for the
 * caller to read or wait on. The list senders split their input into chunks of 45 or 15 entries.
 * They block on each full chunk before building the next, stop at the first chunk that does not
 * report OK, and remove sent entries from the caller's list. The async editions keep the same
 * control flow but run each wait through Task.Run.
 */
using Oblania.Controller.Helpers;
using Oblania.Generated;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

public partial class OblaniaController : IProductController, IDisposable
{
    /// <summary>
    /// Builds the fade message with BuildFadeCommand and wraps it in a command packet for the
    /// target. It then marks the packet for the fixture interface and sends it. The delay defaults
    /// to 0 and is passed to the builder unchanged.
    /// </summary>
    public OblaniaReturnStatus SendLampCommandWithDelay(IMessage target, ChannelAddress channel, IMessage source, FadeSettings fade, uint delay = 0)
    {
        var status = new OblaniaReturnStatus();
        var message = BuildFadeCommand(target, channel, source, delay, fade);
        var packet = MessageFactory.CreateCommandPacket(target, message, Config);
        // This has to follow CreateCommandPacket because it writes into the header the factory
        // just built, replacing whatever interface the factory set there.
        packet.Header.Interface = ProtocolEnums.InterfaceType.FIXTURE_INTERFACE;
        SendRequest(target, packet, status);
        return status;
    }

    /// <summary>
    /// Same pipeline as SendLampCommandWithDelay, except the message comes from BuildLampCommand
    /// driven by a CommandSpec and carries no delay.
    /// </summary>
    public OblaniaReturnStatus SendLampCommand(IMessage target, ChannelAddress channel, IMessage source, CommandSpec spec)
    {
        var status = new OblaniaReturnStatus();
        var message = BuildLampCommand(target, channel, source, spec);
        var packet = MessageFactory.CreateCommandPacket(target, message, Config);
        packet.Header.Interface = ProtocolEnums.InterfaceType.FIXTURE_INTERFACE;
        SendRequest(target, packet, status);
        return status;
    }

    /// <summary>
    /// objectId defaults to 65535, the largest ushort value. deviceId and data default to null and
    /// are passed straight to BuildLampStateCommand, along with a fixed 0 in the argument between
    /// deviceId and objectId. options defaults to ALL.
    /// </summary>
    public OblaniaReturnStatus SetLampState(IMessage target, ChannelAddress channel, IMessage source, ushort fadeTime, DeviceId deviceId = null, ushort objectId = 65535, ByteData data = null, ProtocolEnums.SetLampStateOptions options = ProtocolEnums.SetLampStateOptions.ALL)
    {
        var status = new OblaniaReturnStatus();
        var message = BuildLampStateCommand(target, channel, source, data, fadeTime, deviceId, 0, objectId, options);
        var packet = MessageFactory.CreateCommandPacket(target, message, Config);
        packet.Header.Interface = ProtocolEnums.InterfaceType.FIXTURE_INTERFACE;
        SendRequest(target, packet, status);
        return status;
    }

    public OblaniaReturnStatus SetEmergencyState(IMessage target, ChannelAddress channel, IMessage source, ProtocolEnums.TEmergencyState emergencyState, uint delay = 0)
    {
        var status = new OblaniaReturnStatus();
        // Same pipeline as the other lamp senders: build the message, wrap it in a command packet,
        // force FIXTURE_INTERFACE, send.
        var message = BuildEmergencyCommand(target, channel, source, emergencyState, delay);
        var packet = MessageFactory.CreateCommandPacket(target, message, Config);
        packet.Header.Interface = ProtocolEnums.InterfaceType.FIXTURE_INTERFACE;
        SendRequest(target, packet, status);
        return status;
    }

    /// <summary>
    /// Sends the channel list in packets of at most 45 channels. For example, 100 channels go out
    /// as 45, then 45, then a final 10. The caller's list is emptied of every chunk sent through
    /// the full-chunk branch, so after the 100-channel example only the last 10 entries remain in
    /// it. A null list throws on the Count read.
    /// </summary>
    [Obsolete("Don't await this! Use the async edition")]
    public OblaniaReturnStatus SendRequestList(IMessage target, List<ChannelAddress> channels)
    {
        var status = new OblaniaReturnStatus();
        int numChannels = channels.Count;

        // An empty list sends nothing and returns a status already completed with OK and 0, so a
        // caller waiting on it returns at once.
        if (numChannels == 0)
        {
            status.Complete2(new OblaniaStatus(ProtocolEnums.OblaniaStatusCode.OBLANIA_STATUS_OK, 0));
            return status;
        }

        while (numChannels > 0)
        {
            if (numChannels > 45)
            {
                OblaniaReturnStatus statusChunk = new OblaniaReturnStatus();
                // GetRange copies the first 45 entries, so the packet keeps its channels while the
                // originals are removed below.
                List<ChannelAddress> channelsChunk = channels.GetRange(0, 45);
                var packetChunk = MessageFactory.CreateChannelListPacket(target, channelsChunk, Config);
                foreach (var f in channelsChunk)
                {
                    // Each Remove deletes the first equal entry. GetRange took the leading 45
                    // positions, so duplicates still resolve to entries inside this chunk and the
                    // net effect is removing exactly the first 45.
                    channels.Remove(f);
                }
                SendRequest(target, packetChunk, statusChunk);
                // Blocks the calling thread until this chunk completes. The next chunk is only
                // built after the device has answered this one.
                statusChunk.WaitForCompletion();
                numChannels -= 45;
                // A failed chunk ends the loop and its status is returned, so later chunks are
                // never sent. A list whose length is an exact multiple of 45, such as 90, also
                // ends here and returns the last awaited chunk status.
                if (statusChunk.Status.oblaniaStatus != ProtocolEnums.OblaniaStatusCode.OBLANIA_STATUS_OK
                    || numChannels == 0)
                {
                    return statusChunk;
                }
            }
            else
            {
                // The remainder of 45 or fewer entries is sent using the list itself and the outer
                // status. This call does not wait on it; the caller gets that status back still
                // pending or complete. A list of exactly 45 takes only this branch.
                var packet = MessageFactory.CreateChannelListPacket(target, channels, Config);
                SendRequest(target, packet, status);
                numChannels = 0;
            }
        }

        return status;
    }

    /// <summary>
    /// Async edition of SendRequestList with identical chunking, early exits and list mutation.
    /// </summary>
    public async Task<OblaniaReturnStatus> SendRequestListAsync(IMessage target, List<ChannelAddress> channels)
    {
        var status = new OblaniaReturnStatus();
        int numChannels = channels.Count;

        if (numChannels == 0)
        {
            status.Complete2(new OblaniaStatus(ProtocolEnums.OblaniaStatusCode.OBLANIA_STATUS_OK, 0));
            return status;
        }

        while (numChannels > 0)
        {
            if (numChannels > 45)
            {
                OblaniaReturnStatus statusChunk = new OblaniaReturnStatus();
                List<ChannelAddress> channelsChunk = channels.GetRange(0, 45);
                var packetChunk = MessageFactory.CreateChannelListPacket(target, channelsChunk, Config);
                foreach (var f in channelsChunk)
                {
                    channels.Remove(f);
                }
                SendRequest(target, packetChunk, statusChunk);
                // WaitForCompletion still blocks, but on a thread-pool thread, so the awaiting
                // caller's thread is released between chunks.
                await Task.Run(() => statusChunk.WaitForCompletion());
                numChannels -= 45;
                if (statusChunk.Status.oblaniaStatus != ProtocolEnums.OblaniaStatusCode.OBLANIA_STATUS_OK
                    || numChannels == 0)
                {
                    return statusChunk;
                }
            }
            else
            {
                var packet = MessageFactory.CreateChannelListPacket(target, channels, Config);
                SendRequest(target, packet, status);
                numChannels = 0;
            }
        }

        return status;
    }

    public OblaniaReturnStatus GetStatus(IMessage target)
    {
        var status = new OblaniaReturnStatus();
        // Status query with no payload beyond the target and the shared Config.
        var packet = MessageFactory.CreateStatusPacket(target, Config);
        SendRequest(target, packet, status);
        return status;
    }

    /// <summary>
    /// Returns a plain RequestStatus and uses the factory overload that takes no Config, passing
    /// the command and integer value as given.
    /// </summary>
    public RequestStatus SendKeypadCommand(IMessage target, ProtocolEnums.TKeypadCommand command, int value)
    {
        var status = new RequestStatus();
        var packet = MessageFactory.CreateKeypadPacket(target, command, value);
        SendRequest(target, packet, status);
        return status;
    }

    /// <summary>
    /// Sends ushort items in packets of at most 45 for the given objectId, using the same loop as
    /// SendRequestList. checkStatus selects CreateRangePacketWithStatus over CreateRangePacket for
    /// every chunk. Every chunk status and the final status get a timeout of 6000.
    /// </summary>
    [Obsolete("Don't await this! Use the async edition")]
    private OblaniaReturnStatus SendRangeInternal(IMessage target, ushort objectId, List<ushort> items, bool checkStatus)
    {
        var status = new OblaniaReturnStatus();
        int numChannels = items.Count;

        if (numChannels == 0)
        {
            status.Complete2(new OblaniaStatus(ProtocolEnums.OblaniaStatusCode.OBLANIA_STATUS_OK, 0));
            return status;
        }

        while (numChannels > 0)
        {
            if (numChannels > 45)
            {
                OblaniaReturnStatus statusChunk = new OblaniaReturnStatus();
                // The empty Packet2 is always overwritten by one of the two factory branches
                // below.
                var packetChunk = new Packet2();
                List<ushort> itemsChunk = items.GetRange(0, 45);
                if (checkStatus)
                {
                    packetChunk = MessageFactory.CreateRangePacketWithStatus(target, objectId, itemsChunk, Config);
                }
                else
                {
                    packetChunk = MessageFactory.CreateRangePacket(target, objectId, itemsChunk, Config);
                }

                foreach (var f in itemsChunk)
                {
                    // Same value-based removal as in SendRequestList: the caller's items list
                    // loses its first 45 entries each time round.
                    items.Remove(f);
                }
                SendRequest(target, packetChunk, statusChunk);
                // Here the timeout is applied after SendRequest and before the blocking wait.
                statusChunk.SetTimeout(6000);
                statusChunk.WaitForCompletion();
                numChannels -= 45;
                if (statusChunk.Status.oblaniaStatus != ProtocolEnums.OblaniaStatusCode.OBLANIA_STATUS_OK
                    || numChannels == 0)
                {
                    return statusChunk;
                }
            }
            else
            {
                var packet = new Packet2();
                if (checkStatus)
                {
                    packet = MessageFactory.CreateRangePacketWithStatus(target, objectId, items, Config);
                }
                else
                {
                    packet = MessageFactory.CreateRangePacket(target, objectId, items, Config);
                }

                // For the final remainder the timeout is set before sending. The returned status
                // is not waited on here.
                status.SetTimeout(6000);
                SendRequest(target, packet, status);
                numChannels = 0;
            }
        }

        return status;
    }

    /// <summary>
    /// Async edition of SendRangeInternal. Each full-chunk wait runs through Task.Run; otherwise
    /// the behaviour is the same.
    /// </summary>
    private async Task<OblaniaReturnStatus> SendRangeInternalAsync(IMessage target, ushort objectId, List<ushort> items, bool checkStatus)
    {
        var status = new OblaniaReturnStatus();
        int numChannels = items.Count;

        if (numChannels == 0)
        {
            status.Complete2(new OblaniaStatus(ProtocolEnums.OblaniaStatusCode.OBLANIA_STATUS_OK, 0));
            return status;
        }

        while (numChannels > 0)
        {
            if (numChannels > 45)
            {
                OblaniaReturnStatus statusChunk = new OblaniaReturnStatus();
                var packetChunk = new Packet2();
                List<ushort> itemsChunk = items.GetRange(0, 45);
                if (checkStatus)
                {
                    packetChunk = MessageFactory.CreateRangePacketWithStatus(target, objectId, itemsChunk, Config);
                }
                else
                {
                    packetChunk = MessageFactory.CreateRangePacket(target, objectId, itemsChunk, Config);
                }

                foreach (var f in itemsChunk)
                {
                    items.Remove(f);
                }
                SendRequest(target, packetChunk, statusChunk);
                statusChunk.SetTimeout(6000);
                await Task.Run(() => statusChunk.WaitForCompletion());
                numChannels -= 45;
                if (statusChunk.Status.oblaniaStatus != ProtocolEnums.OblaniaStatusCode.OBLANIA_STATUS_OK
                    || numChannels == 0)
                {
                    return statusChunk;
                }
            }
            else
            {
                var packet = new Packet2();
                if (checkStatus)
                {
                    packet = MessageFactory.CreateRangePacketWithStatus(target, objectId, items, Config);
                }
                else
                {
                    packet = MessageFactory.CreateRangePacket(target, objectId, items, Config);
                }

                status.SetTimeout(6000);
                SendRequest(target, packet, status);
                numChannels = 0;
            }
        }

        return status;
    }

    [Obsolete("Don't await this! Use the async edition")]
    public OblaniaReturnStatus SendUshortRangeOn(IMessage target, ushort objectId, List<ushort> items)
    {
        // checkStatus true: chunks are built with CreateRangePacketWithStatus.
        return SendRangeInternal(target, objectId, items, true);
    }

    [Obsolete("Don't await this! Use the async edition")]
    public OblaniaReturnStatus SendUshortRangeOff(IMessage target, ushort objectId, List<ushort> items)
    {
        // checkStatus false: chunks are built with CreateRangePacket.
        return SendRangeInternal(target, objectId, items, false);
    }

    public Task<OblaniaReturnStatus> SendUshortRangeAsync(IMessage target, ushort objectId, List<ushort> items)
    {
        // Async counterpart of SendUshortRangeOff; passes checkStatus false.
        return SendRangeInternalAsync(target, objectId, items, false);
    }

    public Task<OblaniaReturnStatus> SendUshortRangeTask(IMessage target, ushort objectId, List<ushort> items)
    {
        // Async counterpart of SendUshortRangeOn; passes checkStatus true.
        return SendRangeInternalAsync(target, objectId, items, true);
    }

    public OblaniaReturnStatus GetChannelValue(IMessage target, ushort channel)
    {
        var status = new OblaniaReturnStatus();
        // Reads one channel by its ushort number; no timeout is set, so the status keeps its own
        // default.
        var packet = MessageFactory.CreateChannelValuePacket(target, channel, Config);
        SendRequest(target, packet, status);
        return status;
    }

    /// <summary>
    /// Sends channel addresses for an objectId in batches of at most 15. For example, 40 channels
    /// go out as 15, then 15, then a final 10. checkStatus chooses CreateItemsPacketWithStatus,
    /// which also receives simpleStatusCheck; otherwise CreateItemsPacket is used and
    /// simpleStatusCheck is ignored.
    /// </summary>
    private OblaniaReturnStatus SendItemsInBatches(IMessage target, ushort objectId, List<ChannelAddress> channels,
        bool checkStatus, bool simpleStatusCheck)
    {
        var status = new OblaniaReturnStatus();
        int numChannels = channels.Count;

        if (numChannels == 0)
        {
            status.Complete2(new OblaniaStatus(ProtocolEnums.OblaniaStatusCode.OBLANIA_STATUS_OK, 0));
            return status;
        }

        while (numChannels > 0)
        {
            if (numChannels > 15)
            {
                OblaniaReturnStatus statusChunk = new OblaniaReturnStatus();
                var packetChunk = new Packet2();
                List<ChannelAddress> channelsChunk = channels.GetRange(0, 15);
                if (checkStatus)
                {
                    packetChunk = MessageFactory.CreateItemsPacketWithStatus(target, objectId, channelsChunk, Config, simpleStatusCheck);
                }
                else
                {
                    packetChunk = MessageFactory.CreateItemsPacket(target, objectId, channelsChunk, Config);
                }

                foreach (var f in channelsChunk)
                {
                    channels.Remove(f);
                }
                // The count drops before sending here, so the check after the wait sees the
                // entries left over. For example, 30 reaches 0 after the second batch, and that
                // batch's status is returned.
                numChannels -= 15;
                statusChunk.SetTimeout(6000);
                SendRequest(target, packetChunk, statusChunk);
                statusChunk.WaitForCompletion();
                if (statusChunk.Status.oblaniaStatus != ProtocolEnums.OblaniaStatusCode.OBLANIA_STATUS_OK
                    || numChannels == 0)
                {
                    return statusChunk;
                }
            }
            else
            {
                // The last batch is a copy of the remaining entries, so unlike the full batches
                // these stay in the caller's list.
                List<ChannelAddress> channelsChunk = channels.GetRange(0, numChannels);
                var packet = new Packet2();
                if (checkStatus)
                {
                    packet = MessageFactory.CreateItemsPacketWithStatus(target, objectId, channelsChunk, Config, simpleStatusCheck);
                }
                else
                {
                    packet = MessageFactory.CreateItemsPacket(target, objectId, channelsChunk, Config);
                }
                numChannels = 0;
                status.SetTimeout(6000);
                SendRequest(target, packet, status);
            }
        }

        return status;
    }

    [Obsolete("Don't await this! Use the async edition")]
    public OblaniaReturnStatus SendItemsLatched(IMessage target, ushort objectId, List<ChannelAddress> channels)
    {
        // checkStatus true with simpleStatusCheck true.
        return SendItemsInBatches(target, objectId, channels, true, true);
    }

    [Obsolete("Don't await this! Use the async edition")]
    public OblaniaReturnStatus SendItemsPulsed(IMessage target, ushort objectId, List<ChannelAddress> channels)
    {
        // checkStatus true with simpleStatusCheck false.
        return SendItemsInBatches(target, objectId, channels, true, false);
    }

    [Obsolete("Don't await this! Use the async edition")]
    public OblaniaReturnStatus SendItemsReverse(IMessage target, ushort objectId, List<ChannelAddress> channels)
    {
        // checkStatus false, so batches use CreateItemsPacket and the simpleStatusCheck value of
        // true has no effect.
        return SendItemsInBatches(target, objectId, channels, false, true);
    }

    /// <summary>
    /// Async edition of SendItemsInBatches: the same 15-entry batches, early exit on a non-OK
    /// batch, and caller-list removal, with each wait offloaded via Task.Run.
    /// </summary>
    private async Task<OblaniaReturnStatus> SendItemsAsyncInternal(IMessage target, ushort objectId, List<ChannelAddress> channels,
        bool checkStatus, bool simpleStatusCheck)
    {
        var status = new OblaniaReturnStatus();
        var numChannels = channels.Count;

        if (numChannels == 0)
        {
            status.Complete2(new OblaniaStatus(ProtocolEnums.OblaniaStatusCode.OBLANIA_STATUS_OK, 0));
            return status;
        }

        while (numChannels > 0)
        {
            if (numChannels > 15)
            {
                OblaniaReturnStatus statusChunk = new OblaniaReturnStatus();
                var packetChunk = new Packet2();
                List<ChannelAddress> channelsChunk = channels.GetRange(0, 15);
                if (checkStatus)
                {
                    packetChunk = MessageFactory.CreateItemsPacketWithStatus(target, objectId, channelsChunk, Config, simpleStatusCheck);
                }
                else
                {
                    packetChunk = MessageFactory.CreateItemsPacket(target, objectId, channelsChunk, Config);
                }

                foreach (var f in channelsChunk)
                {
                    channels.Remove(f);
                }
                numChannels -= 15;
                statusChunk.SetTimeout(6000);
                SendRequest(target, packetChunk, statusChunk);
                await Task.Run(() => statusChunk.WaitForCompletion());
                if (statusChunk.Status.oblaniaStatus != ProtocolEnums.OblaniaStatusCode.OBLANIA_STATUS_OK
                    || numChannels == 0)
                {
                    return statusChunk;
                }
            }
            else
            {
                List<ChannelAddress> channelsChunk = channels.GetRange(0, numChannels);
                var packet = new Packet2();
                if (checkStatus)
                {
                    packet = MessageFactory.CreateItemsPacketWithStatus(target, objectId, channelsChunk, Config, simpleStatusCheck);
                }
                else
                {
                    packet = MessageFactory.CreateItemsPacket(target, objectId, channelsChunk, Config);
                }
                numChannels = 0;
                status.SetTimeout(6000);
                SendRequest(target, packet, status);
            }
        }

        return status;
    }

    public Task<OblaniaReturnStatus> SendItemsLatchedAsync(IMessage target, ushort objectId, List<ChannelAddress> channels)
    {
        // Async form of SendItemsLatched, with the same flag pair.
        return SendItemsAsyncInternal(target, objectId, channels, true, true);
    }

    public Task<OblaniaReturnStatus> SendItemsPulsedAsync(IMessage target, ushort objectId, List<ChannelAddress> channels)
    {
        // Async form of SendItemsPulsed, with the same flag pair.
        return SendItemsAsyncInternal(target, objectId, channels, true, false);
    }

    public Task<OblaniaReturnStatus> SendItemsReverseAsync(IMessage target, ushort objectId, List<ChannelAddress> channels)
    {
        // Async form of SendItemsReverse, with the same flag pair.
        return SendItemsAsyncInternal(target, objectId, channels, false, true);
    }

    public OblaniaReturnStatus SetChannelWithDelay(IMessage target, ushort channel)
    {
        var status = new OblaniaReturnStatus();
        // The timeout of 5500 is set before sending, so it applies from the start of this request.
        status.SetTimeout(5500);
        var packet = MessageFactory.CreateDelayedChannelPacket(target, channel, Config);
        SendRequest(target, packet, status);
        return status;
    }

    public OblaniaReturnStatus SetMaxLevel(IMessage target)
    {
        var status = new OblaniaReturnStatus();
        // 45000 is the longest timeout set anywhere in this file.
        status.SetTimeout(45000);
        var packet = MessageFactory.CreateMaxLevelPacket(target, Config);
        SendRequest(target, packet, status);
        return status;
    }

    public InterfaceTypeStatus GetInterfaceType(IMessage target, ProtocolEnums.InterfaceType interfaceType)
    {
        // Returns an InterfaceTypeStatus handler so the reply for the requested interface type can
        // be read from it.
        var status = new InterfaceTypeStatus();
        var packet = MessageFactory.CreateInterfaceTypePacket(target, interfaceType, Config);
        SendRequest(target, packet, status);
        return status;
    }

    public OblaniaReturnStatus SendDmxMessage(DeviceAddress2 device, IMessage payload)
    {
        var status = new OblaniaReturnStatus();
        // The RoutedMessage header built from the device, with both numeric fields 0, serves as
        // both the packet's routing target and the SendRequest target.
        var header = new RoutedMessage(device, 0, 0, MessageFactory.OBLANIA_MESSAGE_INTERFACE.DMX);
        var packet = MessageFactory.CreateLoadPacket(header, payload, Config);
        SendRequest(header, packet, status);
        return status;
    }

    /// <summary>
    /// channels and values are passed as two separate lists to CreateSatelliteLoadPacket. Nothing
    /// here checks that their lengths match.
    /// </summary>
    public OblaniaReturnStatus SendSatelliteMessage(DeviceAddress2 device, List<ushort> channels, List<byte> values)
    {
        var status = new OblaniaReturnStatus();
        var header = new RoutedMessage(device, 0, 0, MessageFactory.OBLANIA_MESSAGE_INTERFACE.SATELLITE);
        var packet = MessageFactory.CreateSatelliteLoadPacket(header, channels, values, Config);
        SendRequest(header, packet, status);
        return status;
    }

    public OblaniaReturnStatus SendAnalogIoMessage(DeviceAddress2 device, IMessage payload)
    {
        var status = new OblaniaReturnStatus();
        var header = new RoutedMessage(device, 0, 0, MessageFactory.OBLANIA_MESSAGE_INTERFACE.ANALOG_IO);
        var packet = MessageFactory.CreateLoadPacket(header, payload, Config);
        // Unlike SendDmxMessage, this also overrides the packet header interface after the load
        // packet is built.
        packet.Header.Interface = ProtocolEnums.InterfaceType.ANALOG_IO_INTERFACE;
        SendRequest(header, packet, status);
        return status;
    }

    public ResultHandler GetAnalogIoInfo(DeviceAddress2 device)
    {
        // Uses the same info-request packet as GetDmxInfo and differs only in the ANALOG_IO
        // interface on the routed header.
        var status = new ResultHandler();
        var header = new RoutedMessage(device, 0, 0, MessageFactory.OBLANIA_MESSAGE_INTERFACE.ANALOG_IO);
        var packet = MessageFactory.CreateInfoRequestPacket(header, Config);
        SendRequest(header, packet, status);
        return status;
    }

    public OblaniaReturnStatus SetAioChannel(DeviceAddress2 device, byte firstChannel, byte lastChannel, ProtocolEnums.TAIOChannelDirection direction, ProtocolEnums.TAIOChannelInterface portPin)
    {
        var status = new OblaniaReturnStatus();
        var header = new RoutedMessage(device, 0, 0, MessageFactory.OBLANIA_MESSAGE_INTERFACE.ANALOG_IO);
        // Configures the channels from firstChannel to lastChannel with one direction and port
        // pin. No ordering check between the two bounds is made here.
        var packet = MessageFactory.CreateAioChannelConfigPacket(header, firstChannel, lastChannel, direction, portPin, Config);
        SendRequest(header, packet, status);
        return status;
    }

    public AioChannelStatus GetAioChannelInfo(DeviceAddress2 device)
    {
        // Returns an AioChannelStatus so the channel info reply can be read from it.
        var status = new AioChannelStatus();
        var header = new RoutedMessage(device, 0, 0, MessageFactory.OBLANIA_MESSAGE_INTERFACE.ANALOG_IO);
        var packet = MessageFactory.CreateAioChannelInfoPacket(header, Config);
        SendRequest(header, packet, status);
        return status;
    }

    public ResultHandler GetDmxInfo(DeviceAddress2 device)
    {
        // DMX counterpart of GetAnalogIoInfo.
        var status = new ResultHandler();
        var header = new RoutedMessage(device, 0, 0, MessageFactory.OBLANIA_MESSAGE_INTERFACE.DMX);
        var packet = MessageFactory.CreateInfoRequestPacket(header, Config);
        SendRequest(header, packet, status);
        return status;
    }

    /// <summary>
    /// Skips SendRequest and calls Send with the device address directly. The OblaniaReturnStatus
    /// it creates is returned through the RequestStatus return type.
    /// </summary>
    public RequestStatus SetAioValue(DeviceAddress2 device, ushort channel, byte value)
    {
        var status = new OblaniaReturnStatus();
        var packet = MessageFactory.CreateAioValuePacket(device, Config, channel, value);
        packet.Header.Interface = ProtocolEnums.InterfaceType.AIO_VALUE_INTERFACE;
        Send(packet, device.Address, status);
        return status;
    }

    public OblaniaReturnStatus SetRelayTimeout(IMessage target)
    {
        var status = new OblaniaReturnStatus();
        // The 6000 timeout is set before the relay-timeout packet is sent.
        status.SetTimeout(6000);
        var packet = MessageFactory.CreateRelayTimeoutPacket(target, Config);
        SendRequest(target, packet, status);
        return status;
    }

    public RequestStatus GetLevel(IMessage target, ushort level)
    {
        var status = new RequestStatus();
        // Level request built without Config, returning a plain RequestStatus.
        var packet = MessageFactory.CreateLevelRequestPacket(target, level);
        SendRequest(target, packet, status);
        return status;
    }

    public RequestStatus GetLevelFromBytes(IMessage target, byte low, byte high)
    {
        // Shift binds tighter than bitwise OR, so this is low | (high << 8); for example, low 0x34
        // and high 0x12 give 0x1234, or 4660.
        return GetLevel(target, (ushort)(low | high << 8));
    }

    public RequestStatus SendTimedValue(IMessage target, ushort value, uint duration)
    {
        var status = new RequestStatus();
        var packet = MessageFactory.CreateTimedValuePacket(target, value, duration);
        SendRequest(target, packet, status);
        return status;
    }

    public RequestStatus SendByteData(IMessage target, ushort objectId, List<byte> data)
    {
        var status = new RequestStatus();
        // Payloads of up to 50 bytes are sent. Anything longer is logged and completed at once
        // with INVALID_PARAMETER, and no packet is built. A null list throws on the Count read.
        if (data.Count > 50)
        {
            Logger.Instance.Write(StringTable.Resolve(29101), new object[0]);
            status.Complete2(new OblaniaStatus(ProtocolEnums.OblaniaStatusCode.OBLANIA_STATUS_ERROR_INVALID_PARAMETER, 0));
            return status;
        }
        var packet = MessageFactory.CreateByteDataPacket(target, objectId, data);
        SendRequest(target, packet, status);
        return status;
    }

    public RequestStatus SendSimpleRequest(IMessage target)
    {
        var status = new RequestStatus();
        var packet = MessageFactory.CreateSimpleRequestPacket(target);
        SendRequest(target, packet, status);
        return status;
    }

    public RequestStatus SetFourLevels(IMessage target, AioLevel first, AioLevel second, AioLevel third, AioLevel fourth)
    {
        var status = new RequestStatus();
        // The four AioLevel values are passed in argument order to the factory.
        var packet = MessageFactory.CreateFourLevelsPacket(target, first, second, third, fourth);
        SendRequest(target, packet, status);
        return status;
    }

    public ConfigurationResponseHandler2 GetFlags(IMessage target)
    {
        // Returns a ConfigurationResponseHandler2 to collect the flags reply.
        var status = new ConfigurationResponseHandler2();
        var packet = MessageFactory.CreateFlagsRequestPacket(target, Config);
        SendRequest(target, packet, status);
        return status;
    }

    /// <summary>
    /// Decodes the fixture type into bit size, fixture type and options. useConfigurationBlock then
    /// chooses between a full configuration block and a simple fixture packet that carries only the
    /// fixture type and start address.
    /// </summary>
    public RequestStatus SetDmxFixture(IMessage target, DmxFixtureTypes fixtureTypes, ushort startAddress, bool useConfigurationBlock, ProtocolEnums.DmxOptions extraOptions = default(ProtocolEnums.DmxOptions))
    {
        var status = new RequestStatus();
        ProtocolEnums.DmxBitSize bitSize;
        ProtocolEnums.DmxFixtureType fixtureType;
        ProtocolEnums.DmxOptions options;
        DmxFixtures.DecodeFixtureType(fixtureTypes, out bitSize, out fixtureType, out options);
        Packet2 packet;
        if (useConfigurationBlock)
        {
            var block = new ConfigurationBlock();
            block.Settings.BitSize = bitSize;
            // The options decoded from fixtureTypes are combined with extraOptions by bitwise OR,
            // so neither set can clear flags in the other.
            block.Settings.Options = options | extraOptions;
            block.Settings.FixtureType = fixtureType;
            for (int i = 0; i < 12; i++)
            {
                // Fills 12 consecutive channel indexes from startAddress. The cast to byte wraps,
                // so a start of 250 gives 250 to 255, then 0 to 5.
                block.Channels[i].Index = (byte)(i + startAddress);
            }
            packet = MessageFactory.CreateDmxBlockPacket(target, block);
        }
        else
        {
            // This path drops bitSize, options and extraOptions; only the fixture type and start
            // address reach the packet.
            packet = MessageFactory.CreateDmxFixturePacket(target, fixtureType, startAddress, Config);
        }
        SendRequest(target, packet, status);
        return status;
    }

    public OblaniaReturnStatus SetDmxFixtureWithTimeout(IMessage target, DmxFixtureTypes fixtureTypes, ushort startAddress, IMessage source, ProtocolEnums.DmxOptions extraOptions = default(ProtocolEnums.DmxOptions))
    {
        var status = new OblaniaReturnStatus();
        // Always uses the configuration-block form via BuildDmxFixturePacket, which also carries
        // the source message. The timeout is set to DefaultTimeout.
        var packet = BuildDmxFixturePacket(target, fixtureTypes, startAddress, source, extraOptions);
        status.SetTimeout(DefaultTimeout);
        SendRequest(target, packet, status);
        return status;
    }

    public OblaniaReturnStatus SetCircuitOn(IMessage target, IMessage source)
    {
        // Sends with the wait flag true. SetCircuitOnNoWait sends the same packet with it false.
        var status = SendCircuitOn(target, source, true);
        return status;
    }

    public OblaniaReturnStatus SetCircuitOff(IMessage target)
    {
        // Sends with the wait flag true, and SendCircuitOff applies a 5000 timeout.
        var status = SendCircuitOff(target, true);
        return status;
    }

    public void KRPC_Wait()
    {
        // Blocks the calling thread for ProbeDelayMs.
        Thread.Sleep(ProbeDelayMs);
    }

    /// <summary>
    /// The method body contains no await, so the sleep runs synchronously on the caller's thread
    /// and the returned task is already complete when the caller receives it.
    /// </summary>
    public async Task Flush()
    {
        KRPC_Wait();
    }

    public OblaniaReturnStatus SetCircuitOnNoWait(IMessage target, IMessage source)
    {
        return SendCircuitOn(target, source, false);
    }

    public OblaniaReturnStatus SetCircuitOffNoWait(IMessage target)
    {
        return SendCircuitOff(target, false);
    }

    public OblaniaReturnStatus SetCircuitOffFromId(DeviceAddress2 device)
    {
        // Builds the routed target from the device's own Endpoint and Profile, then takes the
        // no-wait off path.
        IMessage message = new RoutedMessage(device, device.Endpoint, device.Profile);
        return SetCircuitOffNoWait(message);
    }

    public OblaniaReturnStatus SetCircuitOffRouted(RoutedMessage message)
    {
        // Passes the routed message straight through as the target for the no-wait off path.
        return SetCircuitOffNoWait(message);
    }

    /// <summary>
    /// The wait flag is encoded into the packet by CreateCircuitOnPacket; it does not change how
    /// this method waits. The on request gets a 6000 timeout, while the off request below gets
    /// 5000.
    /// </summary>
    private OblaniaReturnStatus SendCircuitOn(IMessage target, IMessage source, bool wait = true)
    {
        var status = new OblaniaReturnStatus();
        var packet = MessageFactory.CreateCircuitOnPacket(target, source, Config, wait);
        status.SetTimeout(6000);
        SendRequest(target, packet, status);
        return status;
    }

    private OblaniaReturnStatus SendCircuitOff(IMessage target, bool wait = true)
    {
        var status = new OblaniaReturnStatus();
        var packet = MessageFactory.CreateCircuitOffPacket(target, Config, wait);
        status.SetTimeout(5000);
        SendRequest(target, packet, status);
        return status;
    }

    /// <summary>
    /// Builds the configuration block used by SetDmxFixtureWithTimeout. Unlike SetDmxFixture's
    /// block, it fills the ushort Addresses array, so 12 addresses from startAddress only wrap past
    /// 65535. For example, a start of 100 gives 100 to 111.
    /// </summary>
    private Packet2 BuildDmxFixturePacket(IMessage target, DmxFixtureTypes fixtureTypes, ushort startAddress, IMessage source, ProtocolEnums.DmxOptions extraOptions = default(ProtocolEnums.DmxOptions))
    {
        ProtocolEnums.DmxBitSize bitSize;
        ProtocolEnums.DmxFixtureType fixtureType;
        ProtocolEnums.DmxOptions options;
        DmxFixtures.DecodeFixtureType(fixtureTypes, out bitSize, out fixtureType, out options);
        var block = new ConfigurationBlock();
        block.Settings.BitSize = bitSize;
        block.Settings.Options = options | extraOptions;
        block.Settings.FixtureType = fixtureType;
        for (int i = 0; i < 12; i++)
        {
            block.Addresses[i] = (ushort)(i + startAddress);
        }
        return MessageFactory.CreateDmxConfigurationPacket(target, source, block, Config);
    }

    public OblaniaReturnStatus SetChannelFlag(IMessage target, bool flag, ushort value)
    {
        var status = new OblaniaReturnStatus();
        // Sends the flag and value as given, with no timeout override.
        var packet = MessageFactory.CreateChannelFlagPacket(target, Config, flag, value);
        SendRequest(target, packet, status);
        return status;
    }

    public OblaniaReturnStatus SetChannelFlagTimed(IMessage target, bool flag)
    {
        var status = new OblaniaReturnStatus();
        // The timed flag request gets a timeout of 8000, set before sending.
        status.SetTimeout(8000);
        var packet = MessageFactory.CreateTimedChannelFlagPacket(target, Config, flag);
        SendRequest(target, packet, status);
        return status;
    }

    public DeviceStatusHandler GetDeviceStatus(IMessage target)
    {
        // Returns a DeviceStatusHandler to receive the device status reply.
        var status = new DeviceStatusHandler();
        var packet = MessageFactory.CreateDeviceStatusPacket(target, Config);
        SendRequest(target, packet, status);
        return status;
    }

    public ImageAssembler GetImage(IMessage target)
    {
        // Returns an ImageAssembler so the image reply is gathered into one handler that the
        // caller keeps.
        var status = new ImageAssembler();
        var packet = MessageFactory.CreateImageRequestPacket(target, Config);
        SendRequest(target, packet, status);
        return status;
    }

    public ImageChunkAssembler GetImageChunks(IMessage target)
    {
        // Like GetImage, but uses the chunk request packet and an ImageChunkAssembler to collect
        // the reply.
        var status = new ImageChunkAssembler();
        var packet = MessageFactory.CreateImageChunkRequestPacket(target, Config);
        SendRequest(target, packet, status);
        return status;
    }
}
