using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Runtime.Serialization;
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

        // The natural show wizard (CreateNaturalShow) builds its show on its BuildShowCommand: from its defaults (2300 K
        // at 80% to 4200 K at 100%) both sweeps follow the location's sun, 15 minutes before sunrise and sunset as the
        // user picked them; the show joins the control screens' shows under the given name and the wizard closes. Its
        // constructor builds WPF-dispatched commands Mono can't load, so the wizard is made without it.
        [Fact]
        public void The_natural_show_wizard_builds_a_show_on_the_location_sunrise_and_sunset()
        {
            var location = new Location();
            var hall = new Group(location) { Name = "Hall" };
            var shows = new HashSet<TimeTriggerEntry>();
            var messenger = new Messenger();
            bool closed = false;
            messenger.Register<MessageDefinitions.FlagMessage>(this, m => closed = true);
            var wizard = (NaturalShowWizardViewModel)FormatterServices.GetUninitializedObject(typeof(NaturalShowWizardViewModel));
            Set(wizard, "messenger", messenger);
            Set(wizard, "persistenceService", new PersistenceService(Oblania.Data.Endpoint.Test));
            Set(wizard, "controlContext", (ControlContext)new ShowsOnly(shows).GetTransparentProxy());
            Set(wizard, "_location", location);
            Set(wizard, "_selectedTargets", new ObservableCollection<ContentTarget> { hall });
            Set(wizard, "_showName", "Daylight");
            Run(wizard, "InitializeDefaults");
            wizard.SelectedMorningAstronomicalOffset = "-0:15";
            wizard.SelectedEveningAstronomicalOffset = "-0:15";

            Run(wizard, "GenerateShow");

            TimeTriggerEntry show = Assert.Single(shows);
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

        static void Set(object target, string field, object value)
        {
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
        }

        static void Run(object target, string method)
        {
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, null);
        }

        // A ControlContext that answers only TimeTriggerEntries, the control screens' shows the wizard adds to.
        class ShowsOnly : RealProxy
        {
            readonly HashSet<TimeTriggerEntry> shows;

            public ShowsOnly(HashSet<TimeTriggerEntry> shows) : base(typeof(ControlContext))
            {
                this.shows = shows;
            }

            public override System.Runtime.Remoting.Messaging.IMessage Invoke(System.Runtime.Remoting.Messaging.IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                Assert.Equal("get_TimeTriggerEntries", call.MethodName);
                return new ReturnMessage(shows, null, 0, call.LogicalCallContext, call);
            }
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
