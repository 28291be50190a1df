/*
 * Gives access to the emitters of one PAN through its Emitters endpoint and lets callers set an
 * emitter's lamp state. SetStateAsync PUTs the serialized LampState to the emitter's State
 * sub-path, logs the exchange and returns the parsed ActionResult.
 */
using System;
using System.Net.Http;
using Newtonsoft.Json;
using System.Threading;
using System.Threading.Tasks;
using com.oblania.API.Implementation;
using com.oblania.API.Implementation.Entities;

class EmitterRepository : CloudRepositoryBase<Emitter, EmitterEntity>
{
    /************************
     * Copy Constructors
     ************************/
    public EmitterRepository(HubConfiguration other) :
        this(other.ServerUrl, other.Hub.PANId, other.UserCredentials, other.HubCapabilities)
    { }

    /************************
     * Constructors
     ************************/
    public EmitterRepository(string serverUrl, Guid panId, UserCredentials2 user, IHubCapabilities hubcaps) :
        base(serverUrl, Urify(serverUrl, "PAN/" + panId + "/Emitters"),
            ObjectRepository.GetInstance(panId), user, hubcaps)
    { }

    /// <summary>
    /// Only the emitter's Id is used from the reference, to build the relative path "/{Id}/State".
    /// </summary>
    public async Task<ActionResult> SetStateAsync(EmitterRef emitter, LampState state, CancellationToken token)
    {
        // The body is the LampState serialized as JSON with Newtonsoft, sent with HTTP PUT.
        var requestMessage = CreateRequestMessage(HttpMethod.Put, "/" + emitter.Id + "/State", (JsonConvert.SerializeObject(state)));

        var response = await HttpClient.SendAsync(requestMessage, token, null);

        LogQuery(requestMessage, response);

        return JsonConvert.DeserializeObject<ActionResult>(response.Content);
    }
}
