/*
 * Posts a username, password and account type as a JSON body to the login route and returns the
 * server's parsed result.
 */
using RestSharp;
using Newtonsoft.Json.Linq;

using Oblania.Data;

public class LoginClient : S3ClientBase
{
    public LoginClient(Endpoint endpoint) : base (endpoint)
    {
    }

    public ApiResult SubmitCredentials(string username, string password, int accountType, string id)
    {
        var request = new RestRequest(Method.POST);
        request.Resource = string.Format("{0}{1}", ApiRoutes.Root, ApiActions.Login);

        if (id != null)
        {
            // This is appended only when id is non-null, and the value goes into the query string
            // as given.
            request.Resource += "?id=" + id;
        }

        request.RequestFormat = DataFormat.Json;

        request.AddBody(new LoginRequestBody<string, string, int>(username, password, accountType));

        return this.ExecuteRequest(request);
    }
}
