/*
 * Lets the user pick the Enhanced Wireless Reliability (broadcast acknowledgement) setting, which
 * is held on the location rather than per device. Refresh selects the option matching the
 * location's current value. The apply command is enabled only when LocationRules allows the
 * feature for the location. Apply writes the selected value back to the location and refreshes
 * every device item, while BroadcastAckOption maps a BroadcastAckSetting to its integer value and
 * a display label.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data.Entities;

public class BroadcastAckViewModel : GalaSoft.MvvmLight.ViewModelBase, IOptionViewModel
{
    #region Private Fields
    private readonly IInstallationDetailCommands _commands;
    private Location _location;
    private DeviceCollection _deviceCollection;
    private readonly AppContext _appContext;
    private IMessenger _messenger;
    private readonly ICommand _applyCommand;
    private IEnumerable<SettingOption> _options;
    private SettingOption _selectedOption;
    private bool _isVisible;
    #endregion
    #region Public Properties
    public IEnumerable<SettingOption> Options
    {
        get => _options;
        set => _options = value;
    }
    public string DisplayTitle => "Enhanced Wireless Reliability";
    public string CannotApplyMessage => "Some of the devices in your installation do not have up-to-date firmware.";
    public SettingOption SelectedOption
    {
        get => _selectedOption;
        set
        {
            _selectedOption = value;
            RaisePropertyChanged(nameof(SelectedOption));
        }
    }

    public ICommand ApplyCommand => _applyCommand;
    /// <summary>
    /// The message shows, and applying is blocked, whenever the location cannot configure broadcast
    /// acknowledgement.
    /// </summary>
    public bool ShowMessage => !LocationRules.CanConfigureBroadcastAck(_location);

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
    #endregion
    public BroadcastAckViewModel(DeviceCollection deviceCollection, IInstallationDetailCommands commands, Location location, AppContext appContext, IMessenger messenger)
    {
        _deviceCollection = deviceCollection;
        _location = location;
        _commands = commands;
        _appContext = appContext;
        _messenger = messenger;
        _applyCommand = new RelayCommand(a => Apply(), p => CanApply());
    }
    public void Refresh()
    {
        // Matches by integer value; if no option has the location's current value, the selection
        // becomes null.
        SelectedOption = Options.FirstOrDefault(p => p.AckValue == (int)_location.BroadcastAckEnabled);
    }
    public string GetCurrentValueAsJson(Device device) => GetAckModeLabel(device);
    /// <summary>
    /// The device argument is not used, so every device shows the same location-wide label.
    /// </summary>
    public string GetAckModeLabel(Device device)
    {
        return _location.DisplayBroadcastAckMode(_location.BroadcastAckEnabled);
    }
    private bool CanApply()
    {
        return !ShowMessage;
    }
    private void Apply()
    {
        // The integer value is cast back to BroadcastAckSetting, so option values must line up
        // with that enum.
        _location.BroadcastAckEnabled = (BroadcastAckSetting)SelectedOption.AckValue;
        foreach (var device in _deviceCollection.Devices)
        {
            device.Refresh();
        }
    }
}

public class BroadcastAckOption : SettingOption
{
    public int AckValue { get; set; } // 0=Not Supported, 1=Enabled, 2=Disabled
    public override int Value => AckValue;

    public string DisplayValue
    {
        get
        {
            // Values outside 0 to 2 fall through to "Unknown".
            switch (AckValue)
            {
                case 1:
                    return "Enabled";
                case 2:
                    return "Disabled";
                case 0:
                    return "Not supported";
                default:
                    return "Unknown";
            }
        }
    }
    public BroadcastAckOption(BroadcastAckSetting setting)
    {
        // Stores the enum's underlying integer; for example, the setting whose value is 1 displays
        // as "Enabled".
        AckValue = (int)setting;
    }
}
