using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data.Services;
using Oblania.MockUp.Modules.TimeTriggers;
using Oblania.Data.Entities;
using Xunit;

namespace Oblania.Tests.ControlScreens
{
    public class ControlScreensTimeTriggerTests
    {
        // The time trigger screens' show export (ExportTimeTriggerCommand) writes TimeTriggerEntryXml.SaveEntryXml; the
        // import screen (ImportTimeTriggerCommand) reads a .KTRA back with TimeTriggerEntryXml.LoadEntryXml onto the
        // lamp groups the user picks.
        [Fact]
        public void A_show_exported_to_a_KTRA_file_imports_back_onto_the_chosen_groups()
        {
            var location = new Location();
            var hall = new Group(location) { Name = "Hall" };
            var entry = new TimeTriggerEntry(location) { Name = "Evening" };
            entry.RunTime = "0,1,2,3,4,5,6";
            AddTrigger(location, entry, TimeTriggerType.Manual, "Dusk", 55, t => t.ManualTime = "30 19");
            AddTrigger(location, entry, TimeTriggerType.Astronomical, "Sunrise", 20, t =>
            {
                t.AstronomicalSetting = AstronomicalSettingType.Sunrise;
                t.AstronomicalOffset = "-15 0";
            });

            string file = Path.Combine(Path.GetTempPath(), "control-screens-show.KTRA");
            TimeTriggerEntryXml.SaveEntryXml(entry, file);

            var imported = new TimeTriggerEntry(location);
            Assert.True(TimeTriggerEntryXml.LoadEntryXml(file, imported, new List<Group> { hall }, location));

            // The name is made unique against the location's other shows; the triggers keep their kinds and times.
            Assert.NotEqual("Evening", imported.Name);
            Assert.StartsWith("Evening", imported.Name);
            Assert.Equal("0,1,2,3,4,5,6", imported.RunTime);
            var triggers = imported.TimeTriggers.ToList();
            Assert.Equal(new[] { TimeTriggerType.Manual, TimeTriggerType.Astronomical }, triggers.Select(t => t.TimeTriggerType).ToArray());
            Assert.Equal("30 19", triggers[0].ManualTime);
            Assert.Equal(AstronomicalSettingType.Sunrise, triggers[1].AstronomicalSetting);
            Assert.Equal("-15 0", triggers[1].AstronomicalOffset);
            // Each scene is new (its own id, a name unique in the location) and its state is the exported one.
            Assert.NotEqual("Dusk", triggers[0].Scene.Name);
            Assert.Equal(55, triggers[0].Scene.SceneStates.Single().Intensity);
            Assert.Equal(20, triggers[1].Scene.SceneStates.Single().Intensity);
        }

        // The natural show wizard (made by the factory over the control screens' lighting state) builds its show on its
        // BuildShowCommand: from its defaults (2300 K at 80% to 4200 K at 100%) both sweeps follow the location's sun, 15
        // minutes before sunrise and sunset as the user picked them; the show joins the control screens' shows under the
        // given name and the wizard closes.
        [Fact]
        public async Task The_natural_show_wizard_builds_a_show_on_the_location_sunrise_and_sunset()
        {
            var location = new Location();
            location.CreateNewGroup();
            var hall = location.CreateNewGroup();
            hall.Name = "Hall";
            location.RootGroup.AddSubGroup(hall);
            var messenger = new Messenger();
            bool closed = false;
            messenger.Register<MessageDefinitions.FlagMessage>(this, m => closed = true);
            var store = new PersistenceService(Oblania.Data.Endpoint.Test);
            var lighting = new LightingViewModel(location, new InstallationConnection(new ControllerSession()), null, null, messenger, store);
            await lighting.InitializeAsync();
            var wizard = await new ViewModelFactory(null, null, messenger, null, null, null, store).CreateNaturalShowWizardAsync(lighting, location);
            wizard.SelectedTargets.Add(hall);
            wizard.ShowName = "Daylight";
            wizard.SelectedMorningAstronomicalOffset = "-0:15";
            wizard.SelectedEveningAstronomicalOffset = "-0:15";

            Assert.True(wizard.BuildShowCommand.CanExecute(null));
            wizard.BuildShowCommand.Execute(null);

            Assert.True(await ControlScreensLampTests.Eventually(() => lighting.TimeTriggerEntries.Any()));
            TimeTriggerEntry show = Assert.Single(lighting.TimeTriggerEntries);
            Assert.Equal("Daylight", show.Name);
            Assert.True(closed);
            var triggers = show.TimeTriggers.ToList();
            Assert.All(triggers, t => Assert.Equal(TimeTriggerType.Astronomical, t.TimeTriggerType));
            var sunrise = triggers.Where(t => t.AstronomicalSetting == AstronomicalSettingType.Sunrise).ToList();
            var sunset = triggers.Where(t => t.AstronomicalSetting == AstronomicalSettingType.Sunset).ToList();
            Assert.NotEmpty(sunrise);
            Assert.Equal(sunrise.Count, sunset.Count);
            Assert.Equal("-15 0", sunrise[0].AstronomicalOffset);
            Assert.Equal("-15 0", sunset[0].AstronomicalOffset);
            // The morning sweep starts warm and dim, the evening one starts at the midday values.
            Assert.Equal(80, location.SceneStates.Single(s => s.Scene == sunrise[0].Scene).Intensity);
            Assert.Equal(100, location.SceneStates.Single(s => s.Scene == sunset[0].Scene).Intensity);
        }

        // The wizard lets the warm and the cool temperature be equal (a cool one below the warm one is raised to it): there
        // is nothing to sweep, so each sweep is its closing scene alone and the show is still built.
        [Fact]
        public async Task The_natural_show_wizard_builds_a_show_whose_warm_and_cool_temperatures_are_equal()
        {
            var location = new Location();
            location.CreateNewGroup();
            var hall = location.CreateNewGroup();
            hall.Name = "Hall";
            location.RootGroup.AddSubGroup(hall);
            var messenger = new Messenger();
            var store = new PersistenceService(Oblania.Data.Endpoint.Test);
            var lighting = new LightingViewModel(location, new InstallationConnection(new ControllerSession()), null, null, messenger, store);
            await lighting.InitializeAsync();
            var wizard = await new ViewModelFactory(null, null, messenger, null, null, null, store).CreateNaturalShowWizardAsync(lighting, location);
            wizard.SelectedTargets.Add(hall);
            wizard.SelectedMinCct = "3000";
            wizard.SelectedMaxCct = "2500";

            wizard.BuildShowCommand.Execute(null);

            Assert.True(await ControlScreensLampTests.Eventually(() => lighting.TimeTriggerEntries.Any()));
            var triggers = Assert.Single(lighting.TimeTriggerEntries).TimeTriggers.ToList();
            Assert.Single(triggers, t => t.AstronomicalSetting == AstronomicalSettingType.Sunrise);
            Assert.Single(triggers, t => t.AstronomicalSetting == AstronomicalSettingType.Sunset);
        }

        static void AddTrigger(Location location, TimeTriggerEntry entry, TimeTriggerType type, string sceneName, double intensity, System.Action<TimeTrigger> set)
        {
            var scene = new Scene(location) { Name = sceneName, LogicalIdentifier = location.GetNextSceneId() };
            var state = new SceneState(location) { IsOn = true, IsEnabled = true, Intensity = intensity };
            scene.AddSceneState(state);
            var trigger = new TimeTrigger(location) { TimeTriggerEntry = entry, TimeTriggerType = type, Scene = scene, Location = location };
            set(trigger);
            entry.AddTrigger(trigger);
        }
    }
}
