using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using uPLibrary.Networking.M2Mqtt;
using uPLibrary.Networking.M2Mqtt.Messages;
using Xunit;

namespace Oblania.Tests.Stubs
{
    /// <summary>The M2Mqtt stand-in against Debian's mosquitto, started here on 127.0.0.1 on a free port.</summary>
    public class MqttClientTests
    {
        [Fact]
        public void PublishReachesAnotherClientSubscribedToTheTopic()
        {
            using (var broker = new Mosquitto(tls: false))
            {
                RoundTrip(broker, secure: false, validate: null);
            }
        }

        [Fact]
        public void ConnectsOverTlsCheckingTheBrokerCertificateWithTheCallersCallback()
        {
            using (var broker = new Mosquitto(tls: true))
            {
                int checks = 0;
                RoundTrip(broker, secure: true, validate: (s, cert, chain, errors) =>
                {
                    Interlocked.Increment(ref checks);
                    return new X509Certificate2(cert).Thumbprint == broker.Certificate.Thumbprint;
                });
                Assert.True(checks >= 2);

                // A callback that refuses the certificate refuses the connection.
                var refused = new MqttClient("127.0.0.1", broker.Port, true, MqttSslProtocols.TLSv1_2, (s, c, ch, e) => false, null);
                Assert.ThrowsAny<Exception>(() => refused.Connect("refused", null, null));
                Assert.False(refused.IsConnected);
            }
        }

        private static void RoundTrip(Mosquitto broker, bool secure, System.Net.Security.RemoteCertificateValidationCallback validate)
        {
            var subscriber = new MqttClient("127.0.0.1", broker.Port, secure, MqttSslProtocols.TLSv1_2, validate, null);
            var publisher = new MqttClient("127.0.0.1", broker.Port, secure, MqttSslProtocols.TLSv1_2, validate, null);
            MqttMsgPublishEventArgs received = null;
            var arrived = new ManualResetEventSlim();
            subscriber.MqttMsgPublishReceived += (s, e) => { received = e; arrived.Set(); };

            Assert.Equal(0, subscriber.Connect("sub-" + Guid.NewGuid().ToString("N"), "NoWill", "device_name"));
            Assert.Equal(0, publisher.Connect("pub-" + Guid.NewGuid().ToString("N"), null, null));
            Assert.True(subscriber.IsConnected);
            subscriber.Subscribe(new[] { "base/Ketranet/responses/#" }, new byte[1]);

            var payload = new byte[300]; // longer than 127 bytes: a two-byte remaining length
            new Random(7).NextBytes(payload);
            publisher.Publish("base/Ketranet/responses/42", payload, MqttMsgBase.QOS_LEVEL_AT_LEAST_ONCE, false);

            Assert.True(arrived.Wait(5000), "no message arrived");
            Assert.Equal("base/Ketranet/responses/42", received.Topic);
            Assert.Equal(payload, received.Message);

            // After Unsubscribe the topic delivers nothing more.
            arrived.Reset();
            subscriber.Unsubscribe(new[] { "base/Ketranet/responses/#" });
            publisher.Publish("base/Ketranet/responses/43", payload, 0, false);
            Assert.False(arrived.Wait(500));

            publisher.Disconnect();
            subscriber.Disconnect();
            Assert.False(subscriber.IsConnected);
        }

        private sealed class Mosquitto : IDisposable
        {
            private readonly string _dir = Path.Combine(Path.GetTempPath(), "mosq-" + Guid.NewGuid().ToString("N"));
            private readonly Process _process;

            public int Port { get; }

            public X509Certificate2 Certificate { get; }

            public Mosquitto(bool tls)
            {
                Directory.CreateDirectory(_dir);
                Port = Loopback.FreePort();
                var conf = new StringBuilder();
                conf.AppendLine("listener " + Port + " 127.0.0.1").AppendLine("allow_anonymous true");
                if (tls)
                {
                    Run("openssl", "req -x509 -newkey rsa:2048 -nodes -days 2 -subj /CN=127.0.0.1 -keyout server.key -out server.crt");
                    Run("chmod", "644 server.key"); // mosquitto started as root reads it as the user mosquitto
                    Certificate = new X509Certificate2(Path.Combine(_dir, "server.crt"));
                    conf.AppendLine("certfile " + Path.Combine(_dir, "server.crt")).AppendLine("keyfile " + Path.Combine(_dir, "server.key"));
                }
                File.WriteAllText(Path.Combine(_dir, "mosquitto.conf"), conf.ToString());
                _process = Process.Start(new ProcessStartInfo("/usr/sbin/mosquitto", "-c " + Path.Combine(_dir, "mosquitto.conf"))
                {
                    UseShellExecute = false, RedirectStandardError = true, RedirectStandardOutput = true, WorkingDirectory = _dir,
                });
                for (int i = 0; i < 100; i++)
                {
                    try
                    {
                        using (var probe = new TcpClient()) { probe.Connect(IPAddress.Loopback, Port); return; }
                    }
                    catch (SocketException)
                    {
                        Thread.Sleep(50);
                    }
                }
                throw new InvalidOperationException("mosquitto did not start: " + _process.StandardError.ReadToEnd());
            }

            private void Run(string file, string args)
            {
                var p = Process.Start(new ProcessStartInfo(file, args)
                {
                    UseShellExecute = false, RedirectStandardError = true, RedirectStandardOutput = true, WorkingDirectory = _dir,
                });
                p.StandardError.ReadToEnd();
                p.WaitForExit();
                Assert.Equal(0, p.ExitCode);
            }

            public void Dispose()
            {
                if (!_process.HasExited) _process.Kill();
                _process.WaitForExit();
                Directory.Delete(_dir, true);
            }
        }
    }
}
