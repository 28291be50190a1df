/// <summary>
/// The wire enumerations under the names the service and UI code reach them by
/// (LampProtocol.X, StatusCodes.X, DmxDefinitions.X): every nested enum of EnumCodec.
/// </summary>
public class LampProtocol : EnumCodec
{
}

public class StatusCodes : EnumCodec
{
}

public class DmxDefinitions : EnumCodec
{
}
