using XLabs.Ioc;
using com.oblania.API.Utilities;
using com.oblania.API.Interfaces;
using Oblania.Sync;



namespace com.oblania.API.Implementation
{
    /// <summary>
    /// Note that we must have an XLabs Resolver to create objects like the RestClient.  This DLL doesn't have one.
    /// It is each platform implementation of the SatelliteCloud API that sets the Resolver property here.
    /// </summary>
    public class DependencyFactory
    {
        #region Public Methods

        /// <summary>
        /// Must be set by the platform before any Create method runs; every method here
        /// dereferences it without a null check.
        /// </summary>
        public static IResolver Resolver { get; set; }

        public static ICloudDiscoveryClient CreateCloudDiscoveryClient()
        {
            // A resolver registration takes precedence; the built-in client is only the fallback
            // when resolution yields null.
            ICloudDiscoveryClient client = Resolver.Resolve<ICloudDiscoveryClient>();

            if (client == null)
            {
                client = new RealCloudDiscoveryClient(Endpoint);
            }

            // The endpoint URL is applied to both resolved and fallback clients, so Endpoint must
            // be set or ToString throws.
            client.SetEndpointURL(Endpoint.ToString());

            return client;
        }

        public static IPlatformUtilities CreatePlatformUtilities()
        {
            Resolver.Resolve<IPlatformUtilities>();
            return Resolver.Resolve<IPlatformUtilities>();
        }
        
        /// <summary>
        /// When true, SatelliteCloud REST traffic is routed to local storage; OblaniaSync traffic
        /// always goes through the resolver.
        /// </summary>
        public static bool UseLocalStorageRestAdapter { get; set; }

        public static IDatabaseProvider CreateSQLiteProvider()
        {
            return Resolver.Resolve<IDatabaseProvider>();
        }

        public static IRestClient CreateRestClient(RestServerType serverType)
        {
            // This check must stay in step with CreateRestRequest so a client and its requests
            // target the same backend.
            if (UseLocalStorageRestAdapter && serverType == RestServerType.SatelliteCloud)
            {
                    return new LocalStorageRestClient();
            }

            return Resolver.Resolve<IRestClient>();
        }

        public static IRestRequest CreateRestRequest(RestServerType serverType)
        {
            // Mirrors CreateRestClient so the request type matches the client returned for the
            // same server type.
            if (UseLocalStorageRestAdapter && (serverType == RestServerType.SatelliteCloud))
            {
                return new LocalStorageRestRequest();
            }

            return Resolver.Resolve<IRestRequest>();
        }
        
        public static DiscoveryBase CreateUPnPUDPSender()
        {
            return Resolver.Resolve<DiscoveryBase>();
        }

        public static Endpoint Endpoint { get; set; }

        public static WebSocketClientBase CreateClientWebSocket()
        {
            return Resolver.Resolve<WebSocketClientBase>();
        }

        public static ILogger CreateLogger()
        {
            return Resolver.Resolve<ILogger>();
        }
        #endregion Public Methods

        public enum RestServerType
        {
            OblaniaSync,
            SatelliteCloud
        }
    }
}
