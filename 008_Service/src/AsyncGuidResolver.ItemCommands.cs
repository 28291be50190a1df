/*
 * Runs per-device work for touchpanel and keypad items: a timed rule check with optional deletion,
 * pushing network settings, pushing a connection target to many devices at once, and recalling the
 * active scene. SendPingResponse and SceneUpdate open a direct session on the shared config and
 * build a message header from the item's device key. They send one request, await its pending
 * response, and treat any status other than KS_SUCCESS as a DeviceOperationException. Lower-level
 * failures are rewrapped so callers get errors tied to the failing item.
 */
using LampProtocol = EnumCodec;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;

public partial class AsyncGuidResolver : IStateTracker
{
    /// <summary>
    /// Runs the rule check for a pending item and removes it from newer keypads afterwards.
    /// </summary>
    /// <param name="item">The item to process.</param>
    /// <param name="collectedIds">The identifiers gathered while checking.</param>
    /// <returns>A task object representing the work.</returns>
    private async Task ProcessPendingItem(DeviceItem item, List<Guid> collectedIds)
    {
        // The telemetry scope is disposed when the block exits, including when one of the catch
        // clauses rethrows.
        using (TelemetryManager.Instance.BeginScope(ResourceStrings.Get(32353) + item.Name))
        {
            try
            {
                // Times the rule check. The elapsed seconds are logged only when the check
                // finishes without throwing.
                var timer = new Stopwatch();
                timer.Start();
                LogManager.Current.Info(ResourceStrings.Get(32470) + item.Name);

                await ApplyCheckAsync(FirstRuleItem(item), GetRuleSet(item), collectedIds);

                timer.Stop();
                LogManager.Current.Info(ResourceStrings.Get(32371), item.Name, timer.Elapsed.TotalSeconds);

                // Deletion happens only for keypads that pass this version check; other items are
                // left in place.
                if (DeviceVersionExtensions.KeypadMeetsV1_16_1(item))
                {
                    await DeleteAsync(item);
                }

                LogManager.Current.Info(ResourceStrings.Get(32166) + item.Name);
            }
            catch (DeviceOperationException ex)
            {
                // A DeviceOperationException keeps its own error list and is simply attached to
                // the item.
                throw new ItemProcessingException(item, ex);
            }
            catch (Exception ex)
            {
                // Any other exception is turned into a DeviceError carrying its message and stack
                // trace, so callers see one exception shape for every failure.
                throw new ItemProcessingException(item, new DeviceOperationException(new DeviceError<Device>(item, ResourceStrings.Get(32132) + ex.Message + ResourceStrings.Get(28044) + ex.StackTrace, "")));
            }
        }
    }

    /// <summary>
    /// Sends the network settings of the touchpanel to it.
    /// </summary>
    /// <param name="item">The touchpanel to configure.</param>
    /// <param name="rebindRequired">Whether a follow-up command is sent after the settings.</param>
    /// <returns>A task object representing the work.</returns>
    private async Task SendPingResponse(DeviceItem item, bool rebindRequired)
    {
        var address = new IPAddress (0);
        var mask = new IPAddress (0);
        var gateway = new IPAddress (0);
        var useStaticAddress = item.UseStaticAddress;
        if (useStaticAddress)
        {
            // Parse throws on malformed or null text. That happens before the lock is taken, so
            // there is nothing to release.
            address = IPAddress.Parse (item.StaticAddress);
            mask = IPAddress.Parse (item.SubnetMask);
            gateway = IPAddress.Parse (item.GatewayAddress);
        }
        // The lock is held for the whole exchange; the finally block releases it even when a
        // status check throws.
        await config.SetLockAsync (item, true, false);
        try
        {
        var session = config.OpenSession (item, AccessModes.Direct);

        var header = new MessageHeader (DeviceProtocolHelpers.ToDeviceKey (item), 0, 0, MessageInterfaceKind.OBLANIA_MESSAGE_INTERFACE.TP_THREE_WIRE);

        var response = session.SendNetworkConfig (header, LampProtocol.TNetworkInterfaceType.STATIC, !useStaticAddress, BitConverter.ToUInt32 (address.GetAddressBytes (). Reverse ().ToArray (), 0), BitConverter.ToUInt32 (gateway.GetAddressBytes (). Reverse ().ToArray (), 0), BitConverter.ToUInt32 (mask.GetAddressBytes (). Reverse ().ToArray (), 0));
        await response.WaitAsync ();
        // A rejected configuration stops here, so the follow-up command is never sent.
        if (response.Status.oblaniaStatus != LampProtocol.OblaniaStatusCode.KS_SUCCESS)
        {
            throw new DeviceOperationException (new ProtocolError<Device> (item, ResourceStrings.Get (32247) + response.Status.oblaniaStatus.ToString ()));
        }

        if (rebindRequired)
        {
            // The follow-up goes out only after the settings were accepted, with an empty payload.
            var clearResponse = session.SendCommand (header, 0x05, new byte[0]);
            await clearResponse.WaitAsync ();
            if (clearResponse.Status.oblaniaStatus != LampProtocol.OblaniaStatusCode.KS_SUCCESS)
            {
                throw new DeviceOperationException (new ProtocolError<Device> (item, ResourceStrings.Get (32215) + clearResponse.Status.oblaniaStatus.ToString ()));
            }
        }
        }
        finally
        {
        await config.SetLockAsync (item, false, false);
        }
    }

    /// <summary>
    /// Sends the connection target to all touchpanels in collection.
    /// </summary>
    /// <param name="devices">Collection of touchpanels to be updated</param>
    /// <param name="includeDisabled">Flag passed on with the connection target</param>
    private async Task SendGetProcessor(IEnumerable<DeviceItem> devices, bool includeDisabled)
    {
        var connectionMode = ResourceStrings.Get (32008);
        // The connection mode is picked by comparing the controller's role against a resource
        // string.
        if (config.Controller.Settings.Role != ResourceStrings.Get (32025))
        {
            connectionMode = ResourceStrings.Get (32110);
        }

        // Every device receives the same port and the same two 10000 values.
        ushort port = 8883;
        var responsesByDevice = new Dictionary<DeviceItem, PendingResponse> ();
        foreach (var device in devices)
        {
            // All requests are issued before any is awaited, so they run concurrently. A device
            // listed twice keeps only its later pending response.
            responsesByDevice [device] = config[device].ConfigureConnection (DeviceProtocolHelpers.ToShadeMessage (device), includeDisabled, connectionMode, port, 10000u, 10000u);
        }

        // Waits for every response to finish before any status is inspected.
        await Task.WhenAll (responsesByDevice.Values.Select<PendingResponse, Task> (GetTask).ToArray ());

        // Failures from all devices are gathered and thrown together, rather than stopping at the
        // first one.
        var errors = responsesByDevice.Where (HasPendingStatus).Select (ToEnvelope).Cast<DeviceResult<Device>> ().ToList ();
        if ( errors.Any () )
        {
            throw new DeviceOperationException (errors);
        }
    }

    /// <summary>
    /// This method can be used to recall the active scene on a touchpanel
    /// </summary>
    /// <param name="item">The object representing the touchpanel to be synced.</param>
    /// <param name="applyRuleSet">Whether the rule set is applied and the touchpanel locked first.</param>
    /// <returns>A task object representing the work.</returns>
    private async Task SceneUpdate(DeviceItem item, bool applyRuleSet)
    {
        try
        {
            // Items that fail this version check make the method return without sending anything.
            if (DeviceVersionExtensions.KeypadMeetsV1_14D (item))
            {
                var configRecord = FirstRuleItem (item);
                // The item's four scene settings are copied onto the rule record before it is
                // loaded, so the load uses the current values.
                configRecord.RecallActiveScene = item.ActiveScene;
                configRecord.PlayCurrentScene = item.PlayCurrentScene;
                configRecord.VerifyTouchpanel = item.VerifyTouchpanel;
                configRecord.RecallProcessorMemory = item.RecallProcessorMemory;
                await ((ChildLoader)configRecord).LoadAsync (default(CancellationToken));

                if (applyRuleSet)
                {
                    await GetRuleSet (item).ApplyAsync (default(CancellationToken));
                }

                if (applyRuleSet)
                {
                    await config.SetLockAsync (item, true, false);
                }

                var session = config.OpenSession (item, AccessModes.Direct);
                var header = new MessageHeader (DeviceProtocolHelpers.ToDeviceKey (item), 0, 0, MessageInterfaceKind.OBLANIA_MESSAGE_INTERFACE.TP_THREE_WIRE);

                // The active scene is sent as a single-byte payload. A value Convert.ToByte cannot
                // fit throws, and the catch below wraps it.
                var pendingCall = session.SendCommand (header, 0x27, new[] { Convert.ToByte (item.ActiveScene) });

                await pendingCall.WaitAsync ();
                if (pendingCall.Status.oblaniaStatus != LampProtocol.OblaniaStatusCode.KS_SUCCESS)
                {
                    throw new DeviceOperationException (new ProtocolError<Device> (item, pendingCall.Status.oblaniaStatus.ToString ()));
                }
            }
        }
        catch (Exception ex)
        {
            // Every exception is rewrapped here, including the DeviceOperationException from the
            // status check. The ProtocolError detail then survives only in the message text.
            throw new DeviceOperationException (new DeviceError<Device> (item, ResourceStrings.Get (32239) + ex.Message + ResourceStrings.Get (28044) + ex.StackTrace, ""));
        }
    }
}
