/*
 * A record exposing its id, header, length, offset, count, state and frames.
 */
using System.Collections.Generic;

public interface IRecordInfo
{
    uint Id { get; }

    FrameHeader Header { get; }

    uint Length { get; }

    uint Offset { get; }

    uint Count { get; }

    ProtocolEnums.CommandState State { get; }

    IEnumerable<Frame2> Frames { get; }
}
