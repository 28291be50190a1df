public partial class ReferencePair
{
    /// <summary>
    /// Does no setup, so Primary and Secondary keep default values until callers assign them.
    /// </summary>
    public ReferencePair() {}

    public ContentTag Primary;
    public Address Secondary;

}
