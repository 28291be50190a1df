/// <summary>
/// Keeps the BlockData2 payload of a response in BlockContent, then reports SuccessStatus through
/// UpdateStatus.
/// </summary>
public class BlockHandler : ResponseHandler {

    public BlockData2 BlockContent { get; private set; }

    internal override void HandleResponse(ResponseHeader data, BlockData2 response) {
        BlockContent = response;
        UpdateStatus(SuccessStatus);
    }
}
