/*
 * Repository for the group relationships of one PAN, addressed at PAN/{panId}/GroupRelationships
 * under the server URL. A HubConfiguration can be passed in place of separate server URL, PAN id,
 * credentials and capabilities.
 */
using System;
using com.oblania.API.Implementation;
using com.oblania.API.Implementation.Entities;

class GroupRelationshipRepository : CloudRepositoryBase<GroupRelationship, GroupRelationshipEntity>
{
    /************************
     * Copy Constructors
     ************************/
    public GroupRelationshipRepository(HubConfiguration other) :
        this(other.ServerUrl, other.Hub.PANId, other.UserCredentials, other.HubCapabilities)
    {}

    /************************
     * Constructors
     ************************/
    public GroupRelationshipRepository(string serverUrl, Guid panId, UserCredentials2 user, IHubCapabilities hubcaps) :
        base(serverUrl, Urify(serverUrl, "PAN/" + panId + "/GroupRelationships"),
            ObjectRepository.GetInstance(panId), user, hubcaps)
    { }
}
