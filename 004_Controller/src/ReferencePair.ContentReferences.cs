public partial class ReferencePair {
    /// <summary>
    /// Public and settable by any caller; unset, holds its type's default.
    /// </summary>
    public ContentBlock FirstReference;
    /// <summary>
    /// Nothing here ties this value to FirstReference.
    /// </summary>
    public ContentInfo SecondReference;
}
