/*
 * Declares one compile-time integer constant, DefaultCount, whose value is 60.
 */
using Oblania;
using Oblania.Generated;

public class ProtocolDefaults
{
public const int DefaultCount = 60;
}
