/*
 * Builds RestSharp requests for the server's REST API, attaching the client version, an access
 * token, a last-sync time or a location as each call needs. The builder holds only two strings, so
 * one instance can produce any number of independent requests.
 */
using System;

using RestSharp;

using Oblania.Data.Entities;

public class ApiRequestBuilder
{
    private readonly string _version;
    /// <summary>
    /// Fixed path prefix used by every builder except the release and raw ones.
    /// </summary>
    private readonly string _api_version = "v4";

    public ApiRequestBuilder(string version)
    {
        this._version = version;
    }

    public RestRequest CreateRequest(Method method, string resource)
    {
        var request = new RestRequest(method);
        // Example: resource "rooms" becomes api/v4/rooms.json.
        request.Resource = string.Format("api/{0}/{1}.json", this._api_version, resource);

        request.AddParameter("version", this._version);

        return request;
    }

    public RestRequest CreateReleaseRequest(Method method, string resource, string releaseVersion)
    {
        var request = new RestRequest(method);

        // {version} is filled with the client version, not the API version; e.g. version 2.1,
        // resource releases and release version 3 resolve to api/2.1/releases/3.
        request.Resource = "api/{version}/" + resource + "/{release_version}";

        request.AddParameter("version", this._version, ParameterType.UrlSegment);
        request.AddParameter("release_version", releaseVersion, ParameterType.UrlSegment);

        return request;
    }

    public RestRequest CreateSyncRequest(Method method, string resource, DateTime lastSync)
    {
        var request = this.CreateRequest(method, resource);
        // Sent like "version": as a query string on GET and as form data on body-carrying methods.
        request.AddParameter("last_sync", lastSync.ToString("yyyy-MM-dd HH:mm:ss"));

        return request;
    }

    public RestRequest CreateRawRequest(Method method, string resource)
    {
        var request = new RestRequest(method);
        // The resource is used exactly as passed, with no prefix, suffix or version parameter.
        request.Resource = resource;

        return request;
    }

    public RestRequest CreateTokenRequest(Method method, string resource, string access_token)
    {
        var request = new RestRequest(method);
        // The token goes into the query string, and unlike CreateRequest no version parameter is
        // added.
        request.Resource = string.Format("api/{0}/{1}.json?access_token={2}", this._api_version, resource, access_token);

        return request;
    }

    public RestRequest CreateTokenSyncRequest(Method method, string resource, string access_token, DateTime lastSync)
    {
        var request = new RestRequest(method);
        request.Resource = string.Format("api/{0}/{1}.json?access_token={2}&last_sync={3}", this._api_version, resource, access_token, lastSync.ToString("yyyy-MM-dd HH:mm:ss"));
        return request;
    }

    public RestRequest CreateLocationTokenRequest(Method method, string resource, string access_token, DateTime lastSync, Location location)
    {
        var request = new RestRequest(method);
        request.Resource = string.Format("api/{0}/{1}.json?access_token={2}&last_sync={3}&location_id={4}", this._api_version, resource, access_token, lastSync.ToString("yyyy-MM-dd HH:mm:ss"), location.Id);
        return request;
    }

    public RestRequest CreateLocationRequest(Method method, Location location, string resource, string access_token, DateTime lastSync)
    {
        var request = new RestRequest(method);
        // Format index 4 is placed out of order so the location id sits in the path rather than in
        // the query as in CreateLocationTokenRequest; e.g. resource rooms and location 7 give
        // api/v4/locations/7/rooms.json?access_token=...
        request.Resource = string.Format("api/{0}/locations/{4}/{1}.json?access_token={2}&last_sync={3}", this._api_version, resource, access_token, lastSync.ToString("yyyy-MM-dd HH:mm:ss"), location.Id);
        request.AddParameter("version", this._version);

        return request;
    }
}
