using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using com.oblania.API.Implementation.Entities;
using Newtonsoft.Json;
using System.Net.Http;


#if PORTABLE
using com.oblania.API.Implementation.Portable;
#endif

namespace com.oblania.API.Implementation
{
    #region Device collection
    class DeviceCollection : ItemCollection<Device, DeviceEntity>
    {

        public DeviceCollection(ObjectCollectionBase other) : this(other.ServerUrl, other.panCred.PANId, other.UserCredentials, other.HubCapabilities)
        {
        }

        public DeviceCollection(string serverUrl, Guid panId, UserCredentials user, HubCapabilities hubcaps) : base(serverUrl, BuildUrl(serverUrl, CoAPCollectionUrl + panId + "/Hardware/"), ObjectRepository.GetInstance(panId), user, hubcaps)
        {
        }

        /// <summary>
        /// Get a collection of device objects which have have not yet been provisioned.
        /// </summary>
        /// <param name="forceSearch">Not used by this implementation.</param>
        /// <param name="token">If you would like to cancel this operation, pass this token to the constructor and call Cancel() to cancel this method.</param>
        /// <returns>A list of devices which have not yet been provisioned.</returns>
        public virtual async Task<IEnumerable<Device>> GetUnprovisionedItemsAsync(bool forceSearch, CancellationToken token)
        {
            var res = await SyncItemsAsync("", token);
            return from e in res where !e.IsProvisioned select e;
        }

        /// <summary>
        /// Remove a device from the PAN and also delete all associated data with it.
        /// </summary>
        /// <param name="obj">The device to erase.</param>
        /// <param name="token">A token to cancel this operation if desired.</param>
        public virtual async Task<CoAP.ResponseDetail> EraseDeviceAsync(Device obj, CancellationToken token)
        {
            var req = BuildRequest(HttpMethod.Post, obj.Entity.Id + "/PurgeData", JsonConvert.SerializeObject(new { generateSimulatedLamp = true })); 
            var httpRes = await _client.SendAsync(req, token);
            HandleResponse(req, httpRes);
            var content = httpRes.Content;
            var res = JsonConvert.DeserializeObject<CoAP.ResponseDetail>(content);
            return res;
        }
    }
    #endregion

    #region Device usage data collection
    class DeviceUsageCollection : ItemCollection<DeviceUsageData, DeviceUsageDataEntity>
    {

        public DeviceUsageCollection(ObjectCollectionBase other) : this(other.ServerUrl, other.panCred.PANId, other.UserCredentials, other.HubCapabilities)
        {
        }

        public DeviceUsageCollection(string serverUrl, Guid panId, UserCredentials user, HubCapabilities hubcaps) : base(serverUrl, BuildUrl(serverUrl, CoAPCollectionUrl + panId + "/DeviceUsage/"), ObjectRepository.GetInstance(panId), user, hubcaps)
        {
        }


    }
    #endregion

    #region Firmware collection
    class FirmwareCollection : ItemCollection<Firmware, FirmwareEntity>
    {
        public FirmwareCollection(ObjectCollectionBase other) : this(other.ServerUrl, other.panCred.PANId, other.UserCredentials, other.HubCapabilities)
        {
        }

        public FirmwareCollection(string serverUrl, Guid panId, UserCredentials user, HubCapabilities hubcaps) : base(serverUrl, BuildUrl(serverUrl, CoAPCollectionUrl + panId + "/Firmware/"), ObjectRepository.GetInstance(panId), user, hubcaps)
        {
        }
    }
    #endregion

    #region Emitter collection
    class EmitterCollection : ItemCollection<Emitter, EmitterEntity>
    {

        public EmitterCollection(ObjectCollectionBase other) : this(other.ServerUrl, other.panCred.PANId, other.UserCredentials, other.HubCapabilities)
        {
        }

        public EmitterCollection(string serverUrl, Guid panId, UserCredentials user, HubCapabilities hubcaps) : base(serverUrl, BuildUrl(serverUrl, CoAPCollectionUrl + panId + "/Emitter/"), ObjectRepository.GetInstance(panId), user, hubcaps)
        {
        }

        /// <summary>
        /// Change the specified emitter to the specified state.
        /// </summary>
        /// <param name="emitter">The emitter to change states of.</param>
        /// <param name="state">The new state.</param>
        /// <param name="token">A token to allow cancelling this operation.</param>
        /// <returns>An object containing a success flag and metadata indicating the result of this action.</returns>
        public async Task<CoAP.ResponseDetail> ChangeEmitterState(IEmitter emitter, LampState state, CancellationToken token)
        {
            var req = BuildRequest(HttpMethod.Put, CoAPCollectionUrl + emitter.Id + "/state", JsonConvert.SerializeObject(state)); 
            var httpRes = await _client.SendAsync(req, token);
            HandleResponse(req, httpRes);
            var content = httpRes.Content;
            var res = JsonConvert.DeserializeObject<CoAP.ResponseDetail>(content);
            return res;
        }
    }
    #endregion

    #region Group collection
    class GroupCollection : ItemCollection<Group, GroupEntity>
    {
        public GroupCollection(ObjectCollectionBase other) : this(other.ServerUrl, other.panCred.PANId, other.UserCredentials, other.HubCapabilities)
        {
        }

        public GroupCollection(string serverUrl, Guid panId, UserCredentials user, HubCapabilities hubcaps) : base(serverUrl, BuildUrl(serverUrl, CoAPCollectionUrl + panId + "/Group/"), ObjectRepository.GetInstance(panId), user, hubcaps)
        {
        }

        /// <summary>
        /// Change all lamps and groups contained within this group to a certiain lamp state.
        /// </summary>
        /// <param name="group">The group to change states.</param>
        /// <param name="state">The state to change to.</param>
        /// <param name="token">A token to cancel this operation.</param>
        /// <returns>An object containing a success flag and metadata indicating the result of this action.</returns>
        public async Task<CoAP.ResponseDetail> SetGroupState(IGroup group, LampState state, CancellationToken token)
        {
            var req = BuildRequest(HttpMethod.Put, CoAPCollectionUrl + group.Id + "/state", JsonConvert.SerializeObject(state)); 
            var httpRes = await _client.SendAsync(req, token);
            HandleResponse(req, httpRes);
            var content = httpRes.Content;
            var res = JsonConvert.DeserializeObject<CoAP.ResponseDetail>(content);
            return res;
        }
        /// <summary>
        /// Add a child emitter/group to a group.
        /// </summary>
        /// <param name="group">The group which will be a parent for the child.</param>
        /// <param name="child">The child object (emitter or group) to add to the parent.</param>
        /// <param name="token">A token to cancel this operation.</param>
        /// <returns>An object containing a success flag and metadata indicating the result of this action.</returns>
        public async Task<CoAP.ResponseDetail> AddChildToGroup(IGroup group, IGroupMember child, CancellationToken token)
        {
            var req = BuildRequest(HttpMethod.Post, CoAPCollectionUrl + group.Id + "/" + child.Id, JsonConvert.SerializeObject(new { _____ = true }));
            var httpRes = await _client.SendAsync(req, token);
            var content = httpRes.Content;
            var res = JsonConvert.DeserializeObject<CoAP.ResponseDetail>(content);
            return res;
        }
        /// <summary>
        /// Remove a child object (emitter or group) from another group.
        /// </summary>
        /// <param name="group">The group from which the child is removed.</param>
        /// <param name="child">The child object (emitter or group) to remove from the group.</param>
        /// <param name="token">A token to cancel this operation.</param>
        /// <returns>An object containing a success flag and metadata indicating the result of this action.</returns>
        public async Task<CoAP.ResponseDetail> RemoveChildFromGroup(IGroup group, IGroupMember child, CancellationToken token)
        {
            var req = BuildRequest(HttpMethod.Post, CoAPCollectionUrl + group.Id + "/" + child.Id, JsonConvert.SerializeObject(new { _____ = true }));
            var httpRes = await _client.SendAsync(req, token);
            var content = httpRes.Content;
            var res = JsonConvert.DeserializeObject<CoAP.ResponseDetail>(content);
            return res;
        }
    }
    #endregion

    #region Group Relationship collection
    class GroupRelationshipCollection : ItemCollection<GroupRelationship, GroupRelationshipEntity>
    {
        public GroupRelationshipCollection(ObjectCollectionBase other) : this(other.ServerUrl, other.panCred.PANId, other.UserCredentials, other.HubCapabilities)
        {
        }

        public GroupRelationshipCollection(string serverUrl, Guid panId, UserCredentials user, HubCapabilities hubcaps) : base(serverUrl, BuildUrl(serverUrl, CoAPCollectionUrl + panId + "/GroupRelationship/"), ObjectRepository.GetInstance(panId), user, hubcaps)
        {
        }
    }
    #endregion
}
