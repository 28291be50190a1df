/*
 * Builds an in-memory catalog of firmware images and answers which image fits a given device. The
 * constructor keeps the releases that the running software is new enough for and reads each
 * image's header from disk. It files each image by hardware type and then, in a FirmwareBucket,
 * under every device-type and hardware-revision key its header lists. A bucket keeps only the
 * newest image per key and throws when two images share version numbers. Lookups build the same
 * key from a device or from raw values, and throw ProvisioningException when the hardware type,
 * the revision or the key is missing.
 */
using StatusCodes = EnumCodec;
using FirmwareSpec = HardwareDescriptor;
using DeviceKey = SupportedDevice;
using LampKind = Oblania.Data.Entities.LampType;
using Controller = Oblania.Controller.Controller;
using System;
using System.Collections.Generic;
using System.Linq;
using Oblania.Data.Entities;
using Oblania.UI.Reporting;
using Oblania.Controller;
using Oblania.Data;
using Oblania.Data.Services;

public class FirmwareCatalog
{
    public IPersistenceService PersistenceService
    {
        get
        {
            return _persistenceService;
        }
    }

    // (hwtype -> (fwreleasekey -> fwrelease))
    Dictionary<StatusCodes.HardwareType, FirmwareBucket> _releaseLookup;
    private readonly IPersistenceService _persistenceService;

    public FirmwareCatalog(IEnumerable<FirmwareRelease> releases, IPersistenceService persistenceService,
        System.Version manufacturingSWversion = null)
    {
        _persistenceService = persistenceService;
        _releaseLookup = new Dictionary<StatusCodes.HardwareType, FirmwareBucket>();

        // A null release list yields an empty catalog: every lookup that needs a hardware type
        // then throws, while the set-returning methods return empty sets.
        if (releases == null)
            return;

        foreach (var release in releases.Where(r => IsAppRequired(r, manufacturingSWversion)))
        {
            // Headers are read from the path ResolveFirmwarePath picks, and a null header skips
            // the release without error.
            var key = AddressConverter.ReadFirmwareHeader(ResolveFirmwarePath(release));

            if (key == null)
                continue;

            if (!_releaseLookup.ContainsKey(key.HardwareType))
                _releaseLookup.Add(key.HardwareType, new FirmwareBucket());

            var target = new FirmwareEntry(key, release);
            // Passing the persistence service lets the bucket log an error event before it throws
            // on duplicate versions. That exception leaves the constructor, so no catalog is
            // built.
            _releaseLookup[key.HardwareType].AddEntry(target, _persistenceService);
        }
    }

    private bool IsAppRequired(FirmwareRelease release, System.Version manufacturingSWversion)
    {
        // Releases with no minimum, and every release when no manufacturing version is given, are
        // kept.
        if (string.IsNullOrEmpty(release.MinSwVersionRequired) || manufacturingSWversion == null)
            return true;

        int testedMajorVersion = 0, testedMinorVersion = 0, testedBuild = 0;

        // Missing parts of the minimum default to 0, so "2" is read as 2.0.0. A non-numeric part
        // makes int.Parse throw FormatException.
        var testedDelimited = release.MinSwVersionRequired.Split('.');

        if (testedDelimited.Length > 0)
            testedMajorVersion = int.Parse(testedDelimited[0]);

        if (testedDelimited.Length > 1)
            testedMinorVersion = int.Parse(testedDelimited[1]);

        if (testedDelimited.Length > 2)
            testedBuild = int.Parse(testedDelimited[2]);

        // The nested tests reject only a running version below the minimum, compared as major,
        // then minor, then build. With a minimum of 2.3.5, running 2.3.4 or 1.9.9 is rejected,
        // while 2.3.5 and 2.4.0 are kept.
        if (manufacturingSWversion.Major <= testedMajorVersion)
            if (manufacturingSWversion.Major != testedMajorVersion || manufacturingSWversion.Minor <= testedMinorVersion)
                if (manufacturingSWversion.Major != testedMajorVersion || manufacturingSWversion.Minor != testedMinorVersion || manufacturingSWversion.Build < testedBuild)
                    return false;

        return true;
    }

    public string ResolveFirmwarePath(FirmwareRelease release)
    {
        string[] prefixList = { "C:", "P:", "FILE2" };

        // A path that contains any of these markers after upper-casing is used as stored. Any
        // other release is looked up by file name under the persistence service's firmware folder.
        if (prefixList.Any(x => release.FirmwarePath.ToUpper().Contains(x)))
            return release.FirmwarePath;

        return System.IO.Path.Combine(_persistenceService.FirmwarePath, release.FirmwareFileName);
    }

    public ISet<FirmwareRelease> GetReleases(StatusCodes.HardwareType hardwareType)
    {
        if (_releaseLookup.ContainsKey(hardwareType))
            return new HashSet<FirmwareRelease>(_releaseLookup[hardwareType].Releases());

        return new HashSet<FirmwareRelease>();
    }

    public ISet<FirmwareEntry> GetCandidates(StatusCodes.HardwareType hardwareType)
    {
        if (_releaseLookup.ContainsKey(hardwareType))
            return new HashSet<FirmwareEntry>(_releaseLookup[hardwareType].Entries());

        return new HashSet<FirmwareEntry>();
    }

    LampKind GetLampType(StatusCodes.HardwareType hardwareType, Device device)
    {
        // Cloud hardware always maps to MASTER and any non-lamp device to CCT; only lamps use
        // their own LampType.
        if (hardwareType == StatusCodes.HardwareType.CLOUD)
            return LampKind.MASTER;

        if (device.DeviceType != Controller.DeviceTypes.LAMP)
            return LampKind.CCT;

        return (device as Lamp).LampType;
    }

    public FirmwareRelease FindRelease(StatusCodes.HardwareType hardwareType, Device device)
    {
        if (!_releaseLookup.ContainsKey(hardwareType))
            throw new ProvisioningException(new FWReleaseNotFound("Could not find match for hardwareType " + hardwareType));

        string hwRev = GetHardwareRevision(hardwareType, device);
        // The revision string must parse as a byte, so a non-numeric value or one above 255 throws
        // from byte.Parse rather than ProvisioningException.
        var devTypeHwRev = new DeviceKey(AddressConverter.ToFirmwareDeviceType(device.DeviceType, GetLampType(hardwareType, device)), byte.Parse(hwRev));
        return _releaseLookup[hardwareType].GetRelease(devTypeHwRev).Release;
    }

    public FirmwareEntry FindCandidate(StatusCodes.HardwareType hardwareType, Device device)
    {
        if (!_releaseLookup.ContainsKey(hardwareType))
            throw new ProvisioningException(new FWReleaseNotFound("Could not find match for hardwareType " + hardwareType));

        string hwRev = GetHardwareRevision(hardwareType, device);
        var devTypeHwRev = new DeviceKey(AddressConverter.ToFirmwareDeviceType(device.DeviceType, GetLampType(hardwareType, device)), byte.Parse(hwRev));
        return _releaseLookup[hardwareType].GetRelease(devTypeHwRev);
    }

    public string GetHardwareRevision(StatusCodes.HardwareType hardwareType, Device device)
    {
        // Controller hardware reads the controller revision, which only IImxDevice devices carry,
        // so any other device ends in the exception below. Every other hardware type reads
        // ComHwVersion.
        var hwRev = (hardwareType == StatusCodes.HardwareType.CONTROLLER) ? (device is IImxDevice ? (device as IImxDevice).ControllerHwVersion : null) : device.ComHwVersion;
        if (string.IsNullOrEmpty(hwRev))
            throw new ProvisioningException(new FWReleaseNotFound("Target hw rev was null or empty"));
        return hwRev;
    }

    public Oblania.Data.Entities.FirmwareRelease FindRelease(StatusCodes.HardwareType hardwareType,
        StatusCodes.DeviceType deviceType, byte hwrevision)
    {
        if (!_releaseLookup.ContainsKey(hardwareType))
            throw new ProvisioningException(new FWReleaseNotFound("Could not find match for hardwareType " + hardwareType));

        // Same lookup as the device-based overload, but the device type and revision are supplied
        // directly, so no parsing can fail.
        var deviceTypeAndHwRevision = new DeviceKey(deviceType, hwrevision);
        return _releaseLookup[hardwareType].GetRelease(deviceTypeAndHwRevision).Release;
    }

    public FirmwareEntry FindCandidate(StatusCodes.HardwareType hardwareType,
        StatusCodes.DeviceType deviceType, byte hwrevision)
    {
        if (!_releaseLookup.ContainsKey(hardwareType))
            throw new ProvisioningException(new FWReleaseNotFound("Could not find match for hardwareType " + hardwareType));

        var deviceTypeAndHwRevision = new DeviceKey(deviceType, hwrevision);
        return _releaseLookup[hardwareType].GetRelease(deviceTypeAndHwRevision);
    }

    /// <summary>
    /// The newest image of the hardware type later than the version its device runs (major.minor), or null when the
    /// catalog holds none (the ZigBee prompt's choice).
    /// </summary>
    public FirmwareEntry GetBestFirmwareRelease(StatusCodes.HardwareType hardwareType, byte major, byte minor)
    {
        // Example: a device running 1.4, with images 1.4.9, 1.5.0 and 2.0.1 on file, gets 2.0.1.
        // 1.4.9 is dropped because patch is not part of the newer-than test; patch only breaks
        // ties among images with equal major.minor.
        return GetCandidates(hardwareType)
            .Where(e => e.Info.Version.Major > major || (e.Info.Version.Major == major && e.Info.Version.Minor > minor))
            .OrderByDescending(e => e.Info.Version.Major).ThenByDescending(e => e.Info.Version.Minor).ThenByDescending(e => e.Info.Version.Patch)
            .FirstOrDefault();
    }

    public ISet<FirmwareRelease> AllReleases()
    {
        // An image filed under several keys or hardware types is reduced by the set to one entry
        // under HashSet equality for FirmwareRelease.
        return new HashSet<FirmwareRelease>(_releaseLookup.Values.SelectMany(hwCollection => hwCollection.Releases()));
    }

    public ISet<FirmwareEntry> AllCandidates()
    {
        return new HashSet<FirmwareEntry>(_releaseLookup.Values.SelectMany(hwCollection => hwCollection.Entries()));
    }
}

public partial class FirmwareEntry
{
    /// <summary>
    /// Header read from the image file; its version and supported-device list drive every lookup
    /// and comparison.
    /// </summary>
    public FirmwareSpec Info;
    public FirmwareRelease Release;

    public FirmwareEntry(FirmwareSpec key, FirmwareRelease value2)
    {
        Info = key;
        Release = value2;
    }

    /// <summary>
    /// Whether the image is to be sent to hardware of this version: its header names the revision among the devices
    /// it fits, or the send is forced.
    /// </summary>
    public bool UpdateFirmware(ushort hardwareVersion, bool force)
    {
        // Only the first SupportedDeviceCount listed devices count, matched on BuildConfig. With
        // force set, the header is not checked at all.
        return force || Info.SupportedDevices.Take(Info.SupportedDeviceCount).Any(d => d.BuildConfig == hardwareVersion);
    }

    public bool DoesBuildDateConflict(FirmwareVersion candidateToTestBuildDate, bool equalIsOK)
    {
        var valBuildDate = Info.FullVersion;

        // With equalIsOK set, any difference from this entry's full version is a conflict.
        // Otherwise a conflict is a candidate older than this entry, or one with the same numbers
        // but a different build, so a newer or identical candidate passes.
        if (equalIsOK)
            return (VersionComparer.AreSameVersion(valBuildDate, candidateToTestBuildDate) == false);

        return (VersionComparer.IsOlder(candidateToTestBuildDate, valBuildDate) || VersionComparer.AreSameNumbersDifferentBuild(candidateToTestBuildDate, valBuildDate));
    }
}

/// <summary>
/// Wraps a DeviceKey so it can serve as a dictionary key; equality compares the serialized bytes of
/// the two keys.
/// </summary>
class FirmwareKey
{
    public DeviceKey Key;

    public FirmwareKey(DeviceKey key)
    {
        Key = key;
    }

    public override bool Equals(object obj)
    {
        if (obj == null || GetType() != obj.GetType()) return false;
        var p = (FirmwareKey)obj;
        return (p.Key.ToBytes().SequenceEqual(Key.ToBytes()));
    }

    public override int GetHashCode()
    {
        // Device type values of 8 or more overlap the shifted revision bits, so distinct keys can
        // share a hash and the dictionary then relies on Equals to separate them.
        return ((int)Key.DeviceType | (Key.HardwareVersion << 3));
    }
}

// (hwrevision, devtype) -> FW Release
class FirmwareBucket
{
    Dictionary<FirmwareKey, FirmwareEntry> _hwRevDevTypeToFirmware;

    public FirmwareBucket()
    {
        _hwRevDevTypeToFirmware = new Dictionary<FirmwareKey, FirmwareEntry>();
    }

    public void AddEntry(FirmwareEntry valueFromKey, IPersistenceService persistenceService)
    {
        // Only the first SupportedDeviceCount keys in the list are registered, so any entries beyond that
        // count are ignored.
        IEnumerable<DeviceKey> revLookup = valueFromKey.Info.SupportedDevices.Take(valueFromKey.Info.SupportedDeviceCount);
        foreach (var lookup in revLookup)
        {
            var key = new FirmwareKey(lookup);

            if(_hwRevDevTypeToFirmware.ContainsKey(key))
            {
                var currentFirmware = _hwRevDevTypeToFirmware[key];
                // Two images for one key with the same version, or with the same numbers but
                // another build, are treated as a broken set. An error event is logged when a
                // persistence service was given, then the load fails. Keys registered earlier in
                // this loop stay in the bucket.
                if(VersionComparer.AreSameVersion(valueFromKey.Info.FullVersion, currentFirmware.Info.FullVersion) || VersionComparer.AreSameNumbersDifferentBuild(valueFromKey.Info.FullVersion, currentFirmware.Info.FullVersion))
                {
                    if(persistenceService != null)
                        persistenceService.CreateEvent(Event.EventTypes.ERROR, key.Key.DeviceType + "/" + key.Key.HardwareVersion + " has more than one image with same major/minor/patch!");

                    throw new Exception("Firmware set error. Contact Oblania Support.");
                }

                // Otherwise the stored image is replaced only when IsOlder reports it older than
                // the new one, so each key ends up holding the newest image seen.
                if (VersionComparer.IsOlder(currentFirmware.Info.FullVersion, valueFromKey.Info.FullVersion))
                {
                    _hwRevDevTypeToFirmware.Remove(key);
                    _hwRevDevTypeToFirmware.Add(key, valueFromKey);   
                }
            }
            else
                _hwRevDevTypeToFirmware.Add(key, valueFromKey);
        }
    }

    public FirmwareEntry GetRelease(DeviceKey key)
    {
        var searchKey = new FirmwareKey(key);
        // A key absent from the bucket throws ProvisioningException naming the device type and
        // revision; this method never returns null.
        if (!_hwRevDevTypeToFirmware.ContainsKey(searchKey))
            throw new ProvisioningException(new FWReleaseNotFound("Could not find match for dev type " + key.DeviceType + ", hw revision " + key.HardwareVersion));

        return _hwRevDevTypeToFirmware[searchKey];
    }

    public ISet<FirmwareRelease> Releases()
    {
        return new HashSet<FirmwareRelease>(_hwRevDevTypeToFirmware.Values.Select(releaseInfo => releaseInfo.Release));
    }

    public ISet<FirmwareEntry> Entries()
    {
        return new HashSet<FirmwareEntry>(_hwRevDevTypeToFirmware.Values.Select(releaseInfo => releaseInfo));
    }
}
