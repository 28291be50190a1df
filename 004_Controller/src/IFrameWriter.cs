/// <summary>
/// The writer takes frames, seeks a position, and finishes with an Outcome.
/// </summary>
public interface IFrameWriter
{
    void WriteFrame(Frame2 frame);

    void Seek(uint position);

    Outcome<IRecordInfo, string> Finish();
}
