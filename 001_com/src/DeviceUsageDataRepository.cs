/*
 * Repository for the usage data of one PAN, addressed at PAN/{panId}/DeviceUsageData under the
 * server URL. The HubConfiguration constructor forwards the server URL, hub PAN id, credentials
 * and capabilities to the main constructor.
 */
using System;
using com.oblania.API.Implementation;
using com.oblania.API.Implementation.Entities;

class DeviceUsageDataRepository : CloudRepositoryBase<DeviceUsageData, DeviceUsageDataEntity>
{
    /************************
     * Copy Constructors
     ************************/
    public DeviceUsageDataRepository(HubConfiguration other) :
        this(other.ServerUrl, other.Hub.PANId, other.UserCredentials, other.HubCapabilities)
    {}

    /************************
     * Constructors
     ************************/
    public DeviceUsageDataRepository(string serverUrl, Guid panId, UserCredentials2 user, IHubCapabilities hubcaps) :
        base(serverUrl, Urify(serverUrl, "PAN/" + panId + "/DeviceUsageData"),
            ObjectRepository.GetInstance(panId), user, hubcaps)
    { }
}
