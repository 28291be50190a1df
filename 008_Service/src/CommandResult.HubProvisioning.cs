using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Oblania.Controller.Response;
using Oblania.Data.Entities;

/// <summary>
/// What NetworkProvisioner's hub provisioning asks of the hub's cloud session, the hub registry and the
/// controller session: the hub's gateways are its PANs, read again from the hub by a refresh
/// (GetHubPan); its cloud provisioning is stored on the hub (StoreHubProvisioning), and so is its security setting
/// (StoreHubSecurity).
/// </summary>
public partial class CommandResult
{
    /// <summary>The hub's PAN read again (GetHubPan): the session then holds the one the hub reports, or none.</summary>
    public async Task RefreshAsync()
    {
        HubPanResponse response = await RequestAsync<HubPanResponse>("GetHubPan", EnumCodec.OpcodeType.kOpcodeType_GetHubPan, null);
        HubPanRecord record = response.Pan;
        lock (pans)
        {
            pans.Clear();
            if (record != null)
                pans.Add(DeviceGateway.FromRecord(this, record));
        }
    }

    /// <summary>The hub provisioned for the account, location and network (StoreHubProvisioning).</summary>
    public Task ProvisionAsync(string accountId, Guid locationId, Guid networkId, byte[] networkKey, bool apiAuthentication, string apiKey, bool insecure)
    {
        HubProvisioningRecord record = new HubProvisioningRecord
        {
            AccountId = Text(accountId),
            LocationId = Block(locationId),
            NetworkId = Block(networkId),
            NetworkKey = new FixedBlock16(networkKey ?? new byte[16]),
            ApiAuthentication = (byte)(apiAuthentication ? 1 : 0),
            ApiKey = Text(apiKey),
            Insecure = (byte)(insecure ? 1 : 0)
        };
        return RequestAsync<SatelliteResponse>("StoreHubProvisioning", EnumCodec.OpcodeType.kOpcodeType_StoreHubProvisioning, record);
    }

    /// <summary>The hub's security setting: its pre-shared link key, network key and security flags (StoreHubSecurity).</summary>
    public Task SetSecurityAsync(string preSharedLinkKey, Guid locationId, Guid networkId, byte[] networkKey, bool secure, bool legacyLowSecurity, bool insecure)
    {
        HubSecurityRecord record = new HubSecurityRecord
        {
            PreSharedLinkKey = Text(preSharedLinkKey),
            LocationId = Block(locationId),
            NetworkId = Block(networkId),
            NetworkKey = new FixedBlock16(networkKey ?? new byte[16]),
            Secure = (byte)(secure ? 1 : 0),
            LegacyLowSecurity = (byte)(legacyLowSecurity ? 1 : 0),
            Insecure = (byte)(insecure ? 1 : 0)
        };
        return RequestAsync<SatelliteResponse>("StoreHubSecurity", EnumCodec.OpcodeType.kOpcodeType_StoreHubSecurity, record);
    }
}

/// <summary>The hub's account key and security as the hub takes them from the account's API key and kind.</summary>
public static class KetranetKeyFormatter
{
    /// <summary>The account's key as it stands (none, empty).</summary>
    public static string FormatKey(string apiKey)
    {
        return apiKey ?? "";
    }

    /// <summary>
    /// Whether the account's API kind (ISatelliteService.ApiType, the tag of the session's account) is the legacy
    /// one, whose hub keeps the low security (HubSecurityRecord.LegacyLowSecurity). Kinds are named as a client's
    /// connection modes are (Default, Secure, Legacy), in any case; an account with no kind named, as the token
    /// sign-in opens it, is not legacy.
    /// </summary>
    public static bool IsLegacyLowSecurity(string apiType)
    {
        return string.Equals(apiType, "Legacy", StringComparison.OrdinalIgnoreCase);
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
