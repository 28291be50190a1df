/*
 * Finds servers on the local network over UDP. CheckServerAsync probes one given host on port
 * 4934, reads a key=value reply and, if its id equals settings.ExpectedId, copies parsed values
 * into settings. DiscoverHostsAsync instead starts one multicast probe per local IPv4 address,
 * runs them concurrently and merges their answers. Each wait is bounded by a one-shot timer that
 * closes the socket, which makes the pending receive fault and so ends it.
 */
using com.oblania.API.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Text.RegularExpressions;

internal class LanDiscovery : DiscoveryBase
{
    public override async Task<bool> CheckServerAsync(DiscoverySettings settings)
    {
        var client = new UdpClient();

        // For UDP, Connect only fixes the default remote endpoint so SendAsync and ReceiveAsync
        // need no address; no handshake takes place.
        client.Connect(settings.Host, 4934);

        // The probe is sent twice and send errors are ignored, since a single UDP datagram may be
        // lost.
        for (int attempt = 0; attempt < 2; attempt++)
        {
            try
            {
                await client.SendAsync(new byte[] { 42 }, 1);
            }
            catch { }
        }

        // After 1000 ms this closes the client, so a ReceiveAsync still waiting faults, the catch
        // below swallows it and the method returns false.
        var discovery_close_handler = new System.Timers.Timer();
        discovery_close_handler.Interval = 1000;
        discovery_close_handler.AutoReset = false;
        discovery_close_handler.Enabled = true;
        discovery_close_handler.Elapsed += (sender, e) => { client.Close(); };

        try
        {
            // Only the first datagram is examined; a reply whose id does not match ends the check
            // with false.
            var dbytes = await client.ReceiveAsync();

            string reply_text = System.Text.Encoding.ASCII.GetString(dbytes.Buffer);

            var lines = reply_text.Split('\n');
            var vals = new Dictionary<String, String>();

            foreach (var line in lines)
            {
                // Only lines with exactly one '=' count: 'a=b=c' or a line without '=' is skipped,
                // and a repeated key keeps its last value.
                var eqsp = line.Split('=');

                if (eqsp.Length == 2)
                {
                    vals[eqsp[0]] = eqsp[1];
                }
            }

            if (vals.ContainsKey(StringTable.ivguruvinq(28675)) && vals[StringTable.ivguruvinq(28675)] == settings.ExpectedId)
            {
                Guid gd;

                // A missing or unparsable value leaves the matching settings field unchanged
                // rather than clearing it.
                if (Guid.TryParse(vals.TryGetValue(StringTable.ivguruvinq(28696), out var temp_bb) ? temp_bb : "", out gd))
                    settings.jdjganfghp = gd;

                if (Guid.TryParse(vals.TryGetValue(StringTable.ivguruvinq(28700), out var temp_bc) ? temp_bc : "", out gd))
                    settings.jdjganfghr = gd;

                bool flag = false;

                if (bool.TryParse(vals.TryGetValue(StringTable.ivguruvinq(28779), out var temp_bd) ? temp_bd : "", out flag))
                    settings.jdjganfghs = flag;

                settings.ServerFound = true;

                return true;
            }
        }
        catch (Exception) { }

        return false;
    }

    public override async Task<string[]> DiscoverHostsAsync(int port)
    {
        var tasks = new List<Task<string[]>>();

        // dirty but fast : brute force all iface
        var hostEntry = Dns.GetHostEntry(Dns.GetHostName());

        // Only IPv4 addresses get a probe; the tasks are started without awaiting, so all
        // interfaces wait out their timers at the same time.
        foreach (var addr in hostEntry.AddressList)
        {
            if (addr.AddressFamily == AddressFamily.InterNetwork)
                tasks.Add(MulticastDiscoveryAsync(addr.ToString(), port));
        }

        await Task.WhenAll(tasks);

        var answers = new List<String>();

        foreach (var task in tasks)
        {
            // WhenAll has finished every task, so Result does not block; answers from different
            // interfaces are not de-duplicated against each other.
            answers.AddRange(task.Result);
        }

        return answers.ToArray();
    }

    private async Task<string[]> MulticastDiscoveryAsync(string localAddress, int port)
    {
        var answers = new List<String>();
        var cast_add = new IPEndPoint(IPAddress.Parse(localAddress), 0);
        var reply_add = new IPEndPoint(IPAddress.Parse(StringTable.ivguruvinq(28793)), port);

        var mcast_rx = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);

        try
        {
            // Any failure in this setup, such as joining the group on an interface without
            // multicast support, yields an empty result for this address.
            mcast_rx.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Broadcast, 1);
            mcast_rx.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            // Port 0 lets the system pick a free port on this interface; replies come back to it.
            mcast_rx.Bind(cast_add);
            mcast_rx.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.AddMembership,
                new MulticastOption(reply_add.Address, cast_add.Address));
            mcast_rx.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.MulticastTimeToLive, 3);
            mcast_rx.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.MulticastLoopback, true);
        }
        catch (Exception)
        {
            mcast_rx.Close(); // cannot use multicast on this iface
            return answers.ToArray();
        }

        var discovery = new UdpClient();

        discovery.Client = mcast_rx;

        var str_mcast_disc = StringTable.ivguruvinq(28745);

        try
        {
            var data = Encoding.UTF8.GetBytes(str_mcast_disc);

            // Sent three times against datagram loss; send errors are ignored and listening still
            // goes ahead.
            for (var t = 0; t < 3; t++)
            {
                discovery.Send(data, data.Length, reply_add);
            }
        }
        catch { }

        var discovery_close_handler = new System.Timers.Timer();
        discovery_close_handler.Interval = 2000;
        discovery_close_handler.AutoReset = false;
        discovery_close_handler.Enabled = true;
        discovery_close_handler.Elapsed += (sender, e) => { discovery.Close(); };

        // Collects replies until the 2000 ms timer closes the client: ObjectDisposedException or
        // any other non-socket error ends the loop, while a SocketException only skips that
        // datagram.
        while (true)
        {
            try
            {
                var top = await discovery.ReceiveAsync();
                var reply_text = Encoding.UTF8.GetString(top.Buffer);
                var compr = Regex.Match(reply_text, StringTable.ivguruvinq(29167));

                // A reply must match the pattern from StringTable.ivguruvinq(29167), and identical
                // reply texts are kept once.
                if (compr.Success && !answers.Contains(reply_text))
                {
                    answers.Add(reply_text);
                }
            }
            catch (ObjectDisposedException) { break; }
            catch (SocketException) { }
            catch (Exception) { break; }
        }

        mcast_rx.Close();

        return answers.ToArray();
    }
}
