using System.Linq;
using Oblania.Data.Entities;
using Oblania.Data.Services;
using Oblania.UI.Reporting;
using Oblania.Utils.Reporting;
using Xunit;

namespace Oblania.Tests.Part011_014
{
    // The reports a failed diagnostics or publish step carries to the screens (011's
    // Oblania.UI.Reporting): what the diagnostics page shows (short and long text), the event
    // written for it, and the publish page's detailed summary.
    public class ErrorReportTests
    {
        private static Lamp NewLamp(string name, string serial, LampType kind)
        {
            return new Lamp { Name = name, SerialNumber = serial, LampType = kind, EmberVersion = "1.5.0+1" };
        }

        [Fact]
        public void DiagnosticsFailuresReportConditionDeviceAndText()
        {
            // Any diagnostics failure not listed is reported as an UnexpectedError on the device
            // (DiagnosticsViewModel): the event names the last failed message and the device.
            var lamp = NewLamp("Hall Lamp", "00A1B2", LampType.G2);
            lamp.LastFailedMessage = "SetScene";
            ProvisioningError failed = new UnexpectedError<Device>(lamp);
            Assert.Equal("Unexpected Error", failed.UserShortMessage);
            Assert.Equal("An unexpected error occurred on this device.", failed.UserLongMessageHeader);
            Assert.StartsWith("Please power cycle the device", failed.UserLongMessage);
            Assert.StartsWith("Unexpected error (last failed message: SetScene) on ", failed.EventMessage);
            Assert.Contains("00A1B2", failed.EventMessage);

            // A dimmer over its temperature limit.
            ProvisioningError hot = new DimmerThermalCutoff<Device>(lamp);
            Assert.Equal("Dimmer Temperature Limit", hot.UserShortMessage);
            Assert.Contains("Hall Lamp", hot.UserLongMessageHeader);
            Assert.Equal("Remove some of the lamps on this circuit.", hot.UserLongMessage);
        }

        [Fact]
        public void PublishFailureSummaryNamesConditionAndDevice()
        {
            var lamp = NewLamp("Hall Lamp", "00A1B2", LampType.G2);
            lamp.LastFailedMessage = "SetLevel";

            var locked = ErrorReportingExtensions.GetErrorStrings(ErrorCondition.DimmerLockError, ErrorStringFormat.Detailed, lamp, "");
            Assert.Equal(ErrorCondition.DimmerLockError, locked.Condition);
            Assert.StartsWith("This device has detected an error with the dimmer.", locked.Summary);
            Assert.EndsWith("Hall Lamp (" + lamp.DeviceType + " 00A1B2, firmware 1.5.0+1) detected dimmer lock error", locked.Summary);

            var lost = ErrorReportingExtensions.GetErrorStrings(ErrorCondition.CommunicationLost, ErrorStringFormat.Detailed, lamp, "");
            Assert.StartsWith("Failed to communicate with your device (Hall Lamp).", lost.Summary);
            Assert.Contains("Message SetLevel failed", lost.Summary);

            Assert.Equal("Invalid device context during error reporting.\nInvalid device context during error reporting.",
                ErrorReportingExtensions.GetErrorStrings(ErrorCondition.DimmerLockError, ErrorStringFormat.Detailed, null, "").Summary);
            Assert.Contains("Unknown or Other error condition (NotSupported)",
                ErrorReportingExtensions.GetErrorStrings(ErrorCondition.NotSupported, ErrorStringFormat.Detailed, lamp, "why").Summary);
        }
            [Fact]
        public void LinearCountMismatchCountsTheProvisionedLampsOfAProvisionedSatellite()
        {
            // NetworkProvisioner raises it after a scan: a provisioned satellite configured for 3
            // linear of which 2 are up (provisioned); the third was deprovisioned.
            var location = new Location();
            var satellite = new Satellite { Name = "Stair Run", SerialNumber = "00C3D4", Status = Device.DeviceStatus.Provisioned, NumLinearOnNetwork = 3 };
            DeviceEntityHelper.AttachNewDevice(location, satellite);
            var lamps = new[] { Device.DeviceStatus.Provisioned, Device.DeviceStatus.Provisioned, Device.DeviceStatus.Deprovisioned }
                .Select((status, i) => { var l = NewLamp("L" + i, "00B" + i, LampType.G2); l.Status = status; DeviceEntityHelper.AttachNewLamp(location, l); return l; })
                .ToList();
            satellite.AddLamps(lamps);

            var report = new LinearCountMismatch(satellite, 5, 4);
            Assert.Equal("Stair Run", report.TargetName);
            Assert.Equal("2 linear running where 3 are expected on Stair Run.", report.DetailsPanelMessage);
            Assert.Equal("2 of 3 configured linear are running. Check the linear run wiring, then rerun Diagnostics.", report.DiagnosticResolutionString);
            Assert.Equal("Satellite 00C3D4 detected 5 linear, 3 configured, last linear at position 4", report.LogString);
        }
    }
}
