/*
 * Finds hubs by asking a cloud query API over HTTPS once from each active local IPv4 address.
 * DiscoverHubsAsync takes the addresses from GetLocalIPv4Addresses and starts one ProbeHubAsync
 * per address, then merges the hub lists. Each probe binds a TcpClient to its address, connects to
 * the host chosen by the shared endpoint field, wraps the stream in TLS, writes a raw HTTP GET and
 * parses the JSON body. SetEndpoint should run before discovery, because every probe reads
 * endpoint through GetHost.
 */
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Security;
using System.Text;
using System.Threading;
using System.Net.Sockets;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Linq;
using System.IO;
using System;
using System.Security.Cryptography.X509Certificates;
using Newtonsoft.Json;

class CloudHubDiscovery : HubDiscoveryBase
{
    /// <summary>
    /// Parses without regard to case; if the name does not parse, endpoint gets the enum's default
    /// value, and GetHost sends any value other than Production to the internal host.
    /// </summary>
    public void SetEndpoint(string endpointName)
    {
        Enum.TryParse(endpointName, true, out endpoint);
    }

    /// <summary>
    /// Yields lazily, so each enumeration reads the interfaces again. Loopback interfaces,
    /// interfaces that are not up, and non-IPv4 addresses are skipped.
    /// </summary>
    private IEnumerable<IPAddress> GetLocalIPv4Addresses()
    {
        NetworkInterface[] ni = NetworkInterface.GetAllNetworkInterfaces();
        foreach (NetworkInterface networkInterface in ni)
        {
            if (networkInterface.NetworkInterfaceType == NetworkInterfaceType.Loopback
                || networkInterface.OperationalStatus != OperationalStatus.Up)
            {
                continue;
            }
            var uuci = networkInterface.GetIPProperties().UnicastAddresses;
            foreach (var unicastIpAddressInformation in uuci)
            {
                if (unicastIpAddressInformation.Address.AddressFamily != AddressFamily.InterNetwork)
                {
                    continue;
                }
                yield return unicastIpAddressInformation.Address;
            }
        }
    }

    private string GetHost()
    {
        switch (endpoint)
        {
            case Oblania.Sync.Endpoint.Production:
                return "my.hub-cloud.example";
            case Oblania.Sync.Endpoint.Staging:
            default:
                return "internal-my.hub-cloud.example";
        }
    }
    private int GetPort()
    {
        return 443;
    }
    private string GetQueryUrl()
    {
        return string.Format("https://{0}/api/n4/v1/query", GetHost());
    }

    /// <summary>
    /// Probes run in parallel, one per local address. ProbeHubAsync catches its own exceptions and
    /// returns an empty list instead, so one failed interface only adds nothing to the merged
    /// result.
    /// </summary>
    public async Task<IEnumerable<HubInfo>> DiscoverHubsAsync(CancellationToken tokensource, Guid[] installation_ids)
    {
        var ip_enumerable = GetLocalIPv4Addresses();
        var tasks = ip_enumerable.Select(e => ProbeHubAsync(e, tokensource, installation_ids));
        // Materialising here starts every probe once; reading Result after WhenAll then returns
        // completed values without blocking.
        var tasks_array = tasks.ToArray();
        await Task.WhenAll (tasks_array);
        return tasks_array.SelectMany(e => e.Result);
    }

    private async Task<IEnumerable<HubInfo>> ProbeHubAsync(
        IPAddress local_address, CancellationToken tokensource,
        Guid[] installation_ids)
    {
        try
        {
            TcpClient client = null;
            System.Net.Security.SslStream sslStream = null;
            Stream readStream = null;
            try
            {
                // Port 0 lets the OS pick the local port, while the bound address fixes which
                // interface the connection leaves from.
                client = new TcpClient(new IPEndPoint(local_address, 0));
                var connection_future = client.ConnectAsync(GetHost(), GetPort());
                var timeoutFuture = Task.Delay(10000);
                
                // WhenAny does not cancel the losing connect; the finally block closes the client
                // either way.
                var winning_task = await Task.WhenAny(connection_future, timeoutFuture);
                if(connection_future.IsCompleted == false)
                    throw new Exception("connection timeout!");
                if (connection_future.IsFaulted)
                {
                    // Throwing the first inner exception makes the logged message name the socket
                    // error rather than the AggregateException wrapper.
                    if (connection_future.Exception.InnerExceptions.Any())
                        throw connection_future.Exception.InnerExceptions.First();
                    throw connection_future.Exception;
                }
                readStream = client.GetStream();
                if (GetPort() == 443)
                {
                    // The inner stream is left open here; client.Close in the finally block ends
                    // the connection.
                    sslStream = new
         System.Net.Security.SslStream(readStream, true);
        
                    // Accepts only TLS 1.2, sends no client certificate and skips the revocation
                    // check; the handshake gets 5 seconds.
                    connection_future = sslStream.AuthenticateAsClientAsync(GetHost(), new
         X509CertificateCollection(), System.Security.Authentication.SslProtocols.Tls12,
         false);
        
                    timeoutFuture = Task.Delay(5000);

                    winning_task = await Task.WhenAny(connection_future, timeoutFuture);
                    if(connection_future.IsCompleted == false)
                        throw new Exception("unable to connect");
                    if (connection_future.IsFaulted)
                    {
                        if (connection_future.Exception.InnerExceptions.Any())
                            throw connection_future.Exception.InnerExceptions.First();
                        throw connection_future.Exception;
                    }
                    readStream = sslStream;
                }
                string get_params;
                if (installation_ids != null)
                {
                    // For ids a and b the query becomes "?installation_ids=a,b"; a single id a
                    // gives "?installation_id=a".
                    if (installation_ids.Length != 1)
                    {
                        get_params = "?installation_ids=" + installation_ids.Select(e => e.ToString()).Aggregate((e, f) => e + "," + f).Trim(',');
                    }
                    else
                    {
                        get_params = "?installation_id=" + installation_ids.First().ToString();
                    }
                }
                else
                {
                    get_params = "";
                }

                var get_path = string.Format("/api/n4/v1/query{0}", get_params);
                // With "Connection: close" the server ends the stream after its reply, which is
                // what lets ReadToEndAsync finish.
                var request = Encoding.UTF8.GetBytes(string.Format("GET {0} HTTP/1.1\r\nConnection: close\r\nHost: {1}\r\n\r\n", get_path, GetHost()));
                await readStream.WriteAsync(request, 0, request.Length);
           
                using (var sr = new StreamReader(readStream))
                {
                    var readTask = await sr.ReadToEndAsync();
                    var response_string = readTask;
                    // The status line and headers are skipped by starting at the first occurrence
                    // of {"success in the raw reply.
                    var indexOf = response_string.IndexOf("{\"success");
                    response_string = response_string.Substring(indexOf);
                    // Replace makes the serializer build new collections rather than add to ones
                    // the constructor already created.
                    var response = JsonConvert.DeserializeObject<ApiResponse<List<HubInfo>>>(response_string, new JsonSerializerSettings
                    {
                        ObjectCreationHandling =  ObjectCreationHandling.Replace
                    });
        
                    // Only when response.dqwugfmocz is true is response.dqwugfmodb returned;
                    // otherwise control falls through to the empty list.
                    if (response.dqwugfmocz)
                    {
                        Console.WriteLine("Cloud discovery from interface {0} found {1} hubs", local_address, response.dqwugfmodb.Count);
                        
        
                        return response.dqwugfmodb;
                    }
                }
            }
            finally
            {
                if (client != null)
                    client.Close();

                if (sslStream != null)
                {
                    sslStream.Close();
                }
            }
        }
        catch (Exception e)
        {
            // Logs any failure for this interface, including timeouts, and the method then returns
            // an empty list.
            Console.WriteLine("Cloud discovery from interface {0} failed with exception {1}", local_address, e.Message);
        }
        return new List<HubInfo>();
    }
    
    /// <summary>
    /// Production until SetEndpoint assigns another value.
    /// </summary>
    Oblania.Sync.Endpoint endpoint = Oblania.Sync.Endpoint.Production;
}
