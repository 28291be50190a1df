/// <summary>
/// Reports success for any mnpsnfkbyn reply and ignores its contents.
/// </summary>
public class CompletingHandler : ResponseHandler
{
    internal override void HandleResponse(ResponseHeader header, mnpsnfkbyn response)
    {
        UpdateStatus(DeviceReplyHandler.Success);
    }
}
