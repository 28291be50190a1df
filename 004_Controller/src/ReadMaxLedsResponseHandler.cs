/// <summary>
/// Stores the max LEDs reply in Envelope and copies its maxLeds count into Code before reporting
/// success.
/// </summary>
public class ReadMaxLedsResponseHandler : ResponseHandler
{
    public ushort Code;
    private TMaxLeds envelope;
    
    public TMaxLeds Envelope
    {
        get
        {
            return envelope;
        }

        private set
        {
            envelope = value;
        }
    }

    public ReadMaxLedsResponseHandler() : base()
    {
        this.Envelope = new TMaxLeds();
    }

    internal override void HandleResponse(ResponseHeader header,
        TMaxLeds response)
    {
        this.Envelope = response;
        // Code is a public field, so callers can overwrite it independently of Envelope.
        this.Code = response.maxLeds;
        
        this.UpdateStatus(SuccessStatus);
    }
}
