/*
 * Compares two command packets, or two command items, by copying each into a new byte array sized
 * by its LengthInBytes and checking the arrays byte for byte.
 */
using System.Linq;
using System;

public static class ByteArrayExtensions
{
    public static bool ContentEquals(this CommandPacket lst, CommandPacket other)
    {
        var arr1 = new byte[lst.LengthInBytes()];
        var arr2 = new byte[other.LengthInBytes()];

        lst.CopyTo(arr1, 0);
        other.CopyTo(arr2, 0);

        // Arrays of different lengths compare unequal, so equal content needs equal LengthInBytes.
        return arr1.SequenceEqual(arr2);
    }

    public static bool ContentEquals(this CommandItem lst, CommandItem other)
    {
        var arr1 = new byte[lst.LengthInBytes()];
        var arr2 = new byte[other.LengthInBytes()];

        lst.CopyTo(arr1, 0);
        other.CopyTo(arr2, 0);

        return arr1.SequenceEqual(arr2);
    }
}
