/// <summary>
/// Keeps a ContextData reply in Context and reports success. Context starts as a new ContextData,
/// so it is not null before a response.
/// </summary>
public class GetContinousColorMixingParametersResponse : ResponseHandler {

    public ContextData Context { get; private set; }

    public GetContinousColorMixingParametersResponse() {
        Context = new ContextData();
    }

    internal override void HandleResponse(ResponseHeader header, ContextData response) {
        Context = response;

        UpdateStatus(SuccessStatus);
    }
}
