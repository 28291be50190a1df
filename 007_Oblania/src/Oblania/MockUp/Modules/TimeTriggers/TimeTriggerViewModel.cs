/*
 * Drives the show (time-trigger) screen for one Location. It keeps the location's entries as nodes
 * in a filterable tree and switches one CurrentControlViewModel among four children: setup,
 * assignment, settings and import/export. InitializeAsync must run before anything else: it builds
 * the commands, gets the children and the tree from the dialog service, fills the tree and
 * subscribes to selection changes. Activate then registers for entry messages and shows setup or
 * assignment depending on whether the location has a time zone; Deactivate undoes the
 * registrations and resets every child. Selecting exactly one entry node applies that entry to the
 * children and turns editing on. Dialogs are opened by sending a ViewModelMessage through the
 * messenger.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using System.Windows.Input;
using Oblania.Service;
using Oblania.Data.Entities;
using Oblania.MockUp.Common;
using Oblania.MockUp.Modules.Common;
using Oblania.MockUp.Modules.LampControl;
using System.Windows;
using Oblania.Data.Services;

namespace Oblania.MockUp.Modules.TimeTriggers
{
    public partial class TimeTriggerViewModel : EmptyViewModel, IViewModel
    {
        /// <summary>
        /// Backing delegate for the explicit EditingEnabledChanged event; it is invoked only
        /// through RaiseEditingEnabledChanged, which the EditingEnabled setter calls.
        /// </summary>
        private Action<bool> EditingEnabledChangedEvent;

        public event Action<bool> EditingEnabledChanged
        {
            add { EditingEnabledChangedEvent += value; }
            remove { EditingEnabledChangedEvent -= value; }
        }

        private IPersistenceService mPersistenceService;

        /// <summary>
        /// Set to true by Activate and to false by Deactivate; exposed read-only through IsActive.
        /// </summary>
        private bool mIsActive = false;
        public bool IsActive
        {
            get { return this.mIsActive; }
        }

        private IMessenger mMessenger;
        private readonly IDialogService2 mDialogService;
        private readonly ControlContext mControlContext;
        private readonly IInstallationDetailCommands mInstallationCommands;
        private readonly Location mLocation;
        /// <summary>
        /// Entry last passed to ApplyEntryAsync; set to null when the tree selection becomes empty.
        /// </summary>
        private TimeTriggerEntry mSelectedTTE;
        private FilterableTreeViewModel mShowListViewModel;
        /// <summary>
        /// Backs IsSettingUp, which is true while the setup child is the current control.
        /// </summary>
        private bool mIsBusy;
        /// <summary>
        /// While true, CanClick returns false, so the add, import and natural-show commands are
        /// disabled until EndClicking runs.
        /// </summary>
        private bool mIsClicking;
        private bool mIsListVisible;
        #region ViewModels

        /// <summary>
        /// Child shown in the content area; the code here assigns only the setup, assignment,
        /// settings or import/export child.
        /// </summary>
        private EmptyViewModel mCurrentControlViewModel;
        private TimeTriggerSetupViewModel mSetupViewModel;
        public TimeTriggerAssignmentsViewModel mAssignViewModel;
        private TimeTriggerSettingsViewModel mSettingsViewModel;
        private TimeTriggerImportExportViewModel mImportExportViewModel;
        private string mShowName;

        #endregion ViewModels

        #region Commands

        /// <summary>
        /// These fields are assigned in InitializeAsync, so the Switch... properties below return
        /// null until it has run.
        /// </summary>
        public ICommand AssignmentTabCommand;
        public ICommand SettingsTabCommand;
        public ICommand ImportExportTabCommand;
        private ICommand mAddTimeTriggerCommand;
        private ICommand mImportTimeTriggerCommand;
        private ICommand mCreateNaturalShowCommand;
        private ICommand mDeleteShowCommand;

        public ICommand SwitchToAssignmentCommand { get { return this.AssignmentTabCommand; } }
        public ICommand SwitchToSettingsCommand { get { return this.SettingsTabCommand; } }
        public ICommand SwitchToImportExportCommand { get { return this.ImportExportTabCommand; } }
        public ICommand AddTimeTriggerCommand { get { return this.mAddTimeTriggerCommand; } }
        public ICommand ImportTimeTriggerCommand { get { return this.mImportTimeTriggerCommand; } }
        public ICommand CreateNaturalShowCommand { get { return this.mCreateNaturalShowCommand; } }
        public ICommand DeleteShowCommand { get { return this.mDeleteShowCommand; } }

        #endregion Commands

        #region Properties

        public EmptyViewModel CurrentControlViewModel
        {
            get { return this.mCurrentControlViewModel; }
            set
            {
                if (this.mCurrentControlViewModel != value)
                {
                    this.mCurrentControlViewModel = value;
                    this.RaisePropertyChanged(() => this.CurrentControlViewModel);
                }
            }
        }

        public string ShowName
        {
            get { return this.mShowName; }
            set
            {
                if (this.mShowName != value)
                {
                    this.mShowName = value;
                    this.RaisePropertyChanged(() => this.ShowName);
                }
            }
        }

        /// <summary>
        /// Backed by mIsBusy; raises PropertyChanged only when the value actually changes.
        /// </summary>
        public bool IsSettingUp
        {
            get { return this.mIsBusy; }
            set
            {
                if (this.mIsBusy != value)
                {
                    this.mIsBusy = value;
                    this.RaisePropertyChanged(() => this.IsSettingUp);
                }
            }
        }

        /// <summary>
        /// Unlike the other setters, this one raises PropertyChanged on every assignment, even when
        /// the value is unchanged.
        /// </summary>
        public bool IsListVisible
        {
            get { return this.mIsListVisible; }
            set
            {
                this.mIsListVisible = value;

                this.RaisePropertyChanged(() => this.IsListVisible);
            }
        }
        public FilterableTreeViewModel ListViewModel { get { return this.mShowListViewModel; } }

        private bool mEditingEnabled;
        /// <summary>
        /// Every assignment first raises EditingEnabledChanged with the new value, then
        /// PropertyChanged, even when the value is unchanged.
        /// </summary>
        public bool EditingEnabled
        {
            get { return mEditingEnabled; }
            set
            {
                mEditingEnabled = value;
                RaiseEditingEnabledChanged(mEditingEnabled);
                this.RaisePropertyChanged(() => EditingEnabled);
            }
        }



        #endregion

        /// <summary>
        /// Leaves every dependency null, so InitializeAsync, Activate and the commands need an
        /// instance built with the other constructor.
        /// </summary>
        public TimeTriggerViewModel()
        {
        }

        /// <summary>
        /// Only stores the dependencies. No command or child exists until InitializeAsync runs. The
        /// controller and appContext are stored for the assignment and import/export factories.
        /// </summary>
        public TimeTriggerViewModel(IMessenger messenger, IDialogService2 dialogService,
                                      Location location, ControlContext controlContext, ControlViewModel controller, IInstallationDetailCommands installationCommands,
                                      AppContext appContext, IPersistenceService persistence)
        {
            this.mMessenger = messenger;
            this.mDialogService = dialogService;
            this.mControlContext = controlContext;
            this.mLocation = location;
            this.mInstallationCommands = installationCommands;
            this.mControllerViewModel = controller;
            this.mSlotServiceProxy = appContext;
            this.mPersistenceService = persistence;
        }

        public async Task InitializeAsync()
        {
            // The tab commands have no can-execute check; the three creation commands below are
            // gated by CanClick, while delete is always enabled.
            this.AssignmentTabCommand = new RelayCommand(o => this.OnSwitchToAssignment());
            this.SettingsTabCommand = new RelayCommand(o => this.OnSwitchToSettings());
            this.ImportExportTabCommand = new RelayCommand(o => this.OnSwitchToImportExport());

            this.mAddTimeTriggerCommand = new RelayCommand(o => this.OnAddShowCommand(), o => this.CanClick());
            this.mImportTimeTriggerCommand = new RelayCommand(o => this.OnImportTimeTriggerCommand(), o => this.CanClick());
            this.mCreateNaturalShowCommand = new RelayCommand(o => this.OnCreateNaturalShowCommand(), o => this.CanClick());
            this.mDeleteShowCommand = new RelayCommand(o => this.OnDeleteTimeTrigger());

            // Setup our view models
            this.mSetupViewModel = await this.mDialogService.GetTimeTriggerSetupViewModel(this.mLocation);
            this.mAssignViewModel = await this.mDialogService.GetTimeTriggerAssignmentsViewModel(this.mLocation, this.mControlContext,
                                                                                               this.mControllerViewModel, this.mInstallationCommands,
                                                                                               this.mSlotServiceProxy);
            this.mSettingsViewModel = await this.mDialogService.GetTimeTriggerSettingsViewModel(this.mLocation, this.mControlContext);
            this.mImportExportViewModel = await this.mDialogService.GetTimeTriggerImportExportViewModel(this.mLocation, this.mControlContext,
                                                                                                   this.mControllerViewModel);
            this.mShowListViewModel = await this.mDialogService.GetTimeTriggerListViewModel();

            // A location with no entries gets one new TimeTriggerEntry, so the tree starts with a
            // node.
            if (this.mLocation.TimeTriggerEntries.Any())
            {
                foreach (var t in this.mLocation.TimeTriggerEntries)
                {
                    this.AddEntry(t);
                }
            }
            else
            {
                this.AddEntry(new TimeTriggerEntry(this.mLocation));
            }

            // From here on, every selection change in the tree runs OnSelectionChanged.
            this.mShowListViewModel.SelectionChanged += OnSelectionChanged;
        }

        public override void Cleanup()
        {
            // Deactivate runs before base cleanup so that the messenger registration and the
            // SettingsChanged handler are removed.
            this.Deactivate();
            base.Cleanup();
        }

        /// <summary>
        /// Calling Activate twice without Deactivate would attach OnFinishedSetup twice. Example: a
        /// null or empty TimeZone shows the setup child with IsSettingUp true and leaves
        /// IsListVisible as it was; any other value shows the assignment child with the list
        /// visible.
        /// </summary>
        public virtual void Activate()
        {
            this.mIsActive = true;
            // Lets other modules push an entry to apply, see OnImportExportMessage.
            this.mMessenger.Register<MessageDefinitions.TimeTriggerEntryMessage>(this, this.OnImportExportMessage);
            // The setup child raises SettingsChanged when the user finishes, which moves the
            // screen to assignment through OnFinishedSetup.
            this.mSetupViewModel.SettingsChanged += OnFinishedSetup;
            if (string.IsNullOrEmpty(this.mLocation.TimeZone))
            {
                this.mSetupViewModel.OnSettingsSaved();
                this.CurrentControlViewModel = this.mSetupViewModel;
                this.IsSettingUp = true;
            }
            else
            {
                this.mAssignViewModel.PrepareToShow();
                this.CurrentControlViewModel = this.mAssignViewModel;
                this.IsSettingUp = false;
                this.IsListVisible = true;
            }
        }
        public void Deactivate()
        {
            // Every child is reset whichever one is current, and CurrentControlViewModel is left
            // unchanged.
            this.mMessenger.Unregister<MessageDefinitions.TimeTriggerEntryMessage>(this);

            this.mSetupViewModel.OnSetupCancelled();
            this.mAssignViewModel.PrepareToClose();
            this.mSettingsViewModel.Reset();
            this.mImportExportViewModel.OnExportClosed();

            this.mSetupViewModel.SettingsChanged -= OnFinishedSetup;
            this.mIsActive = false;
        }

        /// <summary>
        /// Makes tte the current show: its Name becomes ShowName, and it is handed to the
        /// assignment and import/export children. The tree selection is not touched here.
        /// </summary>
        public async Task ApplyEntryAsync(TimeTriggerEntry tte)
        {
            this.ShowName = tte.Name;
            this.mSelectedTTE = tte;
            this.mAssignViewModel.SelectTriggerEntryAsync(tte);
            this.mImportExportViewModel.CurrentTimeTrigger = tte;

        }

        /// <summary>
        /// Closes the other children and shows setup with the list hidden, the same end state as
        /// Activate's setup branch apart from the list.
        /// </summary>
        public void ShowSetup()
        {
            this.mAssignViewModel.PrepareToClose();
            this.mSettingsViewModel.Reset();
            this.mImportExportViewModel.OnExportClosed();
            this.mSetupViewModel.OnSettingsSaved();
            this.CurrentControlViewModel = this.mSetupViewModel;
            this.IsSettingUp = true;
            this.IsListVisible = false;
        }

        /// <summary>
        /// Example: one selected entry node applies that entry and enables editing. Two selected
        /// items disable editing and leave list visibility alone. Zero items disable editing, clear
        /// mSelectedTTE and hide the list. A single node that is not an entry node leaves editing
        /// unchanged.
        /// </summary>
        private async void OnSelectionChanged()
        {
            IEnumerable<FilterableTreeItem> items = this.mShowListViewModel.GetSelectedItems();
            if (items.Count() == 1)
            {
                TimeTriggerEntryTreeItem selectedNode = items.FirstOrDefault() as TimeTriggerEntryTreeItem;
                if (selectedNode != null && selectedNode.TimeTriggerEntry != null)
                {
                    await this.ApplyEntryAsync(selectedNode.TimeTriggerEntry);
                    this.EnableEditing();
                }
            }
            else
            {
                this.DisableEditing();
            }

            // The count is taken again after the first branch, so an empty selection also clears
            // the current entry and hides the list.
            if (items.Count() == 0)
            {
                this.mSelectedTTE = null;
                this.IsListVisible = false;
            }
        }

        private void DisableEditing()
        {
            this.EditingEnabled = false;
        }

        private void EnableEditing()
        {
            this.EditingEnabled = true;
            // The list is shown only on the assignment view, because the settings and
            // import/export views keep it hidden.
            if (this.CurrentControlViewModel == this.mAssignViewModel)
                this.IsListVisible = true;
        }

        /// <summary>
        /// Handler for the setup child's SettingsChanged. It ends setup and shows the assignment
        /// child, always making the list visible.
        /// </summary>
        private void OnFinishedSetup()
        {
            this.mSetupViewModel.OnSetupCancelled();
            this.mAssignViewModel.PrepareToShow();
            this.mSettingsViewModel.Reset();
            this.mImportExportViewModel.OnExportClosed();
            this.CurrentControlViewModel = this.mAssignViewModel;
            this.IsSettingUp = false;
            this.IsListVisible = true;

        }

        /// <summary>
        /// Deletion needs a city on the location; without one, only an error dialog is shown.
        /// Otherwise a confirmation dialog is shown for the selected nodes, and each confirmed
        /// entry node is logged, has its scenes announced, and is removed from the control context,
        /// the data layer and the tree. Any exception is logged and reported after the catch with a
        /// generic error dialog.
        /// </summary>
        private async void OnDeleteTimeTrigger()
        {
            bool encounteredException = false;
            try
            {
                if (this.mLocation.City == null)
                {
                    GeneralErrorViewModel vm = await this.mDialogService.GetGeneralErrorScreen("Cannot delete",
                                                                                            "Error",
                                                                                            "Cannot delete default show unless you enter a city");
                    GeneralErrorViewModel errorVM = vm as GeneralErrorViewModel;

                    this.mMessenger.Send<MessageDefinitions.ViewModelMessage>(new MessageDefinitions.ViewModelMessage { ViewModel = errorVM });
                }
                else
                {
                    // Nodes of other types are skipped by the loop below. An empty selection sends
                    // no dialog and no FlagMessage.
                    var selectedItems = this.mShowListViewModel.GetSelectedItems();
                    if (selectedItems.Any())
                    {
                        DestructiveConfirmationViewModel confirmationVM = await this.mDialogService.GetConfirmationViewModel("Are you sure?",
                                                                                                                          "Are you sure you want to delete the selected shows and all their scenes?",
                                                                                                                          "Cancel",
                                                                                                                          "Delete",
                                                                                                                          false);

                        // The dialog is sent for display first; awaiting ConfirmAsync then
                        // suspends here until the user chooses.
                        this.mMessenger.Send<MessageDefinitions.ViewModelMessage>(new MessageDefinitions.ViewModelMessage { ViewModel = confirmationVM });

                        ConfirmationResult result = await confirmationVM.ConfirmAsync();
                        if (result == ConfirmationResult.Confirmed)
                        {
                            foreach (FilterableTreeItem item in selectedItems)
                            {
                                if (item is TimeTriggerEntryTreeItem)
                                {
                                    TimeTriggerEntry deleteTTE = (item as TimeTriggerEntryTreeItem).TimeTriggerEntry;
                                    this.mPersistenceService.CreateEvent(Event.EventTypes.Delete, "Show deleted: " + deleteTTE.Id, this.mLocation, null);
                                    // A SceneSelectedMessage tagged with this view model is sent
                                    // for every trigger that has a scene. These messages go out
                                    // before the entry is removed and deleted.
                                    foreach (var tt in deleteTTE.TimeTriggers)
                                    {
                                        if (tt.Scene != null)
                                        {
                                            this.mMessenger.Send<MessageDefinitions.SceneSelectedMessage>(new MessageDefinitions.SceneSelectedMessage { Tag = this, Scene = tt.Scene });
                                        }
                                    }
                                    // Order per entry: drop it from the context collection, then
                                    // call Delete(true), then remove its tree node.
                                    this.mControlContext.TimeTriggerEntries.Remove(deleteTTE);
                                    deleteTTE.Delete(true);

                                    this.mShowListViewModel.RemoveNode(item);
                                }
                            }
                            // Re-evaluates the selection after the nodes are removed, so editing,
                            // the current entry and list visibility follow what remains selected.
                            this.OnSelectionChanged();
                        }

                        // Sent after the dialog whether the user confirmed or cancelled.
                        this.mMessenger.Send<MessageDefinitions.FlagMessage>(new MessageDefinitions.FlagMessage());
                    }
                }
            }
            catch (Exception e)
            {
                encounteredException = true;
                this.mPersistenceService.CreateExceptionEvent(e, this.mLocation, "", null);
            }

            if (encounteredException)
            {
                // A new GeneralErrorViewModel with only the messenger is shown, so the user sees a
                // generic error rather than the exception text.
                this.mMessenger.Send<MessageDefinitions.ViewModelMessage>(new MessageDefinitions.ViewModelMessage
                {
                    ViewModel = new GeneralErrorViewModel(this.mMessenger)
                });
            }
        }

        /// <summary>
        /// Closes the other children and shows assignment. The list is turned on only when
        /// something is selected; otherwise its visibility stays as it was.
        /// </summary>
        private void OnSwitchToAssignment()
        {
            this.mSetupViewModel.OnSetupCancelled();
            this.mAssignViewModel.PrepareToShow();
            this.mSettingsViewModel.Reset();
            this.mImportExportViewModel.OnExportClosed();

            this.CurrentControlViewModel = this.mAssignViewModel;
            if (this.mShowListViewModel.GetSelectedItems().Count() > 0)
                this.IsListVisible = true;
        }

        /// <summary>
        /// Scenes are refreshed before the settings child becomes current, so it appears with fresh
        /// data. The RelayCommand lambda does not await the returned Task.
        /// </summary>
        private async Task OnSwitchToSettings()
        {
            this.mSetupViewModel.OnSetupCancelled();
            this.mAssignViewModel.PrepareToClose();
            this.mImportExportViewModel.OnExportClosed();
            await this.mSettingsViewModel.RefreshScenesAsync();
            this.CurrentControlViewModel = this.mSettingsViewModel;
            this.IsListVisible = false;
        }

        private void OnSwitchToImportExport()
        {
            this.mSetupViewModel.OnSetupCancelled();
            this.mAssignViewModel.PrepareToClose();
            this.mSettingsViewModel.Reset();
            // Hides the export confirmation text instead of calling OnExportClosed as the other
            // switches do.
            this.mImportExportViewModel.HideExportConfirmationText();
            this.CurrentControlViewModel = this.mImportExportViewModel;
            this.IsListVisible = false;
        }

        /// <summary>
        /// Example: with N4MemoryLimitsEnabled true and ListViewModel counting 10, this returns
        /// false. Otherwise it is false while mIsClicking is set, and then true only if the
        /// location has a time zone.
        /// </summary>
        private bool CanClick()
        {
            if (this.mLocation.N4MemoryLimitsEnabled && this.ListViewModel.Count() >= 10)
                return false;

            if (this.mIsClicking)
                return false;

            return !string.IsNullOrEmpty(this.mLocation.TimeZone);
        }

        private async void OnAddShowCommand()
        {
            // Sets mIsClicking, which disables the creation commands, and shows the wait cursor.
            this.Clicking();

            TimeTriggerEntry time = new TimeTriggerEntry(this.mLocation);
            // Unlike the blank entry made in InitializeAsync, this one is also added to the
            // control context's collection.
            this.mControlContext.TimeTriggerEntries.Add(time);

            this.AddEntry(time);

            // AddEntry is async void, so this can run before the new node has been added to the
            // tree.
            this.EndClicking();
        }

        private async void OnImportTimeTriggerCommand()
        {
            // OnImportFinished is the completion callback; it sends a FlagMessage.
            Action completion = OnImportFinished;
            TimeTriggerImportViewModel importTimeTriggerVM = await this.mDialogService.GetImportShowViewModel(this.mLocation, completion);
            // Each imported entry is added to the tree as a new selected node.
            importTimeTriggerVM.TriggerImported += this.AddEntry;

            this.mMessenger.Send<MessageDefinitions.ViewModelMessage>(new MessageDefinitions.ViewModelMessage { ViewModel = importTimeTriggerVM });
        }

        private async void OnCreateNaturalShowCommand()
        {
            NaturalShowWizardViewModel wizardVM;
            // Each entry the wizard reports through TimeTriggerChanged is added to the tree as a
            // new selected node.
            wizardVM = await this.mDialogService.GetNaturalShowWizardViewModel(this.mControlContext, this.mLocation);
            wizardVM.TimeTriggerChanged += this.AddEntry;

            this.mMessenger.Send<MessageDefinitions.ViewModelMessage>(new MessageDefinitions.ViewModelMessage { ViewModel = wizardVM });
        }

        private void OnImportExportMessage(MessageDefinitions.TimeTriggerEntryMessage msg)
        {
            // Applies the entry from the message without changing the tree selection or the
            // editing state; the returned Task is not awaited.
            this.ApplyEntryAsync(msg.Entry);
        }

        private void RaiseEditingEnabledChanged(bool enabled)
        {
            // Copying the delegate to a local first keeps an unsubscribe between the null check
            // and the call from causing a null invocation.
            Action<bool> handler = EditingEnabledChangedEvent;
            if (handler != null)
                handler(enabled);
        }

        private async void AddEntry(TimeTriggerEntry tte)
        {
            // The node is created by the dialog service under the current root, then added to the
            // tree.
            FilterableTreeItem rootNode = this.mShowListViewModel.RootNode;
            TimeTriggerEntryTreeItem entryItem = await this.mDialogService.GetTimeTriggerEntryTreeItem(tte, rootNode);
            this.mShowListViewModel.AddNode(entryItem);
            // Clears every current selection and then selects the new node, so the added entry
            // becomes the only selected item.
            foreach (FilterableTreeItem item in this.mShowListViewModel.GetSelectedItems())
            {
                item.IsSelected = false;
            }
            entryItem.IsSelected = true;
        }

        private void Clicking()
        {
            this.mIsClicking = true;
            // The wait cursor is set application-wide; EndClicking restores normal cursors by
            // setting the override to null.
            Mouse.OverrideCursor = Cursors.Wait;
        }

        private void EndClicking()
        {
            this.mIsClicking = false;
            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Sends the same FlagMessage that the delete flow sends after its confirmation dialog.
        /// </summary>
        private void OnImportFinished()
        {
            this.mMessenger.Send<MessageDefinitions.FlagMessage>(new MessageDefinitions.FlagMessage());
        }
    }
}
