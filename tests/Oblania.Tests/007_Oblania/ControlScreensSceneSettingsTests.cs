using System.Linq;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data.Entities;
using Xunit;

namespace Oblania.Tests.ControlScreens
{
    public class ControlScreensSceneSettingsTests
    {
        // The scene settings (made by the factory) add a keypad button name to the scene (AddDefaultButtonNameCommand); a
        // name left empty, or only blanks, adds none; the box is cleared for the next one either way.
        [Fact]
        public void A_keypad_button_name_is_added_to_the_scene_and_one_left_empty_is_not()
        {
            var scene = new Scene(new Location()) { Name = "Evening" };
            var settings = new ViewModelFactory(null, null, new Messenger(), null, null, null, null).CreateSceneSettingsAsync(scene).Result;

            settings.NewDefaultButtonName = "Off";
            settings.AddDefaultButtonNameCommand.Execute(null);
            settings.NewDefaultButtonName = "   ";
            settings.AddDefaultButtonNameCommand.Execute(null);

            Assert.Equal(new[] { "off" }, scene.DefaultButtonNames);
            Assert.Equal(new[] { "off" }, settings.DefaultButtonNames.Select(b => b.ButtonName));
            Assert.Equal("", settings.NewDefaultButtonName);
        }
    }
}
