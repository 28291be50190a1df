/// <summary>
/// Holds a single control context.
/// </summary>
public class ItemHolder
{
    /// <summary>
    /// Gets or sets the held control context.
    /// </summary>
    public ControlContext Item { get; set; }
}
