/*
 * Keeps the trigger source query reply in Config. Config starts as an empty response object, so
 * reading it before a reply arrives gives that default rather than null.
 */
using Oblania.Controller.Response;

public class ConfigHandler4 : GenericHandlerWithResponse
{
    public ConfigHandler4()
    {
        this.Config = new QueryEushTriggerSourceResponse();
    }

    public QueryEushTriggerSourceResponse Config
    {
        get; private set;
    }

    internal override void HandleResponse(
        MessageHeader header,
        QueryEushTriggerSourceResponse response
        )
    {
        // The reply is stored before completion is marked, so it is already in place once the
        // request counts as done.
        this.Config = response;
        this.MarkResponseReceived(SuccessStatus);
    }
}
