using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Controller.Helpers;
using Oblania.Data.Entities;
using Oblania.MockUp.Modules.Common;
using Oblania.MockUp.Modules.SatelliteControl;
using Oblania.MockUp.Modules.SatelliteControl.AnalogIO;
using Oblania.MockUp.Modules.SatelliteControl.DimmerConfig;
using Oblania.MockUp.Modules.SatelliteControl.DmxInput;
using Oblania.MockUp.Modules.SatelliteControl.Telnet;
using Xunit;

namespace Oblania.Tests.ControlScreens
{
    public class ControlScreensSatelliteSetupTests
    {
        const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;

        // The satellite screen's SwitchToTelnet opens SetupTelnetViewModel on a hub; ExportTelnetCommandList writes the
        // command list to the file the save dialog names: each group's three levels and three ramps, a scene's line for
        // each group it sets, names sorted in each file between its header and end lines, the lines over the file's
        // limit continued in "name(1).csv". Its prompts, save dialog, wait overlay and the screen's commands are WPF,
        // which Mono can't load: the screen's constructor runs up to its first command, and the export's steps under
        // the overlay (Task_PerformExport's) run as it runs them.
        [Fact]
        public async Task The_telnet_command_list_is_exported_for_the_groups_and_scenes()
        {
            var location = new Location { Title = "Shop" };
            location.CreateNewGroup();
            var hall = new Group(location) { Name = "Hall", LogicalAddress = 0x0102 };
            location.RootGroup.AddSubGroup(hall);
            var evening = new Scene(location) { Name = "Evening", LogicalIdentifier = 7 };
            evening.AddSceneState(new SceneState(location) { Target = hall, IsOn = true, IsEnabled = true, Intensity = 80 });
            var empty = new Scene(location) { Name = "Unused", LogicalIdentifier = 8 };
            // A show-enable scene: its show's trigger scene sets the hall.
            var showEnable = new Scene(location) { Name = "Shows", LogicalIdentifier = 9, SceneType = Scene.SceneTypes.ShowEnable };
            var show = new TimeTriggerEntry(location) { Name = "Night", Scene = showEnable };
            show.AddTrigger(new TimeTrigger(location) { TimeTriggerEntry = show, Scene = evening, Location = location });

            var telnet = Telnet(location);
            telnet.CurrentExportFormat = "Telnet";
            telnet.ExportFileMaxLines = "12";
            var folder = Path.Combine(Path.GetTempPath(), "telnet-export-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                typeof(SetupTelnetViewModel).GetField("_SaveToSelectedFile", Private).SetValue(telnet, Path.Combine(folder, "Shop_Telnet.csv"));
                await Export(telnet, location);

                var first = File.ReadAllLines(Path.Combine(folder, "Shop_Telnet.csv"));
                var second = File.ReadAllLines(Path.Combine(folder, "Shop_Telnet(1).csv"));
                Assert.False(File.Exists(Path.Combine(folder, "Shop_Telnet(2).csv")));
                Assert.Equal("Command Name,Command Data", first[0]);
                Assert.Equal("---End of Command List---", first.Last());
                Assert.Equal(12, first.Length);
                var lines = first.Skip(1).Take(10).Concat(second.Skip(1).Take(second.Length - 2)).ToList();
                Assert.Equal(14, lines.Count);
                // The group's level: its groupcast address, the master brightness opcode (340), the level.
                Assert.Contains("\"Hall-Max Intensity\",01 01 02 01 54 FF FF", lines);
                Assert.Contains("\"Hall-Min Intensity\",01 01 02 01 54 02 8F", lines);
                Assert.Contains("\"Hall-Intensity Up\",01 01 02 03 03", lines);
                Assert.Contains("\"Hall-Intensity Stop\",01 01 02 03 05", lines);
                Assert.Single(lines, l => l.StartsWith("\"Installation-Off\","));
                // The scene on each group it sets: the opcode that plays content (364), the scene's id; a scene setting
                // no group writes no line.
                Assert.Contains("\"Hall-Evening\",01 01 02 01 6C 00 07", lines);
                Assert.Contains("\"Installation-Evening\",01 00 00 01 6C 00 07", lines);
                Assert.DoesNotContain(lines, l => l.Contains("Unused"));
                // A show-enable scene gives lines only where a hub runs the shows: named by its shows, on their groups.
                Assert.DoesNotContain(lines, l => l.Contains("Night"));
                new SatelliteCloud(location) { IsProvisioned = true };
                var showLines = ((IEnumerable)Call(telnet, "ReferrentialTransparency", showEnable)).Cast<object>()
                    .Select(e => e.ToString()).OrderBy(l => l).ToList();
                Assert.Equal(new[] { "Hall-Night,01 01 02 01 6C 00 09", "Installation-Night,01 00 00 01 6C 00 09" }, showLines);
                var names = first.Skip(1).Take(10).Select(l => l.Split(',')[0]).ToList();
                Assert.Equal(names.OrderBy(n => n).ToList(), names);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        // The satellite screen lists the installation's devices with third-party IO (its setups' devices): a device
        // added gets its row from the factory, one without third-party IO none, and a device removed leaves the list.
        // InitializeAsync, which lists the provisioned ones the same way, builds WPF-dispatched commands first.
        [Fact]
        public async Task The_satellite_screen_lists_the_devices_with_third_party_IO()
        {
            var location = new Location();
            var satellite = new Satellite(location) { Name = "Sat", IsProvisioned = true };
            var lamp = new Lamp(location) { Name = "Lamp", IsProvisioned = true };
            var messenger = new Messenger();
            var made = new TaskCompletionSource<bool>();
            var factory = new Proxy<IDialogService2>(call =>
            {
                Assert.Equal("CreateSatelliteTreeItemAsync", call.MethodName);
                var row = new SatelliteTreeItem(messenger, (Satellite)call.Args[0], null, (FilterableTreeItem)call.Args[2], false, 30);
                made.SetResult(true);
                return Task.FromResult(row);
            }).Make();
            var screen = new ControlSatellitesViewModel(messenger, factory, location, null, null, null, null);
            var list = new FilterableTreeViewModel();
            typeof(ControlSatellitesViewModel).GetField("listViewModel", Private).SetValue(screen, list);

            Call(screen, "OnDeviceChanged", new MessageDefinitions.DeviceAddedMessage { Device = lamp });
            Call(screen, "OnDeviceChanged", new MessageDefinitions.DeviceAddedMessage { Device = satellite });
            await made.Task;
            await Task.Yield();
            Assert.Same(satellite, ((DeviceTreeItem)list.RootNode.Children.Single()).Device);

            Call(screen, "OnDeviceAdded", new MessageDefinitions.DeviceRemovedMessage { Device = satellite });
            Assert.Empty(list.RootNode.Children);
        }

        // Selecting a device picks the setup it runs, DMX input before analog IO before the dimmer before telnet: a
        // satellite at the installation's satellite firmware the DMX input page, a keypad with a dimmer the dimmer page, a
        // hub at the installation's hub firmware the telnet page loaded with its settings, an older hub none (no publish).
        [Fact]
        public async Task The_satellite_screen_offers_the_setup_its_selected_device_runs()
        {
            var location = new Location { RequiredSatelliteFwVersion = "1.4.0", RequiredHubFwVersion = "1.4.0" };
            var satellite = new Satellite(location) { ImxVersion = "1.4.0+0", IsProvisioned = true };
            var keypad = new Keypad(location) { IsProvisioned = true };
            new Dimmer(location, "Porch", 1) { DeviceId = keypad.Id };
            var hub = new SatelliteCloud(location) { EmberVersion = "1.4.0+0", ImxVersion = "1.4.0+0", IsProvisioned = true, TelnetPort = 4023 };
            var messenger = new Messenger();
            var factory = new Proxy<IDialogService2>(call =>
            {
                Assert.Equal("CreateDmxProfileAsync", call.MethodName);
                return Task.FromResult(new DmxProfileViewModel((DmxFixtureTypes)call.Args[0], (string)call.Args[1], (string)call.Args[2], (string)call.Args[3]));
            }).Make();
            var context = new Proxy<ControlContext>(call => call.MethodName == "get_Controller" ? location : null).Make();
            var screen = new ControlSatellitesViewModel(messenger, factory, location, context, null, null, null);
            var dmx = (SetupDmxInputViewModel)FormatterServices.GetUninitializedObject(typeof(SetupDmxInputViewModel));
            Set(dmx, "dialogServiceField", factory);
            Set(dmx, "locationField", location);
            Set(dmx, "messengerField", messenger);
            Set(dmx, "controlSatellitesViewModelField", screen);
            var dimmer = new SetupDimmerViewModel(messenger, null, null);
            await dimmer.PopulateDimCurvesAsync();
            var telnet = Telnet(location);
            Set(screen, "dmxInputViewModel", dmx);
            Set(screen, "analogIoViewModel", FormatterServices.GetUninitializedObject(typeof(SetupAnalogIoViewModel)));
            Set(screen, "dimmerViewModel", dimmer);
            Set(screen, "telnetViewModel", telnet);
            Set(screen, "colorDirector", FormatterServices.GetUninitializedObject(typeof(Oblania.MockUp.Modules.LampControl.ColorDirectorViewModel)));

            Select(screen, satellite);
            Assert.True(screen.DmxInputIsSelected);
            Assert.Same(dmx, screen.CurrentViewModel);
            Select(screen, keypad);
            Assert.True(screen.DimmerIsSelected);
            Assert.Same(dimmer, screen.CurrentViewModel);
            Select(screen, hub);
            Assert.True(screen.TelnetIsSelected);
            Assert.Same(telnet, screen.CurrentViewModel);
            Assert.Equal("4023", telnet.Port);
            hub.ImxVersion = "1.3.0+0";
            Select(screen, hub);
            Assert.False(screen.TelnetIsAvailable);
            Assert.Null(screen.CurrentViewModel);
            Assert.False(screen.CanPublish);
        }

        static void Select(ControlSatellitesViewModel screen, Device device)
        {
            screen.SelectedDevice = device;
            Call(screen, "ConfigureAvailableModes");
        }

        static void Set(object target, string field, object value)
        {
            target.GetType().GetField(field, Private).SetValue(target, value);
        }

        // The telnet page, its constructor run up to its first command (WPF-dispatched, which Mono can't load).
        static SetupTelnetViewModel Telnet(Location location)
        {
            // Its overlay service takes the messenger the Bootstrapper registers, as the program runs it.
            RuntimeHelpers.RunClassConstructor(typeof(Bootstrapper).TypeHandle);
            var telnet = (SetupTelnetViewModel)FormatterServices.GetUninitializedObject(typeof(SetupTelnetViewModel));
            try
            {
                typeof(SetupTelnetViewModel).GetConstructors().Single().Invoke(telnet, new object[] { new Messenger(), null, null, location, null });
            }
            catch (TargetInvocationException e) when (e.InnerException is FileNotFoundException || e.InnerException is TypeLoadException)
            {
            }
            return telnet;
        }

        // Task_PerformExport beneath its overlay: the groups' lines, then each scene's (a normal scene without states
        // and a show-only scene skipped), then what is left.
        static async Task Export(SetupTelnetViewModel telnet, Location location)
        {
            typeof(SetupTelnetViewModel).GetField("_REDCommandsCount", Private).SetValue(telnet, 2);
            var entries = (IEnumerable)Activator.CreateInstance(typeof(System.Collections.Generic.List<>).MakeGenericType(
                typeof(SetupTelnetViewModel).GetNestedType("CommandEntry", BindingFlags.NonPublic)));
            foreach (var group in new[] { location.RootGroup }.Concat(location.RootGroup.Descendants))
            {
                foreach (var entry in (IEnumerable)Call(telnet, "WriteOutCommand", group.Name, group.LogicalAddress))
                {
                    ((IList)entries).Add(entry);
                }
            }
            Assert.True(await (Task<bool>)Call(telnet, "ProcessWritingChunk", entries, false));
            foreach (var scene in location.Scenes.Where(s => !(s.SceneType == Scene.SceneTypes.Normal && !s.SceneStates.Any()) && s.SceneType != Scene.SceneTypes.ShowOnly))
            {
                Assert.True(await (Task<bool>)Call(telnet, "ProcessWritingChunk", Call(telnet, "ReferrentialTransparency", scene), false));
            }
            Assert.True(await (Task<bool>)Call(telnet, "ProcessWritingChunk", null, true));
        }

        static object Call(object target, string method, params object[] arguments)
        {
            var candidates = target.GetType().GetMethods(Private).Where(m => m.Name == method && m.GetParameters().Length == arguments.Length);
            var chosen = candidates.First(m => m.GetParameters().Select(p => p.ParameterType).Zip(arguments,
                (type, argument) => argument == null || type.IsInstanceOfType(argument)).All(fits => fits));
            return chosen.Invoke(target, arguments);
        }
    }
}
