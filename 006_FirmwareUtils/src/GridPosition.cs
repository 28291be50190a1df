/// <summary>
/// Row and column position.
/// </summary>
internal struct GridPosition
{
    /// <summary>
    /// Row index.
    /// </summary>
    public int Row;

    /// <summary>
    /// Column index.
    /// </summary>
    public int Column;
}
