/// <summary>
/// Keeps the PayloadData reply in bootLoaderVersion and reports SuccessStatus through UpdateStatus.
/// </summary>
public class GetBootLoaderVersionResponse : ResponseHandler {

    public PayloadData bootLoaderVersion { get; private set; }

    internal override void HandleResponse(ResponseHeader header, PayloadData response) {
        bootLoaderVersion = response;
        UpdateStatus(SuccessStatus);
    }
}
