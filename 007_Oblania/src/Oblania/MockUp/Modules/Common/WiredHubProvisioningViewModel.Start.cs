using System.Threading.Tasks;
using Oblania.Data.Entities;

namespace Oblania.MockUp.Modules.Common
{
    /// <summary>The installation list's resets of its hub step, once a secure installation is finished.</summary>
    public partial class WiredHubProvisioningViewModel
    {
        /// <summary>The hub step starts on the pending secure installation: its hubs are found through the connection.</summary>
        internal Task StartAsync(AppContext connection, Location pending)
        {
            return ProvisionHubAsync(connection, pending);
        }

        /// <summary>The hubs found for the finished installation are cleared, so the next one lists its own.</summary>
        internal void ResetDiscovery()
        {
            hubTreeViewModel.RootNode.ClearChildren();
            ShowTextMessage = null;
        }

        /// <summary>The finished installation and its hub connection are let go, with the last run's error.</summary>
        internal void ResetCommissioning()
        {
            location = null;
            (networkProv as System.IDisposable)?.Dispose();
            networkProv = null;
            ShowHubProvisioningError = false;
        }
    }
}
