/*
 * Declares asynchronous read, write and admin grants and access revocation per device, plus a
 * permission check for a device group.
 */
using System.Threading.Tasks;

public interface IPermissionManager
{
    Task GrantRead(Device device);

    Task GrantWrite(Device device);

    Task GrantAdmin(Device device);

    Task RevokeAccess(Device device);

    Task<bool> HasPermission(DeviceGroup group);
}
