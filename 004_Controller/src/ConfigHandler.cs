/// <summary>
/// Keeps the most recent configuration reply, starting from an empty one so Config is never null,
/// and reports success on each reply.
/// </summary>
public class ConfigHandler : ResponseHandler
{
    public ConfigReply Config { get; private set; }

    public ConfigHandler()
    {
        Config = new ConfigReply();
    }

    internal override void HandleResponse(ResponseHeader header, ConfigReply response)
    {
        Config = response;
        UpdateStatus(DeviceReplyHandler.SuccessStatus);
    }
}
