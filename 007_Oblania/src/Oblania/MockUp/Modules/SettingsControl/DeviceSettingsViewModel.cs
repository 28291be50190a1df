/*
 * Backs a settings panel where the user picks a device category (sidebar mode), sees the matching
 * devices of one location, and edits option view models for the devices selected. InitializeAsync
 * builds an option set per mode into a dictionary. ApplySelectedModeAsync then pushes the starting
 * mode through SelectedSettingsMode, which parses it and calls ChangeSidebarMode to swap the
 * active option set, the filters and the device rows. Rows come from a device factory that reads
 * back the active visible options through SettingValuesForDevice. Each row's StateChanged is wired
 * to UpdateSelectedDevices, which keeps SelectAll in step and refreshes the active options.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data.Entities;
using Oblania.Data.Services;
using Oblania.MockUp.Enums;
using LampKind = Oblania.Data.Entities.LampType;

namespace Oblania.MockUp.Modules.SettingsControl
{
	public class DeviceSettingsViewModel: ViewModelBase, DeviceCollection, IViewModel
	{
		#region Properties

		private IMessenger _messenger;

		public bool IsShowingGlobal
		{
			get { return _isShowingGlobal; }
			set
			{
				_isShowingGlobal = value;
				RaisePropertyChanged(() => IsShowingGlobal);
			}
		}

		public bool HasDeviceFilters
		{
			get { return _hasDeviceFilters; }
			set
			{
				_hasDeviceFilters = value;
				RaisePropertyChanged(() => HasDeviceFilters);
			}
		}

		public IEnumerable<DeviceItem> Devices
		{
			get { return _devices; }
			set
			{
				_devices = value;
				RaisePropertyChanged(() => Devices);
			}
		}

		public IEnumerable<string> SettingsModes
		{
			get { return _settingsModes; }
			set
			{
				_settingsModes = value;
				RaisePropertyChanged(() => SettingsModes);
			}
		}

		public string SelectedSettingsMode
		{
			get { return _selectedSettingsMode; }
			set
			{
				_selectedSettingsMode = value;
				RaisePropertyChanged(() => SelectedSettingsMode);

				// The string must be a SidebarMode member name; Enum.Parse throws
				// ArgumentException for any other name and ArgumentNullException for null.
				var mode = (SidebarMode) Enum.Parse(typeof (SidebarMode), value);
				ChangeSidebarMode(mode);
			}
		}

		public IEnumerable<string> Filters
		{
			get { return _filters; }
			set
			{
				_filters = value;
				RaisePropertyChanged(() => Filters);
			}
		}

		public string SelectedFilter
		{
			get { return _selectedFilter; }
			set
			{
				_selectedFilter = value;
				RaisePropertyChanged(() => SelectedFilter);

				// The backing field is cleared directly rather than through SelectAll, so the
				// setter's mark-all loop does not run over rows that are about to be replaced.
				_selectAll = false;
				RaisePropertyChanged(() => SelectAll);

				// Only the Lamps branch of the rebuild reads SelectedFilter.
				UpdateDevicesFromFilterSelection();
			}
		}

		public bool SelectAll
		{
			get { return _selectAll; }
			set
			{
				_selectAll = value;
				RaisePropertyChanged(() => SelectAll);

				// Each branch sets every row's flag, then calls UpdateSelectedDevices once, which
				// recomputes _selectAll from the rows; with no rows, setting false still ends as
				// true because 0 == 0.
				if (_selectAll)
				{
					MarkAllDevicesAsSelected();
				}
				else
				{
					MarkAllDevicesAsNotSelected();
				}
			}
		}

		public string SettingsTitle
		{
			get { return _settingsTitle; }
			set
			{
				_settingsTitle = value;
				RaisePropertyChanged(() => SettingsTitle);
			}
		}

		/// <summary>
		/// Settings is the active mode's option set and is null until ChangeSidebarMode first finds
		/// the mode in _settings; GlobalSettings holds the broadcast acknowledgement option, kept
		/// apart from _settings[SidebarMode.Global].
		/// </summary>
		public IEnumerable<IOptionViewModel> Settings { get { return _settingsForMode; } }
		public IEnumerable<IOptionViewModel> GlobalSettings { get { return _globalSettings; } }

		#endregion

		private readonly IDialogService2 _dialogService;
		private SidebarMode _sidebarMode;
		private readonly Location _location;
		private readonly IInstallationDetailCommands _detailCommands;
		private readonly AppContext _appContext;
		private readonly SettingOptionFactory _providerCache;
		private readonly DeviceFactoryBase _deviceProvider;

		public DeviceSettingsViewModel(IMessenger messenger, IDialogService2 dialogService,
			Location location, IInstallationDetailCommands detailCommands, AppContext appContext, IPersistenceService persistenceService)
		{
			_messenger = messenger;

			_dialogService = dialogService;
			_location = location;

			_detailCommands = detailCommands;
			_appContext = appContext;

			_settings = new Dictionary<SidebarMode, HashSet<IOptionViewModel>>();
			_filtersForMode = new Dictionary<SidebarMode, IEnumerable<string>>();
			_devices = new List<DeviceItem>();
			// The location factory gets this instance itself, and the device factory gets
			// SettingValuesForDevice so each row can read back the active option values; no option
			// or row exists until InitializeAsync and a mode change.
			_providerCache = new LocationViewModelFactory(this, _detailCommands, _location, _appContext, _messenger, persistenceService);
			_deviceProvider = new DeviceViewModelFactory(_appContext, SettingValuesForDevice);
		}

		/// <summary>
		/// Must run before ApplySelectedModeAsync and only once per instance: each setup method
		/// adds its mode to _settings with Dictionary.Add, which throws ArgumentException on a key
		/// already present. The body has no await, so it completes synchronously.
		/// </summary>
		public async Task InitializeAsync()
		{
			SetupLampSettings();
			SetupKeypadSettings();
			SetupSatelliteSettings();
			SetupHubSettings();
			SetupGlobalSettings();

			// Only the mode is recorded; nothing is raised and no list is built until
			// ApplySelectedModeAsync.
			this._sidebarMode = SidebarMode.Lamps;
			// Only Lamps and Hubs are offered in the picker, although Keypads, Satellites and
			// Global also get option sets.
			SettingsModes = new List<string>(){Enum.GetName(typeof (SidebarMode), SidebarMode.Lamps), Enum.GetName(typeof (SidebarMode), SidebarMode.Hubs)};
		}

		public async Task ApplySelectedModeAsync()
		{
			// Assigning the name runs the SelectedSettingsMode setter, which calls
			// ChangeSidebarMode, so _settingsForMode is set before the line voltage check reads
			// it.
			SelectedSettingsMode = Enum.GetName(typeof (SidebarMode), _sidebarMode);
			HideOrShowLineVoltageSetting();
		}

		public void ResetState()
		{
		}

		public override void Cleanup()
		{
			base.Cleanup();
		}

		/// <summary>
		/// Refers to one of the sets in _settings, so visibility changes made through it remain
		/// when the mode is left and entered again.
		/// </summary>
		private HashSet<IOptionViewModel> _settingsForMode;
		private HashSet<IOptionViewModel> _globalSettings;
		private Dictionary<SidebarMode, HashSet<IOptionViewModel>> _settings;
		private Dictionary<SidebarMode, IEnumerable<string>> _filtersForMode;
		private IEnumerable<DeviceItem> _devices;
		private IEnumerable<string> _settingsModes;
		private IEnumerable<string> _filters;
		private bool _hasDeviceFilters;
		private bool _isShowingGlobal;
		private string _selectedSettingsMode;
		private bool _selectAll;
		private string _selectedFilter;
		private string _settingsTitle;

		/// <summary>
		/// SelectedOption is set to the first entry of each list, so list order decides the
		/// default: true for the emergency and restore options, PirMode1 for the PIR option.
		/// </summary>
		private void SetupLampSettings()
		{
			var settings = new HashSet<IOptionViewModel>();

			// The emergency mode option is left out for OblaniaWithHomeworksQS locations.
			if (_location.CompatibilityType != LocationMetaData.CompatibilityTypes.OblaniaWithHomeworksQS)
			{
				var blackLedTemperature = _providerCache.CreateSettings();

				var blackLedTemperatureOptions = new List<EmergencyModeOption>
				{
					new EmergencyModeOption(true),
					new EmergencyModeOption(false)
				};

				blackLedTemperature.Options = blackLedTemperatureOptions;
				blackLedTemperature.SelectedOption = blackLedTemperatureOptions.First();
				blackLedTemperature.IsVisible = true;

				settings.Add(blackLedTemperature);
			}

			var pirSensor = _providerCache.CreateScenes();

			var pirSensorOptions = new List<TriacModeOption>
			{
				new TriacModeOption(LampMode.PirMode1),
				new TriacModeOption(LampMode.PirMode2),
				new TriacModeOption(LampMode.PirMode3a),
				new TriacModeOption(LampMode.PirMode3b)
			};

			pirSensor.Options = pirSensorOptions;
			pirSensor.SelectedOption = pirSensorOptions.First();
			// Hidden options are skipped by SettingValuesForDevice, so this one adds nothing to a
			// lamp row's values.
			pirSensor.IsVisible = false;

			settings.Add(pirSensor);

			var operationModeSetting = _providerCache.CreateSchedule();

			var operationModeSettingOptions = new List<RestoreStateOption>
			{
				new RestoreStateOption(true),
				new RestoreStateOption(false)
			};

			operationModeSetting.Options = operationModeSettingOptions;
			operationModeSetting.SelectedOption = operationModeSettingOptions.First();
			operationModeSetting.IsVisible = true;

			settings.Add(operationModeSetting);

			_settings.Add(SidebarMode.Lamps, settings);

			// This call gives Lamps the only entry in _filtersForMode, which is why
			// HasDeviceFilters is true for Lamps alone.
			FetchFilters();
		}

		/// <summary>
		/// Rebuilds the lamp filter list: "All" first, then one entry per OrgGroups name in order,
		/// so groups A and B give All, A, B.
		/// </summary>
		private void FetchFilters()
		{
			var filters = new List<string>();
			filters.Add("All");
			foreach (var group in _location.OrgGroups)
			{
				filters.Add(group.Name);
			}
			_filtersForMode[SidebarMode.Lamps] = filters;
		}

		/// <summary>
		/// Keypads and Satellites get empty option sets, so Settings is empty in those modes while
		/// their device rows are still listed.
		/// </summary>
		private void SetupKeypadSettings()
		{
			var settings = new HashSet<IOptionViewModel>();

			_settings.Add(SidebarMode.Keypads, settings);
		}

		private void SetupSatelliteSettings()
		{
			var settings = new HashSet<IOptionViewModel>();

			_settings.Add(SidebarMode.Satellites, settings);
		}

		private void SetupHubSettings()
		{
			var settings = new HashSet<IOptionViewModel>();

			var srrs = _providerCache.CreateDeviceList();

			var srrOptions = new List<IpModeOption>
			{
				new IpModeOption(true),
				new IpModeOption(false)
			};

			srrs.Options = srrOptions;
			srrs.SelectedOption = srrOptions.First();
			srrs.IsVisible = true;

			settings.Add(srrs);

			var cobl = _providerCache.CreateLocationItems();

			var coblOptions = new List<ApiAuthOption>
			{
				new ApiAuthOption(true),
				new ApiAuthOption(false)
			};

			cobl.Options = coblOptions;
			cobl.SelectedOption = coblOptions.First();
			cobl.IsVisible = true;

			settings.Add(cobl);

			_settings.Add(SidebarMode.Hubs, settings);
		}

		private void SetupGlobalSettings()
		{
			var settings = new HashSet<IOptionViewModel>();

			// The local set stays empty and is what Settings shows in Global mode; the broadcast
			// acknowledgement option lives only in _globalSettings, shown while IsShowingGlobal is
			// true.
			_globalSettings = new HashSet<IOptionViewModel>();

			IOptionViewModel broadcastAckSettings = _providerCache.CreateMap();

			var broadcastAckOptions = new List<BroadcastAckOption>
			{
				new BroadcastAckOption(BroadcastAckSetting.Enabled),
				new BroadcastAckOption(BroadcastAckSetting.Disabled),
			};

			broadcastAckSettings.Options = broadcastAckOptions;
			// Picks the option whose AckValue equals the location's value as an int; if none
			// matches, the selection is null.
			broadcastAckSettings.SelectedOption =
				broadcastAckOptions.FirstOrDefault(o => o.AckValue == (int) _location.BroadcastAckEnabled);

			_globalSettings.Add(broadcastAckSettings);

			_settings.Add(SidebarMode.Global, settings);
		}

		/// <summary>
		/// A mode missing from _settings keeps the previous mode's option set in Settings, while
		/// the mode and rows still change.
		/// </summary>
		private void ChangeSidebarMode(SidebarMode mode)
		{
			_sidebarMode = mode;

			if (_settings.ContainsKey(_sidebarMode))
			{
				_settingsForMode = _settings[_sidebarMode];

				RaisePropertyChanged(() => Settings);
			}

			if (_filtersForMode.ContainsKey(_sidebarMode))
			{
				// Fetched again so groups added to the location since setup appear; only Lamps has
				// an entry, so only Lamps reaches this branch.
				FetchFilters();

				Filters = _filtersForMode[_sidebarMode];
				// Writing the field instead of the property keeps the setter from rebuilding the
				// rows here, leaving one rebuild at the end; the first filter is "All" because
				// FetchFilters adds it first.
				_selectedFilter = Filters.First();

				RaisePropertyChanged(() => SelectedFilter);

				HasDeviceFilters = true;
			}
			else
			{
				// Filters keeps its last contents; only HasDeviceFilters changes.
				HasDeviceFilters = false;
			}

			UpdateDevicesFromFilterSelection();
		}

		private void UpdateDevicesFromFilterSelection()
		{
			// Interfaces, TimeTriggers and any unlisted mode leave Devices, the title and
			// IsShowingGlobal as they were.
			switch (_sidebarMode)
			{
				case SidebarMode.Lamps:
					IsShowingGlobal = false;
					SettingsTitle = "Modify Lamp Settings";
					UpdateLampsFromFilterSelection();
					break;

				case SidebarMode.Keypads:
					IsShowingGlobal = false;
					SettingsTitle = "Modify Keypad Settings";
					UpdateKeypadsFromFilterSelection();
					break;

				case SidebarMode.Satellites:
					IsShowingGlobal = false;
					SettingsTitle = "Modify Satellite Settings";
					UpdateSatellitesFromFilterSelection();
					break;

				case SidebarMode.Hubs:
					IsShowingGlobal = false;
					SettingsTitle = "Modify Hub Settings";
					UpdateHubsFromFilterSelection();
					break;

				case SidebarMode.Global:
					IsShowingGlobal = true;
					SettingsTitle = "Modify Global Settings";
					UpdateGlobalFromFilterSelection();
					break;

				case SidebarMode.Interfaces:
				case SidebarMode.TimeTriggers:
					break;
			}
		}

		private void UpdateLampsFromFilterSelection()
		{
			// Listeners come off the old rows first so rows dropped from the list no longer call
			// UpdateSelectedDevices.
			RemoveListenersFromDevices();

			var devices = new List<DeviceItem>();

			if (SelectedFilter == "All")
			{
				AddLocationDevicesToDeviceDisplayItems(devices);
			}
			else
			{
				// The filter name is matched against _location.Groups, taking the first group on
				// duplicate names; no match leaves the list empty.
				var match = _location.Groups.Where(g => g.Name == SelectedFilter).FirstOrDefault();

				if (match != null)
				{
					//This keeps track of the satellites we process so we don't encounter and add a satellite twice
					var processed = new List<Satellite>();

					foreach (var lamp in match.DescendantEmitters.Select(e => e.Lamp))
					{
						// DALI and legacy DALI lamps each get a row; any other lamp stands for its
						// satellite, so only the first met per satellite gets one: lamps L1 and L2
						// on satellite S plus DALI lamp D give rows L1 and D.
						if (lamp.LampType == LampKind.DALI || lamp.LampType == LampKind.DALILegacy)
						{
							var item = _deviceProvider.CreateLamp(lamp);
							item.StateChanged += UpdateSelectedDevices;

							devices.Add(item);
						}
						else if (!processed.Contains(lamp.Satellite))
						{
							processed.Add(lamp.Satellite);

							var item = _deviceProvider.CreateLamp(lamp);
							item.StateChanged += UpdateSelectedDevices;

							devices.Add(item);
						}
					}
				}
			}

			Devices = devices;
		}

		private void UpdateKeypadsFromFilterSelection()
		{
			RemoveListenersFromDevices();

			var devices = new List<DeviceItem>();

			AddControllersToDeviceDisplayItems(devices);

			Devices = devices;
		}

		private void UpdateSatellitesFromFilterSelection()
		{
			RemoveListenersFromDevices();

			var devices = new List<DeviceItem>();

			AddSatellitesToDeviceDisplayItems(devices);

			Devices = devices;
		}

		private void UpdateHubsFromFilterSelection()
		{
			RemoveListenersFromDevices();

			var devices = new List<DeviceItem>();

			AddN4sToDeviceDisplayItems(devices);

			Devices = devices;
		}

		private void UpdateGlobalFromFilterSelection()
		{
			RemoveListenersFromDevices();

			var devices = new List<DeviceItem>();
			Devices = devices;

			// SetupGlobalSettings adds exactly one option, so First gets the broadcast
			// acknowledgement option, whose selection is matched again against the location's
			// current value.
			var setting = GlobalSettings.First();
			setting.SelectedOption =
				setting.Options.FirstOrDefault(o => o.AckValue == (int) _location.BroadcastAckEnabled);
		}

		/// <summary>
		/// All DALI and legacy DALI lamps come first, one row each; then each satellite with at
		/// least one provisioned lamp gets a row for its first lamp, so First never runs on an
		/// empty list.
		/// </summary>
		private void AddLocationDevicesToDeviceDisplayItems(List<DeviceItem> deviceDisplayItems)
		{
			foreach (var device in
				from device in this._location.ProvisionedDevices
				where device is Lamp && (((Lamp)device).LampType == LampKind.DALI || ((Lamp)device).LampType == LampKind.DALILegacy)
				select device)
			{
				var item = this._deviceProvider.CreateLamp((Lamp)device);
				item.StateChanged += UpdateSelectedDevices;
				deviceDisplayItems.Add(item);
			}

			foreach (Satellite satellite in
				from device in this._location.ProvisionedDevices
				where device is Satellite && ((Satellite)device).ProvisionedLamps.Any()
				select device)
			{
				var item = this._deviceProvider.CreateLamp(satellite.ProvisionedLamps.First());
				item.StateChanged += UpdateSelectedDevices;
				deviceDisplayItems.Add(item);
			}
		}

		private void AddControllersToDeviceDisplayItems(List<DeviceItem> deviceDisplayItems)
		{
			foreach (var device in
				from device in this._location.ProvisionedDevices
				where device.DeviceType == Oblania.Controller.Controller.DeviceTypes.Controller
				select device)
			{
				// Devices are picked by DeviceType and then cast, so any device reporting the
				// Controller type must be a Keypad or the cast throws InvalidCastException.
				var item = this._deviceProvider.CreateKeypad((Keypad) device);
				item.StateChanged += UpdateSelectedDevices;
				deviceDisplayItems.Add(item);
			}
		}

		private void AddSatellitesToDeviceDisplayItems(List<DeviceItem> deviceDisplayItems)
		{
			foreach (var device in
				from device in this._location.ProvisionedDevices
				where device.DeviceType == Oblania.Controller.Controller.DeviceTypes.Satellite
				select device)
			{
				var item = this._deviceProvider.CreateSatellite((Satellite) device);
				item.StateChanged += UpdateSelectedDevices;
				deviceDisplayItems.Add(item);
			}
		}

		private void AddN4sToDeviceDisplayItems(List<DeviceItem> deviceDisplayItems)
		{
			foreach (var device in
				from device in this._location.ProvisionedDevices
				where device.DeviceType == Oblania.Controller.Controller.DeviceTypes.SatelliteCloud
				select device)
			{
				var item = this._deviceProvider.CreateSatelliteCloud((SatelliteCloud) device);
				item.StateChanged += UpdateSelectedDevices;
				deviceDisplayItems.Add(item);
			}
		}

		private void RemoveListenersFromDevices()
		{
			// Devices starts as an empty list, but the public setter accepts null.
			if (Devices != null)
			{
				foreach (var device in Devices)
				{
					device.StateChanged -= UpdateSelectedDevices;
				}
			}
		}

		private void MarkAllDevicesAsSelected()
		{
			foreach (var deviceSettingsItemViewModel in Devices)
			{
				deviceSettingsItemViewModel.SetSelected(true);
			}

			// One recompute after the loop sets _selectAll and refreshes the options once for the
			// whole batch.
			UpdateSelectedDevices();
		}

		private void MarkAllDevicesAsNotSelected()
		{
			foreach (var deviceSettingsItemViewModel in Devices)
			{
				deviceSettingsItemViewModel.SetSelected(false);
			}

			UpdateSelectedDevices();
		}

		private void UpdateSelectedDevices()
		{
			var selectedDevices = this.Devices.Where(d => d.IsSelected);

			// Writes the field, not SelectAll, so the setter does not mark every row again; 3 rows
			// with 2 selected give false, no rows give true. Every option of the active mode is
			// then refreshed.
			this._selectAll = Devices.Count() == selectedDevices.Count();

			RaisePropertyChanged(() => SelectAll);

			foreach (var setting in this.Settings)
			{
				setting.Refresh();
			}
		}

		/// <summary>
		/// The source is the set active when this is called, while IsVisible and each value are
		/// read when the result is enumerated.
		/// </summary>
		private IEnumerable<string> SettingValuesForDevice(Device d)
		{
			return from setting in this._settingsForMode
				where setting.IsVisible
				select setting.GetCurrentValueAsJson(d);
		}

		private void HideOrShowLineVoltageSetting()
		{
			// Matches the exact runtime type, so a subclass is not found; runs only from
			// ApplySelectedModeAsync, on the mode active then, and does nothing if that set lacks
			// the option.
			var lineVoltageSetting = this._settingsForMode.Where(s => s.GetType() == typeof (LineVoltageViewModel)).FirstOrDefault();
			if (lineVoltageSetting != null)
			{
				var shouldShow = LocationRules.DoesHubSupportBroadcastAckSetting(this._location);
				lineVoltageSetting.IsVisible = shouldShow;
			}
		}
	}
}
