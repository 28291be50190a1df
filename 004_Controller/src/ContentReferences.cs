// The content a ReferencePair names. ContentTag (its Primary) and ContentBlock (its
// FirstReference, as ContentDataHandler reads it)
// are one content record: its type code, then the body of that type. That record is 010's ContentRecord.
global using ContentTag = ContentRecord;
global using ContentBlock = ContentRecord;

/// <summary>
/// Where a content lies on the device: its offset and length (ReferencePair's SecondReference).
/// </summary>
public class ContentInfo
{
    public uint Offset { get; set; }

    public uint Length { get; set; }
}
