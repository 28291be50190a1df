/*
 * Places a device in the hierarchy: room, network and level, each as a Guid id and a settable
 * object, plus a Location and a read-only provisioned flag.
 */
using System;
using Oblania.Data.Entities;

namespace Oblania.Data
{
    public interface ILocatableDevice
    {
        Guid LevelId { get; }
        Guid RoomId { get; }
        Guid NetworkId { get; }
        Room Room { get; set; }
        Network Network { get; set; }
        Entities.Level Level { get; set; }
        Location Location { get; set; }
        bool IsProvisioned { get; }
    }
}
