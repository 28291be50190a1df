/*
 * Rejoins devices to networks through the gateway and prepares networks beforehand. JoinAllDevices
 * clears discovered devices, then runs one reassignment per network on a CloudHub gateway, or one
 * for the given network otherwise. UpdateDevice joins a single device and can reapply its link
 * security. PingNetwork powers a network on and resets or commands it as needed.
 */
using Oblania.Controller.Response;
using Oblania.Data.Entities;
using Oblania.UI.Reporting;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

internal partial class NetworkProvisioner : ISatelliteProvisioning
{
  public async Task UpdateDevice(SatelliteCloud device, Network network, bool reconnectRequired)
  {
    // Precondition: the gateway must be a CloudHub, since the cast yields null for any other
    // gateway.
    var service = this.gateway as CloudHub;
    DeviceController controller = service.FindForDevice(device, ReadMode.Cached);
    var request = new DeviceAddress();
    request.Address = 0UL;
    var response = await controller.JoinNetwork(request, DeviceExtensions.ToNetworkParams(network), 0, 0, 0, null, null, null, null, false, false);
    // A failed join is reported against the network's parent device.
    if (response.WasNotSuccessful())
      throw new ProvisioningException(new DongleCommunicationError<SatelliteCloud>((SatelliteCloud)network.ParentDevice, ""));

    if (reconnectRequired)
    {
      CommandResult session = service.GetSession(device);
      await session.SetSecurityAsync(this.pingOptions.PreSharedLinkKey, network.Location.Id, device.NetworkId, network.Location.KetranetKey, network.Location.IsSecureInstallation, KetranetKeyFormatter.IsLegacyLowSecurity(this.cloudClient.ApiType), !this.location.IsSecureInstallation);
    }
  }

  internal async Task JoinAllDevices(IEnumerable<Device> all, Network network = null)
  {
    // Discovered devices are cleared before any reassignment starts.
    this.location.FlushDiscoveredDevices();

    // A LightingScope gateway needs an explicit network, while a CloudHub gateway ignores the
    // argument and walks all its networks.
    if (this.gateway is LightingScope && network == null)
      throw new InvalidOperationException("If using a single PAN KCC, must specify target nwk!");

    List<Task> tasks = new List<Task>();

    if (this.gateway is CloudHub)
    {
      foreach (var nett in this.gateway.AllNetworks)
        tasks.Add(this.ReassignDevices(all, nett, true));
    }
    else tasks.Add(this.ReassignDevices(all, network, false));

    // All reassignments run concurrently, and a failure in any of them surfaces here.
    await Task.WhenAll(tasks);
  }

  private async Task PingNetwork(Network network)
  {
    await this.gateway.SetPowerAsync(network, true);

    var controller = this.gateway.FindForNetwork(network, ReadMode.Cached) as PanController;

    if (this.gateway is CloudHub)
    {
      // Unjoining and resetting happen only for provisioned networks in secure installations, but
      // sync starts for every CloudHub network.
      if (await this.IsNetworkProvisioned(network) && this.location.IsSecureInstallation)
      {
        var resp = await controller.UnjoinAllDevices();

        if (resp.WasNotSuccessful())
          throw new ProvisioningException(new MessageFailure("TemporarilyUnjoinAllDevicesFromNetwork", resp.Status.ToString()));

        await controller.ResetNetwork();

        await Task.Delay(PingTimeoutMs);
      }

      this.StartNetworkSync(network);
    }
    else if (!await this.IsNetworkReady(network))
    {
      // Gateways other than CloudHub send this command only when the network is not ready, then
      // wait the same timeout.
      await controller.SendCommand(12, 0, null, null, null, null, 200, null, 0, true);

      await Task.Delay(PingTimeoutMs);
    }
  }
}
