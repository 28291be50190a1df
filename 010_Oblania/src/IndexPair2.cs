/// <summary>
/// Holds two integers, First and Second, as a mutable value pair.
/// </summary>
internal struct IndexPair2
{
    public int First;
    public int Second;
}
