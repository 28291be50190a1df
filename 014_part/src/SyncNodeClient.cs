using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

using Oblania.Sync;

using Newtonsoft.Json;

internal class SyncNodeClient
  : SyncClientBase
{
    Endpoint endpoint = Endpoint.Production;

    public void SetEndpoint(string endpointName) {
        // Case-insensitive. On a name that does not parse, TryParse still writes the enum's
        // default value into the field, so the previous endpoint is not kept.
        Enum.TryParse<Endpoint>(
            endpointName,
            true,
            out this.endpoint);
    }

    /// <summary>
    /// Only interfaces that are up and not loopback are used, and only their IPv4 unicast
    /// addresses, so each address gets its own query.
    /// </summary>
    IEnumerable<IPAddress> GetLocalAddresses() {
        foreach (var iface in NetworkInterface.GetAllNetworkInterfaces()) {
            if (iface.NetworkInterfaceType == NetworkInterfaceType.Loopback ||
                iface.OperationalStatus != OperationalStatus.Up) {
                continue;
            }

            foreach (var address in iface.GetIPProperties().UnicastAddresses) {
                if (address.Address.AddressFamily != AddressFamily.InterNetwork)
                    continue;

                yield return address.Address;
            }
        }
    }

    string GetHost() {
        switch (this.endpoint) {
            case Endpoint.Development: return "dev.tornenix.io";
            case Endpoint.Production: return "app.oblania.io";
            default: return "dev.tornenix.io";
        }
    }

    int GetPort() { return 443; }

    /// <summary>
    /// One query per local address runs in parallel. With no usable interfaces the result is empty.
    /// </summary>
    public async Task<IEnumerable<NodeRecord>> QueryAllNodesAsync(CancellationToken cancellationToken, Guid[] ids) {
        var tasks = this.GetLocalAddresses().Select(address =>
            this.QueryHostAsync(address, cancellationToken, ids)).ToArray();

        await Task.WhenAll(tasks);

        // QueryHostAsync catches all of its own exceptions, so no task faults and reading Result
        // here does not throw.
        return tasks.SelectMany(GetTaskResult);
    }

    static IEnumerable<NodeRecord> GetTaskResult(Task<IEnumerable<NodeRecord>> task) {
        return task.Result;
    }

    async Task<IEnumerable<NodeRecord>> QueryHostAsync(IPAddress address, CancellationToken cancellationToken, Guid[] ids) {
        TcpClient client = null;
        SslStream clientStream = null;

        try {
            // Binding to the interface's address with port 0 makes the connection leave through
            // that interface on an OS-chosen port.
            client = new TcpClient(new IPEndPoint(address, 0));

            var connectionTask = client.ConnectAsync(
                this.GetHost(),
                this.GetPort());
            // WhenAny does not cancel the losing connect. The finally block closes the client,
            // which ends a connect that is still pending.
            var connectionTimeout = Task.Delay(10000);
            await Task.WhenAny(connectionTask, connectionTimeout);
            if (!connectionTask.IsCompleted) {
                throw new Exception("The connection timed out.");
            } else if (connectionTask.IsFaulted) {
                // Rethrowing the first inner exception logs the socket error message instead of
                // the AggregateException wrapper.
                if (connectionTask.Exception.InnerExceptions.Any())
                    throw connectionTask.Exception.InnerExceptions.First();
                else
                    throw connectionTask.Exception;
            }

            var networkStream = client.GetStream();
            Stream dataStream = networkStream;

            if (this.GetPort() == 443) {
                // leaveInnerStreamOpen is true, so the socket is released by client.Close in the
                // finally block, not by closing the SslStream.
                dataStream = clientStream = new SslStream(
                    networkStream,
                    true,
                    ValidateCertificate);

                var authenticationTask = clientStream.AuthenticateAsClientAsync(
                    this.GetHost(),
                    new X509CertificateCollection(),
                    SslProtocols.Tls12,
                    false);
                var authenticationTimeout = Task.Delay(5000);
                await Task.WhenAny(authenticationTask, authenticationTimeout);
                if (!authenticationTask.IsCompleted) {
                    throw new Exception("The SSL authentication timed out.");
                }
            }

            var ccspecification = "";
            if (ids != null) {
                // Several ids are joined with commas, for example two ids give
                // "specificdeviceids=<id1>,<id2>". An empty array makes Aggregate throw, and the
                // query returns an empty list.
                if (ids.Length != 1) {
                    ccspecification =
                        "specificdeviceids=" + ids.Select(FormatId)
                            .Aggregate(JoinIds)
                            .Trim(',');
                }
                else
                {
                    ccspecification =
                        "specificdroneid=" +
                        ids.First()
                            .ToString();
                }
            }
            ccspecification =
                string.Format(
                    "/api/n4/v1/query?{0}",
                    ccspecification);

            var content = Encoding.UTF8.GetBytes(
                string.Format(
                    "GET {0} HTTP/1.1\r\nHost: {1}\r\nAccept: */*\r\nConnection: close\r\n\r\n",
                    ccspecification,
                    this.GetHost()));
            await dataStream.WriteAsync(
                content,
                0,
                content.Length);

            using (var responseReader = new StreamReader(dataStream)) {
                var response = await responseReader.ReadToEndAsync();
                // The status line and headers are skipped by cutting at the first brace. If the
                // reply has no brace, Substring throws and the query returns an empty list.
                response = response.Substring(response.IndexOf("{"));

                var settings = new JsonSerializerSettings();

                // Force arrays to not merge.
                settings.ObjectCreationHandling = ObjectCreationHandling.Replace;

                var responseObject = JsonConvert.DeserializeObject<ApiResponse2<List<NodeRecord>>>(response, settings);

                if (responseObject.quqsnwgjsf)
                {
                    Console.WriteLine("Received {1} rooms from {0}", address, responseObject.quqsnwgjsh.Count);

                    return responseObject.quqsnwgjsh;
                }
            }
        } catch (Exception ex) {
            Console.WriteLine("Failed to query {0}: {1}", address, ex.Message);
        }
        finally {
            if (client != null)
                client.Close();
            if (clientStream != null)
                clientStream.Close();
        }

        // Reached after any failure or when the response flag is false, so callers always get a
        // list and never null.
        return new List<NodeRecord>();
    }

    static bool ValidateCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors) { return sslPolicyErrors == SslPolicyErrors.None; }

    static string FormatId(Guid id) { return id.ToString(); }
    static string JoinIds(string first, string second) { return first + "," + second; }
}
