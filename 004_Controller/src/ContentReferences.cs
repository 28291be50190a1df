// The content a ReferencePair names. ContentTag (its Primary, as LightingMessages and the response
// callbacks build and read it) and ContentBlock (its FirstReference, as ContentDataHandler reads it)
// are one content record: its type code, then the body of that type. That record is 010's ContentRecord.
global using ContentTag = ContentRecord;
global using ContentBlock = ContentRecord;

/// <summary>
/// Where a content lies on the device: its offset and length (ReferencePair's SecondReference;
/// OblaniaClient's FetchContent reads both).
/// </summary>
public class ContentInfo
{
    public uint Offset { get; set; }

    public uint Length { get; set; }
}
