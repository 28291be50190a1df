/// <summary>
/// Stores the latest ParameterReply and reports success. Parameters starts as an empty reply, so it
/// is never null.
/// </summary>
public class ParameterHandler : ResponseHandler
{
    private ParameterReply parameters;

    public ParameterReply Parameters
    {
        get { return parameters; }
        private set { parameters = value; }
    }

    public ParameterHandler()
    {
        Parameters = new ParameterReply();
    }

    internal override void HandleResponse(ResponseHeader header, ParameterReply response)
    {
        Parameters = response;
        this.UpdateStatus(DeviceReplyHandler.Success);
    }
}
