/*
 * Drives a dialog that imports a time-trigger show from a .KTRA or .csv file into a Location,
 * using only the lamp groups the user picks. The constructor stores the messenger, dialog service,
 * location and close callback. InitializeAsync must run next: it fills the available groups,
 * creates the selected-groups collection and builds the three commands, which stay null until
 * then. ChooseFile sets ImportFileName, and the import command reads that name together with the
 * selected groups. A successful import raises TriggerImported and sends a FlagMessage; a failure
 * detaches the new entry and shows an error dialog whose answer either closes the window or
 * re-sends this view model.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data.Entities;
using Oblania.Data.Services.Helpers;
using Oblania.MockUp.Common;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Oblania.MockUp.Modules.TimeTriggers
{
    public class TimeTriggerImportViewModel : EmptyViewModel, IViewModel
    {
        #region Properties
        // View Model variables
        private IMessenger Messenger;
        private readonly IDialogService2 NotificationService;
        /// <summary>
        /// Target of the import: it supplies the groups on offer, receives the new entry, and has
        /// that entry removed again if the import fails.
        /// </summary>
        private Location Location;
        #endregion
        #region Commands
        public ICommand CancelCommand { get; private set; }          // for model window
        public ICommand ImportTimeTriggerCommand { get; private set; }       // for model window
        public ICommand ImportTimeTriggerChooseFileCommand { get; private set; }     // for model window
        /// <summary>
        /// Alias of ImportTimeTriggerCommand, so both names run the same instance; it reads the
        /// field on each get, so it is null before InitializeAsync.
        /// </summary>
        public ICommand ImportCommand { get { return ImportTimeTriggerCommand;  } }        // for model window
        #endregion
        #region Custom Properties
        /// <summary>
        /// Run by CancelActions to close the window; when it is null, cancelling does nothing.
        /// </summary>
        private readonly Action closeAction;
        private string importFileName;
        private string importTriggerName;
        private ObservableCollection<Group> avaliableLampGroups;
        private ObservableCollection<Group> selectedLampGroups;
        private Dictionary<string, Group> groupLookUp;
        /// <summary>
        /// True while ImportTimeTrigger runs; CanImportTimeTrigger reads it to disable the import
        /// command, so a second click cannot start another import.
        /// </summary>
        private bool importInProgress = false;
        // Custom Properties
        #region Public Custom Properties
        public event Action<TimeTriggerEntry> TriggerImported;
        public ObservableCollection<Group> AvailableLampGroups
        {
            get { return avaliableLampGroups; }
            set { avaliableLampGroups = value; RaisePropertyChanged(() => AvailableLampGroups); }
        }
        public ObservableCollection<Group> SelectedLampGroups
        {
            get { return selectedLampGroups; }
            set { selectedLampGroups = value; RaisePropertyChanged(() => SelectedLampGroups); }
        }
        public string ImportFileName
        {
            get { return importFileName; }
            set { importFileName = value; RaisePropertyChanged(() => ImportFileName); }
        }
        public string ImportTriggerName
        {
            get { return importTriggerName; }
            set { importTriggerName = value; RaisePropertyChanged(() => ImportTriggerName); }
        }
        #endregion
        #endregion
        #region Constructor
        /// <summary>
        /// Only the available-groups collection is created here; the selected groups and the
        /// commands wait for InitializeAsync.
        /// </summary>
        public TimeTriggerImportViewModel(IMessenger messenger, IDialogService2 notificationService, Location location, Action CloseAction)
        {
            Messenger = messenger;
            NotificationService = notificationService;
            Location = location;
            closeAction = CloseAction;
            // Constructor variables
            avaliableLampGroups = new ObservableCollection<Group>();
        }
        #endregion
        #region Public Methods
        /// <summary>
        /// Adds each of Location.OrgGroups to the existing collection instead of replacing it, so
        /// calling this twice lists every group twice; it runs synchronously despite returning a
        /// Task.
        /// </summary>
        public async Task InitializeAsync()
        {
            foreach (Group group in Location.OrgGroups)
            {
                avaliableLampGroups.Add(group);
            }
            // Assigned to the backing field, so no property-change notification is raised for it.
            selectedLampGroups = new ObservableCollection<Group>();
            CancelCommand = new RelayCommand(p => CancelActions());
            ImportTimeTriggerCommand = new RelayCommand(p => ImportTimeTrigger(), p => CanImportTimeTrigger());
            ImportTimeTriggerChooseFileCommand = new RelayCommand(p => ChooseFile());
            importTriggerName = "";
            importInProgress = false;
        }
        public void Cleanup()
        {
            
        }
        public void RefreshState()
        {
        }
        #endregion
        #region Private Methods
        private void CancelActions ()
        {
            if (closeAction != null)
            {
                closeAction();
            }
        }
        private void ChooseFile()
        {
            // Configure open file dialog box
            OpenFileDialog dlg = new OpenFileDialog();
            // Only .KTRA and .csv files are listed, the same two extensions ImportTimeTrigger can
            // load.
            dlg.Filter = "Oblania documents (.KTRA, .csv)|*.KTRA; *.csv"; // Filter files by extension
            // Get initial path
            string initialDirectory;
            // Any failure finding or creating the Oblania\Time Trigger Shows folder under the user
            // profile is swallowed, and the dialog then opens at its default folder.
            try
            {
                initialDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Oblania", "Time Trigger Shows");
                if (!Directory.Exists(initialDirectory))
                {
                    Directory.CreateDirectory(initialDirectory);
                }
                dlg.InitialDirectory = initialDirectory;
            }
            catch (Exception e)
            {
            }
            // Show open file dialog box
            bool? result = dlg.ShowDialog();
            // Process open file dialog box results 
            if (result == true)
            {
                // Set only when ShowDialog returns true, so cancelling the dialog keeps the
                // earlier choice.
                ImportFileName = dlg.FileName;
            }
        }
        /// <summary>
        /// Import is allowed with at least one selected group and no import running; whether a file
        /// was chosen is not checked here.
        /// </summary>
        private bool CanImportTimeTrigger() 
        {
            if (SelectedLampGroups.Count != 0 && !importInProgress)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Builds a new entry for Location, loads it from the file for the selected groups, then
        /// names it and adjusts its scenes. Every path resets importInProgress, and every failure
        /// detaches the entry and shows an error dialog.
        /// </summary>
        private async Task ImportTimeTrigger()
        {
            // Initialize Variables
            importInProgress = true;
            TimeTriggerEntry newTimeTrigger = null;
            bool success = true;
            string errorMessage = "";
            try
            {
                // Create TimeTrigger
                newTimeTrigger = new TimeTriggerEntry(Location);
                // Get selected LampGroups
                List<Group> selectedLampGroupsList = new List<Group>();
                // Copies the observable selection into a List, the type both loaders take.
                foreach (Group group in SelectedLampGroups)
                {
                    selectedLampGroupsList.Add(group);
                }
                // Get file type
                bool result = false;
                // For example, with "show.txt" neither branch matches, result stays false, and the
                // failure branch runs with errorMessage still empty.
                string extension = System.IO.Path.GetExtension(ImportFileName);
                // The extension match ignores case, so ".ktra" or ".CSV" picks the matching
                // importer.
                if (string.Equals(extension, ".KTRA", StringComparison.OrdinalIgnoreCase))
                {
                    result = TimeTriggerEntryXml.LoadEntryXml(ImportFileName, newTimeTrigger, selectedLampGroupsList, Location);
                }
                else if (string.Equals(extension, ".csv", StringComparison.OrdinalIgnoreCase))
                {
                    result = TimeTriggerEntryXml.ImportLegacyEntry(ImportFileName, newTimeTrigger, selectedLampGroupsList, Location);
                }
                // Import TimeTrigger
                if (result)
                {
                    // Name TimeTriggerEntry
                    if (ImportTriggerName != "")
                    {
                        // Renames only when a name was typed; the helper is given the names of
                        // every other entry in Location, leaving out the new entry itself.
                        newTimeTrigger.Name = StringHelpers.CreateAllowedNameFromTemplate(ImportTriggerName, Location.TimeTriggerEntries.Where(p => !p.Equals(newTimeTrigger)).Select(p => p.Name), true);
                    }
                    // Make sure any new scenes are property configured
                    foreach (TimeTrigger trigger in newTimeTrigger.TimeTriggers.Where(p => p.Scene != null))
                    {
                        // Every scene created by the file is marked ShowOnly; triggers without a
                        // scene are skipped.
                        trigger.Scene.SceneType = Scene.SceneTypes.ShowOnly;
                    }
                    // Listeners receive the entry before the FlagMessage is sent.
                    OnTriggerImported(newTimeTrigger);
                    // done
                    Messenger.Send(new MessageDefinitions.FlagMessage());
                    importInProgress = false;
                }
                // Import failed
                else
                {
                    success = false;
                    importInProgress = false;
                    // Detaches the entry built above, so a failed load leaves nothing attached to
                    // Location.
                    Location.RemoveAssociation(newTimeTrigger);
                }
            }
            catch (ProvisioningException e)
            {
                // A ProvisioningException gets a scene-limit message, and which limit it names
                // depends on whether Location has more than 256 groups.
                success = false;
                importInProgress = false;
                // Clean-up (don't actually save the new TimeTriggerEntry
                if (newTimeTrigger != null)
                {
                    Location.RemoveAssociation(newTimeTrigger);
                }
                if (Location.Groups.Count() > 256)
                {
                    errorMessage = "Adding this show would have resulted in the total number of scenes in the installation to rise above 80.  80 scenes is the maximum allowed when there are more than 256 groups in the installation.";
                }
                else
                {
                    errorMessage = "Adding this show would have resulted in the total number of scenes in the installation to rise above 120.  120 is the maximum amount of scenes supported by one installation.";
                }
            }
            catch
            {
                // Any other exception, from either loader or from naming, gets the generic
                // file-validity message.
                success = false;
                importInProgress = false;
                // Clean-up (don't actually save the new TimeTriggerEntry
                if (newTimeTrigger != null)
                {
                    Location.RemoveAssociation(newTimeTrigger);
                }
                errorMessage = "Please ensure that the file you are importing from is a valid trigger export document and is not open in another program.";
            }
            if (!success)
            {
                // The dialog offers CANCEL and TRY AGAIN buttons.
                OperationErrorViewModel errorViewModel = await NotificationService.CreateOperationErrorAsync("Import Error", "This file cannot be imported into Design Studio", errorMessage, "CANCEL", "TRY AGAIN");
                ConfirmationResult errorReturnButton = await errorViewModel.AwaitOperationAsync();
                // Acknowledged closes the window through CancelActions; any other result sends
                // this same view model in a ViewModelMessage, so it is shown again with its file,
                // name and selections kept.
                if (errorReturnButton == ConfirmationResult.Acknowledged)
                {
                    Messenger.Send(new MessageDefinitions.FlagMessage());
                    CancelActions();
                }
                else
                {
                    Messenger.Send(new MessageDefinitions.FlagMessage());
                    Messenger.Send(new MessageDefinitions.ViewModelMessage() { ViewModel = this });
                }
            }
        }
        private void OnTriggerImported(TimeTriggerEntry timeTriggerEntry)
        {
            // Copying the delegate before the null check means a handler removed in between cannot
            // cause a null call.
            Action<TimeTriggerEntry> handler = TriggerImported;
            if (handler != null)
            {
                handler(timeTriggerEntry);
            }
        }
        #endregion
    }
}
