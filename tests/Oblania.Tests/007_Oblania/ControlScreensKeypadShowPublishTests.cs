using System;
using System.Linq;
using System.Threading.Tasks;
using Oblania.Data.Entities;
using Oblania.MockUp.Modules.Common;
using Oblania.MockUp.Modules.TimeTriggers;
using Xunit;

namespace Oblania.Tests.ControlScreens
{
    /// <summary>
    /// The show screen's Publish Show over the location publish tests' installation (a hub on the device stand-in, two
    /// lamps in two groups, a master group of both and a scene). The keypad screen's Publish and the show screen's Publish
    /// Linked Show are the whole location's publish, which those tests run.
    /// </summary>
    public class ControlScreensKeypadShowPublishTests
    {
        // A show with a manual and an astronomical trigger, published from the show screen (Publish Show on the
        // assignment tab of the control screen's time trigger tab, the show selected in its list): the hub (the
        // location's time trigger runner) gets its clock, then holds the two triggers in show order, each recalling its
        // scene on the show's master group and always running.
        [Fact]
        public Task Show_publish_stores_the_shows_manual_and_astronomical_triggers_on_the_hub()
        {
            TimeTriggerEntry show = null;
            Scene dusk = null, sunset = null;
            return ControlScreensLocationPublishTests.WithInstallation(installation =>
            {
                Location location = installation.Location;
                location.TimeZone = "America/Chicago";
                show = new TimeTriggerEntry(location) { Name = "Evening", RunTime = "0,1,2,3,4,5,6", TimeTriggerEnableMode = TimeTriggerEnableMode.RUN_ALWAYS, MasterGroup = installation.MasterGroup };
                dusk = AddTrigger(location, show, TimeTriggerType.Manual, t => t.ManualTime = "30 19");
                sunset = AddTrigger(location, show, TimeTriggerType.Astronomical, t => { t.AstronomicalSetting = AstronomicalSettingType.Sunset; t.AstronomicalOffset = "-15 0"; });
            }, async (installation, control) =>
            {
                var shows = await ControlScreensLampTests.Shown<TimeTriggerViewModel>(control.GoToTimeTriggerControlCommand, () => control.CurrentDeviceControlViewModel);
                Assert.Same(show, Assert.Single(shows.ListViewModel.GetSelectedItems().Cast<TimeTriggerEntryTreeItem>()).TimeTriggerEntry);
                shows.SwitchToAssignmentCommand.Execute(null);
                var screen = Assert.IsType<TimeTriggerAssignmentsViewModel>(shows.CurrentControlViewModel);

                screen.PublishShowCommand.Execute(null);

                Assert.True(await ControlScreensLampTests.Eventually(() => installation.EventsNow().Any(e => e.EndsWith("Publish Succeeded")) || installation.Errors.Any()), "nothing published");
                Assert.Empty(installation.Errors);
                var received = installation.StandIn.Received;
                Assert.Contains(received, c => c.Key == "kOpcodeType_TimeSetTimeAndLocation");
                Assert.True(received.FindLastIndex(c => c.Key == "kOpcodeType_RefreshTimeTriggers") > received.FindLastIndex(c => c.Key == "kOpcodeType_StoreTimeTrigger"));
                var triggers = received.Where(c => c.Key == "kOpcodeType_StoreTimeTrigger").Select(c => StoredTimeTrigger.FromBytes(c.Value)).ToList();
                Assert.Equal(new[] { 0, 1 }, triggers.Select(t => (int)t.Index));
                Assert.Equal(new[] { dusk.LogicalIdentifier, sunset.LogicalIdentifier }, triggers.Select(t => (int)t.SceneId));
                Assert.All(triggers, t => Assert.Equal(installation.MasterGroup.LogicalAddress, t.TargetAddress));
                Assert.All(triggers, t => Assert.Equal(CommandFactory.AlwaysEnabledTriggerGroup, t.Schedule.Group));
                // The manual trigger runs at 19:30 (its hour and minute masks); the astronomical one 15 minutes before sunset.
                Assert.Equal(1 << 19 - 16, triggers[0].Schedule.Timestamp.Hour[2]);
                Assert.Equal(1 << 30 - 24, triggers[0].Schedule.Timestamp.Minute[3]);
                Assert.Equal(4, triggers[1].Schedule.Options);
                Assert.Equal(15, triggers[1].Schedule.Offset);
            });
        }

        static Scene AddTrigger(Location location, TimeTriggerEntry entry, TimeTriggerType type, Action<TimeTrigger> set)
        {
            var scene = new Scene(location) { Name = type.ToString(), LogicalIdentifier = location.GetNextSceneId() };
            scene.AddSceneState(new SceneState(location) { IsOn = true, IsEnabled = true, Intensity = 50 });
            var trigger = new TimeTrigger(location) { TimeTriggerEntry = entry, TimeTriggerType = type, Scene = scene, Location = location };
            set(trigger);
            entry.AddTrigger(trigger);
            return scene;
        }
    }
}
