/// <summary>
/// Holds a default profile until the first reply replaces it.
/// </summary>
public class ProfileHandler : ResponseHandler
{
    public mnpsnfkbzy Profile { get; private set; }

    public ProfileHandler()
    {
        Profile = new mnpsnfkbzy();
    }

    internal override void HandleResponse(ResponseHeader header, mnpsnfkbzy response)
    {
        Profile = response;
        UpdateStatus(unnshajbiv.SuccessStatus);
    }
}
