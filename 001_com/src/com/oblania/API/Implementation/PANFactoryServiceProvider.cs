/*
 * Sends requests for one PAN to a service whose address is built from the server URL and the PAN
 * service port. Each request goes through RequestHandler.SendAsync with a serialized
 * OpFlags<bool>(true) body, under a path in "/v1/sysvar" or "/v1/objects/{PANId}". The refresh and
 * sync methods fetch PAN entities and then hand each one to BuildObjectModel, which passes every
 * child collection to a provider built from this one. The command methods post a named command
 * such as ResetPAN, QueryPANInfo or Identify, and several turn an unsuccessful Response into an
 * exception.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using com.oblania.API.Implementation.Entities;
using Newtonsoft.Json;
using com.oblania.API.Interfaces;

namespace com.oblania.API.Implementation
{
    internal class PANFactoryServiceProvider : FactoryServiceProvider<PAN, PANEntity>
    {
        /// <summary>
        /// Builds a PAN provider that shares the other provider's server URL, PAN id, user
        /// credentials and hub capabilities.
        /// </summary>
        public PANFactoryServiceProvider(FactoryServiceProvider other) : this(other.ServerUrl, other.PAN.PANId, other.UserCredentials, other.HubCapabilities) { }

        /// <summary>
        /// The base gets both the plain server URL and a factory URL built from it and
        /// Constants.PANServicePort, plus the repository that ObjectRepository.GetInstance returns
        /// for panId.
        /// </summary>
        public PANFactoryServiceProvider(string serverUrl, Guid panId, User user, HubCaps hubcaps) : base(serverUrl, BuildFactoryServerUrl(serverUrl, Constants.PANServicePort), ObjectRepository.GetInstance(panId), user, hubcaps) { }

        /// <summary>
        /// Returns the raw JSON without CheckResponse or parsing, which leaves interpretation to
        /// the caller. For example, logical 3, buttonNum 2 and longPress true give
        /// "/v1/sysvar/LocalButton:3?button=2&amp;longPress=True", because joining a bool into a
        /// string uses its "True"/"False" text.
        /// </summary>
        public async Task<string> UpdateButtonInGroup(int logical, int buttonNum, bool longPress, CancellationToken token)
        {
            var request = CreateRequest(HttpMethod.Get, "/v1/sysvar/LocalButton:" + logical + "?button=" + buttonNum + "&longPress=" + longPress, 
                JsonConvert.SerializeObject(new OpFlags<bool>(true)));
            var strJson = (await RequestHandler.SendAsync(request, token, null)).JsonData;
            return strJson;
        }

        /// <summary>
        /// Like the other sysvar calls, this returns the unparsed JSON and does not call
        /// CheckResponse.
        /// </summary>
        public async Task<string> UpdateOccupancyInRoom(int logical, CancellationToken token)
        {
            var request = CreateRequest(HttpMethod.Get, "/v1/sysvar/Occupancy:" + logical, 
                JsonConvert.SerializeObject(new OpFlags<bool>(true)));
            var strJson = (await RequestHandler.SendAsync(request, token, null)).JsonData;
            return strJson;
        }

        /// <summary>
        /// Only logical is required. For logical 5 with the defaults, the path is
        /// "/v1/sysvar/LocalLevel:5?isLinear=False&amp;channel=0&amp;subchannel=0", and the default
        /// token never cancels.
        /// </summary>
        public async Task<string> UpdateLevelInZone(int logical, bool isLinear = false, int channel = 0, int subchannel = 0, CancellationToken token = default(CancellationToken))
        {
            var request = CreateRequest(HttpMethod.Get, "/v1/sysvar/LocalLevel:" + logical + "?isLinear=" + isLinear.ToString() + "&channel=" + channel + "&subchannel=" + subchannel, 
                JsonConvert.SerializeObject(new OpFlags<bool>(true)));
            var strJson = (await RequestHandler.SendAsync(request, token, null)).JsonData;
            return strJson;
        }

        public async Task<string> UpdateBrightnessInZone(int logical, CancellationToken token)
        {
            var request = CreateRequest(HttpMethod.Get, "/v1/sysvar/Brightness:" + logical, 
                JsonConvert.SerializeObject(new OpFlags<bool>(true)));
            var strJson = (await RequestHandler.SendAsync(request, token, null)).JsonData;
            return strJson;
        }

        public async Task<Response<GroupEntity>> CreateGroup(PAN obj, string name, CancellationToken token)
        {
            // The name is URL encoded before it is joined into the query string.
            var request = CreateRequest(System.Net.Http.HttpMethod.Post, "/v1/objects/" + obj.PANId + "/Groups?name=" + Uri.EscapeDataString(name), 
                JsonConvert.SerializeObject(new OpFlags<bool>(true)));
            var response = await RequestHandler.SendAsync(request, token, null);
            // CheckResponse runs before the body is parsed, unlike the sysvar calls that return
            // raw JSON.
            CheckResponse(request, response);
            string strJson = response.JsonData;
            return JsonConvert.DeserializeObject<Response<GroupEntity>>(strJson);
        }

        /// <summary>
        /// Differs from the overload above only by adding an explicit id. For example, groupId 7
        /// and name "Hall A" give "Groups?name=Hall%20A&amp;id=7".
        /// </summary>
        public async Task<Response<GroupEntity>> CreateGroup(PAN obj, int groupId, string name, CancellationToken token)
        {
            var request = CreateRequest(System.Net.Http.HttpMethod.Post, "/v1/objects/" + obj.PANId + "/Groups?name=" + Uri.EscapeDataString(name) + "&id=" + groupId, 
                JsonConvert.SerializeObject(new OpFlags<bool>(true)));
            var response = await RequestHandler.SendAsync(request, token, null);
            CheckResponse(request, response);
            var strJson = response.JsonData;
            return JsonConvert.DeserializeObject<Response<GroupEntity>>(strJson);
        }

        public async Task<Response> DeleteGroup(Target target, CancellationToken token)
        {
            // target must be a Group: otherwise the as-cast yields null and reading group.PANId
            // throws. The command parameter is the target's EntityId.
            var group = target as Group;
            var request = CreateRequest(System.Net.Http.HttpMethod.Post, "/v1/objects/" + group.PANId + "/Command?command=DeleteGroup&parameter=" + target.EntityId, 
                JsonConvert.SerializeObject(new OpFlags<bool>(true)));
            var response = await RequestHandler.SendAsync(request, token, null);
            CheckResponse(request, response);
            String strJson = response.JsonData;
            return JsonConvert.DeserializeObject<Response>(strJson);
        }

        public override async Task RefreshItemAsync(PAN obj, CancellationToken token)
        {
            token.ThrowIfCancellationRequested();
            // Cancellation is checked once, before the request. The entity is fetched with 60000
            // passed through to HttpRequestGetItem.
            var respPAN = await HttpRequestGetItem(obj.Entity, token, 60000);
            if (respPAN.Success)
            {
                var entity = respPAN.Data;
                // The new entity is stored on the PAN before the child objects are rebuilt from
                // it. A failed fetch throws with Constants.i_PANServ and leaves the PAN unchanged.
                obj.SetEntity(entity);
                BuildObjectModel(entity);
            }
            else
            {
                throw new Exception(Constants.i_PANServ);
            }
        }

        public async Task GetChildItemsAsync(PAN obj, CancellationToken token)
        {
            // PAN here is the provider's own PAN, not obj. For each child type it reports, a sync
            // service created with this provider updates that PAN's current items of the type.
            // Each update is awaited before the next type starts.
            foreach (var itemType in PAN.GetChildItemTypes())
            {
                var childService = PAN.CreateSyncService(itemType, this);
                var items = PAN.GetItemsOfType(itemType);
                await childService.UpdateItemsAsync(items, token);
            }
        }

        /// <summary>
        /// Each collection on the entity is handed to CreateChildren of a new provider copied from
        /// this one, in the fixed order listed, for example devices before groups and groups before
        /// group relationships.
        /// </summary>
        private void BuildObjectModel(PANEntity panEntity)
        {
            new DeviceFactoryServiceProvider(this).CreateChildren(panEntity.Devices);
            new FirmwareFactoryServiceProvider(this).CreateChildren(panEntity.Firmware);
            new EmitterFactoryServiceProvider(this).CreateChildren(panEntity.Emitters);
            new NetworkInterfaceFactoryServiceProvider(this).CreateChildren(panEntity.NetworkInterfaces);
            new IOInterfaceFactoryServiceProvider(this).CreateChildren(panEntity.IOInterfaces);
            new IOFixtureFactoryServiceProvider(this).CreateChildren(panEntity.IOFixtures);
            new InputFixtureStateFactoryServiceProvider(this).CreateChildren(panEntity.InputFixtureStates);
            new SceneFactoryServiceProvider(this).CreateChildren(panEntity.Scenes);
            new SceneStateFactoryServiceProvider(this).CreateChildren(panEntity.SceneStates);
            new GroupFactoryServiceProvider(this).CreateChildren(panEntity.Groups);
            new GroupRelationshipFactoryServiceProvider(this).CreateChildren(panEntity.GroupRelationships);
            new DeviceUsageDataFactoryServiceProvider(this).CreateChildren(panEntity.DeviceUsageData);
            new EventFactoryServiceProvider(this).CreateChildren(panEntity.Events);
            new APIActionFactoryServiceProvider(this).CreateChildren(panEntity.APIActions);
            new BelridorHubFactoryServiceProvider(this).CreateChildren(panEntity.BelridorHubs);
            new BelridorDeviceFactoryServiceProvider(this).CreateChildren(panEntity.BelridorDevices);
            new EmitterSetFactoryServiceProvider(this).CreateChildren(panEntity.EmitterSets);
        }

        public override async Task<IEnumerable<PAN>> SyncItemsAsync(String resource, CancellationToken token)
        {
            // The base class does the fetch. Afterwards, every returned PAN has its child objects
            // built from its entity before the list is returned.
            var PANs = await base.SyncItemsAsync(resource, token);
            foreach(PAN pan in PANs)
            {
                BuildObjectModel(pan.Entity);
            }
            return PANs;
        }

        internal async Task SendBridgeableQueryPANInfo(PAN obj, bool force, CancellationToken token)
        {
            token.ThrowIfCancellationRequested();
            // With force set, the path becomes
            // "/v1/objects/{PANId}/Command?command=QueryPANInfo&parameter=1".
            String strJson = "/v1/objects/" + obj.PANId + "/Command?command=QueryPANInfo";
            // force adds "&parameter=1" to the QueryPANInfo command, and leaving it out sends the
            // plain query.
            if (force)
            {
                strJson += "&parameter=1";
            }
            var request = CreateRequest(HttpMethod.Post, strJson, 
                JsonConvert.SerializeObject(new OpFlags<bool>(true)));
            var strResult = (await RequestHandler.SendAsync(request, token, null)).JsonData;
            var respPANInfo = JsonConvert.DeserializeObject<Response>(strResult);
            // CheckResponse is not called here, so success depends only on the parsed body. A null
            // Response throws with just Constants.i_PANInfo, because joining a null string adds
            // nothing.
            if ((respPANInfo == null) || !respPANInfo.Success)
            {
                throw new Exception(Constants.i_PANInfo + (respPANInfo != null ? respPANInfo.ErrorMessage : null));
            }
        }

        internal async Task ResetObjectModel(PAN obj, CancellationToken token)
        {
            token.ThrowIfCancellationRequested();
            // Sends ResetPAN with no parameter. When Success is false, it throws
            // Constants.e_BridgeableReset followed by the server's error message.
            var strJson = "/v1/objects/" + obj.PANId + "/Command?command=ResetPAN";
            var request = CreateRequest(HttpMethod.Post, strJson, 
                JsonConvert.SerializeObject(new OpFlags<bool>(true)));
            var strResult = (await RequestHandler.SendAsync(request, token, null)).JsonData;

            var respPANInfo = JsonConvert.DeserializeObject<Response>(strResult);
            if (!respPANInfo.Success)
            {
                throw new Exception(Constants.e_BridgeableReset + respPANInfo.ErrorMessage);
            }
        }

        internal async Task<PublishingStatus> GetPublishingStatus(PAN pan, CancellationToken token)
        {
            token.ThrowIfCancellationRequested();
            // The path suffix comes from Constants.PAN_Actions_Publish, and the request is a POST.
            var strJson = "/v1/objects/" + pan.PANId + Constants.PAN_Actions_Publish;
            var request = CreateRequest(HttpMethod.Post, strJson, 
                JsonConvert.SerializeObject(new OpFlags<bool>(true)));

            var respHead = (await RequestHandler.SendAsync(request, token, null)).JsonData;
            PublishingStatus retval;
            // Any exception inside this block, including the one thrown for Success false, is
            // caught and replaced by a bare Exception. Callers therefore see no message or inner
            // exception.
            try
            {
                var respPAN = JsonConvert.DeserializeObject<Response<PublishingStatusEntity>>(respHead);
                if (!respPAN.Success)
                {
                    throw new Exception(Constants.e_BridgeableResp + respPAN.ErrorMessage);
                }
                retval = new PublishingStatus(respPAN.Data);
            }
            catch
            {
                throw new Exception();
            }

            return retval;
        }

        internal async Task EraseObjectModel(PAN obj, bool eraseObjectModel, CancellationToken token)
        {
            token.ThrowIfCancellationRequested();
            // With eraseObjectModel set, "&parameter=1" is added. Without it, the request matches
            // FactoryResetObjectModel.
            String strJson = "/v1/objects/" + obj.PANId + "/Command?command=ResetPAN";
            if (eraseObjectModel)
            {
                strJson += "&parameter=1";
            }
            var request = CreateRequest(HttpMethod.Post, strJson, 
                JsonConvert.SerializeObject(new OpFlags<bool>(true)));
            var response = await RequestHandler.SendAsync(request, token, null);
            // Only CheckResponse is applied, and the response body is not read.
            CheckResponse(request, response);
        }

        internal async Task FactoryResetObjectModel(PAN obj, CancellationToken token)
        {
            token.ThrowIfCancellationRequested();
            var strJson = "/v1/objects/" + obj.PANId + "/Command?command=ResetPAN";
            var request = CreateRequest(HttpMethod.Post, strJson, 
                JsonConvert.SerializeObject(new OpFlags<bool>(true)));
            var response = await RequestHandler.SendAsync(request, token, null);
            // Nothing is parsed from the body, and no error message is added beyond what
            // CheckResponse does.
            CheckResponse(request, response);
        }

        internal async Task<Response> SendBridgeableIdentifyObject(PAN pan, Device dev, CancellationToken token)
        {
            // The device is named by dev.Entity.Id, and the request is addressed through the PAN's
            // command endpoint.
            var strJson = "/v1/objects/" + pan.PANId + "/Command?command=Identify&parameter=" + dev.Entity.Id;
            var request = CreateRequest(HttpMethod.Post, strJson,
                JsonConvert.SerializeObject(new OpFlags<bool>(true)));
            var response = await RequestHandler.SendAsync(request, token, null);
            // The result is checked twice: first through CheckResponse, then through the parsed
            // Success flag. A null or unsuccessful Response throws with
            // Constants.e_BridgeableIdentifyDevice and the server message when there is one.
            CheckResponse(request, response);
            var idResp = JsonConvert.DeserializeObject<Response>(response.JsonData);
            if ((idResp == null) ||  !idResp.Success)
            {
                throw new Exception(Constants.e_BridgeableIdentifyDevice + (idResp != null ? idResp.ErrorMessage : null));
            }
            return idResp;
        }

        protected override async Task ActOnServerEntity(PANEntity entity, CancellationToken token)
        {
            token.ThrowIfCancellationRequested();

            // The entity is serialized and then read back as ShallowPANEntity. The copy keeps only
            // the members ShallowPANEntity declares, since Json.NET skips unknown JSON properties
            // by default, so the PUT body omits the rest of the entity.
            var entityDesrt = JsonConvert.DeserializeObject<ShallowPANEntity>(JsonConvert.SerializeObject(entity));

            var resource = entity.Id;

            // The request path is just the entity's Id as text, and the shallow copy is sent as a
            // PUT.
            var request = CreateRequest(HttpMethod.Put, resource.ToString(), JsonConvert.SerializeObject(entityDesrt));
            var result = await RequestHandler.SendAsync(request, token, null);
            CheckResponse(request, result);
        }
    }
}
