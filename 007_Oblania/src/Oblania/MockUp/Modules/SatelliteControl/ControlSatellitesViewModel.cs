/*
 * A view model for a device control screen. The user picks a device from a filterable tree, and
 * the model shows one of four setup pages (DMX input, analog IO, dimmer or telnet), chosen by what
 * the device and location support. It then publishes that page's setup, or the whole location,
 * through the publishing service. InitializeAsync must run first: it builds the color director,
 * the pages, the commands and the device list, and subscribes to device messages. After that,
 * Activate and Deactivate bracket each showing of the screen, caching location data and
 * registering for DMX trigger and start messages. The file ends with factory interface members and
 * extension methods that map the names the view model calls onto the factory's own methods.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data.Entities;
using Oblania.Data.Services;
using Oblania.MockUp.Common;
using Oblania.MockUp.Modules.Common;
using Oblania.MockUp.Modules.LampControl;
using Oblania.MockUp.Modules.SatelliteControl.AnalogIO;
using Oblania.MockUp.Modules.SatelliteControl.DimmerConfig;
using Oblania.MockUp.Modules.SatelliteControl.DmxInput;
using Oblania.MockUp.Modules.SatelliteControl.Telnet;

namespace Oblania.MockUp.Modules.SatelliteControl
{
    public partial class ControlSatellitesViewModel : EmptyViewModel, IViewModel
	{
		#region Private Variables

		/// <summary>
		/// All command fields stay null until InitializeAsync assigns them; the matching properties
		/// only return them.
		/// </summary>
		private ICommand eraseButtonCommand;
		private ICommand switchToDmxInputCommand;
		private ICommand switchToAnalogIoCommand;
		private ICommand switchToDimmerCommand;
		private ICommand switchToTelnetCommand;

		/// <summary>
		/// Used to register and unregister message handlers, to send error dialogs and exceptions,
		/// and is passed on to the setup pages.
		/// </summary>
		private IMessenger messenger;
		private readonly IDialogService2 setupViewModelFactory;
		/// <summary>
		/// Shared with the DMX and analog IO pages; SelectDeviceAsync sets its device, and
		/// RefreshContext refreshes it on each Activate.
		/// </summary>
		private readonly ControlContext satelliteService;
		/// <summary>
		/// Supplies provisioned devices, free logical address counts, group caches and trigger
		/// associations for every page.
		/// </summary>
		private readonly Location location;
		private readonly IInstallationDetailCommands publishingService;
		private readonly IPersistenceService persistenceService;
		private readonly AppContext appContext;
		/// <summary>
		/// Guards Activate and Deactivate so that each runs its registrations at most once per
		/// showing.
		/// </summary>
		private bool isActivated;

		private bool isReady;
		/// <summary>
		/// Together with isLampControlVisible, this decides colorDirector.AllowLampUpdates, which
		/// is true only when both flags are true.
		/// </summary>
		private bool isLampControlEnabled;
		private bool isLampControlVisible;
		private bool isAnalogIoBlocked;

		/// <summary>
		/// Recomputed from the selected device each time ConfigureAvailableModes runs; all four
		/// start as false on each run.
		/// </summary>
		private bool dmxInputIsAvailable;
		private bool analogIoIsAvailable;
		private bool dimmerIsAvailable;
		private bool telnetIsAvailable;

		/// <summary>
		/// ConfigureAvailableModes sets at most one of these to true; Activate reads them to
		/// restore a page after a Deactivate.
		/// </summary>
		private bool dmxInputIsSelected;
		private bool analogIoIsSelected;
		private bool dimmerIsSelected;
		private bool telnetIsSelected;

		private bool showMasterModeWarning;
		private bool showWirelessWarning;
		private bool canPublish;
		private bool showPublishButton;
		/// <summary>
		/// Null until a page sets it; the PublishButtonText getter then returns a fallback text
		/// instead.
		/// </summary>
		private string publishButtonText;

		private string dmxErrorMessage;
		private string analogIoErrorMessage;

		private ColorDirectorViewModel colorDirector;
		private Device selectedDevice;
		private FilterableTreeViewModel listViewModel;
		private bool itemSelected;
		/// <summary>
		/// These public fields are also returned by PublishCommand and PublishAllCommand, and are
		/// assigned in InitializeAsync.
		/// </summary>
		public ICommand publishCommand;
		public ICommand publishAllCommand;
		/// <summary>
		/// Reset to Unknown on both Activate and Deactivate.
		/// </summary>
		private PublishStatus connectionStatus;
		/// <summary>
		/// Set by start messages and by DMX trigger changes, cleared on Activate, and read through
		/// NeedsRefresh.
		/// </summary>
		private bool needsRefresh;
		/// <summary>
		/// Holds one of the four page fields or null; other methods compare it by identity to those
		/// fields to learn which page is shown.
		/// </summary>
		private ViewModelBase currentViewModel;
		private SetupAnalogIoViewModel analogIoViewModel;
		private SetupDmxInputViewModel dmxInputViewModel;
		private SetupDimmerViewModel dimmerViewModel;
		private SetupTelnetViewModel telnetViewModel;
		private bool showLogicalAddressError;
		private bool showLocationTypeError;

		/// <summary>
		/// Selects the devices that get a node in the list during InitializeAsync; OnDeviceChanged
		/// applies the same HasThirdPartyIO test inline.
		/// </summary>
		private static Func<Device, bool> thirdPartyIoFilter = (Device d) => d.HasThirdPartyIO;

		#endregion Private Variables

		#region Events

		/// <summary>
		/// Raised by the PublishButtonText setter after its property change notification.
		/// </summary>
		public event Action PublishTextChanged;

		/// <summary>
		/// Raised by the ItemSelected setter with the new value, on every assignment, even when the
		/// value is unchanged.
		/// </summary>
		public event Action<bool> ItemSelectedChanged;

		#endregion Events

		#region Consructors

		/// <summary>
		/// Leaves every injected field null.
		/// </summary>
		public ControlSatellitesViewModel()
		{
		}

		/// <summary>
		/// Only stores the dependencies; no page, command or list exists until InitializeAsync has
		/// run.
		/// </summary>
		public ControlSatellitesViewModel(IMessenger messenger, IDialogService2 setupViewModelFactory, Location location, ControlContext satelliteService, IInstallationDetailCommands publishingService, AppContext appContext, IPersistenceService persistenceService)
		{
			this.location = location;
			this.messenger = messenger;
			this.setupViewModelFactory = setupViewModelFactory;
			this.satelliteService = satelliteService;
			this.publishingService = publishingService;
			this.persistenceService = persistenceService;
			this.appContext = appContext;
		}

		#endregion Constructors

		#region Public Methods

		/// <summary>
		/// Sets up the view model so that it is ready to be shown to the user.
		/// </summary>
		public async Task InitializeAsync()
		{
			// Created first because the analog IO page receives it, and because the lamp control
			// setters dereference it.
			colorDirector = await setupViewModelFactory.CreateColorDirector(location, satelliteService, ColorDirectorViewModel.ColorDirectorModes.Room, appContext, true);

			// Each page receives this view model so it can reach back to the screen.
			dmxInputViewModel = await setupViewModelFactory.CreateSetupDmxInputView(messenger, satelliteService, setupViewModelFactory, this, location);

			analogIoViewModel = await setupViewModelFactory.CreateSetupAnalogIoView(messenger, satelliteService, setupViewModelFactory, this, location, colorDirector);

			dimmerViewModel = await setupViewModelFactory.CreateSetupDimmerView(messenger, setupViewModelFactory, appContext);

			telnetViewModel = await setupViewModelFactory.CreateSetupTelnetView(messenger, setupViewModelFactory, appContext, location);

			eraseButtonCommand = new RelayCommand(ExecuteEraseButtons);
			publishCommand = new RelayCommand(ExecutePublish);
			publishAllCommand = new RelayCommand(ExecutePublishAll);
			switchToDmxInputCommand = new RelayCommand(ExecuteSwitchToDmxInput);
			switchToAnalogIoCommand = new RelayCommand(ExecuteSwitchToAnalogIo);
			switchToDimmerCommand = new RelayCommand(ExecuteSwitchToDimmer);
			switchToTelnetCommand = new RelayCommand(ExecuteSwitchToTelnet);

			// The list must exist before the node loop below and before the SelectionChanged
			// subscription.
			listViewModel = await setupViewModelFactory.CreateDeviceListViewModel();

			// Each third-party IO device's node is added to the list in a fire-and-forget way; the
			// loop does not wait for them to finish.
			foreach (var d in location.ProvisionedDevices.Where(thirdPartyIoFilter))
				AddDeviceNodeAsync(d);

			listViewModel.SelectionChanged += RefreshSelectionAsync;

			// DeviceAddedMessage is handled by OnDeviceChanged and DeviceRemovedMessage by
			// OnDeviceAdded; each handler's body matches the message it actually receives.
			messenger.Register<MessageDefinitions.DeviceAddedMessage>(this, OnDeviceChanged);
			messenger.Register<MessageDefinitions.DeviceRemovedMessage>(this, OnDeviceAdded);
			messenger.Register<MessageDefinitions.DeviceUpdatedMessage>(this, OnDeviceUpdated);

			// Set only after every page, command and subscription is in place.
			IsReady = true;
		}

		/// <summary>
		/// Cleans up the view model to release event listeners and the like when it is no longer shown to the user.
		/// </summary>
		public override void Cleanup()
		{
			// Deactivate runs first so the activation-time registrations are dropped; it returns
			// at once if the screen is not active.
			Deactivate();
			messenger.Unregister<MessageDefinitions.DeviceAddedMessage>(this, OnDeviceChanged);
			messenger.Unregister<MessageDefinitions.DeviceRemovedMessage>(this, OnDeviceAdded);
			messenger.Unregister<MessageDefinitions.DeviceUpdatedMessage>(this, OnDeviceUpdated);
			base.Cleanup();
		}

		/// <summary>
		/// Has no field of its own; change notifications for it come from the SelectedDevice setter
		/// and from the null branch of SelectDeviceAsync.
		/// </summary>
		public bool HasSelectedDevice
		{
			get
			{
				return selectedDevice != null;
			}
		}

		public bool ShowMasterModeWarning
		{
			get
			{
				return showMasterModeWarning;
			}
			set
			{
				showMasterModeWarning = value;
				RaisePropertyChanged(() => ShowMasterModeWarning);
			}
		}

		public bool ShowWirelessWarning
		{
			get
			{
				return showWirelessWarning;
			}
			set
			{
				showWirelessWarning = value;
				RaisePropertyChanged(() => ShowWirelessWarning);
			}
		}

		/// <summary>
		/// When no page has set a text yet, the getter shows a fixed unavailable text instead of
		/// null.
		/// </summary>
		public string PublishButtonText
		{
			get
			{
				if (publishButtonText != null)
				{
					return publishButtonText;
				}

				return "Publish Unavailable";
			}
			set
			{
				publishButtonText = value;
				RaisePropertyChanged(() => PublishButtonText);
				// Order is bindings, then the PublishTextChanged event, then CanPublish; setting
				// any text, including null, turns publishing back on.
				NotifyPublishTextChanged();
				CanPublish = true;
			}
		}

		/// <summary>
		/// Unlike most properties here, this setter raises no change notification, so a view only
		/// picks up a new value when it reads the property again.
		/// </summary>
		public bool CanPublish
		{
			get
			{
				return canPublish;
			}
			set
			{
				canPublish = value;
			}
		}

		public bool ShowPublishButton
		{
			get
			{
				return showPublishButton;
			}
			set
			{
				showPublishButton = value;
			}
		}

		/// <summary>
		/// The view model for the list of devices available for control.
		/// </summary>
		public FilterableTreeViewModel ListViewModel
		{
			get
			{
				return listViewModel;
			}
		}

		/// <summary>
		/// This property indicates whether an item in the list view is selected
		/// </summary>
		public bool ItemSelected
		{
			get
			{
				return itemSelected;
			}
			set
			{
				// The event is raised before PropertyChanged, so event listeners see the new value
				// first.
				itemSelected = value;
				RaiseItemSelectedChanged(itemSelected);
				RaisePropertyChanged(() => ItemSelected);
			}
		}

		/// <summary>
		/// Uses the DMX and analog IO pages, so InitializeAsync must have finished before it is
		/// called. A second call while active does nothing.
		/// </summary>
		public virtual void Activate()
		{
			if (isActivated)
				return;

			isActivated = true;
			needsRefresh = false;
			// Group and location caches are filled before the context refresh and before any page
			// becomes visible.
			CacheLocationData();
			RefreshContext();
			ConnectionStatus = PublishStatus.Unknown;
			analogIoViewModel.SubscribeEvents();
			dmxInputViewModel.AttachSatelliteListener();
			messenger.Register<MessageDefinitions.DmxTriggerSetMessage>(this, OnDmxTriggerAdded);
			messenger.Register<MessageDefinitions.DmxTriggerClearedMessage>(this, OnDmxTriggerRemoved);
			messenger.Register<MessageDefinitions.StartMessage>(this, OnStart);

			// After Deactivate the page is null, so it is chosen again from the selected flags
			// left by the last ConfigureAvailableModes run.
			if (CurrentViewModel == null)
			{
				if (DmxInputIsSelected)
				{
					CurrentViewModel = dmxInputViewModel;
				}
				else if (AnalogIOIsSelected)
				{
					CurrentViewModel = analogIoViewModel;
					// For example, if analog IO was selected and the device is now null or
					// unprovisioned, the page is shown with its fixtures cleared.
					if (SelectedDevice == null || !SelectedDevice.IsProvisioned)
					{
						analogIoViewModel.ClearFixtures();
					}
				}
				else if (DimmerIsSelected)
				{
					CurrentViewModel = dimmerViewModel;
				}
				else if (TelnetIsSelected)
				{
					CurrentViewModel = telnetViewModel;
				}
			}
		}

		public void Deactivate()
		{
			if (!isActivated)
				return;

			ClearCaches();
			ConnectionStatus = PublishStatus.Unknown;
			// Must run before the page is cleared below, because UnloadAnalogIoIfCurrent saves
			// only while the analog IO page is current.
			UnloadAnalogIoIfCurrent();
			dmxInputViewModel.DetachSatelliteListener();
			analogIoViewModel.UnsubscribeEvents();
			CurrentViewModel = null;
			messenger.Unregister<MessageDefinitions.DmxTriggerSetMessage>(this, OnDmxTriggerAdded);
			messenger.Unregister<MessageDefinitions.DmxTriggerClearedMessage>(this, OnDmxTriggerRemoved);
			messenger.Unregister<MessageDefinitions.StartMessage>(this, OnStart);
			isActivated = false;
		}

		/// <summary>
		/// Does nothing while inactive. Otherwise it saves the old page, switches the device,
		/// reconfigures the modes and then refreshes the new page.
		/// </summary>
		public async Task SelectDeviceAsync(Device device)
		{
			if (!isActivated)
				return;

			if (device == null)
			{
				// Clears the field directly, bypassing the setter, so only HasSelectedDevice is
				// announced; the current page and flags stay as they were.
				selectedDevice = null;
				RaisePropertyChanged(() => HasSelectedDevice);
				return;
			}

			// Saves analog IO edits for the previous device before SelectedDevice changes.
			UnloadAnalogIoIfCurrent();
			SelectedDevice = device;
			// The context must hold the new device before ConfigureAvailableModes, because the
			// analog IO availability check reads satelliteService.Controller.
			satelliteService.SetDevice(device);
			ConfigureAvailableModes();

			// Which branch runs depends on CurrentViewModel at this point, after
			// ConfigureAvailableModes has started the chosen page.
			if (CurrentViewModel == dmxInputViewModel)
			{
				await dmxInputViewModel.LoadContentTargetsAsync();
			}
			else
			{
				// Only satellites are saved; for other devices this call does nothing.
				SaveSatelliteConfiguration();
			}
		}

		public void HandleSatelliteSelected(Satellite satellite)
		{
		}

		public ICommand SwitchToAnalogIoCommand
		{
			get
			{
				return switchToAnalogIoCommand;
			}
		}

		public ICommand SwitchToDmxInputCommand
		{
			get
			{
				return switchToDmxInputCommand;
			}
		}

		public ICommand SwitchToDimmerCommand
		{
			get
			{
				return switchToDimmerCommand;
			}
		}

		public ICommand SwitchToTelnetCommand
		{
			get
			{
				return switchToTelnetCommand;
			}
		}

		/// <summary>
		/// Returns the flag without clearing it.
		/// </summary>
		private bool NeedsRefresh()
		{
			return needsRefresh;
		}

		public ICommand PublishCommand
		{
			get
			{
				return publishCommand;
			}
		}

		public ICommand PublishAllCommand
		{
			get
			{
				return publishAllCommand;
			}
		}

		/// <summary>
		/// The erase button handler
		/// </summary>
		public ICommand EraseButtonCommand
		{
			get
			{
				return eraseButtonCommand;
			}
		}

		/// <summary>
		/// Holds a message text despite its Show prefix; ConfigureAvailableModes and
		/// ShowDimmerConfig assign the texts.
		/// </summary>
		public string ShowDmxErrorMessage
		{
			get
			{
				return dmxErrorMessage;
			}
			set
			{
				dmxErrorMessage = value;
				RaisePropertyChanged(() => ShowDmxErrorMessage);
			}
		}

		/// <summary>
		/// Set by the DMX and analog IO pages when the location has too few free logical addresses
		/// for them.
		/// </summary>
		public bool ShowLogicalAddressErrorMessage
		{
			get
			{
				return showLogicalAddressError;
			}
			set
			{
				showLogicalAddressError = value;
				RaisePropertyChanged(() => ShowLogicalAddressErrorMessage);
			}
		}

		public bool ShowLocationTypeErrorMessage
		{
			get
			{
				return showLocationTypeError;
			}
			set
			{
				showLocationTypeError = value;
				RaisePropertyChanged(() => ShowLocationTypeErrorMessage);
			}
		}

		public bool IsActive
		{
			get
			{
				return isActivated;
			}
		}

		public bool IsReady
		{
			get
			{
				return isReady;
			}
			set
			{
				isReady = value;
				RaisePropertyChanged(() => IsReady);
			}
		}

		public bool IsLampControlEnabled
		{
			get
			{
				return isLampControlEnabled;
			}
			set
			{
				isLampControlEnabled = value;
				// For example, enabled true with visible false, as the analog IO page sets them,
				// leaves AllowLampUpdates false.
				if (isLampControlEnabled && isLampControlVisible)
				{
					colorDirector.AllowLampUpdates = true;
				}
				else
				{
					colorDirector.AllowLampUpdates = false;
				}
				RaisePropertyChanged(() => IsLampControlEnabled);
			}
		}

		public bool IsLampControlVisible
		{
			get
			{
				return isLampControlVisible;
			}
			set
			{
				isLampControlVisible = value;
				// Same rule as the IsLampControlEnabled setter; pages set both flags in turn, so
				// the second assignment decides the final value.
				if (isLampControlEnabled && isLampControlVisible)
				{
					colorDirector.AllowLampUpdates = true;
				}
				else
				{
					colorDirector.AllowLampUpdates = false;
				}
				RaisePropertyChanged(() => IsLampControlVisible);
			}
		}

		public ColorDirectorViewModel ColorDirector
		{
			get
			{
				return colorDirector;
			}
		}

		/// <summary>
		/// Publish, EraseButtons, UpdateMasterModeWarning and UnloadAnalogIoIfCurrent all test this
		/// against the page fields to decide what to do.
		/// </summary>
		public ViewModelBase CurrentViewModel
		{
			get
			{
				return currentViewModel;
			}
			set
			{
				currentViewModel = value;
				RaisePropertyChanged(() => CurrentViewModel);
			}
		}

		public bool IsAnalogIoBlocked
		{
			get
			{
				return isAnalogIoBlocked;
			}
			set
			{
				// Set by UpdateAnalogIoAvailability, and cleared by the SelectedDevice setter
				// whenever a device that is not a Satellite is chosen.
				isAnalogIoBlocked = value;
				RaisePropertyChanged(() => IsAnalogIoBlocked);
			}
		}

		public bool DmxInputIsAvailable
		{
			get
			{
				return dmxInputIsAvailable;
			}
			set
			{
				dmxInputIsAvailable = value;
				RaisePropertyChanged(() => DmxInputIsAvailable);
			}
		}

		public bool AnalogIOIsAvailable
		{
			get
			{
				return analogIoIsAvailable;
			}
			set
			{
				analogIoIsAvailable = value;
				RaisePropertyChanged(() => AnalogIOIsAvailable);
			}
		}

		public bool DimmerIsAvailable
		{
			get
			{
				return dimmerIsAvailable;
			}
			set
			{
				dimmerIsAvailable = value;
				RaisePropertyChanged(() => DimmerIsAvailable);
			}
		}

		public bool TelnetIsAvailable
		{
			get
			{
				return telnetIsAvailable;
			}
			set
			{
				telnetIsAvailable = value;
				RaisePropertyChanged(() => TelnetIsAvailable);
			}
		}

		public bool DmxInputIsSelected
		{
			get
			{
				return dmxInputIsSelected;
			}
			set
			{
				dmxInputIsSelected = value;
				RaisePropertyChanged(() => DmxInputIsSelected);
			}
		}

		public bool AnalogIOIsSelected
		{
			get
			{
				return analogIoIsSelected;
			}
			set
			{
				analogIoIsSelected = value;
				RaisePropertyChanged(() => AnalogIOIsSelected);
			}
		}

		public bool DimmerIsSelected
		{
			get
			{
				return dimmerIsSelected;
			}
			set
			{
				dimmerIsSelected = value;
				RaisePropertyChanged(() => DimmerIsSelected);
			}
		}

		public bool TelnetIsSelected
		{
			get
			{
				return telnetIsSelected;
			}
			set
			{
				telnetIsSelected = value;
				RaisePropertyChanged(() => TelnetIsSelected);
			}
		}

		public PublishStatus ConnectionStatus
		{
			get
			{
				return connectionStatus;
			}
			set
			{
				connectionStatus = value;
				RaisePropertyChanged(() => ConnectionStatus);
			}
		}

		public string AnalogIOErrorMessage
		{
			get
			{
				return analogIoErrorMessage;
			}
			set
			{
				analogIoErrorMessage = value;
				RaisePropertyChanged(() => AnalogIOErrorMessage);
			}
		}

		public Device SelectedDevice
		{
			get
			{
				return selectedDevice;
			}
			set
			{
				// The != comparison skips notifications when the same device is assigned again.
				if (value != selectedDevice)
				{
					selectedDevice = value;
					// A non-satellite cannot have analog IO, so any earlier block is lifted.
					if (!(selectedDevice is Satellite))
						IsAnalogIoBlocked = false;
					RaisePropertyChanged(() => SelectedDevice);
					RaisePropertyChanged(() => HasSelectedDevice);
				}
			}
		}

		public Satellite SelectedSatellite
		{
			get
			{
				// Null whenever the selected device is not a Satellite; the DMX trigger handlers
				// and Publish dereference it without a check.
				return selectedDevice as Satellite;
			}
		}

		/// <summary>
		/// Selection changed handler
		/// </summary>
		private async void RefreshSelectionAsync()
		{
			var selectedItems = listViewModel.GetSelectedItems();
			// Exactly one selected item is required; with zero or two, ItemSelected becomes false
			// and the previously selected device is kept.
			if (selectedItems.Count() != 1)
			{
				ItemSelected = false;
				return;
			}
			var selectedItem = selectedItems.FirstOrDefault();

			// Folder or other non-device nodes count as no selection.
			if ((selectedItem != null) && (selectedItem is DeviceTreeItem))
			{
				await SelectDeviceAsync((selectedItem as DeviceTreeItem).Device);
				// Set only after the device switch has completed, so ItemSelected listeners see
				// the new device.
				ItemSelected = true;
			}
			else
			{
				ItemSelected = false;
			}
		}

		#endregion Public Methods

		#region Inner Methods

		private void SaveSatelliteConfiguration()
		{
			// The analog IO page stores its configuration on the satellite; other device types
			// have nothing to save here.
			if (SelectedDevice is Satellite)
			{
				analogIoViewModel.SaveSatelliteConfigurations(SelectedDevice as Satellite);
			}
		}

		private void SaveAnalogIoConfiguration()
		{
			analogIoViewModel.SaveAnalogIoConfigurations();
		}

		private void UpdateMasterModeWarning()
		{
			// The warning shows only on the DMX page and only for a satellite with at least one
			// DMX output fixture.
			if (CurrentViewModel == dmxInputViewModel && SelectedDevice is Satellite)
			{
				if ((SelectedDevice as Satellite).DMXOutFixtures.Any())
				{
					ShowMasterModeWarning = true;
				}
				else
				{
					ShowMasterModeWarning = false;
				}
			}
			else
			{
				ShowMasterModeWarning = false;
			}
		}

		private void RemoveDeviceNode(Device device)
		{
			// Searches only the root's direct children and matches by Equals, so a device nested
			// deeper in the tree is not removed.
			var item = listViewModel.RootNode.Children
				.Where(i => i is DeviceTreeItem && (i as DeviceTreeItem).Device != null && (i as DeviceTreeItem).Device.Equals(device))
				.FirstOrDefault();

			if (item != null)
			{
				listViewModel.RemoveNode(item);
			}
		}

		/// <summary>
		/// Resets every availability and selection flag, enables only the modes the selected device
		/// supports, then shows the first one by priority.
		/// </summary>
		private void ConfigureAvailableModes()
		{
			DmxInputIsAvailable = false;
			AnalogIOIsAvailable = false;
			DimmerIsAvailable = false;
			TelnetIsAvailable = false;
			DmxInputIsSelected = false;
			AnalogIOIsSelected = false;
			DimmerIsSelected = false;
			TelnetIsSelected = false;
			// The defaults assume some mode will be shown; CanPublish becomes false below only if
			// none is available.
			CanPublish = true;
			ShowPublishButton = true;
			// Generic texts that stay shown for modes the device lacks; ShowDimmerConfig replaces
			// them with shorter ones.
			ShowDmxErrorMessage = "This device does not support DMX Input functionality or the firmware is not up to date.";
			AnalogIOErrorMessage = "This device does not support Analog IO functionality or the firmware is not up to date.";

			// A satellite may get both analog IO and DMX input. Keypads and distributed
			// controllers get a dimmer only if one is attached, and a SatelliteCloud gets telnet
			// only if the location rules allow it.
			if (SelectedDevice is Satellite)
			{
				UpdateAnalogIoAvailability();
				if (LocationRules.SupportsDmxInput(location))
				{
					DmxInputIsAvailable = true;
				}
			}
			else if (SelectedDevice is Keypad)
			{
				if (((Keypad)SelectedDevice).Dimmer != null)
				{
					DimmerIsAvailable = true;
				}
			}
			else if (SelectedDevice is DistributedController)
			{
				if (((DistributedController)SelectedDevice).Dimmer != null)
				{
					DimmerIsAvailable = true;
				}
			}
			else if (SelectedDevice is SatelliteCloud && LocationRules.SupportsTelnet(SelectedDevice as SatelliteCloud))
			{
				TelnetIsAvailable = true;
			}

			// Priority is DMX, analog IO, dimmer, telnet. For example, a satellite that supports
			// both DMX and analog IO opens on the DMX page.
			if (DmxInputIsAvailable)
			{
				// This Task is not awaited, so the selected flag below is set while the page may
				// still be loading its content targets.
				ShowDmxInputConfig();
				DmxInputIsSelected = true;
			}
			else if (AnalogIOIsAvailable)
			{
				ShowAnalogIoConfig();
				AnalogIOIsSelected = true;
			}
			else if (DimmerIsAvailable)
			{
				ShowDimmerConfig();
				DimmerIsSelected = true;
			}
			else if (TelnetIsAvailable)
			{
				ShowTelnetConfig();
				TelnetIsSelected = true;
			}
			else
			{
				// No mode is available, so no page is shown and publishing is disabled.
				CanPublish = false;
				CurrentViewModel = null;
			}
		}

		private void UnloadAnalogIoIfCurrent()
		{
			// Only saves the analog IO edits; it leaves CurrentViewModel unchanged, and callers
			// replace it afterwards.
			if (CurrentViewModel == analogIoViewModel)
			{
				analogIoViewModel.SaveAnalogIoConfigurations();
			}
		}

		private void UpdateAnalogIoAvailability()
		{
			// Availability is decided from the context's controller rather than from the selected
			// device, and the block flag is set to the opposite value.
			if (LocationRules.SupportsAnalogIo(satelliteService.Controller))
			{
				AnalogIOIsAvailable = true;
				IsAnalogIoBlocked = false;
			}
			else
			{
				AnalogIOIsAvailable = false;
				IsAnalogIoBlocked = true;
			}
		}

		private void RefreshContext()
		{
			satelliteService.Refresh();
		}

		/// <summary>
		/// Shows the DMX input setup when the location has an address to spare
		/// </summary>
		private async Task ShowDmxInputConfig()
		{
			// The error flag is cleared first and set again below if the page cannot be shown.
			ShowLogicalAddressErrorMessage = false;
			UnloadAnalogIoIfCurrent();

			// Content targets are reloaded only when switching in from another page.
			if (CurrentViewModel != dmxInputViewModel)
			{
				await dmxInputViewModel.LoadContentTargetsAsync();
			}

			// Needs a satellite that already has a DMX master group, or one free logical address.
			// For example, with no master group and 0 free addresses, no page is shown and the
			// address error appears.
			if ((selectedDevice is Satellite) &&
				((selectedDevice as Satellite).DMXInputMasterGroup != null || location.GetNumberOfAvailableLogicals >= 1))
			{
				CurrentViewModel = dmxInputViewModel;
			}
			else
			{
				CurrentViewModel = null;
			}

			if (CurrentViewModel == null)
			{
				ShowLogicalAddressErrorMessage = true;
			}

			UpdateMasterModeWarning();
			// Lamp updates stay off on this page (enabled false, visible true), and IsReady is set
			// to true.
			IsLampControlEnabled = false;
			IsLampControlVisible = true;
			IsReady = true;
			// Also raises PublishTextChanged and sets CanPublish to true through the setter.
			PublishButtonText = "Publish DMX Inputs";
		}

		/// <summary>
		/// Shows the analog IO setup when the location has enough addresses to spare
		/// </summary>
		private async Task ShowAnalogIoConfig()
		{
			ShowLogicalAddressErrorMessage = false;
			// Stores the satellite's current configuration before the analog IO page is shown.
			SaveSatelliteConfiguration();

			try
			{
				// Needs an existing analog input master group, or at least 5 free logical
				// addresses. For example, a satellite without a group in a location with 3 free
				// addresses throws, and no page is shown.
				if ((selectedDevice is Satellite && (selectedDevice as Satellite).AnalogInputMasterGroup != null)
					|| location.GetNumberOfAvailableLogicals >= 5)
				{
					// The address returned is not kept; if this call throws, the catch below also
					// leaves no page.
					location.GetNextGroupLogicalAddress();
					CurrentViewModel = analogIoViewModel;
				}
				else
				{
					throw new Exception("Not enough available logicals for AnalogIO to fit");
				}
			}
			catch
			{
				// Every failure in the check, including the exception thrown above, ends with no
				// page shown.
				CurrentViewModel = null;
			}

			if (CurrentViewModel == null)
			{
				ShowLogicalAddressErrorMessage = true;
			}

			UpdateMasterModeWarning();
			ShowWirelessWarning = false;
			IsLampControlEnabled = true;
			IsLampControlVisible = false;
			// This page turns lamp control on but hidden, so AllowLampUpdates ends as false, and
			// it marks the view as not ready.
			IsReady = false;
			PublishButtonText = "Publish Analog IO";
		}

		private void ShowDimmerConfig()
		{
			// The dimmer is taken from whichever of the two supported device types is selected;
			// for any other type none is loaded.
			if (SelectedDevice is Keypad)
			{
				dimmerViewModel.LoadDimmer(((Keypad)SelectedDevice).Dimmer);
			}
			else if (SelectedDevice is DistributedController)
			{
				dimmerViewModel.LoadDimmer(((DistributedController)SelectedDevice).Dimmer);
			}

			// These shorter texts replace the ones set by ConfigureAvailableModes while the dimmer
			// page is shown.
			ShowDmxErrorMessage = "This device does not support DMX Input functionality";
			AnalogIOErrorMessage = "This device does not support Analog IO functionality";

			CurrentViewModel     = dimmerViewModel;
			IsLampControlEnabled = false;
			IsLampControlVisible = true;
			IsReady              = false;
			PublishButtonText    = "Publish Dimmer";

			UpdateMasterModeWarning();
		}

		private void ShowTelnetConfig()
		{
			// Shown without a publish text change, so CanPublish keeps the value
			// ConfigureAvailableModes gave it and the publish button is hidden below.
			CurrentViewModel = telnetViewModel;

			// The cast requires the selected device to be a SatelliteCloud and throws for any
			// other type.
			telnetViewModel.LoadFromCloud((SatelliteCloud)SelectedDevice);
			UpdateMasterModeWarning();

			IsLampControlEnabled = false;
			IsLampControlVisible = false;
			IsReady = false;
			ShowPublishButton = false;
		}

		private void OnDeviceChanged(MessageDefinitions.DeviceAddedMessage message)
		{
			// Messages whose Tag equals this instance are ignored, so changes this view model
			// announced itself are not applied twice.
			if (!Equals(message.Tag))
			{
				var device = message.Device;
				if (device != null && device.HasThirdPartyIO)
				{
					AddDeviceNodeAsync(device);
				}
			}
		}

		private void OnStart(MessageDefinitions.StartMessage message)
		{
			// Only marks the screen as stale; nothing is reloaded here.
			needsRefresh = true;
		}

		private void OnDeviceAdded(MessageDefinitions.DeviceRemovedMessage message)
		{
			// Removes the device's node when another sender reports the device as removed.
			if (!Equals(message.Tag) && message.Device != null)
			{
				RemoveDeviceNode(message.Device);
			}
		}

		private void OnDeviceUpdated(MessageDefinitions.DeviceUpdatedMessage message)
		{
			// message.Device is dereferenced, so an update message with a null device throws here.
			if (!Equals(message.Tag) && message.Device.Equals(SelectedDevice))
			{
				// Both properties are announced so that bindings to either view of the same device
				// re-read it.
				RaisePropertyChanged(() => SelectedDevice);
				RaisePropertyChanged(() => SelectedSatellite);
			}
		}

		/// <summary>
		/// Adds a DMX trigger to the selected satellite, creating its master group when needed
		/// </summary>
		private void OnDmxTriggerAdded(MessageDefinitions.DmxTriggerSetMessage message)
		{
			// The first trigger on a satellite allocates a group logical address and creates the
			// DMX master group; later triggers reuse that group.
			if (SelectedSatellite.DMXInputMasterGroup == null)
			{
				try
				{
					ushort newMasterLogicalAddress = location.GetNextGroupLogicalAddress();
					SelectedSatellite.DMXInputMasterGroup = new MasterGroup(newMasterLogicalAddress, location);
				}
				catch (Exception)
				{
					// Any failure during allocation or construction is rethrown with this fixed
					// message, without the original exception attached.
					throw new Exception("Cannot Initialize MasterGroup: Device limit 1024 reached on location");
				}
			}

			// The trigger is tied to the satellite and location, registered on the location, and
			// only then added to the satellite.
			message.Trigger.Satellite = SelectedSatellite;

			message.Trigger.Location = location;
			message.Trigger.Location.AddAssociation(message.Trigger);

			SelectedSatellite.AddDmxTrigger(message.Trigger);

			// Marks the screen as stale after the change.
			needsRefresh = true;
		}

		private void OnDmxTriggerRemoved(MessageDefinitions.DmxTriggerClearedMessage message)
		{
			// Removes from the currently selected satellite, so a satellite must be selected when
			// the message arrives.
			SelectedSatellite.RemoveDmxTrigger(message.Trigger);

			needsRefresh = true;
		}

		public async void EraseButtons()
		{
			// Only acts while the DMX page is shown.
			if (CurrentViewModel != dmxInputViewModel)
				return;

			var satellite = SelectedDevice as Satellite;
			if (satellite == null)
			{
				// For a non-satellite, an exception event is logged and nothing is cleared.
				persistenceService.CreateEvent(Event.EventTypes.Exception, "Tried to erase buttons on a non-Satellite and failed.", null, null);
				return;
			}

			// All DMX triggers are cleared first, and the page then reloads its content targets to
			// show the empty state.
			satellite.ClearDmxTriggers();
			await dmxInputViewModel.LoadContentTargetsAsync();
		}

		private void RaiseItemSelectedChanged(bool selected)
		{
			// The handler is copied to a local first, so an unsubscribe between the null check and
			// the call cannot cause a null call.
			var handler = ItemSelectedChanged;
			if (handler != null)
			{
				handler(selected);
			}
		}

		private void NotifyPublishTextChanged()
		{
			var handler = PublishTextChanged;
			if (handler != null)
			{
				handler();
			}
		}

		private void CacheLocationData()
		{
			// Each group caches its networks and lineage, then the location rules cache analog
			// scaling and remote show support, and the flags mark both caches as filled.
			foreach (var group in location.Groups)
			{
				group.CacheNetworks();
				group.CacheLineage();
			}
			LocationRules.CacheAnalogScalingStatus(location);
			LocationRules.CacheRemoteShowSupport(location);
			location.AnalogScalingCached = true;
			location.SupportsRemoteShowCached = true;
		}

		private void ClearCaches()
		{
			// Clears the group caches; the two location results are marked stale only through the
			// flags.
			foreach (var group in location.Groups)
			{
				group.ClearNetworksCache();
				group.ClearLineageCache();
			}
			location.AnalogScalingCached = false;
			location.SupportsRemoteShowCached = false;
		}

		private async void PublishAll()
		{
			try
			{
				// A DevicePublish event is logged before the whole location is published.
				persistenceService.CreateEvent(Event.EventTypes.DevicePublish, "Global", location, null);
				await publishingService.PublishAsync(DeviceSetFactory.FromLocation(location), false, true);
			}
			catch (TooManyLinkedKeypadsException ex)
			{
				// Linked keypad limits get their own dialog and an exception event; this catch
				// must come before the general one to be reached.
				messenger.Send(new MessageDefinitions.ViewModelMessage()
				{
					ViewModel = new GeneralErrorViewModel(messenger, "Too Many Linked Keypads", "You have too many keypads linked together.", "Please make sure your firmware is up to date or unlink some of your keypads before trying to publish again.")
				});
				persistenceService.CreateExceptionEvent(ex, location, "", null);
			}
			catch (Exception ex)
			{
				// Any other failure shows a generic error dialog and sends the exception; because
				// the method is async void, it must not escape.
				messenger.Send(new MessageDefinitions.ViewModelMessage() { ViewModel = new GeneralErrorViewModel(messenger) });
				messenger.Send(new MessageDefinitions.ExceptionMessage() { Error = ex });
			}
		}

		/// <summary>
		/// Publishes the shown setup of the selected device, as its button names it: the satellite's DMX inputs
		/// (CreateSatelliteDmxMessages) or analog IO (CreateSatelliteMessage, after the page's edits are saved to the
		/// satellite), or the dimmer's curve (CreateDimmerMessages).
		/// </summary>
		private async void Publish()
		{
			try
			{
				// Analog IO edits are saved to the satellite before its message is built.
				if (CurrentViewModel == analogIoViewModel)
					SaveAnalogIoConfiguration();
				// The DMX page publishes DMX messages and the analog IO page a satellite message;
				// any other page is treated as the dimmer page. For example, on the telnet page
				// the cast to DistributedController throws and the catch shows the generic error.
				DeviceSet deviceSet = CurrentViewModel == dmxInputViewModel ? SelectedSatellite.CreateSatelliteDmxMessages()
					: CurrentViewModel == analogIoViewModel ? SelectedSatellite.CreateSatelliteMessage()
					: new[] { SelectedDevice is Keypad ? ((Keypad)SelectedDevice).Dimmer : ((DistributedController)SelectedDevice).Dimmer }.CreateDimmerMessages();
				// Publishes with the same two flags that PublishAll passes.
				await publishingService.PublishAsync(deviceSet, false, true);
			}
			catch (Exception ex)
			{
				messenger.Send(new MessageDefinitions.ViewModelMessage() { ViewModel = new GeneralErrorViewModel(messenger) });
				messenger.Send(new MessageDefinitions.ExceptionMessage() { Error = ex });
			}
		}
		#endregion

		/// <summary>
		/// The command parameter is ignored, and the called method is not awaited; each of these
		/// wrappers does the same.
		/// </summary>
		private void ExecutePublish(object obj)
		{
			Publish();
		}

		private void ExecuteEraseButtons(object obj)
		{
			EraseButtons();
		}

		private void ExecutePublishAll(object obj)
		{
			PublishAll();
		}

		private void ExecuteSwitchToDmxInput(object obj)
		{
			ShowDmxInputConfig();
		}

		private void ExecuteSwitchToAnalogIo(object obj)
		{
			ShowAnalogIoConfig();
		}

		private void ExecuteSwitchToDimmer(object obj)
		{
			ShowDimmerConfig();
		}

		private void ExecuteSwitchToTelnet(object obj)
		{
			ShowTelnetConfig();
		}
	}
}

/// <summary>The satellite screen's setup pages, as the factory makes them.</summary>
public partial interface IDialogService2
{
    /// <summary>
    /// Returns the DMX input page for the given context and location, wired back to the screen that
    /// asks for it.
    /// </summary>
    Task<Oblania.MockUp.Modules.SatelliteControl.DmxInput.SetupDmxInputViewModel> CreateSetupDmxInputAsync(ControlContext context, IDialogService2 loader, Oblania.MockUp.Modules.SatelliteControl.ControlSatellitesViewModel satellitesViewModel, Location location);

    /// <summary>
    /// Like the DMX input maker, but also receives the color director that the analog IO page
    /// shares with the screen.
    /// </summary>
    Task<Oblania.MockUp.Modules.SatelliteControl.AnalogIO.SetupAnalogIoViewModel> CreateSetupAnalogIoAsync(ControlContext context, IDialogService2 loader, Oblania.MockUp.Modules.SatelliteControl.ControlSatellitesViewModel satellitesViewModel, Location location, ColorDirectorViewModel colorDirector);

    /// <summary>The telnet page over the installation's connection and the location (with the factory's storage).</summary>
    Task<Oblania.MockUp.Modules.SatelliteControl.Telnet.SetupTelnetViewModel> CreateSetupTelnetAsync(AppContext appContext, Location location);
}

/// <summary>The satellite screen's makers, each a call of the factory's (the factory's own messenger is the one passed).</summary>
public static class ControlSatellitesFactoryNames
{
    /// <summary>
    /// Keeps the View-suffixed names that InitializeAsync calls; the messenger argument is not
    /// passed on to the factory.
    /// </summary>
    public static Task<Oblania.MockUp.Modules.SatelliteControl.DmxInput.SetupDmxInputViewModel> CreateSetupDmxInputView(this IDialogService2 factory, IMessenger messenger, ControlContext context, IDialogService2 loader, Oblania.MockUp.Modules.SatelliteControl.ControlSatellitesViewModel satellitesViewModel, Location location)
        => factory.CreateSetupDmxInputAsync(context, loader, satellitesViewModel, location);

    public static Task<Oblania.MockUp.Modules.SatelliteControl.AnalogIO.SetupAnalogIoViewModel> CreateSetupAnalogIoView(this IDialogService2 factory, IMessenger messenger, ControlContext context, IDialogService2 loader, Oblania.MockUp.Modules.SatelliteControl.ControlSatellitesViewModel satellitesViewModel, Location location, ColorDirectorViewModel colorDirector)
        => factory.CreateSetupAnalogIoAsync(context, loader, satellitesViewModel, location, colorDirector);

    /// <summary>
    /// Only the app context and location are passed on; the messenger and loader are dropped.
    /// </summary>
    public static Task<Oblania.MockUp.Modules.SatelliteControl.Telnet.SetupTelnetViewModel> CreateSetupTelnetView(this IDialogService2 factory, IMessenger messenger, IDialogService2 loader, AppContext appContext, Location location)
        => factory.CreateSetupTelnetAsync(appContext, location);

    /// <summary>The dimmer page, made with the arguments its constructor takes and loaded with its curves (LoadDimmer selects one).</summary>
    public static async Task<Oblania.MockUp.Modules.SatelliteControl.DimmerConfig.SetupDimmerViewModel> CreateSetupDimmerView(this IDialogService2 factory, IMessenger messenger, IDialogService2 loader, AppContext appContext)
    {
        // Built directly with its constructor rather than through the factory, using the given
        // messenger, loader and app context.
        var dimmer = new Oblania.MockUp.Modules.SatelliteControl.DimmerConfig.SetupDimmerViewModel(messenger, loader, appContext);
        // The curves are loaded before the page is returned, so LoadDimmer can select one as soon
        // as a device is chosen.
        await dimmer.PopulateDimCurvesAsync();
        return dimmer;
    }

    /// <summary>
    /// Gives InitializeAsync a name for the factory's filterable tree.
    /// </summary>
    public static Task<FilterableTreeViewModel> CreateDeviceListViewModel(this IDialogService2 factory) => factory.CreateFilterableTreeViewAsync();
}
