using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data.Entities;
using Oblania.Data.Services;
using Oblania.MockUp.Common;
using Oblania.MockUp.Modules.Common;
using Oblania.MockUp.Modules.InstallationDetail;
using Oblania.MockUp.Modules.SceneBuilderControl;
using Oblania.Tests.Screens;
using Xunit;

namespace Oblania.Tests.ControlScreens
{
    /// <summary>
    /// The scene builder (SceneBuilderControlViewModel) as the factory's CreateSceneBuilderControlAsync makes it, over
    /// the lighting state (LightingViewModel, loaded) on the installation's connection (no hub open), activated as the
    /// control screen's scene tab does. Its dialogs are answered in the main window with their first button.
    /// </summary>
    public class ControlScreensSceneBuilderTests
    {
        // CopyScene: the selected scene is copied under a new name and id, with its states, into the location and
        // the list, where the copy is selected alone.
        [Fact]
        public async Task CopyScene_adds_a_renamed_copy_with_its_states_selected_in_the_list()
        {
            var location = NewLocation();
            Scene dusk = NewScene(location, "Dusk", 30);
            new Scene(location) { Name = "Dawn", LogicalIdentifier = location.GetNextSceneId() };
            SceneBuilderControlViewModel builder = await Open(location, new Messenger());
            Select(builder, dusk);

            builder.CopySceneCommand.Execute(null);

            Scene copy = Assert.Single(location.Scenes, s => s != dusk && s.Name != "Dawn");
            Assert.StartsWith("Dusk", copy.Name);
            Assert.NotEqual("Dusk", copy.Name);
            Assert.DoesNotContain(location.Scenes, s => s != copy && s.LogicalIdentifier == copy.LogicalIdentifier);
            Assert.Equal(30, Assert.Single(copy.SceneStates).Intensity);
            Assert.NotSame(dusk.SceneStates.Single(), copy.SceneStates.Single());
            var selected = Assert.IsType<SceneTreeItem>(Assert.Single(builder.ListViewModel.GetSelectedItems()));
            Assert.Same(copy, selected.Scene.Entity);
            Assert.Equal(3, builder.ListViewModel.RootNode.Children.Count);
        }

        // DeleteUnusedScenes, past its caution: the scenes no show, keypad or analog IO triggers leave the location
        // and the list; a scene a show runs stays; a success is shown.
        [Fact]
        public async Task DeleteUnusedScenes_deletes_the_scenes_nothing_triggers_past_the_caution()
        {
            var location = NewLocation();
            Scene unused = NewScene(location, "Unused", 10);
            Scene shown = NewScene(location, "Shown", 20);
            var show = new TimeTriggerEntry(location) { Name = "Evening", TimeTriggerEnableMode = TimeTriggerEnableMode.RUN_ALWAYS };
            show.AddTrigger(new TimeTrigger(location) { TimeTriggerEntry = show, Scene = shown, Location = location });
            var messenger = new Messenger();
            InstallationSyncViewModel main = ConfirmationDialogTests.MainWindow(messenger);
            GeneralSuccessViewModel done = null;
            messenger.Register<MessageDefinitions.ViewModelMessage>(this, m => done = m.ViewModel as GeneralSuccessViewModel ?? done);
            SceneBuilderControlViewModel builder = await Open(location, messenger);

            builder.DeleteUnusedScenesCommand.Execute(null);
            AnswerFirstButton(main, "CAUTION");

            Assert.True(await ControlScreensLampTests.Eventually(() => done != null), "no success shown");
            Assert.Equal(new[] { shown }, location.Scenes);
            Assert.Equal(new[] { shown }, builder.ListViewModel.RootNode.Children.Cast<SceneTreeItem>().Select(i => i.Scene.Entity));
        }

        // RestoreTemplate, past its question: the selected scene takes back its template scene's name and states.
        [Fact]
        public async Task RestoreTemplate_resets_the_selected_scene_to_its_template()
        {
            var template = NewLocation();
            Scene original = NewScene(template, "Dinner", 55);
            var location = NewLocation();
            location.Template = template;
            Scene scene = NewScene(location, "Edited dinner", 90);
            scene.Template = original;
            NewScene(location, "Other", 10);
            var messenger = new Messenger();
            InstallationSyncViewModel main = ConfirmationDialogTests.MainWindow(messenger);
            SceneBuilderControlViewModel builder = await Open(location, messenger);
            Select(builder, scene);

            builder.RestoreTemplateCommand.Execute(null);
            AnswerFirstButton(main, "Are you sure?");

            Assert.True(await ControlScreensLampTests.Eventually(() => scene.Name == "Dinner"));
            Assert.Equal(55, Assert.Single(scene.SceneStates).Intensity);
            Assert.Equal(new[] { 55.0 }, builder.Scene.SceneStates.Select(s => s.Intensity));
        }

        // The dialog the main window shows, its title checked, answered with its first button.
        static void AnswerFirstButton(InstallationSyncViewModel main, string title)
        {
            var dialog = ConfirmationDialogTests.Shown<OperationErrorViewModel>(main);
            Assert.Equal(title, dialog.TitleString);
            dialog.CancelCommand.Execute(null);
        }

        // An installation with its root group ("Installation"), which the scene builder's group tree starts from.
        static Location NewLocation()
        {
            var location = new Location();
            location.CreateNewGroup();
            return location;
        }

        static Scene NewScene(Location location, string name, double intensity)
        {
            var scene = new Scene(location) { Name = name, LogicalIdentifier = location.GetNextSceneId() };
            scene.AddSceneState(new SceneState(location) { Intensity = intensity, ChromaticityX = 0.4, ChromaticityY = 0.4, IsOn = true });
            return scene;
        }

        // A scene state (SceneStateWrapper) on a group with a DMX fixture reads as DMX out once the editor refreshes its
        // outputs; cleared of its target (ResetStagedToGroupDefaults), it is DMX out no more and offers no preview.
        [Fact]
        public void A_scene_state_on_a_DMX_group_can_be_cleared_of_its_target()
        {
            var location = new Location();
            var group = location.CreateNewGroup();
            group.AddDMXOut(new DmxOutFixture(location) { Name = "Wash", Profile = Oblania.Controller.Helpers.DmxFixtureTypes.rgbw8bit });
            var state = new Oblania.MockUp.UI.SceneStateWrapper(new Messenger(), null, new SceneState(location), 6000u, null);
            state.Target = group;
            state.UpdateThirdPartyAttributes();
            Assert.True(state.IsDMXOut);

            state.Target = null;

            Assert.False(state.IsDMXOut);
            Assert.False(state.SupportsDMXPreview);
        }

        // A scene state copied into a new one (as the colour director does when applying the manual state hands over
        // another wrapper) keeps its DMX levels: an 8-bit channel's 200 is stored as 200 * 256 on both.
        [Fact]
        public void A_copied_scene_state_keeps_its_8_bit_DMX_levels()
        {
            var location = new Location();
            var group = location.CreateNewGroup();
            group.AddDMXOut(new DmxOutFixture(location) { Name = "Wash", Profile = Oblania.Controller.Helpers.DmxFixtureTypes.rgbw8bit });
            var state = new Oblania.MockUp.UI.SceneStateWrapper(new Messenger(), null, new SceneState(location), 6000u, null);
            state.Target = group;
            state.UpdateThirdPartyAttributes();
            state.DMXRValue = 200;

            var copy = new Oblania.MockUp.UI.SceneStateWrapper(state);
            copy.CopyContentsOfSceneState(state);

            Assert.Equal(200 * 256, state.ToSceneState().DMXValues.Red);
            Assert.Equal(200 * 256, copy.ToSceneState().DMXValues.Red);
            Assert.Equal(200, copy.DMXRValue);
        }

        static void Select(SceneBuilderControlViewModel builder, Scene scene)
        {
            builder.ListViewModel.RootNode.Children.Cast<SceneTreeItem>().Single(i => i.Scene.Entity == scene).IsSelected = true;
            Assert.Same(scene, builder.Scene.Entity);
        }

        static async Task<SceneBuilderControlViewModel> Open(Location location, Messenger messenger)
        {
            Oblania.Tests.Service.HubProvisioningTests.Factory();
            var store = SimpleIoc.Default.GetInstance<IPersistenceService>();
            var factory = new ViewModelFactory(null, null, messenger, null, null, null, store);
            var connection = new InstallationConnection(new ControllerSession { DiscoveryAddress = "127.0.0.1" });
            var detail = new InstallationDetailModuleViewModel(null, messenger, factory, null, location, store, 0, null);
            var lighting = new LightingViewModel(location, connection, null, detail, messenger, store);
            await lighting.InitializeAsync();
            SceneBuilderControlViewModel builder = await factory.CreateSceneBuilderControlAsync(location, connection, lighting, detail);
            // The control screen's scene tab activates it (its scene list and group tree).
            builder.Activate();
            Assert.True(await ControlScreensLampTests.Eventually(() => builder.TreeViewModel != null && builder.TreeViewModel.RootNode.Children.Any()), "no group tree");
            return builder;
        }
    }
}
