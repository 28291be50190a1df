/// <summary>
/// Stores the most recent InfoReply and reports success for each one received.
/// </summary>
public class InfoHandler2 : ResponseHandler
{
    private InfoReply info;


    public InfoReply Info
    {
        get { return info; }
        private set { info = value; }
    }

    public InfoHandler2()
    {
        Info = new InfoReply();
    }

    internal override void HandleResponse(ResponseHeader header, InfoReply response)
    {
        Info = response;
        this.UpdateStatus(DeviceReplyHandler.Success);
    }
}
