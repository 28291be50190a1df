using System.Collections.Generic;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data.Entities;
using Oblania.MockUp.Modules.SatelliteControl.AnalogIO;
using Oblania.MockUp.Modules.SatelliteControl.DimmerConfig;
using AnalogProfile = Oblania.Controller.Controller.AnalogProfile;
using AnalogVoltage = Oblania.Data.Entities.eAioHardwareConfiguration;
using Xunit;

namespace Oblania.Tests.ControlScreens
{
    public class ControlScreensSatelliteTests
    {
        // The satellite screen's SwitchToDimmer opens SetupDimmerViewModel on a dimmer: it lists the curves with the
        // product's own first, loads the dimmer's settings, refuses a blank name, and sends each trim it accepts to the
        // hub through the installation's AppContext.Controller.
        [Fact]
        public async Task The_dimmer_setup_loads_a_dimmer_refuses_a_blank_name_and_previews_accepted_trims()
        {
            var location = new Location();
            var dimmer = new Dimmer(location, "Porch", 1) { DimCurve = DimCurveType.Linear, LowTrim = 10, HighTrim = 90 };
            var hub = new HubRecorder();
            var setup = new SetupDimmerViewModel(new Messenger(), null, AppContextWith(hub));

            await setup.PopulateDimCurvesAsync();
            setup.LoadDimmer(dimmer);
            Assert.Equal(new[] { DimCurveType.Oblania, DimCurveType.Linear, DimCurveType.SquareLaw }, setup.DimCurves.Select(c => c.Curve).ToArray());
            Assert.Equal(DimCurveType.Linear, setup.SelectedDimCurve.Curve);
            Assert.Equal(90u, setup.HighTrim);
            Assert.Empty(hub.Sent);

            setup.Name = "   ";
            Assert.Equal("Porch", dimmer.Name);
            Assert.Equal("Porch", setup.Name);

            setup.HighTrim = 70;
            Assert.Equal(70u, dimmer.HighTrim);
            // A high trim under the low trim is raised to just above it on screen; the dimmer keeps its last value.
            setup.HighTrim = 5;
            Assert.Equal(11u, setup.HighTrim);
            Assert.Equal(70u, dimmer.HighTrim);
            Assert.Equal(new[] { 70u, 11u }, hub.Sent.ToArray());

            setup.SelectedDimCurve = setup.DimCurves[2];
            Assert.Equal(DimCurveType.SquareLaw, dimmer.DimCurve);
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

        class HubRecorder : IDimmerOperations
        {
            public readonly List<uint> Sent = new List<uint>();

            public Task SetAbsoluteIntensity(Dimmer dimmer, uint intensity, bool fade, ushort option, uint delay)
            {
                Sent.Add(intensity);
                return Task.FromResult(0);
            }

            // The detail screen's deprovision call; the dimmer setup never makes it.
            public Task FinalizeAsync()
            {
                throw new System.NotSupportedException();
            }
        }

        // An AppContext that answers only Controller, the one member the dimmer setup reads.
        static AppContext AppContextWith(IDimmerOperations controller)
        {
            return (AppContext)new ControllerOnly(controller).GetTransparentProxy();
        }

        class ControllerOnly : RealProxy
        {
            readonly IDimmerOperations controller;

            public ControllerOnly(IDimmerOperations controller) : base(typeof(AppContext))
            {
                this.controller = controller;
            }

            public override System.Runtime.Remoting.Messaging.IMessage Invoke(System.Runtime.Remoting.Messaging.IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                Assert.Equal("get_Controller", call.MethodName);
                return new ReturnMessage(controller, null, 0, call.LogicalCallContext, call);
            }
        }
    }
}
