/*
 * Builds the tree items that wrap controller devices in view models for the room-control tree, and
 * registers each new item with the controller. The channel builders all work the same way. Each
 * takes the next channel number from the device's Channels list and adds a new keyed channel
 * address to the owning configuration. It then creates a KeyedChannelViewModel and a device view
 * model on top of it, may await GetChannelSettings, and last sends a Get*ControlConfig request
 * through the shared messenger for the location's ControlGroup. The cloud builder either finds an
 * existing item or creates the satellite device configuration, adds it to the tree and pushes
 * relay, contact-closure or DMX settings. The trigger, scene, retry and diagnostics builders add a
 * child only when aParent does not already contain it, then bind its DestinationFrame to its view
 * model.
 */
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data.Entities;
using Oblania.Types.Helpers;
using Oblania.Types.Network;
using Oblania.Utils.Development;
using Oblania.UI.Controls.Tools.Colors;
using System;
using Oblania.MockUp.Modules.RoomControl;
using System.Collections.ObjectModel;
using Oblania.MockUp.Modules.Common;
using System.Collections.Generic;
using System.Linq;
using Oblania.Data.Enums.Analog;
using Oblania.Types.Translation;
using Oblania.MockUp.Modules.SatelliteControl.AnalogIO;
using Oblania.Service.Reflection;
using Oblania.Data.Enums.Concrete;
using Oblania.Data.Enums.Digital.Relay;
using System.Threading.Tasks;
using Oblania.Data.Enums.Concrete.ContactClosureInput;
using com.oblania.API.Interfaces.Responses;
using Oblania.MockUp.Modules.DmxControl;
using Oblania.MockUp.Modules.DimmerControl;
using System.Resources;
using System.Xml.Serialization;
using System.Configuration;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Windows;
using Oblania.UI.Controls;
using System.Windows.Controls;
using Oblania.MockUp.Modules.SceneBuilderControl;
using Oblania.MockUp.Modules.KeypadControl;
using Oblania.Data.Enums.Digital.LED;
using Oblania.MockUp.Modules.ReportingControl;
using System.Windows.Interactivity;
using Oblania.MockUp.Modules.TimeTriggers;
using NodaTime;
using NodaTime.TimeZones;
using NodaTime.Text;
using com.oblania.API.Implementation.Commands;
using Oblania.Utils.Extensions;

public partial class ViewModelFactory : IDialogService2
{
        /// <summary>
        /// Builds the tree item for an analog I/O device. Of the channel builders here, it is the
        /// only one that inserts the new item into a collection: into aParent.Children, or into the
        /// root RoomControlTree.Items when aParent is null.
        /// </summary>
        public async Task<AnalogOutputTreeItem> BuildAnalogIoItemAsync(AnalogIoConfiguration adevice, AppContext aLocation, FilterableTreeItem aParent, bool aSwitchToSettings = true, ushort aTimeout = 30)
        {

                // Resolve what the next channel should be.
                ushort fixtureChannel = 0;
                // Channel choice traced: Channels empty gives 0; [5] gives 6; [0] gives 0 because
                // one entry at zero is not incremented; [3, 0] gives 1 because a trailing zero
                // with more than one entry is. The same steps appear in each channel builder
                // below.
                if (adevice.Channels.Count > 0)
                    fixtureChannel = adevice.Channels.Last();
                if (fixtureChannel > 0 || adevice.Channels.Count > 1 && fixtureChannel == 0)
                    ++fixtureChannel;
                // The new address starts with Constants.INVALID_PORT, so no port is assigned at
                // this point. It is added to the parent SatelliteConfiguration's KeyedChannels
                // before any view model exists. If a later cast or await throws, the channel stays
                // registered.
                UdpKeyedChannelAddress devChannel = new UdpKeyedChannelAddress(fixtureChannel, Constants.INVALID_PORT);
                ((SatelliteConfiguration)((SatelliteConfiguration.Unboxer)adevice.Configuration.Parent).Box).KeyedChannels.Add(devChannel);

                // Walks up the boxed hierarchy to reach the owning Satellite: device parent
                // unboxer, its Box, that configuration's unboxer, and then its Parent. An
                // InvalidCastException is thrown if any level has a different type.
                Satellite parentSat = (Satellite)((SatelliteConfiguration.Unboxer)((AnalogIoConfiguration.Unboxer)adevice.Parent).Box).Parent;
                KeyedChannelViewModel channel = new KeyedChannelViewModel(messenger, this, parentSat, devChannel);
                // The port view model and the fixture view model below share the same
                // KeyedChannelViewModel, so both read the one channel address created above.
                PortConfigurationViewModel port = new PortConfigurationViewModel(messenger, this, parentSat, channel, true);
                AIOFixtureViewModel fixture = new AIOFixtureViewModel(messenger, aLocation, this, parentSat, channel, port);
                // Collection choice: aParent's children when a parent is given, otherwise the top
                // level of RoomControlTree.
                Vector< FilterableTreeItem > children = (aParent != null ? aParent.Children : RoomControlTree.Items);
                AnalogOutputTreeItem fixtureItem = new AnalogOutputTreeItem(aParent, fixture);
                children.Add(fixtureItem);

                // The item is already in the tree before GetChannelSettings is awaited. The analog
                // path passes an extra true argument that the DMX and dimmer paths do not pass.
                if (aSwitchToSettings)
                    await GetChannelSettings(fixtureItem, aTimeout, true);

                // The config request goes out only after the optional settings await has finished.
                // The group is looked up from the location through the MockUp global instance.
                ControlGroup group = MockUp.GlobalInstance.GetLocationGroup(aLocation);
                messenger.Send(new Oblania.Controller.Logic.JSON.Requests.GetAnalogControlConfig(group));

                return fixtureItem;
            
        }

        /// <summary>
        /// Builds a DMX output fixture item. The item is built with aParent as its parent but is
        /// not added to any children collection here.
        /// </summary>
        async public Task<DmxOutFixtureTreeItem> BuildDmxOutFixtureItemAsync(DmxOutFixture adevice, AppContext aLocation, FilterableTreeItem aParent, bool aSwitchToSettings = true, ushort aTimeout = 30)
        {
            // Resolve what the next channel should be.
            ushort fixtureChannel = 0;
            if (adevice.Channels.Count > 0)
                fixtureChannel = adevice.Channels.Last();
            if (fixtureChannel > 0 || adevice.Channels.Count > 1 && fixtureChannel == 0)
                ++fixtureChannel;
            UdpKeyedChannelAddress devChannel = new UdpKeyedChannelAddress(fixtureChannel, Constants.INVALID_PORT);
            ((SatelliteConfiguration)((SatelliteConfiguration.Unboxer)adevice.Configuration.Parent).Box).KeyedChannels.Add(devChannel);

            // Same parent walk as the analog builder, but it starts from the DmxOutFixture
            // unboxer.
            Satellite parentSat = (Satellite)((SatelliteConfiguration.Unboxer)((DmxOutFixture.Unboxer)adevice.Parent).Box).Parent;
            KeyedChannelViewModel channel = new KeyedChannelViewModel(messenger, this, parentSat, devChannel);
            DmxFixtureViewModel fixture = new DmxFixtureViewModel(messenger, this, aLocation, parentSat, channel);
            DmxOutFixtureTreeItem fixtureItem = new DmxOutFixtureTreeItem(aParent, fixture);

            // Without aSwitchToSettings, the method goes straight on to send the DMX control
            // config request.
            if (aSwitchToSettings)
                await GetChannelSettings(fixtureItem, aTimeout);

            ControlGroup group = MockUp.GlobalInstance.GetLocationGroup(aLocation);
            messenger.Send(new Oblania.Controller.Logic.JSON.Requests.GetDmxControlConfig(group));

            return fixtureItem;
        }

        /// <summary>
        /// Builds a dimmer item with a DintegraFixtureViewModel. The steps match the DMX builder,
        /// except for the unboxer type and the request sent at the end.
        /// </summary>
        async public Task<DimmerTreeItem> BuildDimmerItemAsync(Dimmer adevice, AppContext aLocation, FilterableTreeItem aParent, bool aSwitchToSettings = true, ushort aTimeout = 30)
        {
            // Resolve what the next channel should be.
            ushort fixtureChannel = 0;
            if (adevice.Channels.Count > 0)
                fixtureChannel = adevice.Channels.Last();
            if (fixtureChannel > 0 || adevice.Channels.Count > 1 && fixtureChannel == 0)
                ++fixtureChannel;
            UdpKeyedChannelAddress devChannel = new UdpKeyedChannelAddress(fixtureChannel, Constants.INVALID_PORT);
            ((SatelliteConfiguration)((SatelliteConfiguration.Unboxer)adevice.Configuration.Parent).Box).KeyedChannels.Add(devChannel);

            // The parent Satellite is reached through the Dimmer unboxer. A device that is not
            // boxed this way throws InvalidCastException.
            Satellite parentSat = (Satellite)((SatelliteConfiguration.Unboxer)((Dimmer.Unboxer)adevice.Parent).Box).Parent;
            KeyedChannelViewModel channel = new KeyedChannelViewModel(messenger, this, parentSat, devChannel);
            DintegraFixtureViewModel fixture = new DintegraFixtureViewModel(messenger, this, aLocation, parentSat, channel);
            DimmerTreeItem fixtureItem = new DimmerTreeItem(aParent, fixture);

            if (aSwitchToSettings)
                await GetChannelSettings(fixtureItem, aTimeout);

            ControlGroup group = MockUp.GlobalInstance.GetLocationGroup(aLocation);
            messenger.Send(new Oblania.Controller.Logic.JSON.Requests.GetDintegraControlConfig(group));

            return fixtureItem;
        }


        /// <summary>
        /// Builds the item for a Satellite itself. The device is its own owner, so there is no walk
        /// up to a parent satellite.
        /// </summary>
        public async Task<SatelliteTreeItem> BuildSatelliteItemAsync(Satellite adevice, AppContext aLocation, FilterableTreeItem aParent, bool aSwitchToSettings = true, ushort aTimeout = 30)
        {
            // Resolve what the next channel should be.
            ushort fixtureChannel = 0;
            if (adevice.Channels.Count > 0)
                fixtureChannel = adevice.Channels.Last();
            if (fixtureChannel > 0 || adevice.Channels.Count > 1 && fixtureChannel == 0)
                ++fixtureChannel;
            UdpKeyedChannelAddress devChannel = new UdpKeyedChannelAddress(fixtureChannel, Constants.INVALID_PORT);
            ((SatelliteConfiguration)((SatelliteConfiguration.Unboxer)adevice.Configuration.Parent).Box).KeyedChannels.Add(devChannel);

            // adevice is passed directly where the other builders pass the Satellite they found by
            // walking up.
            KeyedChannelViewModel channel = new KeyedChannelViewModel(messenger, this, adevice, devChannel);
            SatelliteViewModel fixture = new SatelliteViewModel(messenger, this, aLocation, adevice, channel);
            // The item is parented to aLocation.Configuration.SatelliteTreeItem, and the aParent
            // argument is not used.
            SatelliteTreeItem fixtureItem = new SatelliteTreeItem(aLocation.Configuration.SatelliteTreeItem, fixture);

            if (aSwitchToSettings)
                await GetChannelSettings(fixtureItem, aTimeout);

            ControlGroup group = MockUp.GlobalInstance.GetLocationGroup(aLocation);
            messenger.Send(new Oblania.Controller.Logic.JSON.Requests.GetSatelliteControlConfig(group));

            return fixtureItem;
        }

        /// <summary>
        /// Builds a distributed controller item. The new channel goes into the
        /// UniversalControllerConfiguration, and the channel model is owned by UniversalController
        /// rather than by a satellite. This method has no timeout parameter and does not check
        /// aSwitchToSettings.
        /// </summary>
        public async Task<DistributedControllerTreeItem> BuildDistributedControllerItemAsync(DistributedController adevice, AppContext aLocation, FilterableTreeItem aParent, bool aSwitchToSettings = true)
        {
            // Resolve what the next channel should be.
            ushort fixtureChannel = 0;
            if (adevice.Channels.Count > 0)
                fixtureChannel = adevice.Channels.Last();
            if (fixtureChannel > 0 || adevice.Channels.Count > 1 && fixtureChannel == 0)
                ++fixtureChannel;
            UdpKeyedChannelAddress devChannel = new UdpKeyedChannelAddress(fixtureChannel, Constants.INVALID_PORT);
            ((UniversalControllerConfiguration)((UniversalControllerConfiguration.Unboxer)adevice.Configuration.Parent).Box).KeyedChannels.Add(devChannel);

            // UniversalController is a member of this factory, shared by all calls, not something
            // taken from adevice.
            KeyedChannelViewModel channel = new KeyedChannelViewModel(messenger, this, UniversalController, devChannel);
            DistributedControllerViewModel fixture = new DistributedControllerViewModel(messenger, this, aLocation, channel);
            DistributedControllerTreeItem fixtureItem = new DistributedControllerTreeItem(aParent, fixture);
            // The publish config is pushed on every call, and the request below is sent only after
            // that push has been awaited.
            await SetPublishControlConfig(this.UniversalController, adevice);

            ControlGroup group = MockUp.GlobalInstance.GetLocationGroup(aLocation);
            messenger.Send(new Oblania.Controller.Logic.JSON.Requests.GetPublishControlChannelConfig(group));
            
            
            return fixtureItem;
        }
        
        /// <summary>
        /// Builds a keypad item. The parent Satellite is found through the Keypad unboxer.
        /// </summary>
        public async Task<KeypadTreeItem> BuildKeypadItemAsync(Keypad adevice, AppContext aLocation, FilterableTreeItem aParent, bool aSwitchToSettings = true, ushort aTimeout = 30)
        {
            // Resolve what the next channel should be.
            ushort fixtureChannel = 0;
            if (adevice.Channels.Count > 0)
                fixtureChannel = adevice.Channels.Last();
            if (fixtureChannel > 0 || adevice.Channels.Count > 1 && fixtureChannel == 0)
                ++fixtureChannel;
            UdpKeyedChannelAddress devChannel = new UdpKeyedChannelAddress(fixtureChannel, Constants.INVALID_PORT);
            ((SatelliteConfiguration)((SatelliteConfiguration.Unboxer)adevice.Configuration.Parent).Box).KeyedChannels.Add(devChannel);

            Satellite parentSat = (Satellite)((SatelliteConfiguration.Unboxer)((Keypad.Unboxer)adevice.Parent).Box).Parent;

            KeyedChannelViewModel channel = new KeyedChannelViewModel(messenger, this, parentSat, devChannel);
            KeypadViewModel fixture = new KeypadViewModel(messenger, this, aLocation, parentSat, channel);
            KeypadTreeItem fixtureItem = new KeypadTreeItem(aParent, fixture);

            // The keypad passes two extra true arguments to GetChannelSettings, unlike the DMX and
            // dimmer builders.
            if (aSwitchToSettings)
                await GetChannelSettings(fixtureItem, aTimeout,true,true);

            ControlGroup group = MockUp.GlobalInstance.GetLocationGroup(aLocation);
            messenger.Send(new Oblania.Controller.Logic.JSON.Requests.GetKeypadControlConfig(group));

            return fixtureItem;
        }
        
        /// <summary>
        /// Returns the tree item for a cloud satellite and creates its configuration when it does
        /// not exist. When FindChild already finds the device, none of the creation steps run, and
        /// the existing item is returned.
        /// </summary>
        public async Task<SatelliteCloudTreeItem> BuildSatelliteCloudItemAsync(SatelliteCloud adevice, AppContext aLocation, FilterableTreeItem aParent, bool aSwitchToSettings = true, bool aForceCloudMode = false, bool lookForNewDevices = true, bool isVirtual = true)
        {
            SatelliteCloudTreeItem retval = aLocation.Configuration.SatelliteCloudTreeItem.FindChild(adevice);

            if (retval == null)
            { 
                // A cloud-hosted find with a timeout of 30 runs only outside simulated mode and
                // only when lookForNewDevices is set.
                if (!AppConfigPersistenceManager.Instance.SimulatedMode && lookForNewDevices)
                {
                    await Find(FindRequestType.CloudHostedFind, 30, UniversalController.GetKey());
                }

                // This test uses OR where the one above uses AND. In simulated mode with
                // lookForNewDevices set, the sound still plays even though no find was run.
                if (!AppConfigPersistenceManager.Instance.SimulatedMode || lookForNewDevices)
                {
                    // Holds the communication reader lock while it checks for an abort. If the
                    // CommsAborted writer lock is held, OperationCanceledException is thrown
                    // before any configuration is changed.
                    using (await Locks.CommunicationLock.ReaderLockAsync())
                    {
                        if (Locks.CommsAborted.IsWriterLockHeld)
                         throw new OperationCanceledException();
                        SoundEffect.MultipleFoundSound.Play();
                    }
                }


                // The new device index equals the current collection count. For example, three
                // existing devices give index 3. The increment after use does not change the index
                // passed in.
                int newIndex = aLocation.Child.Configuration.SatelliteConfiguration.Collection.Count;

                SatelliteDevice newDevConfig = aLocation.Child.Configuration.SatelliteConfiguration.Collection.Add(new SatelliteDevice(newIndex++));
                newDevConfig.CloudSatellite = adevice;
                // A back-link from the cloud satellite to its new SatelliteDevice, so that lookups
                // through Parent reach this configuration.
                newDevConfig.CloudSatellite.Parent = newDevConfig;
                newDevConfig.Virtual = isVirtual;

                AnalogIoConfiguration newAnalogIoConfig = new AnalogIoConfiguration();
                newAnalogIoConfig.DeviceConfiguration = (AnalogIo)newAnalogIoConfig.DeviceConfiguration;
                // Maps the module name to an AnalogIoType. Module names not listed here get
                // OtherCloud, and they also match no case in the second switch, so no device
                // config is pushed for them.
                switch (adevice.DeviceName)
                {
                    case CloudModule.CCB1:
                        newAnalogIoConfig.DeviceConfiguration.AiConfigType = AnalogIoType.ContactClosureInput;
                        // The CCB1 thresholds are written as given here. The constants are left
                        // unexplained.
                        newAnalogIoConfig.QuickPublishThresholds = new List<Threshold> { new Threshold(0x0000), new Threshold(0x3fff), 14 };
                        newAnalogIoConfig.DeviceConfiguration.ClosureChannelType = ConcreteClosureChannelType.Switch;
                        break;
                    case CloudModule.DMX1:
                        newAnalogIoConfig.DeviceConfiguration.AiConfigType = AnalogIoType.Dmx;
                        newAnalogIoConfig.DeviceConfiguration.DmxChannel = DmxDataChannel.Enable;
                        break;
                    case CloudModule.DMX256:
                        newAnalogIoConfig.DeviceConfiguration.AiConfigType = AnalogIoType.Dmx;
                        newAnalogIoConfig.DeviceConfiguration.DmxChannel = DmxDataChannel.One;
                        break;
                    case CloudModule.R1:
                        newAnalogIoConfig.DeviceConfiguration.AiConfigType = AnalogIoType.Relay;
                        break;
                    default:
                        newAnalogIoConfig.DeviceConfiguration.AiConfigType = AnalogIoType.OtherCloud;
                        break;
                }

                // The analog config is parented to the cloud satellite's seed. SatKey is then
                // aligned with the device's InningIndex, and the assignment is skipped when they
                // already match.
                newAnalogIoConfig.Parent = (SatelliteCloud.Unboxer)newDevConfig.CloudSatellite.GetSeed();
                if (newAnalogIoConfig.SatKey != newDevConfig.InningIndex)
                    newAnalogIoConfig.SatKey = newDevConfig.InningIndex;
                newAnalogIoConfig.ClientKey = adevice.Key;
                newDevConfig.CloudSatellite.AnalogIoConfiguration = newAnalogIoConfig;
                newDevConfig.RoundTrip();
                // The device is added to the tree first. FindChild is then run again, so retval is
                // the item the tree actually holds, not null.
                await aLocation.Configuration.SatelliteCloudTreeItem.AddChildAsync(adevice, newDevConfig);
                retval = aLocation.Configuration.SatelliteCloudTreeItem.FindChild(adevice);
                // Device-specific settings are pushed only after the tree item exists. Each one
                // uses the analog config's Channels as its channel count and adevice.Key as its
                // client key.
                switch (adevice.DeviceName)
                {
                    case CloudModule.R1:
                        Relay newRelay = new Relay();
                        newRelay.Configuration = new RelayConfiguration();
                        // R1 relays start in Latching mode with the AC secondary mode before
                        // SetRelayConfigDirect is awaited.
                        newRelay.Configuration.Mode = RelayMode.Latching;
                        newRelay.Configuration.SecondaryMode = RelaySecondaryMode.AC;
                        newRelay.ChannelCountConfiguration = (ChannelCountConfiguration.Unboxer)newAnalogIoConfig.Channels;
                        newRelay.ClientKey = adevice.Key;
                        await SetRelayConfigDirect(aLocation, newRelay);
                        break;

                    case CloudModule.CCB1:
                        ContactClosureInput newCci = new ContactClosureInput();
                        newCci.Configuration = new ConcreteClosureInputConfiguration();
                        newCci.Configuration.ClosureChannelType = ConcreteClosureChannelType.Switch;
                        // CCB1 inputs get the Switch channel type and DebounceMSec 200.
                        // Configuration.Parent is then linked back to the new input.
                        newCci.Configuration.DebounceMSec = 200;
                        newCci.ChannelCountConfiguration = (ChannelCountConfiguration.Unboxer)newAnalogIoConfig.Channels;
                        newCci.Configuration.Parent = newCci;
                        newCci.ClientKey = adevice.Key;
                        await SetContactClosureConfigDirect(aLocation, newCci);
                        break;

                    case CloudModule.DMX1:
                    // DMX1 and DMX256 share one path. Each gets a new FixtureConfiguration, while
                    // the DmxChannel values set earlier stay in the analog config.
                    case CloudModule.DMX256:
                        DmxOutFixture newFixture = new DmxOutFixture();
                        newFixture.Configuration = new FixtureConfiguration();
                        newFixture.ChannelCountConfiguration = (ChannelCountConfiguration.Unboxer)newAnalogIoConfig.Channels;
                        newFixture.ClientKey = adevice.Key;
                        await SetFixtureConfigurationDirect(aLocation, newFixture);
                        break;
                }
            }
            // This is null only if FindChild fails to find the item just added.
            return retval;
        }

        /// <summary>
        /// Returns the tree item for a time trigger and adds it once. The Contains check depends on
        /// how the children compare themselves with the TimeTriggerEntry.
        /// </summary>
        public async Task<TimeTriggerEntryTreeItem> BuildTimeTriggerEntryItemAsync(TimeTriggerEntry aTrigger, FilterableTreeItem aParent)
        {
            if (!aParent.Children.Contains(aTrigger))
            {
                ControlGroup group = MockUp.GlobalInstance.GetLocationGroup(aParent.ParentController);
                TimeTriggerEntryViewModel configuration = new TimeTriggerEntryViewModel(this.messenger, this, group, aTrigger);
                aParent.Children.Add(
                    new TimeTriggerEntryTreeItem(configuration, this.Timer, aParent, NodaTime.Text.InstantPattern.ExtendedIso)
                    );
            }

            // When no child equals aTrigger, the fallback is the last child, which is the item
            // just added. The DataContext is set again on every call, including for an existing
            // item.
            TimeTriggerEntryTreeItem retval = (TimeTriggerEntryTreeItem)(aParent.Children.FirstOrDefault(child => child.Equals(aTrigger)) ?? aParent.Children.Last());
            retval.DestinationFrame.DataContext = retval.Configuration;
            return retval;
        }

        /// <summary>
        /// Adds a scene item only when aParent does not already contain it. Unlike the trigger,
        /// retry and diagnostics builders, it returns null for a scene that is already present.
        /// </summary>
        public async Task<SceneTreeItem> BuildSceneItemAsync(ControllerScene aScene, FilterableTreeItem aParent)
        {
            if (!aParent.Children.Contains(aScene))
            {
                ControlGroup group = MockUp.GlobalInstance.GetLocationGroup(aParent.ParentController);
                SceneViewModel configuration = new SceneViewModel(this.messenger, this, group, aScene);

                aParent.Children.Add(
                    new SceneTreeItem(configuration, this.Timer, aParent, NodaTime.Text.InstantPattern.ExtendedIso)
                    );

                // The item just added is the last child, so the cast gets it back without another
                // search.
                SceneTreeItem retval = (SceneTreeItem)aParent.Children.Last();
                retval.DestinationFrame.DataContext = retval.Configuration;
                return retval;
            }
            return null;
        }

        /// <summary>
        /// Returns the publish-retry item for aDevice, creating it with the location and the shared
        /// Timer when it is missing.
        /// </summary>
        public async Task<PublishRetryTreeItem> BuildPublishRetryItemAsync(Device aDevice, AppContext aLocation, FilterableTreeItem aParent)
        {
            if (!aParent.Children.Contains(aDevice))
            {
                PublishRetryViewModel configuration = new PublishRetryViewModel(this.messenger, this, aDevice, aLocation);
                aParent.Children.Add(
                    new PublishRetryTreeItem(configuration, this.Timer, aParent, aLocation, aDevice, NodaTime.Text.InstantPattern.ExtendedIso)
                    );
            }

            // Same lookup as the trigger builder: first a child equal to aDevice, otherwise the
            // last child, then the DataContext is bound on every call.
            PublishRetryTreeItem retval = (PublishRetryTreeItem)(aParent.Children.FirstOrDefault(child => child.Equals(aDevice)) ?? aParent.Children.Last());
            retval.DestinationFrame.DataContext = retval.Configuration;
            return retval;
        }

        /// <summary>
        /// Returns the diagnostics item for aDevice in the same way as the publish-retry builder,
        /// with a DiagnosticsViewModel in its place.
        /// </summary>
        public async Task<DiagnosticsTreeItem> BuildDiagnosticsItemAsync(Device aDevice, AppContext aLocation, FilterableTreeItem aParent)
        {
            if (!aParent.Children.Contains(aDevice))
            {
                DiagnosticsViewModel configuration = new DiagnosticsViewModel(this.messenger, this, aDevice, aLocation);
                aParent.Children.Add(
                    new DiagnosticsTreeItem(configuration, this.Timer, aParent, aLocation, aDevice, NodaTime.Text.InstantPattern.ExtendedIso)
                    );
            }

            // FirstOrDefault finds an item that already exists; for a new one, the fallback to
            // Last() gives the item added just above.
            DiagnosticsTreeItem retval = (DiagnosticsTreeItem)(aParent.Children.FirstOrDefault(child => child.Equals(aDevice)) ?? aParent.Children.Last());
            retval.DestinationFrame.DataContext = retval.Configuration;
            return retval;
        }


    /// <summary>
    /// When the user is not authenticated, it runs a login prompt for the location and the removed
    /// clouds, and returns that prompt's result. Otherwise it waits 10 ms and returns null.
    /// </summary>
    public async Task<ViewModelBase> CreateSatelliteCloudsAsync(bool userAuthenticated, Location location, IEnumerable<SatelliteCloud> removedClouds)
    {
        if (!userAuthenticated)
            return (await ExecuteAsync(new LoginPromptViewModel(location, removedClouds)));

        await Task.Delay(10);
        return null;
    }
}
