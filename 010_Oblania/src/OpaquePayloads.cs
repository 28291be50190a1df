using System;

/// <summary>
/// The payload records that OpcodePacket builds for the group-membership and keypad master-group
/// opcodes. No caller reads a field of
/// theirs: each carries its bytes as they stand. The payload is
/// the last part of an OpcodePacket, so reading takes every byte from the offset to the end.
/// </summary>
public abstract class OpaquePayload : IRecordSerializer
{
    private byte[] data = new byte[0];

    public byte[] Data
    {
        get { return data; }
        set { data = value ?? new byte[0]; }
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        Buffer.BlockCopy(data, 0, _cgen_dest, _cgen_offset, data.Length);
        return _cgen_offset + data.Length;
    }

    public int serialLength()
    {
        return data.Length;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        data = new byte[Math.Max(0, _cgen_src.Length - _cgen_offset)];
        Buffer.BlockCopy(_cgen_src, _cgen_offset, data, 0, data.Length);
        return _cgen_offset + data.Length;
    }

    public override string ToString()
    {
        return "{data: " + BitConverter.ToString(data) + "}\n";
    }
}

public class ChannelSamples : OpaquePayload { }
public class GroupRecord : OpaquePayload { }
public class ChannelLevels : OpaquePayload { }
public class CounterRecord4 : OpaquePayload { }
public class LengthRecord : OpaquePayload { }
public class FlaggedSamples : OpaquePayload { }
public class TimerRecord : OpaquePayload { }
public class FlaggedGroups : OpaquePayload { }
public class StatusRecord3 : OpaquePayload { }
