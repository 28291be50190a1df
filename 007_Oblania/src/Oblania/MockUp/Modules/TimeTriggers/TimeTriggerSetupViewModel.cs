/*
 * Lets the user pick a place name from ZipCodeLookup and copies that entry's coordinates, time
 * zone, city and state into the shared Location. ShowSetupAsync announces the view model through
 * the messenger and awaits a TaskCompletionSource. SetEvent completes it with Acknowledged through
 * OnSettingsClosed, and CancelEvent completes it with Cancelled; both then clear it and raise
 * SettingsChanged or Cancelled. InitializeAsync has to run before the view binds, since it creates
 * both commands, and the settings command can execute only after a non-null name has been
 * selected.
 */
using System;
using System.Collections.Generic;
using GalaSoft.MvvmLight;
using System.Windows.Input;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data.Entities;


namespace Oblania.MockUp.Modules.TimeTriggers
{
    /// <summary>
    /// This class contains properties that a View can data bind to.
    /// <para>
    /// See http://www.galasoft.ch/mvvm
    /// </para>
    /// </summary>
    public class TimeTriggerSetupViewModel : EmptyViewModel, IViewModel
    {

        #region Closed Event Aggregation

        /// <summary>
        /// Delegate fields back the explicit event accessors so that OnSettingsClosed and
        /// CancelEvent can invoke the subscribers directly.
        /// </summary>
        Action _onConfirmation;
        public event Action SettingsChanged
        {
            add { _onConfirmation += value; }
            remove { _onConfirmation -= value; }
        }

        Action _onCancellation;
        public event Action Cancelled
        {
            add { _onCancellation += value; }
            remove { _onCancellation -= value; }
        }

        /// <summary>
        /// Gets a value indicating if this ViewModel currently requires user input.
        /// </summary>
        public bool IsModal
        {
            get
            {
                // The view model counts as modal from ShowSetupAsync until OnSettingsClosed or
                // CancelEvent clears the completion source.
                return (_resultTaskSource != null);
            }
        }

        public IEnumerable<string> Names
        {
            get
            {
                // A new list is built from the lookup's keys on every read, so apart from the
                // moved entry the order follows key enumeration; for example, keys Boston, MA /
                // Austin, TX / Dallas, TX come out as Austin, TX / Boston, MA / Dallas, TX.
                List<string> names = new List<string>(ZipCodeLookup.ZipCodes.Keys);

                // Move Austin to the top of the list
                if (names.Contains("Austin, TX"))
                {
                    names.Remove("Austin, TX");
                    names.Insert(0, "Austin, TX");
                }

                return names;
            }
        }

        public string SelectedName
        {
            get
            {
                return _selectedName;
            }
            set
            {
                if (_selectedName != value)
                {
                    _selectedName = value;
                    // A non-null name arms the settings command, but setting the name back to null
                    // does not disarm it, since _newCity is cleared only in InitializeAsync.
                    if (_selectedName != null)
                    {
                        _newCity = true;
                    }
                    RaisePropertyChanged(() => SelectedName);
                }
            }
        }


        public virtual async Task<ConfirmationResult> ShowSetupAsync()
        {
            // Each call replaces the completion source, so IsModal becomes true and the returned
            // task finishes only when OnSettingsClosed or CancelEvent sets a result.
            _resultTaskSource = new TaskCompletionSource<ConfirmationResult>();
            _messenger.Send(new MessageDefinitions.ViewModelMessage() { ViewModel = this });
            return await _resultTaskSource.Task;
        }

        /// <summary>
        /// Ends the modal state of this view model
        /// </summary>
        protected virtual void OnSettingsClosed()
        {
            if (_resultTaskSource != null)
            {
                // The IsCompleted check keeps SetResult from throwing if a result has already been
                // set.
                if (!_resultTaskSource.Task.IsCompleted)
                {
                    _resultTaskSource.SetResult(ConfirmationResult.Acknowledged);
                }
                _resultTaskSource = null;
            }

            // SettingsChanged is raised even when no ShowSetupAsync call is pending.
            if (_onConfirmation != null)
                _onConfirmation();
        }


        #endregion
        
        #region Properties / Fields

        private IMessenger _messenger;
        public ICommand SetSettingsCommand { get; private set; }
        public ICommand SetCancelCommand { get; private set; }

        /// <summary>
        /// Gates SetSettingsCommand through NewCity; the SelectedName setter sets it and
        /// InitializeAsync clears it.
        /// </summary>
        private bool _newCity;

        private readonly IDialogService2 _dialogFactory;
        private Oblania.Data.Entities.Location _location;
        private string _selectedName;
        private TaskCompletionSource<ConfirmationResult> _resultTaskSource;
        #endregion

        #region Constructor
        public TimeTriggerSetupViewModel(IMessenger messenger, IDialogService2 dialogFactory,Oblania.Data.Entities.Location location)
        {
            this._messenger = messenger;
            this._dialogFactory = dialogFactory;
            this._location = location;
        }
        #endregion

        public async Task InitializeAsync()
        {
            // The commands are created here rather than in the constructor, so both are null until
            // InitializeAsync runs.
            SetSettingsCommand = new RelayCommand(obj => SetEvent(), (obj) => NewCity());
            SetCancelCommand = new RelayCommand(obj => CancelEvent());
            _newCity = false;
        }

        public void OnSettingsSaved()
        {
        }

        public void OnSetupCancelled()
        {
        }
        private bool NewCity()
        {
            return _newCity;
        }
        private void CancelEvent()
        {
            // Cancelling completes the task from ShowSetupAsync with Cancelled, sends a
            // FlagMessage and raises Cancelled.
            if (_resultTaskSource != null)
            {
                // TrySetResult does not throw if the task already has a result.
                _resultTaskSource.TrySetResult(ConfirmationResult.Cancelled);
                _resultTaskSource = null;
            }
            _messenger.Send<MessageDefinitions.FlagMessage>(new MessageDefinitions.FlagMessage());
            if (_onCancellation != null)
                _onCancellation();
        }
        private async void SetEvent()
        {
            // With a null or empty name, confirming does nothing: Location is untouched and the
            // modal state stays open.
            if (!string.IsNullOrEmpty(_selectedName))
            {
                decimal selectedLat, selectedLon;
                string selectedTimeZone;
                string selectedCountry;
                string selectedCity;

                selectedLat = ZipCodeLookup.GetLongitude(_selectedName);
                selectedLon = ZipCodeLookup.GetLatitude(_selectedName);
                selectedTimeZone = ZipCodeLookup.GetTimeZone(_selectedName);
                selectedCity = ZipCodeLookup.GetCity(_selectedName);
                selectedCountry = ZipCodeLookup.GetState(_selectedName);

                // All Location fields are written before OnSettingsClosed, so code awaiting
                // ShowSetupAsync and SettingsChanged handlers see the updated values.
                _location.City = selectedCity;
                _location.State = selectedCountry;
                _location.Long = selectedLon;
                _location.Lat = selectedLat;
                _location.TimeZone = selectedTimeZone;

                OnSettingsClosed();
            }
        }


    }

}
