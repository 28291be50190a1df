/*
 * Passes the status field of each reply straight to SetStatus.
 */
using static Oblania.Types.GeneratedRecords;

public class DataResponseHandler2 : ResponseProcessor
{
    internal override void HandleResponse(ResponseHeader header, mnpsnfkcwc response)
    {
        SetStatus(response.gawoacgvam);
    }
}
