/// <summary>
/// Keeps the last peripheral state response and its state value. State2 starts as unknown and
/// Status7 stays unset until a response arrives. A response replaces both and then marks the
/// handler successful, and only that override can change either property.
/// </summary>
public class PeripheralStateHandler : ResponseHandler {
    private ProtocolEnums.OblaniaPeripheralState state;
    private PeripheralStateResponse status;

    public PeripheralStateHandler() {
        State2 = ProtocolEnums.OblaniaPeripheralState.kPeripheralState_Unknown;
    }

    public ProtocolEnums.OblaniaPeripheralState State2 {
        get {
            return state;
        }

        private set {
            state = value;
        }
    }

    public PeripheralStateResponse Status7 {
        get {
            return status;
        }

        private set {
            status = value;
        }
    }

    internal override void HandleResponse( ResponseHeader header, PeripheralStateResponse response) {
        Status7 = response;
        State2 = response.State;
        UpdateStatus( HandlerStatus.Success);
    }
}
