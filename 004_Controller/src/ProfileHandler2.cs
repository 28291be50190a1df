/*
 * Keeps a DetailInfo reply as Detail, also lifts its Profile into a property of its own, then
 * reports success.
 */
using Oblania.Controller.Request;
using Oblania.Controller.Response;
using Oblania.Types;

public class ProfileHandler2 : GenericHandlerWithResponse
{
    private ProfileInfo profile;

    private DetailInfo detail;

    public ProfileInfo Profile
    {
        get
        {
            return profile;
        }

        private set
        {
            profile = value;
        }
    }

    public DetailInfo Detail
    {
        get
        {
            return detail;
        }

        private set
        {
            detail = value;
        }
    }

    /// <summary>
    /// Only Profile gets a starting value here; Detail stays at its default until a reply arrives.
    /// </summary>
    public ProfileHandler2()
    {
        Profile = new ProfileInfo();
    }

    internal override void HandleResponse(MessageHeader header, DetailInfo response)
    {
        Detail = response;
        // Overwrites the starting ProfileInfo built in the constructor with the one carried in the
        // reply.
        Profile = response.Profile;
        MarkResponseReceived(SuccessStatus);
    }
}
