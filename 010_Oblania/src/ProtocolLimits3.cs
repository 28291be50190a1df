/// <summary>
/// Holds one shared protocol constant, a timeout of 60 seconds.
/// </summary>
public class ProtocolLimits3
{
	public const int TimeoutSeconds = 60;
}
