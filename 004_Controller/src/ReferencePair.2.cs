/// <summary>
/// Fields are public and unset by the constructor, so both start null.
/// </summary>
public class ReferencePair {
    public ContentBlock FirstReference;
    public ContentInfo SecondReference;
    public ReferencePair() {
    }
}
