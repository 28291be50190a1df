/*
 * Upgrades a Project's data in version steps. RunMigration compares the project's Version and
 * CurrentVersion with threshold strings from StringTable and runs each step that neither value has
 * reached yet. MergeEquivalentItems rebuilds groups, triggers, output targets, keypads and
 * time-trigger scenes into a hierarchy under a new root group, then prunes leftovers.
 * ComputeDefaultLevels sets fade times on the scenes of time-trigger entries. Each step writes its
 * threshold into CurrentVersion when it finishes, so a later run skips it.
 */
#region included namespaces

using System;
using System.Linq;
using System.Collections.Generic;

#endregion

public static class MigrationRules
{
  #region DB Update Methods

  #region DBVersion 300

  /// <summary>
  /// String.Compare is culture-sensitive, and a null string sorts before any other string, so a
  /// null Version or CurrentVersion counts as older than every threshold.
  /// </summary>
  public static void RunMigration(Project db)
  {
    if (String.Compare(db.Version, StringTable.Get(8297)) < 0 && String.Compare(db.CurrentVersion, StringTable.Get(8297)) < 0)
    {
      MergeEquivalentItems(db);
    }
    else if (db.CurrentVersion == null)
    {
      db.CurrentVersion = StringTable.Get(8297);
    }
    // When the first step ran, CurrentVersion already holds the first threshold here, so this test
    // depends only on how the two thresholds order.
    if (String.Compare(db.Version, StringTable.Get(8301)) < 0 && String.Compare(db.CurrentVersion, StringTable.Get(8301)) < 0)
    {
      ComputeDefaultLevels(db);
    }
  }

  public static void MergeEquivalentItems(Project db)
  {
    // A second, separate threshold. If CurrentVersion is already past it, the restructuring is
    // skipped, but CurrentVersion is still stamped at the end.
    if (String.Compare(db.CurrentVersion, StringTable.Get(8289)) < 0)
    {
      // The groups are copied before any group is created here, so the later loop reparents only
      // the groups that existed at the start.
      var groups = new HashSet<LightingGroup>(db.Groups);
      var rootGroup = db.CreateGroup();
      rootGroup.Name = StringTable.Get(8293);
      rootGroup.LogicalAddress = 0;
      rootGroup.AddDescriptor(db.InstallationType);

      // The loop runs over a copy, so detaching triggers does not change the sequence being
      // enumerated.
      foreach (var trigger in db.AnalogIoTriggers.ToArray())
      {
        if (trigger.Configuration == null)
        {
          trigger.Detach();
        }
        else
        {
          if (trigger.Configuration.MasterGroup == null)
          {
            trigger.Configuration.MasterGroup = new MasterGroup(db);
          }
          // Triggers that have Options are switched to Content1. The first content target of each
          // object in their scene then joins the configuration's master group.
          if (trigger.Options != null)
          {
            trigger.ContentType = AnalogIOTrigger.TriggerContentType.Content1;
            foreach (var state in trigger.Options.ObjectsInScene)
            {
              if (state.FirstContentTarget != null)
              {
                trigger.Configuration.MasterGroup.AddMember(state.FirstContentTarget);
              }
            }
          }
        }
      }

      foreach (var dmxTrigger in db.DmxTriggers.Where(x => x.ContentTarget == null).ToArray())
      {
        dmxTrigger.Detach();
      }

      Emitter emitter;
      foreach (var group in groups)
      {
        group.AddDescriptor(group.Name);
        rootGroup.AddChild(group);
        if (group.EmitterIds != null)
        {
          foreach (var emitterId in group.EmitterIds)
          {
            // For an unknown id, TryGetValue sets emitter to null, so that id is skipped.
            db.emittersById.TryGetValue(emitterId, out emitter);
            if (emitter != null)
            {
              group.AddDevice(emitter);
            }
          }
        }
        // Each light state of the group gets its own copy of the group's descriptors, is enabled,
        // and has its content target cleared.
        foreach (var state in group.Lights.ToList())
        {
          state.GroupDescriptorList = new HashSet<string>(group.AllDescriptors);
          state.IsEnabled = true;
          state.ClearContentTarget();
        }
      }

      // The HashSet removes duplicates across the three sources. Only targets whose satellite,
      // link or linked device is active are migrated.
      var targets = new HashSet<ContentTarget>();
      targets.UnionWith(db.AnalogIoConfigurations.Where(x => x.Satellite != null && x.Satellite.IsActive && x.IoDirection == ControlKind.Output));
      targets.UnionWith(db.DmxOutFixtures.Where(x => x.SatelliteLink != null && x.SatelliteLink.IsActive));
      targets.UnionWith(db.Dimmers.Where(x => x.LinkedDevice != null && x.LinkedDevice.IsActive));

      foreach (var target in targets)
      {
        // Each target gets its own child group. The type tests decide how the target is attached,
        // and a target of any other type is attached to nothing.
        var newGroup = CreateChildGroup(db, target.Name);
        if (target is AnalogOutputDevice)
        {
          newGroup.AddChannel(target as AnalogOutputDevice);
        }
        else if (target is DmxOutFixture)
        {
          newGroup.AddEmitter(target as DmxOutFixture);
        }
        else if (target is Dimmer)
        {
          newGroup.AddLink(target as Dimmer);
        }

        // The new group takes the target's place in every master group that listed the target.
        foreach (var masterGroup in target.Scenes.ToArray())
        {
          masterGroup.RemoveMember(target);
          masterGroup.AddMember(newGroup);
        }

        foreach (var state in target.Lights.ToArray())
        {
          state.GroupDescriptorList = new HashSet<string>(newGroup.AllDescriptors);
          state.IsEnabled = true;
          state.ClearContentTarget();
          if (target is DmxOutFixture)
          {
            var fixture = target as DmxOutFixture;
            Oblania.Controller.Helpers.DmxFixtureTypes profile = fixture.Profile;
            // For profiles that are not 16-bit, the levels are scaled up by 256, so 255 becomes
            // 65280 and 128 becomes 32768. Only the first GetChannelCount entries change.
            if (!ChannelFormatHelper.Is16Bit(profile))
            {
              var levels = state.DmxOutputAttributes;
              for (int i = 0; i < ChannelFormatHelper.GetChannelCount(profile); i++)
              {
                levels[i] = (ushort)(levels[i] * 256);
              }
            }
          }
        }

        foreach (var sensor in target.Sensors.ToArray())
        {
          sensor.ContentTarget = newGroup;
        }

        // Input trims that referenced the target's Id are moved to the new group's Id.
        foreach (var input in db.AnalogIoConfigurations.Where(x => x.IoDirection == ControlKind.Input && x.GroupConfigs != null))
        {
          foreach (var trim in input.GroupConfigs)
          {
            if (trim.GroupId == target.Id)
            {
              trim.GroupId = newGroup.Id;
            }
          }
        }
      }

      foreach (var keypad in db.AllDevices.OfType<Keypad>())
      {
        new Group(rootGroup, keypad);
        // A keypad without a group gets a new master group that contains the root group.
        if (keypad.Group == null)
        {
          var keypadGroup = new MasterGroup(db);
          keypad.Group = keypadGroup;
          keypadGroup.AddMember(rootGroup);
        }
        // The members are copied once per keypad. Each Default or Custom button then gets a new
        // master group with that same set of members.
        var members = keypad.Group.Members.ToList();
        foreach (var button in keypad.Buttons.Where(x => x.CurveType == CurveType.Default || x.CurveType == CurveType.Custom))
        {
          var buttonGroup = new MasterGroup(db);
          button.MasterGroup = buttonGroup;
          buttonGroup.AddMembers(members);
        }
      }

      foreach (var entry in db.TimeTriggerEntries.Where(x => x.EnableMode == EnableMode.Enabled))
      {
        var groupIndex = entry.GroupNumber;
        var targetSection = entry.GetOrCreateLegacyScene();
        // The legacy scene is named with a prefix plus the group number plus one, so GroupNumber 0
        // gives a suffix of "1".
        targetSection.Name = String.Concat(StringTable.Get(8214), groupIndex + 1);
        entry.Scene = targetSection;
        foreach (var keypadTrigger in db.KeypadTriggers.Where(x => x.ContentType == KeypadTrigger.TriggerContentType.Extended && x.GroupNumber == groupIndex))
        {
          keypadTrigger.Options = targetSection;
        }
        // Other branching scenes for the same group number are removed, so that only the legacy
        // scene remains for it.
        foreach (var scene in db.Scenes.Where(x => x.SceneType == Scene.SceneMode.Branching && x.TimeTriggerGroupNum == groupIndex && !ReferenceEquals(x, targetSection)).ToArray())
        {
          scene.Remove();
        }
      }

      // This clean-up runs after the time-trigger pass, so branching scenes that have no gates are
      // removed only at this point.
      foreach (var scene in db.Scenes.Where(x => x.SceneType == Scene.SceneMode.Branching && !x.Gates.Any()).ToArray())
      {
        scene.Remove();
      }

      foreach (var keypadTrigger in db.KeypadTriggers.Where(x => !x.ScopedItems.Any()).ToArray())
      {
        keypadTrigger.Detach();
      }

      foreach (var scene in db.Scenes.Where(x => x.Sensors.Any()))
      {
        scene.SceneType = Scene.SceneMode.Linear;
      }

      // Every entry, enabled or not, gets a fresh master group that replaces any earlier one.
      foreach (var entry in db.TimeTriggerEntries)
      {
        entry.MasterGroup = new MasterGroup(db);
      }

      // Each grouping is matched by its member type string to one collection and compared by id.
      // For unprovisioned emitters and keypads the grouping itself is removed from its location.
      // For analog configurations, DMX fixtures and dimmers the item itself is deleted instead.
      foreach (var source in db.Groupings.ToList())
      {
        var memberType = source.MemberType;
        if (memberType == StringTable.Get(9911))
        {
          foreach (var item in db.Emitters.Where(x => x.Id == source.MemberId).ToList())
          {
            if (item.Lamp == null || item.Lamp.Status != Device.DeviceStatus.Provisioned)
            {
              source.RemoveFromLocation();
            }
          }
        }
        else if (memberType == StringTable.Get(9852))
        {
          foreach (var keypad in db.Keypads.Where(x => x.Id == source.MemberId).ToList())
          {
            if (keypad.Status != Device.DeviceStatus.Provisioned)
            {
              source.RemoveFromLocation();
            }
          }
        }
        else if (memberType == StringTable.Get(9903))
        {
          foreach (var output in db.AnalogIoConfigurations.Where(x => x.Id == source.MemberId).ToList())
          {
            if (output.Satellite == null || output.Satellite.Status != Device.DeviceStatus.Provisioned)
            {
              output.Delete();
            }
          }
        }
        else if (memberType == StringTable.Get(9800))
        {
          foreach (var fixture in db.DmxOutFixtures.Where(x => x.Id == source.MemberId).ToList())
          {
            if (fixture.SatelliteLink == null || fixture.SatelliteLink.Status != Device.DeviceStatus.Provisioned)
            {
              fixture.Delete();
            }
          }
        }
        else if (memberType == StringTable.Get(9809))
        {
          foreach (var dimmer in db.Dimmers.Where(x => x.Id == source.MemberId).ToList())
          {
            if (dimmer.LinkedDevice == null || dimmer.LinkedDevice.Status != Device.DeviceStatus.Provisioned)
            {
              dimmer.Delete();
            }
          }
        }
      }
    }
    db.CurrentVersion = StringTable.Get(8297);
  }

  /// <summary>
  /// For each enabled entry, the scene's fade time is the first actor's InitFadeTime, or 2 when the
  /// scene has no actors. The scene is the one MergeEquivalentItems assigned to the entry.
  /// </summary>
  public static void ComputeDefaultLevels(Project db)
  {
    Scene scene;
    double fadeTime;
    foreach (var entry in db.TimeTriggerEntries.Where(x => x.EnableMode == EnableMode.Enabled))
    {
      scene = entry.Scene;
      fadeTime = 2d;
      if (scene.Actors.FirstOrDefault() != null)
      {
        fadeTime = scene.Actors.FirstOrDefault().InitFadeTime;
      }
      scene.ShowInitFadeTime = fadeTime;
    }
    db.CurrentVersion = StringTable.Get(8301);
  }

  /// <summary>
  /// The name is used both as the group's name and as its descriptor, and the group is attached
  /// under db.FirstGroup.
  /// </summary>
  private static LightingGroup CreateChildGroup(Project db, string name)
  {
    var group = db.CreateGroup();
    group.Name = name;
    group.AddDescriptor(name);
    db.FirstGroup.AddChild(group);
    return group;
  }

  #endregion

  #endregion
}
