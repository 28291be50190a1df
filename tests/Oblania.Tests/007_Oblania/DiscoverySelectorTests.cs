using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data.Entities;
using Oblania.Data.Services;
using Oblania.MockUp.Modules.Organization;
using Xunit;

namespace Oblania.Tests.Screens
{
    /// <summary>
    /// The two dialogs the organization screen opens before a discovery (made as the factory's
    /// CreateN4SelectorAsync / CreateDiscoveryRangeSelectorAsync make them): each shows itself through the
    /// messenger and answers with its button. Their buttons' commands are WPF-dispatched (InitializeAsync makes
    /// them), which Mono can't load, so the test runs what each button runs.
    /// </summary>
    public class DiscoverySelectorTests
    {
        static void Press(object dialog, string button)
        {
            dialog.GetType().GetMethod(button, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dialog, new object[] { null });
        }

        static SatelliteCloud AddHub(Location location, string name, bool provisioned)
        {
            SatelliteCloud hub = new SatelliteCloud { Name = name, SerialNumber = name, IsProvisioned = provisioned };
            DeviceEntityHelper.AttachNewDevice(location, hub, new Network(location));
            return hub;
        }

        [Fact]
        public async Task The_hub_picker_offers_the_provisioned_hubs_and_answers_with_the_one_picked()
        {
            var messenger = new Messenger();
            int shown = 0;
            messenger.Register<MessageDefinitions.ViewModelMessage>(this, m => shown++);
            Location location = new Location();
            AddHub(location, "Hall", true);
            SatelliteCloud roof = AddHub(location, "Roof", true);
            AddHub(location, "Spare", false);

            var picker = new N4SelectorViewModel(location, messenger, false, DiscoveryRange.AllNetworks);
            // Each hub heads its own network, so it counts as that network's one device.
            Assert.Equal(new[] { "Hall (1 device on network)", "Roof (1 device on network)" }, picker.AvailableSatelliteClouds.Select(c => c.DisplayString));
            Assert.Equal("Hall", picker.SelectedSatelliteCloud.Name);
            Assert.True(picker.OkButtonEnabled);

            Task<ConfirmationResult> answer = picker.ShowDialogAsync();
            Assert.Equal(1, shown);
            picker.SelectedSatelliteCloudComboBoxItem = picker.AvailableSatelliteClouds[1];
            Press(picker, "ClosePanelAffirmativeCommand");   // Find Devices
            Assert.Equal(ConfirmationResult.Acknowledged, await answer);
            Assert.Same(roof, picker.SelectedSatelliteCloud);
            Assert.Equal(DiscoveryRange.AllNetworks, (DiscoveryRange)picker.DeviceDiscoveryRange);

            // An installation without a provisioned hub has nothing to search: its Find Devices stays off.
            Location empty = new Location();
            AddHub(empty, "Spare", false);
            Assert.False(new N4SelectorViewModel(empty, messenger, false, DiscoveryRange.SingleNetwork).OkButtonEnabled);
        }

        [Fact]
        public async Task The_range_picker_answers_OK_with_the_range_picked_and_Cancel_apart()
        {
            var messenger = new Messenger();
            var picker = new DiscoveryRangeSelectorViewModel(messenger, DiscoveryRange.Normal);
            Assert.Equal(DiscoveryRange.Normal, (DiscoveryRange)picker.DeviceDiscoveryRange);

            Task<ConfirmationResult> answer = picker.ShowDialogAsync();
            picker.DeviceDiscoveryRange = (int)DiscoveryRange.Maximum;
            Press(picker, "ClosePanelAffirmativeCommand");
            Assert.Equal(ConfirmationResult.Acknowledged, await answer);
            Assert.Equal(DiscoveryRange.Maximum, (DiscoveryRange)picker.DeviceDiscoveryRange);

            answer = picker.ShowDialogAsync();
            Press(picker, "ClosePanelNegativeCommand");
            Assert.Equal(ConfirmationResult.Confirmed, await answer);
        }
    }
}
