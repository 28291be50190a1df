using System.Linq;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data.Entities;
using Oblania.MockUp.Modules.TimeTriggers;
using Xunit;

namespace Oblania.Tests.ControlScreens
{
    public class ControlScreensTimeTriggerSetupTests
    {
        // The time trigger setup offers the cities of zip_code_db.csv, shipped beside the program, and a city picked
        // and saved gives the location its city, state, coordinates and time zone from that file.
        [Fact]
        public async System.Threading.Tasks.Task A_city_picked_on_the_setup_gives_the_location_its_time_zone_and_coordinates()
        {
            var location = new Location();
            var setup = new TimeTriggerSetupViewModel(new Messenger(), null, location);
            await setup.InitializeAsync();

            Assert.Equal("Austin, TX", setup.Names.First());
            setup.SelectedName = "Salt Lake City, UT";
            setup.SetSettingsCommand.Execute(null);

            Assert.Equal("Salt Lake City", location.City);
            Assert.Equal("UT", location.State);
            Assert.Equal(40.76m, location.Lat);
            Assert.Equal(-111.89m, location.Long);
            Assert.Equal("America/Denver", location.TimeZone);
        }
    }
}
