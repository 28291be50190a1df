/*
 * Edits a hub's IP mode: either DHCP, or a static address, gateway and subnet mask typed as four
 * separate octet strings. Each octet setter runs ValidateOctet, and the first two mask octets also
 * turn 0 into 255. Refresh copies the stored settings of a single selected SatelliteCloud into the
 * option and octet fields. ApplySettingsAsync joins the octets with dots and passes them to the
 * persistence service. Failures are reported through the messenger, and every device item is
 * refreshed afterwards. The apply command is enabled only while exactly one device is selected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Oblania.Data.Services;
using Oblania.Data.Entities;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using Oblania.MockUp.Common;

public partial class HubIpSettingsViewModel : ViewModelBase, IOptionViewModel
{
    private OverlayService changeSet;
    private AppContext owner;
    private readonly IPersistenceService persistenceService;
    private Location location;
    private DeviceCollection deviceProvider;
    private IMessenger messenger;
    private readonly ICommand applyCommand;
    private IEnumerable<SettingOption> options;
    public IEnumerable<SettingOption> Options { get { return options; } set { options = value; } }
    public string DisplayTitle { get { return "IP Settings"; } }
    public string CannotApplyMessage { get { return "This should not appear"; } }
    private SettingOption selectedOption;
    public SettingOption SelectedOption
    {
        get { return selectedOption; }
        // OptionHasIpAddress is derived from the selection, so it is raised together with
        // SelectedOption.
        set
        {
            selectedOption = value;
            RaisePropertyChanged(() => SelectedOption);
            RaisePropertyChanged(() => OptionHasIpAddress);
        }
    }
    public ICommand ApplyCommand { get { return applyCommand; } }
    public bool ShowMessage { get { return false; } }
    private bool isVisible;
    public bool IsVisible { get { return isVisible; } set { isVisible = value; } }
    public bool OptionHasIpAddress
    { 
        // Option value 1 means static, which is when the address fields apply.
        get { return SelectedOption.SelectionValue == 1; }
        set { }
    }
    public bool ShowTakeEffectOption { 
        get { return true; }
    }

    private string ipAddressOctet1;
    public string IpAddressOctet1 
    {
        get { return ipAddressOctet1; }
        set { ipAddressOctet1 = ValidateOctet(value); RaisePropertyChanged(() => IpAddressOctet1); }
    }

    private string ipAddressOctet2;
    public string IpAddressOctet2
    {
        get { return ipAddressOctet2; }
        set { ipAddressOctet2 = ValidateOctet(value); RaisePropertyChanged(() => IpAddressOctet2); }
    }

    private string ipAddressOctet3;
    public string IpAddressOctet3
    {
        get { return ipAddressOctet3; }
        set { ipAddressOctet3 = ValidateOctet(value); RaisePropertyChanged(() => IpAddressOctet3); }
    }

    private string ipAddressOctet4;
    public string IpAddressOctet4
    {
        get { return ipAddressOctet4; }
        set { ipAddressOctet4 = ValidateOctet(value); RaisePropertyChanged(() => IpAddressOctet4); }
    }
    
    private string gwAddressOctet1;
    public string GwAddressOctet1
    {
        get { return gwAddressOctet1; }
        set { gwAddressOctet1 = ValidateOctet(value); RaisePropertyChanged(() => GwAddressOctet1); }
    }

    private string gwAddressOctet2;
    public string GwAddressOctet2
    {
        get { return gwAddressOctet2; }
        set { gwAddressOctet2 = ValidateOctet(value); RaisePropertyChanged(() => GwAddressOctet2); }
    }

    private string gwAddressOctet3;
    public string GwAddressOctet3
    {
        get { return gwAddressOctet3; }
        set { gwAddressOctet3 = ValidateOctet(value); RaisePropertyChanged(() => GwAddressOctet3); }
    }

    private string gwAddressOctet4;
    public string GwAddressOctet4
    {
        get { return gwAddressOctet4; }
        set { gwAddressOctet4 = ValidateOctet(value); RaisePropertyChanged(() => GwAddressOctet4); }
    }

    private string subnetMask1;
    public string SubnetMask1
    {
        get { return subnetMask1; }
        set { 
            subnetMask1 = ValidateOctet(value);
            //If the subnet mask is just 0 go to the beginning of the list
            if (subnetMask1 == "0") {
                subnetMask1 = "255";
            }
            RaisePropertyChanged(() => SubnetMask1);
        }
    }

    private string subnetMask2;
    public string SubnetMask2
    {
        get { return subnetMask2; }
        set { 
            subnetMask2 = ValidateOctet(value);
            //If the subnet mask is just 0 go to the beginning of the list
            if (subnetMask2 == "0") {
                subnetMask2 = "255";
            }
            RaisePropertyChanged(() => SubnetMask2);
        }
    }
    
    private string subnetMask3;
    public string SubnetMask3
    {
        get { return subnetMask3; }
        set { subnetMask3 = ValidateOctet(value); RaisePropertyChanged(() => SubnetMask3); }
    }
    
    private string subnetMask4;
    public string SubnetMask4
    {
        get { return subnetMask4; }
        set { subnetMask4 = ValidateOctet(value); RaisePropertyChanged(() => SubnetMask4); }
    }
    
    String staticIpApplySelectedOption;
    public string StaticIpApplySelectedOption
    {
        get { return staticIpApplySelectedOption; }
        set { staticIpApplySelectedOption = value; RaisePropertyChanged(() => StaticIpApplySelectedOption); }
    }

    /// <summary>
    /// The value is kept as typed when it parses to a positive int; anything else becomes "0". For
    /// example, "12" stays "12", while "abc", "-4" and "0" all give "0".
    /// </summary>
    private String ValidateOctet(String value){
        int result;
        if (int.TryParse(value, out result) && result > 0)
        {
            return value;
        }
        return "0";
    }

    public HubIpSettingsViewModel(AppContext Owner, DeviceCollection DeviceList, Location Location, IMessenger MessengerInstance, IPersistenceService Service)
    {
        owner = Owner;
        persistenceService = Service;
        deviceProvider = DeviceList;
        location = Location;
        messenger = MessengerInstance;
        // Apply runs SaveAsync and is enabled only when exactly one device item is selected.
        applyCommand = new RelayCommand((_) => SaveAsync(), (_) => HasSingleSelectedDevice());
        changeSet = new OverlayService();
    }
    /// <summary>
    /// The fields are loaded only when exactly one device is selected; with none or several, the
    /// current field values stay as they are.
    /// </summary>
    public void Refresh()
    {
        RaisePropertyChanged(() => ShowTakeEffectOption);
        RaisePropertyChanged(() => ShowMessage);
        IEnumerable<Device> selectedDevices = GetSelectedDevices();
        if (selectedDevices.Count() == 1)
        {
            SatelliteCloud satelliteCloud = selectedDevices.First() as SatelliteCloud;
            // Expects the selected device to be a SatelliteCloud, and expects Options to hold an
            // entry whose SelectionValue is 1 or 0 matching StaticIpEnabled, since First throws
            // otherwise.
            SelectedOption = Options.First(i => i.SelectionValue == (satelliteCloud.StaticIpEnabled ? 1 : 0));
            if (satelliteCloud.StaticIp != null)
            {
                string[] IpAddress = satelliteCloud.StaticIp.ToString().Split('.');
                string[] GwAddress = satelliteCloud.StaticGateway.ToString().Split('.');
                string[] SmAddress = satelliteCloud.StaticSubnetMask.ToString().Split('.');
                IpAddressOctet1 = IpAddress[0];
                IpAddressOctet2 = IpAddress[1];
                IpAddressOctet3 = IpAddress[2];
                IpAddressOctet4 = IpAddress[3];
                GwAddressOctet1 = GwAddress[0];
                GwAddressOctet2 = GwAddress[1];
                GwAddressOctet3 = GwAddress[2];
                GwAddressOctet4 = GwAddress[3];
                SubnetMask1 = SmAddress[0];
                SubnetMask2 = SmAddress[1];
                SubnetMask3 = SmAddress[2];
                SubnetMask4 = SmAddress[3];
            }
        }
    }
    public string GetCurrentValueAsJson(Device device) => GetDeviceLabel(device);
    public String GetDeviceLabel(Device device)
    {
        if (device is SatelliteCloud)
        {
            SatelliteCloud theSatellite = device as SatelliteCloud;
            String address = "0" + "." + "0" + "." + "0" + "." + "0";
            String gateway = "0" + "." + "0" + "." + "0" + "." + "0";
            String mask = "0" + "." + "0" + "." + "0" + "." + "0";
            if (theSatellite.StaticIp != null)
            {
                address = theSatellite.StaticIp;
                gateway = theSatellite.StaticGateway;
                mask = theSatellite.StaticSubnetMask;
            }
            // The address details are appended only while static IP is enabled; otherwise the
            // label is just the mode text.
            return (SatelliteCloud.GetHubIpMode(theSatellite) + (theSatellite.StaticIpEnabled ? " IP: " + address + " Gateway: " + gateway + " Subnet Mask: " + mask : ""));
        }
        return "Unknown";
    }
    private async void ApplySettingsAsync()
    {
        IEnumerable<Device>devicesList = GetSelectedDevices();
        HashSet<Device> theDevices = new HashSet<Device>(devicesList);
        // Only SelectionValue 0 (DHCP) and 1 (static) lead to a call; any other value sends
        // nothing but still refreshes the items.
        bool useDHCP = SelectedOption.SelectionValue == 0;
        bool useStatic = SelectedOption.SelectionValue == 1;
        try
        {
            if (useDHCP)
            {
                bool staticIP = !useDHCP;
                // In DHCP mode the typed address is still sent, but gateway and mask go as "0" and
                // the static flag as false.
                await persistenceService.SetIPAddressSettings(theDevices, FormatIpAddresses(),"0", "0","0", staticIP, true);
            }
            else if (useStatic)
            {
                // Static mode sends the joined gateway and mask octets with the static flag set.
                await persistenceService.SetIPAddressSettings(theDevices, FormatIpAddresses(), FormatGwAddress(), FormatSubnetMask(), "0", useStatic, true);
            }
        }
        catch (Exception e)
        {
            messenger.Send<MessageDefinitions.ViewModelMessage>(new MessageDefinitions.ViewModelMessage { ViewModel = new GeneralErrorViewModel(messenger) });
            messenger.Send<MessageDefinitions.ExceptionMessage>(new MessageDefinitions.ExceptionMessage { Error = e });
        }
        finally
        {
            foreach (DeviceItem device in deviceProvider.Devices)
            {
                device.Refresh();
            }
        }
    }

    private String FormatIpAddresses()
    {
        return IpAddressOctet1 + "." + IpAddressOctet2 + "." + IpAddressOctet3 + "." + IpAddressOctet4;
    }
    private String FormatGwAddress()
    {
        return GwAddressOctet1 + "." + GwAddressOctet2 + "." + GwAddressOctet3 + "." + GwAddressOctet4;
    }

    private String FormatSubnetMask()
    {
        return SubnetMask1 + "." + SubnetMask2 + "." + SubnetMask3 + "." + SubnetMask4;
    }

    private bool HasSingleSelectedDevice()
    {
        return deviceProvider.Devices.Where(i => i.IsSelected).Count() == 1;
    }

    private IEnumerable<Device> GetSelectedDevices()
    {
        return deviceProvider.Devices.Where(i => i.IsSelected).Select(i => i.Device);
    }

}
/// <summary>
/// Stores the DHCP/static choice as 0 or 1; Value, OptionHasIpAddress and the display text all read
/// this number.
/// </summary>
public class IpModeOption : SettingOption
{
    private int _value;
    public int SelectionValue { get { return _value; } set { _value = value; } }
    public override int Value => _value;
    public string DisplayValue { get { return SatelliteCloud.GetHubIpMode(SelectionValue == 1); } }

    public IpModeOption(bool value)
    {
        SelectionValue = value ? 1 : 0;
    }
}
