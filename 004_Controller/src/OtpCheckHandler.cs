/*
 * Records an OTP check reply: until one arrives, IsChecked is false, the status is NotChecked and
 * OtpInfo is null. A reply sets all three and reports success.
 */
using static Oblania.Types.GeneratedRecords;

public class OtpCheckHandler : ResponseHandler
{
    public bool IsChecked { get; private set; }
    public ProtocolEnums.OtpCheckStatus CheckStatus { get; private set; }
    public OtpCheckReply OtpInfo { get; private set; }

    public OtpCheckHandler()
    {
        IsChecked = false;
        CheckStatus = ProtocolEnums.OtpCheckStatus.NotChecked;
        OtpInfo = null;
    }

    internal override void HandleResponse(ResponseHeader header, OtpCheckReply response)
    {
        IsChecked = true;
        OtpInfo = response;
        CheckStatus = response.CheckStatus;
        UpdateStatus(DeviceReplyHandler.SuccessStatus);
    }
}
