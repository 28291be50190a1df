/// <summary>
/// Records a flag response and reduces it to a bool: IsEnabled is true only when Active is exactly
/// 1, so 0, 2 or any other value reads false. The raw response stays in Status6, and IsEnabled
/// starts false until a response arrives.
/// </summary>
public class BoolStatusHandler : ResponseHandler {
    private bool isEnabled;
    private ActiveFlagData status;

    public BoolStatusHandler() {
        IsEnabled = false;
    }

    public bool IsEnabled {
        get {
            return isEnabled;
        }

        private set {
            isEnabled = value;
        }
    }

    public ActiveFlagData Status6 {
        get {
            return status;
        }

        private set {
            status = value;
        }
    }

    internal override void HandleResponse( ResponseHeader header, ActiveFlagData response) {
        Status6 = response;
        IsEnabled = ( response.Active == 1);
        UpdateStatus( HandlerStatus.Success);
    }
}
