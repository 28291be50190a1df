using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data.Entities;
using Oblania.Data.Services;
using Oblania.MockUp.Modules.Common;
using Oblania.MockUp.Modules.InstallationDetail;
using Oblania.MockUp.Modules.InstallationRoot;
using Xunit;

namespace Oblania.Tests.Service
{
    /// <summary>
    /// A hub's provisioning through the installation's connection against the device stand-in, which answers discovery
    /// as hub "2A". Its keyed TLS link (8124) can't be opened here, so the LocalHubHost setting points the program at the
    /// stand-in: the connections look for hubs on 127.0.0.1 and open a hub's links and session on the stand-in's plain
    /// port.
    /// </summary>
    public class HubProvisioningTests
    {
        // The organization screen's hubs tab on an open secure installation: the hub found on the network selected,
        // ProvisionHub joins it to a new secure network (its MAC read, its logical address and the network's key set, its
        // cloud provisioning stored), then sets up the hubs' PANs (SetupPANs: the network's PAN created in the hub's data
        // model, which is saved).
        [Fact]
        public async Task Provision_hub_joins_the_discovered_hub_to_the_secure_network_and_sets_up_its_PAN()
        {
            using (DeviceStandIn standIn = new DeviceStandIn(0))
            {
                standIn.Start();
                var location = new Location { Title = "Shop", Type = InstallationTypes.SatelliteCloudInstallation, IsSecureInstallation = true,
                    CompatibilityType = LocationMetaData.CompatibilityTypes.Ignored };
                await PointedAt(standIn, () => Connected(location, async connection =>
                {
                    var store = new PersistenceService(Oblania.Data.Endpoint.Test);
                    var messenger = new Messenger();
                    var organization = await new ViewModelFactory(null, null, messenger, null, null, null, store).CreateOrganizationAsync(location, connection, store, null);
                    WiredHubProvisioningViewModel screen = organization.AddHubsVM;
                    organization.ManageHubsCommand.Execute(null);
                    Assert.True(await ControlScreens.ControlScreensLampTests.Eventually(() => screen.CanRefreshHubList));
                    Assert.Null(screen.ShowTextMessage);
                    var item = Assert.IsType<SatelliteCloudTreeItem>(Assert.Single(screen.N4ListVM.RootNode.Children));
                    item.IsSelected = true;
                    bool done = false;
                    messenger.Register<MessageDefinitions.ProvisioningStateMessage>(this, m => done = !m.IsProvisioning);

                    screen.ProvisionHubCommand.Execute(null);

                    Assert.True(await ControlScreens.ControlScreensLampTests.Eventually(() => done));
                    Assert.Null(screen.ShowTextMessage);
                    Assert.False(screen.ShowHubProvisioningError, item.Remarks);
                    SatelliteCloud hub = item.Cloud;
                    Assert.True(hub.IsProvisioned);
                    Network network = hub.Network;
                    Assert.NotNull(network);
                    // The hub's key table holds the network: its channel, PAN id and key.
                    var key = HeaderRecord4.FromBytes(standIn.Received.Last(c => c.Key == "kSetupCommandType_AddToKeyTable").Value).Header;
                    Assert.Equal(byte.Parse(network.Channel), key.Flags);
                    Assert.Equal(ushort.Parse(network.PanId), key.Id);
                    Assert.Equal(AddressConverter.ToNetworkKey(network.NetworkKey).Bytes, key.Destination.Bytes);
                    var provisioning = HubProvisioningRecord.FromBytes(standIn.Received.Single(c => c.Key == "kOpcodeType_StoreHubProvisioning").Value);
                    Assert.Equal(location.Id, new Guid(provisioning.LocationId.Bytes));
                    Assert.Equal(network.Id, new Guid(provisioning.NetworkId.Bytes));
                    // The network's PAN, kept in the hub's data model under the id the hub entity keeps.
                    var pan = HubPanRecord.FromBytes(standIn.Received.Last(c => c.Key == "kOpcodeType_StoreHubPan").Value);
                    Assert.Equal(hub.PanId, new Guid(pan.Id.Bytes));
                    Assert.NotEqual(Guid.Empty, hub.PanId);
                    Assert.Equal(network.Id, new Guid(pan.NetworkId.Bytes));
                    Assert.Equal(byte.Parse(network.Channel), pan.Channel);
                    Assert.Equal("kOpcodeType_SetGenericDiagnosticInfo", standIn.Received.Last().Key);
                }));
            }
        }

        // The new secure installation's hub step (the list's city step, HandleCity): the pending installation's
        // connection, made by the factory and opened on it, lists the hub that answers discovery on the network.
        [Fact]
        public async Task A_new_secure_installations_hub_step_lists_the_hub_found_on_the_network()
        {
            using (DeviceStandIn standIn = new DeviceStandIn(0))
            {
                standIn.Start();
                await PointedAt(standIn, async () =>
                {
                    var list = await Factory().CreateInstallationListAsync(SimpleIoc.Default.GetInstance<IPersistenceService>());
                    list.SetInstallationTypeCommand.Execute(true);

                    list.HandleCityCommand.Execute(null);

                    WiredHubProvisioningViewModel hubStep = list.WiredHubProvisioningVM;
                    Assert.True(await ControlScreens.ControlScreensLampTests.Eventually(() => hubStep.N4ListVM.RootNode.Children.Count > 0 || hubStep.ShowTextMessage == "Unexpected Error"));
                    var item = Assert.IsType<SatelliteCloudTreeItem>(Assert.Single(hubStep.N4ListVM.RootNode.Children));
                    Assert.Equal("2A", item.Cloud.SerialNumber);
                    Assert.True(await ControlScreens.ControlScreensLampTests.Eventually(() => hubStep.ShowTextMessage == null));
                });
            }
        }

        // The telnet page's switch on a hub from firmware 1.14A: the hub's PAN takes the telnet settings, the hub is
        // read again and told to switch telnet on.
        [Fact]
        public async Task Telnet_settings_reach_the_hubs_PAN_and_switch_it_on()
        {
            await WithHub(async (connection, hub, standIn) =>
            {
                await connection.PanSetup.SetupPANs();
                hub.TelnetEnabled = true;
                hub.TelnetUsername = "installer";
                hub.TelnetPassword = "secret";
                hub.TelnetPort = 2323;

                await connection._Network.UpdateTelnetSettings(hub, true);

                var telnet = TelnetSettingsRecord.FromBytes(standIn.Received.Single(c => c.Key == "kOpcodeType_StorePanTelnet").Value);
                Assert.Equal(hub.PanId, new Guid(telnet.Pan.Bytes));
                Assert.Equal(1, telnet.Enabled);
                Assert.Equal(2323, telnet.Port);
                Assert.Equal("installer", System.Text.Encoding.UTF8.GetString(telnet.Username.Segments, 0, telnet.Username.Count));
                Assert.Equal("kOpcodeType_SetGenericDiagnosticInfo", standIn.Received.Last().Key);
            });
        }

        // The installation's deletion removes an empty hub: its network is told to let go (network command 12 on the
        // broadcast), the hub unjoined, and dropped from the connection.
        [Fact]
        public async Task Deprovisioning_a_hub_broadcasts_the_release_unjoins_it_and_drops_its_links()
        {
            await WithHub(async (connection, hub, standIn) =>
            {
                await connection.SatelliteCloudService.DeprovisionAsync(hub);

                int broadcast = standIn.Received.FindIndex(c => c.Key == "kOpcodeType_SetNetworkCommand");
                Assert.Equal(EnumCodec.MessageType.kMessageType_Broadcast, standIn.Routes[broadcast].Key);
                Assert.Equal(12, NetworkCommandRecord.FromBytes(standIn.Received[broadcast].Value).Command);
                Assert.Equal("kSetupCommandType_UnjoinDeviceFromNetwork", standIn.Received.Last().Key);
                Assert.False(hub.IsProvisioned);
                Assert.DoesNotContain(hub, connection.Registry.ConnectedClouds);
            });
        }

        // The organization screen's discovery on a secure installation opens the network: a network the hub already
        // runs is cleared (its devices unjoined, the coordinator leaving it) before devices are searched for. The
        // stand-in reports its zero network as the one it runs, which is the installation's here.
        [Fact]
        public async Task Opening_a_provisioned_secure_network_unjoins_its_devices_and_resets_it()
        {
            await WithHub(async (connection, hub, standIn) =>
            {
                await connection.ProvisioningService.OpenNetworkAsync(hub.Network);

                var sent = standIn.Received.Select(c => c.Key).ToList();
                int unjoin = sent.IndexOf("kSetupCommandType_TemporaryUnjoinDeviceFromNetwork");
                Assert.True(unjoin >= 0);
                Assert.Equal(unjoin + 1, sent.IndexOf("kSetupCommandType_LocalLeaveNetwork"));
            }, secure: true);
        }

        // The organization screen's FinishDiscovery on a network holding a provisioned lamp: the network is checked
        // and the messages its hub holds for it read.
        [Fact]
        public async Task Finishing_discovery_reads_the_messages_the_hub_holds_for_the_network()
        {
            await WithHub(async (connection, hub, standIn) =>
            {
                var lamp = new Lamp(hub.Location) { LongAddress = 0x0011223344556699UL, LogicalAddress = 9, IsProvisioned = true, Network = hub.Network, Status = Device.DeviceStatus.Provisioned };

                await connection.NetworkService.RefreshDiscovery(new Device[0], hub.Network, false);

                Assert.Contains(standIn.Received, c => c.Key == "kOpcodeType_GetQueueHighWatermark");
            });
        }

        // The organization screen's move of a discovered satellite to the network: the hub grants it a short
        // address, then it is assigned to the network there.
        [Fact]
        public async Task A_satellite_moved_to_the_network_gets_its_address_from_the_hub_and_is_assigned_there()
        {
            await WithHub(async (connection, hub, standIn) =>
            {
                var satellite = new Satellite(hub.Location) { LongAddress = 0x0011223344556688UL, LogicalAddress = 5 };

                await connection.NetworkService.AssignSatelliteToNetworkAsync(satellite, hub.Network);

                var request = Eui64Message.FromBytes(standIn.Received.Single(c => c.Key == "kOpcodeType_GetShortAddress").Value);
                Assert.Equal(0x0011223344556688UL, AddressConverter.ToLongAddress(request.Eui64.Value));
                Assert.Equal("kOpcodeType_SetAssignedNetwork", standIn.Received.Last().Key);
            });
        }

        // The detail screen's channel change (PromptChangeChannel, the hub and channel chosen, ChangeChannel): its
        // communication check passes, then each device of the hub's network is sent the pending network (its new channel
        // and PAN) to move to; the publish's result commits it: the hub moves the staged devices, the devices and the hub
        // are on the pending network, which is the installation's active one, the old one retired.
        [Fact]
        public async Task A_channel_change_moves_the_networks_devices_to_the_pending_network()
        {
            await OnStandIn(async (hub, standIn) =>
            {
                var satellite = new Satellite(hub.Location) { LongAddress = 0x0011223344556688UL, LogicalAddress = 5, IsProvisioned = true, Network = hub.Network };
                Network old = hub.Network;
                var detail = await OpenDetail(hub.Location);
                detail.PromptChangeChannelCommand.Execute(null);
                detail.SelectedSatelliteCloud = hub;
                detail.SelectedChannel = 20;

                detail.ChangeChannelCommand.Execute(null);

                Assert.True(SpinWait.SpinUntil(() => standIn.Received.Any(c => c.Key == "kSetupCommandType_TemporaryUnjoinDeviceToArbitraryNetwork"), 120000));
                var pending = HeaderRecord4.FromBytes(standIn.Received.First(c => c.Key == "kSetupCommandType_TemporaryUnjoinDeviceToArbitraryNetwork").Value).Header;
                Assert.Equal(20, pending.Flags);
                Assert.NotEqual(ushort.Parse(old.PanId), pending.Id);
                Assert.True(SpinWait.SpinUntil(() => standIn.Received.Any(c => c.Key == "kSetupCommandType_MoveStagedDevices"), 120000));
                Assert.True(SpinWait.SpinUntil(() => standIn.Received.Last().Key == "kSetupCommandType_JoinDeviceToNetwork", 120000));
                Assert.Equal("20", hub.Network.Channel);
                Assert.Equal(pending.Id, ushort.Parse(hub.Network.PanId));
                Assert.Same(hub.Network, satellite.Network);
                Assert.Same(hub.Network, hub.Location.ActiveNetwork);
                Assert.Equal(Network.NetworkStatus.Inactive, old.Status);
            });
        }

        // The detail screen's conversion of an open installation to a secure one (PromptConvertToSecure, then
        // ConvertToSecure): its communication check passes, the channel change runs, and its commit joins the hub to
        // the pending network and sets the hub's security for the now secure installation.
        [Fact]
        public async Task Converting_an_open_installation_to_secure_sets_the_hubs_security_on_the_pending_network()
        {
            await OnStandIn(async (hub, standIn) =>
            {
                hub.Location.KetranetKey = Enumerable.Range(1, 16).Select(i => (byte)i).ToArray();
                var detail = await OpenDetail(hub.Location);

                detail.PromptConvertToSecureCommand.Execute(null);
                detail.SelectedSatelliteCloud = hub;
                detail.SelectedChannel = 20;
                detail.ConvertToSecureCommand.Execute(null);

                Assert.True(SpinWait.SpinUntil(() => standIn.Received.Any(c => c.Key == "kOpcodeType_StoreHubSecurity"), 120000));
                var security = HubSecurityRecord.FromBytes(standIn.Received.Last(c => c.Key == "kOpcodeType_StoreHubSecurity").Value);
                Assert.Equal(hub.Location.Id, new Guid(security.LocationId.Bytes));
                Assert.Equal(hub.NetworkId, new Guid(security.NetworkId.Bytes));
                Assert.Equal(hub.Location.KetranetKey, security.NetworkKey.Bytes);
                Assert.Equal(1, security.Secure);
                Assert.Equal(0, security.LegacyLowSecurity);
                Assert.Equal(0, security.Insecure);
                Assert.Equal("20", hub.Network.Channel);
            });
        }

        /// <summary>A provisioned hub with its network, opened through the installation's connection.</summary>
        internal static Task WithHub(Func<InstallationConnection, SatelliteCloud, DeviceStandIn, Task> job, bool secure = false)
        {
            return OnStandIn((hub, standIn) => Connected(hub.Location, connection => job(connection, hub, standIn)), secure);
        }

        /// <summary>A provisioned hub with its network, on the stand-in the program is pointed at while the job runs.</summary>
        internal static async Task OnStandIn(Func<SatelliteCloud, DeviceStandIn, Task> job, bool secure = false)
        {
            using (DeviceStandIn standIn = new DeviceStandIn(0))
            {
                standIn.Start();
                var location = new Location { Title = "Shop", Type = InstallationTypes.SatelliteCloudInstallation, IsSecureInstallation = secure };
                var hub = new SatelliteCloud { Name = "Hall", SerialNumber = "2A", IsProvisioned = true, Status = Device.DeviceStatus.Provisioned,
                    LogicalAddress = 1, LongAddress = 0x0011223344556677UL, EmberVersion = "1.16.0", ImxVersion = "1.16.0" };
                DeviceEntityHelper.AttachNewDevice(location, hub);
                // The stand-in's zero network (channel, PAN and extended PAN id 0) for a secure installation, as it
                // reports it; else a network of its own.
                var network = new Network(location) { ParentDeviceId = hub.Id, Channel = secure ? "0" : "15", PanId = secure ? "0" : "4660",
                    ExtendedPanId = secure ? "0000000000000000" : "0102030405060708" };
                hub.Network = network;
                await PointedAt(standIn, () => job(hub, standIn));
            }
        }

        /// <summary>
        /// The program pointed at the stand-in (the LocalHubHost setting) while the job runs; the detail screens opened
        /// meanwhile are closed (Cleanup) after it.
        /// </summary>
        internal static async Task PointedAt(DeviceStandIn standIn, Func<Task> job)
        {
            Start.ProgramSettings.Set("LocalHubHost", "127.0.0.1:" + standIn.Port);
            try
            {
                await job();
            }
            finally
            {
                details.ForEach(detail => detail.Cleanup());
                details.Clear();
                Start.ProgramSettings.Set("LocalHubHost", "");
            }
        }

        static readonly List<InstallationDetailModuleViewModel> details = new List<InstallationDetailModuleViewModel>();

        /// <summary>The installation's connection as the program's factory makes it, opened on the location.</summary>
        internal static async Task Connected(Location location, Func<InstallationConnection, Task> job)
        {
            var connection = (InstallationConnection)Factory().CreateConnection(null);
            try
            {
                await connection.ConnectAsync(location, 15, false);
                await job(connection);
            }
            finally
            {
                connection.Dispose();
            }
        }

        /// <summary>
        /// The installation's detail screen as the root module opens it: made by the program's factory (its connection,
        /// publish screen and tabs), then activated (RefreshAsync: the hubs connected, the publish's results handed to
        /// the screen).
        /// </summary>
        internal static async Task<InstallationDetailModuleViewModel> OpenDetail(Location location)
        {
            var detail = await Factory().CreateInstallationDetailAsync(location, SimpleIoc.Default.GetInstance<IPersistenceService>(), 0, null);
            details.Add(detail);
            await detail.RefreshAsync();
            return detail;
        }

        /// <summary>
        /// The program's factory, as the Bootstrapper registers it with the program's services. They are made on no
        /// synchronization context: the messenger runs its cleanup on the context it was made on, which in the program
        /// is the one UI thread that also releases the screens; on a test's context it would run on another thread,
        /// beside the screens' own Unregister calls.
        /// </summary>
        internal static IDialogService2 Factory()
        {
            SynchronizationContext context = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(null);
            try
            {
                RuntimeHelpers.RunClassConstructor(typeof(Bootstrapper).TypeHandle);
                SimpleIoc.Default.GetInstance<IMessenger>();
                return SimpleIoc.Default.GetInstance<IDialogService2>();
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(context);
            }
        }
    }
}
