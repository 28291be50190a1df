/*
 * Publishes a command batch to a location's devices in stages and collects one list of per-device
 * results. CollectLocationDevices drops virtual devices and checks that each device is ready. It
 * then runs pre-publish steps, the main batch, post-publish time triggers and a hub sync. Between
 * stages it removes devices that have a result from the working list, so later stages skip them.
 * Every batch send goes through PublishParallel, which groups devices by the controller the
 * registry maps them to and publishes to all controllers at once. The two emitter-state methods
 * power devices on and publish merged group maps through the same parallel path.
 */
using StatusCodes = EnumCodec;
using LampKind = Oblania.Data.Entities.LampType;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using Oblania.Controller.Controller;
using Oblania.Data.Entities;
using Oblania.UI.Reporting;

/// <summary>
/// Publishes command batches to the devices of a location.
/// </summary>
internal class DevicePublisher : ILocationCollector
{
    /// <summary>
    /// Supplies the hub (Clouds), identify (Enablement) and routing and placement (Provisioning)
    /// services used by the publish stages; when Clouds is null the hub stage is skipped.
    /// </summary>
    private readonly ISatelliteService satelliteService;
    /// <summary>
    /// Maps each device to its DeviceController and reports readiness; the controller it returns is
    /// the key that PublishParallel groups devices by.
    /// </summary>
    private readonly IDeviceRegistry deviceRegistry;

    public DevicePublisher(ISatelliteService satelliteService, IDeviceRegistry deviceRegistry)
    {
        this.satelliteService = satelliteService;
        this.deviceRegistry = deviceRegistry;
    }

    /// <summary>
    /// Publishes a command batch to a collection of devices at the specified location on the network.
    /// </summary>
    /// <param name="location">The location being published.</param>
    /// <param name="eligibleDevices">The destination devices.</param>
    /// <param name="batch">The commands to publish.</param>
    /// <param name="progress">Used to provide UI-level status updates.</param>
    /// <param name="forceRefresh">if set to <c>true</c> the provisioning state of each device is checked before publishing.</param>
    /// <param name="skipDevicePublish">if set to <c>true</c> skips the pre-publish and post-publish steps.</param>
    /// <param name="retryOnError">Passed on to the command batch publish.</param>
    /// <param name="skipCloudPublish">if set to <c>true</c> skips publishing to the hubs.</param>
    /// <param name="referenceGroups">The groups being referenced by the publish.</param>
    /// <returns>The results of every device.</returns>
    public async Task<IEnumerable<DeviceResult<Device>>> CollectLocationDevices(Location location, ISet<Device> eligibleDevices, CommandPublisher batch, IProgress<string> progress = null, bool forceRefresh = false, bool skipDevicePublish = false, bool retryOnError = false, bool skipCloudPublish = false, IEnumerable<Group> referenceGroups = null)
    {
        //All publishes call through this method so profile from here to see time used for publishing
        Logger2 profiler = Logger2.Logger;
        // The operation is closed by StopAndReport near the end; the TimeScope blocks below run
        // inside it, so the report breaks the time down per stage.
        profiler.StartOperation("PublishAsync");

        var allDevices = new List<Device>();
        // CPU devices are added first, so the working list, and with it the order of pre-publish
        // steps, handles them before devices without a CPU. Example: eligible {lampA, cpuB} gives
        // [cpuB, lampA].
        allDevices.AddRange(eligibleDevices.Where(d => d.HasCPU));
        allDevices.AddRange(eligibleDevices.Where(d => !d.HasCPU));

        var stopwatch = new Stopwatch();
        stopwatch.Start();

        // Virtual devices are dropped before any stage, so they get no result at all, not even a
        // readiness error.
        allDevices.RemoveAll(d => d.IsVirtual);

        var results = new List<DeviceResult<Device>>();
        // A separate copy: the stages prune remainingDevices, while allDevices stays whole so the
        // hub failure handlers can name every cloud device, including ones already dropped.
        IList<Device> remainingDevices = allDevices.ToList();

        //Send Report for starting pre-publish
        if (progress != null)
        {
            progress.Report("Performing Pre-Publish tasks...");
        }

        //Verify a TxRx is possible before doing any other work.
        await deviceRegistry.ResetAllAsync(false, true, true, 2, true);
        // Each device the registry reports as not ready gets a communication error result with an
        // empty message; that result then removes it, and a satellite's lamps with it, from every
        // later stage.
        results.AddRange(allDevices.Where(d => !deviceRegistry.IsReady(d)).Select(d => new DongleCommunicationError<Device>(d, "")));
        RemoveFailedDevices(results, remainingDevices);

        using (profiler.TimeScope("PrePublish"))
        {
            if (!skipDevicePublish)
            {
                // forceRefresh is passed as PrePublishDevices' includeSatellites flag, which turns
                // on the per-device route check there.
                IEnumerable<DeviceResult<Device>> publishedResults = await PrePublishDevices(location, remainingDevices, forceRefresh);
                // Any device with a pre-publish result is dropped here, so the main batch only
                // goes to devices that got through pre-publish without one.
                RemoveFailedDevices(publishedResults, remainingDevices);
                results.AddRange(publishedResults);
            }
        }

        using (profiler.TimeScope("Publish"))
        {
            // No pruning follows this step, so devices whose main publish returned a result still
            // take part in post-publish; they are removed only before the cloud list sync.
            results.AddRange(await PublishParallel(remainingDevices, batch, null, retryOnError));
        }

        using (profiler.TimeScope("PostPublish"))
        {
            if (!skipDevicePublish)
            {
                results.AddRange(await PublishTimedDevices(location, remainingDevices));
            }
        }

        using (profiler.TimeScope("Publish Hubs"))
        {
            if (satelliteService.Clouds != null)
            {
                try
                {
                    if (!skipCloudPublish)
                    {
                        await satelliteService.Clouds.SyncClouds();
                        // Prunes with every result gathered so far, so only clouds with no result
                        // from readiness, pre-publish, publish or post-publish are passed to
                        // SyncCloudList.
                        RemoveFailedDevices(results, remainingDevices);
                        await satelliteService.Clouds.SyncCloudList(remainingDevices.OfType<SatelliteCloud>());
                    }
                }
                catch (ProvisioningException ex)
                {
                    // Only errors that are device results are kept; other IFailureInfo entries in
                    // the exception are not added.
                    results.AddRange(ex.Errors.OfType<DeviceResult<Device>>());
                }
                catch (CloudFaultException ex)
                {
                    var clouds = allDevices.OfType<SatelliteCloud>();
                    // Both hub fault types are reported the same way: one failure per cloud in
                    // allDevices, carrying the exception message.
                    results.AddRange(clouds.Select(cloud => new FailureResult<Device>(cloud, ex.Message, "", "", "", "")));
                }
                catch (CloudFailureException ex)
                {
                    var clouds = allDevices.OfType<SatelliteCloud>();
                    results.AddRange(clouds.Select(cloud => new FailureResult<Device>(cloud, ex.Message, "", "", "", "")));
                }
            }
        }

        string profileReport = "";
        try
        {
            // If stopping the profiler throws, the exception is logged and an empty report string
            // is logged in its place, so the publish results are still returned.
            profileReport = profiler.StopAndReport();
        }
        catch (Exception ex)
        {
            AppLog.Instance.Info("profiler.Stop exception: " + ex.Message);
        }

        AppLog.Instance.Info(profileReport);
        AppLog.Instance.Info("Total publish time: {0}s", stopwatch.Elapsed.TotalSeconds);

        return results;
    }

    /// <summary>
    /// Publishes the group emitter states to the devices, using the filtered group map.
    /// </summary>
    /// <param name="groups">The groups and their emitters.</param>
    /// <param name="devices">The destination devices.</param>
    /// <param name="progress">The progress.</param>
    /// <returns>The failures of the publish.</returns>
    public async Task<IEnumerable<IFailureInfo>> CollectEmitterStates(Dictionary<Group, ISet<Emitter>> groups, IEnumerable<Device> devices, IProgress<int> progress)
    {
        try
        {
            Device[] deviceArray = devices.ToArray();
            // Devices are powered on before the batch is built and published; a
            // ProvisioningException from here or from the publish returns its errors instead of
            // the publish results.
            await deviceRegistry.SetPowerAsync(deviceArray, true);

            var batch = new CommandPublisher();
            foreach (KeyValuePair<Group, ISet<Emitter>> pair in groups)
            {
                var group = pair.Key;
                var emitters = pair.Value;
                // Each group adds its filtered map to one shared batch, so all groups reach each
                // controller in a single publish.
                batch.MergeFrom(LocalAddressPublisher.BuildFilteredGroupMap(group, emitters));
            }

            return await PublishParallel(deviceArray, batch, progress, false);
        }
        catch (ProvisioningException ex)
        {
            return ex.Errors;
        }
    }

    /// <summary>
    /// Publishes the group emitter states to the devices, using the unfiltered group map.
    /// </summary>
    /// <param name="groups">The groups and their emitters.</param>
    /// <param name="devices">The destination devices.</param>
    /// <param name="progress">The progress.</param>
    /// <returns>The failures of the publish.</returns>
    public async Task<IEnumerable<IFailureInfo>> CollectEmitterStatesBatched(Dictionary<Group, ISet<Emitter>> groups, IEnumerable<Device> devices, IProgress<int> progress)
    {
        try
        {
            Device[] deviceArray = devices.ToArray();
            await deviceRegistry.SetPowerAsync(deviceArray, true);

            var batch = new CommandPublisher();
            foreach (KeyValuePair<Group, ISet<Emitter>> pair in groups)
            {
                var group = pair.Key;
                var emitters = pair.Value;
                // Same flow as CollectEmitterStates, differing only in using the unfiltered group
                // map.
                batch.MergeFrom(LocalAddressPublisher.BuildUnfilteredGroupMap(group, emitters));
            }

            return await PublishParallel(deviceArray, batch, progress, false);
        }
        catch (ProvisioningException ex)
        {
            return ex.Errors;
        }
    }

    private async Task EnableConfigSaving(Location location, Device device)
    {
        SatelliteResponse commandResponse = deviceRegistry[device].EnableConfigFile(DeviceExtensions.DeviceControlTarget(device));
        // The response's Task must finish before Status is read; any status other than OK becomes
        // a ProvisioningException holding a single MessageFailure for this device, which callers
        // unwrap with Errors.First().
        await commandResponse.Task;
        if (commandResponse.Status.oblaniaStatus != StatusCodes.OblaniaStatusCode.OK)
        {
            throw new ProvisioningException(new MessageFailure<Device>(device, "EnableConfigFileSaving", commandResponse.Status.ToString()));
        }
    }

    private async Task DisableConfigSaving(Location location, Device device)
    {
        // Counterpart of EnableConfigSaving, with the same await-then-check rule and the same
        // single-failure exception.
        SatelliteResponse commandResponse = deviceRegistry[device].DisableConfigFile(DeviceExtensions.DeviceControlTarget(device));
        await commandResponse.Task;
        if (commandResponse.Status.oblaniaStatus != StatusCodes.OblaniaStatusCode.OK)
        {
            throw new ProvisioningException(new MessageFailure<Device>(device, "DisableConfigFileSaving", commandResponse.Status.ToString()));
        }
    }

    /// <summary>
    /// Runs the pre-publish steps on every device and publishes the device CPU messages.
    /// </summary>
    private async Task<IEnumerable<DeviceResult<Device>>> PrePublishDevices(Location location, IEnumerable<Device> devices, bool includeSatellites)
    {
        var results = new List<DeviceResult<Device>>();
        // Holds only devices whose saving was actually turned off, so the cleanup after the loop
        // re-enables no device whose disable failed.
        var savingDisabled = new HashSet<Device>();
        Device[] deviceArray = devices.ToArray();

        // Devices are handled one at a time with each step awaited, so a slow device delays the
        // ones after it.
        foreach (Device device in deviceArray)
        {
            // Identify runs only for devices that are their own parent, are not gateways or video
            // sensors, and are not virtual.
            if (device.Equals(device.ParentZigBeeDevice) && device.DeviceType != DeviceTypes.GATEWAY && device.DeviceType != DeviceTypes.VIDEO_SENSOR && !device.IsVirtual)
            {
                try
                {
                    await satelliteService.Enablement.IdentifyDevice(device);
                }
                catch (ProvisioningException ex)
                {
                    if (ex.Errors.Count() != 1)
                    {
                        // An identify failure with exactly one error records it and skips the
                        // remaining steps for this device; any other error count throws out of the
                        // whole method, ending pre-publish for every device.
                        throw new Exception("TestTxRx should only throw 1 error");
                    }
                    IFailureInfo failure = ex.Errors.First();
                    if (failure is DeviceResult<Device>)
                    {
                        results.Add(failure as DeviceResult<Device>);
                    }
                    continue;
                }
                catch (Exception ex)
                {
                    // Unlike the ProvisioningException case there is no continue here, so the
                    // device still goes on to the later steps after an unexpected failure.
                    results.Add(new FailureResult<Device>(device, "Something unexcepted happened: " + ex.Message, "", "", "", ""));
                }
            }

            if (device.HasCPU && DeviceRequirementExtensions.DeviceSatelliteKeypadCloudAtLeast1_16_1(device) && device.DeviceType != DeviceTypes.VIDEO_SENSOR)
            {
                try
                {
                    // Saving is turned off before routing, placement and the CPU message publish;
                    // it stays off until the cleanup below or PublishTimedDevices turns it back
                    // on.
                    await DisableConfigSaving(location, device);
                    savingDisabled.Add(device);
                }
                catch (ProvisioningException ex)
                {
                    // Only the first error is used, and the device continues to the next steps
                    // even when disabling failed.
                    IFailureInfo failure = ex.Errors.First();
                    if (failure is DeviceResult<Device>)
                    {
                        results.Add(failure as DeviceResult<Device>);
                    }
                }
                catch (Exception ex)
                {
                    results.Add(new FailureResult<Device>(device, "Something unexcepted happened: " + ex.Message, "", "", "", ""));
                }
            }

            // XN100_48 lamps skip the route check. A non-null route result becomes the device's
            // result and its placement is skipped; a device whose saving is already off is still
            // re-enabled by the cleanup after the loop, since it now has a result.
            if (includeSatellites && !(device is Lamp && (device as Lamp).LampType == LampKind.XN100_48))
            {
                DeviceResult<Device> currentResult = await satelliteService.Provisioning.GetDeviceRoute(device);
                if (currentResult != null)
                {
                    results.Add(currentResult);
                    continue;
                }
            }

            if (device.HasCPU)
            {
                try
                {
                    await satelliteService.Provisioning.PlaceLocationDevice(location, device, null);
                }
                catch (ProvisioningException ex)
                {
                    if (ex.Errors.Count() != 1)
                    {
                        // Same one-error rule as for identify, but here a failure skips nothing,
                        // since placement is the last per-device step.
                        throw new Exception("store zm macs should only throw 1 error");
                    }
                    IFailureInfo failure = ex.Errors.First();
                    if (failure is DeviceResult<Device>)
                    {
                        results.Add(failure as DeviceResult<Device>);
                    }
                }
                catch (Exception ex)
                {
                    results.Add(new FailureResult<Device>(device, "Something unexcepted happened: " + ex.Message, "", "", "", ""));
                }
            }
        }

        var batch = new CommandPublisher();
        // The CPU messages are built and published for every device passed in, including ones that
        // picked up a result in the loop above.
        batch.MergeFrom(DeviceMessageBuilder.BuildDeviceCpuMessages(new HashSet<Device>(deviceArray), false));
        results.AddRange(await PublishParallel(deviceArray, batch, null, false));

        // Devices that failed after their config saving was turned off are dropped before
        // PublishTimedDevices, so saving is turned back on for them here.
        foreach (Device device in savingDisabled.Where(d => results.Any(r => Equals(r.Value, d))).ToList())
        {
            // Any result counts for this test, including those from the CPU message publish just
            // above, and a failure to re-enable is itself added to results.
            await TurnConfigSavingBackOn(location, device, results);
        }

        return results;
    }

    /// <summary>
    /// Publishes the location time trigger information and enables config saving on the devices.
    /// </summary>
    private async Task<IEnumerable<DeviceResult<Device>>> PublishTimedDevices(Location location, IEnumerable<Device> devices)
    {
        var batch = new CommandPublisher();
        Device[] deviceArray = devices.ToArray();

        // Without a time zone or a time trigger runner the batch stays empty, yet it is still
        // published and config saving is still turned back on below.
        if (!string.IsNullOrEmpty(location.TimeZone) && location.GetTimeTriggerRunner() != null)
        {
            // Clock sync is built for every provisioned CPU device of the location, not only for
            // the devices passed in, while the batch is published to the passed devices'
            // controllers.
            foreach (Device device in location.ProvisionedDevices.Where(d => d.HasCPU))
            {
                batch.MergeFrom(TimeTriggerCommandBuilder.BuildClockSync(device));
            }
            batch.MergeFrom(TimeTriggerCommandBuilder.RefreshTimeTriggers(location.GetTimeTriggerRunner()));
            if (DeviceRequirementExtensions.LocationBroadcastAckEnabled(location))
            {
                // The variant of the CPU messages with the flag set to true is added only when the
                // location's broadcast ack check passes; pre-publish sent the variant with false.
                batch.MergeFrom(DeviceMessageBuilder.BuildDeviceCpuMessages(new HashSet<Device>(deviceArray), true));
            }
        }

        var results = new List<DeviceResult<Device>>();
        results.AddRange(await PublishParallel(deviceArray, batch, null, false));

        foreach (Device device in devices)
        {
            // Video sensors are left out here, as PrePublishDevices leaves them out when turning
            // saving off.
            if (device.HasCPU && DeviceRequirementExtensions.DeviceSatelliteKeypadCloudAtLeast1_16_1(device) && device.DeviceType != DeviceTypes.VIDEO_SENSOR)
            {
                // The condition matches the one used for turning saving off rather than any record
                // of it, so a device whose disable failed is also sent an enable here.
                await TurnConfigSavingBackOn(location, device, results);
            }
        }

        return results;
    }

    /// <summary>
    /// Turns the device's config saving back on; a failure is added to results as the device's
    /// failure (the first one a ProvisioningException names).
    /// </summary>
    private async Task TurnConfigSavingBackOn(Location location, Device device, List<DeviceResult<Device>> results)
    {
        try
        {
            await EnableConfigSaving(location, device);
        }
        catch (ProvisioningException ex)
        {
            // Errors.First() is taken as the device's failure; errors that are not device results
            // are not recorded.
            IFailureInfo failure = ex.Errors.First();
            if (failure is DeviceResult<Device>)
            {
                results.Add(failure as DeviceResult<Device>);
            }
        }
        catch (Exception ex)
        {
            results.Add(new FailureResult<Device>(device, "Something unexcepted happened: " + ex.Message, "", "", "", ""));
        }
    }

    /// <summary>
    /// Publishes the command batch to every controller at the same time.
    /// </summary>
    private async Task<IEnumerable<DeviceResult<Device>>> PublishParallel(IEnumerable<Device> devices, CommandPublisher batch, IProgress<int> progress, bool continueOnError = false)
    {
        Stopwatch stopwatch = Stopwatch.StartNew();
        IEnumerable<KeyValuePair<DeviceController, ISet<Device>>> groupedDevices = GroupByController(devices);
        var tasks = new List<Task<IEnumerable<DeviceResult<Device>>>>();

        foreach (KeyValuePair<DeviceController, ISet<Device>> pair in groupedDevices)
        {
            DeviceController controller = pair.Key;
            ISet<Device> groupDevices = pair.Value;
            // One DoPublishAsync per controller; the continuation maps its raw results to this
            // group's devices. Because the continuation reads task.Result, a faulted publish
            // faults the continuation, and WhenAll then rethrows it to the caller.
            tasks.Add(batch.DoPublishAsync(controller, groupDevices, progress, continueOnError)
                .ContinueWith<IEnumerable<DeviceResult<Device>>>(task => DeviceExtensions.ResolveDeviceTargets(task.Result, groupDevices)));
        }

        // All controllers publish concurrently; results are read only after every one has
        // completed.
        await Task.WhenAll(tasks);

        var results = new List<DeviceResult<Device>>();
        foreach (Task<IEnumerable<DeviceResult<Device>>> task in tasks)
        {
            // Results are joined in the controller grouping order, not in the order of the devices
            // passed in.
            results.AddRange(task.Result);
        }

        Console.WriteLine("DoPublish real time: " + stopwatch.ElapsedMilliseconds);
        return results;
    }

    /// <summary>
    /// Buckets devices by the controller the registry returns, using the controller's equality as
    /// the key. Example: A and B on controller X and C on controller Y give {X: A, B} and {Y: C}; a
    /// device listed twice appears once because each bucket is a HashSet.
    /// </summary>
    private IEnumerable<KeyValuePair<DeviceController, ISet<Device>>> GroupByController(IEnumerable<Device> devices)
    {
        var groups = new Dictionary<DeviceController, HashSet<Device>>();
        foreach (Device device in devices)
        {
            DeviceController controller = deviceRegistry[device];
            if (!groups.ContainsKey(controller))
            {
                groups.Add(controller, new HashSet<Device>());
            }
            groups[controller].Add(device);
        }

        // The HashSet buckets are exposed as ISet as they are, without building new sets.
        return groups.Select(pair => new KeyValuePair<DeviceController, ISet<Device>>(pair.Key, pair.Value));
    }

    /// <summary>
    /// Removes the devices that have a result, and the lamps of such satellites, from the devices still to publish to.
    /// </summary>
    private static void RemoveFailedDevices(IEnumerable<DeviceResult<Device>> results, IList<Device> devices)
    {
        foreach (DeviceResult<Device> result in results)
        {
            Device device = result.Value;
            // IList.Remove removes one occurrence and does nothing when the device is absent, so
            // results for devices already pruned have no effect.
            devices.Remove(device);
            if (device is Satellite)
            {
                // A satellite's provisioned lamps go with it. Example: a result for satellite S
                // with lamps L1 and L2 removes S, L1 and L2, even if the lamps have no result of
                // their own.
                foreach (Lamp lamp in (device as Satellite).ProvisionedLamps)
                {
                    devices.Remove(lamp);
                }
            }
        }
    }
}
