/// <summary>
/// Response packet class for Oblania unicast response message parsing.
/// </summary>
public class ObjectResponse2 : ResponseHandler
{
    /// <summary>
    /// Gets the received temperature payload.
    /// </summary>
    public TCTemperature Payload { get; private set; }

    /// <summary>
    /// Default constructor.
    /// </summary>
    public ObjectResponse2() : base()
    {
        // Starts with an empty payload, so Payload is never null even before any response has been
        // handled.
        Payload = new TCTemperature();
    }

    /// <summary>
    /// Handles the type of response to unicast message
    /// </summary>
    /// <param name="header">response packet header</param>
    /// <param name="response">response encapsulated message</param>
    internal override void HandleResponse(ResponseHeader header, TCTemperature response)
    {
        // Replaces the placeholder payload; the status is updated only after it, so a reader of
        // the new status finds this response.
        Payload = response;
        UpdateStatus(SuccessStatus);
    }
}
