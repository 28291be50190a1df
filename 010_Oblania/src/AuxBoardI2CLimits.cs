/// <summary>
/// Holds one shared constant, a default timeout of 60.
/// </summary>
public class AuxBoardI2CLimits
{
    public const int DefaultTimeout = 60;
}
