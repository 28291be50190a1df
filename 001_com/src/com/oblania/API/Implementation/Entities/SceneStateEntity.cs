/*
 * Scene state record built into a static lamp state, a dynamic scene collection or a dynamic scene
 * state. It ties a scene to a control target and can serve as a template with a name, description
 * and category tags. It also holds the lamp look: brightness, colour mode, CCT, Duv, power,
 * vibrancy, x/y chromaticity and fade rate. A further group links the state to a parent collection
 * and fixes a time, either by hour and minute or by astronomical reference.
 */
using System;
using com.oblania.API.Interfaces;
using Oblania.Types;
using Newtonsoft.Json;

namespace com.oblania.API.Implementation.Entities
{
    [JsonObject]
    public class SceneStateEntity : BaseEntity
    {
        [JsonIgnore]
        protected override Type[] Types
        {
            get { return new[] { typeof(StaticLampSceneState), typeof(DynamicLampSceneCollection), typeof(DynamicLampSceneState) }; }
        }

        public Guid SceneId { get; set; }

        public Guid ControlTargetId { get; set; }

        public bool IsTemplate { get; set; }

        public string Name { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Strings used to group user defined templates into categories.
        /// </summary>
        public string[] CategoryTags { get; set; }
        
        public Guid TemplateSceneStateId { get; set; }
        public bool IsTemplateFavorited { get; set; }
        public bool IsUserCreated { get; set; }

        public ushort Brightness { get; set; }
        public String ColorMode { get; set; }
        public int CCT { get; set; }
        public double Duv { get; set; }
        public bool PowerOn { get; set; }
        public ushort Vibrancy { get; set; }
        public double xChromaticity { get; set; }
        public double yChromaticity { get; set; }
        public int FadeRate { get; set; }

        public Guid ParentDynamicLampSceneCollection { get; set; }
        public bool UseCircadianTransition { get; set; }
        public oblania_event_starttimemode TimeMode { get; set; }
        public double Zenith { get; set; }
        public oblania_event_astronomicaltimereference AstronomicalTimeReference { get; set; }
        public int Offset { get; set; }
        public int Hour { get; set; }
        public int Minute { get; set; }

        public int ContentId { get; set; }

        public override bool Equals(object o)
        {
            SceneStateEntity sse_someso = o as SceneStateEntity;
            if (sse_someso == null) return false;

            // Compares identity plus the template and lamp-look fields, with strings matched
            // ordinally and case-sensitively and doubles matched exactly. CategoryTags,
            // IsUserCreated, ContentId and every field from ParentDynamicLampSceneCollection
            // through Minute are left out, so states that differ only in timing or collection are
            // equal.
            return base.Equals(sse_someso) &&
                   SceneId.Equals(sse_someso.SceneId) &&
                   ControlTargetId.Equals(sse_someso.ControlTargetId) &&
                   IsTemplate.Equals(sse_someso.IsTemplate) &&
                   Name.Equals(sse_someso.Name) &&
                   Description.Equals(sse_someso.Description) &&
                   TemplateSceneStateId.Equals(sse_someso.TemplateSceneStateId) &&
                   IsTemplateFavorited.Equals(sse_someso.IsTemplateFavorited) &&
                   Brightness.Equals(sse_someso.Brightness) &&
                   ColorMode.Equals(sse_someso.ColorMode) &&
                   CCT.Equals(sse_someso.CCT) &&
                   Duv.Equals(sse_someso.Duv) &&
                   PowerOn.Equals(sse_someso.PowerOn) && 
                   Vibrancy.Equals(sse_someso.Vibrancy) && 
                   xChromaticity.Equals(sse_someso.xChromaticity) && 
                   yChromaticity.Equals(sse_someso.yChromaticity)
                   && FadeRate.Equals(sse_someso.FadeRate);
        }

        /// <summary>
        /// Matches when both tag arrays have the same length and each position holds an equal
        /// string. Order counts, so ["a", "b"] and ["b", "a"] differ, while two empty arrays match.
        /// </summary>
        private bool CategoryTagsAreEqual(SceneStateEntity rhs)
        {
            // Checking the length first keeps the loop below from indexing past the end of the
            // shorter array.
            if (this.CategoryTags.Length != rhs.CategoryTags.Length)
            {
                return false;
            }

            for (int i = 0; i < this.CategoryTags.Length; i++)
            {
                if (this.CategoryTags[i].Equals(rhs.CategoryTags[i]) == false)
                {
                    return false;
                }
            }
            return true;

        }
    }
}
