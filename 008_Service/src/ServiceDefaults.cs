/// <summary>
/// Holds a private ushort timeout constant of 30, visible only inside this class.
/// </summary>
internal static class ServiceDefaults
{
    private const ushort DefaultTimeout = 30;
}
