/*
 * Declares membership operations over devices, groups and addresses: enrolling, inviting, banning,
 * expelling, promoting and activating, along with their reversals. Suspend is the only member that
 * does not return a Task. AssignRoles takes the group either as an ItemGroup or as a ushort id.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

public interface IMembershipService
{
    Task Enroll(DeviceGroup group);

    Task Unenroll(CacheContext context);

    Task Invite(ChunkDescriptor descriptor);

    Task Ban(Device device);

    void Suspend(DeviceGroup group);

    Task Expel(AddressRecord address);

    Task AssignRoles(Device device, ItemGroup group, List<ushort> roles);

    Task AssignRoles(Device device, ushort groupId, List<ushort> roles);

    Task Promote(Device device);

    Task Demote(AddressRecord address);

    Task<bool> IsMember(ChildDevice child);

    Task Activate(Device device);

    Task Deactivate(Device device);

    Task Reinstate(Device device);
}
