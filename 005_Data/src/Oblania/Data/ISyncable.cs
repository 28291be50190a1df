/*
 * Syncable items expose only a string form of their identifier.
 */
using Oblania.Data.Entities;

namespace Oblania.Data
{
    public interface ISyncable
    {
        string IdString { get; }

    }
}
