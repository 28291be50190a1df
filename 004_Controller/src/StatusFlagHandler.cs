/// <summary>
/// Records a flag response as Flag and sets IsSet only when its Active field is exactly 1, so any
/// other value reads false. IsSet starts false, and both properties change only through a response,
/// exactly as in BoolStatusHandler.
/// </summary>
public class StatusFlagHandler : ResponseHandler {
    private bool isSet;
    private ActiveFlagData flag;

    public StatusFlagHandler() {
        IsSet = false;
    }

    public bool IsSet {
        get {
            return isSet;
        }

        private set {
            isSet = value;
        }
    }

    public ActiveFlagData Flag {
        get {
            return flag;
        }

        private set {
            flag = value;
        }
    }

    internal override void HandleResponse( ResponseHeader header, ActiveFlagData response) {
        Flag = response;
        IsSet = ( response.Active == 1);
        UpdateStatus( HandlerStatus.Success);
    }
}
