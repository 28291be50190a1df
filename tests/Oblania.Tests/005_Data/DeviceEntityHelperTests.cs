using System.Linq;
using Oblania.Data.Entities;
using Oblania.Data.Services;
using Xunit;

namespace Oblania.Tests.Data
{
    /// <summary>DeviceEntityHelper as the view models use it: attaching lamps and the text of user messages.</summary>
    public class DeviceEntityHelperTests
    {
        [Fact]
        public void AttachNewLamp_GivesAnRgbwLampSixEmittersInTheInstallation()
        {
            var location = new Location();
            var lamp = new Lamp { LampType = LampType.RGBW };

            DeviceEntityHelper.AttachNewLamp(location, lamp);

            Assert.Contains(lamp, location.Lamps);
            Assert.Equal(new[] { 0, 1, 2, 3, 4, 5 }, lamp.Emitters.Select(e => e.SubChannel).OrderBy(c => c));
            Assert.True(lamp.Emitters.All(e => location.Emitters.Contains(e)));
        }

        [Fact]
        public void StringifyMissingN4s_NamesTheMissingHubsUnlessAllAreMissing()
        {
            var location = new Location();
            var hubs = new[] { "Hall", "Roof", "Yard" }.Select(name =>
            {
                var hub = new SatelliteCloud { Name = name, IsProvisioned = true };
                DeviceEntityHelper.AttachNewDevice(location, hub);
                return hub;
            }).ToList();

            Assert.Equal("The following hubs are not available: Hall and Roof. Make sure the hubs are powered on and connected to the network. Make sure your computer is also on the network.",
                DeviceEntityHelper.StringifyMissingN4s(location, hubs.Take(2), 3));
            Assert.Equal("All hubs in this installation are not available. Make sure your computer is on the correct network.",
                DeviceEntityHelper.StringifyMissingN4s(location, hubs, 3));
        }

        [Fact]
        public void LinearsToPositionString_WordsRangesListsAndRemainders()
        {
            Assert.Equal("Linears at positions 2 through 4 on Sat A have",
                DeviceEntityHelper.LinearsToPositionString(new[] { 4, 2, 3 }, true, endWithHasHave: true, satName: "Sat A"));
            Assert.Equal("a linear at position 7 has",
                DeviceEntityHelper.LinearsToPositionString(new[] { 7 }, false, endWithHasHave: true));
            Assert.Equal("linears at positions 1, 3 and 6",
                DeviceEntityHelper.LinearsToPositionString(new[] { 6, 1, 3 }, false));
            Assert.Equal("linears at positions 1, 3, 5, 7, 9 and 2 others",
                DeviceEntityHelper.LinearsToPositionString(new[] { 1, 3, 5, 7, 9, 11, 13 }, false));
        }
    }
}
