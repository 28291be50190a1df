using LampProtocol = EnumCodec;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Oblania.Controller;

/// <summary>
/// Extension methods for converting between devices and controller messages
/// </summary>
public static class DeviceProtocolHelpers
{
    /// <summary>
    /// Determines if two device addresses are equal
    /// </summary>
    /// <param name="a">The first instance</param>
    /// <param name="b">The second instance</param>
    /// <returns>True if a and b are equal</returns>
    public static bool AddressesEqual(DeviceAddress2 a, DeviceAddress2 b)
    {
        if (a == null || b == null) return false;
        return
            a.address.bytes.SequenceEqual(b.address.bytes) &&
            a.nodeId == b.nodeId &&
            a.subnetId == b.subnetId;
    }


    /// <summary>
    /// Attempts to modify the target interface based on the source interface
    /// </summary>
    /// <param name="source">The source context</param>
    /// <param name="target">The target context</param>
    /// <param name="flags">Flags whose lowest bit bypasses the lock of a responsible device</param>
    /// <param name="functionalInterface">The interface to apply</param>
    /// <returns>True if the change is permitted</returns>
    public static bool TryApplyInterface(CacheContext source, CacheContext target, uint flags, ChunkFlags functionalInterface)
    {
        // Only bit 0 of the flags is read. While a responsible device is set the change is refused
        // unless that bit is present; with no responsible device the bit has no effect.
        bool unlocked = ((flags & 0x01) != 0);
        if (source.responsibleDevice != null && !unlocked)
            return false;

        // The target is assigned before the permission checks, so it holds the requested interface
        // even when the method returns false; callers that need the old value must save it first.
        target.functionalInterface = functionalInterface;
        if (source.functionalInterface == target.functionalInterface)
            return true;

        // The loop runs exactly once over a single mask, so it behaves like one if statement; more
        // masks could be added to the array to allow other groups of interchangeable interfaces.
        foreach (var c in new ushort[] { 0x38 })
        {
            // An unset source interface is treated as Standard for the compatibility test only;
            // the source object itself is not changed.
            var current = source.functionalInterface == ChunkFlags.None ? ChunkFlags.Standard : source.functionalInterface;
            // The mask 0x38 has bits 3, 4 and 5 set, so after subtracting 4 only interface values
            // 7, 8 and 9 pass; two interfaces within that band may be swapped for each other. A
            // value below 4 gives a negative shift, which C# masks to its low five bits rather
            // than rejecting.
            if ((c & (1 << ((int)current - 4))) != 0 && (c & (1 << ((int)target.functionalInterface - 4))) != 0)
                return true;
        }

        return false;
    }

    /// <summary>
    /// Converts a link to a group command
    /// </summary>
    /// <param name="source">The link</param>
    /// <returns>The group command</returns>
    public static GroupKey BuildTimedEvent(this ChildKey source)
    {
        // Only timed connections carry schedule settings and a time; every other link, including
        // one with no connection, is sent as a plain level command built from the link itself.
        if (source.connection != null && source.connection.shape == ConnectionKind.Shape.Timed)
        {
            var h = source.connection.ReadScheduleSettings().settings;
            var c = source.connection.ReadScheduleTime().time;


            return new GroupKey(
                    (ushort)source.source.subnetId,
                    (ushort)source.source.nodeId,
                    (ushort)source.source.endpointId,
                    new ScheduleBlock(h, c, ToLevelPercentWord(source.level), ToPercentWord(source.intensity))
                );
        }
        else
        {
            var cmd = ToLevelState(source);
            return new GroupKey(cmd);
        }
    }

    /// <summary>
    /// Creates a new clock instance from the current system time
    /// </summary>
    /// <returns>The time instance</returns>
    public static ClockDevice GetCurrentTimestamp()
    {
        // Uses local wall-clock time, not UTC, so the controller receives the server's local time.
        DateTime now = DateTime.Now;
        return now.ToPackedTimestamp();
    }

    /// <summary>
    /// Converts a DateTime to a clock instance
    /// </summary>
    /// <param name="dt">The DateTime</param>
    /// <returns>The clock instance</returns>
    public static ClockDevice ToPackedTimestamp(this DateTime dt)
    {
        ClockDevice time = new ClockDevice();
        DateRecord date = new DateRecord();
        // The year is stored as an offset from 2000 in one byte, so only years 2000 to 2255
        // round-trip; 1999 becomes 255 and reads back as 2255.
        date.year = (byte)(dt.Year - 2000);
        date.month = (byte)dt.Month;
        date.day = (byte)dt.Day;
        // DayOfWeek counts Sunday as 0 through Saturday as 6. ToDateTime ignores this field and
        // works the weekday out from the date.
        date.weekday = (byte)dt.DayOfWeek;

        time.date = date;

        time.hours = (byte)dt.Hour;
        time.minutes = (byte)dt.Minute;
        time.seconds = (byte)dt.Second;

        return time;
    }

    /// <summary>
    /// Converts a clock instance to a DateTime
    /// </summary>
    /// <param name="time">The clock instance</param>
    /// <returns>The DateTime</returns>
    public static DateTime ToDateTime(this ClockDevice time)
    {
        // Throws ArgumentOutOfRangeException if the controller reports a month, day, hour, minute
        // or second outside the valid DateTime range, for example month 0.
        return new DateTime(2000 + time.date.year, time.date.month, time.date.day, time.hours, time.minutes, time.seconds);
    }

    /// <summary>
    /// Converts child devices to their owning device
    /// </summary>
    /// <param name="light">The potential child device</param>
    /// <returns>The owning device if a child device, otherwise the device itself</returns>
    public static Device ResolveOwningDevice(this ChildDevice light)
    {
        // A child fixture is addressed through its owning gateway. Primary and secondary devices
        // stand for themselves.
        if (light.type == DeviceKind.Child)
            return light.owningGateway;

        return light;
    }

    /// <summary>
    /// Converts the child device of a link to its owning device
    /// </summary>
    /// <param name="link">The link</param>
    /// <returns>The owning device if a child device, otherwise the device itself</returns>
    public static Device ResolveLinkedDevice(this ChildKey link)
    {
        return ResolveOwningDevice(link.light);
    }

    /// <summary>
    /// Creates a lamp options instance
    /// </summary>
    /// <param name="x">X coordinate from 0 - 1</param>
    /// <param name="y">Y coordinate from 0 - 1</param>
    /// <param name="intensity">Intensity from 0 - 100</param>
    /// <param name="level">Level from 0 - 100</param>
    /// <returns>A new instance</returns>
    public static LampOptions CreateLevelState(double x, double y, double intensity, double level)
    {
        LampOptions cmd = new LampOptions();
        cmd.point = CreateFixedPoint(x, y);
        cmd.intensity = ToPercentWord(intensity);
        cmd.level = ToLevelPercentWord(level);
        // Every level state built here switches the lamp on; there is no way to express an off
        // state through this path.
        cmd.power = CreatePowerState(true);

        return cmd;
    }

    /// <summary>
    /// Creates new lamp options from a level state record
    /// </summary>
    /// <param name="state">The level state</param>
    /// <returns>The lamp options</returns>
    public static LampOptions ToLevelState(this LevelStateRecord state)
    {
        return CreateLevelState(state.x, state.y, state.intensity, state.level);
    }

    /// <summary>
    /// Converts a block to lamp options
    /// </summary>
    /// <param name="block">The block</param>
    /// <returns>The lamp options</returns>
    public static LampOptions ToLevelStateFromRecord(this Block block)
    {
        return CreateLevelState(block.x, block.y, block.intensity, block.level);
    }

    /// <summary>
    /// Converts a Point instance to a fixed point instance
    /// </summary>
    /// <param name="point">The point instance</param>
    /// <returns>The fixed point</returns>
    public static DeviceFilter ToFixedPoint(this System.Windows.Point point)
    {
        DeviceFilter ret = new DeviceFilter();
        // This uses 65536 with no clamping, unlike CreateFixedPoint, so X = 1.0 gives 65536, which
        // wraps to 0 in an unchecked ushort cast, and X = 0.5 gives 32768. The two conversions are
        // not interchangeable.
        ret.x = (ushort)(point.X * 65536);
        ret.y = (ushort)(point.Y * 65536);
        return ret;
    }

    /// <summary>
    /// Converts two double values into a fixed point instance
    /// </summary>
    /// <param name="x">The x coordinate from 0 - 1</param>
    /// <param name="y">The y coordinate from 0 - 1</param>
    /// <returns>The fixed point instance</returns>
    public static DeviceFilter CreateFixedPoint(double x, double y)
    {
        DeviceFilter ret = new DeviceFilter();
        // Scales the 0..1 range onto 0..65535 after clamping, so 1.0 gives 65535 and 0.5 gives
        // 32767 because the cast truncates. Out of range or negative input cannot wrap.
        ret.x = (ushort)(Clamp(x, 0, 1) * (Math.Pow(2, 16) - 1));
        ret.y = (ushort)(Clamp(y, 0, 1) * (Math.Pow(2, 16) - 1));
        return ret;
    }

    /// <summary>
    /// Converts true/false to a power state instance
    /// </summary>
    /// <param name="onOrOff">True = On, False = Off</param>
    /// <returns>The power state instance</returns>
    public static CompletionCallback CreatePowerState(bool onOrOff)
    {
        if (!onOrOff)
            return new CompletionCallback(LampProtocol.PowerState.Off);

        return new CompletionCallback(LampProtocol.PowerState.On);
    }

    /// <summary>
    /// Converts seconds to milliseconds
    /// </summary>
    /// <param name="cycle">The time in seconds</param>
    /// <returns>The time in milliseconds</returns>
    public static uint ToMilliseconds(this float cycle)
    {
        // The result is truncated toward zero, so 1.2345 seconds gives 1234 ms. Negative or very
        // large inputs give an unspecified uint in an unchecked context.
        return (uint)(cycle * 1000);
    }

    /// <summary>
    /// Converts a percentage to a 16 bit value
    /// </summary>
    /// <param name="percentage">The percentage from 0 - 100</param>
    /// <returns>The percentage instance</returns>
    public static MasterTarget ToPercentWord(this double percentage)
    {
        // Clamped to 0..100 first, so 150 sends full scale and -5 sends zero. After that, 50
        // becomes 0.5 * 65535 = 32767.5, which truncates to 32767.
        percentage = Clamp(percentage, 0, 100);
        percentage /= 100.0;
        return new MasterTarget((ushort)(percentage * (Math.Pow(2, 16) - 1)));
    }

    /// <summary>
    /// Converts a percentage to a 16 bit level value
    /// </summary>
    /// <param name="percentage">The percentage from 0 - 100</param>
    /// <returns>The percentage instance</returns>
    public static DeviceHandler ToLevelPercentWord(this double percentage)
    {
        // Same scale as ToPercentWord, but wrapped in the level type, so 100 gives 65535 and 0
        // gives 0.
        percentage = Clamp(percentage, 0, 100);
        percentage /= 100.0;
        return new DeviceHandler((ushort)(percentage * (Math.Pow(2, 16) - 1)));
    }

    /// <summary>
    /// Converts a value to a 16 bit level value
    /// </summary>
    /// <param name="percentage">The percentage from 0 - 100</param>
    /// <returns>The percentage instance</returns>
    public static DeviceHandler ToLevelPercentWordFromInt(int percentage)
    {
        return ToLevelPercentWord(percentage);
    }

    /// <summary>
    /// Converts a device channel to a child device instance
    /// </summary>
    /// <param name="channel">The device channel</param>
    /// <param name="project">The parent project</param>
    /// <param name="family">The product family</param>
    /// <returns>The child device instance</returns>
    public static ChildDevice CreateLightDevice(this DeviceChannel channel, Project project, LampProtocol.DeviceFamilyType family)
    {
        // Only Pro channels of primary or secondary kind can become a standalone device. Child
        // fixtures are built by CreateChildDevice instead.
        if (channel.deviceType != Controller.DeviceTypes.Pro || (channel.kind != DeviceKind.Primary && channel.kind != DeviceKind.Secondary))
            throw new Exception(ResourceStrings.GetString(16506));

        ChildDevice gateway = new ChildDevice(project);
        if (channel.kind == DeviceKind.Secondary)
            gateway.type = DeviceKind.Secondary;
        else
            gateway.type = DeviceKind.Primary;
        gateway.Model = family;

        return gateway;
    }

    /// <summary>
    /// Creates a child device from the information reported by a device group
    /// </summary>
    /// <param name="group">The owning device group</param>
    /// <param name="info">The child device information</param>
    /// <returns>The child device</returns>
    public static ChildDevice CreateChildDevice(DeviceGroup group, ChildDeviceInfo info)
    {
        return new ChildDevice(group.Project)
        {
            type = DeviceKind.Child,
            owningGateway = group,
            State = Device.DeviceState.Connected,
            SSIndex = (int)info.index,
            Address = DeviceEncoder.ToAddress(info.address.value),
            FirmwareVersion = ValueFormatter.FormatVersion(info.firmware),
            serialNumber = ValueFormatter.FormatSerial(info.serial),
            Name = Encoding.ASCII.GetString(info.name)
        };
    }

    /// <summary>
    /// Creates a child device from a child device reference
    /// </summary>
    /// <param name="reference">The child device reference</param>
    /// <param name="index">The index of the child device</param>
    /// <returns>The child device</returns>
    public static ChildDevice CreateChildDeviceFromReference(ChildDeviceReference reference, int index)
    {
        return new ChildDevice()
        {
            DeviceType = Controller.DeviceTypes.Pro,
            Address = DeviceEncoder.ToAddress(reference.datagram.path.deviceAddress.value),
            type = DeviceKind.Child,
            SSIndex = index
        };
    }

    /// <summary>
    /// Converts an address record to a device address instance
    /// </summary>
    /// <param name="record">The address record to convert</param>
    /// <returns>The address to use</returns>
    public static DeviceAddress2 ToDeviceAddress(this AddressRecord record)
    {
        if (record == null)
            return null;

        DeviceAddress2 serverAddress;
        // An address without an origin leaves origin and lighting area unset. byte.Parse and
        // ushort.Parse throw on text that is null, not numeric or out of range.
        if (record.origin != null)
            serverAddress = new DeviceAddress2
            {
                nodeId = byte.Parse(record.nodeId),
                origin = DeviceEncoder.ParseOrigin(record.origin),
                subnetId = ushort.Parse(record.subnetId),
                address = DeviceEncoder.ParseDeviceAddress(record.deviceAddress),
                lightingArea = DeviceEncoder.ParseLightingArea(record.virtualLightingArea)
            };
        else
            serverAddress = new DeviceAddress2
            {
                nodeId = byte.Parse(record.nodeId),
                subnetId = ushort.Parse(record.subnetId),
                address = DeviceEncoder.ParseDeviceAddress(record.deviceAddress)
            };

        return serverAddress;
    }

    /// <summary>
    /// Converts the destinations of a command response to devices
    /// </summary>
    /// <param name="response">The command response</param>
    /// <param name="project">The parent project</param>
    /// <param name="reuseExisting">True to use devices already known to the project</param>
    /// <returns>The devices</returns>
    public static List<Device> BuildDeviceList(this CommandResponse response, Project project, bool reuseExisting = false)
    {
        var devices = new List<Device>();
        foreach (var address in response.lightDestinations)
        {
            DeviceSettings settings = null;
            var mappedDeviceFamily = LampProtocol.DeviceFamilyType.Unsupported;
            //If mapped, grab the mapped settings
            if (response.mappedDestinations.ContainsKey(address))
            {
                settings = response.mappedDestinations[address].settings;
                mappedDeviceFamily = response.mappedDestinations[address].destinationDeviceFamily;
            }

            Device device = null;
            try
            {
                // Bridge destinations are skipped on purpose, so they never appear in the returned
                // list.
                if (address.deviceType != Controller.DeviceTypes.Bridge)
                {
                    // Known devices take priority over discovered ones when both share an address.
                    var d = project.knownDevices.FirstOrDefault(x => x.Address == address.address); if (d == null) d = project.discoveredDevices.FirstOrDefault(x => x.Address == address.address);
                    if (reuseExisting && d != null)
                    {
                        device = d;
                    }
                    else
                    {
                        // With reuseExisting false a new device is always created, even when the
                        // project already knows the address.
                        device = CreateDeviceForType(address, project, settings, mappedDeviceFamily);
                    }
                }
            }
            catch
            {

            }


            //Add this entry
            if (device != null)
                devices.Add(device);
        }

        return devices;
    }

    /// <summary>
    /// Creates a device from a device channel
    /// </summary>
    /// <param name="channel">The device channel</param>
    /// <param name="project">The parent project</param>
    /// <param name="settings">The reported device settings</param>
    /// <param name="family">The product family</param>
    /// <returns>The device</returns>
    public static Device CreateDeviceForType(DeviceChannel channel, Project project, DeviceSettings settings = null, LampProtocol.DeviceFamilyType family = 0)
    {
        Device light;
        switch (channel.deviceType)
        {
            case Controller.DeviceTypes.Control:
                var control = new CacheContext(project, false, 5)
                {
                    connected = false
                };
                if (settings != null)
                    control.serialNumber = ValueFormatter.FormatBytes(settings.controlInfo.serial);
                light = control;
                break;
            case Controller.DeviceTypes.Pro:
                var child = CreateLightDevice(channel, project, family);
                if (settings != null)
                    child.serialNumber = ValueFormatter.FormatSerial(settings.childInfo.serialNumber);
                light = child;
                break;
            case Controller.DeviceTypes.PhoenixBattery:
                var group = new DeviceGroup(project, family);
                if (settings != null)
                    group.serialNumber = ValueFormatter.FormatBytes(settings.batteryInfo.serial);
                light = group;
                break;
            case Controller.DeviceTypes.Sensor:
                channel.deviceType = Controller.DeviceTypes.Sensor;
                light = new DeviceItem(project);
                break;
            case Controller.DeviceTypes.Occupancy:
                // Here settings must not be null, unlike the other cases; a null value throws, and
                // BuildDeviceList catches it and skips the device.
                var a = settings.occupancyInfo.flags;
                // Bit 6 of the occupancy flags marks a device that reports itself as occupancy but
                // is handled as a connected control; the channel type is rewritten to match.
                if ((a & (1 << 6)) != 0)
                {
                    channel.deviceType = Controller.DeviceTypes.Control;
                    light = new CacheContext(project, false, 5) { connected = true };
                }
                else
                {
                    channel.deviceType = Controller.DeviceTypes.Occupancy;

                    light = new ChunkDescriptor(project, a);
                }
                break;
            case Controller.DeviceTypes.Bridge:
                channel.deviceType = Controller.DeviceTypes.Bridge;
                light = new NewDeviceRecord(project);
                break;
            case Controller.DeviceTypes.Unknown:
                // Unknown and unrecognised types are all treated as bridges, and the channel is
                // rewritten, which changes the caller's channel object as well.
                channel.deviceType = Controller.DeviceTypes.Bridge;
                light = new NewDeviceRecord(project);
                break;
            default:
                channel.deviceType = Controller.DeviceTypes.Bridge;
                light = new NewDeviceRecord(project);
                break;
        }

        // This runs after the switch because several cases rewrite channel.deviceType, and the
        // device has to take on the rewritten type.
        light.DeviceType = channel.deviceType;
        light.Address = channel.address;


        if (settings != null)
        {
            light.FirmwareVersion = ValueFormatter.FormatBytes(settings.firmware);
            light.Name = Encoding.ASCII.GetString(settings.name).Replace(ResourceStrings.GetString(24593), "");
            light.HardwareVersion = settings.hardwareVersion.ToString();
        }
        return light;
    }

    /// <summary>
    /// Converts a device to a device channel
    /// </summary>
    /// <param name="device">The device</param>
    /// <returns>The device channel instance</returns>
    public static DeviceChannel ToDeviceKey(this Device device)
    {
        DeviceKind type = DeviceKind.None;
        // Only Pro devices have a kind; every other device type is encoded with kind None and
        // 65535 as the "no index" value.
        if (device.DeviceType == Controller.DeviceTypes.Pro)
            type = ((ChildDevice)device).type;

        if (type == DeviceKind.None)
        {
            return new DeviceChannel
            {
                address = device.Host.Address,
                index = 65535,
                kind = type,
                groupId = device.Host.Id,
                deviceType = device.DeviceType,
                interfaceIndex = 65535
            };
        }
        else
        {
            // The cast to ushort wraps a negative SSIndex or one above 65535 without any error.
            return new DeviceChannel
            {
                address = device.Host.Address,
                index = (ushort)((ChildDevice)device).SSIndex,
                deviceType = device.DeviceType,
                kind = ((ChildDevice)device).type,
                groupId = device.Host.Id,
                interfaceIndex = 65535
            };
        }
    }

    /// <summary>
    /// Converts a link to a device channel
    /// </summary>
    /// <param name="link">The link</param>
    /// <returns>The device channel instance</returns>
    public static DeviceChannel ToDeviceLinkKey(this ChildKey link)
    {
        var retVal = link.device.ToDeviceKey();
        switch (link.light.type)
        {
            case DeviceKind.Child:
                {
                    retVal.kind = DeviceKind.Child;
                    retVal.deviceType = Controller.DeviceTypes.Pro;
                    retVal.interfaceIndex = (ushort)link.interfaceIndex;
                    retVal.index = (ushort)link.light.SSIndex;
                    break;
                }
            default:
                // Only Child links get a refined channel key. None, Primary and Secondary keep the
                // device key unchanged, and any other kind throws.
                throw new NotImplementedException();
            case DeviceKind.None:
            case DeviceKind.Primary:
            case DeviceKind.Secondary:
                break;
        }

        return retVal;
    }

    /// <summary>
    /// Regroups links grouped by item group into a dictionary by device
    /// </summary>
    /// <param name="source">The links by item group</param>
    /// <returns>The links by device and item group</returns>
    public static Dictionary<Device, Dictionary<ItemGroup, ISet<ChildKey>>> GroupLinksByDevice(Dictionary<ItemGroup, ISet<ChildKey>> source)
    {
        var ret = new Dictionary<Device, Dictionary<ItemGroup, ISet<ChildKey>>>();
        foreach (var pair in source)
        {
            foreach (var node in pair.Value)
            {
                var gateway = node.device;
                if (gateway != null)
                {
                    Dictionary<ItemGroup, ISet<ChildKey>> innerDict;
                    ISet<ChildKey> nodeSet;
                    // Builds a two-level map from device to item group to link set. Links without
                    // a device are dropped, and a link that belongs to several groups appears
                    // under each of them.
                    if (ret.TryGetValue(gateway, out innerDict))
                        if (innerDict.TryGetValue(pair.Key, out nodeSet))
                            nodeSet.Add(node);
                        else
                            innerDict.Add(pair.Key, new HashSet<ChildKey> { node });
                    else
                    {
                        innerDict = new Dictionary<ItemGroup, ISet<ChildKey>>();
                        innerDict.Add(pair.Key, new HashSet<ChildKey> { node });
                        ret[gateway] = innerDict;
                    }
                }
            }
        }

        return ret;
    }

    /// <summary>
    /// Converts a set of links to a dictionary mapping device to link
    /// </summary>
    /// <param name="source">The set of links</param>
    /// <returns>The dictionary ordering links by device</returns>
    public static Dictionary<Device, ISet<ChildKey>> GroupLinksByDeviceSet(ISet<ChildKey> source)
    {
        var ret = new Dictionary<Device, ISet<ChildKey>>();
        foreach (var node in source)
        {
            var gateway = node.device;
            if (gateway != null)
            {
                ISet<ChildKey> nodeSet;
                if (ret.TryGetValue(gateway, out nodeSet))
                    nodeSet.Add(node);
                else
                    ret.Add(gateway, new HashSet<ChildKey> { node });
            }
        }

        return ret;
    }

    /// <summary>
    /// Converts a set of links to a dictionary mapping item group to link
    /// </summary>
    /// <param name="source">The set of links</param>
    /// <returns>The dictionary ordering links by item group</returns>
    public static Dictionary<ItemGroup, ISet<ChildKey>> GroupLinksByFeature(ISet<ChildKey> source)
    {
        var ret = new Dictionary<ItemGroup, ISet<ChildKey>>();
        foreach (var node in source)
        {
            // A link with no groups does not appear in the result at all.
            foreach (var family in node.groups)
            {
                ISet<ChildKey> nodeSet;
                if (ret.TryGetValue(family, out nodeSet))
                    nodeSet.Add(node);
                else
                    ret.Add(family, new HashSet<ChildKey> { node });
            }
        }

        return ret;
    }

    /// <summary>
    /// Converts an abstract item into concrete message headers
    /// </summary>
    /// <param name="item">The item to expand</param>
    /// <returns>The message headers</returns>
    public static List<MessageHeader> ExpandTargets(ControlItem item)
    {
        if (item is Channel)
            return ExpandGroupMessages(item as Channel).ToList();

        //If item group
        var address = (item as ItemGroup);
        if (address != null)
        {
            var destinations = address.lightDestinations.Select(ToLinkMessage)
                .ToList();
            destinations.AddRange(address.destinations.SelectMany(ExpandTargets));

            // Distinct depends on how MessageHeader defines equality. Nested groups are expanded
            // recursively, so a group that contains itself would recurse without end.
            return destinations.Distinct().ToList();
        }

        if (item is ControlAlias)
        {
            var destinations = new List<MessageHeader>();
            destinations.Add(ToStatusMessage(item as ControlAlias));
            return destinations;
        }

        if (item is AlarmEntry)
        {
            var destinations = new List<MessageHeader>();
            destinations.Add(ToEventMessage(item as AlarmEntry));
            return destinations;
        }

        // Only channels, item groups, aliases and alarm entries are supported; any other item
        // throws.
        throw new NotImplementedException();
    }

    /// <summary>
    /// Converts a child device to a message header
    /// </summary>
    /// <param name="source">The child device</param>
    /// <returns>The message header</returns>
    public static MessageHeader ToLightMessage(ChildDevice source)
    {
        if (source.type == DeviceKind.Child)
            return new MessageHeader(source.owningGateway.ToDeviceKey(), (ushort)source.SSIndex, 65535, MessageInterfaceKind.OBLANIA_MESSAGE_INTERFACE.CONTROLPOINT);
        else
            return new MessageHeader(source.ToDeviceKey(), 65535, 65535);
    }

    /// <summary>
    /// Converts a control context to a message header
    /// </summary>
    /// <param name="source">The control context</param>
    /// <returns>The message header</returns>
    public static MessageHeader ToSensorMessage(CacheContext source)
    {
        return new MessageHeader(source.ToDeviceKey(), 65535, 65535, MessageInterfaceKind.OBLANIA_MESSAGE_INTERFACE.RESERVED);
    }

    /// <summary>
    /// Converts a device item to a message header
    /// </summary>
    /// <param name="source">The device item</param>
    /// <returns>The message header</returns>
    public static MessageHeader ToShadeMessage(DeviceItem source)
    {
        return new MessageHeader(source.ToDeviceKey(), 65535, 65535, MessageInterfaceKind.OBLANIA_MESSAGE_INTERFACE.RESERVED);
    }

    /// <summary>
    /// Converts a device group to a message header
    /// </summary>
    /// <param name="source">The device group</param>
    /// <param name="addressChild">True to address a child of the group</param>
    /// <param name="index">The child index</param>
    /// <param name="interfaceIndex">The interface index</param>
    /// <returns>The message header</returns>
    public static MessageHeader ToButtonMessage(DeviceGroup source, bool addressChild = false, ushort index = 65535, ushort interfaceIndex = 65535)
    {
        if (addressChild)
            return new MessageHeader(source.ToDeviceKey(), index, interfaceIndex, MessageInterfaceKind.OBLANIA_MESSAGE_INTERFACE.CONTROLPOINT);
        else
            return new MessageHeader(source.ToDeviceKey(), 65535, 65535, MessageInterfaceKind.OBLANIA_MESSAGE_INTERFACE.RESERVED);
    }

    /// <summary>
    /// Converts a link to a message header
    /// </summary>
    /// <param name="source">The link</param>
    /// <returns>The message header</returns>
    public static MessageHeader ToLinkMessage(ChildKey source)
    {
        MessageInterfaceKind.OBLANIA_MESSAGE_INTERFACE interfaceValue;
        if (source.light.type == DeviceKind.Child)
            interfaceValue = MessageInterfaceKind.OBLANIA_MESSAGE_INTERFACE.CONTROLPOINT;
        else
            interfaceValue = MessageInterfaceKind.OBLANIA_MESSAGE_INTERFACE.UNKNOWN;

        // CONTROLPOINT marks a child fixture and UNKNOWN marks any other kind of device, which
        // matches the pairs that FilterLinks checks.
        return new MessageHeader(source.device.ToDeviceKey(), (ushort)source.light.SSIndex, (ushort)source.interfaceIndex, interfaceValue);
    }

    /// <summary>
    /// Converts a device to a message header
    /// </summary>
    /// <param name="source">The device</param>
    /// <returns>The message header</returns>
    public static MessageHeader ToDeviceMessage(Device source)
    {
        switch (source.DeviceType)
        {
            case Controller.DeviceTypes.PhoenixBattery:
                DeviceGroup group = (DeviceGroup)source;
                return ToButtonMessage(group, false, 65535, 65535);
            case Controller.DeviceTypes.Pro:
                ChildDevice gateway = (ChildDevice)source;
                return ToLightMessage(gateway);
            case Controller.DeviceTypes.Control:
                CacheContext keypad = (CacheContext)source;
                return ToSensorMessage(keypad);
            case Controller.DeviceTypes.Sensor:
                DeviceItem sensor = (DeviceItem)source;
                return ToShadeMessage(sensor);
            default:
                return new MessageHeader(source.ToDeviceKey(), 65535, 65535);
        }
    }

    /// <summary>
    /// Converts a channel to one message header per scene
    /// </summary>
    /// <param name="source">The channel</param>
    /// <returns>The message headers</returns>
    public static ISet<MessageHeader> ExpandGroupMessages(Channel source)
    {
        var retVal = new HashSet<MessageHeader>();
        foreach (var v in source.sceneIndexes)
        {
            // Every header shares the device key, with the scene index in the index slot and
            // interface index 0. An empty scene list gives an empty set.
            var lightSetAddress = source.device.ToDeviceKey();
            retVal.Add(new MessageHeader(lightSetAddress, (ushort)v, 0, MessageInterfaceKind.OBLANIA_MESSAGE_INTERFACE.SCENE));
        }
        return retVal;
    }

    /// <summary>
    /// Converts a control alias to a message header
    /// </summary>
    /// <param name="source">The control alias</param>
    /// <returns>The message header</returns>
    public static MessageHeader ToStatusMessage(ControlAlias source)
    {
        var lightSetAddress = source.device.ToDeviceKey();
        // The output index goes into both the channel key and the header, and the interface index
        // is forced to 0.
        lightSetAddress.index = source.outputIndex;
        lightSetAddress.interfaceIndex = 0;
        return new MessageHeader(lightSetAddress, source.outputIndex, 0, MessageInterfaceKind.OBLANIA_MESSAGE_INTERFACE.SCHEDULES);
    }

    /// <summary>
    /// Converts an alarm entry to a message header
    /// </summary>
    /// <param name="source">The alarm entry</param>
    /// <returns>The message header</returns>
    public static MessageHeader ToEventMessage(AlarmEntry source)
    {
        var lightSetAddress = source.device.ToDeviceKey();
        lightSetAddress.index = source.outputIndex;
        lightSetAddress.interfaceIndex = 0;
        return new MessageHeader(lightSetAddress, source.outputIndex, 0, MessageInterfaceKind.OBLANIA_MESSAGE_INTERFACE.SHOWS);
    }

    /// <summary>
    /// Creates a filter that matches every destination
    /// </summary>
    /// <returns>The filter</returns>
    public static EmptyMessageFilter CreateEmptyFilter()
    {
        var from = new EmptyMessageFilter();
        return from;
    }

    /// <summary>
    /// Converts an item group into an address filter
    /// </summary>
    /// <param name="source">The item group</param>
    /// <returns>The address filter</returns>
    public static AddressValue CreateNameFilter(ItemGroup source)
    {
        var to = new AddressValue(source.Id);
        return to;
    }

    /// <summary>
    /// Converts a source set to a set of matching devices
    /// </summary>
    /// <param name="sources">The source set</param>
    /// <param name="potentialLights">The potential devices</param>
    /// <returns>The set of determined destinations</returns>
    public static IEnumerable<DeviceResult<Device>> SelectMatchingDevices(IEnumerable<DeviceResult<ChannelValue>> sources, ISet<Device> potentialLights)
    {
        var destinations = new HashSet<DeviceResult<Device>>();
        if (sources != null)
        {
            foreach (var address in sources)
            {
                if (address != null)
                {
                    var subDestinations = FilterDevices(address.value, potentialLights);
                    // Results are put together in a set, so the same device matched by several
                    // sources is kept only when the result types compare as different.
                    destinations.UnionWith(subDestinations.Select(v => new DeviceErrorResult<Device>(v, address.errorCode, address.errorMessage)));
                }
            }
        }
        return destinations;
    }

    /// <summary>
    /// Converts a source set to a set of matching links
    /// </summary>
    /// <param name="sources">The source set</param>
    /// <param name="potentialLights">The potential links</param>
    /// <returns>The set of determined destinations</returns>
    public static ISet<DeviceResult<ChildKey>> SelectMatchingLinks(ISet<DeviceResult<ChannelValue>> sources, ISet<ChildKey> potentialLights)
    {
        var destinations = new HashSet<DeviceResult<ChildKey>>();
        if (sources != null)
        {
            foreach (var address in sources)
            {
                if (address != null)
                {
                    ISet<ChildKey> subDestinations = FilterLinks(address.value, potentialLights);
                    // Only the error code is carried over here; the message fields are left empty,
                    // unlike SelectMatchingDevices.
                    destinations.UnionWith(subDestinations.Select(v => new DeviceErrorResult<ChildKey>(v, address.errorCode, "", "", "", "")));
                }
            }
        }

        return destinations;
    }

    /// <summary>
    /// Reduces a set of potential devices to those a filter addresses
    /// </summary>
    /// <param name="filter">The filter</param>
    /// <param name="potentialLights">The potential destinations</param>
    /// <returns>The reduced destination set</returns>
    public static ISet<Device> FilterDevices(ChannelValue filter, ISet<Device> potentialLights)
    {
        var destinations = new HashSet<Device>();
        // Other scopes, apart from Feature, match nothing.
        if (filter.scope == MessageInterfaceKind.ChannelScope.Address || filter.scope == MessageInterfaceKind.ChannelScope.Broadcast)
        {
            var matches = new Dictionary<DeviceChannel, Device>();
            foreach (var light in potentialLights)
                matches.Add(light.ToDeviceKey(), light);

            var deviceAddresses = filter.SelectSubscribers(new HashSet<DeviceChannel>(matches.Keys));
            // Relies on SelectSubscribers returning only keys from the set it was given; any other
            // key would throw KeyNotFoundException.
            destinations.UnionWith(deviceAddresses.Select(v => matches[v]));
        }
        else if (filter.scope == MessageInterfaceKind.ChannelScope.Feature)
        {
            foreach (var dest in potentialLights)
            {
                if (
                        dest.ChangeTargets.Any(v =>
                                v.Id == filter.groupId)
                            ||
                            dest.Groups.Any(v =>
                                v.Id == filter.groupId)
                   )
                    destinations.Add(dest);
            }
        }

        return destinations;
    }

    /// <summary>
    /// Reduces a set of potential links to those a filter addresses
    /// </summary>
    /// <param name="filter">The filter</param>
    /// <param name="potentialLights">The potential destinations</param>
    /// <returns>The reduced destination set</returns>
    public static ISet<ChildKey> FilterLinks(ChannelValue filter, ISet<ChildKey> potentialLights)
    {
        var destinations = new HashSet<ChildKey>();
        if (filter is MessageHeader)
        {
            foreach (var dest in potentialLights)
            {
                // Throughout this filter, 65535 in the group id, index or interface index is a
                // wildcard that matches any value.
                if (filter.groupId == 65535 || filter.groupId == dest.device.Id)
                {
                    if ((filter.messageInterface == MessageInterfaceKind.OBLANIA_MESSAGE_INTERFACE.CONTROLPOINT && dest.light.type == DeviceKind.Child)
                        || (filter.messageInterface == MessageInterfaceKind.OBLANIA_MESSAGE_INTERFACE.UNKNOWN && (dest.light.type == DeviceKind.Primary || dest.light.type == DeviceKind.Secondary)))
                    {
                        if ((filter.index == 65535 || filter.index == dest.light.SSIndex)
                            && (filter.interfaceIndex == 65535 || filter.interfaceIndex == dest.interfaceIndex))
                            destinations.Add(dest);
                    }
                    else if (filter.messageInterface == MessageInterfaceKind.OBLANIA_MESSAGE_INTERFACE.RESERVED && dest.light.type == DeviceKind.Child)
                    {
                        destinations.Add(dest);
                    }
                }
            }
        }
        else if (filter is AddressValue)
        {
            foreach (var d in potentialLights)
            {
                if (d.groups.Any(x => x.Id == filter.groupId))
                    destinations.Add(d);
            }
        }
        else if (filter is EmptyMessageFilter)
        {
            destinations.UnionWith(potentialLights);
        }

        return destinations;
    }

    private static double Clamp(double value, double min, double max)
    {
        if (value < min)
            return min;
        if (value > max)
            return max;
        return value;
    }
}
