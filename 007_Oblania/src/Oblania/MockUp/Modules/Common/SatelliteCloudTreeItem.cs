/*
 * Shows a hub device as a tree node whose children are built from its lamps, keypads, satellites
 * and distributed controllers, and offers a hub channel picker plus a status remark. RefreshAsync
 * rebuilds the children, fills the channel list, subscribes to device added and removed messages
 * and sets the remark. A device added on the hub's network triggers a full child rebuild, run one
 * at a time under a semaphore. A device removed on that network drops just the matching child
 * node.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Oblania.Data.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Messaging;
using System.Windows.Data;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;

namespace Oblania.MockUp.Modules.Common
{
    public class SatelliteCloudTreeItem : DeviceTreeItem
    {
        private AppContext _DataController;
        private SatelliteCloud _SatelliteCloud;
        private IDialogService2 _DialogService;
        private bool _ShowChannelSelection;
        private ListCollectionView _AvailableChannels;
        private int _SelectedChannel;
        private bool _ShowSubItemsCount;
        private bool _ShowRemarks;
        /// <summary>
        /// Lets one OnDeviceAdded rebuild run at a time, so a second message cannot interleave its
        /// ClearChildren and AddChild calls with a rebuild already in progress.
        /// </summary>
        private readonly SemaphoreSlim _ReloadLock = new SemaphoreSlim(1, 1);

        public SatelliteCloud Cloud
        {
            get { return _SatelliteCloud; }
        }

        public bool ShowChannelSelection
        {
            get { return _ShowChannelSelection; }
            set { _ShowChannelSelection = value; RaisePropertyChanged(() => ShowChannelSelection); }
        }

        public ListCollectionView AvailableChannels
        {
            get { return _AvailableChannels; }
            set { _AvailableChannels = value; RaisePropertyChanged(() => AvailableChannels); }
        }

        public int SelectedChannel
        {
            get { return _SelectedChannel; }
            set { _SelectedChannel = value; RaisePropertyChanged(() => SelectedChannel); }
        }

        public override bool ShowSubItemsCount
        {
            get
            {
                // Returns the constructor flag; when it is false, LoadSubItems also builds no
                // children.
                if (_ShowSubItemsCount)
                    return true;
                else
                    return false;
            }             
        }

        public override int SubItemsCount
        {
            get
            {
                // Skips virtual lamps, as LoadSubItems does. Example: three lamps, one of them
                // virtual, plus one keypad gives 3.
                return this.Cloud.Devices.Where(x => !(x is Lamp) || !(x as Lamp).IsVirtual).Count();
            }
        }

        public static string HubCategory
        {
            get { return "Hubs"; }
        }

        public SatelliteCloudTreeItem(IMessenger messenger, IDialogService2 dialogService, SatelliteCloud satellite, AppContext dataController, FilterableTreeItem parent, bool addToParent = true, bool showChannelSelection = false, bool showSubItemsCount = true, bool showRemarks = true) : base(messenger, satellite, dataController, parent, addToParent, 30)
        {
            _DataController = dataController;
            _SatelliteCloud = satellite;
            _DialogService = dialogService;
            _ShowChannelSelection = showChannelSelection;
            _ShowSubItemsCount = showSubItemsCount;
            _ShowRemarks = showRemarks;
        }

        public override async Task RefreshAsync()
        {
            await LoadSubItems();

            PopulateChannels();

            _messenger.Register<MessageDefinitions.DeviceAddedMessage>(this, OnDeviceAdded);
            _messenger.Register<MessageDefinitions.DeviceRemovedMessage>(this, OnDeviceRemoved);

            // Remarks change only when the flag is set. "Unavailable" wins over the authentication
            // warning, and unlike UpdateRemarks, an earlier remark is not cleared when neither
            // case applies.
            if(_ShowRemarks)
            {
                if (!_DataController.ShowAlcyone(_SatelliteCloud))
                    Remarks = "Unavailable";
                else if (_ShowRemarks && _SatelliteCloud.Status == Oblania.Data.Entities.Device.DeviceStatus.Provisioned && !_SatelliteCloud.APIAuthEnabled)
                    Remarks = "API Authentication Disabled!";
            }
        }

        public void UpdateRemarks()
        {
            // The availability check runs even when remarks were turned off at construction. Only
            // the authentication warning honours _ShowRemarks.
            if (!_DataController.ShowAlcyone(_SatelliteCloud))
            {
                Remarks = "Unavailable";
                return;
            }

            if (_ShowRemarks && _SatelliteCloud.Status == Oblania.Data.Entities.Device.DeviceStatus.Provisioned && !_SatelliteCloud.APIAuthEnabled)
            {
                Remarks = "API Authentication Disabled!";
                return;
            }

            // Clears any earlier remark once neither condition holds.
            Remarks = "";
        }

        private void PopulateChannels()
        {
            //Add all channel options for hub
            List<ChannelInfo> hubChannels = new List<ChannelInfo>();

            // Channels 20 and 25 go in first so they lead the list. The loop then adds 11 to 24
            // without 15, giving 14 entries: 20, 25, 11–14, 16–19, 21–24.
            hubChannels.Add(new ChannelInfo(20, "Channel 20"));
            hubChannels.Add(new ChannelInfo(25, "Channel 25"));
            for (int channelIndex = 11; channelIndex <= 25; channelIndex++)
            {
                if(channelIndex == 15)
                    continue;

                // Skips channels already added, which keeps 20 and 25 from appearing twice.
                if (hubChannels.Where(x=>x.Channel == channelIndex).Count() == 0)
                    hubChannels.Add(new ChannelInfo(channelIndex, "Channel " + channelIndex));
            }

            //Make this channel collection into a list
            AvailableChannels = new ListCollectionView(hubChannels);
            // The default channel of 20 is set only when the view supports grouping.
            if(AvailableChannels.GroupDescriptions != null)
            {
                AvailableChannels.GroupDescriptions.Add(new PropertyGroupDescription("Channel", new ChannelCategoryConverter()));

                SelectedChannel = 20;
            }
        }

        private async void OnDeviceAdded(MessageDefinitions.DeviceAddedMessage m)
        {
            // Ignores messages that lack a device or network, or that belong to another network.
            if (m == null || m.Device == null || m.Device.Network == null || !m.Device.Network.Equals(_SatelliteCloud.Network))
                return;

            // Waits for any rebuild still running. The finally block releases the lock even if
            // loading throws, so later messages are not blocked.
            await _ReloadLock.WaitAsync();
            try
            {
                await LoadSubItems();
            }
            finally
            {
                _ReloadLock.Release();
            }
        }

        private async void OnDeviceRemoved(MessageDefinitions.DeviceRemovedMessage m)
        {
            if (m == null || m.Device == null || m.Device.Network == null || !m.Device.Network.Equals(_SatelliteCloud.Network))
                return;

            // Searches only direct children and removes the first device item equal to the removed
            // device. If none matches, nothing changes.
            FilterableTreeItem item = Children.Where(x => x is DeviceTreeItem && (x as DeviceTreeItem).Device != null && (x as DeviceTreeItem).Device.Equals(m.Device)).FirstOrDefault();
            if (item != null)
                RemoveChild(item);
        }

        private async Task LoadSubItems()
        {
            // Clearing first stops a rebuild from duplicating nodes. When the flag is off, the
            // node is left with no children.
            ClearChildren();

            if (!_ShowSubItemsCount)
                return;
                             
            //Add Lamps
            foreach (Device device in _SatelliteCloud.Devices.Where(x => x is Lamp))
            {
                // Null entries and virtual lamps get no node, which matches SubItemsCount.
                if (device == null || (device as Lamp).IsVirtual)
                    continue;

                // Lamp nodes come from the dialog service. The other kinds are built here and
                // refreshed through RefreshedAsync. Each node is awaited in turn, so children are
                // added one by one: lamps, then keypads, satellites and controllers.
                AddChild(await _DialogService.CreateLampItemAsync(device as Lamp, _DataController, this, 30));
            }

            //Add Keypads
            foreach (Device device in _SatelliteCloud.Devices.Where(x => x is Keypad))
            {
                if (device == null)
                    continue;

                // Each KeypadTreeItem is refreshed before it is added.
                AddChild(await RefreshedAsync(new KeypadTreeItem(_messenger, device as Keypad, _DataController, this, true, 30)));
            }

            //Add Satellite
            foreach (Device device in _SatelliteCloud.Devices.Where(x => x is Satellite))
            {
                if (device == null)
                    continue;

                // Each SatelliteTreeItem is refreshed before it is added.
                AddChild(await RefreshedAsync(new SatelliteTreeItem(_messenger, device as Satellite, _DataController, this, true, 30)));
            }

            //Add Distributed Controller
            foreach (Device device in _SatelliteCloud.Devices.Where(x => x is DistributedController))
            {
                if (device == null)
                    continue;

                // Unlike the other kinds, this constructor is not given the value 30.
                AddChild(await RefreshedAsync(new DistributedControllerTreeItem(_messenger, device as DistributedController, _DataController, this, true)));
            }
        }

        /// <summary>A hub's device item made here, loaded as the factory's are.</summary>
        private static async Task<FilterableTreeItem> RefreshedAsync(DeviceTreeItem item)
        {
            // Awaiting the refresh means the caller adds a node that is already loaded.
            await item.RefreshAsync();
            return item;
        }
    }
}
