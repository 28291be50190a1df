using System.Linq;
using Oblania.Data.Entities;
using Xunit;

namespace Oblania.Tests.Service
{
    public class TimeTriggerExtensionsTests
    {
        [Fact]
        public void ConfigureTimeTriggers_BuildsSunriseAndSunsetSweepsOfSystemScenes()
        {
            var location = new Location();
            var entry = new TimeTriggerEntry(location) { Name = "Natural" };
            var group = new Group(location) { Name = "Hall" };

            Assert.Same(entry, entry.ConfigureTimeTriggers(new ContentTarget[] { group }, dayUsesAstrological: true));

            var triggers = location.TimeTriggers.Where(t => t.TimeTriggerEntry == entry).ToList();
            var sunrise = triggers.Where(t => t.TimeTriggerType == TimeTriggerType.Astronomical).ToList();
            var sunset = triggers.Where(t => t.TimeTriggerType == TimeTriggerType.Manual).ToList();
            // Offsets and clock times are stored as "minutes hours", 5 minutes apart.
            Assert.Equal(new[] { "-30 0", "-25 0" }, sunrise.Take(2).Select(t => t.AstronomicalOffset));
            Assert.Equal(new[] { "0 17", "5 17" }, sunset.Take(2).Select(t => t.ManualTime));
            Assert.All(triggers, t => Assert.Equal(Scene.SceneTypes.System, t.Scene.SceneType));

            // The first sunrise scene holds the evening values: 2300 K (12.5% of 1700-6500 K) at 80%.
            var state = location.SceneStates.Single(s => s.Scene == sunrise[0].Scene);
            Assert.Equal(12.5, state.WhiteSpectrum, 3);
            Assert.Equal(80, state.Intensity);
            Assert.True(state.ChromaticityX > 0.45);
        }
    }
}
