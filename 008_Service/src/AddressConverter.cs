using System;
using System.Linq;
using Oblania.Generated;

/// <summary>
/// The service layer's conversions between a network's stored texts (hex bytes, as 005's Network
/// keeps its keys and addresses, with or without dashes) and the device protocol's records (010).
/// </summary>
public static partial class AddressConverter
{
    /// <summary>
    /// An EUI-64 as a long address, its first byte the highest (as 004's DeviceConverter reads one).
    /// </summary>
    public static ulong ToLongAddress(byte[] eui64)
    {
        return DeviceConverter.ReadUInt64BigEndian(eui64.ToList());
    }

    public static Key8 ToExtendedPanId(string text)
    {
        return new Key8(FromHex(text));
    }

    public static Key16 ToNetworkKey(string text)
    {
        return new Key16(FromHex(text));
    }

    public static OblaniaEUI64 ToTrustCenter(string text)
    {
        return new OblaniaEUI64(FromHex(text));
    }

    private static byte[] FromHex(string text)
    {
        string hex = (text ?? "").Replace("-", "");
        return Enumerable.Range(0, hex.Length / 2).Select(i => Convert.ToByte(hex.Substring(i * 2, 2), 16)).ToArray();
    }
    /// <summary>
    /// The header of the firmware file at this path (the firmware catalog's key of a release), or
    /// null when the file holds none.
    /// </summary>
    public static HardwareDescriptor ReadFirmwareHeader(string path)
    {
        return HardwareDescriptor.ReadFile(path);
    }

    /// <summary>
    /// The device type a firmware header names for a device of the data model: a lamp by its kind
    /// (a linear or a bulb), the others by their device type.
    /// </summary>
    public static EnumCodec.DeviceType ToFirmwareDeviceType(Oblania.Controller.Controller.DeviceTypes deviceType, Oblania.Data.Entities.LampType lampKind)
    {
        switch (deviceType)
        {
            case Oblania.Controller.Controller.DeviceTypes.Lamp:
                return lampKind == Oblania.Data.Entities.LampType.Linear ? EnumCodec.DeviceType.kDeviceType_Linear : EnumCodec.DeviceType.kDeviceType_Bulb;
            case Oblania.Controller.Controller.DeviceTypes.Satellite:
                return EnumCodec.DeviceType.kDeviceType_Satellite;
            case Oblania.Controller.Controller.DeviceTypes.Keypad:
                return EnumCodec.DeviceType.kDeviceType_Keypad;
            case Oblania.Controller.Controller.DeviceTypes.DistributedController:
                return EnumCodec.DeviceType.kDeviceType_DistributedController;
            case Oblania.Controller.Controller.DeviceTypes.UsbDevice:
                return EnumCodec.DeviceType.kDeviceType_USBStick;
            case Oblania.Controller.Controller.DeviceTypes.N4:
                return EnumCodec.DeviceType.kDeviceType_Repeater;
            case Oblania.Controller.Controller.DeviceTypes.Controller:
            case Oblania.Controller.Controller.DeviceTypes.SatelliteCloud:
                return EnumCodec.DeviceType.kDeviceType_N4;
            default:
                return EnumCodec.DeviceType.kDeviceType_Unknown;
        }
    }
}
