using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data.Entities;
using Oblania.Data.Services;
using Oblania.MockUp.Common;
using Oblania.MockUp.Modules.LampControl;
using Oblania.MockUp.Modules.SceneBuilderControl;
using Oblania.Tests.Service;
using Xunit;

namespace Oblania.Tests.ControlScreens
{
    /// <summary>
    /// The location publish (DeviceSetFactory.Create(Location)) from the Global Publish of the control screen that the
    /// installation's detail screen (opened by the program's factory) shows, and from the Publish of its scene builder
    /// tab, the hub on the device stand-in; the publish's events are read back from the program's store. The
    /// installation: a provisioned hub and two lamps on its network, two groups (one lamp each) under the root group, a
    /// master group of both and a scene. A refused or failed publish shows an error dialog through the messenger.
    /// </summary>
    public class ControlScreensLocationPublishTests
    {
        // Global Publish on the control screen the detail screen shows: the hub holds its own address, the tables of
        // where each group's requests go (its lamps' logical addresses, the group's listeners) and the groups'
        // hierarchy (the master group over both groups); each lamp holds its group's membership; the scene's steps are
        // stored under its id on the lamps. With a satellite, a keypad whose button recalls the scene on its own master
        // group (over the first group) and a show of it on the hub's network, every device on 1.14 firmware, the
        // keypad's and the show's steps run in the same publish: the keypad's master group takes the button's group,
        // its scene trigger plays the scene there, and that group's requests go to the first group's lamp alone. The
        // location collector then gives the devices their clock and the time trigger runner (the hub) its refresh, and
        // publishes the hub's data: its PAN names the hub's location and holds the master group over both groups, the
        // keypad's proxy and its button's group recalling the scene's target.
        [Fact]
        public Task Global_publish_sends_the_address_tables_and_the_scenes_steps()
        {
            Keypad keypad = null;
            return WithInstallation(installation =>
            {
                Location location = installation.Location;
                location.TimeZone = "America/Chicago";
                new Satellite(location) { LongAddress = 0x00112233445566B0UL, LogicalAddress = 10, IsProvisioned = true, Network = installation.Hub.Network };
                keypad = new Keypad(location) { Name = "Door", LongAddress = 0x00112233445566A0UL, LogicalAddress = 9, IsProvisioned = true, Network = installation.Hub.Network };
                keypad.MasterGroup = new MasterGroup(location);
                keypad.OrganizationalGroup = location.RootGroup;
                var button = new KeypadButton("Evening", 0, location.GetNextLogical(), keypad, location) { ButtonType = EnumKeypadButtonType.Scene, MasterGroup = new MasterGroup(location),
                    Trigger = new KeypadTrigger(location) { Scene = installation.Scene, ContentType = KeypadTrigger.TriggerContentType.Scene } };
                button.MasterGroup.AddTarget(installation.Groups[0]);
                var show = new TimeTriggerEntry(location) { TimeTriggerEnableMode = TimeTriggerEnableMode.RUN_ALWAYS };
                show.AddTrigger(new TimeTrigger(location) { TimeTriggerEntry = show, TimeTriggerType = TimeTriggerType.Manual, ManualTime = "30 19", Scene = installation.Scene, Location = location });
                foreach (Device device in location.ProvisionedDevices)
                    device.EmberVersion = "1.14.0+0";
                keypad.ImxVersion = installation.Hub.ImxVersion = "1.14.0+0";
            }, async (installation, control) =>
            {
                control.GlobalPublishCommand.Execute(null);

                var received = await Published(installation);
                // The devices' messages, before the hubs' data: the button's scene trigger plays the scene on the keypad's
                // master group, whose requests go to the first group's lamp, not the second's.
                var devices = received.TakeWhile(c => c.Key != "kOpcodeType_StorePanObject").ToList();
                ushort keypadGroup = keypad.PublishedMasterGroup.LogicalAddress;
                OpcodeMessage trigger = OpcodeMessage.FromBytes(Assert.Single(devices, c => c.Key == "kOpcodeType_StoreTrigger").Value);
                Assert.Equal(keypadGroup, trigger.Address.AsGroupcast.SecondWord);
                Assert.Equal(installation.Scene.LogicalIdentifier, trigger.AsPlayContentMessage.Content.Header.Tag);
                var keypadTables = devices.Where(c => c.Key == "kOpcodeType_AddLogicalsToGroup" && (c.Value[0] << 8 | c.Value[1]) == keypadGroup).Select(c => CountedWords.FromBytesAt(c.Value, 2).Words).ToList();
                Assert.NotEmpty(keypadTables);
                Assert.All(keypadTables, t => Assert.Equal(new[] { true, false }, installation.Lamps.Select(l => t.Contains(l.LogicalAddress))));
                Assert.Contains(installation.Hub.LongAddress, received.Where(c => c.Key == "kOpcodeType_SetDeviceSelfAddress").Select(c => DeviceSelfAddress.FromBytes(c.Value).LongAddress));
                var logicals = received.Where(c => c.Key == "kOpcodeType_AddLogicalsToGroup").Select(c => c.Value).ToList();
                for (int i = 0; i < 2; i++)
                {
                    byte[] table = logicals.Single(t => (t[0] << 8 | t[1]) == installation.Groups[i].LogicalAddress);
                    Assert.Equal(installation.Lamps[i].LogicalAddress, CountedWords.FromBytesAt(table, 2).Words[0]);
                }
                var memberships = received.Where(c => c.Key == "kOpcodeType_AddLocalAddressesToGroup").Select(c => TriggerGroupSet.FromBytes(c.Value).ActiveMask).ToList();
                Assert.Contains(installation.Groups[0].LogicalAddress, memberships);
                Assert.Contains(installation.MasterGroup.LogicalAddress, memberships);
                var hierarchy = received.Where(c => c.Key == "kOpcodeType_SetGroupHierarchy").Select(c => GroupHierarchyRecord.FromBytes(c.Value))
                    .Single(h => h.Group == installation.MasterGroup.LogicalAddress);
                // Its subgroups: both groups and the keypad's master group, whose lamp lies within it.
                Assert.Equal(installation.Groups.Select(g => g.LogicalAddress).Concat(new[] { keypadGroup }).OrderBy(a => a), hierarchy.Subgroups.OrderBy(a => a));
                Assert.Contains(received, c => c.Key == "kOpcodeType_RemoveAllContent");
                Assert.Single(received, c => c.Key == "kOpcodeType_SetFaceplateConfig");
                Assert.Single(received, c => c.Key == "kOpcodeType_StoreTimeTrigger");
                Assert.Contains(received, c => c.Key == "kOpcodeType_TimeSetTimeAndLocation");
                Assert.Contains(received, c => c.Key == "kOpcodeType_RefreshTimeTriggers");
                var objects = received.Where(c => c.Key == "kOpcodeType_StorePanObject").Select(c => PanObjectRecord.FromBytes(c.Value)).ToList();
                Assert.All(objects, o => Assert.Equal(installation.Hub.PanId, new Guid(o.Pan.Bytes)));
                PanObjectRecord hubEntry = objects.Single(o => o.Kind == (byte)TPanObjectKind.Hub);
                Assert.Equal("Gallery", System.Text.Encoding.UTF8.GetString(hubEntry.Text.Segments, 0, hubEntry.Text.Count));
                PanObjectRecord master = objects.Last(o => o.Kind == (byte)TPanObjectKind.Group && o.Address == installation.MasterGroup.LogicalAddress);
                Assert.Equal(installation.Groups.Select(g => g.LogicalAddress).OrderBy(a => a), master.Words.Words.Take(master.Words.Count).OrderBy(a => a));
                Assert.Equal(keypad.LogicalAddress, objects.Last(o => o.Kind == (byte)TPanObjectKind.KeypadProxy).Address);
                PanObjectRecord target = objects.Last(o => o.Kind == (byte)TPanObjectKind.Target);
                Assert.Equal(installation.Scene.LogicalIdentifier, target.Address);
                Assert.Equal(objects.Last(o => o.Kind == (byte)TPanObjectKind.Group && o.Address == keypad.MasterGroup.LogicalAddress).Id.Bytes, target.Link.Bytes);
                Assert.Equal(target.Id.Bytes, objects.Last(o => o.Kind == (byte)TPanObjectKind.ButtonGroup).Link.Bytes);
                Assert.Equal("kOpcodeType_StorePanObjects", received.Last().Key);
            });
        }

        // A keypad cascaded from a primary reaches the hub's data like a mirrored one: its proxy is linked to the
        // primary's proxy, and the publish succeeds.
        [Fact]
        public Task Global_publish_gives_the_hub_a_cascaded_keypad_linked_to_its_primary()
        {
            return WithInstallation(installation =>
            {
                Location location = installation.Location;
                Keypad[] keypads = new ushort[] { 9, 8 }.Select(a => new Keypad(location) { Name = "Door", LongAddress = 0x00112233445566A0UL + a, LogicalAddress = a, IsProvisioned = true,
                    Network = installation.Hub.Network, MasterGroup = new MasterGroup(location), OrganizationalGroup = location.RootGroup }).ToArray();
                keypads[0].LinkState = Keypad.KeypadLinkState.Primary;
                keypads[1].LinkState = Keypad.KeypadLinkState.Cascaded;
                keypads[1].PrimaryKeypad = keypads[0];
                foreach (Device device in location.ProvisionedDevices)
                    device.EmberVersion = "1.14.0+0";
                keypads[0].ImxVersion = keypads[1].ImxVersion = installation.Hub.ImxVersion = "1.14.0+0";
            }, async (installation, control) =>
            {
                control.GlobalPublishCommand.Execute(null);

                var objects = (await Published(installation)).Where(c => c.Key == "kOpcodeType_StorePanObject").Select(c => PanObjectRecord.FromBytes(c.Value)).ToList();
                PanObjectRecord primary = objects.Last(o => o.Kind == (byte)TPanObjectKind.KeypadProxy && o.Address == 9);
                PanObjectRecord cascaded = objects.Last(o => o.Kind == (byte)TPanObjectKind.KeypadProxy && o.Address == 8);
                Assert.Equal((ushort)LinkStateCodes.LinkStateValue.Linked, cascaded.Number);
                Assert.Equal(primary.Id.Bytes, cascaded.Owner.Bytes);
            });
        }

        // Publish on the scene builder (the control screen's scene builder tab): the same location publish; the scene's
        // step reaches the lamps as its state.
        [Fact]
        public Task Scene_builder_publish_stores_the_scenes_steps()
        {
            return WithInstallation(null, async (installation, control) =>
            {
                var builder = await ControlScreensLampTests.Shown<SceneBuilderControlViewModel>(control.GoToSceneBuilderCommand, () => control.CurrentDeviceControlViewModel);

                builder.PublishCommand.Execute(null);

                var received = await Published(installation);
                SceneLampStep step = SceneLampStep.FromBytes(received.First(c => c.Key == "kOpcodeType_StoreSceneLampStep").Value);
                Assert.Equal(DeviceExtensions.ToIntensity(70).Level, step.Transition.LampState.VlsPayload.Brightness.Value);
                Assert.Equal(EnumCodec.SetLampStateOptions.OnOffValid | EnumCodec.SetLampStateOptions.IntensityPercentageAbsolute | EnumCodec.SetLampStateOptions.PhotosensorIntensityRelative,
                    step.Transition.LampOptions);
            });
        }

        // Waits for the publish screen's outcome: no error is shown and the publish succeeds; the scene's steps are
        // stored under its id for its groups.
        internal static async Task<List<KeyValuePair<string, byte[]>>> Published(Installation installation)
        {
            Assert.True(await ControlScreensLampTests.Eventually(() => installation.EventsNow().Any(e => e.EndsWith("Publish Succeeded") || e.StartsWith("PublishFailure")) || installation.Errors.Any()), "nothing published");
            Assert.Empty(installation.Errors);
            Assert.Contains("DevicePublish: Publish Succeeded", installation.EventsNow());
            var received = installation.StandIn.Received;
            var steps = received.Where(c => c.Key == "kOpcodeType_StoreSceneLampStep").Select(c => SceneLampStep.FromBytes(c.Value)).ToList();
            Assert.All(steps, s => Assert.Equal(installation.Scene.LogicalIdentifier, s.SceneId));
            Assert.Equal(installation.Groups.Select(g => (int)g.LogicalAddress).Concat(new[] { (int)installation.Location.RootGroup.LogicalAddress }).OrderBy(a => a), steps.Where(st => st.Output.Mode == 1).Select(st => (int)st.Output.LogicalAddress).Distinct().OrderBy(a => a));
            return received;
        }

        internal class Installation
        {
            public DeviceStandIn StandIn;
            public Location Location;
            public SatelliteCloud Hub;
            public Lamp[] Lamps;
            public Group[] Groups;
            public MasterGroup MasterGroup;
            public Scene Scene;
            public readonly List<Exception> Errors = new List<Exception>();
            public IPersistenceService Store;

            /// <summary>The events the program has recorded in its store for the installation so far.</summary>
            public string[] EventsNow()
            {
                return Store.LoadAllEventsAsync().Result.Select(r => r.Item).Where(e => e != null && e.LocationId == Location.Id).Select(e => e.EventType + ": " + e.EventData).ToArray();
            }

            public void Failed(MessageDefinitions.ExceptionMessage message)
            {
                Errors.Add(message.Error);
            }
        }

        /// <summary>
        /// The installation opened as the root module opens it, the program pointed at the device stand-in (LocalHubHost):
        /// the installation, with what the test arranges on it (before the control screen makes its tabs, which list what
        /// the installation holds then), opened on the detail screen that the program's factory makes and activates
        /// (HubProvisioningTests.OpenDetail) over the program's store and messenger; the job gets the control screen the
        /// detail screen shows (GoToLampControl). After the job the detail screen is closed with its
        /// control screen (Cleanup, by PointedAt); its connection, which Cleanup keeps, is the program's to let go, as the
        /// root module lets it go on leaving the installation.
        /// </summary>
        internal static async Task WithInstallation(Action<Installation> arrange, Func<Installation, ControlViewModel, Task> job)
        {
            using (DeviceStandIn standIn = new DeviceStandIn(0))
            {
                standIn.Start();
                var location = new Location { Title = "Gallery", Type = InstallationTypes.SatelliteCloudInstallation };
                location.CreateNewGroup();
                var hub = new SatelliteCloud { Name = "Hall", SerialNumber = "2A", IsProvisioned = true, LongAddress = 0x0011223344556677UL };
                DeviceEntityHelper.AttachNewDevice(location, hub);
                var network = new Network(location, false, 25) { ParentDeviceId = hub.Id };
                hub.Network = network;
                var installation = new Installation { StandIn = standIn, Location = location, Hub = hub };
                installation.Lamps = new[] { 5, 6 }.Select(a => new Lamp(location) { LongAddress = 0x0011223344556680UL + (ulong)a, LogicalAddress = (ushort)a, IsProvisioned = true, Network = network }).ToArray();
                installation.Groups = installation.Lamps.Select((lamp, i) =>
                {
                    var emitter = new Emitter(location) { SubChannel = 0 };
                    lamp.AddEmitter(emitter);
                    Group group = location.CreateNewGroup();
                    location.RootGroup.AddSubGroup(group);
                    group.AddEmitters(new[] { emitter });
                    return group;
                }).ToArray();
                installation.MasterGroup = new MasterGroup(location);
                installation.MasterGroup.AddTargets(installation.Groups);
                installation.Scene = new Scene(location) { Name = "Evening", LogicalIdentifier = location.GetNextSceneId() };
                installation.Scene.AddSceneState(new SceneState(location) { Intensity = 70, ChromaticityX = 0.4, ChromaticityY = 0.4, IsOn = true });
                arrange?.Invoke(installation);
                HubProvisioningTests.Factory();   // the program's services, as the Bootstrapper registers them
                installation.Store = SimpleIoc.Default.GetInstance<IPersistenceService>();
                IMessenger messenger = SimpleIoc.Default.GetInstance<IMessenger>();
                messenger.Register<MessageDefinitions.ExceptionMessage>(installation, installation.Failed);
                try
                {
                    await HubProvisioningTests.PointedAt(standIn, async () => await job(installation, await ControlScreensLampTests.Control(await HubProvisioningTests.OpenDetail(location))));
                }
                finally
                {
                    messenger.Unregister(installation);
                }
            }
        }
    }
}
