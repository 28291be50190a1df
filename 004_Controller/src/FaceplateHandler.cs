/// <summary>
/// Super simple response handler
/// </summary>
public class FaceplateHandler : ResponseHandler
{
    /// <summary>
    /// Holds a default faceplate until the first reply replaces it.
    /// </summary>
    public mnpsnfkbvs Faceplate { get; private set; }

    public FaceplateHandler()
    {
        Faceplate = new mnpsnfkbvs();
    }

    internal override void HandleResponse(ResponseHeader header, mnpsnfkbvs response)
    {
        Faceplate = response;
        UpdateStatus(unnshajbiv.SuccessStatus);
    }
}
