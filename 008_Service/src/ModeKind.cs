/// <summary>
/// Five modes, Mode0 through Mode4, with int values zero through four.
/// </summary>
public enum ModeKind
{
    Mode0,
    Mode1,
    Mode2,
    Mode3,
    Mode4,
}
