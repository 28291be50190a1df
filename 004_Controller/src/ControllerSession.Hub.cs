using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

/// <summary>
/// The settings a session works under: the signed-in account (its token opens the hubs' cloud
/// sessions) and the environment the account lives in ("Production", "Test", "Local").
/// </summary>
public class ControllerSessionSettings
{
    public ConnectionSettings Account { get; set; }

    public string Environment { get; set; }
}

public partial class ControllerSession
{
    /// <summary>
    /// Starts with no account signed in (no token) and no environment named.
    /// </summary>
    public ControllerSessionSettings Settings { get; set; } = new ControllerSessionSettings { Account = new ConnectionSettings() };

    /// <summary>
    /// Finds the hubs of a location. The discovery reply names no location, so every hub that
    /// answers the probe comes back; the caller matches them to the location's hubs by serial number.
    /// </summary>
    public Task<IEnumerable<DiscoveredSatelliteCloud>> DiscoverLocationHubsAsync(Guid locationId, CancellationToken token, DiscoveryMode mode, bool includeRemote)
    {
        return DiscoverHubsAsync(token, mode);
    }

    /// <summary>
    /// Opens a hub's cloud session under the session's account. With verify, a hub found at an
    /// address must still answer there, else the session fails with NotDiscovered.
    /// </summary>
    public async Task<CommandResult> OpenSessionAsync(DiscoveredSatelliteCloud hub, CancellationToken token, bool verify)
    {
        token.ThrowIfCancellationRequested();
        if (verify && hub.Address != null)
        {
            IEnumerable<DiscoveredSatelliteCloud> answered = await RefreshHubsAsync(new[] { hub }, token);
            if (answered.All(h => h.SerialNumber != hub.SerialNumber))
            {
                throw new CloudFaultException("Hub " + hub.SerialNumber + " did not answer at " + hub.Address, LinkStateCodes.N4StatusCode.NotDiscovered);
            }
        }
        string accessToken = Settings != null && Settings.Account != null ? Settings.Account.Token : null;
        CommandResult session = new CommandResult(hub, accessToken);
        // A hub reached on its own link is read for the networks (PANs) its data model holds.
        if (session.Link != null)
        {
            await session.RefreshAsync();
        }
        return session;
    }
}
