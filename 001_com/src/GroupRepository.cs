/*
 * Gives access to the groups of one PAN through its Groups endpoint and adds three group actions.
 * SetStateAsync PUTs a LampState to a group's State path and logs the exchange. AddMemberAsync and
 * RemoveMemberAsync POST a flag payload to member paths that carry the child's Id as a query
 * parameter. Each action returns the ActionResult deserialized from the response Content.
 */
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using com.oblania.API.Implementation;
using com.oblania.API.Implementation.Entities;

class GroupRepository : CloudRepositoryBase<Group, GroupEntity>
{
    /************************
     * Copy Constructors
     ************************/
    public GroupRepository(HubConfiguration other) :
        this(other.ServerUrl, other.Hub.PANId, other.UserCredentials, other.HubCapabilities)
    { }

    /************************
     * Constructors
     ************************/
    public GroupRepository(string serverUrl, Guid panId, UserCredentials2 user, IHubCapabilities hubcaps) :
        base(serverUrl, Urify(serverUrl, "PAN/" + panId + "/Groups"), 
            ObjectRepository.GetInstance(panId), user, hubcaps)
    { }

    /// <summary>
    /// The request goes to "/{group Id}/State", with the serialized LampState as its body.
    /// </summary>
    public async Task<ActionResult> SetStateAsync(GroupRef group, LampState state, CancellationToken token)
    {
        var requestMessage = CreateRequestMessage(HttpMethod.Put, "/" + group.Id + "/State", (JsonConvert.SerializeObject(state)));

        var response = await HttpClient.SendAsync(requestMessage, token, null);

        LogQuery(requestMessage, response);

        return JsonConvert.DeserializeObject<ActionResult>(response.Content);
    }

    public async Task<ActionResult> RemoveMemberAsync(GroupRef group, GroupMemberRef child, CancellationToken token)
    {
        // The child's Id goes in the Guid query string, so the member to remove is named by the
        // URL, and the body is only a FlagPayload of true.
        string path = "/" + group.Id + "/RemoveMember?Guid=" + child.Id;
        var requestMessage = CreateRequestMessage(HttpMethod.Post, path, (JsonConvert.SerializeObject(new FlagPayload<bool>(true))));

        var response = await HttpClient.SendAsync(requestMessage, token, null);

        // This method and AddMemberAsync skip LogQuery, so their requests are not logged as
        // SetStateAsync's are.
        return JsonConvert.DeserializeObject<ActionResult>(response.Content);
    }

    public async Task<ActionResult> AddMemberAsync(GroupRef group, GroupMemberRef child, CancellationToken token)
    {
        // Mirrors RemoveMemberAsync but targets the AddMember action, with the same path and body
        // shape.
        string path = "/" + group.Id + "/AddMember?Guid=" + child.Id;
        var requestMessage = CreateRequestMessage(HttpMethod.Post, path, (JsonConvert.SerializeObject(new FlagPayload<bool>(true))));

        var response = await HttpClient.SendAsync(requestMessage, token, null);

        return JsonConvert.DeserializeObject<ActionResult>(response.Content);
    }
}
