/*
 * Keeps one PAN record in step with a cloud server and drives server-side operations on it. A PAN
 * entity can arrive through RefreshItemAsync or SyncItemsAsync; StoreChildEntities then hands each
 * of its nested collections to a per-kind repository. Other methods build requests with
 * CreateRequest, send them through Client, and read the JSON replies. These cover debug commands
 * addressed by a logical device number, group creation and deletion, publishing control, slave
 * teardown and publish, and device deprovisioning. PutEntityAsync writes back only a shallow form
 * of the entity.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using com.oblania.API.Implementation;
using com.oblania.API.Implementation.Entities;
using com.oblania.API.Interfaces;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Oblania.Types;
using System.Threading;
using System.Net.Http;

internal class PanService : CloudRepositoryBase<PAN, PANEntity>
{
	/// <summary>
	/// Reads the server URL, PAN id, credentials and hub capabilities out of the configuration and
	/// passes them to the other constructor.
	/// </summary>
	public PanService(HubConfiguration other) : this(other.ServerUrl, other.Repository.PANId, other.UserCredentials, other.HubCapabilities)
	{
	}

	/// <summary>
	/// The resource path is built from serverUrl and "PAN", and the object repository comes from
	/// ObjectRepository.GetInstance for this panId.
	/// </summary>
	public PanService(string serverUrl, Guid panId, UserCredentials2 user, IHubCapabilities hubcaps)
		: base(serverUrl, BuildResourcePath(serverUrl, "PAN"), ObjectRepository.GetInstance(panId), user, hubcaps)
	{
	}

	/// <summary>
	/// Stores seventeen child collections of the entity, each through a new repository wrapping
	/// this service.
	/// </summary>
	private void StoreChildEntities(PANEntity panEntity)
	{
		new DeviceRepository(this).StoreItems(panEntity.Devices);
		new FirmwareRepository(this).StoreItems(panEntity.Firmware);
		new EmitterRepository(this).StoreItems(panEntity.Emitters);
		new NetworkInterfaceRepository(this).StoreItems(panEntity.NetworkInterfaces);
		new IOInterfaceRepository(this).StoreItems(panEntity.IOInterfaces);
		new IOFixtureRepository(this).StoreItems(panEntity.IOFixtures);
		new InputFixtureStateRepository(this).StoreItems(panEntity.InputFixtureStates);
		new SceneRepository(this).StoreItems(panEntity.Scenes);
		new SceneStateRepository(this).StoreItems(panEntity.SceneStates);
		new GroupRepository(this).StoreItems(panEntity.Groups);
		new GroupRelationshipRepository(this).StoreItems(panEntity.GroupRelationships);
		new DeviceUsageDataRepository(this).StoreItems(panEntity.DeviceUsageData);
		new EventRepository(this).StoreItems(panEntity.Events);
		new APIActionRepository(this).StoreItems(panEntity.APIActions);
		new BelridorHubRepository(this).StoreItems(panEntity.BelridorHubs);
		new BelridorDeviceRepository(this).StoreItems(panEntity.BelridorDevices);
		new EmitterSetRepository(this).StoreItems(panEntity.EmitterSets);
	}

	/// <summary>
	/// Gives the async override below a way to run the base sync, which does not store child
	/// collections.
	/// </summary>
	private Task<IEnumerable<PAN>> BaseSyncItemsAsync(string a, CancellationToken b)
	{
		return base.SyncItemsAsync(a, b);
	}

	public override async Task RefreshItemAsync(PAN obj, CancellationToken token)
	{
		token.ThrowIfCancellationRequested();
		// Fixed timeout value passed to FetchEntityAsync for every refresh.
		int timeout = 60000;
		ApiResponse<PANEntity> response = await FetchEntityAsync(obj.Entity, token, timeout);
		if (response.Success)
		{
			PANEntity data = response.Data;
			// The PAN takes the fetched entity before its children are stored, so both reflect the
			// same server reply.
			obj.SetEntity(data);
			StoreChildEntities(data);
		}
		else
		{
			// Any unsuccessful reply ends up here, whatever the cause, with the same message.
			throw new Exception("PAN does not exist!");
		}
	}

	public async Task<string> ActivateHwButtonAsync(int logical, int buttonNum, bool longPress, CancellationToken token)
	{
		// The debug calls use GET with a JSON body of FlagPayload<bool>(true). Booleans
		// concatenate as "True" or "False". The reply text is returned without EnsureSuccess, so
		// an error body comes back as an ordinary string.
		ApiRequest rquest = CreateRequest(HttpMethod.Get, "/dbg/activatehwbutton?logical=" + logical + "&buttonNum=" + buttonNum + "&longPress=" + longPress, JsonConvert.SerializeObject(new FlagPayload<bool>(true)));
		ApiResponse2 response = await Client.SendAsync(rquest, token);
		return response.Content;
	}

	public async Task<string> GetHwButtonStatusAsync(int logical, CancellationToken token)
	{
		ApiRequest rquest = CreateRequest(HttpMethod.Get, "/dbg/gethwbuttonstatus?logical=" + logical, JsonConvert.SerializeObject(new FlagPayload<bool>(true)));
		ApiResponse2 response = await Client.SendAsync(rquest, token);
		return response.Content;
	}

	public async Task<string> GetValuesAsync(int logical, bool isLinear = false, int channel = 0, int subchannel = 0, CancellationToken token = default(CancellationToken))
	{
		// With the defaults, GetValuesAsync(5) requests
		// "/dbg/getvls?logical=5&islinear=False&channel=0&subchannel=0".
		ApiRequest rquest = CreateRequest(HttpMethod.Get, "/dbg/getvls?logical=" + logical + "&islinear=" + isLinear + "&channel=" + channel + "&subchannel=" + subchannel, JsonConvert.SerializeObject(new FlagPayload<bool>(true)));
		ApiResponse2 response = await Client.SendAsync(rquest, token);
		return response.Content;
	}

	public async Task<string> RebootDeviceAsync(int logical, CancellationToken token)
	{
		ApiRequest rquest = CreateRequest(HttpMethod.Get, "/dbg/rebootDevice?logical=" + logical, JsonConvert.SerializeObject(new FlagPayload<bool>(true)));
		ApiResponse2 response = await Client.SendAsync(rquest, token);
		return response.Content;
	}

	public async Task SyncChildItemsAsync(PAN obj, CancellationToken token)
	{
		// For each child type the repository reports, a sync service is created and handed every
		// local item of that type. The types are processed one at a time.
		IEnumerator<Type> enumerator = Repository.GetChildItemTypes().GetEnumerator();
		try
		{
			while (enumerator.MoveNext())
			{
				Type current = enumerator.Current;
				IHubClient service = Repository.CreateSyncService(current, this);
				await service.UpdateItemsAsync(Repository.GetItemsOfType(current), token);
			}
		}
		finally
		{
			// Disposing in finally releases the enumerator even when an update throws or the token
			// is cancelled.
			if (enumerator != null)
			{
				((IDisposable)enumerator).Dispose();
			}
		}
	}

	public async Task<ApiResponse<GroupEntity>> CreateGroupAsync(PAN obj, string name, CancellationToken token)
	{
		// The name is URL encoded before it is put into the query string.
		ApiRequest rquest = CreateRequest(HttpMethod.Post, "/" + obj.PANId + "/CreateGroup?Name=" + Uri.EscapeDataString(name), JsonConvert.SerializeObject(new FlagPayload<bool>(true)));
		ApiResponse2 response = await Client.SendAsync(rquest, token);
		// The HTTP result is checked before the body is parsed, so a failed call is reported
		// before any deserialization.
		EnsureSuccess(rquest, response);
		return JsonConvert.DeserializeObject<ApiResponse<GroupEntity>>(response.Content);
	}

	public async Task<ApiResponse<GroupEntity>> CreateGroupWithAddressAsync(PAN obj, int groupId, string name, CancellationToken token)
	{
		// The groupId value is sent as the address query parameter.
		ApiRequest rquest = CreateRequest(HttpMethod.Post, "/" + obj.PANId + "/CreateGroup?Name=" + Uri.EscapeDataString(name) + "&address=" + groupId, JsonConvert.SerializeObject(new FlagPayload<bool>(true)));
		ApiResponse2 response = await Client.SendAsync(rquest, token);
		EnsureSuccess(rquest, response);
		return JsonConvert.DeserializeObject<ApiResponse<GroupEntity>>(response.Content);
	}

	public async Task<ActionResult> DeleteGroupAsync(GroupRef target, CancellationToken token)
	{
		// The target must be a Group, because its PANId is read from the cast result; the query
		// uses target.Id.
		Group group = target as Group;
		ApiRequest rquest = CreateRequest(HttpMethod.Post, "/" + group.PANId + "/DeleteGroup?Guid=" + target.Id, JsonConvert.SerializeObject(new FlagPayload<bool>(true)));
		ApiResponse2 response = await Client.SendAsync(rquest, token);
		EnsureSuccess(rquest, response);
		return JsonConvert.DeserializeObject<ActionResult>(response.Content);
	}

	public override async Task<IEnumerable<PAN>> SyncItemsAsync(string resource, CancellationToken token)
	{
		IEnumerable<PAN> items = await BaseSyncItemsAsync(resource, token);
		foreach (PAN pan in items)
		{
			// Every PAN returned by the base sync has its child collections stored.
			StoreChildEntities(pan.Entity);
		}
		return items;
	}

	internal async Task StartPublishingAsync(PAN obj, bool force, CancellationToken token)
	{
		token.ThrowIfCancellationRequested();
		string resource = "/" + obj.PANId + "/StartPublishing";
		// With force set, the resource becomes "/{PANId}/StartPublishing?force=True".
		if (force)
		{
			resource += "?force=True";
		}
		ApiRequest request = CreateRequest(HttpMethod.Post, resource, JsonConvert.SerializeObject(new FlagPayload<bool>(true)));
		ApiResponse2 response = await Client.SendAsync(request, token);
		// Success is judged from the ActionResult in the body, not the HTTP status. A null result
		// gives the message "Start publish error: " with nothing after it.
		ActionResult result = JsonConvert.DeserializeObject<ActionResult>(response.Content);
		if (result == null || !result.Success)
		{
			throw new Exception("Start publish error: " + (result != null ? result.Message : null));
		}
	}

	internal async Task StopPublishingAsync(PAN obj, CancellationToken token)
	{
		token.ThrowIfCancellationRequested();
		string resource = "/" + obj.PANId + "/StopPublishing";
		ApiRequest request = CreateRequest(HttpMethod.Post, resource, JsonConvert.SerializeObject(new FlagPayload<bool>(true)));
		ApiResponse2 response = await Client.SendAsync(request, token);
		ActionResult result = JsonConvert.DeserializeObject<ActionResult>(response.Content);
		// The body's Success flag alone decides whether the stop counts as failed.
		if (!result.Success)
		{
			throw new Exception("Stop publish error: " + result.Message);
		}
	}

	internal async Task<IPublishingStatus> GetPublishingStatusAsync(PAN obj, CancellationToken token)
	{
		token.ThrowIfCancellationRequested();
		string resource = "/" + obj.PANId + "/GetPublishingStatus";
		ApiRequest request = CreateRequest(HttpMethod.Post, resource, JsonConvert.SerializeObject(new FlagPayload<bool>(true)));
		ApiResponse2 response = await Client.SendAsync(request, token);
		ApiResponse<PublishingStatusEntity> status;
		// The catch replaces every exception, including the unsuccessful-status one thrown inside
		// the try, with a bare Exception. Callers therefore get no message for either case.
		try
		{
			status = JsonConvert.DeserializeObject<ApiResponse<PublishingStatusEntity>>(response.Content);
			if (!status.Success)
			{
				throw new Exception("GetPublishingStatus error: " + status.Message);
			}
			return new PublishingStatus(status.Data);
		}
		catch (Exception)
		{
			throw new Exception();
		}
	}

	internal async Task SlaveTeardownAsync(PAN obj, bool eraseObjectModel, CancellationToken token)
	{
		token.ThrowIfCancellationRequested();
		string resource = "/" + obj.PANId + "/SlaveTeardown";
		// With eraseObjectModel set, "?eraseObjectModel=True" is appended.
		if (eraseObjectModel)
		{
			resource += "?eraseObjectModel=True";
		}
		ApiRequest request = CreateRequest(HttpMethod.Post, resource, JsonConvert.SerializeObject(new FlagPayload<bool>(true)));
		ApiResponse2 response = await Client.SendAsync(request, token);
		// Only the HTTP-level result is checked here; the reply body is not parsed.
		EnsureSuccess(request, response);
	}

	internal async Task SlavePublishAsync(PAN obj, CancellationToken token)
	{
		token.ThrowIfCancellationRequested();
		string resource = "/" + obj.PANId + "/SlavePublish";
		ApiRequest request = CreateRequest(HttpMethod.Post, resource, JsonConvert.SerializeObject(new FlagPayload<bool>(true)));
		ApiResponse2 response = await Client.SendAsync(request, token);
		EnsureSuccess(request, response);
	}

	internal async Task<ActionResult> DeprovisionAsync(PAN pan, Device dev, CancellationToken token)
	{
		// The device is named by the Guid of its entity, sent as the guid query parameter.
		ApiRequest request = CreateRequest(HttpMethod.Post, "/" + pan.PANId + "/Deprovision?guid=" + dev.Entity.Id.ToString(), JsonConvert.SerializeObject(new FlagPayload<bool>(true)));
		ApiResponse2 response = await Client.SendAsync(request, token);
		// There are two checks: EnsureSuccess for the transport, then the body's Success flag. The
		// result is returned only when both pass.
		EnsureSuccess(request, response);
		ActionResult result = JsonConvert.DeserializeObject<ActionResult>(response.Content);
		if (result == null || !result.Success)
		{
			throw new Exception("Deprovision error: " + (result != null ? result.Message : null));
		}
		return result;
	}

	protected override async Task PutEntityAsync(PANEntity entity, CancellationToken token)
	{
		token.ThrowIfCancellationRequested();
		// Serializing the entity and deserializing it as ShallowPANEntity keeps only the members
		// that type declares. JSON members it lacks are ignored by default.
		ShallowPANEntity content = JsonConvert.DeserializeObject<ShallowPANEntity>(JsonConvert.SerializeObject(entity));
		// Unlike the other calls, the resource is the bare entity Id with no leading slash.
		string resource = entity.Id.ToString();
		ApiRequest request = CreateRequest(HttpMethod.Put, resource, JsonConvert.SerializeObject(content));
		ApiResponse2 response = await Client.SendAsync(request, token);
		EnsureSuccess(request, response);
	}
}
