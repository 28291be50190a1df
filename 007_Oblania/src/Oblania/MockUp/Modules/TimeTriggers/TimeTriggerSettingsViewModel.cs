/*
 * Backs a settings screen for a time-trigger location. It shows the location's city and state,
 * time zone name, UTC offset and local time, lets the user pick a new city from the ZipCodeLookup
 * keys, and lists enable-type scenes in a filterable tree. InitializeAsync must run first, because
 * it creates both commands and fetches the tree that RefreshScenesAsync and the selection handler
 * use. RefreshScenesAsync copies the Location into the display properties and fills the tree.
 * SetSettings writes lookup data back to the same Location object and raises SettingsChanged.
 */
namespace Oblania.MockUp.Modules.TimeTriggers
{
    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Messaging;
    using NodaTime;
    using NodaTime.TimeZones;
    using NodaTime.TimeZones.Cldr;
    using Oblania.Data.Entities;
    using Oblania.MockUp.Modules.Common;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows.Input;

    public class TimeTriggerSettingsViewModel : EmptyViewModel, IViewModel
    {
        #region Fields

        /// <summary>
        /// Delegate list behind the SettingsChanged event; stays null until a handler subscribes.
        /// </summary>
        private Action _openParent;

        private IMessenger _messenger;
        private readonly IDialogService2 _dialogService;
        private readonly ControlContext _controlContext;

        private string _selectedName;

        private string _currentCityState;

        private Location _currentLocation;

        private ICommand _setSettingsCommand;

        private ICommand _removeCommand;

        /// <summary>
        /// Becomes true once SelectedName gets a non-null value and is never set back to false in
        /// this class, so saving stays enabled after that.
        /// </summary>
        private bool _enableSave;

        /// <summary>
        /// Display name shown to the user, while _timezoneId keeps the raw tz database id that the
        /// offset and clock calculations need.
        /// </summary>
        private string _currentTimeZone;
        private string _timezoneId;
        private string _currentLocalTime;

        private bool _canExecuteRemoveCommand;

        private FilterableTreeViewModel _showGroupsListVM;

        #endregion

        #region Events

        /// <summary>
        /// Custom accessors store handlers in _openParent, so OnSettingsChanged can invoke them
        /// directly.
        /// </summary>
        public event Action SettingsChanged
        {
            add
            {
                this._openParent = (Action)System.Delegate.Combine(this._openParent, value);
            }
            remove
            {
                this._openParent = (Action)System.Delegate.Remove(this._openParent, value);
            }
        }

        #endregion

        #region Properties

        public FilterableTreeViewModel ShowGroupsListVM
        {
            get
            {
                return this._showGroupsListVM;
            }
            set
            {
                this._showGroupsListVM = value;
                this.RaisePropertyChanged(() => this.ShowGroupsListVM);
            }
        }

        public string CurrentLocalTime
        {
            get
            {
                return this._currentLocalTime;
            }
            private set
            {
                this._currentLocalTime = value;
                this.RaisePropertyChanged(() => this.CurrentLocalTime);
            }
        }

        public string CurrentTimeZone
        {
            get
            {
                return _currentTimeZone;
            }
            private set
            {
                // The raw id is stored before the display name is computed, and CurrentUtcOffset
                // is raised here too because it is derived from _timezoneId.
                _timezoneId = value;
                _currentTimeZone = GetTimeZoneDisplayName(value);
                this.RaisePropertyChanged(() => this.CurrentTimeZone);
                this.RaisePropertyChanged(() => this.CurrentUtcOffset);
            }
        }

        public string CurrentUtcOffset
        {
            get
            {
                TimeSpan offset = TimeZoneOffsets.GetUtcOffset(_timezoneId);
                // The "hh" format drops the sign of a TimeSpan, so it is added by hand: an offset
                // of -5 hours gives "(UTC -05:00)", while +1 hour gives "(UTC 01:00)" with no plus
                // sign.
                string sign = (offset < TimeSpan.Zero) ? "-" : "";
                return $"(UTC {sign}{offset.ToString("hh\\:mm")})";
            }
        }

        public IEnumerable<string> Names
        {
            get
            {
                var keys = new List<string>(ZipCodeLookup.ZipCodes.Keys);

                // Moves "Austin, TX" to the top of the list when it is present; the other keys
                // keep their dictionary order.
                if (keys.Contains("Austin, TX"))
                {
                    keys.Remove("Austin, TX");
                    keys.Insert(0, "Austin, TX");
                }

                return keys;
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
                if (this._selectedName != value)
                {
                    this._selectedName = value;

                    // Only a non-null name enables saving; setting the name back to null leaves
                    // _enableSave unchanged.
                    if (this._selectedName != null)
                    {
                        this._enableSave = true;
                    }

                    this.RaisePropertyChanged(() => this.SelectedName);
                }
            }
        }

        public string CurrentCityState
        {
            get
            {
                return this._currentCityState;
            }
            set
            {
                if (this._currentCityState != value)
                {
                    this._currentCityState = value;
                    this.RaisePropertyChanged(() => this.CurrentCityState);
                }
            }
        }

        public ICommand SetSettingsCommand
        {
            get
            {
                return this._setSettingsCommand;
            }
        }

        public ICommand RemoveCommand
        {
            get
            {
                return this._removeCommand;
            }
        }

        #endregion

        #region Constructor

        public TimeTriggerSettingsViewModel(IMessenger messenger, IDialogService2 dialogService, Location location, ControlContext controlContext)
        {
            this._messenger = messenger;
            this._dialogService = dialogService;
            this._controlContext = controlContext;
            this._currentLocation = location;
        }

        /// <summary>
        /// Must complete before RefreshScenesAsync or either command is used, since both command
        /// fields and the tree are null until then.
        /// </summary>
        public async Task InitializeAsync()
        {
            this._setSettingsCommand = new RelayCommand(o => this.SetSettings(), o => this.CanExecuteSetSettings());
            this._removeCommand = new RelayCommand(o => this.Remove());
            // Obtain the TreeView list
            this._showGroupsListVM = await this._dialogService.ObtainTree();
            // Wire-up event
            this._showGroupsListVM.SelectionChanged += this.ShowGroupsListVM_SelectionChanged;
        }

        #endregion

        /// <summary>
        /// UpdateDetails runs first so the name, time zone and clock reflect the current Location
        /// before the tree is rebuilt.
        /// </summary>
        public async Task RefreshScenesAsync()
        {
            this.UpdateDetails();

            this.ShowGroupsListVM.CollapseAll();

            // Only scenes of type ShowEnable are listed, sorted by LogicalIdentifier; each one is
            // awaited in turn, so nodes are added in that order.
            var scenes = this._currentLocation.Scenes.Where(x => x.SceneType == Scene.SceneTypes.ShowEnable).OrderBy(x => x.LogicalIdentifier);
            foreach (var scene in scenes)
            {
                var command = new ControllerScene(this._messenger, scene, 6000u, null);
                this.ShowGroupsListVM.AddNode(await this._dialogService.UpdateScene(command, this.ShowGroupsListVM.RootNode));
            }

            this.RaisePropertyChanged(() => this.ShowGroupsListVM);
        }

        #region Property Changed

        public void Reset()
        {
        }

        protected virtual void OnSettingsChanged()
        {
            // The handler is copied to a local before the null check, so an unsubscribe between
            // the check and the call cannot leave a null delegate to invoke.
            Action handler = this._openParent;

            if (handler != null)
            {
                handler();
            }
        }

        public bool CanExecuteRemoveCommand
        {
            get
            {
                return this._canExecuteRemoveCommand;
            }
            set
            {
                this._canExecuteRemoveCommand = value;
                this.RaisePropertyChanged(() => this.CanExecuteRemoveCommand);
            }
        }

        #endregion

        #region Private Methods

        private string GetCurrentTime()
        {
            // The Tzdb indexer throws when the id is unknown, so _timezoneId must already hold a
            // valid id, which CurrentTimeZone sets.
            var dtz = DateTimeZoneProviders.Tzdb[_timezoneId];
            var now = SystemClock.Instance.GetCurrentInstant();
            var zonedNow = now.InZone(dtz);

            // Formats the zone's local time of day on a 12-hour clock with an AM/PM designator,
            // using the current culture because the provider is null.
            return zonedNow.TimeOfDay.ToString("hh:mm tt", null);
        }

        private string GetTimeZoneDisplayName(string locTimeZoneId)
        {
            // Both UTC aliases short-circuit to "UTC" before the Windows mapping lookup runs.
            if (new[] { "Etc/UTC", "Etc/UCT" }.Contains(locTimeZoneId, StringComparer.OrdinalIgnoreCase))
            {
                return @"UTC";
            }

            var source = TzdbDateTimeZoneSource.Default;
            // Collects every tz id whose canonical form equals the given id, so an alias and its
            // canonical zone both match a Windows mapping entry.
            var canonicalLocations = source.CanonicalIdMap.Where(x => x.Value.Equals(locTimeZoneId, StringComparison.OrdinalIgnoreCase)).Select(x => x.Key);
            var winMapZone = source.WindowsMapping.MapZones.FirstOrDefault(x => x.TzdbIds.Any(y => canonicalLocations.Contains(y)));

            // Returns null when no Windows zone maps to the id, which leaves CurrentTimeZone null.
            if (winMapZone == null)
            {
                return null;
            }

            var currentTimeZone = GetCurrentTimeZone(winMapZone.WindowsId, locTimeZoneId);

            return currentTimeZone;
        }

        private string GetCurrentTimeZone(string standardTime, string locTimeZoneId)
        {
            var timeZone = standardTime;
            var now = SystemClock.Instance.GetCurrentInstant();

            var dtz = DateTimeZoneProviders.Tzdb[locTimeZoneId];
            var zonedNow = new ZonedDateTime(now, dtz);

            // During daylight saving, a Windows "Standard" name is switched to "Daylight"; for
            // example, "Central Standard Time" becomes "Central Daylight Time". Names without
            // "Standard" are returned unchanged.
            if (zonedNow.IsDaylightSavingTime() && standardTime.Contains("Standard"))
            {
                timeZone = timeZone.Replace("Standard", "Daylight");
            }

            return timeZone;
        }

        private void UpdateDetails()
        {
            // Concatenation never yields null, so this also enables the save command on every
            // refresh.
            this.SelectedName = this._currentLocation.City + ", " + this._currentLocation.State;
            this.CurrentCityState = this.SelectedName;
            // Must precede GetCurrentTime, because that method reads the _timezoneId set by this
            // property.
            this.CurrentTimeZone = this._currentLocation.TimeZone;
            this.CurrentLocalTime = this.GetCurrentTime();
        }

        private bool CanExecuteSetSettings()
        {
            return this._enableSave;
        }

        private void SetSettings()
        {
            // An empty or null selection makes the command do nothing.
            if (!string.IsNullOrEmpty(this._selectedName))
            {
                // All lookup values are read before the Location is touched, so a lookup failure
                // leaves the Location unmodified.
                decimal latitude = ZipCodeLookup.GetLatitude(this._selectedName);
                decimal longitude = ZipCodeLookup.GetLongitude(this._selectedName);
                string timeZone = ZipCodeLookup.GetTimeZone(this._selectedName);
                string newCity = ZipCodeLookup.GetCity(this._selectedName);
                string newState = ZipCodeLookup.GetState(this._selectedName);

                try
                {
                    this._currentLocation.City = newCity;
                    this._currentLocation.State = newState;
                    this._currentLocation.Long = latitude;
                    this._currentLocation.Lat = longitude;
                    this._currentLocation.TimeZone = timeZone;

                    // Refreshes the display from the updated Location before listeners are told
                    // about the change.
                    this.UpdateDetails();
                    this.OnSettingsChanged();
                }
                catch
                {
                    throw;
                }
            }
        }

        private void ShowGroupsListVM_SelectionChanged()
        {
            var selectedNodes = this.ShowGroupsListVM.GetSelectedItems();
            var selectedShows = selectedNodes.Where(sn => sn is SceneTreeItem).Select(sn => sn as SceneTreeItem);
            // Removal is disabled when any selected scene item's entity still has shows; with
            // nothing selected, it is enabled.
            if (selectedShows.Count() > 0 && selectedShows.Any(x => x.Scene.Entity.Shows.Any()))
            {
                this.CanExecuteRemoveCommand = false;
            }
            else
            {
                this.CanExecuteRemoveCommand = true;
            }
        }

        private async Task Remove()
        {
            var selectedNodes = this.ShowGroupsListVM.GetSelectedItems();
            var selectedShows = selectedNodes.Where(sn => sn is SceneTreeItem).Select(sn => sn as SceneTreeItem);
            // Checks the same condition again at run time and also requires at least one selected
            // scene, because the command itself has no can-execute check.
            if (selectedShows.Count() > 0 && !selectedShows.Any(x => x.Scene.Entity.Shows.Any()))
            {
                var message = "Are you sure?";
                var description = "Selected show groups will be deleted.";
                var cancel = "Cancel";
                var confirm = "Delete";
                bool isBlocked = false;
                var dialog = await this._dialogService.ShowDialog(message, description, cancel, confirm, isBlocked);
                var result = await dialog.ConfirmAsync();
                // Nothing is deleted unless the user confirms; each confirmed entity is deleted
                // and its node is removed from the tree.
                if (result == ConfirmationResult.Confirmed)
                {
                    foreach (var show in selectedShows)
                    {
                        show.Scene.Entity.Delete();
                        this.ShowGroupsListVM.RemoveNode(show);
                    }
                }
            }
        }

        #endregion
    }
}
