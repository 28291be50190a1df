/// <summary>
/// Holds one shared constant, DefaultTimeout, set to 60; its unit is not stated here.
/// </summary>
public class Constants
{
    public const int DefaultTimeout = 60 ;
}
