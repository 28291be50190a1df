/*
 * Publishes a chosen set of devices through the location session's synchronizer and turns
 * per-device failure results into entries of a retry tree. PublishDevicesAsync stores the publish
 * options in shared fields, runs the publish, and then always passes the attempted devices and any
 * failures to HandlePublishFailuresAsync. That method saves the location, rebuilds retry items,
 * and sets the final status from whether the retry tree's root has children. Failed results are
 * grouped by parent device, and each group is merged into an existing retry item or a newly loaded
 * one.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using Oblania.Data.Entities;
using Oblania.Data.Services;
using Oblania.MockUp.Modules.Common;
using Oblania.Sync;
using Oblania.Utils;
using System.Windows;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;

namespace Oblania.MockUp.Modules.Publish
{
    public partial class PublishViewModel : ViewModelBase, IViewModel
    {
        public async Task PublishDevicesAsync(DeviceSet mode, ISet<Device> devices, bool forceFullPublish, bool resendUnchanged, bool skipVerify, bool extraFlag1, bool? extraFlag2, bool publishLinears)
        {
            // These fields hold the options for the rest of the publish flow; they are overwritten
            // on every call.
            this.forceFullPublish = forceFullPublish;
            this.resendUnchanged = resendUnchanged;
            this.skipVerify = skipVerify;
            this.publishLinears = publishLinears;
            this.deviceSet = mode;

            HashSet<Device> source;
            if (publishLinears)
            {
                // When linears are published, only devices for which IsNotRepeater returns true
                // are kept.
                source = new HashSet<Device>(devices.Where(IsNotRepeater));
            }
            else
            {
                source = new HashSet<Device>(devices);
            }

            location.NoPublishAttemptSinceDeviceAdded = false;

            PublishStatus = PublishStatus.Unknown;

            Task<IEnumerable<DeviceResult<Device>>> task = null;

            IEnumerable<DeviceResult<Device>> enumerable = null;

            var stopwatch = new Stopwatch();

            stopwatch.Start();

            try
            {
                // If PublishAsync throws before returning a task, task stays null and the results
                // built in the catch are kept.
                task = locationUserSession.Synchronizer.PublishAsync(location, source, deviceSet, null, forceFullPublish, this.resendUnchanged, this.skipVerify, extraFlag1, extraFlag2);

                enumerable = await task;

                AppLog.Instance.Debug("Group publish took " + stopwatch.ElapsedMilliseconds + " ms!");
            }
            catch (Exception ex)
            {
                enumerable = BuildFailureResults(new AggregateException(ex), source);
            }

            // If the awaited task faulted, the catch has already run, but its results are replaced
            // here by ones built from the task's own AggregateException.
            if (task != null && task.Exception != null)
            {
                enumerable = BuildFailureResults(task.Exception, source);
            }

            // A null or empty result counts as success; any entry is recorded as a failure.
            if (enumerable != null && enumerable.Any())
            {
                RecordPublishFailures(enumerable);
            }
            else
            {
                PublishStatus = PublishStatus.Success;
            }

            await HandlePublishFailuresAsync(source, enumerable);
        }

        private async Task HandlePublishFailuresAsync(ISet<Device> attemptedDevices, IEnumerable<DeviceResult<Device>> failures)
        {
            // The location is saved before retry items are rebuilt, whatever the outcome.
            await persistenceService.SaveLocationAsync(location, true);
            await RetryFailedDevicesAsync(attemptedDevices, failures);

            if (retryTreeViewModel.RootNode.Children.Count() == 0)
            {
#pragma warning disable 4014
                persistenceService.CreateEvent(Event.EventTypes.DevicePublish, "Publish Succeeded", location, null);
#pragma warning restore 4014
                // The backing field is set directly, and the change is announced through
                // NotifyStatusChanged.
                publishStatus = PublishStatus.Success;
                NotifyStatusChanged();
                return;
            }

#pragma warning disable 4014
            persistenceService.CreateEvent(Event.EventTypes.PublishFailure, "Error(s) occurred during publishing", location, null);
#pragma warning restore 4014
            IsShowingError = true;
            IsPublishing = false;
        }

        private async Task CreateRetryItemsForDevicesAsync(IEnumerable<DeviceResult<Device>> failures)
        {
            var groups = GroupByParentZigBee(failures);

            // Groups matched by IsSatelliteCloudGroup are handled before all others, each awaited
            // in turn.
            foreach (var group in groups.Where(IsSatelliteCloudGroup))
            {
                await HandleSatelliteGroupAsync(group);
            }

            foreach (var group in groups.Where(pair => !IsSatelliteCloudGroup(pair)))
            {
                await HandleSatelliteGroupAsync(group);
            }
        }

        private async Task HandleSatelliteGroupAsync(KeyValuePair<Device, HashSet<DeviceResult<Device>>> group)
        {
            var device = group.Key;
            var failures = group.Value;

            PublishRetryTreeItem item = null;

            // A satellite cloud never reuses an item. Other parents reuse the root-level item for
            // the same device.
            if (failures.Any() && !(device is SatelliteCloud))
            {
                item = (PublishRetryTreeItem)retryTreeViewModel.RootNode.Children.FirstOrDefault(
                    treeItem => ((PublishRetryTreeItem)treeItem).Device == device);

                if (item != null)
                {
                    item.AllAddressedDevices.Add(device);
                }
            }

            if (item == null)
            {
                // Only newly created items subscribe ShowFindMe, so a reused item gets no second
                // handler.
                item = await deviceTreeLoader.CreateRetryTreeItemAsync(device, locationUserSession, retryTreeViewModel.RootNode);

                item.PublishRequested += ShowFindMe;
            }

            if (device is Satellite)
            {
                foreach (var failedDevice in failures.Select(failure => failure.Value))
                {
                    item.AllAddressedDevices.Add(failedDevice);
                }

                // If the satellite itself failed, all its provisioned lamps are addressed as well.
                // For example, satellite S with lamps L1 and L2 and failures {S} adds S, L1 and
                // L2.
                if (failures.Select(failure => failure.Value).Contains(device))
                {
                    item.AllAddressedDevices.UnionWith((device as Satellite).ProvisionedLamps);
                }
                else
                {
                    item.AllAddressedDevices.Add(device);
                }
            }

            if (item != null)
            {
                // The error is attached only when the item's device matches this group's parent by
                // Id.
                if (item.Device.Id == device.Id)
                {
                    item.PublishError = GetPublishError(failures, device);
                }

                RetryDevice(item.Device);
                retryTreeViewModel.RemoveActiveAsyncOperation(item);
            }
        }

        private async Task RetryFailedDevicesAsync(ISet<Device> attemptedDevices, IEnumerable<DeviceResult<Device>> failures)
        {
            // Attempted devices absent from the failures go to RetryDevices. For example,
            // attempted {A,B,C} with a failure for B passes A and C.
            RetryDevices(attemptedDevices.Except(failures.Select(failure => failure.Value)));

            await CreateRetryItemsForDevicesAsync(failures);

            // This runs only after all retry items have been created.
            UpdateRetryAvailability();
        }
    }
}
