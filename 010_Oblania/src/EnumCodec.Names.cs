/// <summary>
/// The wire enumerations as DmxDefinitions.X: every
/// nested enum of EnumCodec. (008 reaches them as LampProtocol.X and StatusCodes.X through its
/// file aliases of EnumCodec.)
/// </summary>
public partial class DmxDefinitions : EnumCodec
{
}
