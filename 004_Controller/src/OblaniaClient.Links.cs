/*
 * Builds protocol command messages through CommandFactory and sends them with SendPacket,
 * returning the handler that will receive the device's reply so the caller can wait on it.
 * List-based methods split their input into fixed-size chunks: 5 device addresses, 45 IDs or 15
 * link headers. Each full chunk is sent and waited on in turn, and sending stops at the first
 * non-OK status. The final remainder is sent on the returned handler without waiting. Link-style
 * methods build a CommandEnvelope, wrap it with Session and force the endpoint interface to
 * USB_CDC before sending, while two static helpers map the exact runtime type of a
 * DeviceConnection to a message type and a protocol header record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Oblania.Generated;
using Oblania.Controller.Response;

public partial class OblaniaClient : IDeviceController, IDisposable {
    /// <summary>
    /// Runs a blocking write-then-read check over I2C and reports pass or fail through
    /// ret.isLocked: true only when all 8 bytes read back equal the bytes written, false on a
    /// mismatch or when no read reply arrived.
    /// </summary>
    [Obsolete("Don't await this! Use the async edition")]
    public SignalHandler RunI2cLoopbackTest(DeviceAddress info) {
        // The returned handler is keyed by the device MAC converted to EUI-64. It also receives
        // the write acknowledgement and carries the final result flag.
        SignalHandler ret = new SignalHandler(DeviceConverter.UInt64ToEui64(info.Mac));
        // The same 8 bytes are compared byte for byte against the read reply further down.
        byte[] testPayload = new byte[] { 17, 0xAA, 0xAA, 0xAA, 0xAA, 0xAA, 0xAA, 0x11};
        byte[] responsePayload = new byte[8];
        CommandMessage msg;

        // The write and the later read use the same pair of arguments, 104 and 768, so the read
        // targets the location just written.
        msg = CommandFactory.I2cWrite(info, 104, 768, testPayload);
        OnResponse(msg, info.Mac, ret);

        // Blocks until the write completes, then pauses one second before issuing the read.
        ret.WaitForComplete();
        System.Threading.Thread.Sleep(1000);

        // The read reply goes to a separate typed handler so its payload can be taken as an
        // I2cReadReplyMessage.
        TypedResponseHandler read = new TypedResponseHandler(typeof(I2cReadReplyMessage));

        msg = CommandFactory.I2cRead(info, 104, 768, 8);
        OnResponse(msg, info.Mac, read);

        // The read handler is never waited on; its result is checked after this fixed two-second
        // sleep. The following wait is on the write handler, which has already completed.
        System.Threading.Thread.Sleep(2000);

        ret.WaitForComplete();

        // A null ResponseSource is taken to mean no read reply arrived within the sleep.
        if (read.ResponseSource != null)
        {
            bool success = true;

            responsePayload = read.ResponseAsType5.Payload;

            // Stops at the first differing byte and logs a single mismatch message.
            for (int i = 0; i < 8; i++)
            {
                if (responsePayload[i] != testPayload[i])
                {
                    success = false;
                    Diagnostics2.Logger.LogConsole("I2C payloads don't match!");
                    break;
                }
            }

            if (success)
            {
                ret.isLocked = true;
            }
            else
            {
                ret.isLocked = false;
            }
        }
        else
        {
            Diagnostics2.Logger.LogConsole("Board did not respond to i2c read command");
            ret.isLocked = false;
        }

        return ret;
    }

    /// <summary>
    /// Sends the route bytes in one message. The handler is created from the same byte array it
    /// will be checked against.
    /// </summary>
    public ByteSequenceCheckHandler WriteRoutes(DeviceConnection source, byte[] routes)
    {
        ByteSequenceCheckHandler ret = new ByteSequenceCheckHandler(routes);
        CommandMessage msg = CommandFactory.WriteRoutes(source, routes, Session);
        // This timeout of 25000 is five times the 5000 used by the link and device-list commands.
        ret.SetCustomTimeout(25000);
        SendPacket(source, msg, ret);

        return ret;
    }

    /// <summary>
    /// Sends a single reset message and returns without waiting.
    /// </summary>
    public StatusHandler3 ResetNetwork(DeviceConnection source)
    {
        StatusHandler3 ret = new StatusHandler3();
        CommandMessage msg = CommandFactory.ResetNetwork(source, Session);
        SendPacket(source, msg, ret);

        return ret;
    }

    /// <summary>
    /// Sends the device list with coordinatorDevice always placed first, in chunks of 5. Example:
    /// 12 targets become 13 entries, so it sends 5 and waits, sends 5 and waits, and then sends the
    /// last 3 on ret without waiting.
    /// </summary>
    [Obsolete("Don't await this! Use the async edition")]
    public StatusHandler3 SetDevices(DeviceConnection source, List<DeviceAddress> targets = null)
    {
        List<DeviceAddress> targetList;
        if (targets == null)
        {
            targetList = new List<DeviceAddress>();
        }
        else
        {
            // Copies the caller's list, so the removals below never change the caller's list; a
            // null list yields a chunk holding only the coordinator.
            targetList = new List<DeviceAddress>(targets);
        }

        // The coordinator is prepended here, so the list is never empty and at least one message
        // is always sent.
        targetList.Insert(0, coordinatorDevice);

        int remainingSz = targetList.Count;
        StatusHandler3 ret = new StatusHandler3();

        while (remainingSz > 0)
        {
            // Chunks of exactly 5 go through the else branch in a single message; only larger
            // remainders are sent and awaited.
            if (remainingSz > 5)
            {
                StatusHandler3 response = new StatusHandler3();

                // The first five entries are removed once sent, so GetRange(0, …) always reads the
                // next unsent chunk.
                List<DeviceAddress> chunk = targetList.GetRange(0, 5);

                CommandMessage msg = CommandFactory.SetDevices(source, chunk, Session);
                foreach (DeviceAddress di in chunk)
                {
                    targetList.Remove(di);
                }
                remainingSz -= 5;
                response.SetCustomTimeout(5000);
                SendPacket(source, msg, response);
                // Each full chunk blocks on its own handler with a 5000 timeout before the next
                // chunk is built.
                response.WaitForComplete();

                // A non-OK status returns that chunk's handler at once, and none of the remaining
                // entries are sent.
                if (response.Status.oblaniaStatus != ProtocolEnums.OblaniaStatusCode.OK || remainingSz == 0)
                {
                    return response;
                }
            }
            else
            {
                // The final remainder of 1–5 entries is sent on ret, which the caller waits on.
                List<DeviceAddress> chunk = targetList.GetRange(0, remainingSz);
                CommandMessage msg = CommandFactory.SetDevices(source, chunk, Session);
                remainingSz = 0;
                ret.SetCustomTimeout(5000);
                SendPacket(source, msg, ret);
            }
        }

        return ret;
    }

    /// <summary>
    /// Sends one SetDevices message with no coordinator prepended and no chunking. An empty list is
    /// accepted, but null or more than 5 entries throws before anything is sent.
    /// </summary>
    public StatusHandler3 AddDevices(DeviceConnection source, List<DeviceAddress> devices)
    {
        if (devices == null || devices.Count() > 5)
        {
            throw new Exception("Invalid device list for StoreZBMACs, can only store 5 MACs at a time.");
        }

        StatusHandler3 response = new StatusHandler3();

        CommandMessage sendMessage = CommandFactory.SetDevices(source, devices, Session);
        response.SetCustomTimeout(5000);
        SendPacket(source, sendMessage, response);

        return response;
    }

    /// <summary>
    /// Sends 16-bit IDs in chunks of 45 and removes each sent chunk from the caller's list, so the
    /// caller's list is consumed as it goes. Example: 100 IDs are sent as 45 (awaited), 45
    /// (awaited), then 10 on ret.
    /// </summary>
    [Obsolete("Don't await this! Use the async edition")]
    public StatusHandler3 SetDeviceIds(DeviceConnection source, List<ushort> targets)
    {
        int remainingSz = targets.Count;
        StatusHandler3 ret = new StatusHandler3();
        // An empty list sends nothing, and ret is completed with OK at once so waiting on it does
        // not block.
        if (remainingSz == 0)
        {
            ret.SignalComplete(new OblaniaStatus(ProtocolEnums.OblaniaStatusCode.OK, 0));
        }

        while (remainingSz > 0)
        {
            if (remainingSz > 45)
            {
                StatusHandler3 response = new StatusHandler3();
                List<ushort> chunk = targets.GetRange(0, 45);
                CommandMessage msg = CommandFactory.SetDeviceIds(source, chunk, Session);
                foreach (ushort di in chunk)
                {
                    // List.Remove drops the first match for each value; because the chunk is the
                    // front of the list, duplicate IDs still remove exactly the sent prefix.
                    targets.Remove(di);
                }
                remainingSz -= 45;
                SendPacket(source, msg, response);
                response.WaitForComplete();

                if (response.Status.oblaniaStatus != ProtocolEnums.OblaniaStatusCode.OK || remainingSz == 0)
                {
                    return response;
                }
            }
            else
            {
                // The remainder is sent with no custom timeout, unlike SetDevices and the group
                // commands.
                List<ushort> chunk = targets.GetRange(0, remainingSz);
                CommandMessage msg = CommandFactory.SetDeviceIds(source, chunk, Session);
                remainingSz = 0;
                SendPacket(source, msg, ret);
            }
        }

        return ret;
    }

    /// <summary>
    /// Requests the device ID list, forcing the message onto the USB_CDC interface, and returns
    /// without waiting.
    /// </summary>
    public StatusHandler3 GetDeviceIds(DeviceConnection source)
    {
        StatusHandler3 ret = new StatusHandler3();
        CommandMessage discovery = CommandFactory.GetDeviceIds(source, Session);
        discovery.Endpoint.Interface = ProtocolEnums.InterfaceType.USB_CDC;
        SendPacket(source, discovery, ret);

        return ret;
    }

    /// <summary>
    /// Compares exact runtime types, so a subclass of ClientDeviceWrapper or NetworkSettings falls
    /// through to Device.
    /// </summary>
    internal static ProtocolEnums.MessageType GetMessageType(DeviceConnection source)
    {
        if (source.GetType() == typeof(ClientDeviceWrapper))
        {
            return ProtocolEnums.MessageType.Local;
        }
        if (source.GetType() == typeof(NetworkSettings))
        {
            return ProtocolEnums.MessageType.Network;
        }
        return ProtocolEnums.MessageType.Device;
    }

    /// <summary>
    /// Uses the same exact-type dispatch as GetMessageType. A local wrapper gets a full endpoint
    /// with channel, interface, subchannel and PAN ID, network settings get an empty default
    /// record, and any other connection gets only the broadcast PAN ID.
    /// </summary>
    internal static DeviceRecord CreateProtocolHeader(DeviceConnection source)
    {
        if (source.GetType() == typeof(ClientDeviceWrapper))
        {
            DeviceEndpoint endpoint = new DeviceEndpoint();
            endpoint.Channel = source.Channel;
            endpoint.Interface = source.Interface;
            endpoint.Subchannel = source.Subchannel;
            endpoint.PanId = source.BroadcastPanId;
            return endpoint;
        }

        if (source.GetType() == typeof(NetworkSettings))
        {
            DefaultDeviceRecord record = new DefaultDeviceRecord();
            return record;
        }

        NetworkEndpoint network = new NetworkEndpoint();
        network.PanId = source.BroadcastPanId;
        return network;
    }

    /// <summary>
    /// Sends a firmware command with time-trigger enable and disable bitfields, using a 5000
    /// timeout and the USB_CDC interface.
    /// </summary>
    public StatusHandler3 LinkData(DeviceConnection source, CommandHeader header, DeviceConnection target, byte[] enableBits, byte[] disableBits, CommandPayload payload)
    {
        // Both arrays must be exactly 16 bytes, checked before any handler or message is created,
        // so a bad length throws without sending.
        ValidateBitfield16(enableBits);
        ValidateBitfield16(disableBits);

        StatusHandler3 ret = new StatusHandler3();
        ret.SetCustomTimeout(5000);
        CommandEnvelope envelope = BuildFirmwareCommand(source, header, target, enableBits, disableBits, payload);
        CommandMessage discovery = CommandFactory.WrapEnvelope(source, envelope, Session);
        discovery.Endpoint.Interface = ProtocolEnums.InterfaceType.USB_CDC;
        SendPacket(source, discovery, ret);

        return ret;
    }

    private void ValidateBitfield16(byte[] bits)
    {
        if (bits.Length != 16)
        {
            throw new Exception("Time trigger enable/disable bitfield must be size 16!");
        }
    }

    /// <summary>
    /// BuildLampState turns the optional cache, route, action and schedule pieces into a lamp state
    /// plus the option mask saying which parts are set.
    /// </summary>
    public StatusHandler3 Link(DeviceConnection source, CommandHeader header, DeviceConnection target, CacheType cacheType = null, RuleSchedule schedule = null, RouteOptions routeOptions = null, RuleAction action = null)
    {
        StatusHandler3 ret = new StatusHandler3();
        ProtocolEnums.SetLampStateOptions mask;
        DeviceEndpoint2 lampState = CommandFactory.BuildLampState(out mask, cacheType, routeOptions, action, schedule);
        // Fixed values are sent here: duration 0, a default rule payload (empty RouteOptions,
        // SetMasterOptions.NONE, zeros), no secondary state, no response request and address 0.
        // Address 0 differs from the 0xFFFF default of LinkLampState and LinkOutput.
        CommandEnvelope envelope = BuildLampCommand(source, header, target, lampState, mask, 0, new CommandPayload(new RuleParams(new RouteOptions(), ProtocolEnums.SetMasterOptions.NONE, 0, 0)), null, false, 0);
        CommandMessage discovery = CommandFactory.WrapEnvelope(source, envelope, Session);
        discovery.Endpoint.Interface = ProtocolEnums.InterfaceType.USB_CDC;
        SendPacket(source, discovery, ret);

        return ret;
    }

    public StatusHandler3 LinkWithDelay(DeviceConnection source, CommandHeader header, DeviceConnection target, uint delay, CacheType cacheType = null, RuleSchedule schedule = null, RouteOptions routeOptions = null, RuleAction action = null)
    {
        StatusHandler3 ret = new StatusHandler3();
        ProtocolEnums.SetLampStateOptions mask;
        DeviceEndpoint2 lampState = CommandFactory.BuildLampState(out mask, cacheType, routeOptions, action, schedule);
        // The only difference from Link is that delay is passed in the duration position instead
        // of 0.
        CommandEnvelope envelope = BuildLampCommand(source, header, target, lampState, mask, delay, new CommandPayload(new RuleParams(new RouteOptions(), ProtocolEnums.SetMasterOptions.NONE, 0, 0)), null, false, 0);
        CommandMessage discovery = CommandFactory.WrapEnvelope(source, envelope, Session);
        discovery.Endpoint.Interface = ProtocolEnums.InterfaceType.USB_CDC;
        SendPacket(source, discovery, ret);

        return ret;
    }

    /// <summary>
    /// Passes every lamp-command field straight through. The defaults use all mask options,
    /// duration 0 and address 0xFFFF.
    /// </summary>
    public StatusHandler3 LinkLampState(DeviceConnection source, CommandHeader header, DeviceConnection target, DeviceEndpoint2 LightState, ProtocolEnums.SetLampStateOptions mask = ProtocolEnums.SetLampStateOptions.ALL_OPTIONS, uint duration = 0, CommandPayload QueueControl = null, DeviceEndpoint2 secondaryState = null, bool responseRequest = false, ushort address = 0xFFFF)
    {
        StatusHandler3 ret = new StatusHandler3();
        CommandEnvelope envelope = BuildLampCommand(source, header, target, LightState, mask, duration, QueueControl, secondaryState, responseRequest, address);
        CommandMessage discovery = CommandFactory.WrapEnvelope(source, envelope, Session);
        discovery.Endpoint.Interface = ProtocolEnums.InterfaceType.USB_CDC;
        SendPacket(source, discovery, ret);

        return ret;
    }

    /// <summary>
    /// Wraps a keypad command and its integer argument in an envelope addressed from header to
    /// target.
    /// </summary>
    public StatusHandler3 LinkKeypadCommand(DeviceConnection source, CommandHeader header, DeviceConnection target, ProtocolEnums.TKeypadCommand keypadCommand, int arg)
    {
        StatusHandler3 ret = new StatusHandler3();
        CommandEnvelope envelope = BuildKeypadCommand(source, header, target, keypadCommand, arg);
        CommandMessage discovery = CommandFactory.WrapEnvelope(source, envelope, Session);
        discovery.Endpoint.Interface = ProtocolEnums.InterfaceType.USB_CDC;
        SendPacket(source, discovery, ret);

        return ret;
    }

    /// <summary>
    /// Sends route options with a duration through the schedule command builder.
    /// </summary>
    public StatusHandler3 LinkSpeed(DeviceConnection source, CommandHeader header, DeviceConnection target, RouteOptions options, uint duration = 0)
    {
        StatusHandler3 ret = new StatusHandler3();
        CommandEnvelope envelope = BuildScheduleCommand(source, header, target, duration, options);
        CommandMessage discovery = CommandFactory.WrapEnvelope(source, envelope, Session);
        discovery.Endpoint.Interface = ProtocolEnums.InterfaceType.USB_CDC;
        SendPacket(source, discovery, ret);

        return ret;
    }

    /// <summary>
    /// Sends rule parameters for the target through the rule command builder.
    /// </summary>
    public StatusHandler3 SendZoneParams(DeviceConnection source, CommandHeader header, DeviceConnection target, RuleParams parameters)
    {
        StatusHandler3 ret = new StatusHandler3();
        CommandEnvelope envelope = BuildRuleCommand(source, header, target, parameters);
        CommandMessage discovery = CommandFactory.WrapEnvelope(source, envelope, Session);
        discovery.Endpoint.Interface = ProtocolEnums.InterfaceType.USB_CDC;
        SendPacket(source, discovery, ret);

        return ret;
    }

    public StatusHandler3 LinkOutput(DeviceConnection source, CommandHeader header, DeviceConnection target, ushort level, ChunkLayout layout = null, ushort address = 0xFFFF, CommandPayload QueueControl = null, ProtocolEnums.SetLampStateOptions mask = ProtocolEnums.SetLampStateOptions.ALL_OPTIONS)
    {
        StatusHandler3 ret = new StatusHandler3();
        // The 0 passed after the layout is fixed; only the level, layout, address, queue payload
        // and mask vary per call.
        CommandEnvelope envelope = BuildLevelCommand(source, header, target, QueueControl, level, layout, 0, address, mask);
        CommandMessage discovery = CommandFactory.WrapEnvelope(source, envelope, Session);
        discovery.Endpoint.Interface = ProtocolEnums.InterfaceType.USB_CDC;
        SendPacket(source, discovery, ret);

        return ret;
    }

    /// <summary>
    /// Sends an emergency state with an optional duration; the default duration is 0.
    /// </summary>
    public StatusHandler3 LinkEmergencyState(DeviceConnection source, CommandHeader header, DeviceConnection target, ProtocolEnums.TEmergencyState state, uint duration = 0)
    {
        StatusHandler3 ret = new StatusHandler3();
        CommandEnvelope envelope = BuildEmergencyCommand(source, header, target, state, duration);
        CommandMessage discovery = CommandFactory.WrapEnvelope(source, envelope, Session);
        discovery.Endpoint.Interface = ProtocolEnums.InterfaceType.USB_CDC;
        SendPacket(source, discovery, ret);

        return ret;
    }

    /// <summary>
    /// Unlinks headers in chunks of 45, removing each sent chunk from the caller's list. An empty
    /// list completes ret with OK without sending anything.
    /// </summary>
    [Obsolete("Don't await this! Use the async edition")]
    public StatusHandler3 UnlinkAll(DeviceConnection source, List<CommandHeader> targets)
    {
        StatusHandler3 ret = new StatusHandler3();
        int remainingSz = targets.Count;
        if (remainingSz == 0)
        {
            ret.SignalComplete(new OblaniaStatus(ProtocolEnums.OblaniaStatusCode.OK, 0));
        }

        while (remainingSz > 0)
        {
            if (remainingSz > 45)
            {
                StatusHandler3 response = new StatusHandler3();
                List<CommandHeader> chunk = targets.GetRange(0, 45);
                CommandMessage msg = CommandFactory.UnlinkAll(source, chunk, Session);
                foreach (CommandHeader di in chunk)
                {
                    targets.Remove(di);
                }
                SendPacket(source, msg, response);
                response.WaitForComplete();
                remainingSz -= 45;

                if (response.Status.oblaniaStatus != ProtocolEnums.OblaniaStatusCode.OK || remainingSz == 0)
                {
                    return response;
                }
            }
            else
            {
                // By this point the caller's list holds only the unsent 1–45 headers, so the whole
                // list is passed instead of a GetRange copy.
                CommandMessage msg = CommandFactory.UnlinkAll(source, targets, Session);
                SendPacket(source, msg, ret);
                remainingSz = 0;
            }
        }

        return ret;
    }

    /// <summary>
    /// Sends a single unlink message for the source and returns without waiting.
    /// </summary>
    public StatusHandler3 Unlink(DeviceConnection source)
    {
        StatusHandler3 ret = new StatusHandler3();
        CommandMessage discovery = CommandFactory.Unlink(source, Session);
        SendPacket(source, discovery, ret);

        return ret;
    }

    /// <summary>
    /// Unlike the Link methods, this builds the keypad command directly from the source, with no
    /// Session and no USB_CDC override.
    /// </summary>
    public GenericHandler SendKeypadWithHandler(DeviceConnection source, ProtocolEnums.TKeypadCommand keypadCommand, int arg)
    {
        GenericHandler ret = new GenericHandler();
        CommandMessage discovery = CommandFactory.KeypadCommand(source, keypadCommand, arg);
        SendPacket(source, discovery, ret);

        return ret;
    }

    /// <summary>
    /// Shared by SetInputIds and AddInputIds. It consumes the caller's list, and an empty list
    /// completes ret with OK at once.
    /// </summary>
    [Obsolete("Don't await this! Use the async edition")]
    private StatusHandler3 SendGroupCommandCore(DeviceConnection source, ushort groupID, List<ushort> targets, bool replace)
    {
        StatusHandler3 ret = new StatusHandler3();
        // Chunks of 45 IDs. The replace flag picks SetInputIds or AddInputIds for the first chunk;
        // later chunks always append.
        int remainingSz = targets.Count;
        if (remainingSz == 0)
        {
            ret.SignalComplete(new OblaniaStatus(ProtocolEnums.OblaniaStatusCode.OK, 0));
        }

        while (remainingSz > 0)
        {
            if (remainingSz > 45)
            {
                StatusHandler3 response = new StatusHandler3();
                CommandMessage msg;
                List<ushort> chunk = targets.GetRange(0, 45);
                if (replace)
                {
                    msg = CommandFactory.SetInputIds(source, groupID, chunk, Session);
                }
                else
                {
                    msg = CommandFactory.AddInputIds(source, groupID, chunk, Session);
                }
                // Clearing the flag after the first full chunk makes later chunks append rather
                // than overwrite what the first one set.
                replace = false;
                foreach (ushort di in chunk)
                {
                    targets.Remove(di);
                }
                SendPacket(source, msg, response);
                response.SetCustomTimeout(6000);
                response.WaitForComplete();
                remainingSz -= 45;

                if (response.Status.oblaniaStatus != ProtocolEnums.OblaniaStatusCode.OK || remainingSz == 0)
                {
                    return response;
                }
            }
            else
            {
                CommandMessage msg;
                if (replace)
                {
                    // Sends the caller's list itself, which now holds only the unsent remainder.
                    msg = CommandFactory.SetInputIds(source, groupID, targets, Session);
                }
                else
                {
                    msg = CommandFactory.AddInputIds(source, groupID, targets, Session);
                }
                ret.SetCustomTimeout(6000);
                SendPacket(source, msg, ret);
                remainingSz = 0;
            }
        }

        return ret;
    }

    /// <summary>
    /// replace = true: the first chunk uses SetInputIds.
    /// </summary>
    [Obsolete("Don't await this! Use the async edition")]
    public StatusHandler3 SetInputIds(DeviceConnection source, ushort groupID, List<ushort> targets)
    {
        return SendGroupCommandCore(source, groupID, targets, true);
    }

    /// <summary>
    /// replace = false: every chunk uses AddInputIds.
    /// </summary>
    [Obsolete("Don't await this! Use the async edition")]
    public StatusHandler3 AddInputIds(DeviceConnection source, ushort groupID, List<ushort> targets)
    {
        return SendGroupCommandCore(source, groupID, targets, false);
    }

    /// <summary>
    /// Removes the input ID entry for groupID in one message.
    /// </summary>
    public StatusHandler3 RemoveInputId(DeviceConnection source, ushort groupID)
    {
        StatusHandler3 ret = new StatusHandler3();
        CommandMessage discovery = CommandFactory.RemoveInputId(source, groupID, Session);
        SendPacket(source, discovery, ret);

        return ret;
    }

    /// <summary>
    /// Sends link headers for one input in chunks of 15, either writing or removing them, and
    /// consumes the caller's list. Example: 32 headers are sent as 15 (awaited), 15 (awaited), then
    /// 2 on ret.
    /// </summary>
    private StatusHandler3 SendZoneAddressesCore(DeviceConnection source, ushort inputID, List<CommandHeader> targets, bool add, bool replace)
    {
        StatusHandler3 ret = new StatusHandler3();
        int remainingSz = targets.Count;
        if (remainingSz == 0)
        {
            ret.SignalComplete(new OblaniaStatus(ProtocolEnums.OblaniaStatusCode.OK, 0));
        }

        while (remainingSz > 0)
        {
            if (remainingSz > 15)
            {
                StatusHandler3 response = new StatusHandler3();
                CommandMessage msg;
                List<CommandHeader> chunk = targets.GetRange(0, 15);
                // add selects WriteInputLinks or RemoveInputLinks; replace is passed only to
                // WriteInputLinks, so the remove path ignores it.
                if (add)
                {
                    msg = CommandFactory.WriteInputLinks(source, inputID, chunk, Session, replace);
                }
                else
                {
                    msg = CommandFactory.RemoveInputLinks(source, inputID, chunk, Session);
                }
                // Only the first write chunk may carry replace = true; later chunks are appended
                // to it.
                replace = false;
                foreach (CommandHeader di in chunk)
                {
                    targets.Remove(di);
                }
                remainingSz -= 15;
                response.SetCustomTimeout(6000);
                SendPacket(source, msg, response);
                response.WaitForComplete();

                if (response.Status.oblaniaStatus != ProtocolEnums.OblaniaStatusCode.OK || remainingSz == 0)
                {
                    return response;
                }
            }
            else
            {
                // The last 1–15 headers go on ret with the same 6000 timeout as the full chunks.
                List<CommandHeader> chunk = targets.GetRange(0, remainingSz);
                CommandMessage msg;
                if (add)
                {
                    msg = CommandFactory.WriteInputLinks(source, inputID, chunk, Session, replace);
                }
                else
                {
                    msg = CommandFactory.RemoveInputLinks(source, inputID, chunk, Session);
                }
                remainingSz = 0;
                ret.SetCustomTimeout(6000);
                SendPacket(source, msg, ret);
            }
        }

        return ret;
    }

    /// <summary>
    /// Write mode with replace set on the first chunk.
    /// </summary>
    [Obsolete("Don't await this! Use the async edition")]
    public StatusHandler3 SetInputLinks(DeviceConnection source, ushort inputID, List<CommandHeader> targets)
    {
        return SendZoneAddressesCore(source, inputID, targets, true, true);
    }

    /// <summary>
    /// Write mode without replace, so every chunk adds links.
    /// </summary>
    [Obsolete("Don't await this! Use the async edition")]
    public StatusHandler3 AddInputLinks(DeviceConnection source, ushort inputID, List<CommandHeader> targets)
    {
        return SendZoneAddressesCore(source, inputID, targets, true, false);
    }

    /// <summary>
    /// Remove mode; the true replace argument has no effect in this path.
    /// </summary>
    [Obsolete("Don't await this! Use the async edition")]
    public StatusHandler3 RemoveInputLinks(DeviceConnection source, ushort inputID, List<CommandHeader> targets)
    {
        return SendZoneAddressesCore(source, inputID, targets, false, true);
    }
}
