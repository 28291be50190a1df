/// <summary>
/// Keeps the latest lamp state and raw reading. Each raw reading also produces a SensorReading
/// built from it. Either reply kind marks success on its own, so a single reply of either kind
/// completes the handler.
/// </summary>
public class DualStateHandler : ResponseHandler
{
    private LampState primary;
    private RawReading secondary;
    private SensorReading derived;

    public LampState Primary
    {
        get { return primary; }
        private set { primary = value; }
    }

    public RawReading Secondary
    {
        get { return secondary; }
        private set { secondary = value; }
    }

    public SensorReading Derived
    {
        get { return derived; }
        private set { derived = value; }
    }

    public DualStateHandler()
    {
        Secondary = new RawReading();
        Primary = new LampState();
        // Derived stays null until the first raw reading arrives.
        Derived = null;
    }

    internal override void HandleResponse(ResponseHeader header, LampStateReply response)
    {
        Primary = response.State;
        this.UpdateStatus(DeviceReplyHandler.Success);
    }

    internal override void HandleResponse(ResponseHeader header, RawReadingReply response)
    {
        Secondary = response.Reading;
        Derived = new SensorReading(Secondary);
        this.UpdateStatus(DeviceReplyHandler.Success);
    }
}
