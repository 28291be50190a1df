using System;
using System.Collections.Generic;
using System.Linq;
using Oblania.Data.Entities;
using Xunit;

namespace Oblania.Tests.Service
{
    public class LocationTemplatesTests
    {
        [Fact]
        public void AssignDefaultScenes_CopiesTheTemplatesUserScenesWithTheirStates()
        {
            var template = new Location { Title = "Residential", IsTemplate = true };
            var on = new Scene(template) { Name = "On", Id = Guid.NewGuid(), DefaultButtonNames = new HashSet<string> { "Scene 1", "On" } };
            on.AddSceneStates(new[] { new SceneState(template) { Intensity = 100d, IsOn = true } });
            new Scene(template) { Name = "Relax", Id = Guid.NewGuid() };
            new Scene(template) { Name = "All Off", Id = Guid.NewGuid(), SceneType = Scene.SceneTypes.System };

            var site = new Location { Title = "Home", Template = template };
            site.AssignDefaultScenes();

            Assert.Equal(new[] { "On", "Relax" }, site.Scenes.Select(s => s.Name).OrderBy(n => n).ToArray());
            var copy = site.Scenes.Single(s => s.Name == "On");
            Assert.Equal(on.Id, copy.TemplateId);
            Assert.Contains("scene 1", copy.DefaultButtonNames);
            Assert.Equal(100d, copy.SceneStates.Single().Intensity);
            Assert.NotEqual(copy.LogicalIdentifier, site.Scenes.Single(s => s.Name == "Relax").LogicalIdentifier);
        }
    }
}
