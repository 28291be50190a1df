/*
 * Publishes data to a set of satellite clouds in three phases. First, each cloud is pre-published
 * one after another: its network is unpublished, the cloud is activated, its states are set and
 * its session is synced. Next, the remaining clouds are released in parallel, and each one yields
 * a CloudAssignment of item ids. Last, each successfully released assignment is post-published in
 * turn. Failures wrapped as CloudSyncException are collected per cloud and thrown together at the
 * end as one ProvisioningException. Group caches on the first cloud's location are built before
 * the release and cleared after post-publish.
 */
using Oblania.Data.Entities;
using Oblania.UI.Reporting;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

public partial class SatelliteCloudPublisher : ICloudManager
{
    public async Task PublishDataToSatelliteClouds(IEnumerable<SatelliteCloud> sats)
    {
        AppLog.Default.LogDebug("Begin PublishDataToSatelliteClouds");
        stopwatch.Restart();
        List<DeviceResult<Device>> faults = new List<DeviceResult<Device>>();
        // Materialized so that failed clouds can be removed with Except below.
        var locSats = sats.ToList();

        var successSats = new List<SatelliteCloud>();

        foreach (var sat in locSats)
        {
            try
            {
                await Task.Run(() => PrePublishData(sat));
            }
            catch (CloudSyncException ex)
            {
                faults.Add(new FailureResult<Device>(sat, ex.Fault.Message, "", "", "", ""));
                // This list collects clouds whose pre-publish failed, so the Except below keeps
                // them out of the release and post-publish phases.
                successSats.Add(sat);
            }
        }

        locSats = locSats.Except(successSats).ToList();

        var releaseTasks = new List<Task<CloudAssignment>>();
        var releasedTasks = new List<Task<CloudAssignment>>();

        // Caches are built from the first cloud's location only. With no clouds, this step is
        // skipped.
        if (sats.FirstOrDefault() != null)
        {
            var location = sats.First().Location;

            foreach (var group in location.Groups)
            {
                group.CacheMasterGroups();
                group.CacheLineage();
            }
        }

        try
        {
            // Every release runs concurrently on the thread pool. WhenAll throws if any release
            // fails, and the catch then inspects each task one by one.
            releaseTasks = locSats.Select(async s => await Task.Run(() => { return ReleaseItemIds(s); })).ToList();
            await Task.WhenAll(releaseTasks);
        }
        catch
        {
            foreach (var releaseTask in releaseTasks)
            {
                if (releaseTask.IsFaulted)
                {
                    // Task.Exception is an AggregateException. Any inner exception other than
                    // CloudSyncException is rethrown, which skips post-publish, cache clearing and
                    // the collected faults.
                    if (releaseTask.Exception.InnerException is CloudSyncException)
                    {
                        CloudSyncException ex = releaseTask.Exception.InnerException as CloudSyncException;
                        releasedTasks.Add(releaseTask);
                        faults.Add(new FailureResult<Device>(ex.Cloud, ex.Fault.Message, "", "", "", ""));
                    }
                    else
                    {
                        throw releaseTask.Exception;
                    }
                }
            }
        }

        // Only tasks that finished without a handled fault remain. Because WhenAll waited for all
        // of them, reading Result below does not block.
        releaseTasks = releaseTasks.Except(releasedTasks).ToList();

        foreach (var task in releaseTasks)
        {
            try
            {
                await Task.Run(() => PostPublishData(task.Result.Cloud));
            }
            catch (CloudSyncException ex)
            {
                faults.Add(new FailureResult<Device>(task.Result.Cloud, ex.Fault.Message, "", "", "", ""));
            }
        }

        if (sats.FirstOrDefault() != null)
        {
            var location = sats.First().Location;

            foreach (var group in location.Groups)
            {
                group.ClearCache();
                group.ClearLineageCache();
            }
        }

        AppLog.Default.LogDebug("PublishDataToSatelliteClouds time in s: " + stopwatch.Elapsed.TotalSeconds);

        // For example, with three clouds where one fails pre-publish and one fails release, there
        // are two faults in one exception and the third cloud is fully published.
        if (faults.Any())
            throw new ProvisioningException(faults);
    }

    /// <summary>
    /// Gathers item ids in a fixed order: location, then enabled keypads that have controllers,
    /// then device ids, then published ids. Any failure becomes a CloudSyncException carrying the
    /// cloud, so the caller can attribute the fault.
    /// </summary>
    private async Task<CloudAssignment> ReleaseItemIds(SatelliteCloud sat)
    {
        var stopwatch = new Stopwatch();
        List<Guid> itemIds = new List<Guid>();

        try
        {
            AppLog.Default.LogDebug("Begin GenerateN4DataModels for {0}", sat.SerialNumber);

            stopwatch.Start();

            var session = GetPrimaryNetwork(sat);

            itemIds.AddRange(await PublishLocationAsync(sat.Location, sat));

            // sync all keypads.
            Keypad[] keypads = sat.Location.Keypads.Where(k => k.Enabled == true && k.Controllers.Count > 0).ToArray();
            itemIds.AddRange(await PublishKeypadsAsync(sat, session, GetDeviceForCloud(sat), keypads));

            itemIds.AddRange(await GetDeviceIdsAsync(sat));
            itemIds.AddRange(await GetPublishedIdsAsync(sat));

            AppLog.Default.LogDebug("GenerateN4DataModels for {0} took {1:F1}s", sat.SerialNumber, stopwatch.Elapsed.TotalSeconds);
        }
        catch (ProvisioningException ex)
        {
            throw new CloudSyncException(sat, ex);
        }
        catch (Exception ex)
        {
            throw new CloudSyncException(sat, new ProvisioningException(new MessageFailure<Device>(sat, "Creating itemIds Failed: " + ex.Message + "\n" + ex.StackTrace, "")));
        }

        return new CloudAssignment(sat, itemIds);
    }

    private async Task PrePublishData(SatelliteCloud sat)
    {
        // The scoped deadline covers the whole pre-publish for this cloud.
        using (Diagnostics2.Default.GetScopedDeadline("PrePublishData: " + sat.SerialNumber))
        {
            try
            {
                AppLog.Default.LogDebug("Begin publishing data to hub: " + sat.SerialNumber);
                var _PublishData_Hub_IterationStopWatch = new Stopwatch();
                _PublishData_Hub_IterationStopWatch.Start();

                await UnpublishNetworkAsync(GetPrimaryNetwork(sat), sat);

                await ActivateCloud(sat, false);

                // Cloud states are skipped only when remote backup is enabled and the location has
                // remote access disabled.
                if (!(publishContext.RemoteBackupEnabled && !sat.Location.RemoteAccessEnabled))
                {
                    await SetCloudStates(new[] { sat }, sat.Location.RemoteAccessEnabled);
                }

                var session = GetPrimaryNetwork(sat);
                // Flash writes are turned off for the duration of the sync and turned back on only
                // after it completes.
                session.FlashWriteAllowed = false;
                await session.SyncAsync(CancellationToken.None);
                session.FlashWriteAllowed = true;

                AppLog.Default.LogDebug("Finished PrePublishData hub: " + sat.SerialNumber);
            }
            catch (ProvisioningException ex)
            {
                throw new CloudSyncException(sat, ex);
            }
            catch (Exception ex)
            {
                // Other exceptions are wrapped with their message and stack trace, so the caller's
                // CloudSyncException handler records them as a fault for this cloud.
                throw new CloudSyncException(sat, new ProvisioningException(new MessageFailure<Device>(sat, "PrePublishData Failed: " + ex.Message + "\n" + ex.StackTrace, "")));
            }
        }
    }
}
