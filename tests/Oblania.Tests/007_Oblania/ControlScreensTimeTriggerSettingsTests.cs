using System.Reflection;
using GalaSoft.MvvmLight.Messaging;
using NodaTime;
using Oblania.Data.Entities;
using Oblania.MockUp.Modules.TimeTriggers;
using Xunit;

namespace Oblania.Tests.ControlScreens
{
    public class ControlScreensTimeTriggerSettingsTests
    {
        // The time trigger settings show the installation's place and time zone (UpdateDetails, run as the screen
        // refreshes): the city and state, the zone's Windows name (its daylight name while daylight saving time runs)
        // and its offset from UTC now.
        [Fact]
        public void The_settings_show_the_installation_time_zone_by_its_windows_name_and_utc_offset()
        {
            var location = new Location { City = "Austin", State = "TX", TimeZone = "America/Chicago" };
            var settings = new TimeTriggerSettingsViewModel(new Messenger(), null, location, null);

            typeof(TimeTriggerSettingsViewModel).GetMethod("UpdateDetails", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(settings, null);

            bool daylight = DateTimeZoneProviders.Tzdb["America/Chicago"].GetUtcOffset(NodaTime.SystemClock.Instance.GetCurrentInstant()) == Offset.FromHours(-5);
            Assert.Equal("Austin, TX", settings.CurrentCityState);
            Assert.Equal(daylight ? "Central Daylight Time" : "Central Standard Time", settings.CurrentTimeZone);
            Assert.Equal(daylight ? "(UTC -05:00)" : "(UTC -06:00)", settings.CurrentUtcOffset);
        }
    }
}
