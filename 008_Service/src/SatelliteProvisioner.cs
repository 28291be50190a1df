/*
 * Gathers identity and version data for devices during provisioning by querying their controllers
 * through a device registry and writing the results back onto the device objects. PingDevice runs
 * three phases in order: ResetDevice reads the Ember version, serial number and chip firmware of a
 * non-linear device; UpdateDeviceFirmware reads the Imx-side data of devices with a CPU;
 * RebootDevice refreshes the lamps behind a satellite that has provisioned lamps. A satellite's
 * controller version, compared with 1.6.0, selects between a per-lamp query path and a bulk
 * metadata read through GetSatelliteLinearInfoAsync, and the bulk path ends by running the
 * per-lamp path without forced refresh. Incompatible linears found along the way are collected and
 * raised together as one ProvisioningException. Other failures surface either as a
 * ProvisioningException or as a false return, depending on the step.
 */
using StatusCodes = EnumCodec;
using IMessageTarget = TargetAddress;
using LampKind = Oblania.Data.Entities.LampType;
using MessageInterface = ServiceInterface;
using Oblania.Controller.Response;
using Oblania.Data;
using Oblania.Data.Entities;
using Oblania.Data.Services;
using Oblania.UI.Reporting;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

/// <summary>
/// Business logic for device adoption during provisioning.
/// </summary>
public partial class SatelliteProvisioner : IDeviceDiagnostics
{
    private readonly ISatelliteService _satelliteService;
    /// <summary>
    /// Indexed by device to get the DeviceController that talks to it; ResetDevice also casts it to
    /// CloudHub to find a controller for a device that has no network address yet.
    /// </summary>
    private readonly IDeviceRegistry _service;
    /// <summary>
    /// Built in the constructor from the satellite service's endpoint; used in this part of the
    /// class to record the linear-replacement event in FoundNewerDeviceAsync.
    /// </summary>
    private readonly IPersistenceService _dataService;

    public SatelliteProvisioner(ISatelliteService satelliteService, IDeviceRegistry registry)
    {
        _satelliteService = satelliteService;
        _service   = registry;
        _dataService = new PersistenceService(_satelliteService.ServiceEndpoint);
    }

    #region ProvisionDevices Logic

    /// <summary>
    /// Each phase awaits the previous one, so an exception thrown by ResetDevice stops the firmware
    /// and satellite steps for this device.
    /// </summary>
    public async Task PingDevice(Device device)
    {
        await ResetDevice(device);
        await UpdateDeviceFirmware(device);
        await RebootDevice(device);
    }

    public async Task ResetDevice(Device device)
    {
        // Linear lamps return here without any query.
        if (device is Lamp && (device as Lamp).LampType == LampKind.Linear)
        {
            return;
        }

        // A network address of 0 marks the device as unassigned: a cached controller is then
        // looked up through CloudHub, and the device is addressed by its logical address with
        // network 0; otherwise the registry's controller and the device's own parameters are used.
        bool isUnassigned = _service[device].GetConnectionInfo().NetworkAddress == 0;
        DeviceController controller = isUnassigned ? (_service as CloudHub).FindForDevice(device, ReadMode.Cached) : _service[device];
        DeviceAddress address = isUnassigned ? new DeviceAddress(device.LogicalAddress, 0) : DeviceExtensions.ToDeviceParams(device);

        // A non-SUCCESS status after RetryRunner returns throws a MessageFailure, so none of the
        // fields below are written.
        var res = await RetryRunner.RetryAsync(controller, () => controller.GetVersionInfo(address), 3, 0);
        if (res.Status.oblaniaStatus != StatusCodes.OblaniaStatusCode.SUCCESS)
        {
            throw new ProvisioningException(new MessageFailure<Device>(device, "GetVersionInfo", res.Status.ToString()));
        }

        // EmberVersion has to be set before SetDefaultVersions, which compares it against 1.4.0+0.
        device.EmberVersion = VersionComparer.FormatVersion(res.VersionData.Version);

        SetDefaultVersions(device, res.VersionData.VersionCustom.ToString());

        // The boolean result is ignored; when the unique-ID read fails the serial number is left
        // as an empty string.
        await GetUniqueIDAsync(device, controller, address);

        if (device is Lamp)
        {
            await EnsureChipFirmwareAsync(device as Lamp);
        }
    }

    /// <summary>
    /// Returns at once for devices whose HasCPU is false.
    /// </summary>
    public async Task UpdateDeviceFirmware(Device device)
    {
        if (!device.HasCPU)
        {
            return;
        }

        // Each of the three reads is retried, then passed to VerifyDeviceAsync before the next
        // read starts.
        var handler = await RetryRunner.RetryAsync(_service[device], () => _service[device].GetImxInfo(DeviceExtensions.ToDeviceParams(device), device.LogicalAddress), 3, 0);
        await ResponseVerificationExtensions.VerifyDeviceAsync(handler, device);

        var linearInfo = await RetryRunner.RetryAsync(_service[device], () => _service[device].GetSatelliteInfo(DeviceExtensions.DeviceControlTarget(device), null), 3, 0);
        await ResponseVerificationExtensions.VerifyDeviceAsync(linearInfo, device);

        var versionRes = await RetryRunner.RetryAsync(_service[device], () => _service[device].GetVersionInfo(DeviceExtensions.DeviceControlTarget(device)), 3, 0);
        await ResponseVerificationExtensions.VerifyDeviceAsync(versionRes, device);

        // ImxVersion is stored before the IImxDevice overload of SetDefaultVersions runs, because
        // that overload compares ImxVersion against 1.4.0+0.
        var imxVersion = VersionComparer.FormatVersion(versionRes.VersionData.Version);
        (device as IImxDevice).ImxVersion = imxVersion;
        SetDefaultVersions(device as IImxDevice, versionRes.VersionData.VersionCustom.ToString());
    }

    public async Task RebootDevice(Device device)
    {
        // Only satellites with at least one provisioned lamp are handled; any other device returns
        // with nothing done.
        if (device is Satellite)
        {
            var satellite = device as Satellite;
            if (satellite.ProvisionedLamps.Any())
            {
                // Turns null serial numbers into empty strings before the version reads.
                foreach (var lamp in satellite.ProvisionedLamps.Where(HasEmptySerialNumber))
                {
                    lamp.SerialNumber = "";
                }

                // A false result from either lookup path becomes a ProvisioningException here;
                // incompatible linears throw from inside the path instead.
                if (!await GetLumberYardVersionAsync(satellite))
                {
                    throw new ProvisioningException(new MessageFailure<Device>(device, "GetLinearMetaDataAsync", ""));
                }
            }
        }
    }

    private static bool HasEmptySerialNumber(Lamp l) => l.SerialNumber == null;
    /// <summary>
    /// Both predicates test LongAddress == 0; NoLongAddress decides whether long addresses are
    /// fetched at all, NoControllerAddress selects the lamps that receive one.
    /// </summary>
    private static bool NoLongAddress(Lamp l) => l.LongAddress == 0;
    private static bool NoControllerAddress(Lamp l) => l.LongAddress == 0;

    /// <summary>
    /// Fills ComHwVersion only when it is null or empty, so an existing value is kept. Devices
    /// whose EmberVersion is at most 1.4.0+0 get "0", later ones get the VersionCustom string
    /// passed in. Example: EmberVersion 1.3.2+0 yields "0"; 1.5.0+0 yields the controller's value.
    /// </summary>
    private void SetDefaultVersions(Device device, string ControllerHWVersion)
    {
        if (String.IsNullOrEmpty(device.ComHwVersion))
        {
            if (VersionComparer.IsLessThanOrEqualTo(device.EmberVersion, "1.4.0+0"))
            {
                device.ComHwVersion = "0";
            }
            else
            {
                device.ComHwVersion = ControllerHWVersion;
            }
        }
    }
    /// <summary>
    /// Same rule for the Imx side: an empty ControllerHwVersion becomes "0" when ImxVersion is at
    /// most 1.4.0+0, otherwise the passed-in VersionCustom string.
    /// </summary>
    private void SetDefaultVersions(IImxDevice device, string ControllerHWVersion)
    {
        if (String.IsNullOrEmpty(device.ControllerHwVersion))
        {
            if (VersionComparer.IsLessThanOrEqualTo(device.ImxVersion, "1.4.0+0"))
            {
                device.ControllerHwVersion = "0";
            }
            else
            {
                device.ControllerHwVersion = ControllerHWVersion;
            }
        }
    }

    /// <summary>
    /// Strips NUL characters from the stored serial number and name, then queries the unique ID
    /// only if the serial is still empty. Returns false and sets the serial to "" when that query
    /// fails, true otherwise. Example: a stored serial made only of NUL characters becomes empty
    /// and so triggers the query.
    /// </summary>
    private async Task<bool> GetUniqueIDAsync(Device device, DeviceController controller, DeviceAddress address)
    {
        if (device.SerialNumber != null)
        {
            device.SerialNumber = device.SerialNumber.Replace("\0", "");
        }
        if (device.Name != null)
        {
            device.Name = device.Name.Replace("\0", "");
        }
        if (String.IsNullOrEmpty(device.SerialNumber))
        {
            var genericGetUniqueIDRes = await RetryRunner.RetryAsync(controller, () => controller.GetUniqueId(address), 3, 0);
            if (genericGetUniqueIDRes.Status.oblaniaStatus == StatusCodes.OblaniaStatusCode.SUCCESS)
            {
                device.SerialNumber = genericGetUniqueIDRes.UniqueId.Replace("\0", "");
                return true;
            }
            else
            {
                device.SerialNumber = "";
                return false;
            }
        } 
        return true;
    }

    /// <summary>
    /// An existing chip firmware version is kept; repeaters, and linear lamps whose Ember version
    /// is at most 1.3.0+0, get fixed default versions without any query; all other lamps are asked
    /// for chip info. Returns false only when that chip query fails.
    /// </summary>
    private async Task<bool> EnsureChipFirmwareAsync(Lamp lamp)
    {
        if (VersionComparer.HasValue(lamp.ChipFirmwareVersion))
        {
            return true;
        }
        if (lamp.IsRepeater)
        {
            lamp.ChipFirmwareVersion = "0.51.0+0";
            return true;
        }
        if (lamp.LampType == LampKind.Linear && VersionComparer.IsLessThanOrEqualTo(lamp.EmberVersion, "1.3.0+0"))
        {
            lamp.ChipFirmwareVersion = "0.46.0+0";
            return true;
        }

        // Linear lamps are reached through their satellite's address on the lamp's channel over
        // the LINEAR interface; other lamps use their own control target.
        var channel = lamp.LampType == LampKind.Linear
            ? new ChannelAddress(DeviceExtensions.ToDeviceParams(lamp.Satellite), (ushort)lamp.Channel, 0, MessageInterface.OBLANIA_MESSAGE_INTERFACE.LINEAR)
            : DeviceExtensions.LampControlTarget(lamp);

        var res = await RetryRunner.RetryAsync(_service[lamp], () => _service[lamp].GetChipInfo(channel, lamp.LampType), 3, 0);
        if (res.WasSuccessful())
        {
            // A successful response without firmware bytes still returns true and leaves the
            // version unset.
            var firmwareBytes = res.Data.ChipInfo.FirmwareBytes;
            if (firmwareBytes != null)
            {
                AppLog.Instance.Info("ProvisionDEVICEInternal: Retrieved chip firmware version.");
                // Only the first three bytes of FirmwareBytes are used.
                var chipVersion = new FirmwareVersion(firmwareBytes[0], firmwareBytes[1], firmwareBytes[2], new byte[] { 48 });
                lamp.ChipFirmwareVersion = VersionComparer.FormatVersion(chipVersion);
            }
            return true;
        }
        else {
            return false;
        }
    }

    /// <summary>
    /// Compares a freshly read serial number with the one stored on the lamp. An empty read returns
    /// the lamp unchanged; a lamp with no stored serial, or the same serial, just takes the read
    /// value. A different stored serial means another physical device sits at this location, so a
    /// new Lamp object is built for it and returned in place of the passed-in one.
    /// </summary>
    private async Task<Lamp> FoundNewerDeviceAsync(Lamp lamp, string serialNumber, DeviceMetadata linearInfo = null)
    {
        if (VersionComparer.HasText(serialNumber))
        {
            if (VersionComparer.HasText(lamp.SerialNumber) && lamp.SerialNumber != serialNumber) //We found a different physical device in the same location.
            {
                // With metadata available, the replacement is modelled as a linear built from the
                // emitter whose EmitterId equals the lamp's channel and checked against the
                // location; an incompatible one throws an IncompatibleDevice, which callers
                // collect rather than rethrow.
                if (linearInfo != null) //Linear info is known, so check that the new linear fits this location.
                {
                    Lamp newLamp = new Lamp();
                    newLamp.Location = lamp.Location;
                    var emitter = linearInfo.Linears.FirstOrDefault(em => em != null && (long)em.EmitterId == lamp.Channel);
                    newLamp.LampType = LampKind.Linear;
                    newLamp.DeviceFamilyType = linearInfo.DeviceFamilyTypes[lamp.Channel];
                    newLamp.EmberVersion = VersionComparer.FormatVersionData(emitter.VersionData);
                    newLamp.ChipFirmwareVersion = VersionComparer.FormatChipVersion(emitter.ChipVersion);
                    newLamp.ComHwVersion = emitter.VersionData.VersionCustom.ToString();

                    if (!DeviceCompatibility.IsCompatible(newLamp, lamp.Location))
                    {
                        throw new ProvisioningException(new IncompatibleDevice<Device>(lamp, "Replace linear failed", lamp.Channel));
                    }
                }
                //Get/Set Provisioned Token on Adopted Lamp
                if (DeviceRequirementExtensions.LinearLampEmberAndParentZigBeeAtLeast1_9(lamp))
                {
                    // Needed only when LinearLampEmberAndParentZigBeeAtLeast1_9 holds; a failed
                    // SetProvisionedToken throws a MessageFailure, which callers rethrow.
                    var genericSetProvisionHandler = await _service[lamp].SetProvisionedToken(new ChannelAddress(DeviceExtensions.ToDeviceParams(lamp)), true);
                    if (genericSetProvisionHandler.WasNotSuccessful())
                    {
                        throw new ProvisioningException(new MessageFailure<Device>(lamp, "SetProvisionedToken", ""));
                    }
                }

                // The passed-in lamp is marked Unprovisioned and the returned object Found.
                // UpdateDevice copies placement and emitters before the new serial is set, so the
                // event text names the passed-in lamp's serial first and the newly read serial
                // second.
                lamp.Status = Device.DeviceStatus.Unprovisioned;
                Lamp oldLamp = new Lamp(lamp.Location);
                oldLamp.Status = Device.DeviceStatus.Found;
                UpdateDevice(lamp, oldLamp);
                oldLamp.SerialNumber = serialNumber;
                _dataService.CreateEvent(Event.EventTypes.Lamp_Replace_Linear, "DeviceMetadataService Linear Replace: Replacing " + lamp.SerialNumber + " with " + oldLamp.SerialNumber, lamp.Location, lamp);
                oldLamp.Satellite.ClearCache();
                return oldLamp;
            }
            else //This is a lamp we've already used and is known - just update its serial number.
            {
                lamp.SerialNumber = serialNumber;
            }
        }
        return lamp;
    }

    /// <summary>
    /// Copies placement and emitter data from source to target, replacing the target's emitters. A
    /// source name equal to its serial number is not carried over; the target gets a default name
    /// built from its logical address instead, while any other name is copied.
    /// </summary>
    private void UpdateDevice(Lamp source, Lamp target)
    {
        target.LogicalAddress = source.LogicalAddress;
        target.Network = source.Network;
        target.Location = source.Location;
        target.LampType = source.LampType;
        target.ClearEmitters();
        target.AddEmitters(source.Emitters);
        target.EmergencyLamp = source.EmergencyLamp;
        target.Channel = source.Channel;
        target.Satellite = source.Satellite;
        if (source.Name != source.SerialNumber)
        {
            target.Name = source.Name;
        }
        else
        {
            target.SetDefaultName(target.LogicalAddress.ToString());
        }
    }

    /// <summary>
    /// Does nothing for an empty sequence; otherwise it always throws one ProvisioningException
    /// whose single IncompatibleDevice, at position -1, names the satellite of the first entry (or
    /// that device itself when the satellite is null) and lists every position. Example: positions
    /// 2 and 5 give "&lt;name&gt; has incompatible linears at position(s): 2, 5." once the trailing
    /// ", " is trimmed.
    /// </summary>
    public void ReportIncompatibleLinears(IEnumerable<IncompatibleDevice<Device>> incompatibleDevices)
    {
        if (incompatibleDevices.Count() < 1)
        {
            return;
        }

        Device device = (incompatibleDevices.FirstOrDefault().Device as Lamp).Satellite;
        if (device == null)
        {
            device = incompatibleDevices.FirstOrDefault().Device;
        }

        string message = device.Name + " has incompatible linears at position(s): ";
        foreach (var incompatible in incompatibleDevices)
        {
            message = message + incompatible.IncompatibleLinearPosition + ", ";
        }
        message = message.TrimEnd(' ', ',') + ".";

        var report = new IncompatibleDevice<Device>(device, "Incompatible Linears", -1);
        report.ResetDescriptions(message);
        throw new ProvisioningException(report);
    }

    /// <summary>
    /// Controllers at version 1.6.0 or later take the bulk metadata path; older ones take the
    /// per-lamp path with forced refresh.
    /// </summary>
    private async Task<Boolean> GetLumberYardVersionAsync(Satellite satellite)
    {
        if (satellite.GetControllerVersion() >= new System.Version(1, 6, 0))
        {
            return await GetMultiLumberYardVersionAsync(satellite);
        }
        else
        {
            return await GetSingleLumberYardVersionAsync(satellite, true);
        }
    }

    /// <summary>
    /// For each lamp of the satellite, get the serial number and version information of its channel, then the long addresses of lamps that have none.
    /// Controllers prior to v1.6.0 rely on this path alone.
    /// </summary>
    /// <param name="satellite"></param>
    /// <param name="forceRefresh">Read serial numbers and versions even when they are already known.</param>
    /// <returns></returns>
    private async Task<Boolean> GetSingleLumberYardVersionAsync(Satellite satellite, bool forceRefresh)
    {
        // Incompatible linears are collected across the loop and reported together after it, so
        // one incompatible lamp does not stop the rest from being read.
        var IncompatibleDevices = new List<IncompatibleDevice<Device>>();
        foreach (var provisionedLamp in satellite.ProvisionedLamps.ToList())
        {
            // lamp may be swapped for the object returned by FoundNewerDeviceAsync; the later
            // reads then go to that object, while the refresh checks still look at the original
            // provisioned lamp.
            var lamp = provisionedLamp;

            if (!VersionComparer.HasText(provisionedLamp.SerialNumber) || forceRefresh)
            {
                // These reads are not retried; a failed unique-ID read is ignored and the loop
                // moves on to the version read.
                var UniqueIDRes = _service[lamp].GetUniqueId(DeviceExtensions.LampControlTarget(lamp));
                await UniqueIDRes;

                if (UniqueIDRes.Status.oblaniaStatus == StatusCodes.OblaniaStatusCode.SUCCESS)
                {
                    try
                    {
                        lamp = await FoundNewerDeviceAsync(lamp, UniqueIDRes.UniqueId.Replace("\0", "")); //If this lamp exists already, we update the existing one instead of this one.
                    }
                    catch (ProvisioningException mesfail)
                    {
                        // Only incompatibility failures are collected; any other
                        // ProvisioningException, such as a failed SetProvisionedToken, is rethrown
                        // and ends the whole pass.
                        if (mesfail.FailInfo.FirstOrDefault() is IncompatibleDevice<Device> inc)
                        {
                            IncompatibleDevices.Add(inc);
                        }
                        else
                        {
                            throw mesfail;
                        }                     
                    }
                }
            }

            //Lumberyard Emberstack Version
            if (!VersionComparer.HasValue(provisionedLamp.EmberVersion) || forceRefresh)
            {
                var versionRes = _service[lamp].GetVersionInfo(DeviceExtensions.LampControlTarget(lamp));
                await versionRes;
                // A failed version read returns false at once, skipping the remaining lamps and
                // the incompatibility report.
                if (versionRes.Status.oblaniaStatus == StatusCodes.OblaniaStatusCode.SUCCESS)
                {
                    lamp.EmberVersion = VersionComparer.FormatVersion(versionRes.VersionData.Version);
                    lamp.ComHwVersion = versionRes.VersionData.VersionCustom.ToString();
                }
                else
                {
                    return false;
                }
            }

            // The result of the chip firmware step is not checked here.
            await EnsureChipFirmwareAsync(lamp);
        }

        // Throws if anything was collected, before any long addresses are fetched.
        ReportIncompatibleLinears(IncompatibleDevices);

        // One request fetches long addresses for all channels; each lamp still at 0 takes the
        // entry indexed by its Channel.
        if (satellite.ProvisionedLamps.Any(NoLongAddress))
        {
            var chipInfoRes = _service[satellite].GetProviderLongAddresses(DeviceExtensions.ToDeviceParams(satellite));
            await chipInfoRes;
            if (chipInfoRes.Status.oblaniaStatus != StatusCodes.OblaniaStatusCode.SUCCESS)
            {
                return false;
            }

            foreach (var lamp in satellite.ProvisionedLamps.Where(NoControllerAddress))
            {
                //Get a lamp's associated metadata by its 'channel' as specified by the electronics team
                lamp.LongAddress = AddressConverter.ToLongAddress(chipInfoRes.ProviderLongAddressDataArray[lamp.Channel].ChipInfo.Identity.Eui64.Value);
            }
        }

        return true;
    }

    /// <summary>
    /// For a multi-lamp connector, get all the version information for each attached device channel.
    /// </summary>
    /// <param name="satellite"></param>
    /// <param name="lamp"></param>
    /// <returns></returns>
    private async Task<Boolean> GetMultiLumberYardVersionAsync(Satellite satellite, Lamp lamp = null)
    {
        // Reads the satellite's metadata once, then for each lamp whose channel matches an emitter
        // with a valid version, applies serial-number replacement and copies bootloader, Ember,
        // chip, ComHw, family and long-address data from it. Lamps with no such emitter are
        // skipped.
        var linearInfo = await GetSatelliteLinearInfoAsync(satellite);
        var IncompatibleDevices = new List<IncompatibleDevice<Device>>();

        foreach (var provisionedLamp in satellite.ProvisionedLamps.ToList())
        {
            var device = provisionedLamp;
            var linear = linearInfo.Linears.FirstOrDefault(em => em != null && (long)em.EmitterId == device.Channel);
            if (linear == null || !VersionComparer.IsValid(linear.VersionData.Version))
            {
                continue;
            }

            try
            {
                var uniqueID = Encoding.ASCII.GetString(linear.UniqueIdBytes).Replace("\0", "");
                device = await FoundNewerDeviceAsync(device, uniqueID, linearInfo); //If this lamp exists already, we update the existing one instead of this one.
            }
            catch (ProvisioningException mesfail)
            {
                if (mesfail.FailInfo.FirstOrDefault() is IncompatibleDevice<Device> inc)
                {
                    IncompatibleDevices.Add(inc);
                }
                else
                {
                    throw mesfail;
                }      
            }

            // A bootloader version is taken only from controllers meeting
            // SatelliteControllerAtLeast1_9C and only when the channel indexes into
            // BootloaderVersions; otherwise it is set empty. Example: channel 3 with two entries
            // gives "".
            if (!DeviceRequirementExtensions.SatelliteControllerAtLeast1_9C(satellite) || device.Channel >= linearInfo.BootloaderVersions.Count())
            {
                device.BootloaderVersion = "";
            }
            else
            {
                device.BootloaderVersion = linearInfo.BootloaderVersions[device.Channel].ToString();
            }

            device.EmberVersion = VersionComparer.FormatVersionData(linear.VersionData);
            device.ChipFirmwareVersion = VersionComparer.FormatChipVersion(linear.ChipVersion);
            device.ComHwVersion = linear.VersionData.VersionCustom.ToString();
            device.DeviceFamilyType = linearInfo.DeviceFamilyTypes[device.Channel];
            // A long address that is already set is kept.
            if (device.LongAddress == 0)
            {
                device.LongAddress = AddressConverter.ToLongAddress(linear.Eui64.Value);
            }
        }

        ReportIncompatibleLinears(IncompatibleDevices);

        // The per-lamp pass then runs without forced refresh, so it queries only lamps still
        // missing a serial or Ember version, plus the chip and long-address checks; its result is
        // discarded and this method returns true.
        await GetSingleLumberYardVersionAsync(satellite, false);

        return true;
    }

    /// <summary>
    /// Returns false without any query for controllers before 1.6.0; otherwise runs
    /// CreateLampsAsync, which returns true or throws.
    /// </summary>
    public async Task<bool> IsSatelliteOnline(Satellite satellite)
    {
        if (satellite.GetControllerVersion() >= new System.Version(1, 6, 0))
        {
            return await CreateLampsAsync(satellite);
        }
        return false;
    }

    private async Task<bool> CreateLampsAsync(Satellite satellite, Lamp lamp = null)
    {
        var linearInfo = await GetSatelliteLinearInfoAsync(satellite);
        var IncompatibleDevices = new List<IncompatibleDevice<Device>>();

        // Builds a Lamp per emitter slot only to test compatibility with the satellite's location;
        // nothing is added to the satellite. Null slots are skipped, and each incompatible slot is
        // reported by its index.
        for (int i = 0; i < linearInfo.Linears.Length; i++)
        {
            var newLamp = new Lamp();
            newLamp.LampType = LampKind.Linear;
            newLamp.Location = satellite.Location;
            newLamp.Satellite = satellite;
            newLamp.DeviceFamilyType = linearInfo.DeviceFamilyTypes[i];
            var linear = linearInfo.Linears[i];
            if (linear == null)
            {
                continue;
            }
            newLamp.EmberVersion = VersionComparer.FormatVersionData(linear.VersionData);
            newLamp.ChipFirmwareVersion = VersionComparer.FormatChipVersion(linear.ChipVersion);
            if (!DeviceCompatibility.IsCompatible(newLamp, satellite.Location))
            {
                IncompatibleDevices.Add(new IncompatibleDevice<Device>(newLamp, "Replace linear failed", i));
            }
        }

        ReportIncompatibleLinears(IncompatibleDevices);

        return true;
    }

    /// <summary>
    /// For all (multi-) lights connected to this (multi-) controller, get the linear information of each attached device channel.
    /// </summary>
    /// <param name="satellite">The (multi-) controller to query.</param>
    /// <returns>The linear information gathered from the controller's responses.</returns>
    public virtual async Task<DeviceMetadata> GetSatelliteLinearInfoAsync(Satellite satellite)
    {
        var result = new DeviceMetadata();
        // Sends a single empty request to the satellite's own address through a start and complete
        // transmit sequence; either phase returning any response entries is treated as failure.
        var transmitCommands = new List<ActionItem>();
        var address = DeviceExtensions.ToDeviceParams(satellite);
        transmitCommands.Add(new ActionItem
        {
            Targets = new HashSet<IMessageTarget> { new ChannelAddress(address) },
            Commands = new List<CommandItem> { MessageInterface.CreateMessage(new ChannelAddress(), new EmptyRequest()).Command }
        });

        var transmitter = new CommandTransmitter(_service[satellite]);
        var addresses = new HashSet<DeviceAddress> { address };

        var startTransmitCommandsResponse = await transmitter.StartTransmitCommands(address, transmitCommands, addresses, true, false, true, 0, null, true, false, false);
        if (startTransmitCommandsResponse.Any())
        {
            throw new ProvisioningException(new MessageFailure<Device>(satellite, "Failed to get linear info during StartTransmitCommands.", ""));
        }

        var completeTransmitCommandsResponse = await transmitter.CompleteTransmitCommands(address, transmitCommands, addresses, true, null);
        if (completeTransmitCommandsResponse.Any())
        {
            throw new ProvisioningException(new MessageFailure<Device>(satellite, "Failed to get linear info during CompleteTransmitCommands.", ""));
        }

        // The collected responses are then fetched and awaited; a non-SUCCESS status throws.
        var getPublishingPropResponsesRes = await _service[satellite].GetPublishingPropResponses(new ChannelAddress(address), null);
        await getPublishingPropResponsesRes.Task;

        if (getPublishingPropResponsesRes.Status.oblaniaStatus != StatusCodes.OblaniaStatusCode.SUCCESS)
        {
            throw new ProvisioningException(new MessageFailure<Device>(satellite, "Failed to get lienar info during GetPublishingPropResponses.", ""));
        }

        // Messages are walked in order. A START_PROP_RESPONSE opens a group of TotalFragments
        // fragments in consecutive slots; each is fed to HandleResponse and the index skips past
        // them. Example: at i = 4 with TotalFragments 3, items 4, 5 and 6 are handled, j ends at
        // 3, i becomes 6 and the loop moves on to 7. Other opcodes are ignored.
        for (int i = 0; i < getPublishingPropResponsesRes.Messages.Count; i++)
        {
            var opCode = getPublishingPropResponsesRes.Messages.Items[i];

            if (opCode.Message.Opcode == StatusCodes.OpcodeType.START_PROP_RESPONSE)
            {
                // Update our result with the emitter info packet.
                result.HandleResponse(opCode.Message.StartPropResponse);

                // Update our result with all subsequent emitter info packets.
                var j = 1;
                while (j < opCode.Message.StartPropResponse.TotalFragments)
                {
                    result.HandleResponse(getPublishingPropResponsesRes.Messages.Items[i + j].Message.StartPropResponse);
                    j++;
                }

                i += (j - 1);
            }
        }

        return result;
    }
    #endregion
}
