/// <summary>
/// Holds a default config until the first reply replaces it.
/// </summary>
public class ConfigHandler : ResponseHandler
{
    public mnpsnfkcig Config { get; private set; }

    public ConfigHandler()
    {
        Config = new mnpsnfkcig();
    }

    internal override void HandleResponse(ResponseHeader header, mnpsnfkcig response)
    {
        Config = response;
        UpdateStatus(unnshajbiv.SuccessStatus);
    }
}
