using Oblania.Utils;

public interface IFrameParser
{
    /// <summary>
    /// Parses raw bytes using the given writer and returns an Outcome.
    /// </summary>
    Outcome<IRecordInfo, string> Parse(
        byte[] data,
        IFrameWriter writer
    );
}
