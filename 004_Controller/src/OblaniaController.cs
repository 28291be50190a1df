/*
 * Turns each controller request into a command packet built by MessageFactory, sends it, and hands
 * back a result handler for the caller to wait on, either by blocking with WaitForCompletion or
 * with await WaitAsync. SendCommand sends to the locally attached controller, Send targets one
 * device address, and the Gateway methods route by EUI-64. Multi-step flows check
 * Status.oblaniaStatus after each wait and stop early on failure, handing back either the failing
 * handler or a DeviceRegistry completed with that status. Provisioning and join requests check
 * their Criteria with IsValidParameters before building a packet, and LoadSettingsFile reads that
 * Criteria back from XML.
 */
using System;
using System.Linq;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Oblania.Generated;
using System.Xml.Serialization;
using Oblania.Types;
using Oblania.Utils;

public partial class OblaniaController : IController, IDisposable
{
    /// <summary>
    /// Scan entry point with no work of its own: every argument goes unchanged to
    /// ScanNetworksCoreAsync.
    /// </summary>
    public async Task<DeviceRegistry> ScanNetworksAsync
        ( byte channel = 25               // the default IEEE 802.15.4 channel is 25
        , ushort panId = 0              // the address will be un-configured unless a PAN id is supplied. 65535 is broadcast. 65534 is un-configured.
        , AreaLevel areaLevel = null
        , FadeSettings fadeSettings = null
        , Attenuation attenuation = null
        , ColorSettings colorSettings = null
        , int listenTime = 1000                // the amount of time to listen for PAN adverts
        , Action<DeviceAddress2> onAdvert = null                // A user defined function that will be called each time an advert is received. 
        , int retryDelay = 0                    // number of milliseconds to delay before trying again. Zero means do not retry.
        )
    {
        // The trailing flag is fixed at false here, so callers of this method can never set it.
        return await ScanNetworksCoreAsync( channel, panId, areaLevel, fadeSettings, attenuation, colorSettings, listenTime, onAdvert, retryDelay, false);
    }
    /// <summary>
    /// Builds a wake packet from panId and hops and sends it to the target's Address. The handler
    /// is returned as soon as Send is called, so callers such as ExecuteWithRecovery must wait on
    /// it themselves before reading Status.
    /// </summary>
    public CommandResult SendCommand(DeviceAddress2 target, ushort panId, byte hops)
    {
        CommandResult result = new CommandResult();

        Packet2 p = MessageFactory.CreateWakeCommand(panId, hops);

        Send(p, target.Address, result);
        return result;
    }

    /// <summary>
    /// Runs a fixed sequence: a status query that must succeed, an optional wake when hops is
    /// nonzero, a Ping, and a closing wake with hops 0. With hops = 0 only the status query and the
    /// Ping are sent. Each step blocks the calling thread until its handler completes.
    /// </summary>
    [Obsolete("Don't await this! Use the async edition")]
    public CommandResult ExecuteWithRecovery(int hops)
    {
        // query
        CommandResult cmd_result = QueryStatus2();
        // Status is only meaningful once the handler has completed, so this wait must come before
        // the check below.
        cmd_result.WaitForCompletion();

        // A failed status query logs and returns at once, so neither the wake nor the Ping is
        // sent.
        if (cmd_result.Status.oblaniaStatus != ProtocolEnums.OblaniaStatusCode.Success)
        {
            Logger.Instance.Write(StringTable.Resolve(30635) + cmd_result.Status, new object[0]);
            return cmd_result;
        }

        // wake up
        CommandResult wakecmd_result;
        // A zero hops value skips this wake and also the closing command below, so the two stay
        // paired.
        if (hops != 0)
        {
            // Sends the wake to localAddress with 30 as the panId argument. Its status is waited
            // on but never checked, so a failed wake does not stop the Ping.
            wakecmd_result = SendCommand(localAddress, 30, (byte)hops);
            wakecmd_result.WaitForCompletion();
        }

        //config
        CommandResult result;

        // Ping() is used here for the configuration step, while SendPing further down sends an
        // info request to a chosen device.
        result = Ping();
        result.WaitForCompletion();

        // A failed Ping is only logged. The flow keeps going, so the closing command is still sent
        // when hops is nonzero.
        if (result.Status.oblaniaStatus != ProtocolEnums.OblaniaStatusCode.Success)
        {
            Logger.Instance.Write(StringTable.Resolve(30606) + result.Status, new object[0]);
        }

        if (hops != 0)
        {
            // sleep
            wakecmd_result = SendCommand(localAddress, 30, 0);
            wakecmd_result.WaitForCompletion();
        }

        // The caller gets the Ping handler, not the status or wake handlers, so a failure in the
        // wake step is not visible here.
        return result;
    }


    /// <summary>
    /// Asynchronous form of the status-then-Ping flow without the wake steps. Each handler is
    /// awaited before its Status is read.
    /// </summary>
    public async Task<CommandResult> SendAsync(int attempts)
    {
        CommandResult cmd_result = QueryStatus2();
        await cmd_result.WaitAsync();   // throws on communication error

        // A failed status query is returned to the caller unchanged, and no Ping is sent.
        if (cmd_result.Status.oblaniaStatus != ProtocolEnums.OblaniaStatusCode.Success)
        {
            Logger.Instance.Write(StringTable.Resolve(30635) + cmd_result.Status, new object[0]);
            return cmd_result;
        }

        cmd_result.Delay(100);
        //config
        CommandResult result;

        // The Ping runs only after the status query has succeeded.
        result = Ping();
        await result.WaitAsync();

        result.Delay(100);


        // A failed Ping is logged and still returned, so the caller must check Status on the
        // handler it receives.
        if (result.Status.oblaniaStatus != ProtocolEnums.OblaniaStatusCode.Success)
        {
            Logger.Instance.Write(StringTable.Resolve(30606) + result.Status, new object[0]);
        }

        return result;

    }

    #region network controller functions

    /// <summary>
    /// Sends a status request to the controller, then blocks the thread for DefaultTimeout whether
    /// or not the reply has arrived. The handler may still be incomplete when it is returned.
    /// </summary>
    [System.Obsolete("Don't await this! Use the async edition")]
    public CommandResult SendAndWait()
    {
        CommandResult cmd_result = new CommandResult();
        var cmd = MessageFactory.CreateStatusCommand();

        // The third argument, 12, is passed to SendCommand in every controller-directed call in
        // this class.
        SendCommand( cmd, cmd_result, 12);

        System.Threading.Thread.Sleep(DefaultTimeout);

        return cmd_result;
    }

    /// <summary>
    /// Same status request as SendAndWait, but here the value returned by SendCommand is awaited
    /// instead of sleeping for a fixed time.
    /// </summary>
    public async Task<CommandResult> ReadStatusAsync()
    {
        CommandResult cmd_result = new CommandResult();
        var cmd = MessageFactory.CreateStatusCommand();

        await SendCommand( cmd, cmd_result, 12);

        return cmd_result;
    }

    /// <summary>
    /// Sends the status request and returns without waiting. ExecuteWithRecovery and SendAsync wait
    /// on this handler before reading its Status.
    /// </summary>
    public CommandResult QueryStatus2()
    {
        CommandResult cmd_result = new CommandResult();
        var cmd = MessageFactory.CreateStatusCommand();

        SendCommand(cmd, cmd_result, 12);

        return cmd_result;
    }


    /// <summary>
    /// Sends the status request with Send to address 0 instead of through SendCommand. Address 0 is
    /// also the value used by GetLocalNodeInfo and by the broadcast branches of SendToNode.
    /// </summary>
    public CommandResult BroadcastCommand()
    {
        CommandResult cmd_result = new CommandResult();
        var cmd = MessageFactory.CreateStatusCommand();

        Send(cmd, 0, cmd_result);

        return cmd_result;
    }
    /// <summary>
    /// Sets the configuration of the network.
    /// </summary>
    /// <returns></returns>
    public CommandResult SendFrame
        ( ushort panId = 0    // PAN ID
        , AreaLevel areaLevel = null
        , FadeSettings fadeSettings = null
        , Attenuation attenuation = null
        , ColorSettings colorSettings = null
        )
    {
        // Builds the configuration packet for the controller. Null setting objects are passed to
        // MessageFactory as they are.
        CommandResult cmd_result = new CommandResult();
        var cmd = MessageFactory.CreateConfigCommand( panId, areaLevel, fadeSettings, attenuation, colorSettings);

        // Goes through SendCommand, so it reaches the controller. SendWithOptions sends the same
        // packet to a chosen device instead.
        SendCommand(cmd, cmd_result, 12);

        return cmd_result;
    }

    /// <summary>
    /// Sends an info request to the controller. SendPing sends the same request to a chosen device.
    /// </summary>
    public CommandResult ReadInfo()
    {
        CommandResult cmd_result = new CommandResult();
        var cmd = MessageFactory.CreateInfoRequest();

        SendCommand(cmd, cmd_result, 12);

        return cmd_result;
    }

    public CommandResult SendWithOptions
        ( DeviceAddress2 target        // Target device. 0 means to reset all devices.
        , ushort panId = 0                  // PAN ID
        , AreaLevel areaLevel = null
        , FadeSettings fadeSettings = null
        , Attenuation attenuation = null
        , ColorSettings colorSettings = null
        )
    {
        // Same configuration packet as SendFrame, but sent with Send to target.Address rather than
        // to the controller.
        CommandResult cmd_result = new CommandResult();
        var cmd = MessageFactory.CreateConfigCommand( panId, areaLevel, fadeSettings, attenuation, colorSettings);

        Send(cmd, target.Address, cmd_result);

        return cmd_result;
    }
    public CommandResult SendPing(DeviceAddress2 target)
    {
        // Builds the same info request that ReadInfo sends, but addresses it to the given device.
        CommandResult cmd_result = new CommandResult();
        var cmd = MessageFactory.CreateInfoRequest();

        Send(cmd, target.Address, cmd_result);

        return cmd_result;
    }

    public OptionsHandler ReadEnergyScan( byte channel)
    {
        // Only channels 11 to 26 inclusive pass. For example, 10 or 27 throws before any handler
        // or packet is created.
        if( channel < 11 || channel > 26) throw new Exception( StringTable.Resolve(30691) + channel.ToString() + StringTable.Resolve(30658));

        OptionsHandler result = new OptionsHandler();
        var cmd = MessageFactory.CreateEnergyScanRequest(channel);

        // Calls the SendFrame overload that takes a packet and a handler, not the configuration
        // SendFrame above.
        SendFrame(cmd, result);

        return result;
    }

    /// <summary>
    /// A Criteria fails if any check below fails. The channel must be 11 to 26, and PanId must be
    /// below 65520, so 65519 passes and 65520 fails. An address is rejected when every byte before
    /// the last is 0xff and the last is 240 or more: {ff, f0} fails, while {ff, ef} and {fe, f5}
    /// pass. A one-byte address fails at 240 or more, because the preceding bytes form an empty
    /// set. An empty address array throws IndexOutOfRangeException instead of returning false. A
    /// key whose bytes are all 0, all 0xff, or that has no bytes fails.
    /// </summary>
    private bool IsValidParameters(Criteria parameters) => !(parameters.Channel < 11 || parameters.Channel > 26 ||              // invalid IEEE 802.15.4 channel number
                                parameters.PanId >= 65520 ||                                                             // invalid PAN id
                                (parameters.NetworkAddress.Bytes.Take(parameters.NetworkAddress.Bytes.Length - 1).All(a => a == 0xff) &&
                                 parameters.NetworkAddress.Bytes[parameters.NetworkAddress.Bytes.Length - 1] >= 240) ||       // invalid network address
                                parameters.NetworkKey.KeyBytes.All(a => a == 0) ||   // invalid netkey 0
                                parameters.NetworkKey.KeyBytes.All(a => a == 0xff));      // invalid netkey 1

    public OptionsHandler ReadEnergyScanAll()
    {
        // Unlike ReadEnergyScan, this takes no channel, so there is no range check before sending.
        var result = new OptionsHandler();
        var cmd = MessageFactory.CreateEnergyScanAllRequest();

        SendFrame(cmd, result);

        return result;
    }


    public CommandResult SendWithTimeout(DeviceAddress2 target, ushort timeout)
    {
        // The timeout value goes into the packet itself. It does not change the handler's own
        // timeout.
        CommandResult result = new CommandResult();
        var cmd = MessageFactory.CreateTimeoutCommand(timeout);

        Send(cmd, target.Address, result);

        return result;
    }

    /// <summary>
    /// Provisions a device with IEEE 802.15.4 channel, PAN ID, and a unique network address.
    /// </summary>
    /// <returns></returns>

    private PassThroughHandler FormNetworkInternal
        ( DeviceAddress2 target                // the device to provision
        , Criteria parameters
        , ushort address                // new network address, 65535 means don't change
        , bool activate              // activate the new settings
        , ushort activationTime                // activation time in ms, or 0 to activate now
        , ushort group                // newly assigned group
        , AreaLevel areaLevel
        , FadeSettings fadeSettings
        , Attenuation attenuation
        , ColorSettings colorSettings
        , bool notify              // send the provisionNotification packet
        )
    {
        // Validation comes first, so a Criteria that fails the check throws before a handler
        // exists or anything is sent.
        if (!IsValidParameters(parameters)) throw new Exception(StringTable.Resolve(28713));

        PassThroughHandler result = new PassThroughHandler();
        // Provisioning, join and permit-join handlers in this class all get SetTimeout(6000)
        // before Send. FormNetworkQuick is the one provisioning call that skips it.
        result.SetTimeout(6000);

        // The factory takes activate, activationTime, address and group in a different order from
        // this method's parameters. Keep the two orders matched when editing.
        var cmd = MessageFactory.CreateProvisionCommand(parameters, activate, activationTime, address, group, areaLevel, fadeSettings, attenuation, colorSettings, notify);

        Send(cmd, target.Address, result);
        return result;
    }

    public PassThroughHandler FormNetworkAndWait
        ( DeviceAddress2 target                // the device to provision
        , Criteria parameters
        , ushort address                    // new network address, 65535 means don't change
        , bool activate                      // activate the new settings
        , ushort activationTime = 0                // activation time in ms, or 0 to activate now
        , ushort group = 0                // newly assigned group
        , AreaLevel areaLevel = null
        , FadeSettings fadeSettings = null
        , Attenuation attenuation = null
        , ColorSettings colorSettings = null
        , bool notify = false              // send the provisionNotification packet
        )
    {
        // Checks and sends through FormNetworkInternal, then sleeps a fixed 1000 ms.
        var pp = FormNetworkInternal( target, parameters, address, activate, activationTime, group, areaLevel, fadeSettings, attenuation, colorSettings, notify);

        // This sleep does not wait for the reply. Callers such as PrepareAndScan still wait on the
        // handler after this returns.
        System.Threading.Thread.Sleep(1000);

        return pp;
    }

    private PassThroughHandler FormNetworkWithDelay
        ( DeviceAddress2 target              // the device to provision
        , Criteria parameters
        , ushort address                // new network address, 65535 means don't change
        , bool activate                   // activate the new settings
        , ushort activationTime = 0              // activation time in ms, or 0 to activate now
        , ushort group = 0              // newly assigned group
        , AreaLevel areaLevel = null
        , FadeSettings fadeSettings = null
        , Attenuation attenuation = null
        , ColorSettings colorSettings = null
        , bool notify = false            // send the provisionNotification packet
        )
    {

        // Same check as FormNetworkInternal, but this one builds a join packet rather than a
        // provision packet and sleeps 1000 ms after Send. Its exception text comes from a
        // different string entry.
        if (!IsValidParameters(parameters)) throw new Exception(StringTable.Resolve(28692));

        PassThroughHandler result = new PassThroughHandler();
        result.SetTimeout(6000);

        var cmd = MessageFactory.CreateJoinCommand( parameters, activate, activationTime, address, group, areaLevel, fadeSettings, attenuation, colorSettings, notify);

        Send(cmd, target.Address, result);

        System.Threading.Thread.Sleep(1000);
        return result;
    }

    public PassThroughHandler FormNetworkQuick(Criteria parameters)
    {
        // No IsValidParameters check and no SetTimeout call, unlike the other provisioning paths.
        PassThroughHandler result = new PassThroughHandler();
        // In factory order these arguments are activate = false, activationTime = 0, address = 0
        // and group = 0, followed by four null settings and notify = false.
        var cmd = MessageFactory.CreateProvisionCommand
            ( parameters
            , false     // don't change device state
            , 0         // 0 seconds or milliseconds
            , 0         // don't change address
            , 0         // don't change group
            , null
            , null
            , null
            , null
            , false     // don't send a provisionNotification 
            );

        // Sent with Send to address 0 rather than to a device argument.
        Send(cmd, 0, result);

        return result;
    }

    /// <summary>
    /// Moves activate to the end with a default of true, then forwards to FormNetworkAndWait. The
    /// call therefore blocks for at least the 1000 ms sleep.
    /// </summary>
    [Obsolete("Don't await this! Use the async edition")]
    public PassThroughHandler FormNetworkLegacy
        ( DeviceAddress2 target               // the device to provision
        , Criteria parameters
        , ushort address                   // new network address, 65535 means don't change
        , ushort activationTime = 0                 // activation time in ms, or 0 to activate now
        , ushort group = 0                 // newly assigned group
        , AreaLevel areaLevel = null
        , FadeSettings fadeSettings = null
        , Attenuation attenuation = null
        , ColorSettings colorSettings = null
        , bool notify = false                 // send the provisionNotification packet
        , bool activate = true                // activate the new settings
        )
    {
        return FormNetworkAndWait( target, parameters, address, activate, activationTime, group, areaLevel, fadeSettings, attenuation, colorSettings, notify);
    }


    /// <summary>
    /// This method contains no await. The whole FormNetworkWithDelay call, including its 1000 ms
    /// sleep, runs on the caller's thread before the returned task completes.
    /// </summary>
    public async Task<PassThroughHandler> FormNetworkAsync
        ( DeviceAddress2 target               // the device to provision
        , Criteria parameters
        , ushort address                   // new network address, 65535 means don't change
        , ushort activationTime = 0                 // activation time in ms, or 0 to activate now
        , ushort group = 0                 // newly assigned group
        , AreaLevel areaLevel = null
        , FadeSettings fadeSettings = null
        , Attenuation attenuation = null
        , ColorSettings colorSettings = null
        , bool notify = false                 // send the provisionNotification packet
        , bool activate = true                // activate the new settings
        )
    {
        return FormNetworkWithDelay( target, parameters, address, activate, activationTime, group, areaLevel, fadeSettings, attenuation, colorSettings, notify);
    }



    /// <summary>
    /// Same as FormNetworkAsync, except that activate is always true and the result is returned
    /// directly rather than as a task.
    /// </summary>
    public PassThroughHandler JoinNetwork
        ( DeviceAddress2 target               // the device to provision
        , Criteria parameters
        , ushort address                   // new network address, 65535 means don't change
        , ushort activationTime = 0                 // activation time in ms, or 0 to activate now
        , ushort group = 0                 // newly assigned group
        , AreaLevel areaLevel = null
        , FadeSettings fadeSettings = null
        , Attenuation attenuation = null
        , ColorSettings colorSettings = null
        , bool notify = false)                 // send the provisionNotification packet
    {
        return FormNetworkWithDelay(target, parameters, address, true, activationTime, group, areaLevel, fadeSettings, attenuation, colorSettings, notify);
    }

    /// <summary>
    /// Makes sure the controller matches the given Criteria before scanning. The controller is
    /// reprovisioned when any of these is true: reading its info failed, its Info bytes differ from
    /// NetworkAddress, its Group differs from Channel, or its Port differs from PanId. When all of
    /// them match, it goes straight to the scan.
    /// </summary>
    [Obsolete("Don't await this! Use the async edition")]
    public DeviceRegistry PrepareAndScan
        ( Criteria parameters
        , byte channel = 12
        , ushort panId = 0
        , AreaLevel areaLevel = null
        , FadeSettings fadeSettings = null
        , Attenuation attenuation = null
        , ColorSettings colorSettings = null
        , int listenTime = 200)
    {
        // make sure the controller is pointed at the right pan id
        var adv = GetLocalNodeInfo();
        // Info, Group and Port are read in the condition below, so the reply must have arrived
        // first.
        adv.WaitForCompletion();

        // if we are not pointed at the right pan...we need to point it at the right pan
        if (!CommandStatus.IsSucceeded(adv) || !adv.Info.Bytes.SequenceEqual(parameters.NetworkAddress.Bytes) || adv.Group != parameters.Channel || adv.Port != parameters.PanId)
        {
            // set the controller cfg
            PassThroughHandler cmd_result;

            // Targets address 0, the same address GetLocalNodeInfo just queried, so the node whose
            // info was read is the one reprovisioned.
            DeviceAddress2 g = new DeviceAddress2() { Address = 0 };
            // Sends address 0 and activate = false, with activationTime and group left at 0.
            // FormNetworkAndWait has already slept 1000 ms before returning.
            cmd_result = FormNetworkAndWait(g, parameters, 0, false);
            cmd_result.WaitForCompletion();

            // A provisioning failure is reported through a registry completed with that status, so
            // callers only ever see a DeviceRegistry.
            if (cmd_result.Status.oblaniaStatus != ProtocolEnums.OblaniaStatusCode.Success)
            {
                DeviceRegistry result = new DeviceRegistry();
                result.Complete2(cmd_result.Status);
                return result;
            }

            // This extra pause runs only after a reprovision. A controller that already matches is
            // scanned at once.
            System.Threading.Thread.Sleep(LongTimeoutMs);
        }

        // The scan gets no advert callback and a retry delay of 0.
        return ReadDeviceVerified(channel, panId, areaLevel, fadeSettings, attenuation, colorSettings, listenTime, null, 0);
    }

    /// <summary>
    /// Async form of PrepareAndScan, with the extra quick flag passed through to the scan. The
    /// failure registry here is built with listenTime and a null callback, while the blocking
    /// version uses the parameterless constructor.
    /// </summary>
    public async Task<DeviceRegistry> PrepareAndScanAsync
        ( Criteria parameters
        , byte channel = 12
        , ushort panId = 0
        , AreaLevel areaLevel = null
        , FadeSettings fadeSettings = null
        , Attenuation attenuation = null
        , ColorSettings colorSettings = null
        , int listenTime = 200
        , bool quick = false)
    {

        // make sure the controller is pointed at the right pan id
        var adv = GetLocalNodeInfo();
        // The node info must be awaited before its fields are compared.
        await adv.WaitAsync();

        // if we are not pointed at the right pan...we need to point it at the right pan
        if (!CommandStatus.IsSucceeded(adv) || !adv.Info.Bytes.SequenceEqual(parameters.NetworkAddress.Bytes) || adv.Group != parameters.Channel || adv.Port != parameters.PanId)
        {
            // set the controller cfg
            PassThroughHandler cmd_result;

            DeviceAddress2 g = new DeviceAddress2() { Address = 0 };
            // FormNetworkAndWait is synchronous, so its 1000 ms sleep blocks the current thread
            // even inside this async method.
            cmd_result = FormNetworkAndWait(g, parameters, 0, false);

            await cmd_result.WaitAsync();

            if (cmd_result.Status.oblaniaStatus != ProtocolEnums.OblaniaStatusCode.Success)
            {
                var result = new DeviceRegistry(listenTime, (Action<DeviceAddress2>)null);

                result.Complete2(cmd_result.Status);
                return result;
            }

            // Thread.Sleep rather than Task.Delay, so the LongTimeoutMs pause also holds the
            // current thread.
            Thread.Sleep(LongTimeoutMs);
        }

        return await ReadDeviceVerifiedAsync(channel, panId, areaLevel, fadeSettings, attenuation, colorSettings, listenTime, quick);
    }

    private PassThroughHandler SetPermitJoinInternal
        ( DeviceAddress2 target               // the device to activate
        , bool apply
        , bool active
        , ushort activationTime = 0              // activation time in ms, or 0 to activate now
        , AreaLevel areaLevel = null
        , FadeSettings fadeSettings = null
        , Attenuation attenuation = null
        , ColorSettings colorSettings = null
        )
    {
        // The factory takes activationTime, active, apply, while this method takes apply, active.
        // Keep the two orders matched when editing.
        PassThroughHandler result = new PassThroughHandler();
        result.SetTimeout(6000);

        var cmd = MessageFactory.CreatePermitJoinCommand( activationTime, active, apply, areaLevel, fadeSettings, attenuation, colorSettings);

        Send(cmd, target.Address, result);
        return result;
    }

    /// <summary>
    /// Activates or deactivates a device that has already been provisioned, without having to reprovision it
    /// </summary>
    /// <returns></returns>
    private PassThroughHandler SetJoinPolicyInternal
        ( DeviceAddress2 target               // the device to set activate
        , bool apply
        , bool active
        , ushort activationTime = 0          // activation time in ms, or 0 to activate now
        , AreaLevel areaLevel = null
        , FadeSettings fadeSettings = null
        , Attenuation attenuation = null
        , ColorSettings colorSettings = null
        )
    {
        // Same shape as SetPermitJoinInternal, but builds a join-policy packet. Only
        // SetJoinPermissionFor calls it, and always with apply = true.
        PassThroughHandler result = new PassThroughHandler();
        result.SetTimeout(6000);

        var cmd = MessageFactory.CreateJoinPolicyCommand( activationTime, active, apply, areaLevel, fadeSettings, attenuation, colorSettings);

        Send(cmd, target.Address, result);
        return result;
    }
    public PassThroughHandler EnablePermitJoin()
    {
        // Sends the permit-join packet to the controller with activationTime 0, active = true and
        // apply = false. No setting objects are included.
        PassThroughHandler cmd_result = new PassThroughHandler();
        cmd_result.SetTimeout(6000);
        var cmd = MessageFactory.CreatePermitJoinCommand(0
            , true
            , false
            , null
            , null
            , null
            , null
        );

        SendCommand(cmd, cmd_result, 12);

        return cmd_result;
    }

    public CommandResult ClearPermitJoin()
    {
        // The three ClearPermitJoin calls build the same packet and differ only in where it goes:
        // the controller through SendCommand, one device through Send, or address 0 through Send.
        CommandResult cmd_result = new CommandResult();
        var cmd = MessageFactory.CreateClearPermitJoinCommand();

        SendCommand(cmd, cmd_result, 12);

        return cmd_result;
    }

    public CommandResult ClearPermitJoinFor(DeviceAddress2 target)
    {
        CommandResult cmd_result = new CommandResult();
        var cmd = MessageFactory.CreateClearPermitJoinCommand();

        Send(cmd, target.Address, cmd_result);

        return cmd_result;
    }

    public CommandResult ClearPermitJoinBroadcast()
    {
        CommandResult cmd_result = new CommandResult();
        var cmd = MessageFactory.CreateClearPermitJoinCommand();

        Send(cmd, 0, cmd_result);

        return cmd_result;
    }

    public CommandResult SendNetworkSettings(Criteria parameters)
    {
        // Network settings sent to the controller. SendNetworkSettingsBroadcast sends the same
        // packet with Send to address 0.
        CommandResult cmd_result = new CommandResult();
        var cmd = MessageFactory.CreateNetworkSettingsCommand(parameters);

        SendCommand(cmd, cmd_result, 12);

        return cmd_result;
    }

    public CommandResult SendNetworkSettingsBroadcast(Criteria parameters)
    {
        CommandResult cmd_result = new CommandResult();
        var cmd = MessageFactory.CreateNetworkSettingsCommand(parameters);

        Send(cmd, 0, cmd_result);

        return cmd_result;
    }

    public CommandResult RequestChildInfo(DeviceAddress2 target)
    {
        // Sends a child-info request to the target. ReadChildren below uses a different request
        // and handler type.
        CommandResult cmd_result = new CommandResult();
        var cmd = MessageFactory.CreateChildInfoRequest();

        Send(cmd, target.Address, cmd_result);

        return cmd_result;
    }

    /// <summary>
    /// Activates or sets a device to inactive based on the active parameter
    /// </summary>
    /// <returns></returns>
    public PassThroughHandler SetJoinPermission
        ( DeviceAddress2 target         // optional address. 65535 means send to all.
        , bool active
        , ushort activationTime = 0        // activation time in ms, or 0 to activate now
        , AreaLevel areaLevel = null
        , FadeSettings fadeSettings = null
        , Attenuation attenuation = null
        , ColorSettings colorSettings = null
        , bool apply = true)
    {
        // Moves apply to the end with a default of true, then forwards everything else unchanged
        // to SetPermitJoinInternal.
        return SetPermitJoinInternal(target, apply, active, activationTime, areaLevel, fadeSettings, attenuation, colorSettings);
    }


    public PassThroughHandler EnableJoinWindow
        ( bool apply
        , bool active
        , ushort activationTime = 0
        , AreaLevel areaLevel = null
        , FadeSettings fadeSettings = null
        , Attenuation attenuation = null
        , ColorSettings colorSettings = null
        )
    {
        // Builds the same permit-join packet as SetPermitJoinInternal, but always sends it to the
        // controller through SendCommand, with no device argument.
        PassThroughHandler cmd_result = new PassThroughHandler();
        cmd_result.SetTimeout(6000);
        var cmd = MessageFactory.CreatePermitJoinCommand( activationTime, active, apply, areaLevel, fadeSettings, attenuation, colorSettings);

        SendCommand(cmd, cmd_result, 12);

        return cmd_result;
    }

    public PassThroughHandler SetJoinPermissionFor(DeviceAddress2 target, bool active, ushort activationTime = 0,
                AreaLevel areaLevel = null,
                FadeSettings fadeSettings = null,
                Attenuation attenuation = null,
                ColorSettings colorSettings = null)
    {
        // Uses the join-policy packet, not the permit-join packet, and always passes apply = true.
        return SetJoinPolicyInternal(target, true, active, activationTime, areaLevel, fadeSettings, attenuation, colorSettings);
    }

    /// <summary>
    /// Sends a permit-join packet with apply = false and active = false to address 0, and stops if
    /// that fails. After that it either returns at once when skipScan is true, or sleeps
    /// LongTimeoutMs and scans. With skipScan = true the first packet is still sent and waited on.
    /// </summary>
    [Obsolete("Don't await this! Use the async edition")]
    public DeviceRegistry ScanForNetworks
        ( byte channel = 12
        , ushort panId = 0
        , AreaLevel areaLevel = null
        , FadeSettings fadeSettings = null
        , Attenuation attenuation = null
        , ColorSettings colorSettings = null
        , int listenTime = 200
        , Action<DeviceAddress2> onAdvert = null
        , int retryDelay = 0
        , bool skipScan = false)
    {
        // but first, send an empty provision to ensure the padding list gets emptied - bugfix for wirepas
        CommandResult cmd_result;
        // Assigned only in the two early-return branches. The scan path returns
        // ReadDeviceChecked's registry directly.
        DeviceRegistry result;

        DeviceAddress2 device = new DeviceAddress2() { Address = 0 };
        // The omitted arguments default to activationTime 0 and null setting objects.
        cmd_result = SetPermitJoinInternal(device, false, false);
        cmd_result.WaitForCompletion();

        if (cmd_result.Status.oblaniaStatus != ProtocolEnums.OblaniaStatusCode.Success)
        {
            // A failure of the first packet comes back as a registry completed with that status,
            // matching the shape of a successful scan result.
            result = new DeviceRegistry(listenTime, (Action<DeviceAddress2>)null);
            result.Complete2(cmd_result.Status);
            return result;
        }

        if (skipScan == true)
        {
            result = new DeviceRegistry(listenTime, (Action<DeviceAddress2>)null);
            // A skipped scan is reported as success with no devices gathered. The 0 is passed to
            // OblaniaStatus as given.
            result.Complete2(new OblaniaStatus(ProtocolEnums.OblaniaStatusCode.Success, 0));
            return result;
        }

        System.Threading.Thread.Sleep(LongTimeoutMs);

        // The advert callback and retry delay are used only here, in the scan itself.
        return ReadDeviceChecked(channel, panId, areaLevel, fadeSettings, attenuation, colorSettings, listenTime, onAdvert, retryDelay);
    }

    public async Task<DeviceRegistry> ScanForNetworksAsync
        ( byte channel = 12
        , ushort panId = 0
        , AreaLevel areaLevel = null
        , FadeSettings fadeSettings = null
        , Attenuation attenuation = null
        , ColorSettings colorSettings = null
        , int listenTime = 200
        , Action<DeviceAddress2> onAdvert = null
        , int retryDelay = 0
        , bool skipScan = false)
    {
        // but first, send an empty provision to ensure the padding list gets emptied - bugfix for wirepas
        CommandResult cmd_result;

        // Same first packet as ScanForNetworks. Its handler is awaited rather than blocked on.
        DeviceAddress2 device = new DeviceAddress2() { Address = 0 };
        cmd_result = SetPermitJoinInternal(device, false, false);
        await cmd_result.WaitAsync();   // throws on communication error

        if (cmd_result.Status.oblaniaStatus != ProtocolEnums.OblaniaStatusCode.Success)
        {
            var rslt = new DeviceRegistry(listenTime, (Action<DeviceAddress2>)null);
            rslt.Complete2(cmd_result.Status);
            return rslt;
        }

        // Checked only after the first packet has succeeded, as in the blocking version.
        if (skipScan == true)
        {
            var rslt = new DeviceRegistry(listenTime, (Action<DeviceAddress2>)null);
            rslt.Complete2(new OblaniaStatus(ProtocolEnums.OblaniaStatusCode.Success, 0));
            return rslt;
        }

        // Thread.Sleep, so this pause blocks the current thread even though the method is async.
        System.Threading.Thread.Sleep(LongTimeoutMs);

        return await ReadDeviceCheckedAsync(channel, panId, areaLevel, fadeSettings, attenuation, colorSettings, listenTime, onAdvert, retryDelay);
    }

    /// <summary>
    /// Compares Address values one by one and returns true at the first match. An empty Devices
    /// list returns false.
    /// </summary>
    private bool ContainsAddress(DeviceAddress2 device, DeviceRegistry registry)
    {
        foreach (DeviceAddress2 n in registry.Devices)
        {
            if (n.Address == device.Address) return true;
        }
        return false;
    }

    #endregion

    #region nrpc functions

    [Obsolete("Don't await this! Use the async edition")]
    public CommandResult SendToNode
                (DeviceAddress2 target
                , bool active                        // these are for debugging - can the POI still talk with this device
                , AreaLevel areaLevel = null
                , FadeSettings fadeSettings = null
                , Attenuation attenuation = null
                , ColorSettings colorSettings = null)
    {
        // Every send below goes through Gateway, so a null Gateway is rejected before any packet
        // is built.
        if (Gateway == null)
        {
            throw new ProtocolException(StringTable.Resolve(28843));
        }

        // A nonzero target first gets a running-mode packet. Address 0 skips this step and goes
        // straight to the broadcast below.
        if (target.Address != 0)
        {
            // set running mode
            var result = new DataResponseHandler2();
            Logger.Instance.Write(StringTable.Resolve(28809), new object[0]);
            var mode_cmd = MessageFactory.CreateRunningModeCommand();

            // Gateway routes by EUI-64, so the numeric Address is converted first. The main
            // command below does the same conversion.
            OblaniaEUI64 t = ByteCodec.EuiFromUInt64(target.Address);

            // The last argument is false for the running-mode packet, while the main unicast below
            // passes true.
            Gateway.SendToGroup(mode_cmd, 0xffff, t, result, false);
            result.WaitForCompletion();

            // If the running-mode step fails, its handler is returned and the permit-join packet
            // is never sent.
            if (result.Status.oblaniaStatus != ProtocolEnums.OblaniaStatusCode.Success)
            {
                return result;
            }
        }

        // now run the command

        var cmd_result = new OblaniaStatusResponseHandler();
        // Permit-join with activationTime 30, the given active flag and apply = false. No Criteria
        // check is made on this path.
        var cmd = MessageFactory.CreatePermitJoinCommand
            ( 30
            , active
            , false
            , areaLevel
            , fadeSettings
            , attenuation
            , colorSettings
        );

        // Address 0 goes to the coordinator. Any other address is sent to that one device.
        if (target.Address == 0)
        {
            Gateway.SendToCoordinator(cmd, cmd_result);   // broadcast
        }
        else
        {
            OblaniaEUI64 ke = ByteCodec.EuiFromUInt64(target.Address);
            Gateway.SendToGroup(cmd, 0xffff, ke, cmd_result, true);   // unicast
        }

        // This handler is returned without waiting, so the caller must wait on it before reading
        // Status.
        return cmd_result;
    }

    public async Task<CommandResult> SendToNodeAsync
                ( DeviceAddress2 target
                , bool active                        // these are for debugging - can the POI still talk with this device
                , AreaLevel areaLevel = null
                , FadeSettings fadeSettings = null
                , Attenuation attenuation = null
                , ColorSettings colorSettings = null
                )
    {

        // Same two-step flow as SendToNode, but here both handlers are awaited before returning.
        if (target.Address != 0x00)
        {
            // set running mode
            var result = new DataResponseHandler2();
            Logger.Instance.Write(StringTable.Resolve(28872), new object[0]);
            var mode_cmd = MessageFactory.CreateRunningModeCommand();

            OblaniaEUI64 t = ByteCodec.EuiFromUInt64(target.Address);

            Gateway.SendToGroup(mode_cmd, 0xffff, t, result, false);
            await result.WaitAsync();      // wait for the running mode command to respond

            if (result.Status.oblaniaStatus != ProtocolEnums.OblaniaStatusCode.Success)
            {
                return result;
            }

        }


        // now run the command

        var cmd_result = new DataResponseHandler2();
        var cmd = MessageFactory.CreatePermitJoinCommand
            ( 30
            , active
            , false
            , areaLevel
            , fadeSettings
            , attenuation
            , colorSettings
        );

        if (target.Address == 0x00)
        {
            Gateway.SendToCoordinator(cmd, cmd_result);   // broadcast
        }
        else
        {
            OblaniaEUI64 ke = ByteCodec.EuiFromUInt64(target.Address);
            Gateway.SendToGroup(cmd, 0xffff, ke, cmd_result, true);   // unicast
        }

        // Awaited here, so the returned handler has already completed.
        await cmd_result.WaitAsync();

        return cmd_result;
    }


    /// <summary>
    /// Queries a device return its manufacturer specific data
    /// </summary>
    /// <param name="target"></param>
    /// <returns></returns>

    public AddressHandler GetNodeInfo(DeviceAddress2 target)
    {
        // Logs, then sends a node-info request to the target. The reply is read from the
        // AddressHandler once it completes.
        AddressHandler result = new AddressHandler();
        Logger.Instance.Write(StringTable.Resolve(28901), new object[0]);
        var cmd = MessageFactory.CreateNodeInfoRequest();

        Send(cmd, target.Address, result);
        return result;
    }

    /// <summary>
    /// Asks address 0 for its node info. PrepareAndScan compares this reply's Info, Group and Port
    /// with its Criteria.
    /// </summary>
    public AddressHandler GetLocalNodeInfo()
    {
        DeviceAddress2 device = new DeviceAddress2();
        device.Address = 0;
        return GetNodeInfo(device);
    }

    public CommandResult SendWithPriority(DeviceAddress2 target, byte priority)
    {
        var cmd_result = new CommandResult();
        // The priority byte goes into the packet, which is sent to the given device.
        var cmd = MessageFactory.CreatePriorityCommand(priority);

        Send(cmd, target.Address, cmd_result);
        return cmd_result;
    }

    public CommandResult SendWithPriorityBroadcast(byte priority)
    {
        var cmd_result = new CommandResult();
        var cmd = MessageFactory.CreatePriorityCommand(priority);

        // Despite its name, this goes to the controller through SendCommand, not with Send to
        // address 0.
        SendCommand(cmd, cmd_result, 12);
        return cmd_result;
    }

    public ByteValueHandler ReadNeighbors(DeviceAddress2 target)
    {
        // Each read request below has its own handler type. The caller must wait on the handler
        // before reading its result.
        var cmd_result = new ByteValueHandler();
        var cmd = MessageFactory.CreateNeighborsRequest();

        Send(cmd, target.Address, cmd_result);
        return cmd_result;
    }

    public RoutesHandler ReadRoutes(DeviceAddress2 target)
    {
        var cmd_result = new RoutesHandler();
        var cmd = MessageFactory.CreateRoutesRequest();

        Send(cmd, target.Address, cmd_result);
        return cmd_result;
    }

    public ShortValueHandler ReadChildren(DeviceAddress2 target)
    {
        var cmd_result = new ShortValueHandler();
        var cmd = MessageFactory.CreateChildrenRequest();

        Send(cmd, target.Address, cmd_result);
        return cmd_result;
    }

    public ProvisioningStateHandler ReadBindings(DeviceAddress2 target)
    {
        var cmd_result = new ProvisioningStateHandler();
        var cmd = MessageFactory.CreateBindingsRequest();

        Send(cmd, target.Address, cmd_result);
        return cmd_result;
    }

    public EuiAddressHandler ReadDiagnostics(DeviceAddress2 target)
    {
        var cmd_result = new EuiAddressHandler();
        var cmd = MessageFactory.CreateDiagnosticsRequest();

        Send(cmd, target.Address, cmd_result);
        return cmd_result;
    }

    /// <summary>
    /// Reads a settings file (XML format) and returns the object so you can use it for re-provisioning
    /// </summary>
    /// <param name="file_name"></param>
    /// <returns></returns>
    public Criteria LoadSettingsFile(string file_name)
    {
        // The serializer is built for Criteria, the same type that the provisioning calls check
        // with IsValidParameters.
        XmlSerializer serializer = new XmlSerializer(typeof(Criteria));
        // The reader is opened outside the try, so a missing or unreadable file throws to the
        // caller instead of returning null.
        using (StreamReader reader = new StreamReader(file_name))
        {
            try
            {
                // A deserialization failure is caught, logged with its message, and returns null.
                // Callers must check for null before passing the result to the provisioning
                // methods, whose validation would fail on a null Criteria.
                return (Criteria)serializer.Deserialize(reader);
            }
            catch (Exception e)
            {
                Logger.Instance.Write(StringTable.Resolve(30366) + e.Message, new object[0]);
                return null;
            }
        }
    }

    public CommandResult SendPolicy(DeviceAddress2 target, PolicySettings policy)
    {
        var cmd_result = new CommandResult();
        Packet2 cmd;

        // The policy object is turned into a packet by the factory, which is then sent to the
        // target.
        cmd = MessageFactory.CreatePolicyCommand(policy);

        Send(cmd, target.Address, cmd_result);

        return cmd_result;
    }


    /// <summary>
    /// Sets the selected interface
    /// </summary>
    public DeviceListHandler SendInterfaceType(DeviceAddress2 target, ProtocolEnums.InterfaceType interfaceType)
    {
        // Returns a DeviceListHandler rather than a plain CommandResult for this setting.
        DeviceListHandler cmd_result = new DeviceListHandler();
        var cmd = MessageFactory.CreateInterfaceTypeCommand(interfaceType);
        Send( cmd, target.Address, cmd_result);

        return cmd_result;
    }

    public DeviceListHandler SendInterfaceTypeDefault(DeviceAddress2 target)
    {
        // Fills in CcConfigBleIFName as the interface type and forwards to SendInterfaceType.
        return SendInterfaceType(target, ProtocolEnums.InterfaceType.CcConfigBleIFName);
    }


    public DescriptorHandler ReadDescriptor(RoutedMessage message)
    {
        DescriptorHandler cmd_result = new DescriptorHandler();
        // The request is built from the routed message together with Config.
        var cmd = MessageFactory.CreateDescriptorRequest(message, Config);

        // Uses SendRequest with the message for routing, rather than Send to an address.
        SendRequest(message, cmd, cmd_result);

        return cmd_result;
    }

    #endregion
}
