/*
 * Keeps the ColorPrimaries from a device response and signals success. Before any response,
 * Configuration is a freshly constructed ColorPrimaries rather than null.
 */
using Oblania.Generated;

public class ConfigurationResponseHandler2 : ResponseHandler
{
    private ColorPrimaries configuration;
    public ColorPrimaries Configuration
    {
        get
        {
            return configuration;
        }

        private set
        {
            configuration = value;
        }
    }

    public ConfigurationResponseHandler2()
    {
        Configuration = new ColorPrimaries();
    }

    internal override void HandleResponse(ResponseHeader header, ColorPrimaries response)
    {
        // The response object replaces the default instance as a whole.
        Configuration = response;
        UpdateStatus(MessageSocketStatus.SuccessStatus);
    }
}
