/// <summary>
/// Keeps a SizeData reply and a direct copy of its Size value, then reports success through
/// UpdateStatus.
/// </summary>
public class SizeHandler : ResponseHandler {

    public uint Size { get; private set; }

    public SizeData SizeInfo { get; private set; }

    internal override void HandleResponse(ResponseHeader header, SizeData response) {
        SizeInfo = response;
        Size = response.Size;
        UpdateStatus(SuccessStatus);
    }
}
