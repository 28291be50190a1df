/*
 * Names a trigger and links it to a scene held by reference; the Options setter copies the scene's
 * Id into the serialised SceneId.
 */
using System;
using Newtonsoft.Json;

public abstract class NamedSceneObject : Trigger, IDeviceConfig, IEntity {
    Scene _parent;
    string _name;

    [JsonProperty("nickname")]
    public virtual string Name {
        get {
            return _name;
        }
        set {
            _name = value;
        }
    }

    [JsonProperty("scene_id")]
    public virtual Guid SceneId
    {
        get
        {
            return _parent_id;
        }
        // Setting SceneId directly leaves the held scene unchanged, so Options can disagree with
        // it.
        set
        {
            _parent_id = value;
        }
    }
    Guid _parent_id;

    [JsonIgnore]
    public Scene Options
    {
        get
        {
            return _parent;
        }
        set
        {
            _parent = value;
            SceneId = _parent != null ?
                _parent.Id :
                Guid.Empty;
        }
    }

    protected NamedSceneObject() {
    }
}
