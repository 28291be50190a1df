using System;
using com.oblania.API.Interfaces;
using Oblania.Sync;

namespace com.oblania.API.Implementation
{
    /// <summary>
    /// The SDK's own cloud discovery client, which DependencyFactory hands out when the platform
    /// registers none: it is bound to the environment it is created for or pointed at.
    /// </summary>
    public class RealCloudDiscoveryClient : ICloudDiscoveryClient
    {
        public RealCloudDiscoveryClient(Endpoint endpoint)
        {
            Endpoint = endpoint;
        }

        public Endpoint Endpoint { get; private set; }

        /// <summary>
        /// As the SDK's other clients read an endpoint name: case-sensitive, throwing on a name that
        /// is no Endpoint member.
        /// </summary>
        public void SetEndpointURL(string endpoint)
        {
            Endpoint = (Endpoint)Enum.Parse(typeof(Endpoint), endpoint);
        }
    }
}
