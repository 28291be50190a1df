using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data.Entities;
using Oblania.Data.Services;
using Oblania.MockUp.Common;
using Oblania.MockUp.Modules.Common;
using Oblania.MockUp.Modules.LampControl;
using Oblania.MockUp.Modules.SatelliteControl;
using Oblania.MockUp.Modules.SatelliteControl.DimmerConfig;
using Oblania.MockUp.Modules.SatelliteControl.DmxInput;
using Oblania.MockUp.Modules.SatelliteControl.Telnet;
using Xunit;

namespace Oblania.Tests.ControlScreens
{
    /// <summary>
    /// The satellite screen (ControlSatellitesViewModel) as the installation's detail screen shows it (its control
    /// screen's integration tab), and the setup pages it makes.
    /// </summary>
    public class ControlScreensSatelliteSetupTests
    {
        const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;

        // The telnet page's export (ExportTelnetCommandList: Task_PerformExport, once its prompt and save dialog have
        // named the file) writes the command list: each group's three levels and three ramps, a scene's line for each
        // group it sets, names sorted in each file between its header and end lines, the lines over the file's limit
        // continued in "name(1).csv", and then shows that it is done. A show-enable scene gives lines only where a hub
        // runs the shows: named by its shows, on their groups.
        [Fact]
        public async Task The_telnet_command_list_is_exported_for_the_groups_and_scenes()
        {
            var location = new Location { Title = "Shop" };
            location.CreateNewGroup();
            var hall = new Group(location) { Name = "Hall", LogicalAddress = 0x0102 };
            location.RootGroup.AddSubGroup(hall);
            var evening = new Scene(location) { Name = "Evening", LogicalIdentifier = 7 };
            evening.AddSceneState(new SceneState(location) { Target = hall, IsOn = true, IsEnabled = true, Intensity = 80 });
            new Scene(location) { Name = "Unused", LogicalIdentifier = 8 };
            var showEnable = new Scene(location) { Name = "Shows", LogicalIdentifier = 9, SceneType = Scene.SceneTypes.ShowEnable };
            var show = new TimeTriggerEntry(location) { Name = "Night", Scene = showEnable };
            show.AddTrigger(new TimeTrigger(location) { TimeTriggerEntry = show, Scene = evening, Location = location });
            var messenger = new Messenger();
            SetupTelnetViewModel telnet = await new ViewModelFactory(null, null, messenger, null, null, null, new PersistenceService(Oblania.Data.Endpoint.Test))
                .CreateSetupTelnetAsync(new InstallationConnection(new ControllerSession()), location);
            telnet.CurrentExportFormat = "Telnet";
            telnet.ExportFileMaxLines = "12";
            var folder = Path.Combine(Path.GetTempPath(), "telnet-export-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                var lines = await Export(telnet, Path.Combine(folder, "Shop_Telnet.csv"), 2);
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
                Assert.DoesNotContain(lines, l => l.Contains("Night"));

                new SatelliteCloud(location) { IsProvisioned = true };
                lines = await Export(telnet, Path.Combine(folder, "Hub_Telnet.csv"), 2);
                Assert.Contains("\"Hall-Night\",01 01 02 01 6C 00 09", lines);
                Assert.Contains("\"Installation-Night\",01 00 00 01 6C 00 09", lines);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        // An export whose line limit leaves no room past a file's header and end lines (the telnet format's two) still
        // ends: each file takes one command, here the installation group's six.
        [Fact]
        public async Task A_telnet_export_limited_to_its_header_and_end_lines_writes_one_command_a_file()
        {
            var location = new Location { Title = "Shop" };
            location.CreateNewGroup();
            SetupTelnetViewModel telnet = await new ViewModelFactory(null, null, new Messenger(), null, null, null, new PersistenceService(Oblania.Data.Endpoint.Test))
                .CreateSetupTelnetAsync(new InstallationConnection(new ControllerSession()), location);
            telnet.CurrentExportFormat = "Telnet";
            telnet.ExportFileMaxLines = "2";
            var folder = Path.Combine(Path.GetTempPath(), "telnet-export-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                Assert.Equal(6, (await Export(telnet, Path.Combine(folder, "Shop_Telnet.csv"), 6)).Count);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        // The screen lists the installation's devices with third-party IO (its setups' devices): a provisioned one from
        // the start, a device added gets its row (one without third-party IO none), and a device removed leaves the list.
        [Fact]
        public Task The_satellite_screen_lists_the_devices_with_third_party_IO()
        {
            var location = new Location();
            location.CreateNewGroup();   // the installation's root group, under which its organization screen lists the devices
            var first = new Satellite(location) { Name = "First", IsProvisioned = true };
            return Opened(location, async screen =>
            {
                IMessenger messenger = SimpleIoc.Default.GetInstance<IMessenger>();
                Assert.True(await ControlScreensLampTests.Eventually(() => Listed(screen).SequenceEqual(new Device[] { first })));

                var satellite = new Satellite(location) { Name = "Sat", IsProvisioned = true };
                messenger.Send(new MessageDefinitions.DeviceAddedMessage { Device = new Lamp(location) { Name = "Lamp", IsProvisioned = true } });
                messenger.Send(new MessageDefinitions.DeviceAddedMessage { Device = satellite });
                Assert.True(await ControlScreensLampTests.Eventually(() => Listed(screen).Count() == 2), string.Join(", ", Listed(screen).Select(d => d.Name)));
                Assert.Contains(satellite, Listed(screen));

                messenger.Send(new MessageDefinitions.DeviceRemovedMessage { Device = first });
                Assert.Equal(new Device[] { satellite }, Listed(screen));
            });
        }

        // Selecting a device picks the setup it runs, DMX input before analog IO before the dimmer before telnet: a
        // satellite at the installation's satellite firmware the DMX input page, a keypad with a dimmer the dimmer page, a
        // hub at the installation's hub firmware the telnet page loaded with its settings, an older hub none (no publish).
        // The installation's hub is on the device stand-in.
        [Fact]
        public Task The_satellite_screen_offers_the_setup_its_selected_device_runs()
        {
            return Oblania.Tests.Service.HubProvisioningTests.OnStandIn(async (hub, standIn) =>
            {
                Location location = hub.Location;
                location.RequiredSatelliteFwVersion = "1.4.0";
                location.RequiredHubFwVersion = "1.4.0";
                hub.EmberVersion = hub.ImxVersion = "1.4.0+0";
                hub.TelnetPort = 4023;
                var satellite = new Satellite(location) { ImxVersion = "1.4.0+0", IsProvisioned = true };
                var keypad = new Keypad(location) { IsProvisioned = true };
                new Dimmer(location, "Porch", 1) { DeviceId = keypad.Id };
                ControlSatellitesViewModel screen = await Satellites(await ControlScreensLampTests.Control(await Oblania.Tests.Service.HubProvisioningTests.OpenDetail(location)));

                await screen.SelectDeviceAsync(satellite);
                Assert.True(screen.DmxInputIsSelected);
                Assert.IsType<SetupDmxInputViewModel>(screen.CurrentViewModel);
                await screen.SelectDeviceAsync(keypad);
                Assert.True(screen.DimmerIsSelected);
                Assert.IsType<SetupDimmerViewModel>(screen.CurrentViewModel);
                await screen.SelectDeviceAsync(hub);
                Assert.True(screen.TelnetIsSelected);
                Assert.Equal("4023", Assert.IsType<SetupTelnetViewModel>(screen.CurrentViewModel).Port);
                hub.ImxVersion = "1.3.0+0";
                await screen.SelectDeviceAsync(hub);
                Assert.False(screen.TelnetIsAvailable);
                Assert.Null(screen.CurrentViewModel);
                Assert.False(screen.CanPublish);
            });
        }

        /// <summary>
        /// The satellite screen of an installation run on the ZigBee USB dongle, its detail screen opened by the program's
        /// factory (DetailScreenTests.Opened) and closed after the job.
        /// </summary>
        internal static Task Opened(Location location, Func<ControlSatellitesViewModel, Task> job)
        {
            return Oblania.Tests.Screens.DetailScreenTests.Opened(location, async detail => await job(await Satellites(await ControlScreensLampTests.Control(detail))));
        }

        /// <summary>
        /// The satellite screen as the installation's detail screen shows it: its control screen (GoToLampControl) on its
        /// integration tab (GoToIntegrationControl), where the control screen made it over the detail screen's connection
        /// and lighting state, activated.
        /// </summary>
        internal static async Task<ControlSatellitesViewModel> Satellites(ControlViewModel control)
        {
            return await ControlScreensLampTests.Shown<ControlSatellitesViewModel>(control.GoToIntegrationControlCommand, () => control.CurrentDeviceControlViewModel);
        }

        static Device[] Listed(ControlSatellitesViewModel screen)
        {
            return screen.ListViewModel.RootNode.Children.OfType<DeviceTreeItem>().Select(i => i.Device).ToArray();
        }

        /// <summary>
        /// The page's export to the file its save dialog names (Task_PerformExport) up to the success it shows: the
        /// command lines of the files written, each file checked for its header and end lines.
        /// </summary>
        static async Task<System.Collections.Generic.List<string>> Export(SetupTelnetViewModel telnet, string file, int files)
        {
            var shown = new TaskCompletionSource<GeneralSuccessViewModel>();
            var overlay = SimpleIoc.Default.GetInstance<IMessenger>();
            overlay.Register<MessageDefinitions.ViewModelMessage>(shown, m => { if (m.ViewModel is GeneralSuccessViewModel) shown.TrySetResult((GeneralSuccessViewModel)m.ViewModel); });
            try
            {
                typeof(SetupTelnetViewModel).GetField("_SaveToSelectedFile", Private).SetValue(telnet, file);
                typeof(SetupTelnetViewModel).GetMethod("Task_PerformExport", Private).Invoke(telnet, null);
                Assert.Same(shown.Task, await Task.WhenAny(shown.Task, Task.Delay(30000)));
            }
            finally
            {
                overlay.Unregister(shown);
            }
            var lines = new System.Collections.Generic.List<string>();
            for (int i = 0; i < files; i++)
            {
                string[] written = File.ReadAllLines(i == 0 ? file : Path.ChangeExtension(file, null) + "(" + i + ").csv");
                Assert.Equal("Command Name,Command Data", written[0]);
                Assert.Equal("---End of Command List---", written.Last());
                Assert.True(written.Length <= 12);
                var names = written.Skip(1).Take(written.Length - 2).ToList();
                Assert.Equal(names.OrderBy(n => n.Split(',')[0]).ToList(), names);
                lines.AddRange(names);
            }
            Assert.False(File.Exists(Path.ChangeExtension(file, null) + "(" + files + ").csv"));
            return lines;
        }
    }
}
