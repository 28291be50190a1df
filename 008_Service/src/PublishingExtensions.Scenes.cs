using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Oblania.Data;
using Oblania.Data.Entities;

/// <summary>
/// PublishingExtensions' scene publish and master group addressing: they rest on DeviceMessageBuilder
/// alone, and the location
/// publish (DeviceSetFactory.Create) runs them.
/// </summary>
public static partial class PublishingExtensions
{
    public static CommandPublisher CreateSceneMessages(this IEnumerable<Scene> scenes, bool publishAll = false)
    {
        var publisher = new CommandPublisher();
        bool supportsRemoteShow = false;
        bool noTelnetHubs = true;
        // Location-wide settings are taken from the first scene's location, so all scenes passed
        // in are expected to share one location. With no scenes, remote show is off and
        // telnet-free is assumed.
        Scene firstScene = scenes.FirstOrDefault();
        var photosensorEmitters = new HashSet<Guid>();
        if (firstScene != null)
        {
            photosensorEmitters = firstScene.Location.GetEmittersWithPhotosensors();
            Location location = firstScene.Location;
            supportsRemoteShow = DeviceRequirementExtensions.LocationSupportsRemoteShowCached(location);
            // A legacy-compatibility location is treated as having telnet hubs, even when none has
            // telnet enabled.
            noTelnetHubs = !location.ProvisionedHubs.Any(hub => hub.TelnetEnabled) &&
                           location.CompatibilityType != LocationMetaData.CompatibilityTypes.Legacy;
        }

        foreach (Scene scene in scenes)
        {
            var sw = Stopwatch.StartNew();
            // Show scenes produce messages only when the location supports remote show. Show
            // scenes without it, and other non-static types, add nothing but are still timed and
            // logged.
            if (scene.SceneType == Scene.SceneTypes.Show && supportsRemoteShow)
            {
                publisher.MergeFrom(DeviceMessageBuilder.BuildTimeTriggerMessages(scene, true));
            }
            else if (scene.SceneType == Scene.SceneTypes.Static)
            {
                Dictionary<Group, SceneState> groupStates = DeviceMessageBuilder.MapSceneStatesByGroup(scene);
                // Every mapped group is paired with a null old state, so removal is issued for all
                // groups the scene touches before the content is sent.
                Dictionary<Group, Tuple<SceneState, SceneState>> removalStates =
                    groupStates.ToDictionary(kv => kv.Key, kv => new Tuple<SceneState, SceneState>(null, kv.Value));
                publisher.MergeFrom(DeviceMessageBuilder.BuildSceneRemovalMessages(scene, removalStates, publishAll, supportsRemoteShow, photosensorEmitters, noTelnetHubs));

                ConcurrentDictionary<Group, SceneState> currentStates = DeviceMessageBuilder.MapSceneStatesConcurrently(scene);
                // Groups whose current state is null are skipped for content but still received
                // removal above.
                Dictionary<Group, Tuple<SceneState, SceneState>> contentStates =
                    currentStates.Where(kv => kv.Value != null)
                                 .ToDictionary(kv => kv.Key, kv => new Tuple<SceneState, SceneState>(null, kv.Value));
                publisher.MergeFrom(DeviceMessageBuilder.BuildSceneContentMessages(scene, contentStates));
            }
            sw.Stop();
            Console.WriteLine("Static Scene: " + sw.ElapsedMilliseconds + " " + scene.Name + ", has logical ID " + scene.LogicalIdentifier);
        }
        return publisher;
    }

    /// <summary>
    /// Gives each distinct group set one logical address: every master group starts at 1024, then
    /// master groups whose group sets are equal share the address of the first one picked. A master
    /// group with no plain Group members keeps 1024.
    /// </summary>
    internal static void ReassignMasterGroupAddresses(this Location location)
    {
        // We initially publish all MasterGroups with the 1024 logical address. If any are left over
        // when we finish, it means they didn't get included in any other MasterGroup.
        var masterGroupsLeft = new HashSet<MasterGroup>(location.MasterGroups);
        foreach (MasterGroup mg in masterGroupsLeft)
        {
            mg.LogicalAddress = 1024;
        }

        while (masterGroupsLeft.Any())
        {
            MasterGroup activeMasterGroup = masterGroupsLeft.First();
            Group[] allGroups = activeMasterGroup.Groups.OfType<Group>().ToArray();
            if (allGroups.Any())
            {
                activeMasterGroup.LogicalAddress = location.GetNextGroupLogicalAddress();

                // Matches only on set equality in both directions, so a master group holding a
                // subset or superset of the active groups gets its own address. ToArray is needed
                // because the loop body removes items from the set being filtered.
                foreach (MasterGroup overLappingMg in masterGroupsLeft.Where(mi => mi != activeMasterGroup &&
                                                                                   !mi.Groups.Except(allGroups).Any() &&
                                                                                   !allGroups.Except(mi.Groups).Any())
                                                                      .ToArray())
                {
                    overLappingMg.LogicalAddress = activeMasterGroup.LogicalAddress;
                    masterGroupsLeft.Remove(overLappingMg);
                }
            }

            // Removed after the overlap search, so the active master group is never compared with
            // itself beyond the explicit check, and the loop ends because each pass removes at
            // least this one entry.
            masterGroupsLeft.Remove(activeMasterGroup);
        }
    }
}
