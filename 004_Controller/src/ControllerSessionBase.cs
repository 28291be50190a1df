using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;

/// <summary>
/// How a hub discovery looks for hubs.
/// </summary>
public enum DiscoveryMode
{
    Default
}

/// <summary>
/// The session side of a controller: finds the hubs on the local network, and sends the session's
/// requests over its connection when it has one (DeviceControllerBase). Hubs answer the
/// discovery probe on UDP 4934 (DeviceScanner) with their serial number; the address a hub
/// answered from is the one its controllers connect to.
/// </summary>
public class ControllerSessionBase : DeviceControllerBase
{
    public ControllerSessionBase()
    {
    }

    public ControllerSessionBase(CommandChannel channel) : base(channel)
    {
    }

    /// <summary>
    /// Where discovery looks: null probes every local IPv4 subnet by broadcast; a host address
    /// probes that host alone.
    /// </summary>
    public string DiscoveryAddress { get; set; }

    /// <summary>
    /// Finds the hubs that answer the discovery probe, one entry per serial number.
    /// </summary>
    public async Task<IEnumerable<DiscoveredSatelliteCloud>> DiscoverHubsAsync(CancellationToken token, DiscoveryMode mode)
    {
        token.ThrowIfCancellationRequested();
        DeviceScanner scanner = new DeviceScanner();
        IEnumerable<DiscoveredDevice> devices = DiscoveryAddress == null
            ? await scanner.FetchItemsAsync()
            : await scanner.ScanAddressAsync(IPAddress.Parse(DiscoveryAddress));
        token.ThrowIfCancellationRequested();
        return ToHubs(devices);
    }

    /// <summary>
    /// Asks each hub already known at its address again; only the hubs that still answer are
    /// returned, with the serial number they answer with now.
    /// </summary>
    public async Task<IEnumerable<DiscoveredSatelliteCloud>> RefreshHubsAsync(IEnumerable<DiscoveredSatelliteCloud> knownHubs, CancellationToken token)
    {
        DeviceScanner scanner = new DeviceScanner();
        List<Task<IEnumerable<DiscoveredDevice>>> probes = knownHubs
            .Select(h => h.Address)
            .Distinct()
            .Select(a => scanner.ScanAddressAsync(IPAddress.Parse(a)))
            .ToList();
        await Task.WhenAll(probes);
        token.ThrowIfCancellationRequested();
        return ToHubs(probes.SelectMany(p => p.Result));
    }

    private static List<DiscoveredSatelliteCloud> ToHubs(IEnumerable<DiscoveredDevice> devices)
    {
        List<DiscoveredSatelliteCloud> hubs = new List<DiscoveredSatelliteCloud>();
        foreach (DiscoveredDevice device in devices)
        {
            string serial = device.SerialNumber.ToString("X");
            if (hubs.All(h => h.SerialNumber != serial))
            {
                hubs.Add(new DiscoveredSatelliteCloud { SerialNumber = serial, Address = device.IpAddress });
            }
        }
        return hubs;
    }
}
