using System.Net;
using System.Net.Sockets;

namespace Oblania.Tests
{
    /// <summary>
    /// A free TCP port on 127.0.0.1, for a server a test starts there.
    /// </summary>
    internal static class Loopback
    {
        internal static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }
    }
}
