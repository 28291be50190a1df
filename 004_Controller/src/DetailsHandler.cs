/// <summary>
/// Holds default details until the first reply replaces them.
/// </summary>
public class DetailsHandler : ResponseHandler
{
    public mnpsnfkcaz Details { get; private set; }

    public DetailsHandler()
    {
        Details = new mnpsnfkcaz();
    }

    internal override void HandleResponse(ResponseHeader header, mnpsnfkcaz response)
    {
        Details = response;
        UpdateStatus(unnshajbiv.SuccessStatus);
    }
}
