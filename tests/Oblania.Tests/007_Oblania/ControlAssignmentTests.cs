using System.Threading.Tasks;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data.Entities;
using Oblania.Data.Services;
using Oblania.MockUp.Modules.TimeTriggers;
using Xunit;

namespace Oblania.Tests.ControlScreens
{
    // The time trigger screen's assignment tabs: the manual tab's clock time and the astronomical tab's offset, each
    // read and written straight through to the show's trigger in the form the publish reads ("minutes hours"). Each tab
    // is made as the time trigger screen makes it, over the control screens' lighting state.
    public class ControlAssignmentTests
    {
        [Fact]
        public async Task The_manual_tab_stores_the_typed_clock_time_on_the_trigger()
        {
            var location = new Location();
            var trigger = new TimeTrigger(location) { TimeTriggerType = TimeTriggerType.Manual };
            var messenger = new Messenger();

            var manual = new ManualAssignmentViewModel(messenger, null, location, await Lighting(location, messenger), null, trigger);
            // A new trigger is given noon, so it is never saved without a time.
            Assert.Equal("0 12", trigger.ManualTime);

            manual.WallClockTime = "7:45 PM";

            Assert.Equal("45 19", trigger.ManualTime);
            Assert.Equal("7:45 PM", manual.WallClockTime);
        }

        [Fact]
        public async Task The_astronomical_tab_stores_a_signed_offset_and_keeps_the_last_valid_one()
        {
            var location = new Location();
            var trigger = new TimeTrigger(location) { TimeTriggerType = TimeTriggerType.Astronomical };
            var messenger = new Messenger();
            var astronomical = new AstronomicalAssignmentViewModel(messenger, null, location, await Lighting(location, messenger), null, trigger);
            Assert.Equal("+0:00", astronomical.SelectedAstronomicalOffset);

            astronomical.SelectedAstronomicalOffset = "-1:15";
            Assert.Equal("-15 -1", trigger.AstronomicalOffset);

            // An offset without a sign is refused: the last valid one stays.
            astronomical.SelectedAstronomicalOffset = "2:30";
            Assert.Equal("-15 -1", trigger.AstronomicalOffset);
            Assert.Equal("-1:15", astronomical.SelectedAstronomicalOffset);
        }

        /// <summary>The control screens' lighting state (loaded) over the installation's connection and the program's store.</summary>
        static async Task<LightingViewModel> Lighting(Location location, Messenger messenger)
        {
            var lighting = new LightingViewModel(location, new InstallationConnection(new ControllerSession()), null, null, messenger, new PersistenceService(Oblania.Data.Endpoint.Test));
            await lighting.InitializeAsync();
            return lighting;
        }
    }
}
