/*
 * Uploads a DesktopInformation object for the user whose token was given at construction, posting
 * it as a JSON string in a content parameter to users/desktopinfo.
 */
using Oblania.Data;
using Oblania.Data.Entities;
using Newtonsoft.Json;
using RestSharp;
using Oblania.Sync;
using Endpoint = Oblania.Sync.Endpoint;

public class DesktopInfoClient : BaseApiClient
{
    private readonly string _token;

    public DesktopInfoClient(Endpoint endpoint, string token) : base(endpoint)
    {
        _token = token;
    }

    public ApiResult UploadDesktopInfo(DesktopInformation desktopInformation)
    {
        RestRequest request = UserAgent.CreateTokenRequest(Method.POST, "users/desktopinfo", _token);
        request.AddParameter("content", JsonConvert.SerializeObject(desktopInformation));

        return ExecuteAndDeserialize(request);
    }
}
