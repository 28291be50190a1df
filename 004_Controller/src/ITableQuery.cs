/*
 * Builds an Outcome from an id, a header frame and further frames.
 */
using System.Collections.Generic;

public interface ITableQuery
{
    Outcome<IRecordInfo, string> Assemble(
        uint id,
        Frame2 header,
        IEnumerable<Frame2> frames
    );
}
