using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace Oblania.Tests.Part011_014
{
    // 006's RackController switches the power of a test rack's pallets through the rack
    // controller's JSON API; here a controller on 127.0.0.1 keeps its configuration and each
    // pallet's state as it is sent them.
    public class RackControllerTests
    {
        private class ControllerOnLoopback
        {
            public readonly HttpListener Listener = new HttpListener();
            public readonly int Port;
            public string Config = "{\"description\":\"Bench\",\"rackID\":\"R1\",\"pallets\":[{\"palletID\":\"R1:3\",\"gpio\":3,\"inverted\":0},{\"palletID\":\"R1:5\",\"gpio\":5,\"inverted\":0}]}";
            public readonly Dictionary<string, string> States = new Dictionary<string, string>();
            public int ConfigErrors;

            public ControllerOnLoopback()
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                Port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                Listener.Prefixes.Add("http://127.0.0.1:" + Port + "/");
                Listener.Start();
                Task.Run(() => Serve());
            }

            private void Serve()
            {
                while (Listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = Listener.GetContext(); } catch (HttpListenerException) { return; } catch (System.ObjectDisposedException) { return; }
                    string pallet = context.Request.QueryString["p"];
                    string reply = "";
                    if (context.Request.HttpMethod == "POST")
                    {
                        string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                        if (pallet == null) Config = body; else States[pallet] = body;
                    }
                    else if (pallet == null && ConfigErrors > 0)
                    {
                        ConfigErrors--;
                        context.Response.StatusCode = 500;
                    }
                    else
                    {
                        reply = pallet == null ? Config : (States.ContainsKey(pallet) ? States[pallet] : "{\"state\":0}");
                    }
                    byte[] data = Encoding.UTF8.GetBytes(reply);
                    context.Response.ContentType = "application/json";
                    context.Response.OutputStream.Write(data, 0, data.Length);
                    context.Response.Close();
                }
            }
        }

        [Fact]
        public void APalletIsSwitchedByItsPositionInTheControllersConfiguration()
        {
            var controller = new ControllerOnLoopback();
            try
            {
                var rack = new RackController("Bench rack", "127.0.0.1:" + controller.Port);
                Assert.False(rack.GetPalletState("r1:5"));
                Assert.Equal(new[] { "R1:3", "R1:5" }, rack.PalletIds);
                Assert.Equal("R1", rack.RackId);

                rack.SetPalletState("R1:5", true);
                Assert.Equal("{\"state\":1}", controller.States["1"]);
                Assert.True(rack.GetPalletState("R1:5"));
                Assert.False(rack.GetPalletState("R1:3"));
                Assert.Throws<System.Exception>(() => rack.SetPalletState("R2:3", true));

                // New pallets are added for the header pins no pallet uses yet, and read back.
                rack.AddPallets("R1");
                Assert.Equal(17, rack.PalletIds.Length);
                Assert.Equal("R1:7", rack.PalletIds[2]);
            }
            finally
            {
                controller.Listener.Close();
            }
        }

        // A controller that answers its first configuration request with an error (still starting up) is asked again.
        [Fact]
        public void TheConfigurationIsFetchedAgainAfterTheControllerAnswersWithAnError()
        {
            var controller = new ControllerOnLoopback { ConfigErrors = 1 };
            try
            {
                var rack = new RackController("Bench rack", "127.0.0.1:" + controller.Port);
                Assert.False(rack.GetPalletState("R1:3"));
                Assert.Equal("R1", rack.RackId);
                Assert.Equal(0, controller.ConfigErrors);
            }
            finally
            {
                controller.Listener.Close();
            }
        }
    }
}
