/*
 * Drives the API authentication setting for the selected hub devices. ShowMessage and CanApply
 * decide whether the apply command is enabled. Apply writes the chosen option onto each selected
 * SatelliteCloud and syncs it through the installation commands. Failures are logged and shown in
 * an error overlay, and every device item is refreshed afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data.Entities;
using Oblania.Data.Services;

public class ApiAuthenticationViewModel : GalaSoft.MvvmLight.ViewModelBase, IOptionViewModel
{
    private OverlayService _overlayService;
    private readonly IInstallationDetailCommands _commands;
    private Location _location;
    private DeviceCollection _deviceCollection;
    private IMessenger _messenger;
    private SettingOption _selectedOption;
    private readonly ICommand _applyCommand;
    private IPersistenceService _persistenceService;
    private IEnumerable<SettingOption> _options;
    private bool _isVisible;
    #region Public Properties
    public IEnumerable<SettingOption> Options
    {
        get => _options;
        set => _options = value;
    }
    public string DisplayTitle => "API Authentication";
    /// <summary>
    /// The remote-access text wins whenever remote access is on, even if firmware would also block
    /// the change.
    /// </summary>
    public string CannotApplyMessage => _location.RemoteAccessEnabled
        ? "Disabling API Authentication is not allowed when Remote Access is enabled."
        : "Update firmware in Tech Tool to enable or disable API Authenciation.";
    public SettingOption SelectedOption
    {
        get => _selectedOption;
        set
        {
            _selectedOption = value;
            RaisePropertyChanged(() => SelectedOption);
        }
    }

    public ICommand ApplyCommand => _applyCommand;
    /// <summary>
    /// True when remote access is on or any selected SatelliteCloud fails the hub OAuth check,
    /// while selected devices of other types are ignored. For example, with two selected clouds
    /// where one fails the check, the message shows and applying is blocked.
    /// </summary>
    public bool ShowMessage => _location.RemoteAccessEnabled || GetSelectedDevices().OfType<SatelliteCloud>().Any(d => !LocationRules.CanConfigureHubOAuth(d));
    public bool IsVisible
    {
        get => _isVisible;
        set => _isVisible = value;
    }
    public bool OptionHasIpAddress
    {
        get
        {
            return false;
        }
        set
        {
        }
    }
    public bool ShowTakeEffectOption => false;

    #endregion
    public ApiAuthenticationViewModel(IInstallationDetailCommands commands, DeviceCollection deviceCollection, Location location, IMessenger messenger, IPersistenceService persistenceService)
    {
        _commands = commands;
        _deviceCollection = deviceCollection;
        _location = location;
        _messenger = messenger;
        _persistenceService = persistenceService;
        _applyCommand = new RelayCommand(a => Apply(), p => CanApply());
        _overlayService = new OverlayService();
    }

    /// <summary>
    /// Only ShowMessage is re-announced, since it depends on the current selection; SelectedOption
    /// is left unchanged.
    /// </summary>
    public void Refresh()
    {
        RaisePropertyChanged(() => ShowMessage);
    }

    public string GetCurrentValueAsJson(Device device) => GetOAuthModeLabel(device);
    public string GetOAuthModeLabel(Device device)
    {
        if (device is SatelliteCloud cloud)
        {
            return SatelliteCloud.GetHubOAuthMode(cloud.APIAuthEnabled);
        }
        // Any device that is not a SatelliteCloud gets this label.
        return "Unknown";
    }

    private bool CanApply()
    {
        // Requires no blocking message and at least one selected device.
        return ShowMessage == false && GetSelectedDevices().Count() > 0;
    }

    private IEnumerable<Device> GetSelectedDevices()
    {
        return _deviceCollection.Devices.Where(p => p.IsSelected).Select(p => p.Device);
    }

    private async void Apply()
    {
        // The set drops duplicate selections so each device is updated and synced once.
        var selectedDevices = new HashSet<Device>(GetSelectedDevices());
        foreach (var bridge in selectedDevices.OfType<SatelliteCloud>())
        {
            // Only option value 1 enables authentication; any other value disables it.
            bridge.APIAuthEnabled = this.SelectedOption.AckValue == 1;
        }
        var err = false;
        try
        {
            await _commands.SyncPropertiesFromSatellitesAsync(DeviceSetFactory.FromDevices(selectedDevices), selectedDevices, false, true, false, false);
        }
        catch (Exception e)
        {
            _persistenceService.CreateExceptionEvent(e, _location, "", null);
            err = true;
        }
        // The error overlay is shown after the catch block, once the exception has been logged.
        if (err)
        {
            await _overlayService.ShowErrorAsync("Unexpected Error", "Please contact Oblania Support for help", "");
        }
        // Runs whether or not the sync failed, so every item re-reads its device.
        foreach (var device in _deviceCollection.Devices)
        {
            device.Refresh();
        }
    }
}
