/*
 * Abstract base for triggers bound to one scene. It stores a nickname, the Scene object and that
 * scene's id, which is what gets serialized.
 */
using System;

using Oblania.Utils;
using Newtonsoft.Json;

namespace Oblania.Data.Entities
{
    public abstract class SceneTriggerBase : Trigger, ISceneLockedTrigger, ISyncable
    {
        private Scene _scene;

        private string _triggerName;

        private Guid _sceneID;

        [JsonProperty(PropertyName = "nickname")]
        public virtual string Name
        {
            get
            {
                return _triggerName;
            }
            set
            {
                _triggerName = value;
            }
        }

        [JsonProperty(PropertyName = "scene_id")]
        public virtual Guid SceneID
        {
            get
            {
                return _sceneID;
            }
            set
            {
                _sceneID = value;
            }
        }

        [JsonIgnore]
        public Scene Scene
        {
            get
            {
                return _scene;
            }
            set
            {
                _scene = value;

                // Only this setter keeps the id in step with the object: a null scene stores
                // Guid.Empty. Setting SceneID directly leaves _scene unchanged, so the two can
                // point at different scenes.
                SceneID = _scene != null ? _scene.Id : Guid.Empty;
            }
        }

        protected SceneTriggerBase()
        {
        }
    }
}
