/*
 * Declares asynchronous operations that map, read, set, apply and clear field mappings per device.
 * The group-keyed overloads take either an ItemGroup or a ushort group id.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

public interface IFieldMapper
{
    Task MapField(ChildDevice child, ItemGroup group);

    void ClearMapping(Device device);

    Task<HashSet<ushort>> GetMappedIds(Device device, ItemGroup group);

    Task<HashSet<ushort>> GetMappedIds(Device device, ushort groupId);

    Task SetMapping(Device device, ushort groupId);

    Task ApplyMapping(Device device, ushort groupId, List<ushort> ids);
}
