/// <summary>
/// Holds the constant ProtocolLimit, 60, and has no other state or behavior.
/// </summary>
public class ProtocolLimits3 {
    public const int ProtocolLimit = 60;
    public ProtocolLimits3() {
    }
}
