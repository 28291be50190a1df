/// <summary>
/// Takes the code from a CodeResponse, casts it to ushort, and passes SuccessStatus to Complete2.
/// </summary>
public class CodeHandler : ResponseHandler {

    public ushort Code { get; private set; }

    internal override void HandleResponse(ResponseHeader header, CodeResponse response) {
        Code = (ushort)response.Code;
        Complete2(SuccessStatus);
    }
}
