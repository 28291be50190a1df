/*
 * Models a scene that belongs to a Location. It does not hold its own scene states, triggers or
 * shows; the getters filter the location's collections for items whose SceneId equals this scene's
 * Id. Because of this, attaching or detaching an item only rewrites its SceneId. Recreate must
 * repoint every dependent item before it changes Id, or they would be orphaned. CopyFromTemplate,
 * ApplicableGroups and MapSceneState build on these filtered views, and most of them read Location
 * without a null check.
 */
#region Imports

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Oblania.Data.Services.Helpers;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

#endregion

namespace Oblania.Data.Entities {

  public class Scene : TemplatedItem, ISyncable, ILocatable {
    public const string Identifier = "Scene";

    /// <summary>
    /// Stored lower-cased, so "Up" and "up" collapse into one entry, and lookups are
    /// case-insensitive as long as callers go through the add and remove methods.
    /// </summary>
    private HashSet<string> defaultButtonNames;

    private int logicalIdentifier;

    private string name;

    private SceneTypes sceneType;

    private double showInitFadeTime = 2;

    private int timeTriggerGroupNum;

    private Location location;

    private IEnumerable<SceneState> legacySceneStates;

    #region Properties

    [JsonProperty(PropertyName = "logical_identifier")]
    public virtual int LogicalIdentifier {
      get {
        return logicalIdentifier;
      }

      set {
        logicalIdentifier = value;
      }
    }

    [JsonProperty(PropertyName = "nickname")]
    public virtual string Name {
      get {
        return name;
      }

      set {
        name = value;
      }
    }

    [JsonProperty(PropertyName = "scene_type")]
    public virtual SceneTypes SceneType {
      get {
        return sceneType;
      }

      set {
        sceneType = value;
      }
    }

    [JsonProperty(PropertyName = "show_init_fade_time")]
    [DefaultValue(2)]
    public virtual double ShowInitFadeTime {
      get {
        return showInitFadeTime;
      }

      set {
        showInitFadeTime = value;
      }
    }

    /// <summary>
    /// With DefaultValueHandling.Ignore, a value of -99 (the constructors' default) is left out of
    /// the JSON and comes back as -99 on read.
    /// </summary>
    [JsonProperty(PropertyName = "time_trigger_group_num", DefaultValueHandling = DefaultValueHandling.Ignore)]
    [DefaultValue(-99)]
    public virtual int TimeTriggerGroupNum {
      get {
        return timeTriggerGroupNum;
      }

      set {
        timeTriggerGroupNum = value;
      }
    }

    [JsonProperty(PropertyName = "button_name_list", DefaultValueHandling = DefaultValueHandling.Include)]
    public virtual IEnumerable<string> DefaultButtonNames {
      // Created lazily, so the getter never returns null even if the field was cleared.
      get {
        if (defaultButtonNames == null) {
          defaultButtonNames = new HashSet<string>();
        }

        return defaultButtonNames;
      }

      // The setter replaces the whole set rather than merging, and it lower-cases and
      // de-duplicates the input. A null value leaves the set empty.
      set {
        defaultButtonNames = new HashSet<string>();
        if (value != null) {
          defaultButtonNames.UnionWith(value.Select(buttonName => buttonName.ToLower()));
        }
      }
    }

    [JsonProperty(PropertyName = "location")]
    public Location Location {
      get {
        return location;
      }

      set {
        location = value;
      }
    }

    [JsonIgnore]
    public virtual IEnumerable<SceneState> LegacySceneStates {
      get {
        return legacySceneStates;
      }

      set {
        legacySceneStates = value;
      }
    }

    [JsonIgnore]
    public virtual IEnumerable<SceneState> SceneStates {
      // The result is a deferred query over Location.SceneStates, so it reflects later SceneId
      // changes. With no location it is an empty set.
      get {
        if (Location == null) {
          return new HashSet<SceneState>();
        }

        return Location.SceneStates.Where(state => state.SceneId == Id);
      }

      // Existing states are deleted, not merely detached, before the new ones take this scene's
      // Id.
      set {
        ClearSceneStates();
        AddSceneStates(value);
      }
    }

    [JsonIgnore]
    public IEnumerable<AnalogIoTrigger> AnalogIoTriggers {
      get {
        if (Location == null) {
          return new HashSet<AnalogIoTrigger>();
        }

        return Location.AnalogIoTriggers.Where(trigger => trigger.SceneId == Id);
      }
    }

    [JsonIgnore]
    public IEnumerable<KeypadTrigger> KeypadTriggers {
      get {
        if (Location == null) {
          return new HashSet<KeypadTrigger>();
        }

        return Location.KeypadTriggers.Where(trigger => trigger.SceneId == Id);
      }
    }

    [JsonIgnore]
    public IEnumerable<TimeTriggerEntry> Shows {
      get {
        if (Location == null) {
          return new HashSet<TimeTriggerEntry>();
        }

        return Location.TimeTriggerEntries.Where(entry => entry.SceneId == Id);
      }
    }

    [JsonIgnore]
    public IEnumerable<TimeTrigger> TimeTriggers {
      get {
        if (Location == null) {
          return new HashSet<TimeTrigger>();
        }

        return Location.TimeTriggers.Where(trigger => trigger.SceneId == Id);
      }
    }

    #endregion

    #region Constructors and Initializers

    [JsonConstructor]
    internal Scene() {
      TimeTriggerGroupNum = -99;
      defaultButtonNames = new HashSet<string>();
    }

    public Scene(Location location) {
      location.AddAssociation(this);
      TimeTriggerGroupNum = -99;
      defaultButtonNames = new HashSet<string>();
    }

    #endregion

    #region Methods

    public string GetIdentifier => Identifier;

    #region SceneState Associations

    /// <summary>
    /// Only the SceneId is set. The state appears in SceneStates only if it is also in
    /// Location.SceneStates.
    /// </summary>
    public void AddSceneState(SceneState ss) {
      ss.SceneId = Id;
    }

    public void AddSceneStates(IEnumerable<SceneState> states) {
      foreach (var ss in states) {
        AddSceneState(ss);
      }
    }

    public void RemoveSceneState(SceneState ss) {
      ss.SceneId = Guid.Empty;
      ss.Delete();
    }

    public void RemoveSceneStates(IEnumerable<SceneState> states) {
      foreach (var ss in states) {
        RemoveSceneState(ss);
      }
    }

    public void ClearSceneStates() {
      // ToList snapshots the states first, because each removal resets a SceneId and would
      // otherwise change the lazily filtered sequence during enumeration.
      RemoveSceneStates(SceneStates.ToList());
    }

    #endregion

    /// <summary>
    /// A null name is ignored.
    /// </summary>
    public void AddDefaultButtonName(string d) {
      if (d != null) {
        defaultButtonNames.Add(d.ToLower());
      }
    }

    public void RemoveDefaultButtonName(string d) {
      if (defaultButtonNames == null || d == null) {
        return;
      }

      defaultButtonNames.Remove(d.ToLower());
    }

    public void CopyFromTemplate() {
      // Runs only when TemplateId is set and the location has a template. The template scene is
      // found by Id among the template location's scenes, and nothing happens if none matches.
      if (TemplateId != Guid.Empty && Location.Template != null) {
        var tmpLocation = Location.Template as Location;
        var tmpScene = tmpLocation.Scenes.FirstOrDefault(scene => scene.Id == TemplateId);
        if (tmpScene != null) {
          // The name is made unique against the other scenes in this location; ReferenceEquals
          // excludes this scene so its current name does not count as a clash.
          Name = StringHelpers.CreateAllowedNameFromTemplate(tmpScene.Name, Location.Scenes.Where(scene => !ReferenceEquals(scene, this)).Select(scene => scene.Name), true);
          DefaultButtonNames = tmpScene.DefaultButtonNames;
          SceneType = tmpScene.SceneType;
          ClearSceneStates();
          foreach (var tmpSs in tmpScene.SceneStates) {
            // Each template state is copied into a new SceneState on this scene's location.
            // Content of type DimmingCurve is passed to Location.GetDimmingCurve before the copy
            // is attached.
            var ss = new SceneState(Location);
            ss.CopyFromTemplate(tmpSs);
            if (ss.Content != null && (ss.Content.ContentType == LightContent.ContentTypes.DimmingCurve)) {
              Location.GetDimmingCurve(ss.Content);
            }

            AddSceneState(ss);
          }
        }
      }
    }

    public override int GetHashCode() {
      // With no Id, the hash is reference-based. Otherwise it is built from the type's full name
      // plus "#" plus Id, so the value tracks the Id.
      if (Id == Guid.Empty) {
        return base.GetHashCode();
      }

      var uniqueString = MethodBase.GetCurrentMethod().DeclaringType.FullName + "#" + Id;
      return uniqueString.GetHashCode();
    }

    public override void Recreate() {
      // Every dependent collection is snapshotted with ToList, and its items are moved to newId
      // while Id still holds the old value. This works because the filters compare against Id;
      // assigning Id first would make them find nothing.
      var newId = GuidComb.Gen();
      foreach (var ss in SceneStates.ToList()) {
        ss.SceneId = newId;
      }

      foreach (var at in AnalogIoTriggers.ToList()) {
        at.SceneId = newId;
      }

      foreach (var kt in KeypadTriggers.ToList()) {
        kt.SceneId = newId;
      }

      foreach (var tt in TimeTriggers.ToList()) {
        tt.SceneId = newId;
      }

      foreach (var kt in KeypadTriggers.ToList()) {
        kt.SceneId = newId;
      }

      foreach (var tt in Shows.ToList()) {
        tt.SceneId = newId;
      }

      // After this, the scene carries a fresh Id and both timestamps are set to ServerTime.Now.
      Id = newId;
      createdAt = ServerTime.Now;
      updatedAt = ServerTime.Now;
    }

    /// <summary>
    /// Deletes the scene and any dependent items
    /// </summary>
    public void Delete() {
      foreach (var ss in SceneStates.ToList()) {
        ss.Delete();
      }

      // Once Location is null, SceneStates and the trigger properties return empty sets.
      Location.RemoveAssociation(this);
      Location = null;
    }

    /// <summary>
    /// Returns all Groups or zones that intersect with the Scene's state assignment
    /// </summary>
    /// <returns></returns>
    public IEnumerable<Group> ApplicableGroups() {
      var tmpLocation = Location;
      var applicableGroups = new HashSet<Group>();
      // For ShowEnable, the groups that the shows target are collected along with all their
      // OrgDescendants. For other types, the root group and each of its descendants are kept when
      // MapSceneState finds an enabled state for them.
      if (SceneType == SceneTypes.ShowEnable) {
        if (Shows.Any()) {
          var groups = Shows.SelectMany(entry => entry.GetAllTargets()).OfType<Group>();
          applicableGroups.UnionWith(groups);
          applicableGroups.UnionWith(groups.SelectMany(group => group.OrgDescendants).Distinct());
        }
      } else {
        var grp = tmpLocation.RootGroup;
        var ss = MapSceneState(grp);
        if (ss != null && ss.IsEnabled) {
          applicableGroups.Add(grp);
        }

        foreach (var descendant in grp.OrgDescendants) {
          ss = MapSceneState(descendant);
          if (ss != null && ss.IsEnabled) {
            applicableGroups.Add(descendant);
          }
        }
      }

      // A control group is added when any of its SubGroups is already in the set. Control groups
      // added earlier in this loop count too, so the order of Location.ControlGroups can matter.
      foreach (var controlGroup in Location.ControlGroups) {
        if (controlGroup.SubGroups.Any(applicableGroups.Contains)) {
          applicableGroups.Add(controlGroup);
        }
      }

      return applicableGroups;
    }

    /// <summary>
    /// Picks the scene state that best fits a group. A state can match when the number of the
    /// group's ancestor descriptors it contains reaches its own descriptor count; a state with no
    /// descriptors always can. Among candidates, more matched descriptors win, and a state matching
    /// all of the group's descriptors exactly ends the search. For example, with group descriptors
    /// {A,B} and states s1{A}, s2{A,B}: s1 starts with count 1, then s2 scores 2, equal to both
    /// counts, and is returned. The result is null when there are no states or none can match.
    /// </summary>
    public SceneState MapSceneState(Group group) {
      var descriptors = group.AncestorDescriptors.ToArray();
      var firstSceneState = SceneStates.FirstOrDefault();
      if (firstSceneState == null) {
        return null;
      }

      var descriptorCount = 0;
      foreach (var s in descriptors) {
        if (firstSceneState.Descriptors.Contains(s)) {
          descriptorCount++;
        }
      }

      var matchDescriptorCount = firstSceneState.Descriptors.Count();
      // The first state is scored up front, so it is the fallback when nothing later beats it.
      var match = descriptorCount >= matchDescriptorCount;

      var curMatchCount = 0;
      var descCount = 0;
      var couldMatch = false;
      foreach (var sceneState in SceneStates) {
        curMatchCount = 0;
        descCount = sceneState.Descriptors.Count();
        foreach (var s in descriptors) {
          if (sceneState.Descriptors.Contains(s)) {
            curMatchCount++;
          }
        }

        couldMatch = false;
        if (curMatchCount >= descCount) {
          couldMatch = true;
        }

        // The first candidate that can match replaces an initial state that could not.
        if (couldMatch && !match) {
          firstSceneState = sceneState;
          matchDescriptorCount = descCount;
          descriptorCount = curMatchCount;
          match = couldMatch;
        } else if (curMatchCount >= descriptorCount && couldMatch) {
          if (curMatchCount == group.AncestorDescriptors.Count() && curMatchCount == descCount) {
            // This is a perfect match, so we no longer need to keep looking
            firstSceneState = sceneState;
            matchDescriptorCount = descCount;
            descriptorCount = curMatchCount;
            match = couldMatch;
            break;
          } else if (curMatchCount > descriptorCount) {
            firstSceneState = sceneState;
            matchDescriptorCount = descCount;
            descriptorCount = curMatchCount;
            match = couldMatch;
          } else if (descCount < matchDescriptorCount) {
            // The rare scenario where we have an identical match, we need to favor higher groupings
            firstSceneState = sceneState;
            matchDescriptorCount = descCount;
            descriptorCount = curMatchCount;
            match = couldMatch;
          }
        }
      }

      if (!match) {
        return null;
      }

      return firstSceneState;
    }

    #endregion

    #region Nested type: SceneTypes

    /// <summary>
    /// Aliases share values with the members they name, so Static equals Normal and Show equals
    /// ShowEnable. Counting from Normal = 0, Streaming is 4, ExecScene is 5 and AscendDescend is 6.
    /// </summary>
    public enum SceneTypes {
      Normal,
      ShowEnable,
      ShowOnly,
      System,
      // The CSV export leaves these out (008 LocationValidator); no member above has that meaning.
      Streaming,
      // 008's publish builders (PublishingExtensions, DeviceMessageBuilder): a plain scene, a show's scene
      // (the scene a time trigger runs: its shows, trigger group and fade-in), the scenes a show builder
      // keeps for its shows alone (left out of the location's scenes); and a scene the keypads' and
      // analog inputs' triggers execute on their master groups' outputs (no member above has that meaning).
      Static = Normal,
      Show = ShowEnable,
      Package = ShowOnly,
      ExecScene = Streaming + 1,
      // 008's SatelliteCloudPublisher: a show scene that raises and lowers its master group (a keypad's dimming
      // group starts it; no member above has that meaning).
      AscendDescend = ExecScene + 1
    }

    #endregion
  }
}
