/*
 * Reads version, serial number, chip firmware and hardware revision data from devices over their
 * controllers and writes it onto the device records. It also replaces a lamp with a new one when
 * the serial number the lamp reports differs from the stored one. PingDevice runs ResetDevice,
 * UpdateDeviceFirmware and RebootDevice in that order. For satellites, RebootDevice picks by
 * controller version between one bulk metadata read (GetSatelliteMetadataAsync, then
 * ReadLinearsFromSatelliteAsync) and querying each lamp (UpdateSatelliteLinearsAsync).
 * Incompatible replacements are collected per lamp and thrown together by ThrowIfIncompatible,
 * while other failures raise ProvisioningException at once. Shared state is the registry, which
 * maps each device to its controller, and the device objects themselves, which the methods mutate
 * in place.
 */
using StatusCodes = EnumCodec;
using Oblania.Controller.Response;
using Oblania.Data;
using Oblania.Data.Entities;
using Oblania.Data.Services;
using Oblania.UI.Reporting;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

public class DeviceProvisioner : IDeviceDiagnostics
{
    private ISatelliteService satelliteService;
    private IDeviceRegistry deviceRegistry;
    /// <summary>
    /// Built by the constructor rather than passed in; its only use here is logging lamp
    /// replacements in ResolveLampAsync.
    /// </summary>
    private IPersistenceService persistenceService;

    public DeviceProvisioner(ISatelliteService service, IDeviceRegistry registry)
    {
        satelliteService = service;
        deviceRegistry = registry;
        // Points the persistence service at the same endpoint as the satellite service.
        persistenceService = new PersistenceService(satelliteService.ServiceEndpoint);
    }

    /// <summary>
    /// Gets identifiers from the device
    /// </summary>
    public async Task PingDevice(Device device)
    {
        // Any exception stops the later steps, so a failed version read skips the CPU and
        // satellite steps for that device.
        await ResetDevice(device);
        await UpdateDeviceFirmware(device);
        await RebootDevice(device);
    }

    /// <summary>
    /// Gets the ember and com versions of a device and saves them to the device record.
    /// </summary>
    public async Task ResetDevice(Device device)
    {
        // Linear lamps are skipped here; their versions are filled in when their satellite is
        // processed in RebootDevice.
        if ((device is Lamp) && ((device as Lamp).LampType == LampKind.Linear))
        {
            return;
        }

        // gather version info
        bool useDefaultAddress = deviceRegistry[device].GetControlDevice().tvtiittqqf == 0;
        // When the control device's tvtiittqqf is zero, the controller is looked up through the
        // registry as a CloudHub in cached read mode, and the device is addressed by its logical
        // address with a zero second part; otherwise the registry's mapped controller and the
        // device's own parameters are used.
        DeviceController nextController = useDefaultAddress ? (deviceRegistry as CloudHub).FindForDevice(device, ReadMode.Cached) : deviceRegistry[device];
        DeviceAddress nextServer = useDefaultAddress ? new DeviceAddress(device.LogicalAddress, 0) : DeviceExtensions.ToDeviceParams(device);
        // The query runs through RetryRunner with arguments 3 and 0, and only the status of the
        // response it returns is checked below.
        VersionInfoResponse NewInfo = await RetryRunner.RunAsync(
            nextController,
            () => nextController.fvsyrjowvb(nextServer),
            3, 0);

        if (NewInfo.Status.oblaniaStatus == StatusCodes.OblaniaStatusCode.Success)
        {
            // EmberVersion must be set before ApplyComHwVersion, which compares it against
            // 1.4.0+0.
            device.EmberVersion = VersionComparer.FormatVersion(NewInfo.VersionData.Version);

            ApplyComHwVersion(device, NewInfo.VersionData.VersionCustom.ToString());

            // Queries the controller only when the serial number is empty; the returned bool is
            // not used here.
            await TryLoadSerialNumberAsync(device, nextController, nextServer);

            // lamps also need their chip firmware version
            if (device is Lamp)
            {
                // A failed chip firmware read returns false and is not turned into an exception
                // here.
                await LoadChipFirmwareAsync(device as Lamp);
            }
        }
        else
        {
            // The failure carries the operation name and the status text of the response.
            throw new ProvisioningException(
              (IFailureInfo)new MessageFailure<Device>(
                device, "GetVersionInfo",
                NewInfo.Status.ToString()));
        }
    }

    private void ApplyComHwVersion(Device device, string hwVersion)
    {
        //get device HW ComVersion
        if (string.IsNullOrEmpty(device.ComHwVersion))
        {
            // Firmware at or below 1.4.0+0, as IsOlder is used for the same boundary in
            // LoadChipFirmwareAsync, records "0" instead of the reported hardware revision. An
            // already set value is never overwritten.
            if (VersionComparer.IsOlder(device.EmberVersion, "1.4.0+0"))
            {
                device.ComHwVersion = "0";
            }
            else
                device.ComHwVersion = hwVersion;
        }
    }

    /// <summary>
    /// Same rule as ApplyComHwVersion, keyed on ImxVersion and ControllerHwVersion. Example: with
    /// ImxVersion older than 1.4.0+0 and an empty ControllerHwVersion, "0" is stored, and later
    /// newer firmware never replaces it because the field is no longer empty.
    /// </summary>
    private void ApplyControllerHwVersion(IImxDevice device, string hwVersion)
    {
        //get device HW controller version
        if (string.IsNullOrEmpty(device.ControllerHwVersion))
        {
            if (VersionComparer.IsOlder(device.ImxVersion, "1.4.0+0"))
            {
                device.ControllerHwVersion = "0";
            }
            else
                device.ControllerHwVersion = hwVersion;
        }
    }

    /// <summary>
    /// Returns true when a serial number was already present or was read successfully; on a failed
    /// read the serial number is set to empty and false is returned.
    /// </summary>
    private async Task<bool> TryLoadSerialNumberAsync(Device device, DeviceController controller, DeviceAddress address)
    {
        // remove all '\0' chars from serial number and name
        if (device.SerialNumber != null)
            device.SerialNumber = device.SerialNumber.Replace("\0", "");
        if (device.Name != null)
            device.Name = device.Name.Replace("\0", "");
        // A stored serial made only of NUL characters is empty after stripping, so it is read
        // again from the device.
        if (!string.IsNullOrEmpty(device.SerialNumber))
        {
            //don't override legit serial number
            return true;
        }
        AttachLinearResponse ManuDataInfo = await RetryRunner.RunAsync(
            controller,
            () => controller.fvsyrjowvv(address),
            3, 0);

        if (ManuDataInfo.Status.oblaniaStatus == StatusCodes.OblaniaStatusCode.Success)
        {
            // The reported serial is stripped of NULs the same way as the stored one.
            device.SerialNumber = ManuDataInfo.ueipgyjmmu.Replace("\0", "");
            return true;
        }
        device.SerialNumber = "";
        return false;
    }

    /// <summary>
    /// Gets version information of a device with its own CPU and stores it on the device record.
    /// </summary>
    public async Task UpdateDeviceFirmware(Device device)
    {
        // Devices without a CPU are left untouched.
        if (device.HasCPU)
        {
            // Three steps run in fixed order, and each response goes through VerifyDeviceAsync
            // before the next starts: fvsyrjowtj with the device parameters and logical address,
            // StoreAddressMap with a null address list, then the version query.
            var NewInfo = await RetryRunner.RunAsync(deviceRegistry[device],
                                          () => deviceRegistry[device].fvsyrjowtj(DeviceExtensions.ToDeviceParams(device), device.LogicalAddress),
                                          3, 0);

            await ResponseVerificationExtensions.VerifyDeviceAsync(NewInfo, device);

            var satelliteInfo = await RetryRunner.RunAsync(deviceRegistry[device], () => deviceRegistry[device].StoreAddressMap((MessageTarget)DeviceExtensions.DeviceControlTarget(device), (List<DeviceAddress>)null), 3, 0);

            await ResponseVerificationExtensions.VerifyDeviceAsync(satelliteInfo, device);

            var versionInfo = await RetryRunner.RunAsync(deviceRegistry[device], () => deviceRegistry[device].fvsyrjowvb((MessageTarget)DeviceExtensions.DeviceControlTarget(device)), 3, 0);
            await ResponseVerificationExtensions.VerifyDeviceAsync(versionInfo, device);

            string imxVersion = VersionComparer.FormatVersion(versionInfo.VersionData.Version);

            (device as IImxDevice).ImxVersion = imxVersion;
            // Applied after ImxVersion is assigned so its 1.4.0+0 check sees the newly read
            // version.
            ApplyControllerHwVersion((device as IImxDevice), versionInfo.VersionData.VersionCustom.ToString());
        }
    }

    /// <summary>
    /// Loads the linear meta data of a satellite's provisioned lamps.
    /// </summary>
    public async Task RebootDevice(Device device)
    {
        // Only satellites with at least one provisioned lamp are synced; anything else returns
        // without work.
        if (!(device is Satellite))
        {
            return;
        }

        Satellite satellite = device as Satellite;
        if (!satellite.ProvisionedLamps.Any())
        {
            return;
        }

        // Null serial numbers become empty strings so later text checks and comparisons see a
        // string rather than null.
        foreach (Lamp emitter in satellite.ProvisionedLamps.Where(l => l.SerialNumber == null))
        {
            emitter.SerialNumber = "";
        }

        // A false result from either sync path becomes a ProvisioningException with empty detail
        // text.
        if (!await SyncSatelliteVersionAsync(satellite))
        {
            throw new ProvisioningException(
                (IFailureInfo)new MessageFailure<Device>(
                  device, "GetLinearMetaDataAsync", ""));
        }
    }

    /// <summary>
    /// Returns true when the chip version is already valid, set by a fixed rule, or read
    /// successfully; false only when the device query fails.
    /// </summary>
    private async Task<bool> LoadChipFirmwareAsync(Lamp lamp)
    {
        if (VersionComparer.IsValid(lamp.ChipFirmwareVersion))
        {
            return true;
        }

        // Repeaters get a fixed version without any query.
        if (lamp.IsRepeater)
        {
            lamp.ChipFirmwareVersion = "0.51.0+0";
            return true;
        }

        // Example: a linear lamp with EmberVersion older than 1.3.0+0 gets 0.46.0+0 with no query;
        // at 1.3.0+0 or newer it is queried.
        if ((lamp.LampType == LampKind.Linear) &&
          VersionComparer.IsOlder(lamp.EmberVersion, "1.3.0+0"))
        {
            lamp.ChipFirmwareVersion = "0.46.0+0"; // chip type indistinguishable, but we know version <= 0.46.0
            return true;
        }

        // Linear lamps are addressed through their satellite on the lamp's channel with the LINEAR
        // interface; other lamps use their own control target.
        ChannelAddress r_id2 = lamp.LampType == LampKind.Linear ? new ChannelAddress(DeviceExtensions.ToDeviceParams(lamp.Satellite), (ushort)lamp.Channel, (ushort)0, MessageInterface.OBLANIA_MESSAGE_INTERFACE.LINEAR) :
          DeviceExtensions.LampControlTarget(lamp);
        var getc3FirmwareVer = await RetryRunner.RunAsync(
            deviceRegistry[lamp],
            () => deviceRegistry[lamp].fvsyrjowvd((MessageTarget)r_id2, lamp.LampType),
            3, 0);

        if (getc3FirmwareVer.WasSuccessful())
        {
            // A successful response without version bytes still returns true and leaves
            // ChipFirmwareVersion unchanged.
            if (getc3FirmwareVer.klwtdeisip.smlywviakl.pcrgmnrayq != null)
            {
                AppLog.Instance.pfdoviqjrx("ProvisionDEVICEInternal: Retrieved chip firmware version.", new object[0]);

                // The first three bytes are major, minor and patch, and the build part is the
                // character '0'. Example: bytes 1, 2, 3 give FirmwareVersion(1, 2, 3, '0'), which
                // is then formatted into the stored text.
                var major = getc3FirmwareVer.klwtdeisip.smlywviakl.pcrgmnrayq[0];
                var minor = getc3FirmwareVer.klwtdeisip.smlywviakl.pcrgmnrayq[1];
                var patch = getc3FirmwareVer.klwtdeisip.smlywviakl.pcrgmnrayq[2];

                FirmwareVersion ChipFwVersion = new FirmwareVersion(major, minor, patch, new byte[] { (byte)'0' });
                lamp.ChipFirmwareVersion = VersionComparer.FormatVersion(ChipFwVersion);
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Example: controller version 1.6.0 or later reads the bulk metadata, while 1.5.x queries each
    /// lamp with force set, so every lamp's serial and versions are reread.
    /// </summary>
    private async Task<bool> SyncSatelliteVersionAsync(Satellite satellite)
    {
        // for 1.6 or later read the linears' meta data directly
        if (satellite.GetControllerVersion() >= new Version(major: 1, minor: 6, build: 0))
        {
            return await ReadLinearsFromSatelliteAsync(satellite, null);
        }
        return await UpdateSatelliteLinearsAsync(satellite, true);
    }

    /// <summary>
    /// Returns true without contacting the satellite.
    /// </summary>
    public async Task<bool> IsSatelliteOnline(Satellite satellite)
    {
        return true;
    }

    /// <summary>
    /// Runs three stages against the satellite's controller, each of which must succeed or a
    /// ProvisioningException is thrown: start transmitting one command, complete the transmission,
    /// then collect the responses. Grey-scan entries from those responses are fed into the returned
    /// DeviceMetadata.
    /// </summary>
    public virtual async Task<DeviceMetadata> GetSatelliteMetadataAsync(Satellite satellite)
    {
        DeviceMetadata Response = new DeviceMetadata();
        List<ActionItem> UARTFilenames = new List<ActionItem>();

        var r_id2 = DeviceExtensions.ToDeviceParams(satellite);
        // A single action item targets the satellite's own channel with one command built from an
        // empty request.
        UARTFilenames.Add(new ActionItem
        {
            hvoaffiuhn = new HashSet<MessageTarget> { new ChannelAddress(r_id2) },
            hvoaffiuho = new List<CommandItem> { MessageInterface.uulndyhgul(new ChannelAddress(), new EmptyRequest()).jhuthlupvp }
        });

        var dev = new CommandTransmitter(deviceRegistry[satellite]);

        // The satellite's own address is both the transmit target and the only excluded address,
        // for both stages.
        var exclude = new HashSet<DeviceAddress> { r_id2 };
        var devInfo = await dev.vxpgfhvkqz(r_id2, UARTFilenames, exclude, true, false, true, 0, null, true, false, false);

        // A non-empty result from either transmit stage counts as failure.
        if (devInfo.Any())
        {
            throw new ProvisioningException(
              (IFailureInfo)new MessageFailure<Device>(
                satellite, "Failed to get linear info during StartTransmitCommands.", ""));
        }

        var completeInfo = await dev.vxpgfhvkra(r_id2, UARTFilenames, exclude, true, null);
        if (completeInfo.Any())
        {
            throw new ProvisioningException(
              (IFailureInfo)new MessageFailure<Device>(
                satellite, "Failed to get linear info during CompleteTransmitCommands.", ""));
        }

        LinearMetaResponse Info = await deviceRegistry[satellite].fvsyrjowuq(new ChannelAddress(r_id2), null);

        // The response's Task must finish before its status and entries are read.
        await Info.Task;

        if (Info.Status.oblaniaStatus != StatusCodes.OblaniaStatusCode.Success)
        {
            throw new ProvisioningException(
              (IFailureInfo)new MessageFailure<Device>(
                satellite, "Failed to get lienar info during GetPublishingPropResponses.", ""));
        }

        // Entries that are not grey-scan commands are skipped one by one.
        for (int i = 0; i < Info.dwldyiwvle.rsslxrinmy; i++)
        {
            ResponseEntry res = Info.dwldyiwvle.rsslxrinmz[i];
            if (res.usgwcsaenb.ucusuvdlak == StatusCodes.OpcodeType.NLWGreyScan_cmd)
            {
                Response.HandleResponse((ChannelResetPolicy)res.usgwcsaenb.ucusuvdlgy);
                // A grey-scan entry heads a group of Total responses and itself counts as the
                // first. The following entries are read by position from i+j, whatever their
                // opcode.
                int j = 1;
                while (j < res.usgwcsaenb.ucusuvdlgy.Total)
                {
                    Response.HandleResponse((ChannelResetPolicy)Info.dwldyiwvle.rsslxrinmz[i + j].usgwcsaenb.ucusuvdlgy);
                    j++;
                }
                // Example: a grey-scan entry at i=2 with Total 3 handles entries 2, 3 and 4; j
                // ends at 3, i becomes 4, and the loop increment resumes at 5. With Total 0 or 1,
                // only the entry itself is handled and i is unchanged.
                i += j - 1;
            }
        }
        return Response;
    }

    // sync linears - set linear attributes to the device objects
    private async Task<bool> UpdateSatelliteLinearsAsync(Satellite satellite, bool force)
    {
        // Incompatible replacements are collected and thrown together after all lamps are
        // processed; other provisioning errors propagate at once.
        List<IncompatibleDevice<Device>> errors = new List<IncompatibleDevice<Device>>();

        // Iterates a copy of the lamp list, and a lamp returned by ResolveLampAsync replaces the
        // local variable for the rest of this iteration only.
        foreach (Lamp emitter in satellite.ProvisionedLamps.ToList())
        {
            Lamp device = emitter;
            // With force false, only lamps without a serial number are queried.
            if (!VersionComparer.HasText(emitter.SerialNumber) || force)
            {
                // These queries are single attempts, not run through RetryRunner, and a failed
                // serial read is ignored.
                AttachLinearResponse getcCptrInfoResult = deviceRegistry[device].fvsyrjowvv((MessageTarget)DeviceExtensions.LampControlTarget(device));
                await getcCptrInfoResult;

                if (getcCptrInfoResult.Status.oblaniaStatus == StatusCodes.OblaniaStatusCode.Success)
                {
                    try
                    {
                        device = await ResolveLampAsync(device, getcCptrInfoResult.ueipgyjmmu.Replace("\0", ""), null);
                    }
                    catch (ProvisioningException e)
                    {
                        // Only the first error of the exception is inspected.
                        if ((e.Errors.FirstOrDefault() as IncompatibleDevice<Device>) != null)
                        {
                            errors.Add(e.Errors.FirstOrDefault() as IncompatibleDevice<Device>);
                        }
                        else
                        {
                            throw e;
                        }
                    }
                }
            }

            // The check reads the original lamp's EmberVersion, while the query and the update go
            // to the possibly replaced lamp.
            if (!VersionComparer.IsValid(emitter.EmberVersion) || force)
            {
                VersionInfoResponse getDevVerResult = deviceRegistry[device].fvsyrjowvb((MessageTarget)DeviceExtensions.LampControlTarget(device));
                await getDevVerResult;

                // A failed version read returns false at once, before the remaining lamps are
                // processed and before collected incompatibility errors are thrown.
                if (getDevVerResult.Status.oblaniaStatus == StatusCodes.OblaniaStatusCode.Success)
                {
                    // Unlike ApplyComHwVersion, this overwrites ComHwVersion every time and has no
                    // 1.4.0+0 rule.
                    device.EmberVersion = VersionComparer.FormatVersion(getDevVerResult.VersionData.Version);
                    device.ComHwVersion = getDevVerResult.VersionData.VersionCustom.ToString();
                }
                else
                    return false;
            }

            // A failed chip firmware read is ignored here.
            await LoadChipFirmwareAsync(device);
        }

        ThrowIfIncompatible(errors);

        // Lamps still lacking a long address get it from one attached-chip query on the satellite,
        // indexed by each lamp's channel; a failed query returns false.
        if (satellite.ProvisionedLamps.Where(tl => tl.LongAddress == 0UL).Any())
        {
            ChipInfo deviceResponse = deviceRegistry[satellite].GetAttachedChips(DeviceExtensions.ToDeviceParams(satellite));
            await deviceResponse;

            if (deviceResponse.Status.oblaniaStatus != StatusCodes.OblaniaStatusCode.Success)
            {
                return false;
            }

            foreach (var emitter in satellite.ProvisionedLamps.Where(x => x.LongAddress == 0UL))
            {
                emitter.LongAddress = AddressConverter.htmfgbqlpt(deviceResponse.Ports[emitter.Channel].pklpavvtib.dpsusjaaci.awbdjettyv.fkaqpsxbqj);
            }
        }

        return true;
    }

    /// <summary>
    /// Does nothing for an empty sequence; otherwise throws one IncompatibleDevice error that names
    /// every collected position.
    /// </summary>
    public void ThrowIfIncompatible(System.Collections.Generic.IEnumerable<IncompatibleDevice<Device>> incompatibleDevices)
    {
        // handle incompatible devices
        if (incompatibleDevices.Count() >= 1)
        {
            // The error is attributed to the first device's satellite when that device is a lamp,
            // else to the device itself.
            var firstLamp = incompatibleDevices.FirstOrDefault().Device as Lamp;
            Device relatedController = firstLamp != null ? firstLamp.Satellite : null;

            if (relatedController == null)
            {
                relatedController = incompatibleDevices.FirstOrDefault().Device;
            }
            var errStr = "Incompatible linears at position(s): ";
            foreach (var emitter in incompatibleDevices)
            {
                errStr += emitter.IncompatibleLinearPosition + ", ";
            }
            // Example: positions 2 and 5 build "...: 2, 5, ", which trims to "...: 2, 5" and then
            // ends with a period.
            errStr = errStr.TrimEnd(' ', ',') + ".";

            // The combined error uses -1 as its position; the individual positions are in its
            // description instead.
            IncompatibleDevice<Device> e = new IncompatibleDevice<Device>(
                relatedController, "Incompatible Linears", -1);
            e.ResetDescriptions(errStr);
            throw new ProvisioningException((IFailureInfo)e);
        }
    }

    /// <summary>
    /// Creates a lamp from linear provisioned properties
    /// </summary>
    /// <param name="lamp">The provisioned lamp</param>
    /// <param name="serialNumber">The serial number reported by the linear</param>
    /// <param name="metadata">Linear meta data of the satellite, if available</param>
    private async Task<Lamp> ResolveLampAsync(Lamp lamp, string serialNumber, DeviceMetadata metadata = null)
    {
        // An empty reported serial leaves the lamp as it is.
        if (!VersionComparer.HasText(serialNumber))
        {
            return lamp;
        }

        // Replacement happens only when the lamp already has a serial and it differs; a lamp with
        // no serial, or with the same one, just gets the reported serial at the end.
        if (VersionComparer.HasText(lamp.SerialNumber) && (lamp.SerialNumber != serialNumber))
        {
            // With metadata, a candidate built from the entry on the lamp's channel must be
            // compatible with the lamp's location. Otherwise an IncompatibleDevice error carrying
            // the channel is thrown, which both callers collect instead of failing at once.
            if (metadata != null)
            {
                Lamp candidate = new Lamp();
                candidate.Location = lamp.Location;

                var response = metadata.dwldyiwvla.FirstOrDefault(tl => (long)tl.ygllqrmdkg == lamp.Channel);
                candidate.DeviceFamilyType = metadata.dwldyiwvlc[lamp.Channel];
                candidate.EmberVersion = VersionComparer.FormatVersionData(response.ygllqrmdki);
                candidate.ChipFirmwareVersion = VersionComparer.FormatChipVersion(response.ygllqrmdkk);
                candidate.ComHwVersion = response.ygllqrmdki.VersionCustom.ToString();

                if (!DeviceCompatibility.IsCompatible(candidate, lamp.Location))
                {
                    throw new ProvisioningException(
                        (IFailureInfo)new IncompatibleDevice<Device>(lamp, "Replace linear failed", lamp.Channel));
                }
            }

            // Lamps that meet the 1.9 requirement are sent fvsyrjoxhk with true before the swap; a
            // failure aborts with a SetProvisionedToken error before the old lamp's status is
            // changed.
            if (DeviceRequirementExtensions.LinearLampEmberAndParentZigBeeAtLeast1_9(lamp))
            {
                var setdlResponse = await deviceRegistry[lamp].fvsyrjoxhk(new ChannelAddress(DeviceExtensions.ToDeviceParams(lamp)), true);

                if (setdlResponse.WasNotSuccessful())
                {
                    throw new ProvisioningException(
                      (IFailureInfo)new MessageFailure<Device>(
                        lamp, "SetProvisionedToken", ""));
                }
            }
            // The old lamp is marked JustProvisioned, and a new Provisioned lamp is built at the
            // same location from its properties with the reported serial number.
            lamp.Status = Device.DeviceStatus.JustProvisioned;

            Lamp NewNewlamp = new Lamp(lamp.Location);
            NewNewlamp.Status = Device.DeviceStatus.Provisioned;
            CopyLampProperties(lamp, NewNewlamp);
            NewNewlamp.SerialNumber = serialNumber;
            // The event names both the old and the new serial, so it must be created after
            // NewNewlamp.SerialNumber is set.
            persistenceService.CreateEvent(Event.EventTypes.MetaDataService_Info_Linear_Replace, "DeviceMetadataService Linear Replace: Replacing "
            + lamp.SerialNumber + " with " + NewNewlamp.SerialNumber, lamp.Location, lamp);

            // The new lamp's satellite is the old lamp's, copied in CopyLampProperties; its cache
            // is cleared after the swap.
            NewNewlamp.Satellite.ClearCache();

            return NewNewlamp;
        }

        lamp.SerialNumber = serialNumber;

        return lamp;
    }

    /// <summary>
    /// Copies addressing, network, location, type, emitters, emergency flag, channel and satellite;
    /// the serial number and status are left to the caller.
    /// </summary>
    private void CopyLampProperties(Lamp source, Lamp target)
    {
        target.LogicalAddress = source.LogicalAddress;
        target.Network = source.Network;
        target.Location = source.Location;
        target.LampType = source.LampType;
        // Emitters are cleared first so the target holds exactly the source's emitters.
        target.ClearEmitters();
        target.AddEmitters(source.Emitters);
        target.EmergencyLamp = source.EmergencyLamp;
        target.Channel = source.Channel;
        target.Satellite = source.Satellite;
        // A name equal to the old serial number is not carried over; the new lamp gets a default
        // name from its logical address instead.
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
    /// Gets individual linear info and syncs the satellite's linears
    /// </summary>
    private async Task<bool> ReadLinearsFromSatelliteAsync(Satellite satellite, Lamp linear = null)
    {
        // Fetches metadata once; GetSatelliteMetadataAsync throws if any of its stages fail.
        DeviceMetadata NewToken = await GetSatelliteMetadataAsync(satellite);
        var errors = new List<IncompatibleDevice<Device>>();
        bool needResave = false;

        foreach (var tlamp in satellite.ProvisionedLamps.ToList())
        {
            var sltestt = tlamp;
            // Lamps with no metadata entry on their channel, or with an invalid version there, are
            // skipped entirely.
            var response = NewToken.dwldyiwvla.FirstOrDefault(tl => (long)tl.ygllqrmdkg == tlamp.Channel);
            if (response == null || !VersionComparer.IsValid(response.ygllqrmdki.Version))
                continue;
            try
            {
                // The serial bytes are decoded as ASCII with NULs removed, and passing the
                // metadata sends replacements through the compatibility check.
                sltestt = await ResolveLampAsync(tlamp, System.Text.Encoding.ASCII.GetString(response.ygllqrmdkj).Replace("\0", ""), NewToken);
            }
            catch (ProvisioningException e)
            {
                // On an incompatibility error, sltestt stays the original lamp and its fields
                // below are still updated.
                if ((e.Errors.FirstOrDefault() as IncompatibleDevice<Device>) != null)
                {
                    errors.Add(e.Errors.FirstOrDefault() as IncompatibleDevice<Device>);
                }
                else
                {
                    throw e;
                }
            }
            // The bootloader version is taken only when the controller meets the 1.9C requirement
            // and the channel is inside the list; otherwise it is empty.
            sltestt.BootloaderVersion = (DeviceRequirementExtensions.SatelliteControllerAtLeast1_9C(satellite)
                                         && sltestt.Channel < NewToken.dwldyiwvlb.Count()
                                         ? NewToken.dwldyiwvlb[sltestt.Channel].ToString() : "");
            sltestt.EmberVersion = VersionComparer.FormatVersionData(response.ygllqrmdki);
            sltestt.ChipFirmwareVersion = VersionComparer.FormatChipVersion(response.ygllqrmdkk);
            sltestt.ComHwVersion = response.ygllqrmdki.VersionCustom.ToString();
            sltestt.DeviceFamilyType = NewToken.dwldyiwvlc[sltestt.Channel];

            // An existing long address is kept; only zero addresses are filled from the metadata
            // entry.
            if (sltestt.LongAddress == 0UL)
            {
                sltestt.LongAddress = AddressConverter.htmfgbqlpt(response.ygllqrmdkh.fkaqpsxbqj);
            }
        }
        // check errors and handle em

        ThrowIfIncompatible(errors);

        // With force false it only queries lamps still lacking a serial or a valid version, loads
        // chip firmware and fills zero long addresses; its result is not checked.
        await UpdateSatelliteLinearsAsync(satellite, false); // don't reset long addresses

        // Returns true whenever no exception was thrown.
        return !needResave;
    }
}
