using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Oblania.Data.Entities;

/// <summary>
/// The registry's parts SatelliteCloudPublisher reads:
/// whether the hubs are reached through the cloud's broker, a hub's link opened or closed, and the session's
/// settings (its environment is the cloud's server mode).
/// </summary>
public partial class CloudHub
{
    /// <summary>
    /// The hubs are reached through the cloud's broker: their binding to it is kept as it is on a publish (a location
    /// with remote access off would otherwise cut the link the publish goes over).
    /// </summary>
    public bool RemoteBackupEnabled
    {
        get { return IsActive; }
    }

    /// <summary>
    /// The hub's links: connected (those closed opened again over their own settings, then checked, and found again
    /// where they are down; a failure throws), or closed so nothing uses them until they are connected again.
    /// </summary>
    public async Task SetConnectionAsync(SatelliteCloud cloud, bool connect, bool checkLocal)
    {
        if (connect)
        {
            ControllerEntry entry;
            if (Entries.TryGetValue(cloud, out entry))
            {
                await Task.WhenAll(new[] { entry.LocalController, entry.RemoteController }.Distinct().OfType<PanController>()
                    .Where(c => !c.IsConnected).Select(c => c.ConnectAsync()));
            }
            await SetPowerAsync(cloud, true, checkLocal);
        }
        else
        {
            DisposeEntry(cloud);
        }
    }

    public HubSettings Settings
    {
        get
        {
            string environment = Hub2 != null && Hub2.Settings != null ? Hub2.Settings.Environment : null;
            return new HubSettings { ServerSettings = new ServerSettings { ServerMode = environment } };
        }
    }

    public class HubSettings
    {
        public ServerSettings ServerSettings { get; set; }
    }

    public class ServerSettings
    {
        /// <summary>The cloud's environment ("Production", "Test", "Local").</summary>
        public string ServerMode { get; set; }
    }
}
