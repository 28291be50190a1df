using System;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data.Entities;
using Oblania.MockUp.Common;
using Oblania.MockUp.Modules.KeypadControl;
using Oblania.MockUp.Modules.TimeTriggers;
using Xunit;

namespace Oblania.Tests.ControlScreens
{
    /// <summary>
    /// The keypad screen's Publish and the show screen's Publish Linked Show: both the whole location's publish, over
    /// the location publish tests' installation (a hub on the device stand-in, two lamps in two groups, a master group of
    /// both and a scene). Their WPF-dispatched commands don't load under Mono, so the screens are made without their
    /// constructors and the commands' methods run.
    /// </summary>
    public class ControlScreensKeypadShowPublishTests
    {
        // A keypad on the hub's network whose first button recalls the scene on its master group (over the first group)
        // and whose second has neither, every device on 1.14 firmware: the keypad's master group takes that button's
        // group. The keypad holds its faceplate (its master group), each button's configuration (on the keypad's master
        // group), its logic (cleared, each button's entries, then saved), its buttons' subscription and the first
        // button's scene trigger, which plays the scene on the keypad's master group; the address tables send that
        // group's requests to the first group's lamp, not the second's.
        [Fact]
        public Task Keypad_publish_configures_the_keypads_faceplate_buttons_logic_and_scene_trigger()
        {
            return ControlScreensLocationPublishTests.WithInstallation(async (installation, factory, connection, detail, lighting) =>
            {
                Location location = installation.Location;
                var keypad = new Keypad(location) { Name = "Door", LongAddress = 0x00112233445566A0UL, LogicalAddress = 9, IsProvisioned = true, Network = installation.Hub.Network };
                keypad.MasterGroup = new MasterGroup(location);
                keypad.OrganizationalGroup = location.RootGroup;
                var sceneButton = new KeypadButton("Evening", 0, location.GetNextLogical(), keypad, location) { ButtonType = EnumKeypadButtonType.Scene, MasterGroup = new MasterGroup(location) };
                sceneButton.MasterGroup.AddTarget(installation.Groups[0]);
                sceneButton.Trigger = new KeypadTrigger(location) { Scene = installation.Scene, ContentType = KeypadTrigger.TriggerContentType.Scene };
                new KeypadButton("Hall", 1, location.GetNextLogical(), keypad, location) { ButtonType = EnumKeypadButtonType.Scene };
                foreach (Device device in location.ProvisionedDevices)
                {
                    device.EmberVersion = "1.14.0+0";
                }
                keypad.ImxVersion = installation.Hub.ImxVersion = "1.14.0+0";
                var screen = new ControlKeypadsViewModel(Messenger(installation), null, location, null, detail, connection, installation.Store);
                typeof(ControlKeypadsViewModel).GetField("selectedTab", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(screen, 1);

                typeof(ControlKeypadsViewModel).GetMethod("PublishAsync", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(screen, null);

                var received = await ControlScreensLocationPublishTests.Published(installation);
                ushort group = keypad.PublishedMasterGroup.LogicalAddress;
                FaceplateStorageRecord faceplate = FaceplateStorageRecord.FromBytes(Assert.Single(received, c => c.Key == "kOpcodeType_SetFaceplateConfig").Value);
                Assert.Equal(group, faceplate.AsFaceplate.MasterGroup[0]);
                var buttons = received.Where(c => c.Key == "kOpcodeType_SetButtonConfig").Select(c => FaceplateStorageRecord.FromBytes(c.Value).AsButton).OrderBy(b => b.ButtonNumber).ToList();
                Assert.Equal(new[] { 0, 1 }, buttons.Select(b => (int)b.ButtonNumber));
                Assert.All(buttons, b => Assert.Equal(group, b.MasterGroup[0]));
                // The keypad's own logic, before the hubs' data (whose keypad logic the hub gets) is published.
                var logic = received.TakeWhile(c => c.Key != "kOpcodeType_StorePanObject").Where(c => c.Key == "kOpcodeType_SetLogic").Select(c => LogicBlock.FromBytes(c.Value).Action).ToList();
                Assert.Equal(EnumCodec.TLogicAction.ClearAllLogicActions, logic.First());
                Assert.Equal(EnumCodec.TLogicAction.ParseListFromLogicFile, logic.Last());
                Assert.Equal(2, ButtonSubscriptions.FromBytes(Assert.Single(received, c => c.Key == "kOpcodeType_SetButtonSubscriptions").Value).Count);
                OpcodeMessage trigger = OpcodeMessage.FromBytes(Assert.Single(received, c => c.Key == "kOpcodeType_StoreTrigger").Value);
                Assert.Equal(0, trigger.Header.Port);
                Assert.Equal(group, trigger.Address.AsGroupcast.SecondWord);
                Assert.Equal(installation.Scene.LogicalIdentifier, trigger.AsPlayContentMessage.Content.Header.Tag);
                var tables = received.Where(c => c.Key == "kOpcodeType_AddLogicalsToGroup" && (c.Value[0] << 8 | c.Value[1]) == group).Select(c => CountedWords.FromBytesAt(c.Value, 2).Words).ToList();
                Assert.NotEmpty(tables);
                Assert.All(tables, t => Assert.Equal(new[] { true, false }, installation.Lamps.Select(l => t.Contains(l.LogicalAddress))));
            });
        }

        // A show with a manual and an astronomical trigger, published from the show screen alone (Publish Show) and with
        // its linked show (the location): the hub (the location's time trigger runner) gets its clock, then holds the
        // two triggers in show order, each recalling its scene on the show's master group and always running, and then
        // refreshes its stored triggers.
        [Theory]
        [InlineData("PublishTimeTrigger")]
        [InlineData("PublishCurrentLocation")]
        public Task Show_publish_stores_the_shows_manual_and_astronomical_triggers_on_the_hub(string screenPublish)
        {
            return ControlScreensLocationPublishTests.WithInstallation(async (installation, factory, connection, detail, lighting) =>
            {
                Location location = installation.Location;
                location.TimeZone = "America/Chicago";
                var show = new TimeTriggerEntry(location) { Name = "Evening", RunTime = "0,1,2,3,4,5,6", TimeTriggerEnableMode = TimeTriggerEnableMode.RUN_ALWAYS, MasterGroup = installation.MasterGroup };
                Scene dusk = AddTrigger(location, show, TimeTriggerType.Manual, t => t.ManualTime = "30 19");
                Scene sunset = AddTrigger(location, show, TimeTriggerType.Astronomical, t => { t.AstronomicalSetting = AstronomicalSettingType.Sunset; t.AstronomicalOffset = "-15 0"; });
                var screen = (TimeTriggerAssignmentsViewModel)FormatterServices.GetUninitializedObject(typeof(TimeTriggerAssignmentsViewModel));
                Set(screen, "_Messenger", Messenger(installation));
                Set(screen, "_CurrentLocation", location);
                Set(screen, "_InstallationCommands", detail);
                Set(screen, "_PersistenceService", installation.Store);

                typeof(TimeTriggerAssignmentsViewModel).GetMethod(screenPublish, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(screen, null);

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

        static Messenger Messenger(ControlScreensLocationPublishTests.Installation installation)
        {
            var messenger = new Messenger();
            messenger.Register<MessageDefinitions.ExceptionMessage>(installation, installation.Failed);
            return messenger;
        }

        static void Set(object target, string field, object value)
        {
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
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
