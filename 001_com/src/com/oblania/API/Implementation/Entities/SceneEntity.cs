/*
 * Scene record with name, master group, active flag, level, content Id, show settings and byte
 * lists of groups to enable or disable, built into a Scene or SceneTTGroup.
 */
namespace com.oblania.API.Implementation.Entities
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Interfaces;
    using Newtonsoft.Json;


    [JsonObject]
    public class SceneEntity : BaseEntity
    {
        [JsonIgnore]
        protected override Type[] Types 
        { 
            get { return new[] {typeof (Scene), typeof (SceneTTGroup)}; }
        }

        public string Name { get; set; }
        public Guid MasterGroupId { get; set; }
        public bool Active { get; set; }
        public int Level { get; set; }
        
        public int ContentId { get; set; }

        public bool IsShow { get; set; }

        public bool IsShowStep { get; set; }

        public int ShowGroupNumber { get; set; }

        public List<byte> EnableGroups { get; set; }
        public List<byte> DisableGroups { get; set; }

        public override bool Equals(object o)
        {
            SceneEntity se_someso = o as SceneEntity;
            if (se_someso == null) return false;

            // IsShow, IsShowStep and ShowGroupNumber are not compared. Each group list matches
            // when both sides refer to the same list, including both null, or when the items agree
            // in order, so [1, 2] equals a separate [1, 2] but not [2, 1].
            return base.Equals(se_someso) &&
                   Name.Equals(se_someso.Name) &&
                   MasterGroupId.Equals(se_someso.MasterGroupId) &&
                   Active.Equals(se_someso.Active) &&
                   Level.Equals(se_someso.Level) &&
                   ContentId.Equals(se_someso.ContentId) &&
                   (EnableGroups == se_someso.EnableGroups || (se_someso.EnableGroups != null && EnableGroups.SequenceEqual(se_someso.EnableGroups))) &&
                   (DisableGroups == se_someso.DisableGroups || (se_someso.DisableGroups != null && DisableGroups.SequenceEqual(se_someso.DisableGroups)));
        }
    }
}
