/*
 * Talks to a sync service over HTTP through the inherited _httpClientWrapper. It selects an
 * endpoint by enum name, posts device registrations as JSON, and queries for hubs, optionally
 * filtered by installation ids. Discovery logs every outcome and returns an empty result on
 * failure instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using com.oblania.API.Implementation;
using com.oblania.IoC;
using Newtonsoft.Json;
using Oblania.Sync;
using System.Threading.Tasks;
using System.Threading;

public class SyncClient
: SyncClientBase
, ISyncClient
{
    #region Constructors

    public SyncClient(Endpoint endpoint)
    : base(endpoint)
    {

    }

    #endregion

    #region ISyncClient

    public void SetEndpoint(string endpoint)
    {
        // Enum.Parse matches the string against Endpoint member names and throws if none matches.
        base.SwitchEndpoint((Endpoint)System.Enum.Parse(typeof(Endpoint), endpoint));
    }

    public async Task<ActionResult> RegisterDeviceAsync(string serialNumber, string internalIP, int interfaceType, string token, CancellationToken cancellationToken)
    {
        // A null token sends the request without an access_token query parameter; any other value
        // is appended to the URL as given.
        var request = token == null?
            _httpClientWrapper.HttpRequest(HttpMethod.Post, string.Format("api/n4/{0}/{1}", "v1", "register")):
            _httpClientWrapper.HttpRequest(HttpMethod.Post, string.Format("api/n4/{0}/{1}?access_token={2}", "v1", "register", token));
        // The anonymous object serializes to JSON with these snake_case property names as the
        // request body.
        request.RequestData("application/json", JsonConvert.SerializeObject(new
        {
            serial_number=serialNumber,
            host_address=internalIP,
            interface_type=interfaceType
        }), RequestParameterType.Body);
        return await _httpClientWrapper.ProcessRequestAsync(request, cancellationToken);
    }

    /// <summary>
    /// A null installationIds queries local hubs with no filter, while an empty array returns an
    /// empty result without any request.
    /// </summary>
    public async Task<IEnumerable<Hub>> DiscoverDevicesAsync2(CancellationToken token, params Guid[] installationIds)
    {
        // If they provided a list of install ids, return nothing if that list is empty
        if (installationIds != null && installationIds.Length == 0)
        {
            return Enumerable.Empty<Hub>();
        }
        
        var util = DependencyFactory.CreatePlatformUtilities();
        var endpoint = Enum.GetName(typeof(Endpoint), Endpoint);

        // Wrap up any installation Ids in a query
        var idQuery = installationIds == null ? "" :
            installationIds.Length == 1 ? "?installation_id=" + installationIds.First().ToString() :
            "?installation_ids=" + installationIds.Select(id => id.ToString()).Aggregate((sum, item) => $"{sum},{item}").Trim(',');

        // One id uses the singular key, e.g. "?installation_id=<id>"; ids a and b give
        // "?installation_ids=a,b".
        var url = $"api/n4/{"v1"}/{"query"}{idQuery}";
        var request = _httpClientWrapper.HttpRequest(HttpMethod.Get, url);
        
        try
        {
            var response = await _httpClientWrapper.ProcessRequestAsync<ApiResponse<List<Hub>>>(request, token, 10000);
            
            if (response != null && response.IsSucceeded)
            {
                // The log text labels the query "local" when no ids were given and "remote"
                // otherwise.
                util.CrashLogUnhandledException($"DiscoverDevicesAsync({endpoint}) found {response.Item.Count} {(installationIds == null ? "local" : "remote")} hubs", false);
                return response.Item;
            }
            else if (response != null)
            {
                util.CrashLogUnhandledException($"DiscoverDevicesAsync({endpoint}) failed {(installationIds == null ? "local" : "remote")} discovery:{response.ErrorMessage}", false);
            }
            else
            {
                util.CrashLogUnhandledException($"DiscoverDevicesAsync({endpoint}) returned a null response -- most likely internet not available", false);
            }
        }
        catch (Exception ex)
        {
            util.CrashLogUnhandledException($"DiscoverDevicesAsync({endpoint}) exception: {ex.Message}", false);
            // Catching Exception also catches a cancellation through token, so a cancelled call
            // returns an empty array rather than throwing.
            return new Hub[] { };
        }

        // We couldn't succeed -- just return nothing
        return new Hub[] { };
    }

    #endregion
}
