/*
 * Stores the latest mnpsnfkcaw reply and reports success. Result starts as an empty instance.
 */
using System;

public class ResultHandler : ResponseHandler
{
    public UInt16 Index;
    private mnpsnfkcaw result;

    public mnpsnfkcaw Result
    {
        get { return result; }
        private set { result = value; }
    }

    public ResultHandler()
    {
        Result = new mnpsnfkcaw();
    }

    internal override void HandleResponse(ResponseHeader header, mnpsnfkcaw response)
    {
        Result = response;
        this.UpdateStatus(DeviceReplyHandler.Success);
    }
}
