/*
 * Holds an extended info response and its inventory as NetworkInfo, then marks success. Until then
 * NetworkInfo is an empty instance and ExtendedInfo stays unset.
 */
using Oblania.Controller.Response;

public class NetworkInfoHandler : GenericHandlerWithResponse
{
    public NetworkInfo NetworkInfo { get; private set; }
    public ExtendedInfo ExtendedInfo { get; private set; }

    public NetworkInfoHandler()
    {
        this.NetworkInfo = new NetworkInfo();
    }

    internal override void HandleResponse(MessageHeader header, ExtendedInfo response)
    {
        ExtendedInfo = response;
        NetworkInfo = response.inventory;

        MarkResponseReceived(SuccessStatus);
    }
}
