/*
 * Holds the emergency mode option for the selected lamps and sends the new setting to the devices.
 * When applied, it sets EmergencyLamp on the chosen lamps, adds the other lamps on the same
 * satellite to the set, and sends a single light command through the injected service. If the send
 * fails, an error view and the exception go out through the messenger. Afterwards every device
 * item is refreshed. EmergencyModeOption stores its on/off choice as 1 or 0, which is the value
 * the view model compares against.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Oblania.Controller;
using Oblania.Data.Entities;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using Controller = Oblania.Controller.Controller;
using LampKind = Oblania.Data.Entities.LampType;
using Oblania.MockUp.Common;

public class EmergencyModeViewModel : ViewModelBase, IOptionViewModel
{
    private readonly IInstallationDetailCommands service;
    private Location location;
    private DeviceCollection deviceList;
    private IMessenger messenger;
    private readonly ICommand applyCommand;
    private IEnumerable<SettingOption> options;
    public IEnumerable<SettingOption> Options { get { return options; } set { options = value; } }
    public string DisplayTitle { get { return "Emergency Mode"; } }
    /// <summary>
    /// The text depends only on IsN3OrPlusLocation: the firmware prompt when the check fails, and
    /// the analog-port text when it passes (for example, when emergency mode is just disabled on
    /// the location).
    /// </summary>
    public string CannotApplyMessage
    {
        get
        {
            if (!((LocationRules.IsN3OrPlusLocation(location))))
            {
                return "Update firmware in Tech Tool to enable emergency mode on an N3 analog port";
            }
            else
            {
                return "Emergency Mode must be configured on an N3 Analog Port.";
            }
        }
    }
    private SettingOption selectedOption;
    public SettingOption SelectedOption { get { return selectedOption; } set { selectedOption = value; } }
    public ICommand ApplyCommand { get { return applyCommand; } }
    public bool ShowMessage { get { return ShouldShowMessage(); } }
    private bool isVisible;
    public bool IsVisible { get { return isVisible; } set { isVisible = value; } }
    public bool OptionHasIpAddress { get { return false; } set { } }
    public EmergencyModeViewModel(DeviceCollection DeviceList, IInstallationDetailCommands Service, Location Location, IMessenger MessengerInstance)
    {
        deviceList = DeviceList;
        location = Location;
        service = Service;
        messenger = MessengerInstance;
        // Runs ApplySetting; the command is enabled only while CanApplyAction returns true.
        applyCommand = new RelayCommand((_) => ApplySetting(), (_) => CanApplyAction());
    }
    public void Refresh()
    {
        // Only ShowMessage is re-raised, so bound views re-read the location state after it
        // changes.
        RaisePropertyChanged(() => ShowMessage);
    }
    /// <summary>
    /// The JSON value is the same plain label text, not an encoded object.
    /// </summary>
    public string GetCurrentValueAsJson(Device device) => GetDeviceLabel(device);
    public String GetDeviceLabel(Device device)
    {
        if (device is Lamp)
        {
            return (device as Lamp).EmMode;
        }
        return "Unknown";
    }
    
    /// <summary>
    /// True when the location has emergency mode disabled or fails the N3-or-plus check; this also
    /// blocks CanApplyAction.
    /// </summary>
    private bool ShouldShowMessage()
    {
        return !location.EmergencyModeEnabled || !LocationRules.IsN3OrPlusLocation(location);
    }
    private async void ApplySetting()
    {
        // A HashSet of the selected items' devices, so a device reached twice is only handled
        // once.
        HashSet<Device> devices = new HashSet<Device>(deviceList.Devices.Where(i => i.IsSelected).Select(i => i.Device));
        HashSet<Device> touchedLamps = new HashSet<Device>();
        try
        {
            foreach (Device dev in devices)
            {
                if (dev.DeviceType == Controller.DeviceTypes.Lamp)
                {
                    Lamp lamp = dev as Lamp;
                    if (lamp != null)
                    {
                        // A19 and A21 lamps get the same flag: SelectionValue 1 gives true, and 0
                        // gives false; other lamp types are not set here.
                        if (lamp.LampType == LampKind.A19)
                        {
                            lamp.EmergencyLamp = SelectedOption.SelectionValue == 1;
                        } else if(lamp.LampType == LampKind.A21)
                        {
                            lamp.EmergencyLamp = SelectedOption.SelectionValue == 1;
                        }
                    }
                    // Oblania lamps with a satellite push the flag to every lamp provisioned on
                    // that satellite, not only the selected one.
                    if (lamp.LampType == LampKind.Oblania && lamp.Satellite != null)
                    {
                        foreach (Lamp l in lamp.Satellite.ProvisionedLamps)
                        {
                            l.EmergencyLamp = SelectedOption.SelectionValue == 1;
                        }
                    }
                }
            }

            // Second pass: gathers the satellite's other lamps (every Id but the selected lamp's)
            // so the command also reaches the lamps changed above; UnionWith drops duplicates.
            touchedLamps = new HashSet<Device>();
            foreach (Device dev in devices)
            {
                if (dev.DeviceType == Controller.DeviceTypes.Lamp)
                {
                    Lamp lamp = dev as Lamp;
                    if (lamp != null)
                    {
                        if (lamp.LampType == LampKind.Oblania)
                        {
                            Satellite s = lamp.Satellite;
                            if (s != null)
                            {
                                touchedLamps.UnionWith(s.ProvisionedLamps.Where(l => l.Id != lamp.Id));
                            }
                        }
                    }
                }
            }
            devices.UnionWith(touchedLamps);
            try
            {
                // One command covers the whole combined set; a failure is reported through the
                // messenger instead of being rethrown.
                await service.SendToDeviceManager(DeviceSetFactory.LightCommand(devices, true), devices, false, false, true, true);
            }
            catch (Exception e)
            {
                messenger.Send<MessageDefinitions.ViewModelMessage>(new MessageDefinitions.ViewModelMessage { ViewModel = new GeneralErrorViewModel(messenger) });
                messenger.Send<MessageDefinitions.ExceptionMessage>(new MessageDefinitions.ExceptionMessage { Error = e });
            }
        } 
        finally
        {
            // Runs on success or failure and refreshes every listed item, selected or not.
            foreach (DeviceItem device in deviceList.Devices)
            {
                device.Refresh();
            }
        }
    }
    private bool CanApplyAction()
    {
        if (!ShouldShowMessage())
        {
            // Enabled only when no blocking message applies and at least one device is selected.
            return deviceList.Devices.Where(i => i.IsSelected).Count() > 0;
        }
        return false;
    }

}
public class EmergencyModeOption : SettingOption
{
    private int _value;
    public int SelectionValue { get { return _value; } set { _value = value; } }
    public override int Value => _value;
    /// <summary>
    /// True maps to 1 and false to 0 in the constructor, so the display text follows that same
    /// mapping.
    /// </summary>
    public string DisplayValue { get { return Lamp.DisplayEmMode(SelectionValue == 1); } }
    public EmergencyModeOption(bool value)
    {
        SelectionValue = value ? 1 : 0;
    }
    public string GetEmModeText(Device device)
    {
        Lamp lamp = device as Lamp;
        if (lamp == null)
        {
            return "Unkown";
        }
        // Any exception while reading EmMode gives the fallback text instead of propagating.
        try
        {
            return lamp.EmMode;
        }
        catch (Exception)
        {
            return "Unkown";
        }
    }
}
