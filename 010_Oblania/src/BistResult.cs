/*
 * Holds the state and outcome of a BIST run and serializes it in this order: a status enum, a BIST
 * count, a trim byte, a fixed block of three accepted values, a completed count, then a
 * variable-length result list. WriteTo, ReadFrom, GetSize and ToString all bound the result list
 * by BistsCompleted clamped to MaxBistArrayLength, so the four agree on how many entries exist.
 * Parse and ParseAt rely on the default constructor to allocate both arrays at full size before
 * ReadFrom fills them by index.
 */
using System;
using System.Linq;

public class BistResult
{
    /// <summary>
    /// Both directions always move exactly this many accepted values, so AcceptedBists must hold at
    /// least three entries.
    /// </summary>
    public const uint AcceptedBistCount = 3u;
    /// <summary>
    /// Upper bound on the stored result list. A BistsCompleted above 30 still moves only 30
    /// entries, while the count byte keeps its larger value.
    /// </summary>
    public const uint MaxBistArrayLength = 30u;
    private EnumCodec.TBistFSM bistStatus;
    private ushort numBists;
    private byte trimSetting;
    private ushort[] acceptedBists;
    private byte bistsCompleted;
    private ushort[] bistArray;
    public EnumCodec.TBistFSM BistStatus
    {
        get { return bistStatus; }
        set { bistStatus = value; }
    }
    public ushort NumBists
    {
        get { return numBists; }
        set { numBists = value; }
    }
    public byte TrimSetting
    {
        get { return trimSetting; }
        set { trimSetting = value; }
    }
    public ushort[] AcceptedBists
    {
        get { return acceptedBists; }
        set { acceptedBists = value; }
    }
    public byte BistsCompleted
    {
        get { return bistsCompleted; }
        set { bistsCompleted = value; }
    }
    public ushort[] BistArray
    {
        get { return bistArray; }
        set { bistArray = value; }
    }

    public BistResult()
    {
        acceptedBists = new ushort[AcceptedBistCount];
        bistArray = new ushort[MaxBistArrayLength];
    }

    public BistResult(EnumCodec.TBistFSM bistStatusValue, ushort numBistsValue, byte trimSettingValue, ushort[] acceptedBistsValue, byte bistsCompletedValue, ushort[] bistArrayValue)
    {
        bistStatus = bistStatusValue;
        numBists = numBistsValue;
        trimSetting = trimSettingValue;
        // Arrays are kept by reference, so later changes made by the caller show through here.
        acceptedBists = acceptedBistsValue;
        bistsCompleted = bistsCompletedValue;
        bistArray = bistArrayValue;
    }

    public byte[] ToBytes()
    {
        byte[] buffer = new byte[GetSize()];
        WriteTo(buffer, 0);
        return buffer;
    }

    public int WriteTo(byte[] buffer, int offset)
    {
        offset = EnumCodec.WriteBistState(buffer, offset, BistStatus);
        offset = PrimitiveCodec.WriteUInt16(buffer, offset, NumBists);
        offset = PrimitiveCodec.WriteByte(buffer, offset, TrimSetting);
        for (int i = 0; i < AcceptedBistCount; i++)
        {
            offset = PrimitiveCodec.WriteUInt16(buffer, offset, AcceptedBists[i]);
        }
        offset = PrimitiveCodec.WriteByte(buffer, offset, BistsCompleted);
        // Example: BistsCompleted = 5 writes entries 0 to 4 (10 bytes). BistsCompleted = 40 writes
        // only 30 entries (60 bytes), while the count byte still says 40.
        for (int i = 0; i < BistsCompleted && i < MaxBistArrayLength; i++)
        {
            offset = PrimitiveCodec.WriteUInt16(buffer, offset, BistArray[i]);
        }

        return offset;
    }

    public static BistResult Parse(byte[] buffer)
    {
        return ParseAt(buffer, 0);
    }

    public static BistResult ParseAt(byte[] buffer, int offset)
    {
        BistResult result = new BistResult();
        result.ReadFrom(buffer, offset);
        return result;
    }

    public int ReadFrom(byte[] buffer, int offset)
    {
        offset = EnumCodec.ReadBistState(buffer, offset, out bistStatus);
        offset = PrimitiveCodec.ReadUInt16(buffer, offset, out numBists);
        offset = PrimitiveCodec.ReadByte(buffer, offset, out trimSetting);
        for (int i = 0; i < AcceptedBistCount; i++)
        {
            offset = PrimitiveCodec.ReadUInt16(buffer, offset, out acceptedBists[i]);
        }
        offset = PrimitiveCodec.ReadByte(buffer, offset, out bistsCompleted);
        // Only the first min(BistsCompleted, 30) entries are overwritten; the rest keep whatever
        // the array held before, which is zeros on a fresh instance from ParseAt.
        for (int i = 0; i < BistsCompleted && i < MaxBistArrayLength; i++)
        {
            offset = PrimitiveCodec.ReadUInt16(buffer, offset, out bistArray[i]);
        }

        return offset;
    }

    public int GetSize()
    {
        int size = 0;

        size += EnumCodec.GetBistStateSize(BistStatus);
        size += 2;
        size += 1;
        // Six bytes for the three 16-bit accepted values; this number has to match
        // AcceptedBistCount × 2.
        size += 6;
        size += 1;
        // Example: with BistsCompleted = 5 the total is status size + 2 + 1 + 6 + 1 + 10, that is
        // status size + 20 bytes.
        size += (int)Math.Min((uint)BistsCompleted, MaxBistArrayLength) * 2;
        return size;
    }

    public override string ToString()
    {
        string text = "{";
        text += "bist_status: ";
        text += BistStatus.ToString();
        text += ", ";
        text += "num_bists: ";
        text += "0x" + NumBists.ToString("x4");
        text += ", ";
        text += "trim_setting: ";
        text += "0x" + TrimSetting.ToString("x2");
        text += ", ";
        text += "accepted_bists: ";
        // The opening bracket travels in the separator, so it is emitted together with the first
        // element, and every later element gets a leading comma.
        string separator = "[";
        for (int i = 0; i < AcceptedBistCount; i++)
        {
            text += separator;
            text += "0x" + AcceptedBists[i].ToString("x4");
            separator = ", ";
        }
        text += "]";
        text += ", ";
        text += "bists_completed: ";
        text += "0x" + BistsCompleted.ToString("x2");
        text += ", ";
        text += "bist_array: ";
        separator = "[";
        for (int i = 0; i < BistsCompleted && i < MaxBistArrayLength; i++)
        {
            text += separator;
            text += "0x" + BistArray[i].ToString("x4");
            separator = ", ";
        }
        text += "]";
        text += "}\n";
        return text;
    }
}
