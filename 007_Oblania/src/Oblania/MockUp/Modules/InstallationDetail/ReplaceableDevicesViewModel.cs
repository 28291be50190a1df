using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using Oblania.Data.Entities;
using Oblania.MockUp.Enums;

namespace Oblania.MockUp.Modules.InstallationDetail
{
    /// <summary>
    /// The detail screen's two device replacement steps (its remoteViewModel and remoteReplacementViewModel, shown while
    /// IsReplacingRemote): the installation's provisioned devices, of the sidebar's kind (LoadAsync(SidebarMode)) or
    /// all of them (LoadAsync()). Picking one hands its serial number to the replace prompt's device to be replaced.
    /// </summary>
    public class ReplaceableDevicesViewModel : ViewModelBase
    {
        private readonly Location location;
        private readonly Action<string> chooseDevice;
        private List<Device> devices;
        private Device selectedDevice;

        public ReplaceableDevicesViewModel(Location location, Action<string> chooseDevice)
        {
            this.location = location;
            this.chooseDevice = chooseDevice;
            devices = new List<Device>();
        }

        public List<Device> Devices
        {
            get { return devices; }
            set
            {
                devices = value;
                RaisePropertyChanged(() => Devices);
            }
        }

        public Device SelectedDevice
        {
            get { return selectedDevice; }
            set
            {
                selectedDevice = value;
                RaisePropertyChanged(() => SelectedDevice);
                if (value != null)
                    chooseDevice(value.Uri);
            }
        }

        /// <summary>The provisioned devices of the sidebar's kind; the modes that name no kind of device list them all.</summary>
        public async Task LoadAsync(SidebarMode mode)
        {
            IEnumerable<Device> ofKind;
            switch (mode)
            {
                case SidebarMode.Lamps:
                    ofKind = location.Lamps;
                    break;
                case SidebarMode.Keypads:
                    ofKind = location.Keypads;
                    break;
                case SidebarMode.Satellites:
                    ofKind = location.Satellites;
                    break;
                case SidebarMode.Hubs:
                    ofKind = location.SatelliteClouds;
                    break;
                default:
                    ofKind = location.ProvisionedDevices;
                    break;
            }
            Show(ofKind);
        }

        public async Task LoadAsync()
        {
            Show(location.ProvisionedDevices);
        }

        private void Show(IEnumerable<Device> candidates)
        {
            selectedDevice = null;
            RaisePropertyChanged(() => SelectedDevice);
            Devices = candidates.Where(device => device.IsProvisioned).OrderBy(device => device.Name).ToList();
        }
    }
}
