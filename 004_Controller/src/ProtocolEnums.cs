/// <summary>
/// The wire enumerations: those EnumCodec (010) declares. Every nested enum of EnumCodec is
/// reached as ProtocolEnums.X.
/// </summary>
public partial class ProtocolEnums : EnumCodec
{
}
