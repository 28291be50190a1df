/// <summary>
/// Replaces Value with each mnpsnfkchh reply and reports success. Value starts as a new empty
/// instance.
/// </summary>
public class LatestValueHandler : ResponseHandler
{
    private mnpsnfkchh value;


    public mnpsnfkchh Value
    {
        get { return this.value; }
        private set { this.value = value; }
    }

    public LatestValueHandler()
    {
        Value = new mnpsnfkchh();
    }

    internal override void HandleResponse(ResponseHeader header, mnpsnfkchh response)
    {
        Value = response;
        this.UpdateStatus(DeviceReplyHandler.Success);
    }
}
