using Oblania.Data;
using RestSharp;
using Oblania.Sync;
using Endpoint = Oblania.Sync.Endpoint;

// REST client used to register a device with the server.
public class RegistrationClient : BaseApiClient
{
  // Constructs the REST client around the given endpoint.
  public RegistrationClient(Endpoint endpoint) : base(endpoint)
  {
    ;
  }

  // Registers with the server, and returns the registration information.
  public ApiResult Register(
      string deviceId,
      string deviceName,
      int deviceType,
      string accessToken)
  {
    RestRequest request;
    request = new RestRequest(Method.POST);
    // Produces the resource "api/n4/v1/register".
    request.Resource =
        string.Format("api/n4/{0}/{1}", "v1", "register");

    // The token is appended only when non-null, and it is not URL-encoded here.
    if (accessToken != null)
    {
      request.Resource += "?access_token=" + accessToken;
    }

    request.RequestFormat = DataFormat.Json;
    // The device ID, name and type are sent as the JSON body.
    request.AddBody(new DeviceKey<string, string, int>(deviceId, deviceName,
                                                           deviceType));

    return this.ExecuteAndDeserialize(request);
  }
}
