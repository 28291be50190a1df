namespace com.oblania.API.Interfaces
{
    /// <summary>
    /// The client that asks the cloud which devices are registered. A platform may register its own
    /// through DependencyFactory.Resolver; otherwise DependencyFactory builds a RealCloudDiscoveryClient.
    /// </summary>
    public interface ICloudDiscoveryClient
    {
        /// <summary>
        /// Points the client at an environment, given by the name of its Oblania.Sync.Endpoint member.
        /// </summary>
        void SetEndpointURL(string endpoint);
    }
}
