/// <summary>
/// Unpacks a FlagsData reply into two enum values and keeps the whole reply in Flags. Filter
/// exposes the start/stop/fade value and Display exposes the curve mode.
/// </summary>
public class FlagsHandler : ResponseHandler {

    private ProtocolEnums.TStartStopFade _curveType;
    private ProtocolEnums.TCurveModeType _curveMode;
    private FlagsData _flags;

    public ProtocolEnums.TStartStopFade Filter {
        get { return _curveType; }
        private set { _curveType = value; }
    }

    public ProtocolEnums.TCurveModeType Display {
        get { return _curveMode; }
        private set { _curveMode = value; }
    }

    public FlagsData Flags {
        get { return _flags; }
        private set { _flags = value; }
    }

    public FlagsHandler() {
        // Flags starts as a new FlagsData so it is not null before a response is handled.
        Flags = new FlagsData();
    }

    internal override void HandleResponse(ResponseHeader header, FlagsData response) {
        Flags = response;
        // The low five bits hold the TStartStopFade value, and the bits above them hold the
        // TCurveModeType value. For example, PackedModes 0x43 (67) gives 67 & 0x1F = 3 for the
        // first and 67 >> 5 = 2 for the second.
        _curveType = (ProtocolEnums.TStartStopFade)(response.PackedModes & 0x1F);
        _curveMode = (ProtocolEnums.TCurveModeType)(response.PackedModes >> 5);
        UpdateStatus(SuccessStatus);
    }
}
