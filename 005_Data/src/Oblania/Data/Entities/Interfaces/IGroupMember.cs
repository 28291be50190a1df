/*
 * Read-only view of an item's direct parent groups and its photosensor intensity-control flag.
 */
using System.Collections.Generic;
using Oblania.Data.Entities.Interfaces;

namespace Oblania.Data.Entities.Interfaces
{
    public interface IGroupMember
    {
        IEnumerable<Group> DirectParentGroups { get; }
        bool HasPhotosensorIntensityControl { get; }
    }
}
