/*
 * Keeps a hub device's stored sync timestamp in step with a local group's and runs related device
 * tasks. ReportSyncAsync picks an online hub for the shared contentGroup and sends it the current
 * clock time through TryImportAsync. On success it records that time as the group's SyncTimestamp
 * and logs an event. ConfirmStatusAsync reads the hub's timestamp back and compares it with a
 * project's local value to report synced, not synced or unknown. CollectDependenciesAsync uploads
 * and then verifies dependency links, and RunPollingAsync pings a session's connection until
 * cancelled.
 */
using LampProtocol = EnumCodec;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using com.oblania.API.Interfaces;
using Oblania.Data;
using Oblania.Types;
using Oblania.Controller;
using Oblania.Utils;

internal partial class CacheLoader : IPublisherService
{
    private async Task InitializeAsync (CacheContext request, AlarmEntry value, ItemGroup context)
    {
        // SaveChanges runs only after the notification completes, so an exception from
        // NotifyRecordAsync leaves the changes unsaved.
        await NotifyRecordAsync (request, value, context);

        request.SaveChanges ();
    }

    private async Task<SyncConfirmation> ConfirmStatusAsync (Project context)
    {
        // A connection failure here is swallowed; the connection is checked again below, where it
        // yields HubCommunicationFailed.
        try
        {
            if ((context.Hub is DeviceItem) && !module.IsConnected (context.Hub))
            {
                await module.ConnectAsync (context.Hub.Address, true);
            }
        }
        catch
        {
        }

        SyncConfirmation result = new SyncConfirmation ();

        // With no local timestamp there is nothing to compare, so the project counts as synced.
        if (string.IsNullOrEmpty (context.SyncTimestamp))
        {
            result.Status = SyncConfirmation.SyncConfirmationStatus.Synced;

            return result;
        }

        // A missing or offline hub is also reported as synced rather than as a failure.
        if ((context.Hub == null) || (context.Hub.State != Device.DeviceState.Online))
        {
            result.Status = SyncConfirmation.SyncConfirmationStatus.Synced;

            return result;
        }

        if ((context.Hub is DeviceItem) && !module.IsConnected (context.Hub))
        {
            result.Status = SyncConfirmation.SyncConfirmationStatus.HubCommunicationFailed;

            return result;
        }

        ItemSnapshot storeItem = module[context.Hub].SendQuery (DeviceProtocolHelpers.ToDeviceMessage (context.Hub));

        await storeItem;

        result.Hub = context.Hub;

        string remoteHash;

        // Label and Detail are filled only when the query succeeds; a failed query returns Unknown
        // with just Hub set.
        if (ResponseChecks.Succeeded (storeItem))
        {
            remoteHash    = storeItem.Timestamp;
            result.Label  = context.SyncTimestamp;
            result.Detail = remoteHash;
        }
        else
        {
            result.Status = SyncConfirmation.SyncConfirmationStatus.Unknown;

            return result;
        }

        // Exact string comparison: local "A" and remote "A" give Synced, and any other remote
        // value gives NotSynced.
        if (remoteHash == context.SyncTimestamp)
        {
            result.Status = SyncConfirmation.SyncConfirmationStatus.Synced;

            return result;
        }

        result.Status = SyncConfirmation.SyncConfirmationStatus.NotSynced;

        return result;
    }

    private async Task<bool> ReportSyncAsync (EventLog eventLogger, bool forceRefresh)
    {
        // One timestamp string serves as the value sent to the hub, the value saved on success and
        // the time shown in both log messages.
        string timestamp = SystemClock.Now.ToString ();

        bool wasReset = false;

        // A missing or offline hub is replaced by a fresh lookup, and wasReset then forces a full
        // store below.
        if ((contentGroup.Hub == null) || (contentGroup.Hub.State != Device.DeviceState.Online))
        {
            contentGroup.Hub = contentGroup.FindHub ();
            wasReset = true;
        }

        // With no hub available the method returns true and logs nothing.
        if (contentGroup.Hub == null)
        {
            return true;
        }

        string successMessage = string.Format (ResourceStrings.Get (18090), timestamp, contentGroup.Hub.Name, Environment.MachineName);
        string failureMessage = string.Format (ResourceStrings.Get (18173), timestamp, contentGroup.Hub.Name, Environment.MachineName);

        bool imported;

        // An empty previous timestamp is sent when none is recorded, when a refresh is forced or
        // when the hub was just replaced.
        if ((contentGroup.SyncTimestamp == null) || forceRefresh || wasReset)
        {
            imported = await TryImportAsync (timestamp, contentGroup.Hub, "");
        }
        else
        {
            imported = await TryImportAsync (timestamp, contentGroup.Hub, contentGroup.SyncTimestamp);
        }

        if (imported)
        {
            // The timestamp is saved only on success, so after a failure the old value is passed
            // again on the next call.
            contentGroup.SyncTimestamp = timestamp;
            eventLogger.Record (EventCatalog.EventTypes.SyncStatus, successMessage, contentGroup, null);

            return true;
        }

        eventLogger.Record (EventCatalog.EventTypes.SyncStatus, failureMessage, contentGroup, null);

        return false;
    }

    private async Task<bool> TryImportAsync (string expectedHash, Device item, string storeTimestamp)
    {
        // The store request goes through TaskRunner.RunWithRetry with 3 and 0 as arguments. It
        // counts as success only when both the protocol status and the store result report
        // success.
        StoreQueryResult storeResponse = await TaskRunner.RunWithRetry<StoreQueryResult>
            (
                module[item],
                () => module[item].SendStore (DeviceProtocolHelpers.ToDeviceMessage (item), expectedHash, storeTimestamp),
                3,
                0
            );

        return (storeResponse.Status.oblaniaStatus == LampProtocol.OblaniaStatusCode.success)
            && (storeResponse.ResultValue == LampProtocol.StoreTimestampResponseStatus.success);
    }

    private async Task CollectDependenciesAsync (DeviceGroup rootItem)
    {
        var resolverScope = module[rootItem];

        HashSet<ChannelValue> seedKeys = new HashSet<ChannelValue> ();

        // Only children passing the version check seed the key set; if none pass, the method
        // returns without uploading.
        foreach (ChildDevice child in rootItem.Children)
        {
            if (DeviceVersionExtensions.HubMeetsV1_9C (child))
            {
                seedKeys.Add (new MessageHeader (DeviceProtocolHelpers.ToDeviceKey (child)));
            }
        }

        if (seedKeys.Count <= 0)
        {
            return;
        }

        DeviceChannel rootKey = DeviceProtocolHelpers.ToDeviceKey (rootItem);

        List<DependencyLink> dependencyLinks = pendingQueue.CollectLinks (resolverScope, seedKeys);

        BatchUploader uploader = new BatchUploader (resolverScope);

        HashSet<DeviceChannel> targets = new HashSet<DeviceChannel> { rootKey };

        // The upload is followed by a verify pass. Either pass returning any result counts as an
        // error, and the first result's error code is thrown.
        IEnumerable<DeviceResult<ChannelValue>> firstResults =
            await uploader.UploadAsync (rootKey, dependencyLinks, targets, true, true, false, 0, null, true, false, false);

        if (firstResults.Any ())
        {
            throw new DeviceErrorException (new DeviceError<Device> (rootItem, ResourceStrings.Get (17971), firstResults.First ().ErrorCode.ToString ()));
        }

        IEnumerable<DeviceResult<ChannelValue>> secondResults =
            await uploader.VerifyAsync (rootKey, dependencyLinks, targets, true, null);

        if (secondResults.Any ())
        {
            throw new DeviceErrorException (new DeviceError<Device> (rootItem, ResourceStrings.Get (17971), secondResults.First ().ErrorCode.ToString ()));
        }
    }

    private async Task RunPollingAsync (AddressRecord session, CancellationTokenSource cancellationSource)
    {
        Stopwatch stopwatch = new Stopwatch ();
        stopwatch.Start ();

        while (true)
        {
            // Cancellation is checked only at the top of the loop; on exit the session's entry is
            // removed from cancellations.
            if (cancellationSource.Token.IsCancellationRequested)
            {
                CancellationTokenSource removed;

                cancellations.TryRemove (session, out removed);

                LogManager.Instance.Info (ResourceStrings.Get (17944));

                return;
            }

            LogManager.Instance.Debug (ResourceStrings.Get (18022) + stopwatch.Elapsed.TotalMinutes + ResourceStrings.Get (18039));

            CommandResponse response = await module.GetConnection (session, AccessModes.Shared).PingAsync ();

            LogManager.Instance.Info (response.Status.oblaniaStatus.ToString ());

            try
            {
                // Cancelling during the delay throws, and the exception is swallowed so the loop
                // returns to the check above and exits.
                await Task.Delay (29000, cancellationSource.Token);
            }
            catch (Exception)
            {
            }
        }
    }
}
