using Oblania.Generated;

/// <summary>
/// Stores no payload; only the status the device reports becomes the outcome.
/// </summary>
public class StatusHandler : ResponseHandler
{
    public StatusHandler() : base()
    {
    }

    internal override void HandleResponse(
        ResponseHeader data,
        OblaniaStatusResponsePayload response)
    {
        this.Status = response.status;
        this.UpdateStatus(response.status);
    }

    /// <summary>
    /// GetMessageStatus's reply (010's StatusListMessage): the hub answered, with the status its reply came with.
    /// </summary>
    internal override void HandleResponse(ResponseHeader data, StatusListMessage response)
    {
        this.Status = data.Status;
        this.UpdateStatus(data.Status);
    }
}
