/*
 * Discovers devices on the local network over UDP. FetchItemsAsync expands the configured address
 * into probe targets with GetScanTargets, runs ProbeAsync on every target at once and concatenates
 * the results. ScanAddressAsync instead probes a single address directly. Each probe sends a
 * one-byte datagram three times to port 4934, then collects replies until a 3-second timer closes
 * its socket. ParseResponse turns each reply's key=value text into a DiscoveredDevice. Probes
 * share no state beyond the two constructor fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Timers;

public class DeviceScanner : IItemSource
{
    /// <summary>
    /// Null means the scan starts from the host's own IPv4 addresses; otherwise this is a dotted
    /// IPv4 address that GetScanTargets expands.
    /// </summary>
    private string address;

    /// <summary>
    /// Only read when address is set: true sends one subnet broadcast, false sweeps the 254 host
    /// addresses of the subnet.
    /// </summary>
    private bool broadcast;

    /// <summary>
    /// With the defaults, FetchItemsAsync broadcasts on the subnet of every local IPv4 address.
    /// </summary>
    public DeviceScanner(string address = null, bool broadcast = true)
    {
        this.address = address;
        this.broadcast = broadcast;
    }

    private IEnumerable<KeyValuePair<string, bool>> GetScanTargets()
    {
        var targets = new List<KeyValuePair<string, bool>>();
        if (this.address == null)
        {
            var hostEntry = Dns.GetHostEntry(Dns.GetHostName());
            foreach (var localAddress in hostEntry.AddressList)
            {
                if (localAddress.AddressFamily == AddressFamily.InterNetwork)
                {
                    targets.Add(new KeyValuePair<string, bool>(localAddress.ToString(), true));
                }
            }
        }
        else if (this.broadcast)
        {
            targets.Add(new KeyValuePair<string, bool>(this.address, this.broadcast));
        }
        else
        {
            string[] octets = this.address.Split('.');
            // An address that does not split into exactly four dot-separated parts produces no
            // targets, so FetchItemsAsync then returns an empty list.
            if (octets.Length == 4)
            {
                string prefix = "";
                for (int i = 0; i < octets.Length - 1; i++)
                {
                    prefix = prefix + octets[i] + ".";
                }
                for (int j = 1; j <= 254; j++)
                {
                    string host = prefix + j;
                    targets.Add(new KeyValuePair<string, bool>(host, this.broadcast));
                }
            }
        }
        return targets;
    }

    /// <summary>
    /// Probes one known address without broadcast; MapToIPv4 lets an IPv4-mapped IPv6 address be
    /// sent to as plain IPv4.
    /// </summary>
    public Task<IEnumerable<DiscoveredDevice>> ScanAddressAsync(IPAddress ipAddress)
    {
        return this.ProbeAsync(ipAddress.MapToIPv4().ToString(), false);
    }

    public async Task<IEnumerable<DiscoveredDevice>> FetchItemsAsync()
    {
        var probeTasks = new List<Task<IEnumerable<DiscoveredDevice>>>();
        foreach (var target in this.GetScanTargets())
        {
            probeTasks.Add(this.ProbeAsync(target.Key, target.Value));
        }
        // All probes run concurrently, so a full 254-host sweep takes about one timeout period.
        // Results are concatenated as they are: duplicates are removed only within one probe, so a
        // device answering several probes can appear more than once.
        await Task.WhenAll(probeTasks);
        var results = new List<DiscoveredDevice>();
        foreach (var task in probeTasks)
        {
            results.AddRange(task.Result);
        }
        return results;
    }

    /// <summary>
    /// Sends the probe and gathers replies. It returns only after the timer closes the socket or a
    /// socket error occurs, and then yields whatever was collected, possibly an empty list.
    /// </summary>
    private async Task<IEnumerable<DiscoveredDevice>> ProbeAsync(string target, bool broadcast)
    {
        var results = new List<DiscoveredDevice>();
        string resolvedAddress = null;
        if (broadcast)
        {
            string[] octets = target.Split('.');
            if (octets.Length == 4)
            {
                resolvedAddress = "";
                for (int i = 0; i < octets.Length - 1; i++)
                {
                    resolvedAddress = resolvedAddress + octets[i] + ".";
                }
                resolvedAddress += "255";
            }
        }
        else
        {
            resolvedAddress = target;
        }
        if (resolvedAddress != null)
        {
            try
            {
                var udpClient = new UdpClient
                {
                    EnableBroadcast = broadcast
                };
                var payload = new byte[]
                {
                    42
                };
                // Sent three times; replies to the repeats are collapsed by the DeviceName check
                // below.
                for (int j = 0; j < 3; j++)
                {
                    udpClient.Send(payload, 1, resolvedAddress, 4934);
                }
                // One-shot timer: after 3000 ms it closes the client, which makes the pending
                // ReceiveAsync throw and so ends the otherwise endless loop below.
                var timeoutTimer = new System.Timers.Timer
                {
                    Interval = 3000.0,
                    AutoReset = false,
                    Enabled = true
                };
                timeoutTimer.Elapsed += delegate
                {
                    udpClient.Close();
                };
                for (; ; )
                {
                    var receiveResult = await udpClient.ReceiveAsync();
                    var newSensor = DeviceScanner.ParseResponse(receiveResult);
                    // Replies that fail to parse are dropped, and a DeviceName this probe has
                    // already collected is ignored.
                    if (newSensor != null && results.All(x => x.DeviceName != newSensor.DeviceName))
                    {
                        results.Add(newSensor);
                    }
                }
            }
            catch (ObjectDisposedException)
            {
            }
            catch (SocketException)
            {
            }
        }
        return results;
    }

    /// <summary>
    /// Decodes the reply as ASCII lines of key=value. Lines without exactly one '=' are skipped,
    /// and a repeated key keeps its last value.
    /// </summary>
    private static DiscoveredDevice ParseResponse(UdpReceiveResult receiveResult)
    {
        string[] lines = Encoding.ASCII.GetString(receiveResult.Buffer).Split('\n');
        var values = new Dictionary<string, string>();
        foreach (string line in lines)
        {
            string[] pair = line.Split('=');
            if (pair.Length == 2)
            {
                values[pair[0]] = pair[1];
            }
        }
        string value;
        // version, product, serialNumber and id are required. instanceId and firmwareId are
        // optional and become Guid.Empty when missing or unparseable.
        if (!values.ContainsKey("version") || !values.ContainsKey("product") || !values.ContainsKey("serialNumber") || !values.ContainsKey("id"))
        {
            return null;
        }
        Guid instanceId;
        Guid firmwareId;
        Guid.TryParse(values.TryGetValue("instanceId", out value) ? value : "", out instanceId);
        Guid.TryParse(values.TryGetValue("firmwareId", out value) ? value : "", out firmwareId);
        ulong serialNumber;
        ulong hardwareId;
        ushort port;
        try
        {
            // product and serialNumber are parsed as hexadecimal ("1F" gives 31) into SerialNumber
            // and HardwareId, and id as decimal into Port, so an id above 65535 overflows. Any of
            // the three caught exceptions discards the reply.
            serialNumber = Convert.ToUInt64(values["product"], 16);
            hardwareId = Convert.ToUInt64(values["serialNumber"], 16);
            port = ushort.Parse(values["id"]);
        }
        catch (FormatException)
        {
            return null;
        }
        catch (OverflowException)
        {
            return null;
        }
        catch (ArgumentException)
        {
            return null;
        }
        // The IP address comes from the UDP sender endpoint rather than the payload, and version
        // becomes DeviceName.
        return new DiscoveredDevice
        {
            IpAddress = receiveResult.RemoteEndPoint.Address.ToString(),
            DeviceName = values["version"],
            SerialNumber = serialNumber,
            HardwareId = hardwareId,
            Port = port,
            DeviceGuid = instanceId,
            SessionGuid = firmwareId
        };
    }
}
