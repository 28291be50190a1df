/*
 * Indexes nodes by hardware type and address, with one DeviceBucket per hardware type. The
 * constructor drops nodes rejected by MatchesVersion, derives a key from each node's resolved path
 * with DeviceEncoder.mxcdcotxrh, and files a DeviceEntry in the bucket for the key's dtccojyyre.
 * Lookups build a RangeSegment, either from a device's encoded type and parsed address text or
 * from an explicit type and address, and ask that bucket. An unknown hardware type or address
 * throws kltrackrcd, while the set getters return new sets that are empty for an unknown type.
 */
using LampProtocol = EnumCodec;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Oblania.Controller;

public class HardwareRegistry
{
    // key is the hardware type
    private Dictionary<LampProtocol.HardwareType, DeviceBucket> buckets;

    private readonly EventLog log;

    public EventLog Logger
    {
        get { return log; }
    }

    /// <summary>
    /// A null node list gives an empty registry, and an address conflict thrown by
    /// DeviceBucket.AddEntry ends construction.
    /// </summary>
    public HardwareRegistry(IEnumerable<NodeRef> nodes, EventLog eventLog, Version minimumVersion = null)
    {
        log = eventLog;

        buckets = new Dictionary<LampProtocol.HardwareType, DeviceBucket>();

        if (nodes != null)
        {
            foreach (var node in from candidate in nodes where MatchesVersion(candidate, minimumVersion) select candidate)
            {
                var key = DeviceEncoder.mxcdcotxrh(ResolveDevicePath(node));

                // Nodes whose path yields no key are skipped silently.
                if (key == null)
                {
                    continue;
                }

                if (!buckets.ContainsKey(key.dtccojyyre))
                {
                    buckets.Add(key.dtccojyyre, new DeviceBucket());
                }

                var entry = new DeviceEntry(key, node);
                buckets[key.dtccojyyre].AddEntry(entry, log);
            }
        }
    }

    /// <summary>
    /// Keeps a node when its dotted version string does not exceed the given version, parsing up to
    /// three numeric parts and treating absent parts as 0. With version 1.4.2, nodes "1.3.9" and
    /// "1.4.2" are kept and "1.5" is dropped. An empty node version or a null version keeps the
    /// node, and a non-numeric part makes int.Parse throw.
    /// </summary>
    private bool MatchesVersion(NodeRef node, Version version)
    {
        if (string.IsNullOrEmpty(node.gljnsemxkl) || version == null)
        {
            return true;
        }

        int major = 0,
            minor = 0,
            build = 0;

        var parts = node.gljnsemxkl.Split('.');

        if (parts.Length > 0)
        {
            major = int.Parse(parts[0]);
        }
        if (parts.Length > 1)
        {
            minor = int.Parse(parts[1]);
        }
        if (parts.Length > 2)
        {
            build = int.Parse(parts[2]);
        }

        if (version.Major > major || 
            version.Major == major && version.Minor > minor || 
            version.Major == major && version.Minor == minor && version.Build >= build)
        {
            return true;
        }

        return false;
    }

    public string ResolveDevicePath(NodeRef node)
    {
        string[] markers =
        {
            ResourceStrings.lglrrmolmv(29200),
            ResourceStrings.lglrrmolmv(29293),
            ResourceStrings.lglrrmolmv(29290),
        };

        // The node's gljnsemxki is upper-cased before the search. If it holds any marker it is
        // used as is, otherwise gljnsemxkj is joined to the log's xmpbkamydf.
        if (markers.Any(marker => node.gljnsemxki.ToUpper().Contains(marker)))
        {
            return node.gljnsemxki;
        }

        return Path.Combine(log.xmpbkamydf, node.gljnsemxkj);
    }

    public ISet<NodeRef> GetDevices(LampProtocol.HardwareType hardwareType)
    {
        return buckets.ContainsKey(hardwareType) 
            ? new HashSet<NodeRef>(buckets[hardwareType].GetDevices()) 
            : new HashSet<NodeRef>();
    }

    public ISet<DeviceEntry> GetEntries(LampProtocol.HardwareType hardwareType)
    {
        return buckets.ContainsKey(hardwareType)
            ? new HashSet<DeviceEntry>(buckets[hardwareType].GetEntries())
            : new HashSet<DeviceEntry>();
    }

    private DeviceKind GetDeviceKind(LampProtocol.HardwareType hardwareType, Device device)
    {
        // A HUB always maps to R2194 and any non-bulb to Res1, whatever the device.
        if (hardwareType == LampProtocol.HardwareType.HUB)
        {
            return DeviceKind.R2194;
        }

        if (device.roshagaeoh != Controller.DeviceTypes.LIGHT_BULB)
        {
            return DeviceKind.Res1;
        }

        return (device as ChildDevice).whevtvpche;
    }

    public NodeRef FindDevice(LampProtocol.HardwareType hardwareType, Device device)
    {
        if (!buckets.ContainsKey(hardwareType))
        {
            throw new kltrackrcd(new fsexorpefk(ResourceStrings.lglrrmolmv(29284) + hardwareType));
        }

        var addressText = GetAddressText(hardwareType, device);

        // The address text must be a decimal byte: "300" raises OverflowException and "A1" raises
        // FormatException.
        var segment = new RangeSegment(
            DeviceEncoder.mxcdcotxrn(device.roshagaeoh, GetDeviceKind(hardwareType, device)),
            byte.Parse(addressText));

        return buckets[hardwareType].GetEntry(segment).Device;
    }

    public DeviceEntry FindEntry(LampProtocol.HardwareType hardwareType, Device device)
    {
        if (!buckets.ContainsKey(hardwareType))
        {
            throw new kltrackrcd(new fsexorpefk(ResourceStrings.lglrrmolmv(29284) + hardwareType));
        }

        var addressText = GetAddressText(hardwareType, device);

        var segment = new RangeSegment(
            DeviceEncoder.mxcdcotxrn(device.roshagaeoh, GetDeviceKind(hardwareType, device)),
            byte.Parse(addressText));

        return buckets[hardwareType].GetEntry(segment);
    }

    public string GetAddressText(LampProtocol.HardwareType hardwareType, Device device)
    {
        // On TRANSPORT only an ExtendedDevice supplies an address (xyerdepojj), and any other
        // device there gets null and throws below. Other hardware types use roshagaepf.
        var addressText = hardwareType == LampProtocol.HardwareType.TRANSPORT
            ? device is ExtendedDevice 
            ? ((ExtendedDevice)device).xyerdepojj 
            : null : device.roshagaepf;

        if (string.IsNullOrEmpty(addressText))
        {
            throw new kltrackrcd(new fsexorpefk(ResourceStrings.lglrrmolmv(29277)));
        }

        return addressText;
    }

    public NodeRef FindDeviceByAddress(LampProtocol.HardwareType hardwareType, LampProtocol.DeviceType deviceType, byte address)
    {
        if (!buckets.ContainsKey(hardwareType))
        {
            throw new kltrackrcd(new fsexorpefk(ResourceStrings.lglrrmolmv(29284) + hardwareType));
        }

        // The caller gives the type and address directly, which skips GetAddressText and
        // GetDeviceKind.
        var segment = new RangeSegment(deviceType, address);
        return buckets[hardwareType].GetEntry(segment).Device;
    }

    public DeviceEntry FindEntryByAddress(LampProtocol.HardwareType hardwareType, LampProtocol.DeviceType deviceType, byte address)
    {
        if (!buckets.ContainsKey(hardwareType))
        {
            throw new kltrackrcd(new fsexorpefk(ResourceStrings.lglrrmolmv(29284) + hardwareType));
        }

        var segment = new RangeSegment(deviceType, address);
        return buckets[hardwareType].GetEntry(segment);
    }

    public ISet<NodeRef> GetAllDevices()
    {
        // Results from all buckets are unioned into one new set.
        return new HashSet<NodeRef>(from pair in buckets from device in pair.Value.GetDevices() select device);
    }

    public ISet<DeviceEntry> GetAllEntries()
    {
        return new HashSet<DeviceEntry>(from pair in buckets from entry in pair.Value.GetEntries() select entry);
    }
}
