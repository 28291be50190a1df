/*
 * A view model for one installation's detail screen. It turns the current location into display
 * text: the compatibility description, open or secure network type, a header with the channel, and
 * remote-access wording. It also holds many state flags and strings whose setters raise
 * PropertyChanged, so bound views can show or hide prompts for device replacement, channel change,
 * secure conversion, demo setup, sync and publishing. Commands are exposed through getters over
 * fields, and the readonly ones can only be assigned during construction. Most location-based
 * getters dereference `location` directly, so it must be non-null before a view reads them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;

using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;

using Oblania.Data.Entities;
using Oblania.Data.Services;
using Oblania.MockUp.Modules.Organization;
using Oblania.MockUp.Modules.SettingsControl;
using Oblania.MockUp.Modules.Publish;
using Oblania.MockUp.Modules.ZigbeePrompt;
using Oblania.MockUp.Enums;

namespace Oblania.MockUp.Modules.InstallationDetail
{
    public partial class InstallationDetailModuleViewModel : ViewModelBase , IInstallationDetailCommands, IViewModel
    {
        #region Private variables

        Dispatcher dispatcher;
        /// <summary>
        /// These callbacks are public fields, not properties, so assigning one raises no
        /// PropertyChanged and nothing here guards against invoking one that was never set.
        /// </summary>
        public Action<Location> LocationCallback;
        public Action CompletedCallback;
        public Action<bool> OnResult;
        private bool isBusy;

        private readonly IPersistenceService persistenceService;
        private readonly IMessenger messenger;
        /// <summary>
        /// The types here do not match the names: navigationService holds an IDialogService2 and
        /// dialogService holds a ConnectionOpenerBase, so go by the type when tracing calls.
        /// </summary>
        private readonly IDialogService2 navigationService;
        private readonly ConnectionOpenerBase dialogService;
        private Int32 selectedIndex;
        private ControlContext sidebarService;
        private DeviceSettingsViewModel deviceSettings;
        private ZigbeePromptViewModel zigbeePromptViewModel;
        private DetailTab replaceDeviceState;
        private SidebarMode sidebarMode;
        private ViewModelBase contentViewModel;
        private Location location;
        private User user;
        private bool isOutOfDate;
        private bool promptUpdateInProgress;
        private bool promptReplaceDevice;
        private bool promptChangeChannel;
        private bool promptChangeChannelFirmwareUpgrade;
        private bool enableChangeChannel;
        private bool isChangingChannel;
        private SatelliteCloud selectedSatelliteCloud;
        private bool isReplacingDevice;
        private bool isReplaceInProgress;
        private bool requireReplaceRetry;
        private bool replaceRepublishFail;
        private bool isReplaceSuccessful;
        private bool replacementDeviceNeedsDmxPublish;
        /// <summary>
        /// The explicit false initialiser is the same as the default for a bool field.
        /// </summary>
        private bool isConnecting = false;
        private bool zigbeeDongleDisconnected;
        private bool isReplacingRemote;
        private bool isOutOfRangeOfInstallation;
        private bool isShowingSettings;
        private bool isConvertingToSecure;
        private bool isSettingUpDemoMode;
        private bool hadErrorSettingUpDemo;
        private bool hadSuccessSettingUpDemo;
        private bool displayIntegrationWarning;
        private bool isRemoteAccessChanging;
        private Network activeNetwork;
        private Network pendingNetwork;
        private bool outOfSyncWithNetworkConnection;
        private bool outOfSyncWithoutNetworkConnection;
        private bool syncConfirmationError;
        private bool syncRequired;
        private bool isTestingGroup;
        private bool isPublishing;
        private PublishViewModel publishViewModel;
        private bool promptFileWriteError;
        private string retryReplaceText;
        private string replacingText;
        private string deviceToReplace;
        private string replacementDevice;
        private bool hasError;
        private bool hasSuccess;
        private string errorText;
        private readonly ICommand exportCsvCommand;
        private readonly ICommand promptInstallationDeleteCommand;
        private readonly ICommand promptReplaceDeviceCommand;
        private readonly ICommand replaceDeviceCommand;
        private readonly ICommand cancelReplaceDeviceCommand;
        private readonly ICommand leaveReplaceDeviceCommand;
        private readonly ICommand changeRemoteAccessCommand;
        private ICommand promptChangeChannelCommand;
        private ICommand cancelChangeChannelCommand;
        private ICommand changeChannelCommand;
        private ICommand promptConvertToSecureCommand;
        private ICommand convertToSecureCommand;
        private readonly ICommand goBackToInstallationRoot;
        private readonly ICommand retryInstallationConnect;
        private readonly ICommand settingsToggleCommand;
        /// <summary>
        /// GoToLampControlCommand reads and writes goToLampControlCommandField, not
        /// goToLampControlCommandBacking, while GoToOrganizationCommand uses
        /// goToOrganizationCommandBacking, so check the pairing before renaming either.
        /// </summary>
        private ICommand goToLampControlCommandBacking;
        private ICommand goToOrganizationCommandBacking;
        private ICommand goToLampControlCommandField;
        private bool canGoToDeviceControl;
        private string cannotGoToDeviceControlReason;
        private ICommand goToDeviceSettingsCommandField;
        private readonly ICommand convertSecureRetryCommand;
        private readonly ICommand convertSecureCancelCommand;
        private readonly ICommand okDemoCommand;
        private readonly ICommand continueAnywayCommand;
        private readonly ICommand retrySyncConfirmationCommand;
        private readonly ICommand openSupportCommand;
        private readonly ICommand promptUpdateInProgressOkCommand;
        private readonly ICommand openOnlineSupportCommand;
        private readonly ICommand proceedWithIntegrationCommand;
        private PromptState promptStateReplace;
        private PromptState promptStateChannel;
        private ConfigurationStepHandler fileWriteState;
        private PublishStatus channelSelection;
        /// <summary>
        /// Exposed as ProceedConvertCommand, which is a different command object from
        /// convertToSecureCommand behind ConvertToSecureCommand.
        /// </summary>
        private readonly ICommand convertSecureCommandField;
        private readonly ICommand promptFileWriteErrorOkCommand;
        private ListCollectionView availableChannels;
        private bool isChannelSelectionEnabled;

        #endregion

        /// <summary>
        /// Maps the location's compatibility value to display text by reflection: the value's
        /// ToString() name is looked up as a member of LocationMetaData.CompatibilityTypes and that
        /// member's DescriptionAttribute text is returned. For example, a member Foo marked
        /// [Description("Bar")] yields "Bar". Each possible value must be a named member carrying a
        /// DescriptionAttribute; otherwise memInfo[0] or attributes[0] is indexed on an empty array
        /// and throws IndexOutOfRangeException.
        /// </summary>
        public string CompatibilityType
        {
            get
            {
                var type = typeof (LocationMetaData.CompatibilityTypes);
                var memInfo = type.GetMember(location.CompatibilityType.ToString());
                var attributes = memInfo[0].GetCustomAttributes(typeof (DescriptionAttribute), false);
                var desc = ((DescriptionAttribute) attributes[0]).Description;

                return desc;
            }
        }

        /// <summary>
        /// Only two outcomes exist, chosen solely by location.IsSecureInstallation.
        /// </summary>
        public string NetworkType
        {
            get
            {
                if (!location.IsSecureInstallation)
                {
                    return "Open Installation";
                }
                return "Secure Installation";
            }
        }

        /// <summary>
        /// The setter raises no PropertyChanged, so a view already bound to this flag will not see
        /// later changes unless something else refreshes it.
        /// </summary>
        public bool IsChannelSelectionEnabled
        {
            get { return isChannelSelectionEnabled; }
            set { isChannelSelectionEnabled = value; }
        }

        /// <summary>
        /// A WPF ListCollectionView, so a bound control can track the current item and sorting or
        /// filtering over the channel list.
        /// </summary>
        public ListCollectionView AvailableChannels
        {
            get { return availableChannels; }
            set
            {
                availableChannels = value;
                this.RaisePropertyChanged(() => AvailableChannels);
            }
        }
        private int selectedChannel;

        /// <summary>
        /// Like IsChannelSelectionEnabled, the setter stores the value silently without raising
        /// PropertyChanged.
        /// </summary>
        public int SelectedChannel
        {
            get { return selectedChannel; }
            set
            {
                selectedChannel = value;
            }
        }

        /// <summary>
        /// Builds a new list on every read by filtering location.SatelliteClouds through
        /// IsCloudProvisioned. A binding therefore receives a fresh list each time, and no change
        /// notification is raised for this property here.
        /// </summary>
        public List<SatelliteCloud> AvailableSatelliteClouds
        {
            get
            {
                return location.SatelliteClouds.Where(IsCloudProvisioned).ToList();
            }
        }

        /// <summary>
        /// Setting a cloud raises its own notification first and then sets EnableChangeChannel to
        /// whether the value is non-null. A handler for SelectedSatelliteCloud's notification
        /// therefore still sees the previous EnableChangeChannel value. Clearing the selection with
        /// null disables channel change.
        /// </summary>
        public SatelliteCloud SelectedSatelliteCloud
        {
            get { return selectedSatelliteCloud; }
            set
            {
                selectedSatelliteCloud = value;
                this.RaisePropertyChanged(() => SelectedSatelliteCloud);
                if (SelectedSatelliteCloud != null)
                {
                    EnableChangeChannel = true;
                }
                else
                {
                    EnableChangeChannel = false;
                }
            }
        }

        /// <summary>
        /// Besides SelectedSatelliteCloud driving it, this can be set directly, so it may disagree
        /// with the selection if set elsewhere.
        /// </summary>
        public bool EnableChangeChannel
        {
            get
            {
                return enableChangeChannel;
            }
            set
            {
                enableChangeChannel = value;
                this.RaisePropertyChanged(() => EnableChangeChannel);
            }
        }

        /// <summary>
        /// This setter and the similar flag setters below raise PropertyChanged on every
        /// assignment, even when the value is unchanged, because no equality check is made.
        /// </summary>
        public bool IsOutOfDate
        {
            get
            {
                return isOutOfDate;
            }
            set
            {
                isOutOfDate = value;
                this.RaisePropertyChanged(() => IsOutOfDate);
            }
        }

        public bool IsConvertingToSecure
        {
            get
            {
                return isConvertingToSecure;
            }
            set
            {
                isConvertingToSecure = value;
                this.RaisePropertyChanged(() => IsConvertingToSecure);
            }
        }

        public bool IsTestingGroup
        {
            get
            {
                return isTestingGroup;
            }
            set
            {
                isTestingGroup = value;
                this.RaisePropertyChanged(() => IsTestingGroup);
            }
        }

        public bool IsSettingUpDemoMode
        {
            get
            {
                return isSettingUpDemoMode;
            }
            set
            {
                isSettingUpDemoMode = value;
                this.RaisePropertyChanged(() => IsSettingUpDemoMode);
            }
        }

        public bool HadErrorSettingUpDemo
        {
            get
            {
                return hadErrorSettingUpDemo;
            }
            set
            {
                hadErrorSettingUpDemo = value;
                this.RaisePropertyChanged(() => HadErrorSettingUpDemo);
            }
        }

        /// <summary>
        /// SyncRequired, the two OutOfSync flags and SyncConfirmationError are independent
        /// booleans; nothing here keeps them mutually exclusive.
        /// </summary>
        public bool SyncRequired
        {
            get
            {
                return syncRequired;
            }
            set
            {
                syncRequired = value;
                this.RaisePropertyChanged(() => SyncRequired);
            }
        }

        public bool OutOfSyncWithNetworkConnection
        {
            get
            {
                return  outOfSyncWithNetworkConnection;
            }
            set
            {
                outOfSyncWithNetworkConnection = value;
                this.RaisePropertyChanged(() => OutOfSyncWithNetworkConnection);
            }
        }

        public bool OutOfSyncWithoutNetworkConnection
        {
            get
            {
                return outOfSyncWithoutNetworkConnection;
            }
            set
            {
                outOfSyncWithoutNetworkConnection = value;
                this.RaisePropertyChanged(() => OutOfSyncWithoutNetworkConnection);
            }
        }

        public bool SyncConfirmationError
        {
            get
            {
                return syncConfirmationError;
            }
            set
            {
                syncConfirmationError = value;
                this.RaisePropertyChanged(() => SyncConfirmationError);
            }
        }

        public bool HadSuccessSettingUpDemo
        {
            get
            {
                return hadSuccessSettingUpDemo;
            }
            set
            {
                hadSuccessSettingUpDemo = value;

                this.RaisePropertyChanged(() => HadSuccessSettingUpDemo);
            }
        }

        public string CurrentSoftwareVersion
        {
            get
            {
                return System.Reflection.Assembly.GetEntryAssembly().GetName().Version.ToString();
            }
        }

        /// <summary>
        /// Returns the same Location reference the view model works on, so changes made through it
        /// affect every getter that reads location.
        /// </summary>
        public Location CurrentLocation
        {
            get
            {
                return location;
            }
        }

        /// <summary>
        /// The setter writes straight into location.Title and raises a change for HeaderString,
        /// because the header is built from the title. It raises no notification for
        /// InstallationName itself.
        /// </summary>
        public string InstallationName
        {
            get
            {
                return location.Title;
            }
            set
            {
                location.Title = value;
                RaisePropertyChanged(() => HeaderString);
            }
        }

        /// <summary>
        /// Worked cases: an open installation returns the bare title. A secure multipan-capable one
        /// also returns the bare title. Otherwise a secure installation titled "Lobby" on channel
        /// "15" gives "Lobby (Channel 15)". With no ActiveNetwork, the empty string is used and the
        /// result is "Lobby (Channel )".
        /// </summary>
        public string HeaderString
        {
            get
            {
                if (!location.IsSecureInstallation)
                {
                    return location.Title;
                }

                if (location.IsMultipanCapable)
                {
                    return location.Title;
                }

                var channelString = location.ActiveNetwork == null ? "" : location.ActiveNetwork.Channel;

                return location.Title + " (Channel " + channelString + ")";
            }
        }

        public bool IsShowingSettings
        {
            get
            {
                return isShowingSettings;
            }
            set
            {
                isShowingSettings = value;
                this.RaisePropertyChanged(() => IsShowingSettings);
            }
        }

        /// <summary>
        /// Assigning null leaves the current organization view model in place, yet PropertyChanged
        /// is still raised.
        /// </summary>
        public OrganizationViewModel OrganizationViewModel
        {
            get
            {
                return _organizationViewModel;
            }
            set
            {
                if (value != null && value != null)
                    _organizationViewModel = value;

                RaisePropertyChanged(() => OrganizationViewModel);
            }
        } 

        public bool IsConnecting
        {
            get
            {
                return this.isConnecting;
            }
            set
            {
                this.isConnecting = value;
                this.RaisePropertyChanged(() => IsConnecting);
            }
        }

        public bool IsOutOfRangeOfInstallation
        {
            get
            {
                return isOutOfRangeOfInstallation;
            }
            set
            {
                isOutOfRangeOfInstallation = value;
                this.RaisePropertyChanged(() => IsOutOfRangeOfInstallation);
            }
        }

        public bool IsReplacingRemote
        {
            get
            {
                return isReplacingRemote;
            }
            set
            {
                isReplacingRemote = value;
                this.RaisePropertyChanged(() => IsReplacingRemote);
            }
        }

        public bool ZigbeeDongleDisconnected
        {
            get
            {
                return zigbeeDongleDisconnected;
            }
            set
            {
                zigbeeDongleDisconnected = value;
                this.RaisePropertyChanged(() => ZigbeeDongleDisconnected);
            }
        }

        /// <summary>
        /// Accepts any ViewModelBase, including null, and notifies on each set; a view can bind a
        /// content presenter to it.
        /// </summary>
        public ViewModelBase ContentViewModel
        {
            get
            {
                return contentViewModel;
            }
            set
            {
                contentViewModel = value;
                this.RaisePropertyChanged(() => ContentViewModel);
            }
        }

        /// <summary>
        /// Read-only with no change notification, so a view bound to it will only see a new
        /// publishViewModel instance if it re-reads the property.
        /// </summary>
        public PublishViewModel PublishViewModel
        {
            get
            {
                return publishViewModel;
            }
        }

        public bool IsPublishing
        {
            get
            {
                return isPublishing;
            }
            set
            {
                isPublishing = value;
                this.RaisePropertyChanged(() => IsPublishing);
            }
        }

        public bool PromptUpdateInProgress
        {
            get
            {
                return promptUpdateInProgress;
            }
            set
            {
                promptUpdateInProgress = value;
                this.RaisePropertyChanged(() => PromptUpdateInProgress);
            }
        }

        /// <summary>
        /// PromptReplaceDevice, PromptChangeChannel and PromptChangeChannelFirmwareUpgrade are
        /// separate flags, and the setters do not clear one another.
        /// </summary>
        public bool PromptReplaceDevice
        {
            get
            {
                return promptReplaceDevice;
            }
            set
            {
                promptReplaceDevice = value;
                this.RaisePropertyChanged(() => PromptReplaceDevice);
            }
        }

        public bool PromptChangeChannel
        {
            get
            {
                return promptChangeChannel;
            }
            set
            {
                promptChangeChannel = value;
                this.RaisePropertyChanged(() => PromptChangeChannel);
            }
        }

        public bool PromptChangeChannelFirmwareUpgrade
        {
            get
            {
                return promptChangeChannelFirmwareUpgrade;
            }
            set
            {
                promptChangeChannelFirmwareUpgrade = value;
                this.RaisePropertyChanged(() => PromptChangeChannelFirmwareUpgrade);
            }
        }

        /// <summary>
        /// IsReplacingDevice, RequireReplaceRetry, ReplaceRepublishFail and IsReplaceSuccessful
        /// each change independently. Code that moves between replace outcomes must set and clear
        /// them itself.
        /// </summary>
        public bool IsReplacingDevice
        {
            get
            {
                return isReplacingDevice;
            }
            set
            {
                isReplacingDevice = value;
                RaisePropertyChanged(() => IsReplacingDevice);
            }
        }

        public bool RequireReplaceRetry
        {
            get
            {
                return requireReplaceRetry;
            }
            set
            {
                requireReplaceRetry = value;
                RaisePropertyChanged(() => RequireReplaceRetry);
            }
        }

        public bool ReplaceRepublishFail
        {
            get
            {
                return replaceRepublishFail;
            }
            set
            {
                replaceRepublishFail = value;
                this.RaisePropertyChanged(() => ReplaceRepublishFail);
            }
        }

        /// <summary>
        /// Text shown alongside a replace retry, notified on each set; it can be null until first
        /// assigned.
        /// </summary>
        public string RetryReplaceText
        {
            get
            {
                return retryReplaceText;
            }
            set
            {
                retryReplaceText = value;
                RaisePropertyChanged(() => RetryReplaceText);
            }
        }

        public bool IsReplaceSuccessful
        {
            get
            {
                return isReplaceSuccessful;
            }
            set
            {
                isReplaceSuccessful = value;
                this.RaisePropertyChanged(() => IsReplaceSuccessful);
            }
        }

        /// <summary>
        /// The property name uses "DMX" while the backing field uses "Dmx"; bindings must use the
        /// property's spelling.
        /// </summary>
        public bool ReplacementDeviceNeedsDMXPublish
        {
            get
            {
                return replacementDeviceNeedsDmxPublish;
            }
            set
            {
                replacementDeviceNeedsDmxPublish = value;
                RaisePropertyChanged(() => ReplacementDeviceNeedsDMXPublish);
            }
        }

        public string ReplacingText
        {
            get
            {
                return replacingText;
            }
            set
            {
                replacingText = value;
                RaisePropertyChanged(() => ReplacingText);
            }
        }

        public bool PromptFileWriteError
        {
            get
            {
                return promptFileWriteError;
            }
            set
            {
                promptFileWriteError = value;
                this.RaisePropertyChanged(() => PromptFileWriteError);
            }
        }

        /// <summary>
        /// The command is held in a readonly field, so the getter always returns the instance
        /// assigned at construction.
        /// </summary>
        public ICommand ExportCSVCommand
        {
            get
            {
                return exportCsvCommand;
            }
        }

        #region Commands for Sidebar Header

        public ICommand SettingsToggleCommand
        {
            get
            {
                return settingsToggleCommand;
            }
        }

        /// <summary>
        /// Like the other readonly-backed commands in this region, it has no setter, so it cannot
        /// be replaced after construction.
        /// </summary>
        public ICommand RetryInstallationConnect
        {
            get
            {
                return retryInstallationConnect;
            }
        }

        public ICommand LeaveReplaceDeviceCommand
        {
            get
            {
                return leaveReplaceDeviceCommand;
            }
        }

        public ICommand PromptInstallationDeleteCommand
        {
            get
            {
                return promptInstallationDeleteCommand;
            }
        }

        public ICommand PromptReplaceDeviceCommand
        {
            get
            {
                return promptReplaceDeviceCommand;
            }
        }

        /// <summary>
        /// Its backing field is not readonly, but there is no setter, so only code in this class
        /// can change which command this returns, and doing so raises no PropertyChanged.
        /// </summary>
        public ICommand PromptChangeChannelCommand
        {
            get
            {
                return promptChangeChannelCommand;
            }
        }

        public ICommand PromptConvertToSecureCommand
        {
            get
            {
                return promptConvertToSecureCommand;
            }
        }

        public ICommand ConvertToSecureCommand
        {
            get
            {
                return convertToSecureCommand;
            }
        }

        public ICommand PromptUpdateInProgressOkCommand
        {
            get
            {
                return promptUpdateInProgressOkCommand;
            }
        }

        public ICommand ReplaceDeviceCommand
        {
            get
            {
                return replaceDeviceCommand;
            }
        }

        public ICommand CancelReplaceDeviceCommand
        {
            get
            {
                return cancelReplaceDeviceCommand;
            }
        }

        public ICommand ChangeRemoteAccessCommand
        {
            get
            {
                return changeRemoteAccessCommand;
            }
        }

        public ICommand CancelChangeChannelCommand
        {
            get
            {
                return cancelChangeChannelCommand;
            }
        }

        public ICommand ChangeChannelCommand
        {
            get
            {
                return changeChannelCommand;
            }
        }

        public ICommand GoBackToInstallationRoot
        {
            get
            {
                return goBackToInstallationRoot;
            }
        }

        /// <summary>
        /// Unlike the readonly commands, this can be swapped at runtime, and the setter raises
        /// PropertyChanged so bound buttons pick up the new command.
        /// </summary>
        public ICommand GoToDeviceSettingsCommand
        {
            get
            {
                return goToDeviceSettingsCommandField;
            }
            set
            {
                goToDeviceSettingsCommandField = value;
                this.RaisePropertyChanged(() => GoToDeviceSettingsCommand);

            }
        }

        public ICommand GoToLampControlCommand
        {
            get
            {
                return goToLampControlCommandField;
            }
            set
            {
                goToLampControlCommandField = value;
                this.RaisePropertyChanged(() => GoToLampControlCommand);
            }
        }

        /// <summary>
        /// Paired with CannotGoToDeviceControlReason, but the two are set separately; neither
        /// setter updates the other.
        /// </summary>
        public bool CanGoToDeviceControl
        {
            get
            {
                return canGoToDeviceControl;
            }
            set
            {
                canGoToDeviceControl = value;
                this.RaisePropertyChanged(() => CanGoToDeviceControl);
            }
        }

        public string CannotGoToDeviceControlReason
        {
            get
            {
                return cannotGoToDeviceControlReason;
            }
            set
            {
                cannotGoToDeviceControlReason = value;
                this.RaisePropertyChanged(() => CannotGoToDeviceControlReason);
            }
        }

        /// <summary>
        /// Uses the goToOrganizationCommandBacking field and notifies on each set, so the bound
        /// command can be replaced.
        /// </summary>
        public ICommand GoToOrganizationCommand
        {
            get
            {
                return goToOrganizationCommandBacking;
            }
            set
            {
                goToOrganizationCommandBacking = value;
                this.RaisePropertyChanged(() => GoToOrganizationCommand);
            }
        }

        public ICommand OKDemoCommand
        {
            get
            {
                return okDemoCommand;
            }
        }

        public ICommand ContinueAnywayCommand
        {
            get
            {
                return continueAnywayCommand;
            }
        }

        public ICommand RetrySyncConfirmationCommand
        {
            get
            {
                return retrySyncConfirmationCommand;
            }
        }

        /// <summary>
        /// ConvertSecureRetryCommand, ConvertSecureCancelCommand and ProceedConvertCommand are
        /// getter-only over readonly fields, fixed at construction.
        /// </summary>
        public ICommand ConvertSecureRetryCommand
        {
            get { return convertSecureRetryCommand; }
        }

        public ICommand ConvertSecureCancelCommand
        {
            get { return convertSecureCancelCommand; }
        }

        /// <summary>
        /// Returns convertSecureCommandField. This is a different object from
        /// ConvertToSecureCommand, so bind each one to the intended button.
        /// </summary>
        public ICommand ProceedConvertCommand
        {
            get { return convertSecureCommandField; }
        }

        public ICommand PromptFileWriteErrorOkCommand
        {
            get
            {
                return promptFileWriteErrorOkCommand;
            }
        }

        /// <summary>
        /// Holds a PublishStatus value and notifies on every set, including repeats of the same
        /// value.
        /// </summary>
        public PublishStatus ChannelSelection
        {
            get { return channelSelection; }
            set
            {
                channelSelection = value;
                this.RaisePropertyChanged(() => ChannelSelection);
            }
        }

        /// <summary>
        /// Getter over a readonly field, so the same command instance is returned for the view
        /// model's lifetime.
        /// </summary>
        public ICommand OpenOnlineSupportCommand
        {
            get
            {
                return openOnlineSupportCommand;
            }
        } 
        #endregion

        #region Integration Warning Display

        /// <summary>
        /// Readonly-backed like the other commands, so the instance returned here never changes
        /// after construction.
        /// </summary>
        public ICommand ProceedWithIntegrationCommand
        {
            get
            {
                return proceedWithIntegrationCommand;
            }
        } 
        #endregion

        /// <summary>
        /// Independent of ProceedWithIntegrationCommand; the command's presence does not set or
        /// clear this flag in this code.
        /// </summary>
        public bool DisplayIntegrationWarning
        {
            get
            {
                return displayIntegrationWarning;
            }
            set
            {
                displayIntegrationWarning = value;
                this.RaisePropertyChanged(() => DisplayIntegrationWarning);
            }
        }

        /// <summary>
        /// Based on whether the location has been configured 
        /// with remote access or not
        /// </summary>
        public string ChangeRemoteAccessCommandText
        {
            // Recomputed on every read from CurrentLocation.RemoteAccessEnabled. No setter in this
            // class raises a change for this property, so a bound label only updates when it is
            // re-read.
            get
            {
                if (!CurrentLocation.RemoteAccessEnabled)
                    return "Enable Remote Access";
                return "Disable Remote Access";
            }
        }

        public bool SupportsRemoteAccess
        {
            // Both conditions must hold, and && evaluates LocationRules first, so
            // IsSecureInstallation is read only when the rule passes. An open installation always
            // yields false.
            get { return LocationRules.SupportsRemoteAccess(CurrentLocation) && CurrentLocation.IsSecureInstallation; }
        }

        /// <summary>
        /// DeviceToReplace and ReplacementDevice are plain strings that notify on each set and may
        /// be null until assigned.
        /// </summary>
        public string DeviceToReplace
        {
            get
            {
                return deviceToReplace;
            }
            set
            {
                deviceToReplace = value;
                this.RaisePropertyChanged(() => DeviceToReplace);
            }
        }

        public string ReplacementDevice
        {
            get
            {
                return replacementDevice;
            }
            set
            {
                replacementDevice = value;
                this.RaisePropertyChanged(() => ReplacementDevice);
            }
        }

        /// <summary>
        /// Notifies on every set; assigning null or an empty string is accepted without checks.
        /// </summary>
        public string ErrorText
        {
            get
            {
                return errorText;
            }
            set
            {
                errorText = value;
                this.RaisePropertyChanged(() => ErrorText);
            }
        }


    }
}
