/*
 * State of an input fixture, built into a generic InputFixtureState or one of four touchpad
 * button-press classes according to its Type string. It links the fixture to a scene with a level
 * and activation flags.
 */
using System;
using com.oblania.API.Interfaces;
using Newtonsoft.Json;

namespace com.oblania.API.Implementation.Entities
{
    [JsonObject]
    public class InputFixtureStateEntity : BaseEntity
    {
        [JsonIgnore]
        protected override Type[] Types
        {
            get { return new[] { typeof(InputFixtureState), 
                                typeof(TouchpadActionButtonPressed), 
                                typeof(TouchpadBrightnessLevelButtonPressed), 
                                typeof(TouchpadBrightnessStepButtonPressed), 
                                typeof(TouchpadPowerButtonPressed)}; }
        }

        public Guid ParentInputFixtureId { get; set; }

        public Guid SceneId { get; set; }

        public int Level { get; set; }
        /// <summary>
        /// Newtonsoft calls this by naming convention. A Level of -1 is left out of the JSON, and
        /// reading that JSON back leaves Level at 0, not -1.
        /// </summary>
        public bool ShouldSerializeLevel()
        {
            return Level != -1;
        }

        public bool IsActivated { get; set; }

        public bool IsModified { get; set; }

        public bool Restore { get; set; }

        public override bool Equals(object o)
        {
            InputFixtureStateEntity ise_someso = o as InputFixtureStateEntity;
            if (ise_someso == null) return false;

            // Restore is not compared, so states that differ only there are equal.
            return base.Equals(ise_someso) && 
                   ParentInputFixtureId.Equals(ise_someso.ParentInputFixtureId) && 
                   SceneId.Equals(ise_someso.SceneId) && 
                   Level.Equals(ise_someso.Level) && 
                   IsActivated.Equals(ise_someso.IsActivated) && 
                   IsModified.Equals(ise_someso.IsModified);
        }
    }
}
