/*
 * Accepts two reply types: a full RecordInfo, kept as Record with its Timestamp copied out, or a
 * NestedUIntResponse, from which only the nested record's timestamp is taken.
 */
using Oblania.Controller.Request;
using Oblania.Controller.Response;
using Oblania.Types;

public class RecordHandler4 : GenericHandlerWithResponse
{
    private uint timestamp;
    private RecordInfo record;

    public uint Timestamp
    {
        get
        {
            return timestamp;
        }
        private set
        {
            timestamp = value;
        }
    }

    public RecordInfo Record
    {
        get
        {
            return record;
        }
        private set
        {
            record = value;
        }
    }

    internal override void HandleResponse(MessageHeader header, RecordInfo response)
    {
        Record = response;
        Timestamp = response.Timestamp;
        SignalComplete(SuccessStatus);
    }

    /// <summary>
    /// Leaves Record as it was, so after this reply Timestamp may differ from Record's own
    /// timestamp; success goes through MarkResponseReceived rather than SignalComplete.
    /// </summary>
    internal override void HandleResponse(MessageHeader header, NestedUIntResponse response)
    {
        Timestamp = response.Record.Timestamp;
        MarkResponseReceived(SuccessStatus);
    }
}
