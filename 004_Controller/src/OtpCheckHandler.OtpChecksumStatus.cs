/*
 * Captures an OTP checksum status reply, exposing the whole response and its checkStatus, and sets
 * HasResult to show that a reply has arrived.
 */
using Oblania.Controller.Response;

  public class OtpCheckHandler2 : GenericHandlerWithResponse {
    private bool _Checked;
    private ProtocolEnums.OtpCheckStatus _OtpChecksumStatus;
    private OtpChecksumStatusResponse _OtpChecksumStatusResponse;
    public bool HasResult {
      get { return _Checked; }
      private set { _Checked = value; }
    }
    public ProtocolEnums.OtpCheckStatus OtpStatus {
      get { return _OtpChecksumStatus; }
      private set { _OtpChecksumStatus = value; }
    }
    public OtpChecksumStatusResponse OtpResponse {
      get { return _OtpChecksumStatusResponse; }
      private set { _OtpChecksumStatusResponse = value; }
    }
    /// <summary>
    /// Before any reply, HasResult is false, OtpStatus is Unknown and OtpResponse is null, so
    /// HasResult tells a real result from these defaults.
    /// </summary>
    public OtpCheckHandler2() {
      HasResult = false;
      OtpStatus = ProtocolEnums.OtpCheckStatus.Unknown;
      OtpResponse = null;
    }

    internal override void HandleResponse(MessageHeader header, OtpChecksumStatusResponse response) {
      HasResult = true;
      OtpResponse = response;
      // OtpStatus is copied from the reply, so it always matches OtpResponse.checkStatus after a
      // reply.
      OtpStatus = response.checkStatus;
      MarkResponseReceived(GenericHandler.SuccessStatus);
    }
  }
