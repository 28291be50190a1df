/*
 * Declares one compile-time integer constant, DefaultLimit, whose value is also 60.
 */
using Oblania;
using Oblania.Generated;

public class ProtocolLimits2
{
public const int DefaultLimit = 60;
}
