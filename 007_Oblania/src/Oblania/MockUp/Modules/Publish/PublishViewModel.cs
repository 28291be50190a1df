/*
 * Drives the publish screen. It switches between a progress view and an error view, turns
 * per-device publish failures into logged events and user-facing messages, and lets the user retry
 * or ignore failed devices. LoadRetryListAsync must finish before BeginPublish or any retry runs,
 * because those methods read the retry tree it creates. A retry gathers devices from that tree and
 * passes them to PublishDevicesAsync with the stored publish flags. Ignoring failures records an
 * event and hands the devices still in the retry list to StatusChanged subscribers, together with
 * the current status.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using Oblania.Data.Entities;
using Oblania.Data.Services;
using Oblania.Generated;
using Oblania.MockUp.Modules.Common;
using Oblania.UI.Reporting;

namespace Oblania.MockUp.Modules.Publish
{
    public partial class PublishViewModel : ViewModelBase, IViewModel
    {
        /// <summary>
        /// Invoked by NotifyStatusChanged with the current PublishStatus and every device reachable
        /// from the retry list's top-level items.
        /// </summary>
        public Action<DeviceBinding> StatusChanged;

        // Fields
        private IDialogService2 deviceTreeLoader;
        private Location location;
        private IPersistenceService persistenceService;
        private IProgress<string> progress;

        /// <summary>
        /// These four flags are passed unchanged to PublishDevicesAsync by both RetrySelectedAsync
        /// and RetryAllAsync, so a retry repeats the options of the publish it retries.
        /// </summary>
        private bool forceFullPublish;
        private bool resendUnchanged;
        private bool skipVerify;
        private bool publishLinears;

        // Props

        /// <summary>
        /// Contains the list of failed publish devices
        /// </summary>
        private FilterableTreeViewModel retryTreeViewModel;

        /// <summary>
        /// Set together by ShowFindMe when a retry item raises PublishRequested.
        /// </summary>
        private bool showFindMeModal;
        private DeviceItemViewModel findMeViewModel;

        /// <summary>
        /// this boolean controls whether the error pages or Progress pages is shown
        /// </summary>
        private bool isShowingError;
        private bool isPublishing;

        /// <summary>
        /// Publish status
        /// </summary>
        private PublishStatus publishStatus;

        /// <summary>
        /// generic progress bar text
        /// </summary>
        private string publishText;

        #region Commands

        private ICommand ignoreCommand;

        // retry selected publish devices
        private ICommand retrySelectedCommand;

        /// <summary>
        /// Whether we can retry the selection
        /// </summary>
        private bool enableRetrySelected;

        // Retry all devices
        private ICommand retryAllCommand;
        #endregion

        // Ctors
        public PublishViewModel(IDialogService2 d, Location l, AppContext context, IPersistenceService srvc)
        {
            deviceTreeLoader = d;
            appContext = context;
            persistenceService = srvc;
            location = l;

            // Progress<string> captures the synchronization context current at construction, so
            // progress reports from background publish work update PublishText on that context.
            progress = new Progress<string>(s => PublishText = s);
            // The task each async method returns is dropped here. Each command returns to its
            // caller at the method's first await, and the retry methods catch their own
            // exceptions.
            ignoreCommand = new RelayCommand(o => IgnoreFailuresAsync());
            retrySelectedCommand = new RelayCommand(o => RetrySelectedAsync());
            retryAllCommand = new RelayCommand(o => RetryAllAsync());
        }

        // Methods

        /// <summary>
        /// Start asynchronous loading of the retry list.
        /// </summary>
        public async Task LoadRetryListAsync()
        {
            // Replaces the retry tree and subscribes to its selection changes, which keep
            // EnableRetrySelectedCommand in step with what is selected.
            retryTreeViewModel = await deviceTreeLoader.LoadInstallationDevicesAndGroups();
            retryTreeViewModel.SelectionChanged += OnRetryListChanged;
        }

        public bool EnableRetrySelectedCommand
        {
            get { return enableRetrySelected; }
            set
            {
                // PropertyChanged is raised even when the value is unchanged, so the view re-reads
                // the flag after every selection change.
                if (value != enableRetrySelected)
                {
                    enableRetrySelected = value;
                }
                RaisePropertyChanged(() => EnableRetrySelectedCommand);
            }
        }

        public DeviceItemViewModel FindMeVM
        {
            get { return findMeViewModel; }
            set
            {
                // Unlike the other setters, this one raises PropertyChanged only when the value
                // differs.
                if (value != findMeViewModel)
                {
                    findMeViewModel = value;
                    RaisePropertyChanged(() => FindMeVM);
                }
            }
        }

        public bool ShowFindMeModal
        {
            get { return showFindMeModal; }
            set
            {
                showFindMeModal = value;
                RaisePropertyChanged(() => ShowFindMeModal);
            }
        }

        public bool IsShowingError
        {
            get { return isShowingError; }
            set
            {
                isShowingError = value;
                RaisePropertyChanged(() => IsShowingError);
            }
        }

        public bool IsPublishing
        {
            get { return isPublishing; }
            set
            {
                isPublishing = value;
                RaisePropertyChanged(() => IsPublishing);
            }
        }

        public PublishStatus PublishStatus
        {
            get { return publishStatus; }
            set
            {
                publishStatus = value;
                RaisePropertyChanged(() => PublishStatus);
            }
        }

        public string PublishText
        {
            get { return publishText; }
            set
            {
                publishText = value;
                RaisePropertyChanged(() => PublishText);
            }
        }

        /// <summary>
        /// Null until LoadRetryListAsync has completed.
        /// </summary>
        public FilterableTreeViewModel RetryListVM
        {
            get { return retryTreeViewModel; }
        }

        public ICommand IgnoreCommand
        {
            get { return ignoreCommand; }
        }

        public ICommand RetrySelectedCommand
        {
            get { return retrySelectedCommand; }
        }

        public ICommand RetryAllCommand
        {
            get { return retryAllCommand; }
        }

        /// <summary>
        /// Sets the display to show the progress bar
        /// </summary>
        public void BeginPublish(string publishText = "Publishing")
        {
            // Hides the error view, shows the progress view and resets the status to Unknown. It
            // also empties the retry list, so failures from an earlier run don't carry into this
            // one.
            IsShowingError = false;
            IsPublishing = true;
            PublishStatus = PublishStatus.Unknown;
            PublishText = publishText;
            RetryListVM.RootNode.ClearChildren();
        }

        /// <summary>
        /// Resets the publish properties
        /// </summary>
        public void ResetPublishState()
        {
            // Drops the device set used by the retry commands. GC.Collect then forces a full
            // collection once that set is no longer referenced here.
            deviceSet = null;

            GC.Collect();

            IsPublishing = false;
            IsShowingError = false;
        }

        private void OnRetryListChanged()
        {
            UpdateRetryAvailability();
        }

        private void UpdateRetryAvailability()
        {
            // Only selected items that are DeviceTreeItem count, so a selection made up only of
            // other tree items leaves Retry Selected disabled.
            IEnumerable<FilterableTreeItem> selectedDevices = retryTreeViewModel.GetSelectedItems().Where(item => item is DeviceTreeItem);
            EnableRetrySelectedCommand = selectedDevices.Any();
        }

        /// <summary>
        /// Turns one AggregateException into a failure for every device in the set. The "EXCEPTION"
        /// prefix is what GetFailureDisplayMessageFunc tests with StartsWith when it chooses the
        /// restart message.
        /// </summary>
        private IEnumerable<DeviceResult<Device>> BuildFailureResults(AggregateException exception, ISet<Device> devices)
        {
            List<DeviceResult<Device>> results = new List<DeviceResult<Device>>();
            string messages = "";
            if (exception.InnerExceptions != null)
            {
                foreach (Exception inner in exception.InnerExceptions)
                {
                    messages = messages + inner.Message + ", ";
                }
            }

            // Every device in the set gets the same combined message and an Error status
            // with value 0. For two inner exceptions "A" and "B" the message is "EXCEPTION - A, B,
            // ", with the trailing separator kept. An empty device set gives an empty result.
            string message = "EXCEPTION - " + messages;
            OblaniaStatus status = new OblaniaStatus(DmxDefinitions.OblaniaStatusCode.Error, 0);
            foreach (Device device in devices)
            {
                results.Add(new FailureResult<Device>(device, message, status));
            }
            return results;
        }

        private void RecordPublishFailures(IEnumerable<DeviceResult<Device>> failures)
        {
            foreach (DeviceResult<Device> failure in failures)
            {
                // A null ErrorString also differs from "", so it takes this branch and logs
                // EventMessage.
                if (failure.ErrorString != "")
                {
                    persistenceService.CreateEvent(Event.EventTypes.PublishFailure, failure.EventMessage, location, failure.Value);
                }
                else
                {
                    // With no error string, the event text is the summary of the detailed error
                    // strings built from ErrorCondition for this device.
                    persistenceService.CreateEvent(Event.EventTypes.PublishFailure,
                        ErrorReportingExtensions.GetErrorStrings(failure.ErrorCondition, ErrorStringFormat.Detailed, failure.Value, "").Summary,
                        location, failure.Value);
                }
            }
        }

        private void NotifyStatusChanged()
        {
            // The handler is copied to a local first, so the null check and the call use the same
            // delegate.
            Action<DeviceBinding> handler = StatusChanged;
            if (handler != null)
            {
                HashSet<Device> devices = new HashSet<Device>();
                foreach (DeviceTreeItem item in retryTreeViewModel.RootNode.Children.Select(child => child as DeviceTreeItem))
                {
                    devices.Add(item.Device);
                    // For a satellite item, the devices it addresses are reported along with the
                    // satellite itself. The HashSet keeps each device once even when items
                    // overlap.
                    if (item is SatelliteTreeItem)
                    {
                        devices.UnionWith((item as SatelliteTreeItem).AllAddressedDevices);
                    }
                }

                DeviceBinding binding = new DeviceBinding(PublishStatus, devices);
                handler(binding);
            }
        }

        /// <summary>
        /// Keys the failures by the device each one reports through. For lamps A and B under ZigBee
        /// parent P and a device C with no parent, the result is {P: {A, B}, C: {C}}.
        /// </summary>
        private Dictionary<Device, HashSet<DeviceResult<Device>>> GroupByParentZigBee(IEnumerable<DeviceResult<Device>> failures)
        {
            // Group the failures by their parent ZigBee device
            var devicesToFailures = new Dictionary<Device, HashSet<DeviceResult<Device>>>();
            foreach (var failure in failures)
            {
                Device device = failure.Value;
                Device parent = device.ParentZigBeeDevice ?? device;

                // Devices without a ZigBee parent are grouped under themselves, since Dictionary
                // throws on a null key.
                if (devicesToFailures.Keys.Contains(parent))
                    devicesToFailures[parent].Add(failure);
                else
                    devicesToFailures[parent] = new HashSet<DeviceResult<Device>> { failure };
            }

            return devicesToFailures;
        }

        /// <summary>
        /// Determines the display message, which most accurately depicts the failure
        /// </summary>
        private string GetFailureDisplayMessageFunc(IEnumerable<DeviceResult<Device>> failures, Device device)
        {
            // Check for critical software exceptions first
            if (failures.Where(f => f.ErrorString.StartsWith("EXCEPTION")).Any())
                return "An unexpected error occurred. Please restart Design Studio and republish your settings.";

            // When the failing device is itself the hub, that is reported directly. Otherwise the
            // message names the parent cloud of the first communication failure.
            if (failures.Any(f => f is DongleCommunicationError<Device>))
            {
                if (device is SatelliteCloud)
                    return "Hub not available";

                SatelliteCloud cloud = failures.First(f => f is DongleCommunicationError<Device>).Value.ParentSatelliteCloud;
                if (cloud == null)
                    return "Communication to device not available.";

                return "Hub " + cloud.SerialNumber + " not available. Check your network connection. If this hub wasn't available on startup, reconnect to the installation.";
            }

            // Memory exhaustion is recognised either from the status code or from the error text.
            // The wording depends on whether the device is a Satellite.
            if (failures.Where(f => f.Status.oblaniaStatus == DmxDefinitions.OblaniaStatusCode.InsufficientMemory || f.ErrorString.Contains("InsufficientMemory")).Any())
                return device is Satellite ? "This device cannot store any more content. Remove this satellite's linears from some scenes and click Publish Everything." : "This device cannot store any more content. Remove this lamp from some scenes and click Publish Everything.";

            if (device is Satellite)
            {
                // The lamps are taken from all the failures passed in, and duplicates collapse in
                // the set. If none of the failures is for a Lamp, the generic message below is
                // used.
                HashSet<Lamp> lamps = new HashSet<Lamp>(failures.Where(f => f.Value is Lamp).Select(f => (Lamp)f.Value));
                if (lamps.Any())
                    return string.Format("Unable to communicate with {0}. Retry or run the Diagnostics tool if the problem persists.",
                                         DeviceEntityHelper.LinearsToPositionString(lamps, false, 5, false, true, ""));
            }

            // The hint depends only on whether the location is multipan capable.
            return location.IsMultipanCapable ? "Please retry. If the problem persists try running Diagnostics." : "Move closer to this device and retry. If the problem persistes try running Diagnostics.";
        }

        /// <summary>
        /// Removes each device's entry from the retry list. Devices with no entry are skipped.
        /// </summary>
        private void RetryDevices(IEnumerable<Device> devices)
        {
            foreach (var device in devices)
            {
                RetryDevice(device);
            }
        }

        private void RetryDevice(Device device)
        {
            // Matches the first top-level item whose Device equals the given device.
            var fm = RetryListVM.RootNode.Children
                .Where(item => (item as DeviceTreeItem).Device.Equals(device))
                .FirstOrDefault();

            if (fm != null)
            {
                // Detaches ShowFindMe before the node is removed, so the removed item no longer
                // opens the find-me modal.
                if (fm is PublishRetryTreeItem)
                {
                    (fm as PublishRetryTreeItem).PublishRequested -= ShowFindMe;
                }

                RetryListVM.RemoveNode(fm);
            }
        }

        /// <summary>
        /// The view model is assigned before the modal is shown, so the modal opens with the new
        /// item.
        /// </summary>
        private void ShowFindMe(DeviceItemViewModel obj)
        {
            FindMeVM = obj;
            ShowFindMeModal = true;
        }

        /// <summary>
        /// This method has no await, so it completes synchronously. It writes the backing field
        /// rather than the property, so the Ignored status reaches listeners through StatusChanged
        /// and no PropertyChanged is raised for it.
        /// </summary>
        internal async Task IgnoreFailuresAsync()
        {
            persistenceService.CreateEvent(Event.EventTypes.DevicePublish, "User Ignored publishing failures", location);
            publishStatus = PublishStatus.Ignored;
            NotifyStatusChanged();
        }

        /// <summary>
        /// Retry the selected devices
        /// </summary>
        internal async Task RetrySelectedAsync()
        {
            try
            {
                // This query is lazy. Both the loop and Any() below re-run GetSelectedItems.
                IEnumerable<FilterableTreeItem> filteredFailures = retryTreeViewModel.GetSelectedItems()
                    .Where(item => item is DeviceTreeItem);
                HashSet<Device> devices = new HashSet<Device>();

                foreach (var item in filteredFailures)
                {
                    Device device = (item as DeviceTreeItem).Device;
                    // One event is logged for each selected item before any publishing starts.
                    persistenceService.CreateEvent(Event.EventTypes.DevicePublish, "Retry Individual ", location, device);

                    // Add all devices associated with this FilterableTreeItem
                    devices.UnionWith(CheckableTreeItemsToDevicesFunc(item));
                }

                // With nothing selected, the method neither publishes nor changes the view state.
                if (filteredFailures.Any())
                {
                    IsShowingError = false;
                    IsPublishing = true;

                    // Pending transitions are flushed before the publish starts, and the publish
                    // waits for that flush to finish.
                    await appContext.PublishHandler.FlushPendingTransitions();

                    await PublishDevicesAsync(deviceSet, devices,
                                forceFullPublish, resendUnchanged, skipVerify, false, null, publishLinears);
                }
            }
            catch (Exception ex)
            {
                // A failure anywhere in the retry is logged as an exception event and switches the
                // screen to the error view.
                persistenceService.CreateExceptionEvent(ex, location);
                IsShowingError = true;
                IsPublishing = false;

                AppLog.Instance.Warning(ex.Message);
            }
        }

        internal async Task RetryAllAsync()
        {
            try
            {
                // The view switches to progress before anything is collected, so even an empty
                // retry list goes through a publish call with an empty device set.
                IsShowingError = false;
                IsPublishing = true;

                persistenceService.CreateEvent(Event.EventTypes.DevicePublish, "Retry All", location);

                HashSet<Device> devices = new HashSet<Device>();

                // Grab all the tree items from the RetryListVM
                foreach (FilterableTreeItem item in retryTreeViewModel.RootNode.Children)
                {
                    // Add all devices associated with this FilterableTreeItem
                    devices.UnionWith(CheckableTreeItemsToDevicesFunc(item));
                }

                await appContext.PublishHandler.FlushPendingTransitions();

                await PublishDevicesAsync(deviceSet, devices,
                            forceFullPublish, resendUnchanged, skipVerify, false, null, publishLinears);
            }
            catch (Exception ex)
            {
                persistenceService.CreateExceptionEvent(ex, location);
                IsShowingError = true;
                IsPublishing = false;

                AppLog.Instance.Warning(ex.Message);
            }
        }

        /// <summary>
        /// Returns the item's own device together with all the devices it addresses, each listed
        /// once.
        /// </summary>
        private HashSet<Device> CheckableTreeItemsToDevicesFunc(FilterableTreeItem item)
        {
            HashSet<Device> devices = new HashSet<Device>();
            devices.Add((item as PublishRetryTreeItem).Device);
            devices.UnionWith((item as PublishRetryTreeItem).AllAddressedDevices);
            return devices;
        }
    }
}
