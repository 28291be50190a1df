using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xunit;
using Xunit.Abstractions;

namespace Oblania.Tests
{
    public class Scratch
    {
        readonly ITestOutputHelper output;
        public Scratch(ITestOutputHelper output) { this.output = output; }

        [Fact]
        public async Task Disc()
        {
            using (DeviceStandIn standIn = new DeviceStandIn(0, "2A"))
            {
                standIn.Start();
                var session = new ControllerSession { DiscoveryAddress = "127.0.0.1" };
                for (int i = 0; i < 2; i++)
                {
                    var one = await session.DiscoverHubsAsync(CancellationToken.None, DiscoveryMode.Default);
                    output.WriteLine("seq " + string.Join(",", one.Select(h => h.SerialNumber + "@" + h.Address)));
                }
                var a = session.DiscoverHubsAsync(CancellationToken.None, DiscoveryMode.Default);
                var b = session.DiscoverHubsAsync(CancellationToken.None, DiscoveryMode.Default);
                await Task.WhenAll(a, b);
                output.WriteLine("par " + string.Join(",", a.Result.Concat(b.Result).Select(h => h.SerialNumber + "@" + h.Address)));
            }
        }
    }
}
