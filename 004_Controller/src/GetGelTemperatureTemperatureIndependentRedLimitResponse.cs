/// <summary>
/// Unwraps a SessionResponse and keeps only its Session, then reports success.
/// </summary>
public class GetGelTemperatureTemperatureIndependentRedLimitResponse : ResponseHandler {

    public SessionData Session { get; private set; }

    public GetGelTemperatureTemperatureIndependentRedLimitResponse() {
        // Session starts as a new SessionData, so readers see a non-null value before a reply.
        Session = new SessionData();
    }

    internal override void HandleResponse(ResponseHeader header, SessionResponse response) {
        Session = response.Session;
        UpdateStatus(SuccessStatus);
    }
}
