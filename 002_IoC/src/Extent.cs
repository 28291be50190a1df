/// <summary>
/// Mutable pair of integer Width and Height, both zero by default.
/// </summary>
internal struct Extent
{
	public int Width;
	public int Height;
}
