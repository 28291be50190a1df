/// <summary>
/// Takes the ready-built Criteria from an EUI address response as Address and then marks the
/// handler successful; unlike AddressHandler, it builds nothing itself.
/// </summary>
public class EuiAddressHandler : ResponseHandler {
    private Criteria address;

    public Criteria Address {
        get {
            return address;
        }

        set {
            address = value;
        }
    }

    internal override void HandleResponse( ResponseHeader header, EuiAddressResponse response) {
        Address = response.Address;
        UpdateStatus( HandlerStatus.Success);
    }
}
