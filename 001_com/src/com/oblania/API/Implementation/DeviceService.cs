/*
 * Calls two platform device endpoints through the inherited REST plumbing. One posts a device's
 * serial number, internal IP and interface type to an interface-discovery path, and the other
 * fetches endpoint devices, optionally filtered by installation IDs. Both build the request from
 * the base class's request factory with PLATFORM_API_VERSION and pass it to inherited readers that
 * send it and parse the reply. Which endpoint is used is base-class state, changed through
 * SetEndpoint.
 */
using Oblania.Sync;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace com.oblania.API.Implementation
{
    using com.oblania.IoC;
    using Oblania.Types;

    public class DeviceService : RestServiceBase, IDeviceService
    {
        public DeviceService(Endpoint endpoint) : base(endpoint) { }

        public void SetEndpoint(string endpoint)
        {
            // Enum.Parse is case-sensitive here and throws if the string names no Endpoint member,
            // so the endpoint stays unchanged on bad input.
            UpdateEndpoint((Endpoint)Enum.Parse(typeof(Endpoint), endpoint));
        }

        public async Task<DiscoveredInterfaces> DiscoverInterfaces(string serialNumber, string internalIP, int interfaceType, string token, CancellationToken cancellationToken)
        {
            // Create request
            IRestRequest request;
            // A non-null token becomes a path segment between "devices" and "interfaceDiscovery";
            // with null that segment is left out entirely.
            if (token != null)
                request = _requestFactory.CreateRequest(HttpMethod.Post, string.Format("v{0}/{1}/{2}/interfaceDiscovery", PLATFORM_API_VERSION, "devices", token));
            else
                request = _requestFactory.CreateRequest(HttpMethod.Post, string.Format("v{0}/{1}/interfaceDiscovery", PLATFORM_API_VERSION, "devices"));

            request.AddParameter(
                "application/json",
                JsonConvert.SerializeObject(
                    new
                    {
                        SerialNumber = serialNumber,
                        InternalIP = internalIP,
                        InterfaceType = interfaceType
                    }
                ),
                RequestParameterType.RequestBody);

            return await ReadDiscoveredInterfacesAsync(request, cancellationToken);
        }

        public async Task<IEnumerable<IEndpointDevice>> DiscoverEndpointDevices(CancellationToken token, Guid[] installationIds)
        {
            // An empty array returns at once without any request, while null means no filter and
            // asks for devices of all installations.
            if (installationIds != null && installationIds.Length == 0) return Enumerable.Empty<IEndpointDevice>();

            var logger = DependencyFactory.CreatePlatformUtilities();
            var endpoint = Enum.GetName(typeof(Endpoint), _currentEndpoint);

            string installationIdsParam;
            if (installationIds != null)
            {
                if (installationIds.Length > 1)
                {
                    // Two IDs a and b give "installationId=a,b" as one comma-separated value
                    // rather than repeated parameters.
                    installationIdsParam = "installationId=" + installationIds.Select(id => id.ToString()).Aggregate((sum, item) => sum + ',' + item).Trim(',');
                }
                else
                {
                    installationIdsParam = "installationId=" + installationIds.First().ToString();
                }
            }
            else
            {
                // With no filter the URI still ends in "UTD?" with an empty query string.
                installationIdsParam = "";
            }

            var relativeUri = string.Format("v{0}/{1}?{2}", PLATFORM_API_VERSION, "UTD", installationIdsParam);
            var request = _requestFactory.CreateRequest(HttpMethod.Get, relativeUri);

            // Temporarily increase timeout for discovery.
            try
            {
                var response = await ReadResponseAs<ApiResponse<List<IEndpointDevice>>>(request, token, 10000);
                // A null or unsuccessful response only gets a log entry and then falls through to
                // the empty array below.
                if (response != null && response.IsSuccessful)
                {
                    logger.LogWithTimestamp("XYMOUFVMND for " + endpoint + ": " + response.Result.Count + (installationIds != null ? " for installationId" : " for all installationIds") + ".", false);
                    return response.Result;
                }
                else if (response != null)
                {
                    logger.LogWithTimestamp("XYMOUFVMND for " + endpoint + ": " + (installationIds != null ? "for installationId" : "for all installationIds") + " res errorcode " + response.ErrorDesc, false);
                }
                else
                {
                    logger.LogWithTimestamp("XYMOUFVMND for " + endpoint + ": " + "got back a null response", false);
                }
            }
            catch (Exception e)
            {
                // Every exception is caught here, including cancellation, so callers see an empty
                // array just as for a failed response and never an error.
                logger.LogWithTimestamp("XYMOUFVMND for " + endpoint + " hit an exception during discovery: " + e.Message, false);
            }

            return new IEndpointDevice[0];
        }
    }
}
