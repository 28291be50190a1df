/// <summary>
/// Holds a row and column pair as a mutable value type that is copied on assignment.
/// </summary>
internal struct GridPosition
{
    public int Row;

    public int Column;
}
