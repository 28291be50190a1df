/// <summary>
/// Exposes the result byte array of a TTotalMsgOff reply as Values, which is null before a reply
/// arrives, then reports success.
/// </summary>
public class ReadMinMaxResponseHandler : ResponseHandler
{
    private byte[] values;
    public byte[] Values
    {
        get
        {
            return values;
        }

        set
        {
            this.values = value;
        }
    }
    
    internal override void HandleResponse(ResponseHeader header,
        TTotalMsgOff response)
    {
        this.Values = response.result;

        this.UpdateStatus(SuccessStatus);
    }
}
