using Oblania.Data.Entities;
using Oblania.UI.Reporting;
using Oblania.Utils.Reporting;
using Xunit;

namespace Oblania.Tests.Part011_014
{
    // The report a failed publish step carries to the screens (011's Oblania.UI.Reporting):
    // the publish page's detailed summary.
    public class ErrorReportTests
    {
        private static Lamp NewLamp(string name, string serial, LampType kind)
        {
            return new Lamp { Name = name, SerialNumber = serial, LampType = kind, EmberVersion = "1.5.0+1" };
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
    }
}
