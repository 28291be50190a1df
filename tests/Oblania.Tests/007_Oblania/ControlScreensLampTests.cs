using System;
using System.Linq;
using System.Threading.Tasks;
using Oblania.Data.Entities;
using Oblania.MockUp.Modules.InstallationDetail;
using Oblania.MockUp.Modules.LampControl;
using Oblania.Tests.Service;
using Xunit;

namespace Oblania.Tests.ControlScreens
{
    /// <summary>
    /// The lamp screen (ControlLampsViewModel) as the installation's detail screen shows it: the detail screen opened by
    /// the program's factory over the program's store, its control screen (GoToLampControl) made by the factory over the
    /// detail screen's connection, lighting state and publish screen. One group of a satellite's lamp on the network of a
    /// hub on the device stand-in, which the program is pointed at (HubProvisioningTests.OnStandIn).
    /// </summary>
    public class ControlScreensLampTests
    {
        // Publish: the selected group's default state (DeviceSetFactory.Create(group)) goes out through the detail
        // screen's publish to the hub of the group's satellite, as the group's default setting.
        [Fact]
        public Task Publish_sends_the_selected_groups_default_colour_and_intensity_to_its_devices_hub()
        {
            return WithLampScreen(async (lamps, group, standIn) =>
            {
                lamps.PublishCommand.Execute(null);

                Assert.True(await Eventually(() => standIn.Received.Any(c => c.Key == "kOpcodeType_SetDefaultSettingsOpts")));
                // The group's default colour and intensity, on, set on the lamp's satellite channel (3; the group holds all
                // its emitters).
                PublishHeader setting = PublishHeader.FromBytes(standIn.Received.First(c => c.Key == "kOpcodeType_SetDefaultSettingsOpts").Value);
                Assert.Equal(3, setting.Identifier);
                Coordinates colour = DeviceExtensions.CreateChromaticity(0.3, 0.3);
                Assert.Equal(new[] { colour.X, colour.Y }, new[] { setting.Details.Header.Minimum, setting.Details.Header.Maximum });
                Assert.Equal(DeviceExtensions.ToIntensity(40).Level, setting.Details.Payload.Id);
                Assert.Equal(EnumCodec.PowerState.kPowerStateType_PowerOn, setting.Details.Checksum.State);
            });
        }

        // PushStagedContent sends the staged content to the selected group's lamps (it becomes the group's current
        // state); RevertToLastPublishedState brings the group back to its default state and stages that.
        [Fact]
        public Task Push_sends_the_staged_content_to_the_group_and_Revert_brings_back_its_default()
        {
            return WithLampScreen(async (lamps, group, standIn) =>
            {
                // The colour director stands busy: going busy starts WPF's busy cursor timer, which needs the UI
                // thread's dispatcher (no Application runs here).
                lamps.ColorDirectorDisplay.IsBusy = true;
                lamps.StagedLightContentViewModel.LightContent = new LightContent { Title = "Warm", XValue = 0.45, YValue = 0.41, Intensity = 60, WhiteSpectrum = 75, ContentType = LightContent.ContentTypes.Scene };

                lamps.PushStagedContentCommand.Execute(null);
                Assert.Equal(60, group.CurrentIntensity);
                Assert.True(await Eventually(() => standIn.Received.Any(c => c.Key == "kOpcodeType_ControlSetLampState")));

                lamps.RevertToLastPublishedStateCommand.Execute(null);
                Assert.Equal(40, group.CurrentIntensity);
                Assert.Equal(0.3, group.CurrentChromaticityX);
                Assert.Equal(40, lamps.StagedLightContentViewModel.LightContent.Intensity);
            });
        }

        // The colour director's power (TogglePowerCommand): the selected group's devices go off, then on again, each
        // by a message to the group.
        [Fact]
        public Task Power_turns_the_selected_groups_devices_off_and_on()
        {
            return WithLampScreen(async (lamps, group, standIn) =>
            {
                var director = lamps.ColorDirectorDisplay;
                director.IsBusy = true;

                director.TogglePowerCommand.Execute(null);
                Assert.False(director.IsEnabled);
                director.TogglePowerCommand.Execute(null);
                Assert.True(director.IsEnabled);

                Assert.True(await Eventually(() => standIn.Received.Count(c => c.Key == "kOpcodeType_SetGroupDevicesActive") == 2));
                var sent = standIn.Received.Select((c, i) => new { c, route = standIn.Routes[i] }).Where(x => x.c.Key == "kOpcodeType_SetGroupDevicesActive").ToList();
                Assert.Equal(new byte[] { 0, 1 }, sent.Select(x => x.c.Value[0]));
                Assert.All(sent, x => Assert.Equal(EnumCodec.MessageType.kMessageType_Groupcast, x.route.Key));
            });
        }

        static Task WithLampScreen(Func<ControlLampsViewModel, Group, DeviceStandIn, Task> job)
        {
            return HubProvisioningTests.OnStandIn(async (hub, standIn) =>
            {
                Location location = hub.Location;
                var satellite = new Satellite(location) { LongAddress = 0x0011223344556688UL, LogicalAddress = 5, IsProvisioned = true, Network = hub.Network };
                var lamp = new Lamp(location) { LampType = LampType.Satellite, Satellite = satellite, Channel = 3 };
                var emitter = new Emitter(location) { SubChannel = 0, DefaultIntensity = 40, DefaultChromaticityX = 0.3, DefaultChromaticityY = 0.3 };
                lamp.AddEmitter(emitter);
                var group = new Group(location) { Name = "Front", LogicalAddress = 0x4003, DefaultIntensity = 40, DefaultChromaticityX = 0.3, DefaultChromaticityY = 0.3 };
                group.AddEmitters(new[] { emitter });
                ControlViewModel control = await Control(await HubProvisioningTests.OpenDetail(location));
                ControlLampsViewModel lamps = Assert.IsType<ControlLampsViewModel>(control.CurrentDeviceControlViewModel);
                lamps.SetCurrentGroup(group);
                await job(lamps, group, standIn);
            });
        }

        /// <summary>
        /// The installation's control screen as its detail screen (opened by the program's factory) shows it
        /// (GoToLampControl): its modules made by the factory over the detail screen's connection, lighting state and
        /// publish screen, the lamp module current and activated.
        /// </summary>
        internal static async Task<ControlViewModel> Control(InstallationDetailModuleViewModel detail)
        {
            return await Shown<ControlViewModel>(detail.GoToLampControlCommand, () => detail.ContentViewModel);
        }

        /// <summary>Runs a screen's tab command and waits until the screen shows that tab's module, which it returns.</summary>
        internal static async Task<T> Shown<T>(System.Windows.Input.ICommand tab, Func<object> shown)
        {
            tab.Execute(null);
            Assert.True(await Eventually(() => shown() is T));
            return (T)shown();
        }

        /// <summary>Waits (without holding the test's thread, where the screens' continuations run) up to a minute.</summary>
        internal static async Task<bool> Eventually(Func<bool> condition)
        {
            for (int i = 0; i < 600 && !condition(); i++)
                await Task.Delay(100);
            return condition();
        }
    }
}
