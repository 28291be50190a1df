using System;
using System.Linq;
using Oblania.Generated;

public class CapturingResponseHandler : ResponseHandler
{
    private TargetSizeReply m_capturedValue;

    public TargetSizeReply CapturedValue
    {
        get { return m_capturedValue; }
        private set { m_capturedValue = value; }
    }

    public CapturingResponseHandler()
    {
    }

    /// <summary>
    /// Stores whatever value arrives and completes at once; no check is made on the reply contents.
    /// </summary>
    internal override void HandleResponse(ResponseHeader header, TargetSizeReply response)
    {
        // Set before Complete2 so the completion sees the status as pending.
        IsStatusPending = true;
        this.CapturedValue = response;
        Complete2(DeviceReplyHandler.Success);
    }
}
