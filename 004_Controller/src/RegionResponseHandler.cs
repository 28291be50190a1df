/*
 * Stores the region reply for one request. A default empty RegionResponse stands in until the
 * reply arrives, which replaces it and marks the request as successfully answered.
 */
using Oblania.Controller.Response;
using Oblania.Generated;

public class RegionResponseHandler : GenericHandlerWithResponse
{
    private RegionResponse myResponse;

    public RegionResponse Region
    {
        get { return myResponse; }

        private set { myResponse = value; }
    }

    public RegionResponseHandler()
    {
        Region = new RegionResponse();
    }


    internal override void HandleResponse(MessageHeader header, RegionResponse response)
    {
        Region = response;
        MarkResponseReceived(SuccessStatus);
    }
}
