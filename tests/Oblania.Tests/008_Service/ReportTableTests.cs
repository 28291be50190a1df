using System.Linq;
using Oblania.Controller.Helpers;
using Oblania.Data.Entities;
using Xunit;

namespace Oblania.Tests.Service
{
    public class ReportTableTests
    {
        [Fact]
        public void SceneTable_ListsDimmerAndDmxFixtureStatesByTargetName()
        {
            var location = new Location();
            var scene = new Scene(location) { Name = "Evening" };
            var dimmer = new Dimmer(location, "Cove", 1);
            var fixture = new DmxOutFixture(location) { Name = "Wash", Profile = DmxFixtureTypes.rgbw8bit };
            var dimmerState = new SceneState(location) { Target = dimmer, DimmerOutputValue = 40 };
            var fixtureState = new SceneState(location) { Target = fixture };
            scene.AddSceneStates(new[] { fixtureState, dimmerState });

            var lines = ReportTable.FromScene(scene).ToString().Split('\n').Where(l => l.Length > 0).ToList();

            Assert.Equal(2, lines.Count);
            Assert.Equal("\"Cove\",\"40%\",\" \",\" \",\" \",\" \",\" \",\"2\",", lines[0]);
            Assert.StartsWith("\"DMX RGBW 8bit Wash\",\"Red - ", lines[1]);
            Assert.Contains("\"White - ", lines[1]);
            // An RGBW profile has no intensity channel, so the fade cell is filled.
            Assert.EndsWith("\"Fade (seconds) - 0\",", lines[1]);
        }
    }
}
