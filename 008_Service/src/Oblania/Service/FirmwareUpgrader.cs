/*
 * Upgrades device firmware and sends firmware images to devices through a DeviceController,
 * picking images from a FirmwareCatalog and logging events through its PersistenceService.
 * UpgradeDeviceAsync takes the chip types DeviceHardwareHelper finds on a device and builds one
 * UpgradeOperation for each chip: radio, satellite or linear. Each operation goes to
 * ReportProgressAsync, which polls it every two seconds until it completes, fails or is cancelled.
 * PropagateImagesAsync and SendImagesToDevicesAsync open propagation on a target and send a set of
 * images one by one through the same polling loop. The location given to the constructor tags
 * every logged event, and the optional countdown is handed to each satellite upgrade.
 */
using StatusCodes = EnumCodec;
using DeviceKey = SupportedDevice;
using Oblania.Data;
using Oblania.Data.Entities;
using Oblania.Data.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using static EnumCodec;

namespace Oblania.Service
{
    public class FirmwareUpgrader
    {
        private readonly DeviceController controller;
        private readonly FirmwareCatalog catalog;
        /// <summary>
        /// Passed to DeviceHardwareHelper.GetHardwareTypes, so it changes which chips are chosen
        /// for upgrade and for image collection.
        /// </summary>
        private readonly bool forceUpgrade;
        private Location location;
        /// <summary>
        /// May be null. It is passed unchanged to every UpgradeSatellite call.
        /// </summary>
        private CountdownEvent satelliteCountdown;

        public FirmwareUpgrader( DeviceController controller, FirmwareCatalog catalog, bool forceUpgrade, Location location, CountdownEvent satelliteCountdown = null)
        {
            this.controller = controller;
            this.catalog = catalog;
            this.forceUpgrade = forceUpgrade;
            this.location = location;
            this.satelliteCountdown = satelliteCountdown;
        }

        /// <summary>
        /// Upgrades each applicable chip in the order GetHardwareTypes returns them. Returns false
        /// when cancelled or when a chip fails. Returns true, with a Mode0 report and
        /// a completion event, once every selected chip is done.
        /// </summary>
        public async Task<bool> UpgradeDeviceAsync(Device device,
            IProgress<HardwareRecord> progress, CancellationToken token, bool useLogicalAddress = false, DeviceController transport = null,
            UpgradeMode mode = UpgradeMode.All)
        {
            // Used only for the logical address in progress reports and log text. Each chip's own
            // target is chosen by GetTargetAddress.
            DeviceAddress targetAddress = DeviceExtensions.ToDeviceParams(device);
            // The number of types found here is the divisor for the progress percentage, even when
            // the mode skips some of them.
            var hardwareTypes = DeviceHardwareHelper.GetHardwareTypes(device, catalog, controller.GetLocalAddress(), forceUpgrade);

            int hardwareIndex = 0;
            foreach (var currentHardwareType in hardwareTypes)
            {
                // Cancellation is checked here only between chips. While a chip is being upgraded,
                // ReportProgressAsync handles it. Mode2 marks the cancelled run.
                if (token.IsCancellationRequested)
                {
                    progress.Report(new HardwareRecord(device.LogicalAddress, HardwareType.FirmwareUpgradeServiceInternal, 0, ModeKind.Mode2));
                    catalog.PersistenceService.CreateEvent(Event.EventTypes.FirmwareUpgrade, "Upgrade device " + device.LogicalAddress + " cancelled.", location, device);

                    return false;
                }

                // && binds tighter than ||. SatelliteOnly skips every type but
                // SatelliteEmberComprehensive, RadioOnly skips every type but Rcu, and All skips
                // nothing.
                if (mode == UpgradeMode.SatelliteOnly && currentHardwareType != HardwareType.SatelliteEmberComprehensive || mode == UpgradeMode.RadioOnly && currentHardwareType != HardwareType.Rcu)
                {
                    continue;
                }

                UpgradeOperation operation;

                switch (currentHardwareType)
                {
                    case HardwareType.Rcu:
                        if (useLogicalAddress)
                        {
                            // A transport supplied by the caller is addressed by logical address.
                            // Without one, the controller's own local radio is upgraded instead.
                            if (transport != null)
                            {
                                operation = CreateRadioUpgrade(transport, device, true);
                            }
                            else 
                            {
                                // The candidate is looked up by a fixed device type and hardware
                                // version 0, not by this device's own values.
                                var candidate = catalog.FindCandidate(HardwareType.Rcu, StatusCodes.DeviceType.Lkndtnmo, 0);
                                catalog.PersistenceService.CreateEvent(Event.EventTypes.FirmwareUpgrade, "Upgrading radio on device " + device.LogicalAddress + " from " + device.EmberVersion + " to " + candidate.Info.Version.ToVersionString(), location, device);
                                operation = controller.UpgradeLocalRadio(new MessageEncoder(controller),
                                catalog.ResolveFirmwarePath(candidate.Release));
                            }
                        }
                        else
                        {
                            // useLogicalAddress is false on this branch, so the radio is addressed
                            // by the device's full parameters.
                            operation = CreateRadioUpgrade(controller, device, useLogicalAddress);
                        }
                        break;

                    case HardwareType.SatelliteEmberComprehensive:
                        // The third argument is true only in SatelliteOnly mode.
                        operation = CreateSatelliteUpgrade(device, useLogicalAddress, mode == UpgradeMode.SatelliteOnly);
                        break;

                    case HardwareType.LinearComprehensive:
                        operation = CreateLinearUpgrade(device, useLogicalAddress);
                        break;

                    default:
                        // Any other chip type ends the upgrade with an exception and writes no
                        // cancel or failure event.
                        throw new NotImplementedException();
                }

                // hardwareIndex counts only chips that were not skipped. For example, with three
                // types found, the second chip at 50% gives (100*1+50)/3 = 50 overall. A failure
                // has already been logged by ReportProgressAsync.
                if (!await ReportProgressAsync(operation, progress, targetAddress.LogicalAddress, currentHardwareType, hardwareIndex++, hardwareTypes.Count, token))
                {
                    return false;
                }

                catalog.PersistenceService.CreateEvent(Event.EventTypes.FirmwareUpgrade, "FirmwareUpgradeService - Chip " + currentHardwareType + " on logical " + targetAddress.LogicalAddress + " updated successfully", location, device);
            }

            // Mode0 with value 0 marks the whole device as finished.
            HardwareRecord progressReport = new HardwareRecord(targetAddress.LogicalAddress, HardwareType.FirmwareUpgradeServiceInternal, 0, ModeKind.Mode0);
            progress.Report(progressReport);

            catalog.PersistenceService.CreateEvent(Event.EventTypes.FirmwareUpgrade, "FirmwareUpgradeService - Device fully upgraded! (Logical: " + targetAddress.LogicalAddress + ")", location, device);
            return true;
        }

        public async Task<bool> PropagateImagesAsync(DeviceAddress target,
            IProgress<HardwareRecord> progress, CancellationToken token)
        {
            // Sends every candidate in the catalog, whatever devices are present.
            return await SendPropagatableAsync(target, progress, token, catalog.AllCandidates());
        }

        public async Task<bool> SendImagesToDevicesAsync(DeviceAddress target,
            IProgress<HardwareRecord> progress, CancellationToken token, IEnumerable<Device> devices)
        {
            return await SendPropagatableAsync(target, progress, token, CollectImages(devices));
        }

        /// <summary>
        /// The HashSet drops duplicate entries, so an image needed by several devices or lamps is
        /// sent once.
        /// </summary>
        internal ISet<FirmwareEntry> CollectImages(IEnumerable<Device> devices)
        {
            ISet<FirmwareEntry> images = new HashSet<FirmwareEntry>();

            foreach (var device in devices)
            {
                var hardwareTypes = DeviceHardwareHelper.GetHardwareTypes(device, catalog, controller.GetLocalAddress(), forceUpgrade);
                foreach (var hardwareType in hardwareTypes)
                {
                    if (hardwareType == HardwareType.LinearComprehensive)
                    {
                        // A device with a LinearComprehensive chip must be a Satellite. Otherwise
                        // the `as` cast gives null and this line throws NullReferenceException.
                        // One candidate is added for each provisioned lamp.
                        foreach (Lamp lamp in (device as Satellite).ProvisionedLamps)
                        {
                            images.Add(catalog.FindCandidate(hardwareType, lamp));
                        }
                        continue;
                    }
                    images.Add(catalog.FindCandidate(hardwareType, device));
                }
            }
            return images;
        }

        private async Task<bool> SendPropagatableAsync(DeviceAddress target,
            IProgress<HardwareRecord> progress, CancellationToken token, ISet<FirmwareEntry> images)
        {
            // Waits for propagation to open before the summary is logged or any image is sent.
            await controller.OpenPropagation(target).Task;

            int imageIndex = 0;
            string summary = "Sending propagatable images: ";

            foreach (var image in images)
            {
                // Only the first DeviceKeyCount keys are listed. Each key prints as device type
                // and hardware version, and each image takes one line.
                summary += image.Info.Version.ToVersionString() + " " + image.Info.ImageType.ToString() + " " + string.Join(", ", image.Info.DeviceKeys.Take((int)image.Info.DeviceKeyCount).Select(FormatDeviceKey)) + "\n";
            }

            catalog.PersistenceService.CreateEvent(Event.EventTypes.FirmwareUpgrade, summary, location);

            foreach (var image in images)
            {
                if (token.IsCancellationRequested)
                {
                    progress.Report(new HardwareRecord(target.LogicalAddress, HardwareType.FirmwareUpgradeServiceInternal, 0, ModeKind.Mode2));
                    catalog.PersistenceService.CreateEvent(Event.EventTypes.FirmwareUpgrade, "Sending of propagatable images to " + target.LogicalAddress + " cancelled.", location);

                    return false;
                }

                // The image's position in the send order, as a decimal string, is turned into the
                // address argument, so images go as 0, 1, 2 and so on.
                var operation = controller.SendPropagatableImage(target, catalog.ResolveFirmwarePath(image.Release), imageIndex.ToString().ToDeviceAddress());

                // Every image is reported as EmberEeprom. The index is the base for the overall
                // percentage across images.Count steps.
                if (!await ReportProgressAsync(operation, progress, target.LogicalAddress, HardwareType.EmberEeprom, imageIndex, images.Count, token))
                {
                    return false;
                }

                // The index is raised only after a successful send, so the next image gets the
                // next number.
                imageIndex++;
            }

            // Mode0 at 100 marks the whole set as sent.
            progress.Report(new HardwareRecord(target.LogicalAddress, HardwareType.EmberEeprom, 100, ModeKind.Mode0));
            catalog.PersistenceService.CreateEvent(Event.EventTypes.FirmwareUpgrade, "Sending of propagatable images to " + target.LogicalAddress + " succeeded.", location);

            return true;
        }

        private UpgradeOperation CreateRadioUpgrade(DeviceController transport, Device device, bool useLogicalAddress)
        {
            var candidate = catalog.FindCandidate(HardwareType.Rcu, device);

            catalog.PersistenceService.CreateEvent(Event.EventTypes.FirmwareUpgrade, "Upgrading radio on device " + device.LogicalAddress + " from " + device.EmberVersion + " to " + candidate.Info.Version.ToVersionString(), location, device);

            // byte.Parse throws if ComHwVersion is not an integer string in 0–255. The log event
            // above is written before that.
            return transport.UpgradeRadio(
                GetTargetAddress(device,useLogicalAddress),
                catalog.ResolveFirmwarePath(candidate.Release),
                byte.Parse(device.ComHwVersion)
            );
        }

        private UpgradeOperation CreateSatelliteUpgrade(Device device, bool useLogicalAddress, bool satelliteOnly)
        {
            var candidate = catalog.FindCandidate(HardwareType.SatelliteEmberComprehensive, device);

            // The device must implement IImxDevice. Both the version text and the hardware version
            // come from that interface.
            catalog.PersistenceService.CreateEvent(Event.EventTypes.FirmwareUpgrade, "Upgrading satellite on device " + device.LogicalAddress + " from " + ((IImxDevice)device).ImxVersion + " to " + candidate.Info.Version.ToVersionString(), location, device);

            return controller.UpgradeSatellite(
                GetTargetAddress(device, useLogicalAddress),
                catalog.ResolveFirmwarePath(candidate.Release),
                byte.Parse(((IImxDevice)device).ControllerHwVersion),
                satelliteCountdown,
                satelliteOnly
            );
        }

        private UpgradeOperation CreateLinearUpgrade(Device device, bool useLogicalAddress)
        {
            // Every linear release is resolved and sent together, not only one candidate. The list
            // may be empty.
            var imagePaths = catalog.GetReleases(HardwareType.LinearComprehensive).Select(ResolveFirmwarePath).ToList();

            // Only the first path is passed, and it is used just as fallback text in the log.
            LogLinearUpgrade(device, imagePaths.Count > 0 ? imagePaths[0] : "No linear images available!");

            return controller.UpgradeLinear(
                GetTargetAddress(device, useLogicalAddress),
                imagePaths
            );
        }

        private void LogLinearUpgrade(Device device, string imagePath)
        {
            string versions = "";
            // Groups lamp channels by firmware version, so the log shows each installed version
            // with the lamp positions that run it.
            foreach (var group in DeviceHardwareHelper.GroupLampChannelsByVersion(device as Satellite))
            {
                versions += DeviceEntityHelper.LinearsToPositionString(group.Value, false, 40, false, false, "") + ": " + group.Key + "\n";
            }

            // The target version shown is that of the first linear candidate, or the given fallback text when there is none.
            catalog.PersistenceService.CreateEvent(Event.EventTypes.FirmwareUpgrade, "Upgrading linear on device " + device.LogicalAddress + " from " + versions + " to " + (catalog.GetCandidates(HardwareType.LinearComprehensive).FirstOrDefault()?.Info.Version.ToVersionString() ?? imagePath), location, device);
        }

        private DeviceAddress GetTargetAddress(Device device, bool useLogicalAddress)
        {
            // False gives the device's full parameters, as made by ToDeviceParams. True gives an
            // address built from the logical address alone.
            if (!useLogicalAddress)
            {
                return DeviceExtensions.ToDeviceParams(device);
            }
            return new DeviceAddress(device.LogicalAddress);
        }

        private async Task<bool> ReportProgressAsync(UpgradeOperation operation,
            IProgress<HardwareRecord> progress, int logicalAddress, HardwareType hardwareType, int percentBase, int totalSteps, CancellationToken token)
        {
            // One record is reused and changed on every poll. Mode3 marks a transfer in progress.
            HardwareRecord progressReport = new HardwareRecord((ushort)logicalAddress, hardwareType, 0, ModeKind.Mode3);

            while (!operation.IsComplete)
            {
                if (token.IsCancellationRequested)
                {
                    operation.Cancel();
                    return false;
                }

                // The Address field carries the overall percentage. Each finished step is worth
                // 100 points, plus this operation's own progress, divided by the step count. For
                // example, step 2 of 4 at 40% gives (200+40)/4 = 60.
                progressReport.Address = (100 * percentBase + operation.Progress) / totalSteps;
                // Transfer operations also report whether they are active, their channel and their
                // retry count.
                if (operation is TransferStatus)
                {
                    var transfer = operation as TransferStatus;
                    progressReport.IsActive = transfer.IsActive;
                    progressReport.Channel = transfer.Channel;
                    progressReport.Retries = transfer.Retries;
                }
                progress.Report(progressReport);

                try
                {
                    // If the token is cancelled during the wait, the delay throws. The exception
                    // is swallowed so that the loop's own check can cancel the operation and
                    // return false.
                    await Task.Delay(2000, token);
                }
                catch (Exception) { }
            }

            // Success is judged only after the operation completes, from its status code. A
            // failure is reported as Mode1 and logged as FirmwareUpgradeError.
            if (operation.Status.oblaniaStatus != OblaniaStatusCode.SUCCESS)
            {
                progress.Report(new HardwareRecord((ushort)logicalAddress, hardwareType, 0, ModeKind.Mode1, operation.Status, operation.ErrorCode));
                catalog.PersistenceService.CreateEvent(Event.EventTypes.FirmwareUpgradeError, "Image transfer of type " + hardwareType + " to " + logicalAddress + " failed for reason: " + operation.FailureReason + " KS: " + operation.Status + ".", location);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Formats one key for the propagation summary as device type and hardware version.
        /// </summary>
        private static string FormatDeviceKey(DeviceKey key)
        {
            return key.DeviceType.ToString() + " " + key.HardwareVersion.ToString();
        }

        private string ResolveFirmwarePath(Oblania.Data.Entities.FirmwareRelease release)
        {
            return catalog.ResolveFirmwarePath(release);
        }

        /// <summary>
        /// Picks which chips UpgradeDeviceAsync handles. All handles every type found,
        /// SatelliteOnly only the satellite chip and RadioOnly only the radio chip.
        /// </summary>
        public enum UpgradeMode
        {
            All,
            SatelliteOnly,
            RadioOnly
        }
    }
}
