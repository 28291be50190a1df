/*
 * Defines the record, segment and magic-number codes of the image format, with Read, Write, Size
 * and Name helpers in the same style as FotaProtocol. Record and segment types take one byte each
 * and are cast to and from the enum without a range check. The magic number is the one multi-byte
 * field, and its helpers set its byte order themselves, most significant byte first.
 */
using System;

public class ImageFormat
{
    public enum RecordType
    {
        kRecordType_Invalid = 0,
        kRecordType_Data = 1,
        kRecordType_Entry = 2,
        kRecordType_End = 3
    };
    public enum SegmentType
    {
        kSegmentType_Invalid = 0,
        kSegmentType_Code = 1,
        kSegmentType_Data = 2,
        kSegmentType_XData = 3,
        kSegmentType_Idata = 4,
        kSegmentType_Bit = 5
    };
    /// <summary>
    /// ValidMagic is the only member; reading any other 4 bytes still yields a MagicNumber value,
    /// which MagicNumberName reports as "unknown".
    /// </summary>
    public enum MagicNumber
    {
        ValidMagic = 0x7F49453A
    };

    /// <summary>
    /// Builds the value big-endian by shifting in one byte at a time: bytes 7F 49 45 3A give 0x7F,
    /// 0x7F49, 0x7F4945 and then 0x7F49453A. Needs four bytes from pos onward and returns pos + 4.
    /// </summary>
    public static Int32 ReadMagicNumber(byte[] buffer, Int32 pos, out MagicNumber value)
    {
        UInt32 raw = 0;
        raw = (raw << 8) | buffer[pos];
        raw = (raw << 8) | buffer[pos + 1];
        raw = (raw << 8) | buffer[pos + 2];
        raw = (raw << 8) | buffer[pos + 3];
        value = (MagicNumber)raw;
        return pos + 4;
    }
    /// <summary>
    /// Inverse of ReadMagicNumber: the top byte goes to pos and the lowest to pos + 3, so writing
    /// and then reading gives back the same value.
    /// </summary>
    public static Int32 WriteMagicNumber(byte[] buffer, Int32 pos, MagicNumber value)
    {
        UInt32 raw = (UInt32)value;
        buffer[pos] = (byte)((raw >> 24) & 0xFF);
        buffer[pos + 1] = (byte)((raw >> 16) & 0xFF);
        buffer[pos + 2] = (byte)((raw >> 8) & 0xFF);
        buffer[pos + 3] = (byte)(raw & 0xFF);
        return pos + 4;
    }
    public static Int32 GetMagicNumberSize(MagicNumber value)
    {
        return 4;
    }
    public static string MagicNumberName(MagicNumber value)
    {
        if (value == MagicNumber.ValidMagic)
        {
            return "valid_magic_number";
        }
        return "unknown";
    }

    /// <summary>
    /// Byte 0 reads as kRecordType_Invalid, so a zero-filled buffer yields that type rather than
    /// failing.
    /// </summary>
    public static Int32 ReadRecordType(byte[] buffer, Int32 pos, out RecordType value)
    {
        value = (RecordType)buffer[pos];
        return pos + 1;
    }
    public static Int32 WriteRecordType(byte[] buffer, Int32 pos, RecordType value)
    {
        buffer[pos] = (byte)((UInt32)value & 0xFF);
        return pos + 1;
    }
    public static Int32 GetRecordTypeSize(RecordType value)
    {
        return 1;
    }
    public static string RecordTypeName(RecordType value)
    {
        switch (value)
        {
            case RecordType.kRecordType_Invalid:
                return "kRecordType_Invalid";
            case RecordType.kRecordType_Data:
                return "kRecordType_Data";
            case RecordType.kRecordType_Entry:
                return "kRecordType_Entry";
            case RecordType.kRecordType_End:
                return "kRecordType_End";
            default:
                return "unknown";
        }
    }

    /// <summary>
    /// Any byte is accepted; a value of 6 or more has no member, and SegmentTypeName returns
    /// "unknown" for it.
    /// </summary>
    public static Int32 ReadSegmentType(byte[] buffer, Int32 pos, out SegmentType value)
    {
        value = (SegmentType)buffer[pos];
        return pos + 1;
    }
    public static Int32 WriteSegmentType(byte[] buffer, Int32 pos, SegmentType value)
    {
        buffer[pos] = (byte)((UInt32)value & 0xFF);
        return pos + 1;
    }
    public static Int32 GetSegmentTypeSize(SegmentType value)
    {
        return 1;
    }
    public static string SegmentTypeName(SegmentType value)
    {
        switch (value)
        {
            case SegmentType.kSegmentType_Invalid:
                return "kSegmentType_Invalid";
            case SegmentType.kSegmentType_Code:
                return "kSegmentType_Code";
            case SegmentType.kSegmentType_Data:
                return "kSegmentType_Data";
            case SegmentType.kSegmentType_XData:
                return "kSegmentType_XData";
            case SegmentType.kSegmentType_Idata:
                return "kSegmentType_Idata";
            case SegmentType.kSegmentType_Bit:
                return "kSegmentType_Bit";
            default:
                return "unknown";
        }
    }
}
