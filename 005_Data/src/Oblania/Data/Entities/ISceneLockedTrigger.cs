/*
 * A syncable item tied to one Scene, settable through the Scene property.
 */
using System.Dynamic;
using Oblania.Data;
using System.Data.Common;

namespace Oblania.Data.Entities
{
    public interface ISceneLockedTrigger : ISyncable
    {
        Scene Scene { get; set; }
    }
}
