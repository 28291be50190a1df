/// <summary>
/// Holds the criteria from a motion sensor persistence response and reports success. Options starts
/// as a new Criteria and has a public setter, so callers may replace it as well.
/// </summary>
public class OptionsHandler3 : ResponseHandler
{
    private Criteria options;
    public Criteria Options
    {
        get
        {
            return options;
        }

        set
        {
            options = value;
        }
    }

    public OptionsHandler3() : base()
    {
        this.Options = new Criteria();
    }


    internal override void HandleResponse(ResponseHeader header, 
        TMotionSensorPersistence response)
    {
        this.Options = response.criteria;
        
        this.UpdateStatus(SuccessStatus);
    }
}
