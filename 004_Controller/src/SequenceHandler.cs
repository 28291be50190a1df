/// <summary>
/// Keeps the last sequence response and its Sequence number, which is 0 until a response arrives. A
/// response replaces both and then marks the handler successful, and only that override can change
/// them.
/// </summary>
public class SequenceHandler : ResponseHandler {
    private uint sequence;
    private SequenceResponse response;

    public SequenceHandler() {
        Sequence = 0;
    }

    public uint Sequence {
        get {
            return sequence;
        }

        private set {
            sequence = value;
        }
    }

    public SequenceResponse Response {
        get {
            return response;
        }

        private set {
            response = value;
        }
    }

    internal override void HandleResponse( ResponseHeader header, SequenceResponse response) {
        Response = response;
        Sequence = response.Sequence;
        UpdateStatus( HandlerStatus.Success);
    }
}
