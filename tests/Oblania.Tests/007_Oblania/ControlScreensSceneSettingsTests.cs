using System.Collections.ObjectModel;
using System.Reflection;
using System.Runtime.Serialization;
using Oblania.Data.Entities;
using Oblania.MockUp.Modules.SceneBuilderControl;
using Xunit;

namespace Oblania.Tests.ControlScreens
{
    public class ControlScreensSceneSettingsTests
    {
        // The scene settings' keypad button names (AddDefaultButtonNameCommand): a name left empty, or only blanks, adds
        // no button name to the scene and the box is cleared for the next one. The screen's commands are
        // WPF-dispatched, which Mono can't load, so the screen is made without its constructor and the test runs what
        // the command runs.
        [Fact]
        public void A_keypad_button_name_left_empty_adds_no_name_to_the_scene()
        {
            var scene = new Scene(new Location()) { Name = "Evening" };
            scene.AddDefaultButtonName("Off");
            var settings = (SceneSettingsViewModel)FormatterServices.GetUninitializedObject(typeof(SceneSettingsViewModel));
            Set(settings, "_scene", scene);
            Set(settings, "_dbn", new ObservableCollection<DefaultButtonItem>());

            settings.NewDefaultButtonName = "   ";
            typeof(SceneSettingsViewModel).GetMethod("AddDefaultButtonName", BindingFlags.Instance | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null).Invoke(settings, null);

            Assert.Equal(new[] { "off" }, scene.DefaultButtonNames);
            Assert.Empty(settings.DefaultButtonNames);
            Assert.Equal("", settings.NewDefaultButtonName);
        }

        private static void Set(object target, string field, object value)
        {
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
        }
    }
}
