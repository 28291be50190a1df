/// <summary>
/// Both names have the value 0, so Primary and Secondary compare equal.
/// </summary>
public enum Alias
{
    Primary = 0,
    Secondary = 0,
}
