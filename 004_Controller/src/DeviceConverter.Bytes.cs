using System;
using System.Collections.Generic;

/// <summary>
/// Big-endian byte helpers of DeviceConverter.
/// </summary>
public static partial class DeviceConverter
{
    /// <summary>
    /// Returns four bytes with the most significant first, e.g. 0x12345678 gives 12 34 56 78.
    /// </summary>
    internal static byte[] UInt32ToBigEndian(uint value)
    {
        return UnsignedToBigEndian(value, 4);
    }
    internal static byte[] UInt16ToBigEndian(ushort value)
    {
        return UInt16ToBigEndianSized(value, 2);
    }
    /// <summary>
    /// The size picks how many low-order bytes are kept, e.g. 0x1234 with size 2 gives 12 34.
    /// </summary>
    internal static byte[] UInt16ToBigEndianSized(ushort value, int size)
    {
        return UnsignedToBigEndian(value, size);
    }
    /// <summary>
    /// Writes the most significant of the chosen bytes first. For size 3, 0x00ABCDEF gives AB CD
    /// EF.
    /// </summary>
    internal static byte[] UnsignedToBigEndian(uint value, int size)
    {
        byte[] result = new byte[size];
        // The shift counts down, so the byte for shift size-1 lands at index 0.
        for (int shift = size - 1; shift >= 0; shift--)
        {
            uint mask = 0xFFu << (shift * 8);
            result[size - 1 - shift] = (byte)((value & mask) >> (shift * 8));
        }
        return result;
    }
    /// <summary>
    /// Always returns eight bytes, the high 32 bits first, whatever size is passed.
    /// </summary>
    internal static byte[] UInt64ToBigEndian(ulong value, int size)
    {
        UInt64 upper = (value >> 32);
        UInt64 lower = (UInt64)(value & 0xFFFFFFFF);

        var bytes = new List<byte>(UnsignedToBigEndian((uint) upper, 4));
        bytes.AddRange(UnsignedToBigEndian((uint) lower, 4));
        return bytes.ToArray();
    }
    internal static ulong ReadUInt64BigEndian(List<byte> data)
    {
        int index = 0;
        return ReadUInt64At(data, ref index);
    }
    /// <summary>
    /// An EUI-64 as a number, its first byte the most significant; reverse reads the bytes the
    /// other way round and leaves the caller's bytes as they are.
    /// </summary>
    public static ulong Eui64ToUInt64(this Oblania.Generated.OblaniaEUI64 eui64, bool reverse = false)
    {
        var bytes = new List<byte>(eui64.value);
        if (reverse)
            bytes.Reverse();
        return ReadUInt64BigEndian(bytes);
    }
    /// <summary>
    /// Reads eight bytes from index and leaves index just past them. With fewer than eight bytes
    /// left, List indexing throws ArgumentOutOfRangeException.
    /// </summary>
    internal static ulong ReadUInt64At(List<byte> data, ref int index)
    {
        UInt64 num = 0;

        num += ((UInt64)data[index++] << 56);
        num += ((UInt64)data[index++] << 48);
        num += ((UInt64)data[index++] << 40);
        num += ((UInt64)data[index++] << 32);
        num += ((UInt64)data[index++] << 24);
        num += ((UInt64)data[index++] << 16);
        num += ((UInt64)data[index++] << 8);
        num += ((UInt64)data[index++]);

        return num;
    }
    /// <summary>
    /// Reads four bytes from index and leaves index just past them, e.g. 00 00 01 02 gives 258.
    /// </summary>
    internal static uint ReadUInt32At(List<byte> data, ref int index)
    {
        UInt32 num = 0;

        num += ((UInt32)data[index++] << 24);
        num += ((UInt32)data[index++] << 16);
        num += ((UInt32)data[index++] << 8);
        num += ((UInt32)data[index++]);

        return num;
    }
    /// <summary>
    /// The first byte is the high byte, e.g. 01 02 gives 0x0102 = 258. Index advances by two.
    /// </summary>
    internal static ushort ReadUInt16At(List<byte> data, ref int index)
    {
        UInt16 num = 0;

        num += (UInt16)(data[index++] << 8);
        num += data[index++];

        return num;
    }
    internal static byte ReadByteAt(List<byte> data, ref int index)
    {
        return data[index++];
    }
}
