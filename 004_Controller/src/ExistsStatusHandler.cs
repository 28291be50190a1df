/// <summary>
/// Keeps the last existence response and renders it as text, with Exists holding a newly
/// constructed response until one arrives. ToString returns a fixed answer when the result is no.
/// Otherwise it builds a status phrase that includes the status code only for response-type
/// messages, and uses that phrase in a device-exists line. For any other opcode it falls back to
/// the response's own ToString.
/// </summary>
public class ExistsStatusHandler : ResponseHandler {
    private ExistsResponse exists;

    public ExistsStatusHandler() {
        Exists = new ExistsResponse();
    }

    public ExistsResponse Exists {
        get {
            return exists;
        }

        private set {
            exists = value;
        }
    }

    internal override void HandleResponse( ResponseHeader header, ExistsResponse response) {
        Exists = response;
        UpdateStatus( HandlerStatus.Success);
    }

    public override string ToString() {
        if ( Exists.Result == ProtocolEnums.TExists.TExistsNo) {
            return StringTable.Resolve(1971);
        }

        var str = StringTable.Resolve(1974);
        if ( Exists.Header.MessageType == ProtocolEnums.MessageType.MessageTypeResponse) {
            str = StringTable.Resolve(1932) + Exists.Header.Status.Code;
        }

        switch ( Exists.Opcode) {
            case ProtocolEnums.OpcodeType.OpcodeTypeDeviceExists: {
                return StringTable.Resolve(1924) + Exists.Body.Device.Address.Value + StringTable.Resolve(24299) + str + StringTable.Resolve(26072);
            }
            default: {
                return Exists.ToString();
            }
        }
    }
}
