// The command API names its "where to send" parameter in several ways, and its handler base in two;
// these are the same types under those names.
global using DevicePath = ebeasttkpr;
global using DeviceTarget = ebeasttkpr;
global using DeviceRoute = ebeasttkpr;
global using GeneralResponseHandler = Oblania.Controller.Response.GenericHandler;

/// <summary>
/// Where a command goes. The controller picks the route from the kind of target it is handed (a
/// device, a network, a ZigBee address); the kinds carry their own addresses.
/// </summary>
public abstract class ebeasttkpr
{
}
