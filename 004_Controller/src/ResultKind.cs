/// <summary>
/// Result kinds ordered from Success (0) through Partial to Failure.
/// </summary>
public enum ResultKind
{
    Success = 0,
    Partial = 1,
    Failure = 2,
}
