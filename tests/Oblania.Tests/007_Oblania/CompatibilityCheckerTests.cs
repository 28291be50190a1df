using Oblania.Data.Entities;
using Xunit;
using Family = EnumCodec.DeviceFamilyType;

namespace Oblania.Tests.Screens
{
    /// <summary>
    /// The organization screen's device remarks: a found device graded against the installation it is offered to
    /// (firmware below the location's requirement, a device family the installation type can't take, a linear lamp).
    /// </summary>
    public class CompatibilityCheckerTests
    {
        static Lamp LampIn(Location location, string firmware)
        {
            var lamp = new Lamp(location) { EmberVersion = firmware };
            lamp.Location = location;
            return lamp;
        }

        [Fact]
        public void A_found_lamp_is_graded_by_firmware_family_and_kind()
        {
            var location = new Location { RequiredLampFwVersion = "1.12.0", RequiredLinearFwVersion = "1.9.0" };

            Assert.Equal(IdentifyCompatibility.Unsupported, CompatibilityChecker.GetCompatibility(LampIn(location, "1.11.3")));
            var lamp = LampIn(location, "1.12.0");
            Assert.Equal(IdentifyCompatibility.Asic, CompatibilityChecker.GetCompatibility(lamp));

            lamp.DeviceFamilyType = Family.kDeviceFamilyType_ResiHwqs;
            Assert.Equal(IdentifyCompatibility.Incompatible, CompatibilityChecker.GetCompatibility(lamp));
            location.CompatibilityType = LocationMetaData.CompatibilityTypes.OblaniaWithHomeworksQS;
            Assert.Equal(IdentifyCompatibility.Asic, CompatibilityChecker.GetCompatibility(lamp));
            lamp.DeviceFamilyType = Family.Unknown;
            Assert.False(CompatibilityChecker.IsCompatibleDevice(lamp, location));

            var linear = LampIn(location, "1.9.0");
            linear.LampType = LampType.Linear;
            Assert.Equal(IdentifyCompatibility.Linear, CompatibilityChecker.GetCompatibility(linear));
        }
    }
}
