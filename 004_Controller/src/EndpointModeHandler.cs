/*
 * Records the endpoint mode from whichever of three response kinds arrives (a config, text or
 * wrapped response) and signals completion with success. For the wrapped form, the mode sits
 * inside its config.
 */
using Oblania.Controller.Response;

public class EndpointModeHandler : GenericHandlerWithResponse
{
    public EndpointMode ModuleInfo { get; private set; }

    internal override void HandleResponse(MessageHeader header, ConfigResponse response)
    {
        this.ModuleInfo = response.mode;

        SignalComplete(SuccessStatus);
    }

    internal override void HandleResponse(MessageHeader header, TextResponse response)
    {
        this.ModuleInfo = response.mode;

        SignalComplete(SuccessStatus);
    }

    internal override void HandleResponse(MessageHeader header, WrappedResponse response)
    {
        this.ModuleInfo = response.config.mode;

        SignalComplete(SuccessStatus);
    }

}
