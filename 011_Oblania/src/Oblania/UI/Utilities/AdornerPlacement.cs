namespace Oblania.UI.Utilities
{
    /// <summary>
    /// Where an adorner sits against the edge of the element it adorns: within it or past it.
    /// </summary>
    public enum AdornerPlacement
    {
        Inside,
        Outside,
    }
}
