/*
 * Gives access to the devices of one PAN through its Devices endpoint, building on the shared
 * cloud repository base and the PAN's object repository. Unprovisioned devices come from a full
 * sync that is then filtered. Provisioning a device posts to that device's Provision sub-path and
 * returns the server's ActionResult.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Newtonsoft.Json;
using System.Threading;
using System.Threading.Tasks;
using com.oblania.API.Implementation;
using com.oblania.API.Implementation.Entities;

class DeviceRepository : CloudRepositoryBase<Device, DeviceEntity>
{
    /************************
     * Copy Constructors
     ************************/
    public DeviceRepository(HubConfiguration other) :
        this(other.ServerUrl, other.Hub.PANId, other.UserCredentials, other.HubCapabilities)
    {}
    
    /************************
     * Constructors
     ************************/
    public DeviceRepository(string serverUrl, Guid panId, UserCredentials2 user, IHubCapabilities hubcaps) :
        base(serverUrl, Urify(serverUrl, "PAN/" + panId + "/Devices"),
            ObjectRepository.GetInstance(panId), user, hubcaps)
    { }

    /// <summary>
    /// The result is every synced device whose IsProvisioned is false. The sync uses an empty
    /// relative path, so it reads the whole Devices collection.
    /// </summary>
    public virtual async Task<IEnumerable<Device>> GetUnprovisionedDevicesAsync(bool forceSearch, CancellationToken token)
    {
        // ignore force search
        return (await SyncItemsAsync("", token)).Where(e => e.IsProvisioned == false);
    }

    public virtual async Task<ActionResult> ProvisionAsync(Device obj, CancellationToken token)
    {
        // The path is the entity Id followed by "/Provision", with no leading slash. The JSON body
        // is a DeletePanPayload<bool> wrapping true.
        var requestMessage = CreateRequestMessage(HttpMethod.Post, obj.Entity.Id.ToString() + "/Provision", JsonConvert.SerializeObject(new DeletePanPayload<bool>(true)));
        
        var response = await HttpClient.SendAsync(requestMessage, token, null);

        // The request and its response are logged before the body is parsed.
        LogQuery(requestMessage, response);

        // The response Content is deserialized directly as an ActionResult, and that object is
        // returned.
        return JsonConvert.DeserializeObject<ActionResult>(response.Content);
    }
}
