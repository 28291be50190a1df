/*
 * Wraps device entities as list rows and provides two option view models that write a chosen
 * setting onto the selected lamps and push the change to the devices. Both view models read the
 * selected rows of a shared DeviceCollection, copy the value of SelectedOption onto each suitable
 * Lamp entity, send the resulting device set through
 * IInstallationDetailCommands.UpdateDevicesInLocation, and then refresh every row. SelectedOption
 * must be the option type matching its view model before ApplyCommand runs, because it is cast
 * with as and used without a null check. Failures of the update call are reported through the
 * messenger instead of propagating.
 */
using Oblania.MockUp.Common;
using Oblania.Controller;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GalaSoft.MvvmLight;
using System.Windows.Input;
using GalaSoft.MvvmLight.Messaging;
using LampMode = Oblania.Data.Entities.TriacType;
using Controller = Oblania.Controller.Controller;
using LampKind = Oblania.Data.Entities.LampType;

  /// <summary>
  /// List row for a Lamp that keeps the typed entity next to the base DeviceItem.
  /// </summary>
  public class LampItem : DeviceItem
  {
		#region Members
		private Oblania.Data.Entities.Lamp _device;
	#endregion

	#region Public Interface
	public Oblania.Data.Entities.Lamp Lamp { get { return _device; } }
	
	public override string Name
	{
	  get
	  {
	    // Relay and Dimming lamps show their own name. Any other lamp type is shown as a group
	    // under its satellite, which therefore must be non-null here.
	    if (_device.LampType == LampKind.Relay || _device.LampType == LampKind.Dimming)
	      return _device.Name;
	    
	    return $"G2s on {_device.Satellite.Name}";
	  }
	}
	#endregion 
	 
	#region Construction
  public LampItem(Oblania.Data.Entities.Lamp device, Func<Oblania.Data.Entities.Device, IEnumerable<string>> deviceAttributes, AppContext caller)
    : base(device, deviceAttributes, caller)
  {
    _device = device;
  }
	#endregion
	 
  }

  /// <summary>
  /// Option page that sets the restore-state flag. Apply is gated on the location's firmware check.
  /// </summary>
  public class RestoreStateViewModel : ViewModelBase, IOptionViewModel
  {
    #region Members
    private readonly IInstallationDetailCommands _techTool;
    private Oblania.Data.Entities.Location _location;
    private DeviceCollection _devices;
    private IMessenger _messenger;
    private ICommand _applyCommand;
    private bool _isVisible;

    #endregion

    #region Public Interface
    public IEnumerable<SettingOption> Options { get; set; }

    public string DisplayTitle { get { return "Restore Last State on Power Cycle"; } }

    public string CannotApplyMessage { get { return  "Update all firmware in Tech Tool to enable this feature."; } }

    public SettingOption SelectedOption { get; set; }

    public ICommand ApplyCommand { get { return _applyCommand; } }    

    public bool ShowMessage { get { return ShowMessageImpl(); } }

    public bool IsVisible
    {
      get { return _isVisible; }
      set { _isVisible = value; }
    }
    public bool OptionHasIpAddress
    {
      get { return false; }
      set { }
    }
    #endregion

    #region Construction
    public RestoreStateViewModel(DeviceCollection devices, IInstallationDetailCommands techTool, Oblania.Data.Entities.Location location, IMessenger messenger)
    {
      _devices = devices;
      _location = location;
      _techTool = techTool;
      _messenger = messenger;
      // OnApply ignores the command argument, and CanApply decides whether the command is enabled.
      _applyCommand = new RelayCommand(arg => OnApply(), arg => CanApply());
    }
    #endregion

    public void Refresh()
    {
      // Only ShowMessage is re-announced, so the view re-reads the firmware check.
      RaisePropertyChanged(() => ShowMessage);
    }

    /// <summary>
    /// Returns the same plain display text as GetStateDisplay, with no further encoding.
    /// </summary>
    public string GetCurrentValueAsJson(Oblania.Data.Entities.Device device) => GetStateDisplay(device);
    public string GetStateDisplay(Oblania.Data.Entities.Device device)
    {
      if (device is Oblania.Data.Entities.Lamp)
        return (device as Oblania.Data.Entities.Lamp).RestoreStateMode;
      
      // Any device that is not a Lamp has no restore state to show.
      return "Unknown";
    }
    
    #region Private Helpers

    private bool ShowMessageImpl()
    {
      // ShowMessage and CanApply both depend on this, so an outdated location both shows the
      // message and disables Apply.
      return !LocationRules.IsAllUpdatedForPersonality(_location);
    }

    private async void OnApply()
    {
      // A set, so that the peer lamps added below appear once even when they were also selected.
      HashSet<Oblania.Data.Entities.Device> devices = new HashSet<Oblania.Data.Entities.Device>(_devices.Devices.Where(p => p.IsSelected).Select(p => p.Device));

      foreach (var dev in devices.Where(p => p.DeviceType == Controller.DeviceTypes.Lamp))
      {
        Oblania.Data.Entities.Lamp lamp = dev as Oblania.Data.Entities.Lamp;
        if(lamp != null)
        {
          if(lamp.LampType == LampKind.Relay || lamp.LampType == LampKind.Dimming)
          {
            // RestoreStateValue 1 means restore. 0, or any other value, stores false.
            lamp.RestoreState = (SelectedOption as RestoreStateOption).RestoreStateValue == 1;
          }
          else if (lamp.LampType == LampKind.SatellitePowerPort && lamp.Satellite != null)
          {
            // If setting G2 state by child, we need to change all G2's on the satellite at the same time
            foreach (var l in lamp.Satellite.ProvisionedLamps)
            {
              // This can change lamps that were not selected. The peer pass below adds them to the
              // update set so the change is sent.
              l.RestoreState = (SelectedOption as RestoreStateOption).RestoreStateValue == 1;
            }
          }
        }
      }

      // Get all G2's on the same satellite that will be updated at same time
      HashSet<Oblania.Data.Entities.Device> peers = new HashSet<Oblania.Data.Entities.Device>();
      // Example: selecting one of three power ports on a satellite adds the other two, so all
      // three are sent together.
      foreach (var dev in devices.Where(p => p.DeviceType == Controller.DeviceTypes.Lamp))
      {
        Oblania.Data.Entities.Lamp lamp = dev as Oblania.Data.Entities.Lamp;
        if (lamp != null && lamp.LampType == LampKind.SatellitePowerPort)
        {
          Oblania.Data.Entities.Satellite s = lamp.Satellite;
          if(s != null)
            peers.UnionWith(s.ProvisionedLamps.Where(l => l.Id != lamp.Id));
        }
      }
      // The union happens after the loop because changing a HashSet while enumerating it would
      // throw.
      devices.UnionWith(peers);
      
      try
      {
        await _techTool.UpdateDevicesInLocation(DeviceSetFactory.Convert(devices), devices, noPeers: false, updateEnergyReports: false, updateWirelessParams: false, updateLighting: false);
      }
      catch (Exception ex)
      {
        // The error view is requested first and the exception is sent after it. Execution then
        // continues to the row refresh.
        _messenger.Send(new MessageDefinitions.ViewModelMessage() { ViewModel = new GeneralErrorViewModel(_messenger) });
        _messenger.Send(new MessageDefinitions.ExceptionMessage() { Error = ex });
      }

      // Every row is refreshed, not only the selected ones, and this runs whether or not the
      // update failed.
      foreach (var device in _devices.Devices)
      {
        device.Refresh();
      }
    }

    private bool CanApply()
    {      
      // Needs a location that passes the firmware check and at least one selected row.
      return ShowMessageImpl() == false && _devices.Devices.Where(p => p.IsSelected).Count() > 0;
    }
    #endregion

  }
  
  /// <summary>
  /// Holds the restore flag as 0 or 1. Value and RestoreStateValue read the same field.
  /// </summary>
  public class RestoreStateOption : SettingOption
  {

    #region Members
    private int _value;
    #endregion

    #region Public Interface
    public int RestoreStateValue { get { return _value; } set { _value = value; } }
    public override int Value => _value;
    
    /// <summary>
    /// Only the value 1 is displayed as restore enabled.
    /// </summary>
    public string DisplayValue { get { return Oblania.Data.Entities.Lamp.DisplayRestoreStateMode(RestoreStateValue == 1); } }    

    #endregion

    #region Construction
    public RestoreStateOption(bool restoreState)
    {
      RestoreStateValue = restoreState ? 1 : 0;
    }
    #endregion

    #region Private Helpers
    /// <summary>
    /// A non-Lamp device is routed into the catch by the throw, so it and any exception from
    /// RestoreStateMode return the fallback text as spelled.
    /// </summary>
    public string GetRestoreStateMode(Oblania.Data.Entities.Device device)
    {
      try
      {
        Oblania.Data.Entities.Lamp lamp = device as Oblania.Data.Entities.Lamp;
        if (lamp == null)
          throw new NullReferenceException();

        return (lamp).RestoreStateMode;
      }
      catch(Exception)
      {
        return "Unkown";
      }
    }
    #endregion
  }

  /// <summary>
  /// Option page that sets the triac mode. It uses the same apply and refresh sequence as
  /// RestoreStateViewModel, but without satellite peers.
  /// </summary>
  public class LineVoltageViewModel : ViewModelBase, IOptionViewModel
  {
    #region Members
    private readonly IInstallationDetailCommands _techTool;
    private Oblania.Data.Entities.Location _location;
    private DeviceCollection _devices;
    private IMessenger _messenger;
    private ICommand _applyCommand;
    private bool _isVisible;

    #endregion

    #region Public Interface
    public IEnumerable<SettingOption> Options { get; set; }
    
    public string DisplayTitle { get { return "Line Voltage Dimming"; } }

    public string CannotApplyMessage { get { return "Some of the selected devices are not compatible with line voltage dimming."; } }

    public SettingOption SelectedOption { get; set; }

    public ICommand ApplyCommand { get { return _applyCommand; } }

    public bool ShowMessage { get { return ShowMessageImpl(); } }

    public bool IsVisible
    {
      get { return _isVisible; }
      set { _isVisible = value; }
    }
    public bool OptionHasIpAddress
    {
      get { return false; }
      set { }
    }

    #endregion

    #region Construction
    public LineVoltageViewModel(DeviceCollection devices, IInstallationDetailCommands techTool, Oblania.Data.Entities.Location location, IMessenger messenger)
    {
      _devices = devices;
      _location = location;
      _techTool = techTool;
      _messenger = messenger;      
      _applyCommand = new RelayCommand(arg => OnApply(), arg => CanApply());
    }
    #endregion

    public void Refresh()
    {
      RaisePropertyChanged(() => ShowMessage);
    }

    public string GetCurrentValueAsJson(Oblania.Data.Entities.Device device) => GetTriacText(device);
    public string GetTriacText(Oblania.Data.Entities.Device device)
    {
      if (device is Oblania.Data.Entities.Lamp)
      {
        // Unsupported lamps report "Not Supported" before TriacMode is read.
        if(!LocationRules.IsLampTechToolPropertySupported(device as Oblania.Data.Entities.Lamp))
          return "Not Supported";
        
        return (device as Oblania.Data.Entities.Lamp).TriacMode;
      }
      
      return "Unknown";
    }

    #region Private Helpers

    private bool ShowMessageImpl()
    {
      // True if any selected row is not a Lamp or is an unsupported Lamp. Example: two supported
      // lamps and one keypad selected gives true. With nothing selected it gives false.
      return _devices.Devices.Where(p => p.IsSelected).Where(p => !(p.Device is Oblania.Data.Entities.Lamp) || !LocationRules.IsLampTechToolPropertySupported(p.Device as Oblania.Data.Entities.Lamp)).Any();      
    }

    private async void OnApply()
    {
      // No peer expansion here. Lamps other than Relay and Dimming keep their setting but stay in
      // the set passed to ConvertLamps.
      HashSet<Oblania.Data.Entities.Device> devices = new HashSet<Oblania.Data.Entities.Device>(_devices.Devices.Where(p => p.IsSelected).Select(p => p.Device));
      foreach (var dev in devices.Where(p => p.DeviceType == Controller.DeviceTypes.Lamp))
      {
        Oblania.Data.Entities.Lamp lamp = dev as Oblania.Data.Entities.Lamp;
        if (lamp != null)
        {
          if (lamp.LampType == LampKind.Relay || lamp.LampType == LampKind.Dimming)
          {
            // Casts the stored int back to the triac enum, reversing the conversion done in the
            // TriacModeOption constructor.
            lamp.TriacSetting = (LampMode)(SelectedOption as TriacModeOption).TriacValue;
          }          
        }
      }
            
      try
      {
        await _techTool.UpdateDevicesInLocation(DeviceSetFactory.ConvertLamps(devices), devices, noPeers: false, updateEnergyReports: false, updateWirelessParams: false, updateLighting: false);
      }
      catch (Exception ex)
      {
        _messenger.Send(new MessageDefinitions.ViewModelMessage() { ViewModel = new GeneralErrorViewModel(_messenger) });
        _messenger.Send(new MessageDefinitions.ExceptionMessage() { Error = ex });
      }

      foreach (var device in _devices.Devices)
      {
        device.Refresh();
      }
    }    
    
    private bool CanApply()
    {
      // Because ShowMessageImpl rejects any non-lamp or unsupported selection, Apply is enabled
      // only when every selected row is a supported lamp.
      return ShowMessageImpl() == false && _devices.Devices.Where(p => p.IsSelected).Count() > 0;
    }
    #endregion
  }

  /// <summary>
  /// Stores a triac enum value as an int. Value and TriacValue share one field.
  /// </summary>
  public class TriacModeOption : SettingOption
  {
    #region Members
    private int _value;
    #endregion

    #region Public Interface
    public int TriacValue { get { return _value; } set { _value = value; } }
    public override int Value => _value;

    /// <summary>
    /// Converts the int back to the enum for display, so a value set directly through TriacValue
    /// must be a valid mode.
    /// </summary>
    public string DisplayValue { get { return Oblania.Data.Entities.Lamp.DisplayTriacMode((LampMode)TriacValue); } }


    #endregion

    #region Construction
    public TriacModeOption(LampMode triacSetting)
    {
      TriacValue = (int)triacSetting;
    }
    #endregion
  }

  /// <summary>
  /// List row for a Satellite that keeps the typed entity next to the base DeviceItem.
  /// </summary>
  public class SatelliteItem : DeviceItem
  {
		#region Members
		private Oblania.Data.Entities.Satellite _device;
  #endregion

  #region Public Interface

  public Oblania.Data.Entities.Satellite Satellite { get { return _device; } }

  #endregion

  #region Construction
  public SatelliteItem(Oblania.Data.Entities.Satellite device, Func<Oblania.Data.Entities.Device, IEnumerable<string>> deviceAttributes, AppContext caller)
    : base(device, deviceAttributes, caller)
  {
    _device = device;
  }
    
  #endregion
  }

  /// <summary>
  /// List row for a Keypad that keeps the typed entity next to the base DeviceItem.
  /// </summary>
  public class KeypadItem : DeviceItem
  {
    #region Members
		private Oblania.Data.Entities.Keypad _device;
  #endregion

  #region Public Interface

  public Oblania.Data.Entities.Keypad Keypad { get { return _device; } }	
	#endregion
	 
	#region Construction
  public KeypadItem(Oblania.Data.Entities.Keypad device, Func<Oblania.Data.Entities.Device, IEnumerable<string>> deviceAttributes, AppContext caller)
   : base(device, deviceAttributes, caller)
  {
    _device = device;
  }
	#endregion
	}
