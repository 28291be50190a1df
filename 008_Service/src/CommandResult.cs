/// <summary>
/// A hub's session with the cloud account: CloudHub keeps one for each hub beside the hub's two
/// controllers (ControllerSession.OpenSessionAsync opens it). It names the hub it was opened for
/// and the account token it was opened under.
/// </summary>
public partial class CommandResult
{
    public CommandResult(DiscoveredSatelliteCloud hub, string accessToken)
    {
        Hub = hub;
        AccessToken = accessToken;
        // The session's requests go over the hub's plain link, at the address it answered discovery from.
        if (hub != null && hub.Address != null)
        {
            Link = new LocalSettings(hub.Address, new byte[16]) { SerialNumber = hub.SerialNumber, IsReachable = true };
            Link.Port = CloudHub.PlainLinkPort == 0 ? Link.Port : CloudHub.PlainLinkPort;
        }
    }

    public DiscoveredSatelliteCloud Hub { get; private set; }

    public string AccessToken { get; private set; }
}
