using com.oblania.API.Implementation;
using com.oblania.API.Interfaces;
using com.oblania.IoC;
using XLabs.Ioc;
using Xunit;
using SyncEndpoint = Oblania.Sync.Endpoint;

namespace Oblania.Tests
{
    /// <summary>
    /// The sync endpoint that ArgumentParser.Main picks is set on 001's DependencyFactory, which
    /// points the SDK's clients at it.
    /// </summary>
    public class DependencyFactoryTests
    {
        public DependencyFactoryTests()
        {
            DependencyFactory.Resolver = new SimpleContainer().GetResolver();
        }

        [Fact]
        public void TheStartsEndpointChoiceIsTheOneTheCloudDiscoveryClientIsBoundTo()
        {
            // As Program.Main: the command line's endpoint goes to DependencyFactory.Endpoint.
            DependencyFactory.Endpoint = ArgumentParser.ParseEndpoints(new[] { "/Endpoint", "Test" }).Item1;

            // No platform client is registered, so the SDK's own one is built for that endpoint.
            var client = Assert.IsType<RealCloudDiscoveryClient>(DependencyFactory.CreateCloudDiscoveryClient());

            Assert.Equal(SyncEndpoint.Test, client.Endpoint);
        }

        private class PlatformDiscoveryClient : ICloudDiscoveryClient
        {
            public string EndpointName;
            public void SetEndpointURL(string endpoint) { EndpointName = endpoint; }
        }

        [Fact]
        public void APlatformsRegisteredDiscoveryClientWinsAndIsPointedAtTheEndpoint()
        {
            var platformClient = new PlatformDiscoveryClient();
            DependencyFactory.Resolver = new SimpleContainer().Register<ICloudDiscoveryClient>(r => platformClient).GetResolver();
            DependencyFactory.Endpoint = SyncEndpoint.Staging;

            Assert.Same(platformClient, DependencyFactory.CreateCloudDiscoveryClient());
            Assert.Equal("Staging", platformClient.EndpointName);
        }
    }
}
