/// <summary>
/// Stores the SignatureData reply in Signature, which has a private setter, and reports success
/// through UpdateStatus.
/// </summary>
public class GetVersionResponse : ResponseHandler {

    private SignatureData _signature;
    public SignatureData Signature { get { return _signature; } private set { _signature = value; } }

    internal override void HandleResponse(ResponseHeader header, SignatureData response) {
        Signature = response;
        UpdateStatus(SuccessStatus);
    }
}
