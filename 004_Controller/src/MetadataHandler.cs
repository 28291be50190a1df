/// <summary>
/// Stores a MetadataData reply in Metadata and reports success. The constructor makes Metadata
/// non-null before any response.
/// </summary>
public class MetadataHandler : ResponseHandler {

    public MetadataData Metadata { get; private set; }

    public MetadataHandler() {
        Metadata = new MetadataData();
    }

    internal override void HandleResponse(ResponseHeader header, MetadataData response) {
        Metadata = response;
        UpdateStatus(SuccessStatus);
    }
}
