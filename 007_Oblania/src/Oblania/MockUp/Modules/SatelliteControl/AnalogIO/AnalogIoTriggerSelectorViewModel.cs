/*
 * Edits one analog I/O trigger, either built fresh from a number and name or taken as an existing
 * AnalogIoTrigger. InitializeAsync then settles the trigger's master group and builds a scene
 * editor and an output-assignment view-model around it. Events from the scene editor drive the
 * trigger. Creating a scene stores it and attaches the trigger to its configuration, and clearing
 * drops the scene and resets assignment. Changes re-store the scene, data edits preview dimming
 * curves, and state deletions prune the stored scene. Those handlers use sceneBuilder and
 * OutputAssignmentViewModel, so InitializeAsync must finish before the editor raises them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data.Entities;

namespace Oblania.MockUp.Modules.SatelliteControl.AnalogIO
{
    public class AnalogIoTriggerSelectorViewModel : ViewModelBase, IViewModel
    {

        #region Events

        public event Action Completed;
        public event Action<Oblania.Data.Entities.KeypadTrigger> TriggerSelected;

        #endregion

        #region Constructors

        /// <summary>
        /// Builds a new AnalogIo trigger on the satellite's location with no scene, so
        /// InitializeAsync loads nothing into the editor for it.
        /// </summary>
        public AnalogIoTriggerSelectorViewModel(IMessenger messenger, Satellite satellite, int triggerNumber, string displayText, ControlContext configurationController, IDialogService2 resolver, KeypadButtonContext synchronizer)
        {
            this.satellite = satellite;
            this.configurationController = configurationController;
            this.resolver = resolver;
            this.synchronizer = synchronizer;
            this.messenger = messenger;
            this.TriggerNumber = triggerNumber;
            this.DisplayText = displayText;
            this.Trigger = new AnalogIoTrigger(satellite.Location) { Name = displayText, TriggerNumber = triggerNumber, TriggerType = Oblania.Data.Entities.Trigger.TriggerTypes.AnalogIo, Scene = null };
        }

        /// <summary>
        /// Wraps the given trigger object itself, so every edit made here changes that instance;
        /// number and display text are copied from it.
        /// </summary>
        public AnalogIoTriggerSelectorViewModel(IMessenger messenger, Satellite satellite, AnalogIoTrigger analogIoTrigger, ControlContext configurationController, IDialogService2 resolver, KeypadButtonContext synchronizer)
        {
            this.satellite = satellite;
            this.configurationController = configurationController;
            this.resolver = resolver;
            this.synchronizer = synchronizer;
            this.messenger = messenger;
            this.TriggerNumber = analogIoTrigger.TriggerNumber;
            this.DisplayText = analogIoTrigger.Name;
            this.Trigger = analogIoTrigger;
        }

        #endregion

        #region Fields

        string displayText;
        /// <summary>
        /// Null until InitializeAsync creates it; SceneBuilder and every scene handler depend on
        /// it.
        /// </summary>
        SceneEditorViewModel2 sceneBuilder;
        OutputAssignmentViewModel outputAssignmentViewModel;
        AnalogIoTrigger trigger;
        Satellite satellite;

        bool isSaving;
        IDialogService2 resolver;
        ControlContext configurationController;
        readonly KeypadButtonContext synchronizer;
        public int TriggerNumber;

        IMessenger messenger;
        /// <summary>
        /// Copied from Trigger.Configuration in InitializeAsync. It is the configuration
        /// SceneBuilder_AddTriggerToConfiguration adds the trigger to, and it stays null for a
        /// trigger that has none.
        /// </summary>
        AnalogIoConfiguration configuration;
        #endregion

        #region Properties

        public string DisplayText
        {
            get { return this.displayText; }
            set
            {
                this.displayText = value;
                RaisePropertyChanged(() => DisplayText);
            }
        }

        public SceneEditorViewModel2 SceneBuilder
        {
            get { return this.sceneBuilder; }
            set { this.sceneBuilder = value; }
        }

        public OutputAssignmentViewModel OutputAssignmentViewModel
        {
            get { return this.outputAssignmentViewModel; }
            set { this.outputAssignmentViewModel = value; }
        }

        public AnalogIoTrigger Trigger
        {
            get { return this.trigger; }
            set
            {
                trigger = value;
                RaisePropertyChanged(() => Trigger);
            }
        }

        public bool IsSaving
        {
            get { return this.isSaving; }
            set
            {
                isSaving = value;
                RaisePropertyChanged(() => IsSaving);
            }
        }
        #endregion

        #region Functionality

        protected virtual void OnCompleted()
        {
            // Copying the delegate first means an unsubscribe between the null test and the call
            // cannot leave a null to invoke.
            Action handler = this.Completed;
            if (handler != null) handler();
        }

        protected virtual void OnTriggerSelected(KeypadTrigger trigger)
        {
            Action<KeypadTrigger> handler = this.TriggerSelected;
            if (handler != null) handler(trigger);
        }

        public void ScanAnalogIo(Satellite satellite)
        {
            foreach (AnalogIoConfiguration aioc in satellite.AnalogIoConfigurations)
            {
            }
        }

        public void HandleContentTarget(ContentTarget selectedOutput)
        {
        }

        AnalogIoTrigger CreateAnalogIoTrigger()
        {
            this.satellite.Location.GetNextSceneId();
            return new AnalogIoTrigger(this.satellite.Location);
        }

        /// <summary>
        /// Resets the editor's staged states to group defaults before raising Completed, so
        /// listeners see the editor already reset and IsSaving already false.
        /// </summary>
        void SceneBuilder_SceneSaved()
        {
            this.SceneBuilder.ResetStagedToGroupDefaults();
            this.IsSaving = false;
            this.OnCompleted();
        }

        void SceneBuilder_SceneChanged()
        {
            SaveCurrentTrigger();
        }

        /// <summary>
        /// Previews only when the trigger already holds a scene and the editor's selected state
        /// carries dimming-curve content. Other content types, or a null state or content, produce
        /// no preview.
        /// </summary>
        void SceneBuilder_SceneModified()
        {
            if (this.Trigger.Scene != null)
            {
                SceneState analogIoTriggerSceneState = this.sceneBuilder.SelectedSceneState.ToSceneState();
                if (analogIoTriggerSceneState != null && analogIoTriggerSceneState.Content != null && analogIoTriggerSceneState.Content.ContentType == LightContent.ContentTypes.DimmingCurve)
                {
                    this.configurationController.PreviewContent(analogIoTriggerSceneState.Content);
                }
            }
        }

        /// <summary>
        /// Removes the state from the stored scene only if that scene exists and contains it;
        /// otherwise nothing happens.
        /// </summary>
        void SceneBuilder_SceneStateRemoved(SceneState sceneState)
        {
            if (this.Trigger.Scene != null && this.Trigger.Scene.SceneStates.Contains(sceneState))
            {
                this.Trigger.Scene.RemoveSceneState(sceneState);
            }
        }

        /// <summary>
        /// If the editor has no scene, the trigger keeps its previous scene and content type
        /// unchanged.
        /// </summary>
        void SaveCurrentTrigger()
        {
            if (this.sceneBuilder.Scene != null)
            {
                // Stores the editor's scene with its states applied, as the keypad and time trigger
                // editors store theirs.
                Scene localScene = this.sceneBuilder.Scene.ApplySceneStates();
                this.Trigger.Scene = localScene;
                this.Trigger.ContentType = AnalogIoTrigger.TriggerContentType.Scene;
            }
        }


        /// <summary>
        /// Detaches the scene; ContentType is left as it was.
        /// </summary>
        void EditCurrentTrigger()
        {
            this.Trigger.Scene = null;
        }

        /// <summary>
        /// Stores the scene first, then attaches the trigger only when it has no configuration and
        /// one was found during initialization. It is also registered with the configuration's
        /// location when the trigger has no location yet. For example, a new trigger without a
        /// configuration gets its scene but is attached nowhere.
        /// </summary>
        void SceneBuilder_AddTriggerToConfiguration()
        {
            SaveCurrentTrigger();
            if (this.Trigger.Configuration == null)
            {
                if (this.configuration != null)
                {
                    this.configuration.AddTrigger(Trigger);
                    if (this.Trigger.Location == null)
                    {
                        configuration.Location.AddAssociation<AnalogIoTrigger>(Trigger);
                    }
                }
            }
        }

        /// <summary>
        /// Clears the trigger's scene, then resets the output assignment built in InitializeAsync.
        /// </summary>
        void SceneBuilder_RemoveTriggerFromConfiguration()
        {
            EditCurrentTrigger();
            this.OutputAssignmentViewModel.ResetAssignment();
        }

        /// <summary>
        /// Order matters here. The master group is settled before the scene editor is built,
        /// because the editor receives Trigger.MasterGroup. The editor is initialized before
        /// OutputAssignmentViewModel, which is handed it. Event handlers are attached only after
        /// both exist.
        /// </summary>
        public async Task InitializeAsync()
        {
            List<ContentTarget> targets = new List<ContentTarget>();
            

            // Targets are gathered in this order: org groups by logical address, then DMX fixtures
            // by slot and output analog configurations by first port for each provisioned
            // satellite in address order, then the dimmers of provisioned keypads.
            targets.AddRange(this.satellite.Location.OrgGroups.OrderBy(u => u.LogicalAddress).ToList());
            configuration = this.Trigger.Configuration;
            // Master group comes from the configuration when there is one; otherwise the trigger's
            // own is kept, and a new one is made on the location only if that is null.
            if (this.configuration != null)
            {
                this.Trigger.MasterGroup = this.configuration.MasterGroup;
            }
            else if (this.Trigger.MasterGroup == null)
            {
                this.Trigger.MasterGroup = new MasterGroup(this.satellite.Location);
            }
            this.sceneBuilder = new SceneEditorViewModel2(this.messenger,
                                                  this.resolver,
                                                  this.configurationController,
                                                  6000u,
                                                  satellite.Location,
                                                  this.synchronizer.ColorDirectorDisplay,
                                                  null,
                                                  Trigger.MasterGroup, 
                                                  true);
            await this.sceneBuilder.InitializeAsync();

            this.outputAssignmentViewModel = new OutputAssignmentViewModel(this.messenger, this.configurationController, this.resolver, this.synchronizer, this.sceneBuilder, this.trigger);
            await this.outputAssignmentViewModel.InitializeAsync();
            // The location's scenes, sorted by name, are offered to the editor as the available
            // choices.
            List<Scene> oScenes = satellite.Location.Scenes.OrderBy(u => u.Name).ToList();
            this.sceneBuilder.FilterAvailableScenes(oScenes);

            this.sceneBuilder.SceneCreated += SceneBuilder_AddTriggerToConfiguration;
            this.sceneBuilder.SceneCleared += SceneBuilder_RemoveTriggerFromConfiguration;
            this.sceneBuilder.SceneChanged += SceneBuilder_SceneChanged;
            this.sceneBuilder.DataChanged += SceneBuilder_SceneModified;
            this.sceneBuilder.SceneStateDeleted += SceneBuilder_SceneStateRemoved;

            // configure the target list
            foreach (Satellite s in satellite.Location.Satellites.Where(u => u.IsProvisioned).OrderBy(u => u.LogicalAddress))
            {
                targets.AddRange(s.DMXOutFixtures.OrderBy(u => u.DMXSlot).ToList());
                // Only analog configurations marked as outputs become targets.
                targets.AddRange(s.AnalogIoConfigurations.Where(u => u.IsOutput).OrderBy(u => u.FirstPortNumber).ToList());           
            }

            // Keypads without a dimmer contribute nothing.
            foreach (Keypad k in satellite.Location.Keypads.Where(u => u.IsProvisioned && u.Dimmer != null).OrderBy(u => u.LogicalAddress))
            {
                targets.Add(k.Dimmer);
            }
            
            // show the current action
            if (this.Trigger.Scene != null && this.Trigger.Scene.SceneType != Data.Entities.Scene.SceneTypes.ShowEnable)
            {
                // Skipped when the trigger has no scene or its scene is of type ShowEnable, which
                // leaves the editor without a loaded scene.
                this.sceneBuilder.LoadScene(this.Trigger.Scene);
            }
        }

        #endregion
    }
}
