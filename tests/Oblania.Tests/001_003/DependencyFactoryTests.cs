using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading;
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
    /// points the SDK's clients at it; the REST client it hands out follows UseLocalStorageRestAdapter.
    /// </summary>
    public class DependencyFactoryTests : IDisposable
    {
        public DependencyFactoryTests()
        {
            DependencyFactory.Resolver = new SimpleContainer().GetResolver();
            DependencyFactory.UseLocalStorageRestAdapter = false;
        }

        public void Dispose()
        {
            DependencyFactory.UseLocalStorageRestAdapter = false;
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

        [Fact]
        public void TheLocalStorageAdapterKeepsSatelliteCloudResourcesAndLeavesOblaniaSyncToThePlatform()
        {
            DependencyFactory.UseLocalStorageRestAdapter = true;
            Assert.Null(DependencyFactory.CreateRestClient(DependencyFactory.RestServerType.OblaniaSync));
            Assert.Null(DependencyFactory.CreateRestRequest(DependencyFactory.RestServerType.OblaniaSync));

            var client = Assert.IsType<LocalStorageRestClient>(DependencyFactory.CreateRestClient(DependencyFactory.RestServerType.SatelliteCloud));
            client.StorageFolder = Path.Combine(Path.GetTempPath(), "oblania-localrest-" + Guid.NewGuid().ToString("N"));
            client.BaseUrl = "PAN/1/";
            try
            {
                IRestRequest put = DependencyFactory.CreateRestRequest(DependencyFactory.RestServerType.SatelliteCloud);
                put.Method = HttpMethod.Put;
                put.Path = "Groups/7";
                put.AddParameter("application/json", "{\"Name\":\"Lobby\"}", RequestParameterType.RequestBody);
                Assert.Equal(HttpStatusCode.OK, client.SendAsync(put, CancellationToken.None).Result.StatusCode);

                IRestRequest get = DependencyFactory.CreateRestRequest(DependencyFactory.RestServerType.SatelliteCloud);
                get.Path = "Groups/7";
                Assert.Equal("{\"Name\":\"Lobby\"}", client.SendAsync(get, CancellationToken.None).Result.Body);
                // Another PAN's client (another base address) does not see it.
                var otherPan = new LocalStorageRestClient { StorageFolder = client.StorageFolder, BaseUrl = "PAN/2/" };
                Assert.Equal(HttpStatusCode.NotFound, otherPan.SendAsync(get, CancellationToken.None).Result.StatusCode);

                IRestRequest delete = DependencyFactory.CreateRestRequest(DependencyFactory.RestServerType.SatelliteCloud);
                delete.Method = HttpMethod.Delete;
                delete.Path = "Groups/7";
                Assert.Equal(HttpStatusCode.OK, client.SendAsync(delete, CancellationToken.None).Result.StatusCode);
                Assert.Equal(HttpStatusCode.NotFound, client.SendAsync(get, CancellationToken.None).Result.StatusCode);
            }
            finally
            {
                if (Directory.Exists(client.StorageFolder)) Directory.Delete(client.StorageFolder, true);
            }
        }
    }
}
