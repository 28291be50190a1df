/// <summary>
/// Mutable value type that holds two integers as public fields.
/// </summary>
internal struct IntPair
{
    public int First;
    public int Second;
}
