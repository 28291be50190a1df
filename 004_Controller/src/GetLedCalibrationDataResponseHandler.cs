/// <summary>
/// Keeps the LED calibration response's data block together with the size the response reports,
/// then reports success.
/// </summary>
public class GetLedCalibrationDataResponseHandler : ResponseHandler
{
    private LampState ledCalibrationData;
    /// <summary>
    /// Taken from response.size rather than counted from BlockData, so it is only as consistent as
    /// the response itself; it is 0 before any response.
    /// </summary>
    private ushort size;

    public LampState BlockData
    {
        get
        {
            return ledCalibrationData;
        }
        private set
        {
            ledCalibrationData = value;
        }
    }

    public ushort BlockCount
    {
        get
        {
            return size;
        }
        private set
        {
            size = value;
        }
    }

    public GetLedCalibrationDataResponseHandler()
    {
        // Starts as a new LampState so BlockData already has a value before the response arrives.
        this.BlockData = new LampState();
    }
    
    internal override void HandleResponse(ResponseHeader header,
        TKETRAPacketGetLedCalibrationDataResponse response)
    {
        this.BlockData = response.data;
        this.BlockCount = response.size;
        
        this.UpdateStatus(SuccessStatus);
    }
}
