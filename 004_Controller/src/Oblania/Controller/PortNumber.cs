/*
 * Ports 1 to 4, each labelled with a second string one below its value.
 */
namespace Oblania.Controller;

public enum PortNumber
{
    [EnumLabel("Port 1", "0")]
    Port1 = 1,

    [EnumLabel("Port 2", "1")]
    Port2 = 2,

    [EnumLabel("Port 3", "2")]
    Port3 = 3,

    [EnumLabel("Port 4", "3")]
    Port4 = 4,
}
