using System;
using System.Linq;
using Oblania.Generated;

/// <summary>
/// The service layer's conversions between a network's stored texts (hex bytes, as 005's Network
/// keeps its keys and addresses, with or without dashes) and the device protocol's records (010).
/// </summary>
public static class AddressConverter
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
}
