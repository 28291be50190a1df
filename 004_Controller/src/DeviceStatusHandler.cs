public class DeviceStatusHandler : ResponseHandler
{
    /// <summary>
    /// Holds a default status until the first reply replaces it.
    /// </summary>
    public mnpsnfkcif Status5 { get; private set; }

    public DeviceStatusHandler()
    {
        Status5 = new mnpsnfkcif();
    }

    internal override void HandleResponse(ResponseHeader header, mnpsnfkcif response)
    {
        Status5 = response;
        UpdateStatus(unnshajbiv.SuccessStatus);
    }
}
