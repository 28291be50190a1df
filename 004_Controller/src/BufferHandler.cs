/// <summary>
/// Stores a BufferData reply and its Bytes array, then marks the request successful with
/// UpdateStatus.
/// </summary>
public class BufferHandler : ResponseHandler {

    public byte[] Bytes { get; private set; }

    public BufferData BufferSource { get; private set; }

    internal override void HandleResponse(ResponseHeader header, BufferData response) {
        BufferSource = response;
        // Bytes refers to the same array object as BufferSource.Bytes, because assigning an array
        // copies only the reference.
        Bytes = response.Bytes;
        UpdateStatus(SuccessStatus);
    }
}
