/// <summary>
/// Response packet class for Oblania unicast response message parsing.
/// </summary>
public class OblaniaTSE2VersionResponsePacket : ResponseHandler
{
    /// <summary>
    /// Gets teh version of the TemperatureSensorEvent2 object
    /// </summary>
    public TSE2Version Response { get; private set; }

    /// <summary>
    /// Handles the type of response to unicast message
    /// </summary>
    /// <param name="header">response packet header</param>
    /// <param name="response">response encapsulated message</param>
    internal override void HandleResponse(ResponseHeader header, TSE2Version response)
    {
        // Stores the payload before completing, so anything reacting to completion already sees
        // the version in Response.
        Response = response;
        Complete2(SuccessStatus);
    }
}
