/*
 * Models a scene that belongs to a project, held in Location, and ties light states and several
 * kinds of trigger to it through their SceneId values. No member lists are stored: each
 * relationship property filters one of the project's collections by the scene's Id. So linking,
 * unlinking, Reset and Delete all work by rewriting SceneId or removing items from the project.
 * Button names are kept as a lowercase set. CopyFromTemplate pulls a matching scene from the
 * project's Parent2 project, and GetActiveGroups uses FindBestState to decide which lighting
 * groups the scene enables.
 */
using System;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using System.ComponentModel;
using System.Collections.Generic;

public class Scene : DeviceTemplate, IEntity, ICanUpdate
{
    public const string KindName = "Scene";

    private HashSet<string> buttonNames;
    private int logicalId;
    private string name;
    private SceneKind sceneType;
    /// <summary>
    /// The field starts at 2 to agree with the DefaultValue attribute on ShowInitFadeTime.
    /// </summary>
    private double showInitFadeTime = 2;
    private int timeTriggerGroupNum;
    private Project location;
    private IEnumerable<LightState> objects;

    #region Data Attributes

    [JsonProperty("logical_identifier")]
    public virtual int LogicalId { get { return logicalId; } set { logicalId = value; } }

    [JsonProperty("nickname")]
    public virtual string Name { get { return name; } set { name = value; } }

    [JsonProperty("scene_type")]
    public virtual SceneKind SceneType { get { return sceneType; } set { sceneType = value; } }

    [JsonProperty("show_init_fade_time")]
    [DefaultValue(2)]
    public virtual double ShowInitFadeTime { get { return showInitFadeTime; } set { showInitFadeTime = value; } }

    /// <summary>
    /// Populate makes Json.NET assign -99 from DefaultValue when the key is absent; both
    /// constructors also set -99, so objects built in code agree with deserialized ones.
    /// </summary>
    [JsonProperty("time_trigger_group_num", DefaultValueHandling = DefaultValueHandling.Populate)]
    [DefaultValue(-99)]
    public virtual int TimeTriggerGroupNum { get { return timeTriggerGroupNum; } set { timeTriggerGroupNum = value; } }

    /// <summary>
    /// The getter creates an empty set on demand, so callers never receive null.
    /// </summary>
    [JsonProperty("button_name_list", DefaultValueHandling = DefaultValueHandling.Ignore)]
    public virtual IEnumerable<string> ButtonNames
    {
        get
        {
            if (buttonNames == null)
            {
                buttonNames = new HashSet<string>();
            }

            return buttonNames;
        }
        // The setter always builds a fresh set and lowercases each name, so "Main" and "MAIN" end
        // up as the single entry "main". The set is never shared with the source sequence.
        set
        {
            buttonNames = new HashSet<string>();

            if (value != null)
                buttonNames.UnionWith(value.Select(buttonName => buttonName.ToLower()));
        }
    }

    [JsonProperty("location")]
    public Project Location { get { return location; } set { location = value; } }

    #endregion
    #region Relationship Attributes

    [JsonIgnore]
    public virtual IEnumerable<LightState> Objects { get { return objects; } set { objects = value; } }

    /// <summary>
    /// Membership is derived rather than stored: a state belongs to this scene exactly when it is
    /// in Location.SceneStates and its SceneId equals Id. Assigning a value unlinks and removes the
    /// current states, then links the new ones.
    /// </summary>
    [JsonIgnore]
    public virtual System.Collections.Generic.IEnumerable<LightState> ObjectsInScene
    {
        get
        {
            // A scene with no project has no states, so an empty set is returned instead of
            // querying a null Location.
            if (Location == null)
            {
                return new HashSet<LightState>();
            }

            return Location.SceneStates.Where(state => state.SceneId == Id);
        }
        set
        {
            ClearObjects();
            AddObjects(value);
        }
    }

    /// <summary>
    /// Triggers, Actors, Gates and Sensors follow the same pattern as ObjectsInScene, each
    /// filtering one project collection by SceneId. They are read-only.
    /// </summary>
    [JsonIgnore]
    public System.Collections.Generic.IEnumerable<AnalogIOTrigger> Triggers
    {
        get
        {
            if (Location == null)
            {
                return new HashSet<AnalogIOTrigger>();
            }

            return Location.AnalogIoTriggers.Where(trigger => trigger.SceneId == Id);
        }
    }

    [JsonIgnore]
    public System.Collections.Generic.IEnumerable<KeypadTrigger> Actors
    {
        get
        {
            if (Location == null)
            {
                return new HashSet<KeypadTrigger>();
            }

            return Location.KeypadTriggers.Where(trigger => trigger.SceneId == Id);
        }
    }

    [JsonIgnore]
    public System.Collections.Generic.IEnumerable<TimeTriggerEntry> Gates
    {
        get
        {
            if (Location == null)
            {
                return new HashSet<TimeTriggerEntry>();
            }

            return Location.TimeTriggerEntries.Where(entry => entry.SceneId == Id);
        }
    }

    [JsonIgnore]
    public System.Collections.Generic.IEnumerable<TimeTrigger> Sensors
    {
        get
        {
            if (Location == null)
            {
                return new HashSet<TimeTrigger>();
            }

            return Location.TimeTriggers.Where(trigger => trigger.SceneId == Id);
        }
    }

    #endregion
    /// <summary>
    /// This constructor is used for deserialization and does not register the scene with any
    /// project. The public constructor adds the scene to the given project through AddChild.
    /// </summary>
    [JsonConstructor]
    internal Scene()
    {
        TimeTriggerGroupNum = -99;
        buttonNames = new HashSet<string>();
    }

    public Scene(Project project)
    {
        project.AddChild<Scene>(this);
        TimeTriggerGroupNum = -99;
        buttonNames = new HashSet<string>();
    }

    public string LocalizedKind { get { return StringTable.Get(16208); } }

    /// <summary>
    /// Only SceneId is set, so the state shows up in ObjectsInScene only if it is already in
    /// Location.SceneStates.
    /// </summary>
    public void AddObject(LightState state)
    {
        state.SceneId = Id;
    }

    public void AddObjects(IEnumerable<LightState> states)
    {
        foreach (var state in states)
        {
            AddObject(state);
        }
    }

    /// <summary>
    /// Unlinks the state and also removes it from its location, so a removed state is not left
    /// orphaned in the project.
    /// </summary>
    public void RemoveObject(LightState state)
    {
        state.SceneId = Guid.Empty;
        state.RemoveFromLocation();
    }

    public void RemoveObjects(IEnumerable<LightState> states)
    {
        foreach (var state in states)
        {
            RemoveObject(state);
        }
    }

    public void ClearObjects()
    {
        // ToList takes a snapshot first: RemoveObject changes SceneId, and that would alter the
        // lazy Where query while it is being enumerated.
        RemoveObjects(ObjectsInScene.ToList());
    }

    /// <summary>
    /// The name is lowercased to match the setter, so lookups stay case-insensitive. A null name is
    /// ignored.
    /// </summary>
    public void AddButtonName(string buttonName)
    {
        if (buttonName != null)
        {
            buttonNames.Add(buttonName.ToLower());
        }
    }

    /// <summary>
    /// The name is lowercased here as well, so removing "Main" deletes the stored "main".
    /// </summary>
    public void RemoveButtonName(string buttonName)
    {
        if (buttonNames == null)
        {
            return;
        }

        buttonNames.Remove(buttonName.ToLower());
    }

    /// <summary>
    /// Runs only when TemplateId is set and the project has a Parent2, which is cast to Project and
    /// searched for the scene whose Id equals TemplateId. If none is found, nothing changes.
    /// Otherwise this scene takes a unique name (compared against the other scenes in its own
    /// project), the button names and the type, and its states are replaced by copies created in
    /// this scene's location.
    /// </summary>
    public void CopyFromTemplate()
    {
        if (this.TemplateId != Guid.Empty && this.Location.Parent2 != null)
        {
            var template = this.Location.Parent2 as Project;
            var source = template.Scenes.FirstOrDefault(scene => scene.Id == this.TemplateId);
            if (source != null)
            {
                Name = NameUtils.MakeUniqueName(source.Name, this.Location.Scenes.Where(scene => !ReferenceEquals(scene, this)).Select(scene => scene.Name), true);
                // Assigning through the setter gives this scene its own copy of the names rather
                // than sharing the template's set.
                ButtonNames = source.ButtonNames;
                SceneType = source.SceneType;

                this.ClearObjects();

                foreach (var original in source.ObjectsInScene)
                {
                    var copy = new LightState(Location);
                    copy.CopyFrom(original);
                    // Spectrum content depends on a dimming curve, so one is looked up or created
                    // in this project for each copied spectrum state.
                    if (copy.ContentAttributes != null && copy.ContentAttributes.ContentType == LightSetting.ContentKind.Spectrum)
                    {
                        Location.GetOrCreateDimmingCurve(copy.ContentAttributes);
                    }

                    this.AddObject(copy);
                }
            }
        }
    }

    /// <summary>
    /// An unsaved scene (empty Id) falls back to the base hash. Otherwise the key joins the
    /// declaring type's full name, a table string and the Id, so two scenes with the same Id hash
    /// alike.
    /// </summary>
    public override int GetHashCode()
    {
        if (Id == Guid.Empty)
        {
            return base.GetHashCode();
        }

        var key = MethodBase.GetCurrentMethod().DeclaringType.FullName + StringTable.Get(12599) + this.Id.ToString();
        return key.GetHashCode();
    }

    /// <summary>
    /// Every related item is relinked to the new Id before Id itself changes. Once Id changes, the
    /// SceneId filters would no longer find the old items. ToList snapshots each query because the
    /// loop edits the SceneId it filters on.
    /// </summary>
    public override void Reset()
    {
        var newId = GuidFactory.NewGuid();

        foreach (var item in ObjectsInScene.ToList())
        {
            item.SceneId = newId;
        }

        foreach (var item in Triggers.ToList())
        {
            item.SceneId = newId;
        }

        foreach (var item in Actors.ToList())
        {
            item.SceneId = newId;
        }

        foreach (var item in Sensors.ToList())
        {
            item.SceneId = newId;
        }

        foreach (var item in Actors.ToList())
        {
            item.SceneId = newId;
        }

        foreach (var item in Gates.ToList())
        {
            item.SceneId = newId;
        }

        Id = newId;
        createdAt = SystemClock.Now;
        updatedAt = SystemClock.Now;
    }

    /// <summary>
    /// The states are removed while Location is still set, because ObjectsInScene reads Location.
    /// After that the scene leaves the project and is detached.
    /// </summary>
    public void Delete()
    {
        foreach (var state in ObjectsInScene.ToList())
        {
            state.RemoveFromLocation();
        }

        Location.RemoveChild<Scene>(this);
        Location = null;
    }

    /// <summary>
    /// Branching scenes take the zone groups matched by their gates, plus those groups' active
    /// children. Every other kind checks the project's FirstGroup and its active children, keeping
    /// each group whose best state exists and is enabled.
    /// </summary>
    public IEnumerable<LightingGroup> GetActiveGroups()
    {
        var project = this.Location;

        var groups = new HashSet<LightingGroup>();
        switch (this.SceneType)
        {
            case SceneKind.Branching:
            {
                if (this.Gates.Any())
                {
                    // matched is a lazy query, so it is evaluated once for each UnionWith call.
                    var matched = this.Gates.SelectMany(gate => gate.GetMatchingZoneGroups()).OfType<LightingGroup>();
                    groups.UnionWith(matched);
                    groups.UnionWith(matched.SelectMany(matchedGroup => matchedGroup.ActiveChildren).Distinct());
                }
            } break;
            default:
            {
                var first = project.FirstGroup;
                var firstState = this.FindBestState(first);
                if (firstState != null && firstState.IsEnabled)
                {
                    groups.Add(first);
                }

                foreach (var child in first.ActiveChildren)
                {
                    var childState = this.FindBestState(child);
                    if (childState != null && childState.IsEnabled)
                    {
                        groups.Add(child);
                    }
                }
            } break;
        }

        // A standard group joins when any of its sorted parents is already in the set, including
        // standard groups added earlier in this same pass.
        foreach (var group in this.Location.StandardGroups)
        {
            if (group.SortedParents.Any(groups.Contains))
            {
                groups.Add(group);
            }
        }

        return groups;
    }

    /// <summary>
    /// For each state, matches counts the group's descriptors found in the state's list. The state
    /// is covered when matches &gt;= its own count. Example with group {A,B}: the first state {A}
    /// is the seed (1 match, count 1, covered); {A,B,C} has 2 matches but count 3, so it is
    /// skipped; {A,B} matches 2 = group size = count, so it wins and the loop stops.
    /// </summary>
    public LightState FindBestState(LightingGroup group)
    {
        var descriptors = group.AllDescriptors.ToArray();
        // The first state is the seed, and a scene with no states returns null.
        var best = ObjectsInScene.FirstOrDefault();

        if (best == null)
        {
            return null;
        }

        var bestMatches = 0;

        foreach (var descriptor in descriptors)
        {
            if (best.GroupDescriptorList.Contains(descriptor))
            {
                bestMatches++;
            }
        }

        var bestCount = best.GroupDescriptorList.Count();
        var bestCovered = bestMatches >= bestCount;

        var matches = 0;
        var count = 0;
        var covered = false;
        foreach (var state in ObjectsInScene)
        {
            matches = 0;
            count = state.GroupDescriptorList.Count();

            foreach (var descriptor in descriptors)
            {
                if (state.GroupDescriptorList.Contains(descriptor))
                {
                    matches++;
                }
            }

            covered = false;
            if (matches >= count)
            {
                covered = true;
            }

            // Only consider options that meet or exceed the features of our current best.
            if (covered && !bestCovered)
            {
                best = state;
                bestCount = count;
                bestMatches = matches;
                bestCovered = covered;
            }
            else if (matches >= bestMatches)
            {
                if (covered)
                {
                    // An exact match, we can't do any better.
                    if (matches == group.AllDescriptors.Count() && matches == count)
                    {
                        best = state;
                        bestCount = count;
                        bestMatches = matches;
                        bestCovered = covered;
                        break;
                    }

                    // More matches is better than less.
                    if (matches > bestMatches)
                    {
                        best = state;
                        bestCount = count;
                        bestMatches = matches;
                        bestCovered = covered;
                    }
                    // Prefer to match exactly when it doesn't lose us points.
                    else if (count < bestCount)
                    {
                        best = state;
                        bestCount = count;
                        bestMatches = matches;
                        bestCovered = covered;
                    }
                }
            }
        }

        // If no state was covered, null is returned, so a state carrying any descriptor outside
        // the group is never chosen.
        if (!bestCovered)
        {
            return null;
        }

        return best;
    }

    public enum SceneKind
    {
        Default,
        Branching,
        Linear,
    }
}
