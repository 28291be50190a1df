using Oblania.Controller.Helpers;
using Oblania.Data.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using static Oblania.Data.Entities.AnalogIoConfiguration;
using static Oblania.Data.Entities.Device;
using static Oblania.Data.Entities.Keypad;
using static Oblania.Data.Entities.Scene;

namespace Oblania.Data.Services.Helpers
{
    using IoDirectionFlag = Oblania.Data.Entities.eIoDirection;
    using KeypadButtonType = Oblania.Data.Entities.EnumKeypadButtonType;
    using TimeTriggerOptionFlag = Oblania.Data.Entities.TimeTriggerEnableMode;

    public static class DataMigrationHelper
    {
        public static void RunNecessaryMigrations(Location install)
        {
            // Versions are compared as numbers (Location.CompareVersions). A null version sorts
            // before any string, so an install with no recorded versions takes the 2.0 migration.
            if (Location.CompareVersions(install.CreatedDSVersion, "2.0") < 0 && Location.CompareVersions(install.CurrentDSVersion, "2.0") < 0)
            {
                MigrateTo2_0(install);
            }
            else if (install.CurrentDSVersion == null)
            {
                // An install created at 2.0 or later with no current version is stamped "2.0"
                // without migrating, so the 3.0 check below still applies.
                install.CurrentDSVersion = "2.0";
            }

            // The 3.0 check reads CurrentDSVersion after the 2.0 step may already have set it to
            // "2.0". This lets one call upgrade a pre-2.0 install all the way through to 3.0.
            if (Location.CompareVersions(install.CreatedDSVersion, "3.0") < 0 && Location.CompareVersions(install.CurrentDSVersion, "3.0") < 0)
            {
                MigrateTo3_0(install);
            }
        }

        /// <summary>
        /// This migration method is used to migrate a database of DataStore 1.9 to DataStore 2.0+
        /// 1. Create a master group for the whole install and put all of the groups under that.
        ///     Any other top level content targets will movied as direct sub groups of the root group.
        /// </summary>
        /// <param name="install"></param>
        public static void MigrateTo2_0(Location install)
        {
            // 1.9 to 2.0 move all of the top level content targets to sub groups of 
            //   under a master group.
            if (Location.CompareVersions(install.CurrentDSVersion, "1.9") <= 0)
            {
                // the original surface add them to a master group
                HashSet<Group> originalTopGroups = new HashSet<Group>(install.Groups);

                // create a group for the installation
                Group installationGroup = install.CreateNewGroup();
                installationGroup.Name = "Installation";
                // The installation group takes logical address 0.
                installationGroup.LogicalAddress = 0;
                installationGroup.AddDescriptor(install.InstallationType);

                // all of the 1.9 Groups will now become sub groups of our new installiton group.

                // remove trigggers that don't have valid Configurations
                foreach (AnalogIoTrigger trigger in install.AnalogIoTriggers.ToArray())
                {
                    if (trigger.Configuration == null)
                    {
                        // should have deleted self
                        trigger.Delete();
                    } else
                    {
                        // every thing triggers through a master group in 2.0
                        // although is could simply be a empty group.
                        if (trigger.Configuration.MasterGroup == null)
                        {
                            // In 2.0 every trigger fires through a master group, so triggers
                            // without one get an empty group rather than being left null.
                            trigger.Configuration.MasterGroup = new MasterGroup(install);
                        }

                        // if the trigger had a scene
                        if (trigger.Scene != null)
                        {
                            trigger.ContentType = AnalogIoTrigger.TriggerContentType.Scene;
                            foreach (SceneState sceneState in trigger.Scene.SceneStates)
                            {
                                if (sceneState.Target != null)
                                {
                                    trigger.Configuration.MasterGroup.AddTarget(sceneState.Target);
                                }
                            }
                        }
                    }
                }

                // Remove DmxTriggers that don't have taargets
                foreach (DmxTrigger trigger in install.DmxTriggers.Where(x => x.Target == null).ToArray())
                {
                    trigger.Delete();
                }

                // all of the Groups have become sub groups of our main installation group.
                foreach (Group group in originalTopGroups)
                {
                    // This group used to be a group, not a content target its self,
                    //   so it now needs a descriptor for the name of the group
                    group.AddDescriptor(group.Name);
                    
                    installationGroup.AddSubGroup(group);

                    // convert emitter IDs to Emitter entities.
                    //   we had need to store the Ids in a hash set with no reference
                    //   since groups are not content targets and Emitters are stored
                    //   in the DAO butt we wouldn't have a convenient way td fetch them.
                    if (group.EmitterIds != null)
                    {
                        // convert emitter ids into emitter references
                        // we hoped Lazy loading would work with a read only collection
                        // Property but sadly it does not
                        foreach (Guid emitterKey in group.EmitterIds)
                        {
                            Emitter emitter = null;
                            install.EmittersById.TryGetValue(emitterKey, out emitter);
                            if (emitter != null)
                            {
                                group.AddEmitter(emitter);
                            }
                        }
                    }

                    // each servre can hold a single scene state against a group's master group
                    //   3.0 master groups only have single scene sets
                    // delete the other scenes.
                    foreach (SceneState state in group.SceneStates.ToList())
                    {
                        // The state takes the group's ancestor descriptors and is enabled.
                        // RemoveTarget then detaches it from the group, which marks it deleted.
                        state.Descriptors = new HashSet<string>(group.AncestorDescriptors);
                        state.IsEnabled = true;
                        state.RemoveTarget(); // mark deleted.
                    }
                }

                // convert all the top level content targets into groups.
                foreach (ContentTarget topLevelTarget in new HashSet<ContentTarget>(install.AnalogIoConfigurations.Where(x => x.Satellite != null && x.Satellite.IsProvisioned && x.IoDirection == IoDirectionFlag.OUT)).Union(install.DmxOutFixtures.Where(x => x.Satellite != null && x.Satellite.IsProvisioned)).Union(install.Dimmers.Where(x => x.Device != null && x.Device.IsProvisioned)))
                {
                    // create a group for it.
                    Group group = CreateGroup(install, topLevelTarget.Name);

                    // add the top level target to the new group.
                    if (topLevelTarget is AnalogIoConfiguration)
                    {
                        group.AddAnalogOut(topLevelTarget as AnalogIoConfiguration);
                    }
                    else if (topLevelTarget is DmxOutFixture)
                    {
                        group.AddDMXOut(topLevelTarget as DmxOutFixture);
                    }
                    else if (topLevelTarget is Dimmer)
                    {
                        group.AddDimmer(topLevelTarget as Dimmer);
                    }

                    // fix the masterGroups from the orignalTopLevelTarget to point to our new group.
                    foreach (MasterGroup masterGroup in topLevelTarget.MasterGroups.ToArray())
                    {
                        // The list is snapshotted with ToArray first, because removing the target
                        // changes topLevelTarget.MasterGroups while it is being enumerated.
                        masterGroup.RemoveTarget(topLevelTarget);
                        masterGroup.AddTarget(group);
                    }

                    // fix the attached scene states so they use the new group
                    //  and remove any child targets which should not have existed,
                    //  they will have been removed from the content target on the xml de-serialziation
                    //  to the original data base to get to this point.
                    foreach (SceneState state in topLevelTarget.SceneStates.ToArray())
                    {
                        state.Descriptors = new HashSet<string>(group.AncestorDescriptors);
                        state.IsEnabled = true;
                        state.RemoveTarget(); // mark deleted.

                        // dmx fixtures have their dmx channels now stored in 16 bit, but in the prior
                        //   setup were only 8 bit, so we have to adapt them here.
                        if (topLevelTarget is DmxOutFixture)
                        {
                            DmxOutFixture fixture = topLevelTarget as DmxOutFixture;
                            Controller.Helpers.DmxFixtureTypes fixtureType = fixture.Profile;
                            if (!fixtureType.IsChildProfile())
                            {
                                DMXOutputValues sceneValues = state.DMXValues;
                                for (int i = 0; i < fixtureType.GetNumberChannelsConsumed(); i++)
                                {
                                    // Old 8-bit channel values are scaled into the 16-bit range by
                                    // multiplying by 256, so 255 becomes 65280 and 128 becomes
                                    // 32768. Child profiles are skipped, and only the channels the
                                    // profile consumes are scaled. Running this twice on the same
                                    // state would overflow the ushort, so it relies on the version
                                    // gate to run once.
                                    sceneValues[i] = (ushort)(sceneValues[i] * 256);
                                }
                            }
                        }
                    }

                    // any triggers that were directly scene to this group, need to point to the new group
                    //    insteaad
                    foreach (DmxTrigger trigger in topLevelTarget.DmxTriggers.ToArray())
                    {
                        trigger.Target = group;
                    }

                    // analog input configurations store a hashset of id's that they
                    //   control, they aren't Content targets, so the install can't
                    //   serialize then properly from the old database
                    foreach (AnalogIoConfiguration config in install.AnalogIoConfigurations.Where(x => x.IoDirection == IoDirectionFlag.IN && x.GroupConfigs != null))
                    {
                        foreach (AnalogIOGroupConfiguration groupConfig in config.GroupConfigs)
                        {
                            // Input configurations reference groups by id only. Each old top-level
                            // target id is rewritten to the id of the group that now wraps it.
                            if (groupConfig.GroupId == topLevelTarget.Id)
                            {
                                groupConfig.GroupId = group.Id;
                            }
                        }
                    }
                }

                // add all keypads to a group which is the root level group
                // and convert each button into it's own group.
                // a group doesn't share master groups with any other subgroup and the master groups
                //    need to know they are in a subgroup for 2.0
                foreach (Keypad keypad in install.ProvisionedDevices.OfType<Keypad>())
                {
                    // The Grouping constructor attaches itself to the keypad, so its return value
                    // is not kept.
                    new Grouping(installationGroup, keypad); // this is already added to the keypad, no need to report it.
                    // A keypad with no master group gets one that targets the whole installation
                    // group. Its buttons then inherit that single target.
                    if (keypad.MasterGroup == null)
                    {
                        MasterGroup mg = new MasterGroup(install);
                        keypad.MasterGroup = mg;
                        mg.AddTarget(installationGroup);
                    }
                    // The original targets are copied before the buttons get new master groups.
                    // Each button then receives its own master group over the same targets,
                    // instead of sharing the keypad's.
                    List<ContentTarget> originalKeypadTargets = keypad.MasterGroup.Groups.ToList();

                    foreach (KeypadButton keypadButton in keypad.Buttons.Where(x => x.ButtonType == KeypadButtonType.LOAD || x.ButtonType == KeypadButtonType.PUT_IN_SATELLITE))
                    {
                        MasterGroup mg = new MasterGroup(install);
                        keypadButton.MasterGroup = mg;
                        // AddTargets is called last so the new master group is marked as needing
                        // validation after it is attached to the button.
                        mg.AddTargets(originalKeypadTargets); // do this last so the masterGroup knows it's in need of validation
                    }
                }

                // convert the time trigger entry's master group for invidiaul show only's and move any keypad
                //   and timeTrigger references to their equivlant shownEanble scene.
                foreach (TimeTriggerEntry entry in install.TimeTriggerEntries.Where(x => x.TimeTriggerEnableMode == TimeTriggerOptionFlag.SPECIFIC_SHOWS))
                {
                    var groupNum = entry.TimeTriggerGroupNumber;
                    // Each show group number keeps one show-enable scene. Keypad triggers for that
                    // number are repointed to it, and any other show-enable scenes with the same
                    // number are deleted.
                    Scene showEnable = entry.FindOrCreateShowEnableScene();
                    // Group numbers are zero-based and the names are one-based, so group 0 is
                    // named "Show Group 1".
                    showEnable.Name = "Show Group " + (groupNum + 1);
                    entry.Scene = showEnable;
                    foreach (KeypadTrigger trigger in install.KeypadTriggers.Where(x => x.ContentType == KeypadTrigger.TriggerContentType.TimeTriggerEntry && x.TimeTriggerGroupNumber == groupNum))
                    {
                        trigger.Scene = showEnable;
                    }
                    // no one wants these anymore delete them.
                    foreach (Scene scene in install.Scenes.Where(x => x.SceneType == SceneTypes.ShowEnable && x.TimeTriggerGroupNum == groupNum && x != showEnable).ToArray())
                    {
                        scene.Delete();
                    }
                }

                // remove show enable scenes that have no time trigger entries
                foreach (Scene showEnableScene in install.Scenes.Where(x => x.SceneType == SceneTypes.ShowEnable && !x.Shows.Any()).ToArray())
                {
                    showEnableScene.Delete();
                }

                // Remove keypad triggers that didn't have any keypad buttons
                // a create time issue could end up causing them not to.
                foreach (KeypadTrigger keypadTrigger in install.KeypadTriggers.Where(x=> !x.KeypadButtons.Any()).ToArray())
                {
                    keypadTrigger.Delete();
                }
                // mark scenes that are time triggered as show only
                foreach (Scene timeTriggerScene in install.Scenes.Where(x => x.TimeTriggers.Any()))
                {
                    timeTriggerScene.SceneType = SceneTypes.ShowOnly;
                }
                
                // convert time trigger entries to member of show master groups.
                foreach (TimeTriggerEntry ttEntry in install.TimeTriggerEntries)
                {
                    // Every time trigger entry is given a fresh master group, which replaces any
                    // existing one.
                    ttEntry.MasterGroup = new MasterGroup(install);
                }

                // remove groupings for any devices which are no longer provisioned or exist
                foreach (Grouping grouping in install.Groupings.ToList())
                {
                    // MemberType is matched as an exact string. Unknown types, and ids with no
                    // matching entity, leave the grouping untouched.
                    switch (grouping.MemberType)
                    {
                        case "Emitter":
                            List<Emitter> emitters = install.Emitters.Where(x => x.Id == grouping.MemberId).ToList();
                            foreach (Emitter em in emitters)
                            {
                                if (em.Lamp == null || em.Lamp.Status != DeviceStatus.Provisioned)
                                {
                                    grouping.Delete();
                                }
                            }
                            break;
                        case "Keypad":
                            List<Keypad> keypads = install.Keypads.Where(x => x.Id == grouping.MemberId).ToList();
                            foreach (Keypad kp in keypads)
                            {
                                if (kp.Status != DeviceStatus.Provisioned)
                                {
                                    grouping.Delete();
                                }
                            }
                            break;
                        case "AnalogIOConfiguration":
                            List<AnalogIoConfiguration> analogIoConfiguration = install.AnalogIoConfigurations.Where(x => x.Id == grouping.MemberId).ToList();
                            foreach (AnalogIoConfiguration analog in analogIoConfiguration)
                            {
                                // For analog, DMX and dimmer members, the unprovisioned entity
                                // itself is deleted, not just the grouping.
                                if (analog.Satellite == null || analog.Satellite.Status != DeviceStatus.Provisioned)
                                {
                                    analog.Delete();
                                }
                            }
                            break;
                        case "DMXOutFixture":
                            List<DmxOutFixture> dmxOutFixtures = install.DmxOutFixtures.Where(x => x.Id == grouping.MemberId).ToList();
                            foreach (DmxOutFixture dmxOut in dmxOutFixtures)
                            {
                                if (dmxOut.Satellite == null || dmxOut.Satellite.Status != DeviceStatus.Provisioned)
                                {
                                    dmxOut.Delete();
                                }
                            }
                            break;
                        case "Dimmer":
                            List<Dimmer> dimmers = install.Dimmers.Where(x => x.Id == grouping.MemberId).ToList();
                            foreach (Dimmer d in dimmers)
                            {
                                if (d.Device == null || d.Device.Status != DeviceStatus.Provisioned)
                                {
                                    d.Delete();
                                }
                            }
                            break;
                        default: break;
                    }
                }
            } // old migration step

            // This is set even when the 1.9 block was skipped, so data newer than 1.9 is only bumped
            // to 2.0.
            install.CurrentDSVersion = "2.0";
        }

        public static void MigrateTo3_0(Location install)
        {
            // convert time trigger entries to have a fade time
            foreach (TimeTriggerEntry entry in install.TimeTriggerEntries.Where(x => x.TimeTriggerEnableMode == TimeTriggerOptionFlag.SPECIFIC_SHOWS))
            {
                var scene = entry.Scene;
                var fadeTime = 2.0;
                // The fade time comes from the scene's first keypad trigger and defaults to 2.0
                // seconds when there is none. The scene is assumed non-null for SPECIFIC_SHOWS
                // entries.
                if (scene.KeypadTriggers.FirstOrDefault() != null)
                {
                    fadeTime = scene.KeypadTriggers.FirstOrDefault().FadeTime;
                }
                scene.ShowInitFadeTime = fadeTime;
            }

            install.CurrentDSVersion = "3.0";
        }

        /// <summary>
        /// Creates a new group and places it within the root group.
        /// </summary>
        /// <param name="install">Location we should place the group within.</param>
        /// <param name="name">Name the group should have. Also declared as a descriptor.</param>
        /// <returns>The group that was created.</returns>
        private static Group CreateGroup(Location install, string name)
        {
            Group group = install.CreateNewGroup();
            group.Name = name;
            group.AddDescriptor(name);
            // Unlike the installation group in MigrateTo2_0, the new group is placed under
            // install.RootGroup.
            install.RootGroup.AddSubGroup(group);

            return group;
        }
    }
}
