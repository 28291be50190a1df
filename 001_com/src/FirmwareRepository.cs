/*
 * Repository for the firmware records of one PAN, addressed at PAN/{panId}/Firmware. Both
 * constructors end in the base constructor, which gets the PAN's ObjectRepository instance, the
 * credentials and the hub capabilities.
 */
using System;
using com.oblania.API.Implementation;
using com.oblania.API.Implementation.Entities;

class FirmwareRepository : CloudRepositoryBase<Firmware, FirmwareEntity>
{
    /************************
     * Copy Constructors
     ************************/
    public FirmwareRepository(HubConfiguration other) :
        this(other.ServerUrl, other.Hub.PANId, other.UserCredentials, other.HubCapabilities)
    {}

    /************************
     * Constructors
     ************************/
    public FirmwareRepository(string serverUrl, Guid panId, UserCredentials2 user, IHubCapabilities hubcaps) :
        base(serverUrl, Urify(serverUrl, "PAN/" + panId + "/Firmware"),
            ObjectRepository.GetInstance(panId), user, hubcaps)
    { }
}
