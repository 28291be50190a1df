/// <summary>
/// Holds one shared constant: a timeout of sixty seconds.
/// </summary>
public class ProtocolConstants {
	public const int TimeoutSeconds = 60;
	public ProtocolConstants() {
	}
}
