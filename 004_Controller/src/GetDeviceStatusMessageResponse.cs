/// <summary>
/// Keeps both the ProfileResponse wrapper and its inner ProfileData3, then reports success.
/// </summary>
public class GetDeviceStatusMessageResponse : ResponseHandler {

    private ProfileData3 _profile;
    private ProfileResponse _profileSource;

    public ProfileData3 Profile {
        get { return _profile; }
        private set { _profile = value; }
    }

    public ProfileResponse ProfileSource {
        get { return _profileSource; }
        private set { _profileSource = value; }
    }

    internal override void HandleResponse(ResponseHeader header, ProfileResponse response) {
        // The wrapper is stored first and Profile is then read from it. Both properties therefore
        // describe the same reply, and each stays null until a response is handled.
        ProfileSource = response;
        Profile = response.Profile;
        UpdateStatus(SuccessStatus);
    }
}
