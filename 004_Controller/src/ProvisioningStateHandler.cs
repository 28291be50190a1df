/// <summary>
/// Copies the state from a provisioning state response into State3 and marks the handler
/// successful. The full response is not kept, and State3 also has a public setter.
/// </summary>
public class ProvisioningStateHandler : ResponseHandler {
    private ProtocolEnums.ProvisioningStateType state;

    public ProtocolEnums.ProvisioningStateType State3 {
        get {
            return state;
        }

        set {
            state = value;
        }
    }

    internal override void HandleResponse( ResponseHeader header, ProvisioningStateResponse response) {
        State3 = response.State;
        UpdateStatus( HandlerStatus.Success);
    }
}
