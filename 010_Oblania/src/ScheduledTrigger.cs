/*
 * Encodes a timed trigger as a TimeStamp followed by two single bytes, an index and an active
 * flag. The TimeStamp writes and reads itself through WriteTo and ReadFrom, and the two bytes
 * follow at whatever offset it returns. The record length is therefore the stamp's
 * GetSerializedSize plus 2. FromBytesAt needs the parameterless constructor, which allocates the
 * TimeStamp that deserialize fills in place.
 */
using System;
using System.Linq;

#pragma warning disable CS0219
#pragma warning disable CS1591

public class ScheduledTrigger : SerializableBase
{
    private TimeStamp fireTime;
    private byte index;
    private byte isActive;

    public TimeStamp FireTime { get { return fireTime; } set { fireTime = value; } }
    public byte Index { get { return index; } set { index = value; } }
    public byte IsActive { get { return isActive; } set { isActive = value; } }

    public ScheduledTrigger()
    {
        this.fireTime = new TimeStamp();
    }

    public ScheduledTrigger(TimeStamp fireTime, byte index, byte isActive)
    {
        this.fireTime = fireTime;
        this.index = index;
        this.isActive = isActive;
    }

    public byte[] ToByteArray()
    {
        byte[] _cgen_dest = new byte[serialLength()];
        serialize(_cgen_dest, 0);
        return _cgen_dest;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        // The stamp goes first, so the positions of the index and the flag shift with its size. A
        // 6-byte stamp puts the index at offset 6 and the flag at offset 7.
        _cgen_offset = this.FireTime.WriteTo(_cgen_dest, _cgen_offset);

        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.Index);
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.IsActive);

        return _cgen_offset;
    }

    public static ScheduledTrigger FromBytes(byte[] bytes)
    {
        return FromBytesAt(bytes, 0);
    }

    public static ScheduledTrigger FromBytesAt(byte[] bytes, int offset)
    {
        ScheduledTrigger _cgen_obj = new ScheduledTrigger();
        _cgen_obj.deserialize(bytes, offset);
        return _cgen_obj;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        // Must mirror serialize: the stamp is read before the two bytes.
        _cgen_offset = this.FireTime.ReadFrom(_cgen_src, _cgen_offset);

        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.index);
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.isActive);

        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += this.FireTime.GetSerializedSize();

        // One byte each for index and isActive.
        _cgen_length += 1;
        _cgen_length += 1;

        return _cgen_length;
    }

    /// <summary>Returns a human readable string representation of the object.</summary>
    public override string ToString()
    {
        string outStr = "{";

        outStr += "fireTime: ";
        outStr += this.FireTime.ToString();
        outStr += ", ";
        outStr += "index: ";
        // Both bytes print as two hex digits, so index 3 shows as 0x03.
        outStr += "0x"+this.Index.ToString("x2");
        outStr += ", ";
        outStr += "isActive: ";
        outStr += "0x"+this.IsActive.ToString("x2");

        outStr += "}\n";
        return outStr;
    }
}
