/*
 * Finds devices on the local network over UDP. It builds a list of target addresses, sends each a
 * short probe and, for three seconds, collects JSON replies as connection settings. GetAllHosts
 * picks the targets, and FetchBatchesAsync runs one QueryHost per target in parallel and merges
 * the results. QueryHost passes each datagram it receives through GetCommunity, which filters with
 * IsJsonResponse.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Net;
using System.Net.Sockets;
using Newtonsoft.Json;
using System.Timers;

public class DeviceDiscovery : IBatchSource
{
    private string host;
    private bool isBroadcastAddress;

    /// <summary>
    /// With no host, every local IPv4 address is probed by broadcast. With a host and
    /// isBroadcastAddress false, each address from .1 to .254 that shares the host's first three
    /// parts is probed directly.
    /// </summary>
    public DeviceDiscovery(string host = null, bool isBroadcastAddress = true)
    {
        this.host = host;
        this.isBroadcastAddress = isBroadcastAddress;
    }

    /// <summary>
    /// Each pair holds an address and whether to broadcast to it.
    /// </summary>
    private IEnumerable<KeyValuePair<string, bool>> GetAllHosts()
    {
        List<KeyValuePair<string, bool>> ret = new List<KeyValuePair<string, bool>>();

        //can't search hosts on a specific interface right now.
        if (host == null)
        {
            // With a null host, the IPv4 addresses the local host name resolves to are kept and
            // flagged for broadcast, and other address families are dropped.
            var hostEntry = Dns.GetHostEntry(Dns.GetHostName());
            foreach (var ip in hostEntry.AddressList)
            {
                if (ip.AddressFamily == AddressFamily.InterNetwork)
                {
                    ret.Add(new KeyValuePair<string, bool>(ip.ToString(), true));
                }
            }
        }
        else
        {
            //check to see if this is an IP we already know, or if it's part of the larger subnet that we want to explicitly target
            if (isBroadcastAddress)
            {
                ret.Add(new KeyValuePair<string, bool>(host, isBroadcastAddress));
            }
            else
            {
                var octets = host.Split('.');
                if (octets.Length == 4)
                {
                    string hostNoLastOctet = "";
                    for (int i = 0; i < (octets.Length - 1); i++) { hostNoLastOctet = hostNoLastOctet + octets[i] + "."; }

                    for (int i = 1; i <= 254; i++)
                    {
                        string thisHost = hostNoLastOctet + i;
                        ret.Add(new KeyValuePair<string, bool>(thisHost, isBroadcastAddress));
                    }
                }
            }
        }

        return ret;
    }

    public async Task<IEnumerable<ConnectionSettings>> FetchBatchesAsync()
    {
        List<Task<IEnumerable<ConnectionSettings>>> searchers = new List<Task<IEnumerable<ConnectionSettings>>>();

        // Every query starts before any is awaited, so their three-second listening windows
        // overlap instead of adding up.
        foreach (var kvp in GetAllHosts())
        {
            searchers.Add(QueryHost(kvp.Key, kvp.Value));                
        }
        await Task.WhenAll(searchers);

        var ret = new List<ConnectionSettings>();

        // Results keep target order, and duplicates are removed only within one target, so a
        // device heard through two targets appears twice.
        foreach (var searcher in searchers)
        {
            ret.AddRange(searcher.Result);
        }

        return ret;
    }

    private async Task<IEnumerable<ConnectionSettings>> QueryHost(string host, bool isBroadcastAddress)
    {
        var ret = new List<ConnectionSettings>();
        string broadcastAddr = null;

        //okay, this is where it gets nasty and annoying b/c different platforms (Linux) seem
        //to have a hard time binding to a subnet's true broadcast address which we don't know in all circumstances
        if(isBroadcastAddress == true)
        {
            var octets = host.Split('.');

            //if we're a 4-octet IP address, then we."should" be able to just assume the broadcast address is the host + .255
            if (octets.Length == 4)
            {
               broadcastAddr = "";
               for (int i = 0; i < (octets.Length - 1); i++) { broadcastAddr = broadcastAddr + octets[i] + "."; }
               broadcastAddr = broadcastAddr + "255";
            }
        } else
        {
            broadcastAddr = host;
        }

        if(broadcastAddr != null)
        {
            var udpClient = new UdpClient();
            udpClient.EnableBroadcast = isBroadcastAddress;

            byte[] datagram = new byte[1];
            datagram[0] = 43;

            // The probe goes out three times to port 10000, and replies are read back on this same
            // client.
            for (int i = 0; i < 3; i++)
            {
                udpClient.Send(datagram, 1, broadcastAddr, 10000);
            }

            // The one-shot timer closes the client after 3000 ms, and that close is the only way
            // out of the receive loop below.
            var aTimer = new System.Timers.Timer();

            aTimer.Interval = 3000;
            aTimer.AutoReset = false;
            aTimer.Enabled = true;

            aTimer.Elapsed += (Object source, ElapsedEventArgs e) => {
                udpClient.Close();
             };

            // Whichever exception the close raises in the pending ReceiveAsync, its message is
            // printed and the replies gathered so far are returned.
            try
            {

                while (true)
                {
                    var receipt = await udpClient.ReceiveAsync();

                    var recvCommunity = GetCommunity(receipt);

                    // A reply is skipped when it isn't JSON with an sn value, or when it repeats a
                    // label already kept.
                    if (recvCommunity != null && ret.All(c => c.Label != recvCommunity.Label))
                    {
                        ret.Add(recvCommunity);
                    }
                }
            } catch (ObjectDisposedException ex)
            {
                Console.WriteLine(ex.Message);
            } catch (SocketException ex)
            {
                Console.WriteLine(ex.Message);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
        return ret;
    }

    public static bool IsJsonResponse(string message)
    {
        // Only text that, once trimmed, starts and ends with braces or with brackets is parsed.
        // "OK" returns false without a parse, and any parse exception also gives false.
        message = message.Trim();
        bool ret;
        if ((message.StartsWith("{") && message.EndsWith("}")) || //For object
            (message.StartsWith("[") && message.EndsWith("]"))) //For array
        {
            try
            {
                //parse the string to see if it's actually json
                var obj = JsonConvert.DeserializeObject(message);
                ret = true;
            }
            catch
            {
                ret = false;
            }
        }
        else
        {
            ret = false;
        }
        return ret;
    }

    private static ConnectionSettings GetCommunity(UdpReceiveResult receipt)
    {
        // The result carries the sender's IP as Address and the JSON sn field as Label. It is null
        // when the reply isn't JSON or has no sn.
        string msg = Encoding.ASCII.GetString(receipt.Buffer);

        Console.WriteLine(msg);

        ConnectionSettings ret = null;

        if (DeviceDiscovery.IsJsonResponse(msg))
        {
            dynamic community = JsonConvert.DeserializeObject(msg);
            ret = new ConnectionSettings
            {
                Address = receipt.RemoteEndPoint.Address.ToString(),
                Label = community.sn
            };

            if (community.sn == null)
            {
                return null;
            }
        }

        return ret;
    }
}
