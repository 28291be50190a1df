using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Oblania.Controller.Response;
using Oblania.Data.Entities;

/// <summary>
/// What NetworkProvisioner's hub provisioning asks of the hub's cloud session, the hub registry and the
/// controller session, under its names. The hub's cloud provisioning and its network key have no message or
/// record in the tree: those steps are refused (NotSupportedException naming them).
/// </summary>
public partial class CommandResult
{
    public IEnumerable<CloudGateway> Gateways
    {
        get { throw Refused("The hub's cloud gateways (its CX count)"); }
    }

    public Task RefreshAsync()
    {
        throw Refused("The hub's cloud session refresh");
    }

    public Task ProvisionAsync(string accountId, Guid locationId, Guid networkId, byte[] networkKey, bool apiAuthentication, string apiKey, bool insecure)
    {
        throw Refused("The hub's cloud provisioning (account, location, network, key, API authentication)");
    }

    public Task SetSecurityAsync(string preSharedLinkKey, Guid locationId, Guid networkId, byte[] networkKey, bool secure, bool legacyLowSecurity, bool insecure)
    {
        throw Refused("The hub's security setting (pre-shared link key, network key)");
    }

    private static NotSupportedException Refused(string message)
    {
        return new NotSupportedException(message + ": no message or record in the tree carries it.");
    }
}

public class CloudGateway
{
    public Task QueryCloudCXCountAsync()
    {
        throw new NotSupportedException("A hub gateway's CX count: no message or record in the tree carries it.");
    }
}

/// <summary>The hub's account key as the hub takes it (no format is given anywhere in the tree: refused).</summary>
public static class KetranetKeyFormatter
{
    public static string FormatKey(string apiKey)
    {
        throw new NotSupportedException("The hub's API key format: no message or record in the tree gives it.");
    }

    public static bool IsLegacyLowSecurity(string apiType)
    {
        throw new NotSupportedException("Which API kind is the legacy low security one: nothing in the tree names it.");
    }
}

public static class HubProvisioning
{
    /// <summary>The hubs that answer discovery (every local subnet).</summary>
    public static Task<IEnumerable<DiscoveredSatelliteCloud>> discoverNewNClouds(this ControllerSession session)
    {
        return session.DiscoverHubsAsync(CancellationToken.None, DiscoveryMode.Default);
    }

    /// <summary>The hub's cloud session.</summary>
    public static CommandResult getSatelliteCloudCX(this CloudHub hub, SatelliteCloud cloud)
    {
        return hub.GetHubSession(cloud);
    }

    /// <summary>The hub's controllers dropped (it is connected again from its status).</summary>
    public static void RefreshCloud(this CloudHub hub, SatelliteCloud cloud)
    {
        hub.RemoveEntry(cloud);
    }

    /// <summary>The hub's entry given the status (not connected).</summary>
    public static void SetCloudStatus(this CloudHub hub, SatelliteCloud cloud, LinkStateCodes.N4StatusCode status)
    {
        hub.AddFakeController(cloud, status);
    }
}
