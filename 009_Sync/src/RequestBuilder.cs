/*
 * Builds RestSharp requests for the remote service. Each resource path comes from lookup-table
 * format strings, an API version read once per instance, and the controller, level id, timestamp
 * or location id given by the caller. The user name passed to the constructor is attached to some
 * of these requests as a parameter and left off others.
 */
using System;
using System.Diagnostics;
using RestSharp;

/// <summary>
/// A factory for creating REST requests.
/// </summary>
public class RequestBuilder
{
    private readonly string _user;
    /// <summary>
    /// Looked up once when the instance is created and reused by every versioned path below.
    /// </summary>
    private readonly string _version = StringLookup.GetString(10359);

    [DebuggerNonUserCode]
    public RequestBuilder(string user)
    {
        this._user = user;
    }

    public RestRequest BuildRequest(Method method, string ctrl)
    {
        var result = new RestRequest(method);

        // BuildRequestWithTimestamp starts from this request, so changing this resource or
        // parameter also changes its requests.
        result.Resource = string.Format(StringLookup.GetString(10362), _version, ctrl);
        result.AddParameter(StringLookup.GetString(10347), _user);

        return result;
    }

    public RestRequest BuildRequestWithToken(Method method, string ctrl, string token)
    {
        var result = new RestRequest(method);

        // This path has no version. User and token are URL segments, which RestSharp substitutes
        // only into matching placeholders in the resource.
        result.Resource = StringLookup.GetString(10259) + ctrl + StringLookup.GetString(10242);
        result.AddParameter(StringLookup.GetString(10347), this._user, ParameterType.UrlSegment);
        result.AddParameter(StringLookup.GetString(10289), token, ParameterType.UrlSegment);

        return result;
    }

    public RestRequest BuildRequestWithTimestamp(Method method, string ctrl, DateTime dateTime)
    {
        var result = this.BuildRequest(method, ctrl);
        // Formats the timestamp with the same format string as the path-based timestamp builders
        // below.
        result.AddParameter(StringLookup.GetString(10815), dateTime.ToString(StringLookup.GetString(10789)), ParameterType.UrlSegment);

        return result;
    }

    public RestRequest BuildRawRequest(Method method, string absUrl)
    {
        var result = new RestRequest(method);
        // The path is used as given, with no version or user parameter added.
        result.Resource = absUrl;

        return result;
    }

    public RestRequest BuildRequestWithTwoSegments(Method method, string ctrl, string levelId)
    {
        var result = new RestRequest(method);

        // No user parameter is added to this request.
        result.Resource = string.Format(StringLookup.GetString(10273), _version, ctrl, levelId);

        return result;
    }

    public RestRequest BuildRequestWithTimestampPath(Method method, string ctrl, string levelId, DateTime dateTime)
    {
        var result = new RestRequest(method);

        result.Resource = string.Format(StringLookup.GetString(10695), _version, ctrl, levelId, dateTime.ToString(StringLookup.GetString(10789)));

        return result;
    }

    public RestRequest BuildRequestWithTypedTimestamp(Method method, string ctrl, string levelId, DateTime dateTime, Location location)
    {
        var result = new RestRequest(method);

        // The location must not be null, since its Id is read here.
        result.Resource = string.Format(StringLookup.GetString(10647), _version, ctrl, levelId, dateTime.ToString(StringLookup.GetString(10789)), location.Id);

        return result;
    }

    public RestRequest BuildTypedRequestWithToken(Method method, Location location, string ctrl, string levelId, DateTime dateTime)
    {
        var result = new RestRequest(method);

        result.Resource = string.Format(StringLookup.GetString(10583), _version, ctrl, levelId, dateTime.ToString(StringLookup.GetString(10789)), location.Id);
        // Adds only the user parameter; no token is added despite the method's name.
        result.AddParameter(StringLookup.GetString(10347), this._user);

        return result;
    }
}
