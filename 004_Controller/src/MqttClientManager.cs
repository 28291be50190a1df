#define USE_SSL

using System;
using System.Collections.Generic;
using System.Linq;
using Oblania.Controller.Network;

using uPLibrary.Networking.M2Mqtt;
using uPLibrary.Networking.M2Mqtt.Messages;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System.Net;

/// <summary>
/// Singleton class to manage all connections to our MQTT cloud endpoints.
/// </summary>
class MqttClientManager : IMqttClientManager
{
    object _lock = new object();

    List<MqttClientSession> _clients = new List<MqttClientSession>();
    string _clientId = "OblaniaController_" + Guid.NewGuid().ToString().Substring(0, 8);

    private static MqttClientManager _instance;

    public static IMqttClientManager GetInstance()
    {
        if (_instance == null)
        {
            _instance = new MqttClientManager();
        }

        return _instance;
    }

    /// <summary>
    /// This function sets up all named subscriptions to manage incoming messages.
    /// </summary>
    public MqttClient GetOrCreateClient(MqttEndpointSettings settings, Guid deviceId, string name, string topic)
    {
        lock (_lock)
        {
            MqttClient client;

            client = FindClient(settings, deviceId, name, topic);
            return client == null ? CreateClient(settings, deviceId, name, topic) : client;
        }
    }

    public void Unsubscribe(MqttClient client, string topic)
    {
        lock (_lock)
        {
            MqttClientSession c = _clients.FirstOrDefault(x => x.Client == client);
            if (c != null)
            {
                if (c.Subscriptions.Contains(topic)) c.Subscriptions.Remove(topic);
                if (c.Subscriptions.Count == 0)
                {
                    if (c.Client.IsConnected)
                    {
                        try { c.Client.Disconnect(); }
                        catch (Exception ex) { }
                    }

                    _clients.Remove(c);
                }
                else if (!c.Subscriptions.Contains(topic) && c.Client.IsConnected)
                {
                    try { c.Client.Unsubscribe(new string[] { topic }); }
                    catch (Exception ex) { }
                }
            }
        }
    }

    string GetEndpointKey(MqttEndpointSettings settings)
    {
        string s = settings.Endpoint.ToString();
        if(settings.Endpoint == MqttEndpoint.Custom)
        {
            s += settings.Host + settings.Port + settings.UseSsl;
        }

        return s;
    }

    /// <summary>
    /// This function sets up all named subscriptions to manage incoming messages.
    /// </summary>
    MqttClient FindClient(MqttEndpointSettings settings, Guid deviceId, string name, string topic)
    {
        string sEndpoint = GetEndpointKey(settings);
        MqttClientSession clientOut = _clients.FirstOrDefault(x => x.Matches(sEndpoint, deviceId, name));
        if (clientOut != null)
        {
            if (!clientOut.Subscriptions.Contains(topic) && clientOut.Client.IsConnected) {
                clientOut.Client.Subscribe(new string[] { topic }, new byte[1]);
            }
            clientOut.Subscriptions.Add(topic);
            return clientOut.Client;
        }

        return null;
    }

    MqttClient CreateClient(MqttEndpointSettings settings, Guid deviceId, string name, string topic)
    {
        MqttSslProtocols cert = MqttSslProtocols.TLSv1_2;
        // The certificates are built for a secure connection only: a custom broker without TLS needs none.
        bool secureConnection = settings.Endpoint != MqttEndpoint.Custom || settings.UseSsl;
        X509Certificate2 caCertificate = secureConnection ? new X509Certificate2(Convert.FromBase64String(StringTable.Resolve(17983))) : null;
        X509Certificate2 testCertificate = secureConnection ? new X509Certificate2(Convert.FromBase64String(StringTable.Resolve(16661))) : null;

        string sEndpoint = GetEndpointKey(settings);
        string brokerHostName = StringTable.Resolve(19783);
        int port = 8883;

        if (settings.Endpoint == MqttEndpoint.Test)
        {
            brokerHostName = StringTable.Resolve(19792);
            testCertificate =  new X509Certificate2(Convert.FromBase64String(StringTable.Resolve(19896)));
        }
        else if (settings.Endpoint == MqttEndpoint.Custom)
        {
            brokerHostName = settings.Host;
            port = settings.Port;
        }

        CertificateValidator validator = new CertificateValidator() { Endpoint = settings, CaCertificate = caCertificate,
            TestCertificate = testCertificate, Host = brokerHostName };
        MqttClient client = new MqttClient(brokerHostName, port, secureConnection, cert, validator.ValidateServerCertificate, SelectLocalCert);
        MqttClientSession clientDef;
        clientDef = new MqttClientSession() { Client = client, DeviceId = deviceId, Name = name, Topic = sEndpoint,
            Subscriptions = new List<string>(new string[] { topic }),};
        _clients.Add(clientDef);
        return client;
    }

    private X509Certificate SelectLocalCert(object sender, string targetHost, X509CertificateCollection localCertificates, X509Certificate remoteCertificate, string[] acceptableIssuers)
    {
        X509Certificate2 fileClientCert = new X509Certificate2(GetClientCertificateData(), StringTable.Resolve(20790), X509KeyStorageFlags.Exportable);
        return fileClientCert;
    }

    private byte[] GetClientCertificateData()
    {
        return Convert.FromBase64String(StringTable.Resolve(18918));
    }

    /// <summary>
    /// This function sets up all named subscriptions to manage incoming messages.
    /// </summary>
    public void ConnectClient(MqttClient client)
    {
        lock (_lock)
        {
            MqttClientSession c = _clients.FirstOrDefault(x => x.Client == client);
            if (c != null)
            {
                if (!c.Client.IsConnected)
                {
                    try
                    {
                        var r = c.Client.Connect(_clientId + "_" + c.DeviceId.ToString() + "_" + c.Name, "NoWill", c.DeviceId.ToString() + "_" + c.Name);
                        if (r != 0)
                            throw new Exception("MQTT Connection Failed: " + r);

                        string[] nodeSubs = c.Subscriptions.Distinct().ToArray();
                        byte[] qosLevels = new byte[nodeSubs.Length];
                        for (int i = 0; i < qosLevels.Length; i++)
                            qosLevels[i] = 0;
                                   
                        c.Client.Subscribe(nodeSubs, qosLevels);
                    }
                    catch (Exception ex)
                    {
                        Logger.Instance.Write("ConnectClient: MQTT Exception Caught: " + ex.Message);
                        throw;
                    }
                }
            }
        }
    }

    private sealed class CertificateValidator
    {
        public X509Certificate2 CaCertificate;
        public X509Certificate2 TestCertificate;
        public string Host;
        public MqttEndpointSettings Endpoint;

        public bool ValidateServerCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
#if USE_SSL
         
            // Check if we have the right CA certificate in our chain
            if (chain.ChainElements.Cast<X509ChainElement>().Any(s => s.Certificate.RawData.SequenceEqual(TestCertificate.RawData)) &&
                (sslPolicyErrors & ~SslPolicyErrors.RemoteCertificateChainErrors) == SslPolicyErrors.None &&
                chain.ChainStatus.All(s => (s.Status & ~(X509ChainStatusFlags.UntrustedRoot | X509ChainStatusFlags.RevocationStatusUnknown | X509ChainStatusFlags.OfflineRevocation)) == X509ChainStatusFlags.NoError)) return true;

            if (Endpoint.Endpoint != MqttEndpoint.Custom)
                return false;

            // Construct a new chain, specifying the cluster CA and disabling CRL
            var privateChain = new X509Chain();
            privateChain.ChainPolicy.ExtraStore.Add(CaCertificate);
            privateChain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
            privateChain.ChainPolicy.VerificationFlags = X509VerificationFlags.AllowUnknownCertificateAuthority;

            // Check that we have a valid cluster certificate CA
            if (!privateChain.Build(certificate as X509Certificate2))
                return false;

            // Check that the cluster CA is part of the chain
            bool foundClusterCA = false;
            foreach (var cert in privateChain.ChainElements)
            {
                if (cert.Certificate.RawData.SequenceEqual(CaCertificate.RawData))
                    foundClusterCA = true;
            }

            // Check that the server certificate was issued for the host we connected to
            X509Certificate2 serverCertificate = privateChain.ChainElements[0].Certificate;
            bool foundClusterTarget = (sslPolicyErrors & SslPolicyErrors.RemoteCertificateNameMismatch) == 0 ||
                string.Equals(serverCertificate.GetNameInfo(X509NameType.SimpleName, false), Host, StringComparison.OrdinalIgnoreCase);

            if (foundClusterCA && foundClusterTarget)
                return true;
#endif

            return false;
        }
    }
}
