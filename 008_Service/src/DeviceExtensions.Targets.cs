using StatusCodes = EnumCodec;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Oblania.Data.Entities;
using DeviceTypes = Oblania.Controller.Controller.DeviceTypes;
using MessageInterface = ServiceInterface;
using InterfaceType = ServiceInterface.OBLANIA_MESSAGE_INTERFACE;
using FaceplateType = Oblania.Data.Entities.eBeastKeyPadtype;
using LampKind = Oblania.Data.Entities.LampType;

/// <summary>
/// The conversions and control targets of DeviceExtensions; the
/// rest of the class is in DeviceExtensions.cs and DeviceExtensions.Hub.cs.
/// </summary>
public static partial class DeviceExtensions
{
    #region == Ambiens Type Construction ==
    /// <summary>
    /// Two networks are equivalent if the relevant parameters are equal
    /// </summary>
    /// <param name="xNetwork"></param>
    /// <param name="yNetwork"></param>
    /// <returns></returns>

    public static bool NetworkParamsEqual(NetworkParameters xNetwork, NetworkParameters yNetwork)
    {
        if (xNetwork == null || yNetwork == null) return false;
        return (xNetwork.ExtendedPanId.Bytes.SequenceEqual(
            yNetwork.ExtendedPanId.Bytes) &&
            xNetwork.Channel == yNetwork.Channel &&
            xNetwork.PanId == yNetwork.PanId);
    }

    /// <summary>
    /// This method dumbly returns the lamp if the lamp is specified, 
    /// or the satellite if the emitter is specified. This should only 
    /// be used when in a context where it is already known to be lamp 
    /// or satellite.
    /// </summary>
    /// <param name="lamp"></param>
    /// <returns></returns>
    public static Device GetControllingDevice(this Lamp lamp)
    {
        // A satellite channel has no radio of its own, so messages for it go to its owning
        // Satellite. Every other lamp controls itself.
        if (lamp.LampType == LampKind.Satellite)
            return lamp.Satellite;
        return lamp;
    }

    public static Device GetParentDevice(this Emitter emitter)
    {
        return emitter.Lamp.GetControllingDevice();
    }

    // Again this is assuming all arguments are normalized.
    public static ServiceLampState CreateLightSetting(
        double chromaticityX, double chromaticityY, 
        double intensity, double whiteSpectrum)
    {
        var messageColor = new ServiceLampState();
        // Chromaticity is clamped to 0..1, while intensity and white spectrum are clamped to
        // 0..100 before scaling. Callers must pass each value on its own scale.
        messageColor.stateChromaticity = CreateChromaticity(chromaticityX, chromaticityY);
        messageColor.stateIntensity = ToIntensity(intensity);
        messageColor.stateWhiteSpectrum = ToWhiteSpectrum(whiteSpectrum);
        // Every light setting built here is a power-on command; an off state cannot be expressed
        // through this path.
        messageColor.statePowerState = CreatePowerState(true);
        return messageColor;
    }

    public static ServiceLampState ToLightSetting(
        this IDefaultSettings settings)
    {
        return CreateLightSetting(settings.DefaultChromaticityX,
            settings.DefaultChromaticityY,
            settings.DefaultIntensity,
            settings.DefaultWhiteSpectrum);
    }

    public static ServiceLampState ToLightSettingFromScene(
        this SceneState state)
    {
        return CreateLightSetting(state.ChromaticityX,
            state.ChromaticityY,
            state.Intensity,
            state.WhiteSpectrum);
    }

    public static Coordinates ToChromaticity(
        this Point point)
    {
        var cPoint = new Coordinates();
        // Unlike CreateChromaticity, this neither clamps nor uses 65535. A coordinate of 1.0 gives
        // 65536, which does not fit in a ushort, and in the default unchecked context it becomes
        // 0. Values from 0 up to just under 1 scale to 0..65535.
        cPoint.X =
            (ushort)(point.X * 65536);
        cPoint.Y =
            (ushort)(point.Y * 65536);
        return cPoint;
    }

    public static Coordinates CreateChromaticity(
        double x, double y)
    {
        var chromaticity = new Coordinates();
        // The value is clamped to 0..1 and scaled to the full ushort range: 0.3127 becomes 20492,
        // and 1.0 becomes 65535.
        chromaticity.X =
            (ushort)(BackedValue(x, 0, 1) *
                    (Math.Pow(2, 16) - 1));
        chromaticity.Y =
            (ushort)(BackedValue(y, 0, 1) *
                    (Math.Pow(2, 16) - 1));
        return chromaticity;
    }

    public static PowerStateRecord CreatePowerState(bool on)
    {
        if (on == false)
        {
            return new PowerStateRecord(StatusCodes.PowerState.kPowerStateType_PowerOff);
        }
        return new PowerStateRecord(StatusCodes.PowerState.kPowerStateType_PowerOn);
    }

    public static uint ToMilliseconds(
        this float transitionTime)
    {
        // The value is truncated, not rounded: 1.5 s becomes 1500 ms and 0.0004 s becomes 0. A
        // negative time gives an undefined uint, because the input is not clamped.
        return (uint)(transitionTime * 1000);
    }

    public static Brightness ToIntensity(this double intensity)
    {
        // Percent input is clamped to 0..100 and then scaled to 0..65535: 50 becomes 32767 and 100
        // becomes 65535.
        intensity = BackedValue(intensity, 0, 100);
        intensity = intensity / 100;
        return new Brightness((ushort)(intensity * (Math.Pow(2, 16) - 1)));
    }

    public static ShortValue ToWhiteSpectrum(this double intensity)
    {
        // The same percent-to-ushort scaling as ToIntensity: 25 becomes 16383.
        intensity = BackedValue(intensity, 0, 100);
        intensity = intensity / 100;
        return new ShortValue((ushort)(intensity * (Math.Pow(2, 16) - 1)));
    }

    public static ShortValue ToWhiteSpectrumFromInt(int intensity)
    {
        return ToWhiteSpectrum(intensity);
    }
    #endregion
    #region == Message Construction ==

    /// <summary>
    /// This turns a group-to-emitters map into a device-to-group-to-emitters map. Emitters with no
    /// parent radio device are dropped.
    /// </summary>
    public static Dictionary<Device, Dictionary<Group, ISet<Emitter>>> RegroupByDeviceAndGroup(
        Dictionary<Group, ISet<Emitter>> gMap)
    {
        var deviceMap = new Dictionary<Device, Dictionary<Group, ISet<Emitter>>>();

        foreach (var groupChannels in gMap)
        {
            foreach (var channel in groupChannels.Value)
            {
                var device = channel.ParentZigBeeDevice;
                if (device == null) continue;
                // Group and Emitter keys rely on their own equality, so repeated emitters collapse
                // within each set.
                if (deviceMap.TryGetValue(device, out Dictionary<Group, ISet<Emitter>> dGMap))
                {
                    if (dGMap.TryGetValue(groupChannels.Key, out ISet<Emitter> dSet))
                    {
                        dSet.Add(channel);
                    }
                    else
                    {
                        dGMap.Add(groupChannels.Key, new HashSet<Emitter> { channel });
                    }
                }
                else
                {
                    dGMap = new Dictionary<Group, ISet<Emitter>>();
                    dGMap.Add(groupChannels.Key, new HashSet<Emitter> { channel });
                    deviceMap[device] = dGMap;
                }
            }
        }
        return deviceMap;
    }

    public static Dictionary<Device, ISet<Emitter>> GroupEmittersByDevice(
        ISet<Emitter> channelsSet)
    {
        // Emitters without a ParentZigBeeDevice are left out.
        var deviceMap = new Dictionary<Device, ISet<Emitter>>();
        foreach (var channel in channelsSet)
        {
            var device = channel.ParentZigBeeDevice;
            if (device == null) continue;
            if (deviceMap.TryGetValue(device, out ISet<Emitter> deviceSet))
            {
                deviceSet.Add(channel);
            }
            else
            {
                deviceMap.Add(device, new HashSet<Emitter> { channel });
            }
        }
        return deviceMap;
    }

    public static Dictionary<Group, ISet<Emitter>> GroupEmittersByGroup(
        ISet<Emitter> channelsSet)
    {
        var groupMap = new Dictionary<Group, ISet<Emitter>>();
        foreach (var channel in channelsSet)
        {
            // An emitter in several groups appears under each of them, and an emitter in no group
            // appears nowhere.
            foreach (var group in channel.Groups)
            {
                if (groupMap.TryGetValue(group, out ISet<Emitter> dSet))
                {
                    dSet.Add(channel);
                }
                else
                {
                    groupMap.Add(group, new HashSet<Emitter> { channel });
                }
            }
        }
        return groupMap;
    }

    /// <summary>
    /// Creates a list of Oblania's address structs for the given normalized target type
    /// </summary>
    /// <param name="target">The target of output content</param>
    /// <exception cref="NotImplementedException"></exception>
    /// <returns></returns>
    public static List<ChannelAddress> ToControlTargets(ContentTarget target)
    {
        if (target is AnalogIoConfiguration)
        {
            return AnalogIoControlTargets(target as AnalogIoConfiguration).ToList();
        }
        if (target is Group)
        {
            var group = target as Group;
            // Targets from the group's emitters and from third-party outputs are merged and
            // de-duplicated through ChannelAddress equality.
            var list = group.DescendantEmitters.Select(x => EmitterControlTarget(x)).ToList();
            list.AddRange(group.DescendantThirdPartyOutputs.SelectMany(t => ToControlTargets(t)));
            return list.Distinct().ToList();
        }
        if (target is DmxOutFixture)
        {
            var dmx = new List<ChannelAddress>();
            dmx.Add(DmxFixtureControlTarget(target as DmxOutFixture));
            return dmx;
        }
        if (target is Dimmer)
        {
            var dim = new List<ChannelAddress>();
            dim.Add(DimmerControlTarget(target as Dimmer));
            return dim;
        }
        // Any other target type throws NotImplementedException.
        throw new NotImplementedException();
    }

    public static ChannelAddress LampControlTarget(this Lamp lamp)
    {
        if (lamp.LampType == LampKind.Satellite)
        {
            return new ChannelAddress(lamp.Satellite.ToDeviceParams(),
                (ushort)lamp.Channel, 0xffff, 
                InterfaceType.D_ADDRESS_KET_CHANNEL);
        }
        // A non-satellite lamp is addressed as a whole, with both channel and subchannel set to
        // 0xffff.
        return new ChannelAddress(lamp.ToDeviceParams(), 0xffff, 0xffff);
    }

    public static ChannelAddress KeypadControlTarget(
        this Keypad keypad)
    {
        return new ChannelAddress(keypad.ToDeviceParams(),
            0xffff, 0xffff,
            InterfaceType.D_GET_DEVICE_INFO);
    }

    public static ChannelAddress SatelliteControlTarget(
        this Satellite satellite, bool isSatelliteChannel = false, 
        ushort channel = 0xffff, 
        ushort subChannel = 0xffff)
    {
        if (isSatelliteChannel)
        {
            return new ChannelAddress(
                satellite.ToDeviceParams(), 
                channel, subChannel, 
                InterfaceType.D_ADDRESS_KET_CHANNEL);
        }
        return new ChannelAddress(
            satellite.ToDeviceParams(),
                0xffff, 0xffff,
                InterfaceType.D_GET_DEVICE_INFO);
    }

    public static ChannelAddress EmitterControlTarget(Emitter emitter)
    {
        // A satellite emitter uses the channel interface; every other lamp uses the colour-state
        // interface. FilterEmitters expects exactly this pairing.
        var type = InterfaceType.D_GET_COLOR_STATE;
        if (emitter.Lamp.LampType == LampKind.Satellite)
        {
            type = InterfaceType.D_ADDRESS_KET_CHANNEL;
        }

        return new ChannelAddress(emitter.ParentZigBeeDevice.ToDeviceParams(),
            (ushort)emitter.Lamp.Channel, 
            (ushort)emitter.SubChannel, 
            type);
    }

    public static ChannelAddress DeviceControlTarget(this Device device)
    {
        switch (device.DeviceType)
        {
            case DeviceTypes.Satellite:
                var sat = (Satellite)device;
                return SatelliteControlTarget(sat);
            case DeviceTypes.Bulb:
                var lamp = (Lamp)device;
                return LampControlTarget(lamp);
            case DeviceTypes.Keypad:
                var kp = (Keypad)device;
                return KeypadControlTarget(kp);
            case DeviceTypes.SatelliteCloud:
                var cloud = (SatelliteCloud)device;
                return SatelliteCloudControlTarget(cloud);
            default:
                return new ChannelAddress(
                    device.ToDeviceParams(),
                    0xffff, 0xffff);
        }
    }

    public static ISet<ChannelAddress> AnalogIoControlTargets(AnalogIoConfiguration satellite)
    {
        var chans = new HashSet<ChannelAddress>();
        foreach (ushort channel in satellite.OblaniaChannels)
        {
            // Every channel is sent to the same satellite, with subchannel 0 and the analog IO
            // interface.
            var dev = satellite.Satellite.ToDeviceParams();
            chans.Add(new ChannelAddress(dev,
                channel, 
                0,
                InterfaceType.D_SET_ANALOG_IO));
        }
        return chans;
    }

    public static ChannelAddress DmxFixtureControlTarget(DmxOutFixture dmxOutFixture)
    {
        var dev = dmxOutFixture.Satellite.ToDeviceParams();
        // Both the device address and the ChannelAddress carry the fixture's channel, with
        // subchannel 0.
        dev.Channel = dmxOutFixture.OblaniaChannel;
        dev.SubChannel = 0;
        return new ChannelAddress(dev,
            dmxOutFixture.OblaniaChannel,
            0,
            InterfaceType.D_SET_DMX_OUT);
    }

    public static ChannelAddress DimmerControlTarget(Dimmer dimmer)
    {
        var dev = dimmer.Device.ToDeviceParams();
        // The dimmer's port number is used as its channel, with subchannel 0.
        dev.Channel = dimmer.PortNumber;
        dev.SubChannel = 0;
        return new ChannelAddress(dev,
            dimmer.PortNumber,
            0,
            InterfaceType.D_SET_DIM_0_10);
    }

    public static BroadcastAddress CreateBroadcastAddress()
    {
        return new BroadcastAddress();
    }

    public static GroupAddress CreateGroupAddress(Group group)
    {
        return new GroupAddress(group.LogicalAddress);
    }
    #endregion
    #region == Packet To Model conversions ==

    public static IEnumerable<DeviceResult<Device>> ResolveDeviceTargets(IEnumerable<DeviceResult<TargetAddress>> devicesFromClientAction, ISet<Device> allDevicesInLocation)
    {
        var returnValue = new HashSet<DeviceResult<Device>>();
        if (devicesFromClientAction != null)
        {
            foreach (var obj in devicesFromClientAction)
            {
                if (obj != null)
                {
                    var devices = FilterDevices(obj.Value, allDevicesInLocation);
                    // Every matched device is wrapped as a FailureResult that carries the source
                    // entry's error code and message, so each item in the input must implement
                    // IFailureInfo.
                    returnValue.UnionWith(devices.Select(d => new FailureResult<Device>(d, ((IFailureInfo)obj).ErrorCondition, ((IFailureInfo)obj).ErrorString)));
                }
            }
        }
        return returnValue;
    }

    public static ISet<Device> FilterDevices(TargetAddress address, ISet<Device> allDevicesInLocation)
    {
        var returnResult = new HashSet<Device>();
        if ((address.AddressType == MessageInterface.AddressMode.Unicast) || (address.AddressType == MessageInterface.AddressMode.Broadcast))
        {
            // The same DeviceAddress built twice must compare equal for this lookup to work. Two
            // devices that produce equal addresses make Add throw.
            var transDict = new Dictionary<DeviceAddress, Device>();
            foreach (var d in allDevicesInLocation)
            {
                transDict.Add(d.ToDeviceParams(), d);
            }
            var devices = address.Match(new HashSet<DeviceAddress>(transDict.Keys));
            returnResult.UnionWith(devices.Select(x => transDict[x]));
        }
        else if (address.AddressType == MessageInterface.AddressMode.Group)
        {
            foreach (var d in allDevicesInLocation)
            {
                var allMasterGroups = d.AllMasterGroups;
                // A device matches a group address through either its master groups or its emitter
                // groups.
                if (allMasterGroups.Any(x => x.LogicalAddress == address.LogicalAddress) || 
                    d.AllEmitterGroups.Any(x => x.LogicalAddress == address.LogicalAddress))
                {
                    returnResult.Add(d);
                }
            }
        }
        return returnResult;
    }
    #endregion
    #region == Helper Functions ==
    /// <summary>
    /// Extracts a Ambiens-bounded value from arg value
    /// </summary>
    private static double BackedValue(double value, double start, double end)
    {
        // Clamps value to the range start..end. NaN fails both comparisons and is returned
        // unchanged.
        if (value < start)
        {
            return start;
        }
        if (value > end)
        {
            return end;
        }
        return value;
    }
    #endregion
}
