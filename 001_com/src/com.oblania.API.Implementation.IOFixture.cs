/*
 * Defines one repository class per kind of PAN object, each a thin subclass of CloudRepositoryBase
 * that only fixes its REST resource path and hands the server URL, an object repository for the
 * PAN, the user credentials and the hub capabilities to the base. Each repository can be built
 * either from explicit values or from a HubConfiguration, whose overload just unpacks four values
 * and chains to the explicit constructor. IOInterfaceRepository adds one call that posts a level
 * change and returns the hub's parsed reply. A JSON-serializable credential type and a capability
 * set that reports every optional hub feature as off complete the file.
 */
using System;
using System.Net.Http;
using Newtonsoft.Json;
using System.Threading.Tasks;
using System.Threading;
using System.Runtime.CompilerServices;
using XLabs.Ioc;
using Oblania.Sync;

using com.oblania.API.Implementation;
using com.oblania.API.Implementation.Entities;

/// <summary>
/// The resource path here is "PAN/{panId}/IOFixtures"; every repository below follows the same
/// two-constructor shape and differs only in its model and entity types and the final path segment.
/// </summary>
internal class IOFixtureRepository : CloudRepositoryBase<IOFixture, IOFixtureEntity>
{
    /// <summary>
    /// Only the server URL, the local entity's PAN id, the credentials and the capabilities are
    /// read from the configuration, so the configuration object itself is not passed on to the
    /// base.
    /// </summary>
    public IOFixtureRepository(HubConfiguration other) : this(other.ServerUrl, other.localentity.PANId, other.UserCredentials, other.HubCapabilities) { }
    /// <summary>
    /// The Guid is concatenated through its ToString(), giving its hyphenated form, for example
    /// "PAN/xxxxxxxx-xxxx-xxxx-xxxx-xxxxxxxxxxxx/IOFixtures", before BuildResourceList combines it
    /// with serverUrl; the same panId also picks the object repository through
    /// ObjectRepository.GetInstance.
    /// </summary>
    public IOFixtureRepository(string serverUrl, Guid panId, UserCredentials2 user, IHubCapabilities hubcaps) : base(serverUrl, BuildResourceList(serverUrl, "PAN/" + panId + "/IOFixtures"), ObjectRepository.GetInstance(panId), user, hubcaps) { }
}

/// <summary>
/// Besides the operations inherited from CloudRepositoryBase, this repository can send a level
/// command to a touchpad faceplate.
/// </summary>
internal class IOInterfaceRepository : CloudRepositoryBase<IOInterface, IOInterfaceEntity>
{
    public IOInterfaceRepository(HubConfiguration other) : this(other.ServerUrl, other.localentity.PANId, other.UserCredentials, other.HubCapabilities) { }
    public IOInterfaceRepository(string serverUrl, Guid panId, UserCredentials2 user, IHubCapabilities hubcaps) : base(serverUrl, BuildResourceList(serverUrl, "PAN/" + panId + "/IOInterfaces"), ObjectRepository.GetInstance(panId), user, hubcaps) { }

    /// <summary>
    /// Sets the level of a given touchpad faceplate
    /// </summary>
    /// <param name="touchpadFaceplate"> Reference to the faceplate we are going to set</param>
    /// <param name="value">Level to set</param>
    /// <param name="token">Cancellation token for the task</param>
    /// <returns>The result reported by the hub</returns>
    public async Task<ActionResult> SetLevelAsync(TouchpadFaceplate touchpadFaceplate, int value, CancellationToken token)
    {
        // The path is relative to this repository's resource and carries the object id, the client
        // id and the level as query text, so for ObjectID 12 and level 75 it reads
        // "/12/SetLevel?clientId=...&level=75"; the body is a serialized FlagPayload<bool>(true)
        // whatever the level.
        var req = BuildRequest(HttpMethod.Post, "/"+touchpadFaceplate.ObjectID+"/SetLevel?clientId=" + ObjectRepository.ClientId + "&level=" + value, JsonConvert.SerializeObject(new FlagPayload<bool>(true)));

        ApiResponse2 resp = await httpClient.SendAsync(req, token, null);
        // Logging comes before parsing, so the request and reply are recorded even if
        // deserializing the body then throws.
        LogHttpResponse(req, resp);
        return JsonConvert.DeserializeObject<ActionResult>(resp.Body);
    }

}


internal class InputFixtureStateRepository : CloudRepositoryBase<InputFixtureState, InputFixtureStateEntity>
{
    public InputFixtureStateRepository(HubConfiguration other) : this(other.ServerUrl, other.localentity.PANId, other.UserCredentials, other.HubCapabilities) { }
    public InputFixtureStateRepository(string serverUrl, Guid panId, UserCredentials2 user, IHubCapabilities hubcaps) : base(serverUrl, BuildResourceList(serverUrl, "PAN/" + panId + "/InputFixtureStates"), ObjectRepository.GetInstance(panId), user, hubcaps) { }
}

internal class NetworkInterfaceRepository : CloudRepositoryBase<NetworkInterface, NetworkInterfaceEntity>
{
    public NetworkInterfaceRepository(HubConfiguration other) : this(other.ServerUrl, other.localentity.PANId, other.UserCredentials, other.HubCapabilities) { }
    public NetworkInterfaceRepository(string serverUrl, Guid panId, UserCredentials2 user, IHubCapabilities hubcaps) : base(serverUrl, BuildResourceList(serverUrl, "PAN/" + panId + "/NetworkInterfaces"), ObjectRepository.GetInstance(panId), user, hubcaps) { }
}

internal class SceneRepository : CloudRepositoryBase<Scene, SceneEntity>
{
    public SceneRepository(HubConfiguration other) : this(other.ServerUrl, other.localentity.PANId, other.UserCredentials, other.HubCapabilities) { }
    public SceneRepository(string serverUrl, Guid panId, UserCredentials2 user, IHubCapabilities hubcaps) : base(serverUrl, BuildResourceList(serverUrl, "PAN/" + panId + "/Scenes"), ObjectRepository.GetInstance(panId), user, hubcaps) { }
}

internal class SceneStateRepository : CloudRepositoryBase<SceneState, SceneStateEntity>
{
    public SceneStateRepository(HubConfiguration other) : this(other.ServerUrl, other.localentity.PANId, other.UserCredentials, other.HubCapabilities) { }
    public SceneStateRepository(string serverUrl, Guid panId, UserCredentials2 user, IHubCapabilities hubcaps) : base(serverUrl, BuildResourceList(serverUrl, "PAN/" + panId + "/SceneStates"), ObjectRepository.GetInstance(panId), user, hubcaps) { }
}

internal class APIActionRepository : CloudRepositoryBase<APIAction, APIActionEntity>
{
    public APIActionRepository(HubConfiguration other) : this(other.ServerUrl, other.localentity.PANId, other.UserCredentials, other.HubCapabilities) { }
    public APIActionRepository(string serverUrl, Guid panId, UserCredentials2 user, IHubCapabilities hubcaps) : base(serverUrl, BuildResourceList(serverUrl, "PAN/" + panId + "/APIActions"), ObjectRepository.GetInstance(panId), user, hubcaps) { }
}

internal class EventRepository : CloudRepositoryBase<Event, EventEntity>
{
    public EventRepository(HubConfiguration other) : this(other.ServerUrl, other.localentity.PANId, other.UserCredentials, other.HubCapabilities) { }
    public EventRepository(string serverUrl, Guid panId, UserCredentials2 user, IHubCapabilities hubcaps) : base(serverUrl, BuildResourceList(serverUrl, "PAN/" + panId + "/Events"), ObjectRepository.GetInstance(panId), user, hubcaps) { }
}

internal class InterpanBridgeRepository : CloudRepositoryBase<InterpanBridge, InterpanBridgeEntity>
{
    public InterpanBridgeRepository(HubConfiguration other) : this(other.ServerUrl, other.localentity.PANId, other.UserCredentials, other.HubCapabilities) { }
    public InterpanBridgeRepository(string serverUrl, Guid panId, UserCredentials2 user, IHubCapabilities hubcaps) : base(serverUrl, BuildResourceList(serverUrl, "PAN/" + panId + "/InterpanBridges"), ObjectRepository.GetInstance(panId), user, hubcaps) { }
}

internal class BelridorHubRepository : CloudRepositoryBase<BelridorHub, BelridorHubEntity>
{
    public BelridorHubRepository(HubConfiguration other) : this(other.ServerUrl, other.localentity.PANId, other.UserCredentials, other.HubCapabilities) { }
    public BelridorHubRepository(string serverUrl, Guid panId, UserCredentials2 user, IHubCapabilities hubcaps) : base(serverUrl, BuildResourceList(serverUrl, "PAN/" + panId + "/BelridorHubs"), ObjectRepository.GetInstance(panId), user, hubcaps) { }
}

internal class BelridorDeviceRepository : CloudRepositoryBase<BelridorDevice, BelridorDeviceEntity>
{
    public BelridorDeviceRepository(HubConfiguration other) : this(other.ServerUrl, other.localentity.PANId, other.UserCredentials, other.HubCapabilities) { }
    public BelridorDeviceRepository(string serverUrl, Guid panId, UserCredentials2 user, IHubCapabilities hubcaps) : base(serverUrl, BuildResourceList(serverUrl, "PAN/" + panId + "/BelridorDevices"), ObjectRepository.GetInstance(panId), user, hubcaps) { }
}

internal class EmitterSetRepository : CloudRepositoryBase<EmitterSet, EmitterSetEntity>
{
    public EmitterSetRepository(HubConfiguration other) : this(other.ServerUrl, other.localentity.PANId, other.UserCredentials, other.HubCapabilities) { }
    public EmitterSetRepository(string serverUrl, Guid panId, UserCredentials2 user, IHubCapabilities hubcaps) : base(serverUrl, BuildResourceList(serverUrl, "PAN/" + panId + "/EmitterSets"), ObjectRepository.GetInstance(panId), user, hubcaps) { }
}

/// <summary>
/// Marked [JsonObject] so Json.NET treats it as an object; in its default opt-out mode the public
/// Username and Password properties are written, while the private backing fields are not
/// serialized on their own.
/// </summary>
[JsonObject]
public class LoginCredentials : UserCredentials2
{
    private string username;
    private string password;

    public string Username
    {
        get { return username; }
        set { username = value; }
    }

    public string Password
    {
        get { return password; }
        set { password = value; }
    }

}


/// <summary>
/// Each flag is a constant false, so this describes a hub that offers none of the optional
/// features, and the values cannot change at runtime.
/// </summary>
internal class DefaultHubCapabilities : IHubCapabilities//Describes what the connected hub is capable of.
{
    public bool SupportsCompressedBody
    {
        get { return false; }
    }
    public bool SupportsMultiPut
    {
        get { return false; }
    }
    
    public bool SupportsV2Observers
    {
        get { return false; }
    }
}
