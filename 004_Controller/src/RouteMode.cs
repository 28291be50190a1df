/// <summary>
/// Route modes, where Both is 3, the bitwise OR of Forward and Reverse.
/// </summary>
public enum RouteMode
{
    Idle = 0,
    Forward = 1,
    Reverse = 2,
    Both = 3,
}
