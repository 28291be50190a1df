/*
 * Lets the user pick a .KTRA target file for the current time trigger entry, then writes that
 * entry to the file as XML and shows a timestamped confirmation when it succeeds.
 * ExportTimeTriggerChooseFile stores the chosen path in ExportFileName, and ExportTimeTriggerShow
 * later reads it. CurrentTimeTrigger must therefore be set before either command runs, and a file
 * should be chosen before exporting. A failed write opens an error overlay through the dialog
 * service, and its result decides whether only a FlagMessage is sent or the export is tried again.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data.Entities;
using Microsoft.Win32;
using System.IO;
using Oblania.MockUp.Common;
using Oblania.MockUp.Modules.LampControl;

namespace Oblania.MockUp.Modules.TimeTriggers
{
    public partial class TimeTriggerImportExportViewModel : EmptyViewModel,
        IViewModel
    {
        #region Properties / Fields

        private readonly IMessenger _messenger;
        private readonly IDialogService2 _asyncFactory;
        private readonly ControlContext _viewModelFactory;
        private Oblania.Data.Entities.Location _location;
        private readonly ICommand _exportTimeTriggerCommand;
        private readonly ICommand _exportTimeTriggerChooseFileCommand;
        private string _exportFileName;
        private string _ConfirmationText;
        private bool _ConfirmationTextVisible;
        private Data.Entities.TimeTriggerEntry _timeTriggerEntry;

        public ICommand ExportTimeTriggerCommand
        {
            get
            {
                return _exportTimeTriggerCommand;
            }
        }
        public ICommand ExportTimeTriggerChooseFileCommand
        {
            get
            {
                return _exportTimeTriggerChooseFileCommand;
            }
        }

        public string ExportFileName
        {
            get
            {
                return _exportFileName;
            }
            set
            {
                _exportFileName = value;
                RaisePropertyChanged(() => ExportFileName);
            }
        }

        public bool ExportConfirmationTextVisible
        {
            get
            {
                return _ConfirmationTextVisible;
            }
            set
            {
                _ConfirmationTextVisible = value;
                RaisePropertyChanged(() => ExportConfirmationTextVisible);
            }
        }

        public string ExportConfirmationText
        {
            get
            {
                return _ConfirmationText;
            }
            set
            {
                _ConfirmationText = value;
                RaisePropertyChanged(() => ExportConfirmationText);
            }
        }
        /// <summary>
        /// The setter raises no change notification, so bindings do not refresh when the entry is
        /// swapped; the commands read the field only when they run.
        /// </summary>
        public TimeTriggerEntry CurrentTimeTrigger
        {

            get
            {
                return _timeTriggerEntry;
            }
            set
            {
                _timeTriggerEntry = value;
            }
        }
        #endregion

        public TimeTriggerImportExportViewModel(IMessenger messenger, IDialogService2 overlayFactory, Oblania.Data.Entities.Location location, ControlContext viewModelFactory, ControlViewModel controlViewModel)
        {
            this._messenger = messenger;
            this._asyncFactory = overlayFactory;
            this._location = location;
            this._viewModelFactory = viewModelFactory;
            this._controlViewModel = controlViewModel;
            _ConfirmationText = "";
            _ConfirmationTextVisible = false;
            // Both commands ignore their parameter; the export uses whatever ExportFileName holds
            // at the moment it runs.
            _exportTimeTriggerCommand = new RelayCommand(obj => ExportTimeTriggerShow());
            _exportTimeTriggerChooseFileCommand = new RelayCommand(obj => ExportTimeTriggerChooseFile());
        }

        public async Task ExportAsync()
        {
        }

        public void HideExportConfirmationText()
        {
            _ConfirmationTextVisible = false;
        }

        public void OnExportClosed()
        {
        }

        private void ExportTimeTriggerChooseFile()
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            // The suggested file name is the entry's Name, and the dialog appends the .KTRA
            // default extension if the user types none.
            saveFileDialog.FileName = _timeTriggerEntry.Name;
            saveFileDialog.DefaultExt = ".KTRA";
            saveFileDialog.Filter = "Oblania documents (.KTRA)|*.KTRA";
            // The default folder sits under the user profile in Oblania\Time Trigger Shows; the
            // dialog is given this path but the code does not create it.
            saveFileDialog.InitialDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Oblania", "Time Trigger Shows");

            Nullable<bool> result = saveFileDialog.ShowDialog();

            // ShowDialog returns a nullable bool, and only an explicit true updates
            // ExportFileName, so cancelling keeps any earlier choice.
            if (result == true)
            {
                ExportFileName = saveFileDialog.FileName;
            }
        }

        private async void ExportTimeTriggerShow()
        {
            bool success = true;
            try
            {
                // The exporting flag is raised for the length of the write and reset in finally,
                // so it returns to false whether SaveEntryXml succeeds or throws.
                _timeTriggerEntry.IsExportingTimeTriggerEntry = true;
                string selectedFilename = ExportFileName;
                TimeTriggerEntryXml.SaveEntryXml(_timeTriggerEntry, selectedFilename);
                DateTime timestamp = DateTime.Now;
                // Example: an entry named Show1 yields "Show1 exported on " followed by the
                // current culture's short date, " at " and the short time.
                ExportConfirmationText = string.Format("{0} exported on {1} at {2}", _timeTriggerEntry.Name, timestamp.ToShortDateString(), timestamp.ToShortTimeString());
                ExportConfirmationTextVisible = true;
            }
            catch(Exception)
            {
                // Any exception from the write is swallowed here and only recorded in success; the
                // overlay below is the sole report of the failure.
                success = false;
            }
            finally
            {
                _timeTriggerEntry.IsExportingTimeTriggerEntry = false;
            }
            // The overlay is shown after finally has run, so the exporting flag is already cleared
            // while the user decides.
            if (!success)
            {
                OperationErrorViewModel optionView = await _asyncFactory.CreateOverlayOperationErrorAsync("Export Error", "Unable to export from Design Studio to the Selected File", "Please ensure that you have appropriate permissions for the selected directory and that the chosen file name is not in use by another program.", "CANCEL", "TRY AGAIN");
                ConfirmationResult result = await optionView.AwaitOperationAsync();
                // Acknowledged only sends a FlagMessage. Any other result sends it too and then
                // calls this method again with the same ExportFileName, so repeated failures keep
                // reopening the overlay until Acknowledged comes back.
                if (result == ConfirmationResult.Acknowledged)
                {
                    _messenger.Send(new MessageDefinitions.FlagMessage());
                }
                else
                {
                    _messenger.Send(new MessageDefinitions.FlagMessage());
                    ExportTimeTriggerShow();
                }
            }
        }
    }
}
