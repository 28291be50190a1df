using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data.Entities;
using Oblania.MockUp.Modules.Common;
using Oblania.MockUp.Modules.SatelliteControl;
using Oblania.MockUp.Modules.SatelliteControl.AnalogIO;
using Oblania.MockUp.Modules.SatelliteControl.DimmerConfig;
using AnalogProfile = Oblania.Controller.Controller.AnalogProfile;
using AnalogVoltage = Oblania.Data.Entities.eAioHardwareConfiguration;
using Xunit;

namespace Oblania.Tests.ControlScreens
{
    public class ControlScreensSatelliteTests
    {
        // The satellite screen's dimmer page, made as the screen's InitializeAsync makes it (CreateSetupDimmerView over the
        // installation's AppContext, its connection to a hub on the stand-in), on a switch dimmer of a controller on the
        // hub's network: it lists the curves with the product's own first, loads the dimmer's settings, refuses a blank
        // name, and previews each trim it accepts on the dimmer through the connection (its Controller) as the dimmer's
        // master level.
        [Fact]
        public Task The_dimmer_setup_loads_a_dimmer_refuses_a_blank_name_and_previews_accepted_trims()
        {
            return HubLinks.WithHub(async (location, network, connection, standIn) =>
            {
                var controller = new DistributedController(location, 1) { LongAddress = 0x00112233445566B1UL, LogicalAddress = 11, IsProvisioned = true, Network = network };
                var dimmer = new Dimmer(location, "Porch", 1) { Device = controller, DimCurve = DimCurveType.Linear, LowTrim = 10, HighTrim = 90 };
                IDialogService2 factory = Oblania.Tests.Service.HubProvisioningTests.Factory();
                SetupDimmerViewModel setup = await factory.CreateSetupDimmerView(new Messenger(), factory, connection);

                setup.LoadDimmer(dimmer);
                Assert.Equal(new[] { DimCurveType.Oblania, DimCurveType.Linear, DimCurveType.SquareLaw }, setup.DimCurves.Select(c => c.Curve).ToArray());
                Assert.Equal(DimCurveType.Linear, setup.SelectedDimCurve.Curve);
                Assert.Equal(90u, setup.HighTrim);

                setup.Name = "   ";
                Assert.Equal("Porch", dimmer.Name);
                Assert.Equal("Porch", setup.Name);

                setup.HighTrim = 70;
                Assert.Equal(70u, dimmer.HighTrim);
                // A high trim under the low trim is raised to just above it, on screen and on the dimmer.
                setup.HighTrim = 5;
                Assert.Equal(11u, setup.HighTrim);
                Assert.Equal(11u, dimmer.HighTrim);
                // Loading sent nothing: the stand-in holds the two trims' master levels alone.
                Assert.True(await ControlScreensLampTests.Eventually(() => MasterLevels(standIn).Length >= 2));
                Assert.Equal(new[] { 45874, 7208 }, MasterLevels(standIn));

                setup.SelectedDimCurve = setup.DimCurves[2];
                Assert.Equal(DimCurveType.SquareLaw, dimmer.DimCurve);
            });
        }

        /// <summary>The master levels (ControlSetMasterBrightness) the stand-in received, in order.</summary>
        static int[] MasterLevels(DeviceStandIn standIn)
        {
            return standIn.Received.Where(c => c.Key == "kOpcodeType_ControlSetMasterBrightness").Select(c =>
            {
                var master = new NestedStatePayload();
                master.deserialize(c.Value, 0);
                return (int)master.Configuration.Identity.Id;
            }).ToArray();
        }

        // A saved master brightness input keeps the groups checked on its page as its master group's targets, when its
        // triggers (made by the page for a stored input that had none) bring a master group of their own that the
        // configuration takes.
        [Fact]
        public Task Saving_a_master_brightness_input_keeps_its_checked_groups_on_the_master_group_it_takes()
        {
            Satellite satellite = null;
            AnalogIoConfiguration input = null;
            return ControlScreensLocationPublishTests.WithInstallation(installation =>
            {
                Location location = installation.Location;
                satellite = new Satellite(location) { LongAddress = 0x00112233445566B0UL, LogicalAddress = 10, IsProvisioned = true, Network = installation.Hub.Network };
                input = new AnalogIoConfiguration(location) { Satellite = satellite, FirstPortNumber = 1, NumberOfPorts = 1, IoDirection = eIoDirection.Input,
                    AIOHardwareConfiguration = AnalogVoltage.ContactClosure, AnalogProfile = AnalogProfile.MasterBrightnessOnOff,
                    MasterGroup = new MasterGroup(location.GetNextGroupLogicalAddress(), location) };
            }, async (installation, control) =>
            {
                ControlSatellitesViewModel screen = await ControlScreensSatelliteSetupTests.Satellites(control);
                screen.SelectedDevice = satellite;
                screen.SwitchToAnalogIoCommand.Execute(null);
                var page = (SetupAnalogIoViewModel)screen.CurrentViewModel;
                await page.SaveSatelliteConfigurations(satellite);
                AIOFixtureViewModel fixture = page.AIOFixturesBeingConfigured.Single();
                fixture.UpdateTriggerSetup();
                Assert.True(await ControlScreensLampTests.Eventually(() => fixture.TriggerSelectorViewModels.Count == 2), "no triggers");
                fixture.TriggerSelectorViewModels.First().Trigger.Scene = installation.Scene;
                var root = (EnhancedGroupTreeItem)fixture.FilterTree.RootNode.Children.First();
                root.GetDescendants().OfType<EnhancedGroupTreeItem>().Single(item => item.Group == installation.Groups[0]).IsChecked = true;

                page.SaveAnalogIoConfigurations();

                Assert.Equal(new[] { fixture.TriggerSelectorViewModels.First().Trigger }, input.Triggers.ToArray());
                Assert.Equal(new ContentTarget[] { installation.Groups[0] }, input.MasterGroup.Groups.ToArray());
            });
        }

        // The analog IO wizard's port configuration offers what the satellite's installation can run: a contact closure
        // input the ZigBee emergency mode only where the location holds a ZigBee device, a 0-10V input the dimming
        // photocell only on a satellite whose controller reports its firmware, an output the power pack profiles only
        // where a power pack (the ganged 0-10V fixture) is provisioned. InitializeAsync builds a WPF-dispatched command
        // Mono can't load, so the port is given the option lists it makes.
        [Fact]
        public void A_port_offers_the_profiles_its_installation_can_run()
        {
            var location = new Location();
            var satellite = new Satellite(location);
            var port = new PortConfigurationViewModel(new Messenger(), null, new PortViewModel { PortName = "Port 1" }, satellite);
            foreach (var list in new[] { "voltages", "inputOutput", "analogProfileCollection", "defaultAnalogProfileCollection", "sinkOrSource", "openOrClosed" })
            {
                var field = typeof(PortConfigurationViewModel).GetField(list, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                field.SetValue(port, System.Activator.CreateInstance(field.FieldType));
            }
            port.InputOutput.Add(eIoDirection.Input);
            port.InputOutput.Add(eIoDirection.Output);

            port.Voltage = AnalogVoltage.VoltageConstantCurrent;
            Assert.DoesNotContain(AnalogProfile.EmergencyMode, port.AnalogProfileCollection);
            satellite.IsProvisioned = true;
            port.Voltage = AnalogVoltage.VoltageConstantCurrent;
            Assert.Contains(AnalogProfile.EmergencyMode, port.AnalogProfileCollection);

            port.Voltage = AnalogVoltage.Voltage0to10;
            Assert.DoesNotContain(AnalogProfile.LevitonDimmingPhotocell, port.AnalogProfileCollection);
            satellite.ImxVersion = "1.4.0+0";
            port.Voltage = AnalogVoltage.Voltage0to10;
            Assert.Contains(AnalogProfile.LevitonDimmingPhotocell, port.AnalogProfileCollection);

            port.SelectedIo = eIoDirection.Output;
            port.RefreshProfileOptions();
            Assert.Equal(new[] { AnalogProfile.Intensity }, port.AnalogProfileCollection.ToArray());
            new Lamp(location) { DeviceType = Oblania.Controller.Controller.DeviceTypes.N2AIO, IsProvisioned = true };
            port.RefreshProfileOptions();
            Assert.Contains(AnalogProfile.GangedOutputPlusOblaniaPowerPack, port.AnalogProfileCollection);
            Assert.Equal("0-10V Output Port 1", port.OutputName);
        }

        // Publish All on the satellite screen (the control screen's integration tab) publishes the whole location, here
        // the location publish tests' installation with, on the hub's network, a satellite whose analog input plays the
        // scene on its master group, whose second input sets the master brightness and whose DMX input is mapped in 8
        // and in 16 bit, and a switch dimmer: the satellite holds the scene trigger, its ports and each DMX mapping, the
        // dimmer its curve and the master brightness input's default intensity.
        [Fact]
        public Task Publish_all_sends_the_satellites_analog_scene_trigger_DMX_inputs_and_the_switch_dimmers_curve()
        {
            AnalogIoConfiguration input = null;
            Dimmer dimmer = null;
            return ControlScreensLocationPublishTests.WithInstallation(installation =>
            {
                Location location = installation.Location;
                var satellite = new Satellite(location) { LongAddress = 0x00112233445566B0UL, LogicalAddress = 10, IsProvisioned = true, Network = installation.Hub.Network, EmberVersion = "2.0.0+0", ImxVersion = "2.0.0+0" };
                satellite.AnalogInputMasterGroup = new MasterGroup(location.GetNextGroupLogicalAddress(), location);
                input = new AnalogIoConfiguration(location) { Satellite = satellite, FirstPortNumber = 1, NumberOfPorts = 1, AnalogProfile = AnalogProfile.AreaController,
                    MasterGroup = new MasterGroup(location.GetNextGroupLogicalAddress(), location) };
                input.MasterGroup.AddTarget(installation.Groups[0]);
                input.AddTrigger(new AnalogIoTrigger(location) { Scene = installation.Scene, TriggerNumber = 1 });
                new AnalogIoConfiguration(location) { Satellite = satellite, FirstPortNumber = 2, NumberOfPorts = 1, OnIntensity = 60, AnalogProfile = AnalogProfile.MasterBrightnessControl };
                satellite.DMXInputMasterGroup = new MasterGroup(location.GetNextGroupLogicalAddress(), location);
                new DmxTrigger(location) { Satellite = satellite, Target = installation.Groups[0], StartChannel = 1, Profile = (int)Oblania.Controller.Helpers.DmxFixtureTypes.rgb8bit };
                new DmxTrigger(location) { Satellite = satellite, Target = installation.Groups[1], StartChannel = 10, Profile = (int)Oblania.Controller.Helpers.DmxFixtureTypes.rgb16bit };
                var controller = new DistributedController(location, 1) { LongAddress = 0x00112233445566B1UL, LogicalAddress = 11, IsProvisioned = true, Network = installation.Hub.Network };
                dimmer = new Dimmer(location, "Porch", 2) { Device = controller, DimCurve = DimCurveType.Linear, LowTrim = 10, HighTrim = 90 };
            }, async (installation, control) =>
            {
                ControlSatellitesViewModel screen = await ControlScreensSatelliteSetupTests.Satellites(control);

                screen.PublishAllCommand.Execute(null);

                var received = await ControlScreensLocationPublishTests.Published(installation);
                OpcodeMessage trigger = Assert.Single(received.Where(c => c.Key == "kOpcodeType_StoreTrigger").Select(c => OpcodeMessage.FromBytes(c.Value)),
                    t => t.Opcode == EnumCodec.OpcodeType.kOpcodeType_PlayContent);
                Assert.Equal(EnumCodec.InterfaceType.AnalogIo, trigger.Header.Interface);
                Assert.Equal(input.MasterGroup.LogicalAddress, trigger.Address.AsGroupcast.SecondWord);
                Assert.Equal(installation.Scene.LogicalIdentifier, ((ContentWrapper)trigger.Body).Content.Header.Tag);
                Assert.Equal(EnumCodec.TAIOChannelFixture.eAIO_Level, ItemList.FromBytes(Assert.Single(received, c => c.Key == "kOpcodeType_SetupAnalogIOPorts").Value).Items[0].FixtureType);
                var inputs = received.Where(c => c.Key == "kOpcodeType_SetupDMXFixture").Select(c => Message.FromBytes(c.Value)).ToList();
                Assert.Equal(new[] { EnumCodec.DmxBitSize.kDMX_8bit, EnumCodec.DmxBitSize.kDMX_16bit }, inputs.Select(m => m.Header.BitSize).ToArray());
                Assert.Equal(new ushort[] { 10, 11, 12, 13, 14, 15 }, inputs[1].Words.Take(6).ToArray());
                Assert.Equal(installation.Groups[1].LogicalAddress, inputs[1].GroupcastAddress.SecondWord);
                Assert.Contains(received, c => c.Key == "kOpcodeType_SetDefaultSettingsOpts" && PublishHeader.FromBytes(c.Value).Identifier == 2);
                TriacChannelConfig triac = ReferenceRecord.FromBytes(Assert.Single(received, c => c.Key == "kOpcodeType_SetDistributedControllerConfig").Value).Payload.TriacConfig;
                Assert.Equal(2, triac.Channel);
                Assert.Equal(dimmer.GetSplineDimCurve().Y, triac.Config.Ramp.SecondLookup);
            });
        }

        // The satellite screen's own Publish sends the shown setup alone: with a switch dimmer's controller selected
        // (SelectDeviceAsync, as the screen's list selects it: "Publish Dimmer"), its curve reaches the controller and
        // no scene is stored.
        [Fact]
        public Task Publish_on_the_dimmer_page_sends_the_dimmers_curve()
        {
            DistributedController controller = null;
            Dimmer dimmer = null;
            return ControlScreensLocationPublishTests.WithInstallation(installation =>
            {
                controller = new DistributedController(installation.Location, 1) { LongAddress = 0x00112233445566B1UL, LogicalAddress = 11, IsProvisioned = true, Network = installation.Hub.Network };
                dimmer = new Dimmer(installation.Location, "Porch", 2) { Device = controller, DimCurve = DimCurveType.Linear, LowTrim = 10, HighTrim = 90 };
            }, async (installation, control) =>
            {
                ControlSatellitesViewModel screen = await ControlScreensSatelliteSetupTests.Satellites(control);
                await screen.SelectDeviceAsync(controller);
                Assert.Equal("Publish Dimmer", screen.PublishButtonText);

                screen.PublishCommand.Execute(null);

                Assert.True(await ControlScreensLampTests.Eventually(() => installation.EventsNow().Any(e => e.EndsWith("Publish Succeeded")) || installation.Errors.Any()), "nothing published");
                Assert.Empty(installation.Errors);
                var received = installation.StandIn.Received;
                Assert.Equal(dimmer.GetSplineDimCurve().Y, ReferenceRecord.FromBytes(Assert.Single(received, c => c.Key == "kOpcodeType_SetDistributedControllerConfig").Value).Payload.TriacConfig.Config.Ramp.SecondLookup);
                Assert.DoesNotContain(received, c => c.Key == "kOpcodeType_StoreSceneLampStep");
            });
        }

        // The satellite screen's Publish on the analog IO page saves the page's edits first: an input linked to a
        // keypad's (named and in its group, as provisioning leaves it) first button, moved on the page to its second, reaches the satellite as that button's trigger, every
        // device on 1.14 firmware with the hub running the shows (the page shown, its ports loaded from the satellite
        // as switching to it loads them). The trigger sets the master level, then holds the
        // keypad's off state on the button's master group: no colour, brightness or white, power off, its keep-alive
        // 5000 ms, no fade and no context.
        [Fact]
        public Task Publish_on_the_analog_page_saves_its_edits_and_stores_the_linked_keypads_lamp_state_trigger()
        {
            Satellite satellite = null;
            List<KeypadButton> buttons = null;
            return ControlScreensLocationPublishTests.WithInstallation(installation =>
            {
                Location location = installation.Location;
                satellite = new Satellite(location) { LongAddress = 0x00112233445566B0UL, LogicalAddress = 10, IsProvisioned = true, Network = installation.Hub.Network };
                var keypad = new Keypad(location) { Name = "Door", LongAddress = 0x00112233445566A0UL, LogicalAddress = 9, IsProvisioned = true, Network = installation.Hub.Network };
                keypad.MasterGroup = new MasterGroup(location);
                keypad.OrganizationalGroup = location.RootGroup;
                buttons = installation.Groups.Select((group, i) =>
                {
                    var button = new KeypadButton("Button", i, location.GetNextLogical(), keypad, location) { MasterGroup = new MasterGroup(location.GetNextGroupLogicalAddress(), location) };
                    button.MasterGroup.AddTarget(group);
                    return button;
                }).ToList();
                new AnalogIoConfiguration(location) { Satellite = satellite, FirstPortNumber = 1, NumberOfPorts = 1, IoDirection = eIoDirection.Input,
                    AnalogProfile = AnalogProfile.KeypadLightLinked, LinkedKeypad = keypad, SelectedKeypadButtonNum = 0 };
                foreach (Device device in location.ProvisionedDevices)
                {
                    device.EmberVersion = "1.14.0+0";
                }
                satellite.ImxVersion = keypad.ImxVersion = installation.Hub.ImxVersion = "1.14.0+0";
            }, async (installation, control) =>
            {
                ControlSatellitesViewModel screen = await ControlScreensSatelliteSetupTests.Satellites(control);
                screen.SelectedDevice = satellite;
                screen.SwitchToAnalogIoCommand.Execute(null);
                var page = (SetupAnalogIoViewModel)screen.CurrentViewModel;
                await page.SaveSatelliteConfigurations(satellite);
                page.AIOFixturesBeingConfigured.Single().SelectedKeypadButton = buttons[1];

                screen.PublishCommand.Execute(null);

                Assert.True(await ControlScreensLampTests.Eventually(() => installation.EventsNow().Any(e => e.EndsWith("Publish Succeeded")) || installation.Errors.Any()), "nothing published");
                Assert.Empty(installation.Errors);
                var triggers = installation.StandIn.Received.Where(c => c.Key == "kOpcodeType_StoreTrigger").Select(c => OpcodeMessage.FromBytes(c.Value)).ToList();
                Assert.Equal(new[] { EnumCodec.OpcodeType.kOpcodeType_ControlSetMasterBrightness, EnumCodec.OpcodeType.kOpcodeType_ControlSetLampStateKeepAlive }, triggers.Select(t => t.Opcode).ToArray());
                Assert.All(triggers, t => Assert.Equal(buttons[1].MasterGroup.LogicalAddress, t.Address.AsGroupcast.SecondWord));
                var lampState = (LampStateKeepAliveRecord)triggers[1].Body;
                CodecBlock state = lampState.Request.Target;
                Assert.Equal(new[] { 0, 0, 0, 0 }, new[] { state.Header.Minimum, state.Header.Maximum, state.Payload.Id, state.Footer.Count }.Select(v => (int)v));
                Assert.Equal(EnumCodec.PowerState.kPowerStateType_PowerOff, state.Checksum.State);
                Assert.Equal(EnumCodec.SetLampStateOptions.kSetLampStateOptions_SetOnOff, lampState.Request.Options);
                Assert.Equal(5000u, lampState.KeepAliveMs);
                Assert.Equal(0, lampState.FadeTime);
                Assert.Empty(lampState.Context);
            });
        }
    }
}
