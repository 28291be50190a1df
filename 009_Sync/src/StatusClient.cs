using System;
using Oblania.Data;
using RestSharp;
using Oblania.Sync;
using Endpoint = Oblania.Sync.Endpoint;

public class StatusClient : BaseApiClient, IExpirable
{
    public StatusClient(Endpoint endpoint) : base(endpoint)
    {
    }

    public bool IsExpired()
    {
        // The status check uses a generic request with no user token.
        RestRequest request = UserAgent.CreateRequest(Method.GET, "status");

        // Set the timeout to a short period, so we're not hanging around here
        request.Timeout = 2000;

        // Try the API status 3 times - anymore and the UI hangs.
        // If the exception is thrown on the last try, pass it on
        // If the status is available, return true.
        int tries = 3;
        // A null result without an exception also counts as a failed attempt, and the loop moves
        // on to the next try.
        ApiResponse<string> status = null;
        for (int i = 0; i < tries; i++)
            try
            {
                status = ExecuteDeserialized<ApiResponse<string>>(request);
                if (status != null)
                    break;
            }
            catch (Exception ex)
            {
                // Only the final attempt's exception reaches the caller; earlier ones are
                // swallowed. With three tries of 2 s each, the worst case is about 6 s.
                if (i == tries - 1)
                    throw ex;
            }

        // If we still do not have a response, the API interface certainly isn't running.
        if (status == null)
            return false;

        // The comparison is exact and case-sensitive; any other content returns false.
        if (status.Content == "available")
            return true;

        return false;
    }

    public DateTime? GetExpiryDate()
    {
        RestRequest request = UserAgent.CreateRequest(Method.GET, "time");

        ApiResponse<string> status = ExecuteDeserialized<ApiResponse<string>>(request);
        if (status == null)
            return null;

        // DateTime.Parse throws on content it cannot parse, and a null Content throws as well.
        DateTime? apiDateTime = DateTime.Parse(status.Content);

        DateTime? apiUtcDateTime = null;
        // The server time is read as local time and then converted to UTC.
        if (apiDateTime.HasValue)
            apiUtcDateTime = TimeZoneInfo.ConvertTimeToUtc(apiDateTime.Value, TimeZoneInfo.Local);

        return apiUtcDateTime;
    }

    public class StatusInfo
    {
        /// <summary>
        /// The Status of API status API interface - should be 'available' if ok.
        /// </summary>
        public string Status { get; set; }

        /// <summary>
        /// The message returned with the status.
        /// </summary>
        public string Message { get; set; }
    }
}
