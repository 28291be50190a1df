/*
 * Collects device info segments that arrive over several responses and succeeds once the summed
 * infoCount reaches the totalNrOfDevices given in the latest response.
 */
using System.Collections.Generic;

public class PeriodicReadLocalDevicesResponseHandler : ChainedResponseHandler
{
    private int devicesReturned;
    public List<TDeviceInfo> Segments = new List<TDeviceInfo>();

    public PeriodicReadLocalDevicesResponseHandler() : base()
    {
        devicesReturned = 0;
    }

    internal override void HandleResponse(ResponseHeader header, 
        TDeviceInfo response)
    {
        this.Segments.Add(response);
        // For example, with a total of 10 and infoCounts of 4, 4 and 2, the handler succeeds on
        // the third segment.
        devicesReturned += response.infoCount;

        if (this.devicesReturned >= response.totalNrOfDevices)
        {
            this.UpdateStatus(SuccessStatus);
        }
    }
}
