/*
 * Takes the Snapshot out of a SnapshotMessage, keeps it and reports success. It starts from a new
 * SnapshotInfo, so a value is present before any reply.
 */
using Oblania.Controller.Request;
using Oblania.Controller.Response;
using Oblania.Types;

public class SnapshotHandler : GenericHandlerWithResponse
{
    private SnapshotInfo snapshot;

    public SnapshotInfo Snapshot
    {
        get
        {
            return snapshot;
        }
        private set
        {
            snapshot = value;
        }
    }

    public SnapshotHandler()
    {
        Snapshot = new SnapshotInfo();
    }

    internal override void HandleResponse(MessageHeader header, SnapshotMessage response)
    {
        Snapshot = response.Snapshot;
        MarkResponseReceived(SuccessStatus);
    }
}
