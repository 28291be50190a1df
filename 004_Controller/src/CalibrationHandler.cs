/// <summary>
/// Keeps the last calibration response and its stage. Before any response arrives, Stage reads as
/// calibration complete and Calibration holds a newly constructed response rather than null. A
/// response replaces both values and then marks the handler successful.
/// </summary>
public class CalibrationHandler : ResponseHandler {
    private ProtocolEnums.CalStage stage;
    private CalibrationResponse calibration;

    public CalibrationHandler() {
        Stage = ProtocolEnums.CalStage.kCalStage_CalibrationComplete;
        Calibration = new CalibrationResponse();
    }

    public ProtocolEnums.CalStage Stage {
        get {
            return stage;
        }

        private set {
            stage = value;
        }
    }

    public CalibrationResponse Calibration {
        get {
            return calibration;
        }

        private set {
            calibration = value;
        }
    }

    internal override void HandleResponse( ResponseHeader header, CalibrationResponse response) {
        Calibration = response;
        Stage = response.Stage;
        UpdateStatus( HandlerStatus.Success);
    }
}
