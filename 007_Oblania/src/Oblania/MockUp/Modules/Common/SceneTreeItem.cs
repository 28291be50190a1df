/*
 * Tree node that wraps a ControllerScene and shows its name as the display name. Renaming through
 * DisplayName passes the new text and the other time-trigger entry names at the scene's location
 * to a name helper. Setting IsEditing to true opens a scene settings dialog through the injected
 * dialog service. After the dialog closes, the name it returns is copied back to the scene.
 */
using Oblania.Data.Entities;
using Oblania.MockUp.Modules.SceneBuilderControl;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Oblania.MockUp.Modules.Common
{
    using Oblania.Data.Services.Helpers;

    public class SceneTreeItem : FilterableTreeItem
    {
        IDialogService2 dialogService;
        bool isEditing;
        ControllerScene scene;

        public ControllerScene Scene
        {
            get { return scene; }
        }
        /// <summary>
        /// Works as a trigger: assigning true starts the dialog flow and the getter always reports
        /// false, so there is no lasting edit state.
        /// </summary>
        public override bool IsEditing
        {
            set
            {
                if (value)
                {
                    editScene();
                }
            }
            get { return false; }
        }
        public override string DisplayName
        {
            get { return scene.Name; }
            set
            {
                // Null, empty or unchanged names are ignored, and no notification is raised for
                // them.
                if (value != null && value != "" && value != scene.Name)
                {
                    // this is to make sure our name is valid
                    scene.Name = StringHelpers
                        .CreateAllowedNameFromTemplate(value
                               , scene.Entity.Location
                                         .TimeTriggerEntries
                                    .Where(tte => !tte.Equals(scene))
                                    .Select(tte => tte.Name)
                                    , true);
                    RaisePropertyChanged<string>(() => DisplayName);
                }
            }
        }
        public override IEnumerable<string> OwnSearchTerms
        {
            get
            {
                var tmpList = new HashSet<string>();
                // The scene name is the only term this node offers to search and autocomplete.
                tmpList.Add(scene.Name);
                return tmpList;
            }
        }
        public override bool UsesArrow { get { return true; } }

        public SceneTreeItem(ControllerScene scene, FilterableTreeItem parent, IDialogService2 dialogService)
            : base(parent, false)
        {
            this.scene = scene;
            this.IsEditable = true;
            SubHeader = "Scene";
            this.dialogService = dialogService;
        }

        /// <summary>
        /// Declared async void, so callers cannot await it, and exceptions from the dialog service
        /// are not returned to the IsEditing setter.
        /// </summary>
        async void editScene()
        {
            // The settings dialog receives the entity produced by scene.ToEntity().
            var settingsVM = await dialogService.CreateSceneSettingsAsync(scene.ToEntity());
            await settingsVM.ShowSceneDialogAsync();
            // Only a non-empty name that differs from the current one is applied, and unlike the
            // DisplayName setter it is assigned without the name helper.
            if (settingsVM.SceneName != null && settingsVM.SceneName != "" && settingsVM.SceneName != this.scene.Name)
            {
                this.scene.Name = settingsVM.SceneName;
                RaisePropertyChanged(() => DisplayName);
            }
            return;
        }
    }
}

public partial interface IDialogService2
{
    /// <summary>
    /// Asynchronously produces the settings view model that SceneTreeItem shows and then reads
    /// SceneName from.
    /// </summary>
    System.Threading.Tasks.Task<Oblania.MockUp.Modules.SceneBuilderControl.SceneSettingsViewModel> CreateSceneSettingsAsync(Oblania.Data.Entities.Scene scene);
}
