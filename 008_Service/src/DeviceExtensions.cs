/*
 * Converts between packet-level records (DeviceAddress, TimeStamp, NetworkParameters,
 * CommandResponse2, target addresses) and the entity model (Device, Keypad, Lamp, Satellite,
 * Emitter). During provisioning, ResolveDevices walks the reported devices, looks up each one's
 * record and family, and either reuses a matching device in the location or calls CreateDevice.
 * CreateDevice picks the concrete type and may rewrite the incoming DeviceType in place; its Bulb
 * case goes through CreatePar38Lamp. ToTimeStamp and ToDateTime are inverses that store the year
 * as an offset from 2000. For commands, ResolveEmitterTargets runs FilterEmitters once per target
 * address and wraps the matching emitters in failure results.
 */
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
using DateInfo = CalendarDate;

/// <summary>
/// Converts Packet properties to and from
/// Ambiens normalized properties.
/// </summary>
public static partial class DeviceExtensions
{
    #region == Ambiens Type Construction ==

    /// <summary>
    /// Returns false at once when keypad a has a dimmer and bit 0 of the controller version is
    /// clear. Otherwise it writes keypadType into b, so b is changed even when the result is false.
    /// The types match if they are equal, or if both fall in a subset mask. Mask 56 is binary
    /// 111000, so a type passes when its enum value minus 4 is bit 3, 4 or 5; for example, value 7
    /// gives 1&lt;&lt;3 = 8, and 56 &amp; 8 is nonzero.
    /// </summary>
    public static bool AreFaceplatesCompatible(Keypad aKeypad, Keypad bKeypad, uint gatewayControllerVersion, FaceplateType keypadType)
    {
        bool isSystemP3 = (gatewayControllerVersion & 1u) != 0;
        if (aKeypad.Dimmer != null && !isSystemP3)
        {
            return false;
        }
        bKeypad.FaceplateType = keypadType;
        if (aKeypad.FaceplateType == bKeypad.FaceplateType) return true;
        var supportedFaceplateSets = new ushort[] { 56 };
        foreach (var plateSubset in supportedFaceplateSets)
        {
            // A default faceplate on a is tested as LK8 here only; a's stored value is left
            // unchanged.
            var aType = (aKeypad.FaceplateType == default(FaceplateType))
                            ? FaceplateType.LK8
                            : aKeypad.FaceplateType;
            if ((plateSubset & (1 << ((int)aType - 4))) != 0 &&
                (plateSubset & (1 << ((int)bKeypad.FaceplateType - 4))) != 0)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// When the default light content is a curve, the settings are built from the three
    /// dimming-curve ids (cast to ushort), both curves, and the default white spectrum and
    /// intensity. Any other content, or none, falls back to the emitter's light setting.
    /// </summary>
    public static CurveSettings ToCurveSettings(this Emitter emitter)
    {
        if (emitter.DefaultLightContent != null && 
            emitter.DefaultLightContent.ContentType == LightContent.ContentTypes.Curve)
        {
            var dtwCurve =
                emitter.DefaultLightContent.DtwCurveContent().Curve;
            var dimCurve =
                emitter.DefaultLightContent.DimCurveContent().Curve;
            var curve = new CurveSettings((ushort)emitter.DimmingCurve.DimId,
                                        (ushort)emitter.DimmingCurve.DtwId,
                                        (ushort)emitter.DimmingCurve.DimmingCurveId,
                                        new CurveDefinition(dtwCurve, dimCurve,
                                        ToWhiteSpectrum(emitter.DefaultWhiteSpectrum),
                                        ToIntensity(emitter.DefaultIntensity)));
            return curve;
        }
        var state = emitter.ToLightSetting();
        var bundle = new CurveSettings(state);
        return bundle;
    }

    public static TimeStamp GetCurrentTimeStamp()
    {
        // Uses local time, not UTC.
        var currentTime = DateTime.Now;
        return currentTime.ToTimeStamp();
    }

    /// <summary>
    /// Packs the date into bytes, storing the year as an offset from 2000, so 2024 becomes 24. Only
    /// years 2000 to 2255 fit. Day of week uses the DayOfWeek numbering, where Sunday is 0.
    /// </summary>
    public static TimeStamp ToTimeStamp(this DateTime requestedTime)
    {
        var scheduledTime = new TimeStamp();
        var scheduledDate = new DateInfo {
            Year = (byte)(requestedTime.Year - 2000),
            Month = (byte)requestedTime.Month,
            Day = (byte)requestedTime.Day,
            DayOfWeek = (byte)requestedTime.DayOfWeek
        };
        scheduledTime.Date = scheduledDate;
        scheduledTime.Hour = (byte)requestedTime.Hour;
        scheduledTime.Minute = (byte)requestedTime.Minute;
        scheduledTime.Second = (byte)requestedTime.Second;
        return scheduledTime;
    }

    /// <summary>
    /// Reverses ToTimeStamp by adding 2000 to the stored year; the stored day of week is ignored.
    /// The DateTime constructor throws ArgumentOutOfRangeException for impossible fields, such as
    /// month 0 or day 31 in April.
    /// </summary>
    public static DateTime ToDateTime(this TimeStamp scheduledTime)
    {
        return new DateTime(
            2000 + scheduledTime.Date.Year,
            scheduledTime.Date.Month,
            scheduledTime.Date.Day,
            scheduledTime.Hour,
            scheduledTime.Minute,
            scheduledTime.Second);
    }

    /// <summary>
    /// Accepts only a Bulb whose lamp type is Floor or Par38, and throws on anything else. Through
    /// CreateDevice, any other bulb therefore throws, and ResolveDevices' catch then drops it. The
    /// result keeps the incoming lamp type and the requested family.
    /// </summary>
    public static Lamp CreatePar38Lamp(
        this DeviceAddress packetParams,
        Location parentLocation,
        StatusCodes.DeviceFamilyType desiredDeviceFamilyType)
    {
        if (packetParams.DeviceType != DeviceTypes.Bulb ||
            (packetParams.LampType != LampKind.Floor &&
             packetParams.LampType != LampKind.Par38)
           )
        {
            throw new Exception("Cannot construct a Par38 from this DeviceParams!");
        }
        var par38 = new Lamp(parentLocation);

        if (packetParams.LampType == LampKind.Par38)
        {
            par38.LampType = LampKind.Par38;
        }
        else
        {
            par38.LampType = LampKind.Floor;
        }
        par38.DeviceFamilyType = desiredDeviceFamilyType;
        return par38;
    }

    /// <summary>
    /// Builds an active satellite-channel lamp from a linear entry, formatting the two versions and
    /// decoding the serial number as ASCII. Unlike CreateDevice, null characters in the serial
    /// number are kept.
    /// </summary>
    public static Lamp CreateSatelliteLamp(
        Satellite satellite, LinearEntry message)
    {
        var satelliteChannel = new Lamp(satellite.Location);
        satelliteChannel.LampType = LampKind.Satellite;
        satelliteChannel.Satellite = satellite;
        satelliteChannel.Status = Device.DeviceStatus.Active;
        satelliteChannel.Channel = (int)message.Channel;
        satelliteChannel.LongAddress = 
            AddressConverter.ToLongAddress(message.LongAddress.Value);
        satelliteChannel.EmberVersion = 
            VersionComparer.FormatVersionData(message.EmberVersion);
        satelliteChannel.ChipFirmwareVersion = 
            VersionComparer.FormatChipVersion(message.ChipFirmwareVersion);
        satelliteChannel.SerialNumber = System.Text.Encoding.
                 ASCII.GetString(message.SerialNumber);
        return satelliteChannel;
    }

    /// <summary>
    /// Builds a minimal bulb with only type, address, lamp type and channel set. The address comes
    /// from the envelope header's source address. No location is given.
    /// </summary>
    public static Lamp CreateLampFromEnvelope(GroupItem satellitePort, int i)
    {
        var satelliteChannel = new Lamp
        {
            DeviceType = DeviceTypes.Bulb,
            LongAddress = AddressConverter.ToLongAddress(satellitePort.Envelope.Header.SourceAddress.Value),
            LampType = LampKind.Satellite,
            Channel = i
        };
        return satelliteChannel;
    }

    /// <summary>
    /// A null network gives null. Without a network key, only channel, PAN ID and extended PAN ID
    /// are set; with a key, the key and trust center are added. The Parse calls throw on
    /// non-numeric or out-of-range text, such as channel "300".
    /// </summary>
    public static NetworkParameters ToNetworkParams(this Network network)
    {
        if (network == null) return null;
        if (network.NetworkKey == null)
        {
            return new NetworkParameters
            {
                Channel = Byte.Parse(network.Channel),
                PanId = UInt16.Parse(network.PanId),
                ExtendedPanId = AddressConverter.ToExtendedPanId(network.ExtendedPanId)
            };
        }
        else
        {
            return new NetworkParameters
            {
                Channel = Byte.Parse(network.Channel),
                NetworkKey = AddressConverter.ToNetworkKey(network.NetworkKey),
                PanId = UInt16.Parse(network.PanId),
                ExtendedPanId = AddressConverter.ToExtendedPanId(network.ExtendedPanId),
                TrustCenterEui64 = AddressConverter.ToTrustCenter(network.TrustCenter),
            };
        }
        
    }

    /// <summary>
    /// Converts the provisioned device enumerable into provisioned devices from the location provided
    /// </summary>
    /// <param name="provisionedDevices">The collection of provisioned devices that you wish to get
    ///                                 into terms from the OblaniaProvision model</param>
    /// <param name="location">The location that the provisioned devices should live inside. This is 
    ///                        used to test if it is not a new device and skipped</param>
    /// <param name="updateDevice">If this is true the actually model is used else a new entity is created</param>
    /// <returns></returns>
    public static List<Device> ResolveDevices(this CommandResponse2 provisionedDevices, Location location, bool updateDevice = false)
    {
        var devices = new List<Device>();
        // The output keeps the order of Devices, minus any device that was skipped or failed.
        foreach (var deviceInfo in provisionedDevices.Devices)
        {
            DeviceRecord deviceRecord = null;
            StatusCodes.DeviceFamilyType deviceFamilyType = StatusCodes.DeviceFamilyType.Unknown;
            // A device with no DeviceInfo entry is created with a null record and Unknown family,
            // so none of its versions or serial number are filled in.
            if (provisionedDevices.DeviceInfo.ContainsKey(deviceInfo))
            {
                deviceRecord = provisionedDevices.DeviceInfo[deviceInfo].Record;
                deviceFamilyType = provisionedDevices.DeviceInfo[deviceInfo].FamilyType;
            }
            Device device = null;
            try
            {
                // USB devices are never resolved here; device stays null and is left out.
                if (deviceInfo.DeviceType != DeviceTypes.UsbDevice)
                {
                    // Matches by long address, first among provisioned devices and then among all
                    // devices in the location. The existing entity is returned only when
                    // updateDevice is true; otherwise a new one is created even if a match exists.
                    var existingDevice = location.ProvisionedDevices.FirstOrDefault(d => d.LongAddress == deviceInfo.LongAddress);
                    if (existingDevice == null) existingDevice = location.AllDevices.FirstOrDefault(d => d.LongAddress == deviceInfo.LongAddress);
                    if (updateDevice && existingDevice !=null)
                    {
                        device = existingDevice;
                    }
                    else
                    {
                        device = CreateDevice(deviceInfo, location, deviceRecord, deviceFamilyType);
                    }
                 }
            }
            catch{}                
            
            if (device != null)
                devices.Add(device);
        }
        return devices;
    }

    /// <summary>
    /// Converts the transmission from the provisoning service and returns a device 
    /// </summary>
    /// <param name="deviceParams">The device info transmission from the provisoning service that 
    ///                        needs to be converted into a concrete type of device based upon 
    ///                        its device type</param>
    public static Device CreateDevice(DeviceAddress deviceParams,
        Location parentLocation, DeviceRecord value = null, StatusCodes.DeviceFamilyType deviceFamilyType = 
        default(StatusCodes.DeviceFamilyType))
    {
        Device device;
        // Manage the different messages
        switch (deviceParams.DeviceType)
        {
            case DeviceTypes.KeypadDevice:
                var keypad = new Keypad(parentLocation, false, 5);
                keypad.IsX2 = false;
                // Keypad, bulb and satellite versions each come from their own image in the record
                // and are skipped when no record is given.
                if(value!=null)
                    keypad.ImxVersion = VersionComparer.FormatVersion(value.KeypadImage.Version);
                device = keypad;
                break;
            case DeviceTypes.Bulb:
                var lamp = CreatePar38Lamp(deviceParams, parentLocation, deviceFamilyType);
                if (value != null)
                    lamp.ChipFirmwareVersion = VersionComparer.FormatVersion(value.ChipFirmware.Version);
                device = lamp;
                break;
            case DeviceTypes.Satellite:
                var satellite = new Satellite(parentLocation,deviceFamilyType);
                if (value != null)
                    satellite.ImxVersion = VersionComparer.FormatVersion(value.SatelliteImage.Version);
                device = satellite;
                break;
            case DeviceTypes.SatelliteCloud:
                deviceParams.DeviceType = DeviceTypes.SatelliteCloud;
                device = new SatelliteCloud(parentLocation);
                break;
            case DeviceTypes.ControlKeypad:
                // A ControlKeypad with no record is treated as having no flags set.
                uint flags = value?.ControlInfo.Flags ?? 0u;
                // Flag 0x40 turns a ControlKeypad into an X2 Keypad reported as KeypadDevice.
                // Without it, the device becomes a DistributedController that keeps all the flags.
                if ((flags&0x40) != 0)
                {
                    deviceParams.DeviceType = DeviceTypes.KeypadDevice;
                    device = new Keypad(parentLocation, false, 5){IsX2 = true};
                }
                else
                {
                    deviceParams.DeviceType = DeviceTypes.ControlKeypad;
                    device = new DistributedController(parentLocation, flags);
                }
                break;
            case DeviceTypes.UsbDevice:
                deviceParams.DeviceType = DeviceTypes.UsbDevice;
                device = new UsbDevice(parentLocation);
                break;
            case DeviceTypes.Unallocated:
                deviceParams.DeviceType = DeviceTypes.UsbDevice;
                device = new UsbDevice(parentLocation);
                break;
            default:
                deviceParams.DeviceType = DeviceTypes.UsbDevice;
                device = new UsbDevice(parentLocation);
                break;
        }
        device.DeviceType = deviceParams.DeviceType;
        device.LongAddress = deviceParams.LongAddress;
        if (value != null)
        {
            device.EmberVersion = VersionComparer.FormatVersionData(value.NodeVersion);
            // The serial number is the ASCII decoding of the Eui64 bytes with every null character
            // removed.
            device.SerialNumber = System.Text.Encoding.ASCII.GetString(value.Eui64).Replace("\0","");
            device.ComHwVersion = value.HardwareType.ToString();
        }
            
        return device;
    }

    /// <summary>
    /// Starts from the parent device's parameters. For a satellite lamp, it overrides the lamp
    /// type, sets device type Bulb, and uses the emitter's subchannel and the lamp's channel.
    /// Non-satellite, Floor and Par38 lamps pass through unchanged, and any other lamp type throws
    /// NotImplementedException.
    /// </summary>
    public static DeviceAddress ToEmitterParams(this Emitter emitter)
    {
        // See if this is a satellite
        var message = emitter.ParentZigBeeDevice.ToDeviceParams();
        switch (emitter.Lamp.LampType)
        {
            case LampKind.Satellite:
                message.LampType = LampKind.Satellite;
                message.DeviceType = DeviceTypes.Bulb;
                message.SubChannel = (ushort)emitter.SubChannel;
                message.Channel = (ushort)emitter.Lamp.Channel;
                break;
            case LampKind.NonSatelliteLamp:
            case LampKind.Floor:
            case LampKind.Par38:
                break;
            default:
                throw new NotImplementedException();
        }
        return message;
    }
    #endregion
    #region == Packet To Model conversions ==

    public static ISet<DeviceResult<Emitter>> ResolveEmitterTargets(ISet<DeviceResult<TargetAddress>> devicesFromClientAction, ISet<Emitter> allEmittersInLocations)
    {
        var returnValue = new HashSet<DeviceResult<Emitter>>();
        // A null input set and null entries both give no results instead of throwing.
        if (devicesFromClientAction != null)
        {
            foreach (var obj in devicesFromClientAction)
            {
                if (obj != null)
                {
                    var emitters = FilterEmitters(obj.Value, allEmittersInLocations);
                    // Each match carries the source entry's error condition and empty strings. The
                    // cast requires every entry to implement IFailureInfo; otherwise it throws
                    // InvalidCastException.
                    returnValue.UnionWith(emitters.Select(d => new FailureResult<Emitter>(d, ((IFailureInfo)obj).ErrorCondition, "", "", "", "")));
                }
            }
        }
        return returnValue;
    }

    /// <summary>
    /// Selects emitters by address kind: a channel address filters by fields, a group address by
    /// group membership, and a broadcast address takes all. Any other address kind yields an empty
    /// set.
    /// </summary>
    public static ISet<Emitter> FilterEmitters(TargetAddress address, ISet<Emitter> allEmittersInLocation)
    {
        var returnResult = new HashSet<Emitter>();
        if (address is ChannelAddress)
        {
            foreach (var emitter in allEmittersInLocation)
            {
                // 65535 acts as a wildcard for logical address, channel and subchannel alike.
                if (address.LogicalAddress != 65535 && address.LogicalAddress != emitter.ParentZigBeeDevice.LogicalAddress) continue;
                // The interface decides which lamp kinds can match. The channel interface matches
                // satellites, and the colour-state interface matches Floor and Par38. For example,
                // logical 65535, channel 2, subchannel 65535 on the channel interface selects
                // every satellite emitter on channel 2 of any device.
                if ((address.Interface == InterfaceType.D_ADDRESS_KET_CHANNEL && emitter.Lamp.LampType == LampKind.Satellite) || 
                    (address.Interface == InterfaceType.D_GET_COLOR_STATE && 
                        (emitter.Lamp.LampType == LampKind.Floor || emitter.Lamp.LampType == LampKind.Par38)))
                {
                    if ((address.Channel != 65535 && address.Channel != emitter.Lamp.Channel) || 
                        (address.SubChannel != 65535 && address.SubChannel != emitter.SubChannel)) continue;
                    returnResult.Add(emitter);
                }
                else if (address.Interface == InterfaceType.D_GET_DEVICE_INFO && emitter.Lamp.LampType == LampKind.Satellite)
                {
                    returnResult.Add(emitter);
                }
            }
        }
        else if (address is GroupAddress)
        {
            foreach (var emitter in allEmittersInLocation)
            {
                // An emitter matches if any of its groups has the address's logical address.
                if (emitter.Groups.Any(x => x.LogicalAddress == address.LogicalAddress))
                {
                    returnResult.Add(emitter);   
                }
            }
        }
        else if (address is BroadcastAddress)
        {
            returnResult.UnionWith(allEmittersInLocation);
        }
        return returnResult;
    }
    #endregion
}
