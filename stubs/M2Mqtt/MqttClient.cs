// Stand-in for M2Mqtt's uPLibrary.Networking.M2Mqtt.MqttClient (not served by any registry for net48; MQTTnet 5,
// the served MQTT library, does not restore for net48). What 004's callers (MqttClientManager,
// MqttTransport, MqttChannel) use: a small MQTT 3.1.1 client over TCP, or over TLS with the caller's certificate
// callbacks. Connect/Subscribe/Unsubscribe wait for the broker's acknowledgement; Publish sends QoS 0, 1 or 2 and
// completes the acknowledgement flow in the background; MqttMsgPublishReceived is raised on the client's reader
// thread for each PUBLISH the broker delivers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Text;
using System.Threading;
using uPLibrary.Networking.M2Mqtt.Messages;

namespace uPLibrary.Networking.M2Mqtt
{
    public enum MqttSslProtocols
    {
        TLSv1_2
    }

    public class MqttClient
    {
        private const byte ProtocolLevel = 4; // MQTT 3.1.1
        private const ushort KeepAliveSeconds = 60;
        private const int AckTimeoutMs = 10000;

        private const byte CONNECT = 0x10, CONNACK = 0x20, PUBLISH = 0x30, PUBACK = 0x40, PUBREC = 0x50, PUBREL = 0x62,
            PUBCOMP = 0x70, SUBSCRIBE = 0x82, SUBACK = 0x90, UNSUBSCRIBE = 0xA2, UNSUBACK = 0xB0, PINGREQ = 0xC0,
            PINGRESP = 0xD0, DISCONNECT = 0xE0;

        private readonly string _host;
        private readonly int _port;
        private readonly bool _secure;
        private readonly MqttSslProtocols _sslProtocol;
        private readonly RemoteCertificateValidationCallback _validateServer;
        private readonly LocalCertificateSelectionCallback _selectClient;

        private readonly object _writeLock = new object();
        private readonly Dictionary<ushort, ManualResetEventSlim> _pendingAcks = new Dictionary<ushort, ManualResetEventSlim>();
        private TcpClient _tcp;
        private Stream _stream;
        private Thread _reader;
        private Timer _keepAlive;
        private int _nextId;
        private volatile bool _connected;

        public MqttClient(string brokerHostName, int brokerPort, bool secure, MqttSslProtocols sslProtocol,
            RemoteCertificateValidationCallback userCertificateValidationCallback,
            LocalCertificateSelectionCallback userCertificateSelectionCallback)
        {
            _host = brokerHostName;
            _port = brokerPort;
            _secure = secure;
            _sslProtocol = sslProtocol;
            _validateServer = userCertificateValidationCallback;
            _selectClient = userCertificateSelectionCallback;
        }

        /// <summary>Raised for each message the broker delivers on a subscribed topic.</summary>
        public event EventHandler<MqttMsgPublishEventArgs> MqttMsgPublishReceived;

        public bool IsConnected => _connected;

        /// <summary>
        /// Opens the connection (clean session) and returns the broker's CONNACK return code: 0 is accepted; any
        /// other value leaves the client disconnected. A username of null sends neither username nor password.
        /// </summary>
        public byte Connect(string clientId, string username, string password)
        {
            if (_connected) throw new InvalidOperationException("The client is already connected.");
            var tcp = new TcpClient();
            tcp.Connect(_host, _port);
            Stream stream = tcp.GetStream();
            try
            {
                if (_secure)
                {
                    var ssl = new SslStream(stream, false, _validateServer, _selectClient);
                    ssl.AuthenticateAsClient(_host, null, ToSslProtocols(_sslProtocol), false);
                    stream = ssl;
                }

                var body = new MemoryStream();
                WriteString(body, "MQTT");
                body.WriteByte(ProtocolLevel);
                byte flags = 0x02; // clean session
                if (username != null)
                {
                    flags |= 0x80;
                    if (password != null) flags |= 0x40;
                }
                body.WriteByte(flags);
                WriteUInt16(body, KeepAliveSeconds);
                WriteString(body, clientId ?? string.Empty);
                if (username != null)
                {
                    WriteString(body, username);
                    if (password != null) WriteString(body, password);
                }
                WritePacket(stream, CONNECT, body.ToArray());

                tcp.ReceiveTimeout = AckTimeoutMs;
                byte type;
                byte[] reply = ReadPacket(stream, out type);
                tcp.ReceiveTimeout = 0;
                if ((type & 0xF0) != CONNACK || reply.Length < 2) throw new IOException("The broker did not answer CONNECT with CONNACK.");
                if (reply[1] != 0)
                {
                    stream.Dispose();
                    tcp.Close();
                    return reply[1];
                }
            }
            catch
            {
                stream.Dispose();
                tcp.Close();
                throw;
            }

            _tcp = tcp;
            _stream = stream;
            _connected = true;
            _reader = new Thread(ReadLoop) { IsBackground = true, Name = "MqttClient reader " + clientId };
            _reader.Start();
            int period = KeepAliveSeconds * 1000 / 2;
            _keepAlive = new Timer(_ => Ping(), null, period, period);
            return 0;
        }

        /// <summary>Subscribes to the topics, each at its QoS, and waits for the SUBACK. Returns the message id.</summary>
        public ushort Subscribe(string[] topics, byte[] qosLevels)
        {
            if (topics == null || qosLevels == null || topics.Length == 0 || topics.Length != qosLevels.Length)
            {
                throw new ArgumentException("Each topic needs one QoS level.");
            }
            ushort id = NextId();
            var body = new MemoryStream();
            WriteUInt16(body, id);
            for (int i = 0; i < topics.Length; i++)
            {
                WriteString(body, topics[i]);
                body.WriteByte(qosLevels[i]);
            }
            SendAndWait(SUBSCRIBE, body.ToArray(), id);
            return id;
        }

        /// <summary>Unsubscribes from the topics and waits for the UNSUBACK. Returns the message id.</summary>
        public ushort Unsubscribe(string[] topics)
        {
            ushort id = NextId();
            var body = new MemoryStream();
            WriteUInt16(body, id);
            foreach (string topic in topics) WriteString(body, topic);
            SendAndWait(UNSUBSCRIBE, body.ToArray(), id);
            return id;
        }

        /// <summary>Publishes the message. Returns its message id (0 for QoS 0).</summary>
        public ushort Publish(string topic, byte[] message, byte qosLevel, bool retain)
        {
            if (qosLevel > 2) throw new ArgumentOutOfRangeException(nameof(qosLevel));
            ushort id = qosLevel > 0 ? NextId() : (ushort)0;
            var body = new MemoryStream();
            WriteString(body, topic);
            if (qosLevel > 0) WriteUInt16(body, id);
            if (message != null) body.Write(message, 0, message.Length);
            Send((byte)(PUBLISH | (qosLevel << 1) | (retain ? 1 : 0)), body.ToArray());
            return id;
        }

        public void Disconnect()
        {
            if (!_connected) return;
            try
            {
                Send(DISCONNECT, new byte[0]);
            }
            catch (IOException)
            {
            }
            Close();
        }

        private static SslProtocols ToSslProtocols(MqttSslProtocols protocol)
        {
            switch (protocol)
            {
                case MqttSslProtocols.TLSv1_2: return SslProtocols.Tls12;
                default: throw new ArgumentOutOfRangeException(nameof(protocol));
            }
        }

        private void Ping()
        {
            try
            {
                Send(PINGREQ, new byte[0]);
            }
            catch (IOException)
            {
                // The connection is closed; IsConnected already tells.
            }
        }

        private ushort NextId()
        {
            // Message ids run 1..65535; 0 is not allowed.
            return (ushort)((uint)Interlocked.Increment(ref _nextId) % 65535 + 1);
        }

        private void SendAndWait(byte type, byte[] body, ushort id)
        {
            var acked = new ManualResetEventSlim();
            lock (_pendingAcks) _pendingAcks[id] = acked;
            try
            {
                Send(type, body);
                // On the reader thread (a caller inside MqttMsgPublishReceived) the ack can't be read while waiting.
                if (Thread.CurrentThread == _reader) return;
                if (!acked.Wait(AckTimeoutMs) || !_connected)
                {
                    throw new IOException("The broker did not acknowledge the request.");
                }
            }
            finally
            {
                lock (_pendingAcks) _pendingAcks.Remove(id);
            }
        }

        private void Send(byte type, byte[] body)
        {
            Stream stream = _stream;
            if (!_connected || stream == null) throw new IOException("The client is not connected.");
            lock (_writeLock)
            {
                try
                {
                    WritePacket(stream, type, body);
                }
                catch (Exception e) when (e is IOException || e is ObjectDisposedException)
                {
                    Close();
                    throw new IOException("The connection to the broker was lost.", e);
                }
            }
        }

        private void ReadLoop()
        {
            try
            {
                while (_connected)
                {
                    byte type;
                    byte[] body = ReadPacket(_stream, out type);
                    switch (type & 0xF0)
                    {
                        case PUBLISH:
                            OnPublish(type, body);
                            break;
                        case PUBREC:
                            Send(PUBREL, new[] { body[0], body[1] });
                            break;
                        case PUBREL & 0xF0:
                            Send(PUBCOMP, new[] { body[0], body[1] });
                            break;
                        case SUBACK:
                        case UNSUBACK:
                            ushort id = (ushort)(body[0] << 8 | body[1]);
                            ManualResetEventSlim acked;
                            lock (_pendingAcks) _pendingAcks.TryGetValue(id, out acked);
                            acked?.Set();
                            break;
                        // PUBACK, PUBCOMP and PINGRESP end a flow that needs nothing more.
                    }
                }
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is SocketException)
            {
            }
            Close();
        }

        private void OnPublish(byte type, byte[] body)
        {
            int qos = (type >> 1) & 0x03;
            int topicLength = body[0] << 8 | body[1];
            string topic = Encoding.UTF8.GetString(body, 2, topicLength);
            int offset = 2 + topicLength;
            if (qos > 0)
            {
                byte[] id = { body[offset], body[offset + 1] };
                offset += 2;
                Send(qos == 1 ? PUBACK : PUBREC, id);
            }
            var message = new byte[body.Length - offset];
            Buffer.BlockCopy(body, offset, message, 0, message.Length);
            MqttMsgPublishReceived?.Invoke(this, new MqttMsgPublishEventArgs(topic, message, (byte)qos, (type & 0x01) != 0));
        }

        private void Close()
        {
            lock (_writeLock)
            {
                if (!_connected && _tcp == null) return;
                _connected = false;
                _keepAlive?.Dispose();
                _keepAlive = null;
                _stream?.Dispose();
                _tcp?.Close();
                _tcp = null;
            }
            lock (_pendingAcks)
            {
                foreach (ManualResetEventSlim acked in _pendingAcks.Values) acked.Set();
            }
        }

        private static void WritePacket(Stream stream, byte type, byte[] body)
        {
            var packet = new MemoryStream(body.Length + 5);
            packet.WriteByte(type);
            int length = body.Length;
            do
            {
                byte digit = (byte)(length % 128);
                length /= 128;
                if (length > 0) digit |= 0x80;
                packet.WriteByte(digit);
            } while (length > 0);
            packet.Write(body, 0, body.Length);
            stream.Write(packet.GetBuffer(), 0, (int)packet.Length);
            stream.Flush();
        }

        private static byte[] ReadPacket(Stream stream, out byte type)
        {
            type = ReadByte(stream);
            int length = 0, multiplier = 1;
            byte digit;
            do
            {
                digit = ReadByte(stream);
                length += (digit & 0x7F) * multiplier;
                multiplier *= 128;
            } while ((digit & 0x80) != 0);
            var body = new byte[length];
            int read = 0;
            while (read < length)
            {
                int n = stream.Read(body, read, length - read);
                if (n <= 0) throw new IOException("The broker closed the connection.");
                read += n;
            }
            return body;
        }

        private static byte ReadByte(Stream stream)
        {
            int b = stream.ReadByte();
            if (b < 0) throw new IOException("The broker closed the connection.");
            return (byte)b;
        }

        private static void WriteUInt16(Stream stream, ushort value)
        {
            stream.WriteByte((byte)(value >> 8));
            stream.WriteByte((byte)value);
        }

        private static void WriteString(Stream stream, string value)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(value);
            WriteUInt16(stream, (ushort)bytes.Length);
            stream.Write(bytes, 0, bytes.Length);
        }
    }
}
