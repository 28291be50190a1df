/*
 * Extends a scene with two byte lists, enable groups and disable groups, which are read and
 * written straight on the shared scene entity.
 */
using System.Collections.Generic;
using com.oblania.API.Implementation.Entities;
using Oblania.Projects2;

namespace com.oblania.API.Implementation
{
    internal class SceneTTGroup : Scene, INotifyGroupChange
    {
        public SceneTTGroup(SceneEntity entity, ISyncService<Scene> service) : base(entity, service) { }

        /// <summary>
        /// Returns the entity's own list, so changes made to it land in the entity.
        /// </summary>
        public List<byte> EnableGroups
        {
            get { return _entity.EnableGroups; ; }
            set { _entity.EnableGroups = value; }
        }

        public List<byte> DisableGroups
        {
            get { return _entity.DisableGroups; }
            set { _entity.DisableGroups = value; }
        }

    }
}
