/// <summary>
/// The wire enumerations under the name the controller layer uses. They are the ones EnumCodec
/// (010) declares: every nested enum of EnumCodec is reached as ProtocolEnums.X.
/// </summary>
public partial class ProtocolEnums : EnumCodec
{
}
