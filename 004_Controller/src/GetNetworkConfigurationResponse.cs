/// <summary>
/// Saves a ResultData reply in Result and reports SuccessStatus through UpdateStatus.
/// </summary>
public class GetNetworkConfigurationResponse : ResponseHandler {

    public ResultData Result { get; private set; }

    internal override void HandleResponse(ResponseHeader header, ResultData response) {
        Result = response;
        UpdateStatus(SuccessStatus);
    }
}
