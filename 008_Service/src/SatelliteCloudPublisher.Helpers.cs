/*
 * Provides small static selectors and predicates over controllers, keypads, groups, emitters and
 * fixtures, for use as LINQ projections and filters elsewhere in the publisher. It also runs a
 * state sync that, for each network in the publish context, takes a snapshot, makes sure it has a
 * PAN gateway linked to the network's satellite cloud, then stores the PAN and saves the object
 * database. Two holder classes pair a cloud with network IDs and collect emitters under one
 * address set.
 */
using StatusCodes = EnumCodec;
using ActionDevice = InterfaceRecord;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Oblania.Data.Entities;

public partial class SatelliteCloudPublisher : ICloudManager
{
    private static bool IsTelnetEnabled(SatelliteCloud cloud)
    {
        return cloud.TelnetEnabled;
    }

    /// <summary>
    /// The device key uses interface type OBLANIA, 0xffff and the keypad's logical address cast to
    /// ushort; the action is MQTT_STATE and the entry list starts empty.
    /// </summary>
    private static Tuple<ActionDevice, StatusCodes.TLogicAction, List<LogicEntry>> CreateKeypadLogicEntry(Keypad keypad)
    {
        return new Tuple<ActionDevice, StatusCodes.TLogicAction, List<LogicEntry>>(
                new ActionDevice(StatusCodes.InterfaceType.OBLANIA, 0xffff, (ushort)keypad.LogicalAddress),
                StatusCodes.TLogicAction.MQTT_STATE, new List<LogicEntry>()
            );
    }

    private static ushort ToAddress(ControllerRecord record)
    {
        return (ushort)record.LogicalAddress;
    }

    private static ControllerRecord SelectSelf(ControllerRecord record)
    {
        return record;
    }

    private static KeypadButton GetPublishedButton(KeypadButton button)
    {
        return button.PublishedButton;
    }

    private static int GetTimeTriggerGroupNum(KeypadButton button)
    {
        return button.Trigger.Scene.TimeTriggerGroupNum;
    }

    private static ushort GetGroupLogicalAddress(Group group)
    {
        return (ushort)group.LogicalAddress;
    }

    private static bool HasLogicalAddress(MasterGroup group)
    {
        // Returns false only when LogicalAddress is exactly 0.
        return (group.LogicalAddress != 0);
    }

    private static ushort GetGroupAddress(Group group)
    {
        return (ushort)group.LogicalAddress;
    }

    private static bool HasProvisionedLampGroups(Emitter emitter)
    {
        // Short-circuiting means a null Lamp returns false before IsProvisioned is read; a
        // provisioned lamp with no groups is also false.
        return (
                ((emitter.Lamp != null) && emitter.Lamp.IsProvisioned)
                && emitter.Groups.Any()
            );
    }

    private static bool HasSatelliteGroups(DmxOutFixture fixture)
    {
        return ((fixture.Satellite != null) && fixture.Groups.Any());
    }

    private static HashSet<ushort> GetAddressSet(ChannelKey key)
    {
        return key.Addresses;
    }

    private static ChannelKey SelectAddressSetHolder(ChannelKey key)
    {
        return key;
    }

    /// <summary>
    /// HashSet&lt;T&gt; uses reference equality by default, so grouping on this key merges
    /// ChannelKeys only when they share the same set instance.
    /// </summary>
    private static HashSet<ushort> GetGroupKey(IGrouping<HashSet<ushort>, ChannelKey> grouping)
    {
        return grouping.Key;
    }

    private static IEnumerable<Group> GetDirectParentGroups(Emitter emitter)
    {
        return emitter.DirectParentGroups;
    }

    private static ushort GetGroupAddressValue(Group group)
    {
        return (ushort)group.LogicalAddress;
    }

    private async Task StateSyncAllSatellitesAsync()
    {
        // Select is lazy: the snapshots are taken, and the publishes started, only when
        // Task.WhenAll enumerates taskList, so all networks run concurrently.
        var networkSnapshots = publishContext.AllNetworks.Select(network => GetNetworkSnapshot(network));

        // Trigger the state sync tasks
        var taskList = networkSnapshots.Select(networkEntry => PublishSnapshotAsync(networkEntry));

        await Task.WhenAll(taskList);
    }

    private static async Task PublishSnapshotAsync(KeyValuePair<Network, CommandResult> networkEntry)
    {
        // First throws if the network's location has no SatelliteCloud with a matching NetworkId.
        var satelliteCloud = networkEntry.Key.Location.ProvisionedDevices.First(d => (d is SatelliteCloud) && d.NetworkId == networkEntry.Key.Id) as SatelliteCloud;
        var network = networkEntry.Key;
        var pan = networkEntry.Value.Gateways.FirstOrDefault();

        if (pan == null)
        {
            // byte.Parse and ushort.Parse throw when the stored channel or PAN ID is not numeric
            // or is out of range, for example a channel of "300".
            pan = await networkEntry.Value.CreatePanAsync("DS PAN", byte.Parse(network.Channel),
               ushort.Parse(network.PanId), AddressConverter.ToExtendedPanId(network.ExtendedPanId).Bytes, networkEntry.Key.Id, CancellationToken.None);

            satelliteCloud.PanId = pan.Id;
        }
        else
        {
            // This is the same gateway already held in pan.
            satelliteCloud.PanId = networkEntry.Value.Gateways.First().Id;
        }

        // Set on both paths, so an existing gateway is also relinked to this network before it is
        // stored.
        pan.NetworkId = network.Id;

        await pan.StorePanAsync(CancellationToken.None);

        await networkEntry.Value.SaveObjectDatabaseAsync(CancellationToken.None);
    }

    /// <summary>
    /// Links one satellite cloud to the IDs of the networks it serves.
    /// </summary>
    private class CloudAssignment
    {
        private SatelliteCloud cloud;
        private List<Guid> networkIds;

        public CloudAssignment(SatelliteCloud cloud, List<Guid> networkIds)
        {
            Cloud = cloud;
            NetworkIds = networkIds;
        }

        public SatelliteCloud Cloud
        {
            get { return cloud; }
            set { cloud = value; }
        }

        public List<Guid> NetworkIds
        {
            get { return networkIds; }
            set { networkIds = value; }
        }
    }

    internal class ChannelKey
    {
        private HashSet<ushort> addresses;
        private HashSet<Emitter> emitters;

        public HashSet<ushort> Addresses
        {
            get { return addresses; }
            set { addresses = value; }
        }

        public HashSet<Emitter> Emitters
        {
            get { return emitters; }
            set { emitters = value; }
        }

        /// <summary>
        /// Starts with no addresses and exactly one emitter.
        /// </summary>
        public ChannelKey(Emitter emitter)
        {
            Addresses = new HashSet<ushort>();
            Emitters = new HashSet<Emitter> { emitter };
        }
    }
}
