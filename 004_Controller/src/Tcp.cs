/*
 * A TLS client transport over TCP: it opens a TcpClient, wraps it in an SslStream whose server
 * chain is checked against two embedded certificates, and frames outgoing data as 4-byte headers
 * plus payload, wrapped in packets that carry a 16-byte key. A long-running listener task waits
 * for the first connection, then reads 4-byte headers in a loop and raises acknowledgement or
 * received-frame events, reconnecting when the stream is no longer readable. Connection state
 * (TcpConnection, SecureStream, _prevConnection) is shared by callers and the listener and is
 * changed under _instanceLockObj. Subclasses supply the packet builders; DeviceSocketClient fixes
 * the port.
 */
using System;
using System.Threading.Tasks;
using System.Net.Sockets;
using Oblania.Utils;
using Oblania.Types;
using System.Net.Security;
using System.Linq;
using System.Collections.Generic;
using System.Threading;
using System.Security.Cryptography.X509Certificates;
using System.Security.Authentication;

/// <summary>
/// Subclasses decide how frames are wrapped with the key and what happens on acknowledgement;
/// everything else, including reconnects, lives here.
/// </summary>
public abstract class SecureTcpConnection : NetConnection
{
    protected TcpClient TcpConnection;
    protected SslStream SecureStream;
    protected string Host;
    protected int Port;
    private Task _tcpListenTask;
    private readonly byte[] _authKey;
    /// <summary>
    /// Set only after the TLS handshake succeeds; connect code skips when it is true and
    /// CloseConnections tears down only when it is true, so both are idempotent.
    /// </summary>
    private bool _prevConnection;
    private string _hostCertName;
    private bool _customCert;
    private string _peer;
    /// <summary>
    /// Cleared by Close to end the listener loop; the listener sets it back to true as it exits so
    /// a later Open can start a new listener.
    /// </summary>
    private bool _connectionAlive = true;

    /// <summary>
    /// CopyCmd is the opcode written into every outgoing frame header and marks incoming data
    /// frames; AckCmd marks incoming acknowledgements.
    /// </summary>
    const byte   CopyCmd    = 0xCF;
    const byte   AckCmd     = 0xAB;
    /// <summary>
    /// Number of write attempts in WriteToCertificatedConnection, with a close and reconnect
    /// between them.
    /// </summary>
    const int    MaxRetries = 2;

    private readonly object _instanceLockObj;

    protected abstract OutboundPacket BuildCommandPacket(HidPacket frame, LinkFrame link, byte[] authKey);
    protected abstract OutboundPacket BuildQueryPacket(int numCopies, int copyLength, byte[] authKey);
    protected abstract void HandleAcknowledgement(ushort sequenceNum);

    public string HostName => Host;

    public string ExpectedCommonName
    {
        get { return _hostCertName; }
        set { _hostCertName = value; }
    }

    public bool StrictValidation
    {
        get { return _customCert; }
        set { _customCert = value; }
    }

    public string PeerSubject
    {
        get { return _peer; }
        private set { _peer = value; }
    }

    public SecureTcpConnection(string ip, int port, byte[] authKey)
    {
        Host     = ip;
        Port     = port;
        _authKey = authKey;
        _instanceLockObj = new object();

        // Checked after the fields are assigned; a null key fails here with a
        // NullReferenceException instead.
        if (_authKey.Length != 16)
        {
            throw new Exception(StringTable.Resolve(17800));
        }
    }

    //  This method is called by the SSL stream to check
    //  Oblania's software and root certificates for validity.
    public bool ValidateServerCertificate( object sender,
        X509Certificate certificate,
        X509Chain certificateChain,
        SslPolicyErrors policyErrors)
    {
        Logger.Instance.Write(StringTable.Resolve(27723), new object[] { certificate.Subject }); // Device Cert Displayed for
        PeerSubject = certificate.Subject;

        // The callback ignores policyErrors and builds its own chain, with both embedded
        // certificates added as extra material and unknown authorities allowed so the embedded
        // root can end the chain.
        var chain = new X509Chain();
        chain.ChainPolicy.ExtraStore.Add(OblaniaRootCertificate);
        chain.ChainPolicy.ExtraStore.Add(OblaniaReferenceCertificate);

        chain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
        chain.ChainPolicy.VerificationFlags = X509VerificationFlags.AllowUnknownCertificateAuthority;


        if (!chain.Build(certificate as X509Certificate2))
            return false;

        // Required Cert is Always Root
        bool rootFound = false;

        // Required CN matches the expected host name, when one is set
        bool hostFound = ExpectedCommonName == null;
        // UnNotFound is set when the embedded reference certificate appears in the chain, UnFound
        // when any subject contains the resolved text; the non-strict path needs both.
        bool UnNotFound = false;
        bool UnFound = false;

        //Ensure known root cert
        foreach (var elt in chain.ChainElements)
        {
            // Matches by exact raw bytes, so a different certificate with the same subject does
            // not count.
            if (elt.Certificate.RawData.SequenceEqual(OblaniaRootCertificate.RawData))
            {
                rootFound = true;
            }
            // The formatted name is a substring test on every chain element, not only the server's
            // own certificate.
            if (ExpectedCommonName != null &&
                elt.Certificate.SubjectName.Name.Contains(string.Format(StringTable.Resolve(27808), ExpectedCommonName)))
            {
                hostFound = true;
            }

            if (elt.Certificate.RawData.SequenceEqual(OblaniaReferenceCertificate.RawData))
            {
                UnNotFound = true;
            }
            if (elt.Certificate.SubjectName.Name.Contains(StringTable.Resolve(27831)))
            {
                UnFound = true;
            }

        }

        // Root plus host match is accepted whatever StrictValidation says; with ExpectedCommonName
        // null, hostFound starts true and the root alone suffices.
        if (rootFound)
        {
            if(hostFound)
                return true;
        }

        // When StrictValidation is false, a chain holding the reference certificate and a subject
        // with the resolved text is also accepted, even without the root.
        if (!StrictValidation)
        {
            if (UnNotFound)
            {
                if (UnFound)
                    return true;

            }
        }
    
       // Nothing found
       return false;
    }

    public override void Open()
    {
        try
        {
            // The listener starts before the connection exists and polls every 100 ms until
            // _prevConnection becomes true.
            _tcpListenTask = new Task(TcpListen, TaskCreationOptions.LongRunning);
            _tcpListenTask.Start();
            InitiateClient();
        }
        catch (Exception e)
        {
            Logger.Instance.Write(StringTable.Resolve(27778) + e.Message, new object[0]);
            throw e;
        }
    }
   
    /// <summary>
    /// Same as Open, but the connect path it awaits does not take _instanceLockObj.
    /// </summary>
    public override async Task OpenAsync()
    {
        try
        {
            _tcpListenTask = new Task(TcpListen, TaskCreationOptions.LongRunning);
            _tcpListenTask.Start();
            await InitiateClientAsync();
        }
        catch (Exception e)
        {
            Logger.Instance.Write(StringTable.Resolve(27778) + e.Message, new object[0]);
            throw e;
        }
    }

    private SslStream CreateClientSsl()
    {
        // leaveInnerStreamOpen is true, so disposing the SslStream leaves the socket to
        // TcpConnection.Close.
        return new SslStream(TcpConnection.GetStream(), true,
            new RemoteCertificateValidationCallback(ValidateServerCertificate), null);
    }

    private async Task InitiateClientAsync()
    {
        if (_prevConnection == false)
        {
            try
            {
                TcpConnection = new TcpClient();
                // Connect and handshake are each raced against a 5-second delay; if the delay
                // wins, the objects are closed and an exception is thrown.
                Task connectTask = TcpConnection.ConnectAsync(Host, Port);
                Task delayTask = Task.Delay(5000);
                await Task.WhenAny(connectTask, delayTask);
                if (!connectTask.IsCompleted)
                {
                    TcpConnection.Close();
                    throw new Exception(StringTable.Resolve(27461));
                }

                SecureStream = CreateClientSsl();
                // No client certificates are offered, only TLS 1.2 is allowed and revocation is
                // not checked.
                connectTask = SecureStream.AuthenticateAsClientAsync(StringTable.Resolve(27885), new X509CertificateCollection(), SslProtocols.Tls12, false);
                delayTask = Task.Delay(5000);
                await Task.WhenAny(connectTask, delayTask);
                if (!connectTask.IsCompleted)
                {
                    SecureStream.Close();
                    TcpConnection.Close();
                    throw new Exception(StringTable.Resolve(27461));
                }
                // Awaiting the finished task rethrows a handshake failure that WhenAny alone would
                // not surface.
                await connectTask;
                _prevConnection = true;
            }
            catch (Exception e)
            {
                Logger.Instance.Write(StringTable.Resolve(27901), new object[] { Host });
                Logger.Instance.Write(e.StackTrace, new object[0]);
                throw e;
            }
        }
    }

    private void InitiateClient()
    {
        // Monitor locks are reentrant, so this also works when WriteToCertificatedConnection or
        // TcpListen already holds the lock.
        lock (_instanceLockObj)
        { 
            if (_prevConnection == false)
            {
                try
                {
                    TcpConnection = new TcpClient();
                    // Waits at most 3 seconds for the TCP connect; a timeout throws into the
                    // cleanup below.
                    if (!TcpConnection.ConnectAsync(Host, Port).Wait(3000)) 
                    {
                        throw new Exception();
                    }
                    
                    SecureStream = CreateClientSsl();
                    SecureStream.AuthenticateAsClient(StringTable.Resolve(27885), new X509CertificateCollection(), SslProtocols.Tls12, false);
                    _prevConnection = true;
                }
                catch (Exception e)
                {
                    // SecureStream is still null if the failure came before the handshake, hence
                    // the null-conditional dispose.
                    SecureStream?.Dispose();
                    SecureStream = null;
                    TcpConnection.Close();
                    Logger.Instance.Write(StringTable.Resolve(27901), new object[] { Host });
                    Logger.Instance.Write(e.StackTrace, new object[0]);
                    throw e;
                }
            }
        }
    }


    public override void Close()
    {
        // Cleared before closing so the listener, whose read then fails, logs nothing and exits
        // instead of reconnecting.
        _connectionAlive = false;
        CloseConnections();
    }

    public override void Dispose()
    {
        try
        {
            // Any exception from Close is swallowed.
            Close();
        }
        catch
        {
        }
    }

    private void CloseConnections()
    {
        lock (_instanceLockObj)
        {
            if (_prevConnection)
            {
                SecureStream.Dispose();
                SecureStream = null;
                TcpConnection.Close();
                _prevConnection = false;
            }
        }
    }

    public override void Send(IEnumerable<OutboundMessage> messages)
    {
        // Batch send: each message is encoded and concatenated, then one query packet with the
        // count and total length is put in front; two messages of 10 and 14 encoded bytes give
        // BuildQueryPacket(2, 24, key) followed by the 24 bytes.
        var tcpSendMessages = messages as OutboundMessage[] ?? messages.ToArray();
        var buffer = new List<byte>();
        var transmits = new List<EncodedMessage>();

        foreach (var message in tcpSendMessages)
        {
            var transmit = BuildMessage(message.MessageId, message.Payload.ToArray());
            transmits.Add(transmit);
            buffer.AddRange(transmit.ToBytes());
        }

        OutboundPacket authTcpMessage = BuildQueryPacket(tcpSendMessages.Length, buffer.Count, _authKey);
        buffer.InsertRange(0, authTcpMessage.ToBytes());

        // Once the write succeeds, each frame is acknowledged locally right away, raising status
        // events without waiting for the device.
        if (WriteToCertificatedConnection(buffer.ToArray()))
        {
            foreach (var transmit in transmits)
            {
                ProcessAcknowledgement(transmit.Frame);
            }
        }
    }


    private bool WriteToCertificatedConnection(byte [] data)
    {
        // Each attempt connects if needed and writes; on failure the connection is closed so the
        // next attempt starts fresh, and after two failures false is returned.
        for (int attempt = 0; attempt < MaxRetries; attempt++)
        {
            lock (_instanceLockObj)
            {
                try
                {
                    if (!_prevConnection)
                        InitiateClient();

                    SecureStream.Write(data, 0, data.Length);
                    return true;
                }
                catch(Exception e)
                {
                    Logger.Instance.Write(StringTable.Resolve(27951) + e.Message, new object[0]);
                    CloseConnections();
                }
            }
        }
        return false;
    }

    public override void Send(List<byte> payload)
    {
        // Unsequenced sends use sequence number 0.
        Send((ushort)0, payload);
    }

    public override void Send(ushort sequenceNumber, List<byte> payload)
    {
        // Records messageId and payloadLength in the base before building a single command packet;
        // the write result is not checked.
        if (IsReady)
        {
            messageId     = sequenceNumber;
            payloadLength = payload.Count;

            var message = BuildMessage(sequenceNumber, payload.ToArray());
            var packet = BuildCommandPacket(message.Frame, message.Link, _authKey);
            var transmit = packet.ToBytes();

            WriteToCertificatedConnection(transmit);
        }
        else
            Logger.Instance.Write(StringTable.Resolve(17567), new object[0]);
    }

    private EncodedMessage BuildMessage(ushort sequenceNumber, byte[] payload)
    {
        // Header is CopyCmd, payload length minus one, then the big-endian sequence number; an
        // 8-byte payload with sequence 0x0102 gives CF 07 01 02.
        var header = new List<byte>();
        header.Insert(0, CopyCmd);
        header.Insert(1, (byte)(payload.Length - 1));
        header.InsertRange(2, ByteCodec.UInt16ToBigEndian(sequenceNumber));

        var frame = new HidPacket();
        frame.Read(header.ToArray(), 0);

        var link = new LinkFrame();
        link.Read(payload, 0);

        // The link frame keeps the bytes it read, so the encoded message carries them as they are.

        return new EncodedMessage(frame, link);
    }


    private void TcpListen()
    {
        // Waits for the first successful connect, or for Close, before reading.
        while (_prevConnection == false && _connectionAlive == true)
        {
            Thread.Sleep(100);
        }

        while (_connectionAlive)
        {
            bool read = false;
            lock (_instanceLockObj)
            {
                // Readiness is checked under the lock; if not readable it waits 1 s while still
                // holding it, closes, and tries one reconnect, logging a failure and retrying on
                // the next loop.
                read = _prevConnection && SecureStream.CanRead && TcpConnection.Connected;
                if (!read)
                {
                    Logger.Instance.Write(StringTable.Resolve(27908), new object[0]);

                    Thread.Sleep(1000);
                    CloseConnections();
                    try
                    {
                        InitiateClient();
                    }
                    catch
                    {
                        Logger.Instance.Write(StringTable.Resolve(27978), new object[0]);
                    }
                }
            }
           
            if (read)
            {
                // The header read happens outside the lock so writers are not blocked while it
                // waits indefinitely; Read may return fewer bytes, so it loops until all 4 arrive.
                byte[] buffer = new byte[4];

                try
                {
                    SecureStream.ReadTimeout = -1;
                    int got = 0;
                    while (got < 4)
                    {
                        int n = SecureStream.Read(buffer, got, 4 - got);
                        // Zero bytes means the peer closed the stream; the connection is torn down
                        // so the next loop reconnects.
                        if (n == 0)
                        {
                            CloseConnections();
                            throw new System.IO.EndOfStreamException();
                        }
                        got += n;
                    }

                    // Frames with any other opcode are read and dropped.
                    HidPacket frame = HidPacket.Parse(buffer);
                    if (frame.Opcode == AckCmd)
                    {
                        ProcessAcknowledgement(frame);
                    }
                    else if (frame.Opcode == CopyCmd)
                    {
                        ParseReceive(frame);
                    }
                }
                catch (Exception e)
                {
                    // Socket timeouts only go to the console; other errors are logged only while
                    // the connection is meant to be alive, so errors caused by Close stay silent.
                    var socketException = e.InnerException as SocketException;
                    if (socketException != null && socketException.SocketErrorCode == SocketError.TimedOut)
                    {
                        Console.WriteLine(StringTable.Resolve(28106) + socketException.Message);
                    }
                    else
                    {
                        if (_connectionAlive)
                        {
                            Logger.Instance.Write(StringTable.Resolve(28088) + e.Message, new object[0]);
                        }
                        if (e.InnerException != null && _connectionAlive)
                        {
                            Logger.Instance.Write(StringTable.Resolve(28143) + e.InnerException.Message, new object[0]);
                        }
                    }
                }
                // Short pause between frames before checking readiness again.
                Thread.Sleep(50);             
            }
        }
        // Restored so a later Open can run a new listener.
        _connectionAlive = true;
    }

    private void ParseReceive(HidPacket frame)
    {
        byte[] payload;
        // RecForCopy returns the number of body bytes received, so only a complete body is
        // delivered; a zero-length frame is always delivered.
        if (RecForCopy(frame.Length, out payload) == frame.Length) 
        {
            // On a short body the partly filled, zero-padded buffer is logged in hex and no event
            // is raised.
            RaiseMessageReceived(this, new FrameReceivedEventArgs(frame.MessageId, payload));
        }
        else
        {
            Logger.Instance.Write(StringTable.Resolve(28120) + BitConverter.ToString(payload), new object[0]);
        }
    }

    private int RecForCopy(int length, out byte[] buffer)
    {
        var timeout = SecureStream.ReadTimeout;
        // The body read blocks until the full length arrives or the stream ends; the previous
        // timeout is restored in finally.
        SecureStream.ReadTimeout = -1;
        // The buffer is always the full requested length even when fewer bytes arrive.
        buffer = new byte[length];
        try
        {
            int got = 0;
            while (got < length)
            {
                int n = SecureStream.Read(buffer, got, length - got);
                // A zero-byte read means the stream ended; the short count is returned and the
                // caller drops the frame.
                if (n == 0)
                    break;
                got += n;
            }
            return got;
        }
        catch (System.IO.IOException)
        {
            Logger.Instance.Write(StringTable.Resolve(28176), new object[0]);
            // Returning 0 makes any frame with a nonzero length be dropped by ParseReceive.
            return 0;
        }
        finally
        {
            SecureStream.ReadTimeout = timeout;
        }
    }


    /// <summary>
    /// Called both for acknowledgements from the device and locally after a batch write; it raises
    /// the status event first, then the subclass hook.
    /// </summary>
    public void ProcessAcknowledgement(HidPacket frame)
    {
        RaiseStatusReceived(this, new StatusReceivedEventArgs(frame.MessageId));
        HandleAcknowledgement(frame.MessageId);
    }

    /// <summary>
    /// Both certificates are decoded once at type initialization; a bad value there makes the whole
    /// type unusable through a TypeInitializationException.
    /// </summary>
    private static readonly X509Certificate2 OblaniaRootCertificate = new X509Certificate2(Convert.FromBase64String(
        StringTable.Resolve(17983)));
    private static readonly X509Certificate2 OblaniaReferenceCertificate = new X509Certificate2(Convert.FromBase64String(
        StringTable.Resolve(28243)));
}
/// <summary>
/// IP Class For Connecting to a Oblania System over the lan
/// </summary>
public class DeviceSocketClient : SecureTcpConnection
{
    /// <summary>
    /// Port is fixed; only address and key vary.
    /// </summary>
    public DeviceSocketClient(string ip, byte[] authKey) : base(ip, 8124, authKey)
    {
    }

    protected override OutboundPacket BuildCommandPacket(HidPacket frame, LinkFrame link, byte[] authKey)
    {
        var payload = new CommandPayload(frame, link);
        // Single commands are wrapped with the RemoteUsb opcode around the frame header and link
        // frame.
        var packet = new OutboundPacket(ProtocolEnums.TcpOpcode.kTcpOpcode_RemoteUsb, authKey, payload);
        return packet;
    }

    protected override OutboundPacket BuildQueryPacket(int numCopies, int copyLength, byte[] authKey)
    {
        // Batch header carries the message count and total byte length as 16-bit values under the
        // MultiRemoteUsb opcode.
        var header = new BatchPayload((ushort) numCopies, (ushort) copyLength);
        var packet = new OutboundPacket(ProtocolEnums.TcpOpcode.kTcpOpcode_MultiRemoteUsb, authKey, header);
        return packet;
    }

    protected override void HandleAcknowledgement(ushort cmd)
    {
        // No response required
    }
}
