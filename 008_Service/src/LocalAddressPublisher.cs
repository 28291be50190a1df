/*
 * Builds CommandPublisher batches that tell the provisioned devices of a Location their own
 * addresses, their output group memberships, the interfaces and devices each input logical address
 * is relayed to, and the group hierarchy around each address. BuildLocationPublication chains the
 * other public builders in a fixed order and merges each result into one publisher with MergeFrom.
 * The builders add messages per device with Queue, and FlushQueued is called at two points. Groups
 * hold cached master-group data only while the input-address scan runs. Many filters skip master
 * groups at LOCAL_ONLY_MG_ADDRESS.
 */
using StatusCodes = EnumCodec;
using MessageInterface = ServiceInterface;
using ActionDevice = InterfaceRecord;
using ButtonType = Oblania.Data.Entities.EnumKeypadButtonType;
using LampKind = Oblania.Data.Entities.LampType;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

using Oblania.Data;
using Oblania.Data.Entities;

public static partial class LocalAddressPublisher
{
	/// <summary>
	/// Master groups with this logical address are filtered out of the group maps, the hierarchy
	/// tables and most input-address lists. The address list given to clouds and the time trigger
	/// runner, and a keypad's own master group, are not filtered by it.
	/// </summary>
	private const ushort LOCAL_ONLY_MG_ADDRESS = 1024;

	/// <summary>
	/// The order is fixed: device self-addresses first, then one membership map per Group, one per
	/// distinct master-group address, and the input address tables. The queue is flushed before the
	/// hierarchy tables for provisioned clouds and keypads are merged last.
	/// </summary>
	public static CommandPublisher BuildLocationPublication( Location location )
	{
		CommandPublisher result = BuildDeviceAddressMap( location );

		foreach( Group group in location.Groups )
		{
			// Each Group is published with itself as the only target, keyed by its own logical
			// address.
			result.MergeFrom( BuildGroupDeviceMap( new List<ContentTarget>() { group }, group.LogicalAddress ) );
		}

		// one publication per master group logical address
		foreach( MasterGroup masterGroup in location.MasterGroups
				.Where( mg => mg.LogicalAddress != LOCAL_ONLY_MG_ADDRESS )
				.GroupBy( mg => mg.LogicalAddress )
				.Select( g => g.First() ) )
		{
			// Several master groups may share a logical address, and only the first one per
			// address is used. For example, two master groups at address 7 give a single map,
			// built from the first one's Groups only.
			result.MergeFrom( BuildGroupDeviceMap( masterGroup.Groups, masterGroup.LogicalAddress ) );
		}

		result.MergeFrom( PublishInputLocalAddresses( location ) );
		// Queued messages are flushed here, after all address and membership messages and before
		// the hierarchy tables are appended.
		result.FlushQueued();

		// Virtual keypads are not filtered out here, unlike in PublishInputLocalAddresses. Only
		// provisioned clouds and keypads get hierarchy tables.
		List<Device> devices = location.SatelliteClouds
				.Concat<Device>( location.Keypads.Cast<Device>() )
				.Where( d => d.IsProvisioned )
				.ToList();
		result.MergeFrom( BuildDeviceGroupPublication( devices ) );

		return result;
	}

	/// <summary>
	/// Only provisioned devices get messages. White and Cbus interface lamps get their own control
	/// target as a component address. Each satellite gets the control targets of its provisioned
	/// lamps, then its self address. Keypads and clouds get only their self address. The queue is
	/// flushed before returning.
	/// </summary>
	public static CommandPublisher BuildDeviceAddressMap( Location location )
	{
		CommandPublisher result = new CommandPublisher();

		foreach( Lamp lamp in location.Lamps.Where( l => l.IsProvisioned &&
				( l.LampType == LampKind.WhiteInterfaceLamp || l.LampType == LampKind.CbusInterfaceLamp ) ) )
		{
			result.Queue( lamp, CpuMessageBuilder.LampComponentAddresses(
				new HashSet<ChannelAddress>() { DeviceExtensions.LampControlTarget( lamp ) } ) );
		}

		foreach( Satellite satellite in location.Satellites.Where( s => s.IsProvisioned ) )
		{
			// A satellite with no provisioned lamps skips the component message but still gets its
			// self address.
			if( satellite.ProvisionedLamps.Any() )
			{
				HashSet<ChannelAddress> lampAddresses = new HashSet<ChannelAddress>(
					satellite.ProvisionedLamps.Select( l => DeviceExtensions.LampControlTarget( l ) ) );
				result.Queue( satellite, CpuMessageBuilder.LampComponentAddresses( lampAddresses ) );
			}
			result.Queue( satellite, CpuMessageBuilder.DeviceSelfAddress( DeviceExtensions.ToDeviceParams( satellite ) ) );
		}

		foreach( Keypad keypad in location.Keypads.Where( k => k.IsProvisioned ) )
		{
			result.Queue( keypad, CpuMessageBuilder.DeviceSelfAddress( DeviceExtensions.ToDeviceParams( keypad ) ) );
		}

		foreach( SatelliteCloud cloud in location.SatelliteClouds.Where( c => c.IsProvisioned ) )
		{
			result.Queue( cloud, CpuMessageBuilder.DeviceSelfAddress( DeviceExtensions.ToDeviceParams( cloud ) ) );
		}

		result.FlushQueued();
		return result;
	}

	/// <summary>
	/// Collects control targets from every target into one set per owning device. It then queues
	/// one OutputGroupMembershipChanged per device, mapping logicalAddress to the reduced listener
	/// set. This builder does not flush.
	/// </summary>
	public static CommandPublisher BuildGroupDeviceMap( IEnumerable<ContentTarget> targets, ushort logicalAddress )
	{
		CommandPublisher result = new CommandPublisher();
		Dictionary<Device, ISet<ChannelAddress>> deviceTargets =
			new Dictionary<Device, ISet<ChannelAddress>>();

		foreach( ContentTarget target in targets )
		{
			List<ChannelAddress> controlTargets = DeviceExtensions.ToControlTargets( target );

			// group the control targets by the device that owns them
			Dictionary<Device, List<ChannelAddress>> targetsByDevice = controlTargets
				.GroupBy( x => x.MacAddress )
				.ToDictionary(
					g => target.Location.ProvisionedDevices.First( d => d.LongAddress == g.Key ),
					g => g.ToList() );

			// Each key is found by matching a MacAddress to the first provisioned device in the
			// target's location with that LongAddress. First throws if no device matches.
			foreach( var entry in targetsByDevice )
			{
				Device device = entry.Key;
				if( !deviceTargets.ContainsKey( device ) )
				{
					deviceTargets[device] = new HashSet<ChannelAddress>();
				}
				// A device reached through several targets, such as two Groups of one master
				// group, ends up with a single merged set.
				deviceTargets[device].UnionWith( entry.Value );
			}
		}

		foreach( var entry in deviceTargets )
		{
			// Where a device lists all six ZigBee channels of a logical address, they are
			// collapsed into one entry before publishing.
			HashSet<ChannelAddress> listeners = RemoveMutexDuplicates( entry.Value );
			Dictionary<ushort, ISet<ChannelAddress>> groupMemberships =
				new Dictionary<ushort, ISet<ChannelAddress>>()
			{
				{ logicalAddress, listeners }
			};
			Device device = entry.Key;
			result.Queue( device, CpuMessageBuilder.OutputGroupMembershipChanged(
				DeviceExtensions.ToDeviceParams( device ), groupMemberships ) );
		}

		return result;
	}

	/// <summary>
	/// Works in two phases. First, devicesForInputAddress maps each input logical address to the
	/// provisioned devices that belong to it. Then, for each satellite, cloud and non-virtual
	/// keypad, it picks the addresses that device sources. For each picked address it queues a
	/// request table naming the interfaces to use and a table of same-network member devices. After
	/// those come a broadcast table, ancestry tables for keypads and clouds, connected PAN ids and
	/// the gateway address.
	/// </summary>
	public static CommandPublisher PublishInputLocalAddresses(Location location)
	{
		AppLog.Logger.Verbose("Begin PublishInputLocalAddressesAndGroupMembership");

		Stopwatch s = Stopwatch.StartNew();

		//get the Time Trigger Runner
		var timeTriggerRunner = location.GetTimeTriggerRunner();
		
		//instantiate the result
		var result = new CommandPublisher();

		//Get a list of all of the group logical addresses
		List<ushort> publishedAdresses = location.Groups.Select( x => x.LogicalAddress )
				.Concat( location.MasterGroups.Select( x => x.LogicalAddress ) )
				.Distinct().ToList();

		// The master-group cache is set before the membership scan reads AllUserGroups and
		// AllMasterGroups, and it is cleared right after the scan, so it lasts no longer than this
		// call.
		foreach (var group in location.Groups)
		{
			group.CacheMasterGroups();
		}

		// Devices to publish Input Group Membership information to as a dictionary.
		// 
		// The key is an input logical address.
		// 
		// The value is a HashSet<Device> containing any provisioned devices that support that specified input logical address, 
		// either directly as a member of the group, or indirectly as a member of a master group.
		Dictionary<ushort, HashSet<Device>> devicesForInputAddress = new Dictionary<ushort, HashSet<Device>>();
		// Satellites count their AllUserGroups, other devices their AllEmitterGroups, and both
		// count their master groups except LOCAL_ONLY_MG_ADDRESS. For example, a device in groups
		// 3 and 5 and master group 20 is added to the sets for 3, 5 and 20.
		foreach (Device device in location.ProvisionedDevices)
		{
			// List of Input Groups that the device supports
			List<ushort> inputLogicalAddresses = new List<ushort>();

			// Get all input logical address within all Groups
			if (device is Satellite)
			{
				inputLogicalAddresses.AddRange((device as Satellite).AllUserGroups.Select(x => x.LogicalAddress).ToList());
			}
			else
			{
				inputLogicalAddresses.AddRange( device.AllEmitterGroups.Select( x => x.LogicalAddress ).ToList() );
			}

			// Get all input logical addresses within Master Groups.
			inputLogicalAddresses.AddRange(device.AllMasterGroups
					.Where(x => x.LogicalAddress != LOCAL_ONLY_MG_ADDRESS)
					.Select(x => x.LogicalAddress));

			inputLogicalAddresses = inputLogicalAddresses.Distinct().ToList();

			// For each input Logical Address, let's add the device to the HashSet for that address.
			foreach (var inputLogicalAddress in inputLogicalAddresses)
			{
				// Add a new HashSet<Device> for new input logical address
				if (!devicesForInputAddress.ContainsKey(inputLogicalAddress))
				{
					devicesForInputAddress[inputLogicalAddress] = new HashSet<Device>();
				}
				// Add Device to the HashSet<Device> associated with this input logical address.
				devicesForInputAddress[inputLogicalAddress].Add(device);
			}
		}

		//cleanup the cached values
		foreach (var group in location.Groups)
		{
			group.ClearCache();
		}

		// Get all Publish Input ADdress And Group Membership for each provisioned device
		var devices = location.ProvisionedDevices.Where(d => d is Satellite || d is SatelliteCloud || (d is Keypad && !(d as Keypad).IsVirtual));
		// Only satellites, clouds and non-virtual keypads receive the tables below.
		foreach (Device device in devices)
		{
			ChannelAddress controlTarget = DeviceExtensions.DeviceControlTarget(device);
			DeviceAddress sourceAddress = DeviceExtensions.ToDeviceParams(device);

			// clear out the inputLogicalAddresses list
			List<ushort> inputLogicalAddresses = new List<ushort>();

			// The time trigger runner is checked before the type branches. If it is a Satellite or
			// a Keypad, it sources every published address and skips the satellite or keypad
			// rules.
			if (device is SatelliteCloud || device == timeTriggerRunner)
			{
				inputLogicalAddresses = publishedAdresses;
			}
			else if (device is Keypad)
			{
				var keypad = device as Keypad;

				// When the location-wide firmware check holds, a keypad sources the master groups
				// of its toggle and schedule-toggle buttons, plus its own master group. Otherwise
				// it sources only its PublishedMasterGroup.
				if( DeviceRequirementExtensions.LocationUpdateRequiredFirmwareVersions( location ) )
				{
					inputLogicalAddresses = 
							keypad.Buttons
								.Where( b => b.ButtonType == ButtonType.ToggleButton ||
									b.ButtonType == ButtonType.ScheduleToggleButton )
								.Where( b => b.MasterGroup != null && b.MasterGroup.LogicalAddress != LOCAL_ONLY_MG_ADDRESS )
								.Select( b => b.MasterGroup.LogicalAddress )
								.Distinct().ToList();
					
					// Add Local Master Group always. The Local Master Group is the button group associated with the Keypad.
					if( !inputLogicalAddresses.Contains( keypad.MasterGroup.LogicalAddress ) )
					{
						inputLogicalAddresses.Add( keypad.MasterGroup.LogicalAddress );
					}
				}
				else
				{
					inputLogicalAddresses.Add( keypad.PublishedMasterGroup.LogicalAddress );
				}
			}
			else if (device is Satellite)
			{
				var satellite = device as Satellite;

				// A satellite sources several kinds of address. If any analog config is an input,
				// it sources its analog-input master group and each input config's master group.
				// It sources the linked keypad's master group of each momentary-button analog
				// config. If it has DMX triggers, it also sources the DMX input master group.
				var anyProvisionedAnalogInputLATOs = satellite.AnalogIoConfigurations.Any(x => x.IoDirection == eIoDirection.Input);
				if (anyProvisionedAnalogInputLATOs && satellite.AnalogInputMasterGroup != null && satellite.AnalogInputMasterGroup.LogicalAddress != LOCAL_ONLY_MG_ADDRESS)
				{
					inputLogicalAddresses.Add((ushort)satellite.AnalogInputMasterGroup.LogicalAddress);
				}

				foreach(var io in satellite.AnalogIoConfigurations.Where(x=>x.IoDirection == eIoDirection.Input && x.MasterGroup != null && x.MasterGroup.LogicalAddress != LOCAL_ONLY_MG_ADDRESS))
				{
					inputLogicalAddresses.Add(io.MasterGroup.LogicalAddress);
				}

				foreach(var keypadIo in satellite.AnalogIoConfigurations.Where(x=>(x.AnalogProfile == Oblania.Controller.Controller.AnalogProfile.MomentaryToggleButton || x.AnalogProfile == Oblania.Controller.Controller.AnalogProfile.MomentaryInstantButton)
						&& x.LinkedKeypad != null && x.LinkedKeypad.MasterGroup != null && x.LinkedKeypad.MasterGroup.LogicalAddress != LOCAL_ONLY_MG_ADDRESS))
				{
					inputLogicalAddresses.Add(keypadIo.LinkedKeypad.MasterGroup.LogicalAddress);
				}

				if (satellite.DMXTriggers.Any() && satellite.DMXInputMasterGroup != null && satellite.DMXInputMasterGroup.LogicalAddress != LOCAL_ONLY_MG_ADDRESS)
				{
					inputLogicalAddresses.Add((ushort)satellite.DMXInputMasterGroup.LogicalAddress);

					// Group trigger targets are added only when not every device supports the
					// 1.10A feature. Triggers aimed at anything other than a Group are ignored.
					if (!DeviceRequirementExtensions.LocationAllDevicesSupportFeatureAtLeast1_10A(location))
					{
						foreach (var trigger in satellite.DMXTriggers)
						{
							//only targets
							if (trigger.Target is Group)
							{
								inputLogicalAddresses.Add((trigger.Target as Group).LogicalAddress);
							}
						}
					}
				}
			}

			// inputLogicalAddressesForDeviceCount dictates how many packets we are going to be sending to the destination device
			for (int src_la_count = 0; src_la_count < inputLogicalAddresses.Count(); src_la_count++)
			{
				// Each picked address produces two queued messages: a request table and a device
				// address table.
				var sourceLogicalAddress = inputLogicalAddresses.ElementAt(src_la_count);

				//logical address
				var sourceTargets = new List<ActionDevice>();

				//add all of the interfaces
				if (device == timeTriggerRunner)
				{
					// The TIME interface is listed only for the time trigger runner.
					sourceTargets.Add(new ActionDevice(StatusCodes.InterfaceType.TIME, 0, 0));
				}

				//global devices
				var localDevices = devicesForInputAddress.ContainsKey(sourceLogicalAddress) ? devicesForInputAddress[sourceLogicalAddress] : new HashSet<Device>();

				//a cloud in a secure installation reaches the other networks
				if (device is SatelliteCloud && device.Location.IsSecureInstallation)
				{
					//if there are other devices
					if (DeviceRequirementExtensions.LocationUpdateRequiredFirmwareVersions(location) ||
						localDevices.Any(x => x.NetworkId != device.NetworkId || x.IsVirtual) ||
						device.Location.MasterGroups.Any(mg => mg.LogicalAddress == sourceLogicalAddress))
					{
						// A cloud in a secure installation lists CLOUD if any of three things
						// holds: the firmware check is true, some member device is on another
						// network or is virtual, or the address belongs to any master group.
						sourceTargets.Add(new ActionDevice(StatusCodes.InterfaceType.CLOUD, 0, 0));
					}
				}

				//zigbee includes all zigbee devices in the network on that device
				bool sameNetworkDevices = (device is SatelliteCloud || (device is Keypad && !location.IsMultipanCapable))
					&& localDevices.Any(x => x.NetworkId == device.NetworkId);
				// sameNetworkDevices applies to clouds, and to keypads when the location is not
				// multipan capable; for a keypad it can be true from the keypad itself.
				// otherLocalDevices applies to non-clouds and needs a member other than the
				// device. For a satellite, that member must also not be one of its own provisioned
				// lamps. Either one adds ZIGBEE.
				bool otherLocalDevices = !(device is SatelliteCloud)
					&& localDevices.Count(x => x != device && (!(device is Satellite) || !(device as Satellite).ProvisionedLamps.Contains(x))) > 0;
				if (sameNetworkDevices || otherLocalDevices)
				{
					sourceTargets.Add(new ActionDevice(StatusCodes.InterfaceType.ZIGBEE, 0, 0));
				}

				// The last address always sets the final flag. Earlier addresses set it only when
				// the CPU controller is below 1.12. For example, three addresses on a 1.12 device
				// give false, false, true.
				if (src_la_count == inputLogicalAddresses.Count() - 1)
				{
					result.Queue(device,
							CpuMessageBuilder.LocalAddressRequestTable(sourceAddress, sourceLogicalAddress, sourceTargets, true));
				}
				else
				{
					result.Queue(device,
							CpuMessageBuilder.LocalAddressRequestTable(sourceAddress, sourceLogicalAddress, sourceTargets,
								!DeviceRequirementExtensions.DeviceCpuControllerAtLeast1_12(device)));
				}

				//build the zigbee local address mapping
				var localZigbeeDevices = new HashSet<Device>(device.Network.Devices.Where(x =>
						(!(x is Lamp) || (x as Lamp).LampType != LampKind.ZigBeeWhiteInterfaceLamp) &&
						localDevices.Contains(x) && x != device));

				// Maps the address to the logical addresses of devices on this device's network
				// that are members of it, excluding the device itself and ZigBee white interface
				// lamps. The set is empty when there are none.
				result.Queue(device,
						CpuMessageBuilder.LocalDeviceAddressTable(controlTarget, new Dictionary<ushort, ISet<ushort>>() {
							{ (ushort)sourceLogicalAddress, new HashSet<ushort>(localZigbeeDevices.Select( x => (ushort)x.LogicalAddress))}
						}, new Dictionary<ushort, ISet<ActionDevice>>(), device.DeviceIsX2));
			}

			// After the per-address tables, one more table keyed by 65535 lists every other device
			// on the network except ZigBee white interface lamps, whether or not it is a member.
			var broadcastDevices = new HashSet<Device>(device.Network.Devices
					.Where(x => x != device && (!(x is Lamp) || (x as Lamp).LampType != LampKind.ZigBeeWhiteInterfaceLamp)));

			result.Queue(device, CpuMessageBuilder.LocalDeviceAddressTable(controlTarget, new Dictionary<ushort, ISet<ushort>>() { 
					{ 65535, new HashSet<ushort>(broadcastDevices.Select( x => (ushort)x.LogicalAddress)) } 
			}, new Dictionary<ushort, ISet<ActionDevice>>(), device.DeviceIsX2));

			if (device is Keypad || device is SatelliteCloud)
			{
				// Keypads and clouds also get request tables for keypad addresses or related
				// keypads.
				result.MergeFrom(PopulatePublisher2_AncestorsDescendantsAndPrimaryKeypad(device));
			}

			if (device is SatelliteCloud && location.IsSecureInstallation)
			{
				// Collects the non-empty PanIds of the other provisioned clouds in the location.
				var pans = location.ProvisionedDevices
					.Where(d => d != device && d is SatelliteCloud && (d as SatelliteCloud).PanId != Guid.Empty)
					.Select(d => (d as SatelliteCloud).PanId)
					.ToList();

				result.Queue(device,
						CpuMessageBuilder.PublishConnectedPanIds(controlTarget, pans));
			}

			// The gateway address is sent only to devices whose CPU controller is at least 1.10.
			if (DeviceRequirementExtensions.DeviceCpuControllerAtLeast1_10(device))
			{
				result.Queue(device,
						CpuMessageBuilder.PublishEthernetGatewayAddress(controlTarget));
			}
		}

		AppLog.Logger.Verbose("Finished PublishInputLocalAddressesAndGroupMembership in (ms): " + s.ElapsedMilliseconds);

		return result;
	}

	/// <summary>
	/// Picks values per device type. A cloud uses each provisioned keypad's logical address, and a
	/// keypad uses the single value 0. For a cloud, or when the firmware check holds, it queues
	/// ETHERNET request tables. Otherwise a keypad gets one KeypadAddressRequestTable built from
	/// its link state, ancestors and descendants.
	/// </summary>
	private static CommandPublisher PopulatePublisher2_AncestorsDescendantsAndPrimaryKeypad( Device device )
	{
		CommandPublisher result =
			new CommandPublisher();
		DeviceAddress deviceAddress = DeviceExtensions.ToDeviceParams( device );

		List<ushort> onlyLogicalAddressZeroForValues =
			new List<ushort>() { 0 };

		// A SatelliteCloud needs to know the full list of provisioned keypads.
		List<ushort> c =
			device is SatelliteCloud
			? device.Location.Keypads.Where( x => x.IsProvisioned ).Select( x => (ushort)x.LogicalAddress ).ToList()
			: onlyLogicalAddressZeroForValues;

		// A keypad always has one value, so only a cloud with no provisioned keypads returns empty
		// here.
		if( c.Count == 0 )
		{
			return result;
		}

		if( device is SatelliteCloud || DeviceRequirementExtensions.LocationUpdateRequiredFirmwareVersions( device.Location ) )
		{
			for( int i = 0; i < c.Count; ++i )
			{
				var muh = new List<ActionDevice>();
				muh.Add( new ActionDevice( StatusCodes.InterfaceType.ETHERNET, 0, c[i] ) );

				if( DeviceRequirementExtensions.DeviceKeypadX2EmberAtLeast1_15( device ) )
				{
					// The flag is set on every entry for X2 devices, and otherwise only on the
					// last value. For example, a non-X2 cloud with three keypads gives false,
					// false, true.
					bool needsAck = device.DeviceIsX2 || i == c.Count - 1;
					result.Queue( device,
						CpuMessageBuilder.LocalAddressRequestTable( deviceAddress, 
							65535, muh, needsAck ) );
				}
				else
				{
					// Union removes addresses shared by a Group and a master group, so each
					// address gets one table per value.
					IEnumerable<ushort> groupAndMasterGroupLogicalAddresses =
						device.Location.Groups
							.Select( x => x.LogicalAddress )
							.Union(device.Location.MasterGroups
							.Where( mg => mg.LogicalAddress != LOCAL_ONLY_MG_ADDRESS )
							.Select( x => x.LogicalAddress ) );

					var accumulatorArr = groupAndMasterGroupLogicalAddresses.ToArray();
					foreach( ushort groupAndMasterGroupLogicalAddress in accumulatorArr )
					{
						// && binds tighter than ||, so the flag is set whenever the controller is
						// below 1.12. Otherwise it is set only on the last address of the last
						// value.
						bool needsAck =
							!DeviceRequirementExtensions.DeviceCpuControllerAtLeast1_12( device ) ||
							groupAndMasterGroupLogicalAddress == accumulatorArr.Last() && i == c.Count - 1;
						result.Queue( device,
							CpuMessageBuilder.LocalAddressRequestTable( deviceAddress,
								groupAndMasterGroupLogicalAddress, muh, needsAck ) );
					}
				}
			}
		}
		else
		{
			// Only keypads reach this branch, since clouds always take the first one.
			var keypad = device as Keypad;
			var keypedDevice = DeviceExtensions.ToDeviceParams( keypad );
			Dictionary<ushort, ISet<ChannelAddress>> laToDestination
				= new Dictionary<ushort, ISet<ChannelAddress>>();

			//build the edge case for our LA match
			ChannelAddress selfMsgKi = new ChannelAddress(
					keypedDevice,	// keypad device
					(ushort)0,		// emitter
					(ushort)0,		// logical address 
					MessageInterface.OBLANIA_MESSAGE_INTERFACE.OBLANIA_MESSAGE_INTERFACE_ETHERNET
			);

			//add the unique address of the keypad to the list of destinations itself
			laToDestination.Add(
				keypad.LinkState == Keypad.KeypadLinkState.Primary || keypad.LinkState == Keypad.KeypadLinkState.NotApplicable
					? keypad.MasterGroup.LogicalAddress //if this is a primary, then include the ML LA
					: keypad.PrimaryKeypad.MasterGroup.LogicalAddress, //if this is a unique secondary, then include the LA of its primary
					new HashSet<ChannelAddress>() { selfMsgKi }
			);

			// The self entry is keyed by the keypad's own master group if it is Primary or
			// NotApplicable, and by its primary keypad's otherwise. Ancestor and descendant
			// master-group addresses then point to the same self ChannelAddress. An address
			// already present is skipped, because Dictionary.Add throws on a duplicate key.
			IEnumerable<Keypad>
				ancestors = keypad.GetAncestorKeypads(),
				descendants = keypad.GetDescendantKeypads();
			foreach( ushort ushort_ in (
				  descendants.Union( ancestors )
				).Select(x => x.MasterGroup.LogicalAddress ) )
			{
				if (!laToDestination.ContainsKey(ushort_))
				{
					laToDestination.Add(ushort_, new HashSet<ChannelAddress>() { selfMsgKi });
				}
			}

			result.Queue( keypad,
				CpuMessageBuilder.KeypadAddressRequestTable( keypedDevice,
					laToDestination, true ) );
		}
		return result;
	}

	/// <summary>
	/// Non-ZigBee addresses pass through unchanged. For ZigBee, the first entry seen for a logical
	/// address decides. If channels 0 to 5 are all present, one copy with Channel 65535 replaces
	/// them and the address's later ZigBee entries are dropped. Otherwise every entry is kept. For
	/// example, address 12 with channels 0 to 5 yields one entry, and address 13 with channels 0
	/// and 2 keeps both.
	/// </summary>
	private static HashSet<ChannelAddress> RemoveMutexDuplicates( ISet<ChannelAddress> orig )
	{
		HashSet<ChannelAddress> res = new HashSet<ChannelAddress>();
		HashSet<ushort> seenLogicalAddresses = new HashSet<ushort>();
		HashSet<ushort> seenProcessors = new HashSet<ushort>();
		foreach( ChannelAddress msg in orig )
		{
			if( msg.ServicePart != MessageInterface.OBLANIA_MESSAGE_INTERFACE.OBLANIA_MESSAGE_INTERFACE_ZIGBEE )
			{
				res.Add( msg );
			}
			else if( seenLogicalAddresses.Contains( msg.LogicalAddress ) )
			{
				// seenProcessors holds the logical addresses that were collapsed, so a match here
				// means the entry is already covered.
				if( ! seenProcessors.Contains( msg.LogicalAddress ) )
				{
					res.Add( msg );
				}
			}
			else
			{
				seenLogicalAddresses.Add( msg.LogicalAddress );
				if( ! ContainsXComponentsForLogicalAddress( orig, msg.LogicalAddress ) )
				{
					res.Add( msg );
					continue;
				}
				seenProcessors.Add( msg.LogicalAddress );
				ChannelAddress effectiveMsg = new ChannelAddress( msg );
				effectiveMsg.Channel = 65535;
				res.Add( effectiveMsg );
			}
		}
		return res;
	}

	/// <summary>
	/// True when channels 0 to 5 are all present for the given logical address.
	/// </summary>
	private static bool ContainsXComponentsForLogicalAddress( ISet<ChannelAddress> orig, ushort logicalAddress )
	{
		// Returns false at the first missing channel, so an address lacking channel 0 is rejected
		// after one scan.
		for( ushort channel = 0; channel < 6; channel++ )
		{
			if( ! orig.Any( x => x.ServicePart == MessageInterface.OBLANIA_MESSAGE_INTERFACE.OBLANIA_MESSAGE_INTERFACE_ZIGBEE &&
				x.LogicalAddress == logicalAddress && x.Channel == channel ) )
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Every device is assumed to share the first device's Location. Clouds get every Group address
	/// plus the distinct filtered master-group addresses. Keypads get their buttons' master-group
	/// addresses. Other device types get nothing, and an empty list gives an empty publisher.
	/// </summary>
	public static CommandPublisher BuildDeviceGroupPublication(List<Device> devices)
	{
		CommandPublisher result =
			new CommandPublisher();

		if (!devices.Any())
		{
			return result;
		}

		Location location =
			devices.First().Location;

		Dictionary<Device, List<ushort>> devicesLogicalAddresses =
			new Dictionary<Device, List<ushort>>();

		List<ushort> sourceLogicalAddresses =
			new List<ushort>();
		sourceLogicalAddresses.AddRange(location.Groups.Select(g => (ushort)g.LogicalAddress));
		sourceLogicalAddresses.AddRange(location.MasterGroups
		                                        .Where(mg => mg.LogicalAddress != LOCAL_ONLY_MG_ADDRESS)
		                                        .Select(mg => (ushort)mg.LogicalAddress).Distinct());

		foreach (Device device in devices)
		{
			if (device is SatelliteCloud)
			{
				// All clouds share this one list instance.
				devicesLogicalAddresses.Add(device, sourceLogicalAddresses);
			}
			else if (device is Keypad)
			{
				devicesLogicalAddresses.Add(device, (device as Keypad).Buttons
				                                                      .Where(b => (b.MasterGroup != null))
				                                                      .Where(b => (b.MasterGroup.LogicalAddress != LOCAL_ONLY_MG_ADDRESS))
				                                                      .Select(b => (ushort)b.MasterGroup.LogicalAddress).ToList());
			}
		}

		return PopulateLocalIpPublishersForLogicalAddresses(devicesLogicalAddresses);
	}

	/// <summary>
	/// Builds a member set of descendant emitters and third-party outputs for each Group and each
	/// filtered master group. It derives one hierarchy message per address from the subset and
	/// superset relations between these sets. It then queues one GroupHierarchyTable for each
	/// device and address pair, addressed to the device itself.
	/// </summary>
	private static CommandPublisher PopulateLocalIpPublishersForLogicalAddresses(
			Dictionary<Device, List<ushort>> deviceLogicalAddresses )
	{
		Stopwatch s = Stopwatch.StartNew();

		CommandPublisher result = new CommandPublisher();
		if( ! deviceLogicalAddresses.Any() )
		{
			return result;
		}

		Location location =
			deviceLogicalAddresses.First().Key.Location;

		Dictionary<ushort, HashSet<object>> logicalAddressToEmittersAndOutputs =
			new Dictionary<ushort, HashSet<object>>();
		foreach( Group group in location.Groups ) // top-to-bottom, all Logical Addresses from all Groups
		{
			logicalAddressToEmittersAndOutputs[group.LogicalAddress] =
				new HashSet<object>( group.DescendantEmitters );

			logicalAddressToEmittersAndOutputs[group.LogicalAddress].UnionWith(
				 group.DescendantThirdPartyOutputs
			);
		}

		foreach( var mg in location.MasterGroups.Where( mg => mg.LogicalAddress != LOCAL_ONLY_MG_ADDRESS ) )
		{
			// A master group sharing a logical address with a Group overwrites that Group's set.
			logicalAddressToEmittersAndOutputs[mg.LogicalAddress] = new HashSet<object>( mg.DescendantEmitters );
			logicalAddressToEmittersAndOutputs[mg.LogicalAddress].UnionWith( mg.DescendantThirdPartyOutputs );
		}

		Dictionary<ushort, DeviceMessage> logicalAddressToLampMonitor =
			new Dictionary<ushort, DeviceMessage>();

		foreach (ushort groupLogicalAddress in location.Groups.Select(g => g.LogicalAddress)  // top-to-bottom, all Logical Addresses from all Groups
				.Concat(location.MasterGroups.Where(mg => mg.LogicalAddress != LOCAL_ONLY_MG_ADDRESS)
				                .Select(mg => mg.LogicalAddress).Distinct()))
		{
			// Example: A={e1,e2,e3}, B={e1}, C={e1,e2,e3}. For A, the subgroups are [B], because C
			// is equal and so not a proper subset. The supergroups are [A, C], because
			// IsSupersetOf accepts equal sets, A itself included.
			logicalAddressToLampMonitor[groupLogicalAddress] =
					ActionFactory.GroupHierarchy( groupLogicalAddress,
						GetSubgroups( groupLogicalAddress, logicalAddressToEmittersAndOutputs ),
						GetSupergroups( groupLogicalAddress, logicalAddressToEmittersAndOutputs ) );
		}

		Console.WriteLine( "Cache Construction Time: " + s.ElapsedMilliseconds );

		foreach (KeyValuePair<Device, List<ushort>> devLaPair in deviceLogicalAddresses)
		{
			foreach (var logicalAddress in devLaPair.Value)
			{
				// The lookup throws if a device's address was not built above.
				result.Queue(devLaPair.Key, ActionFactory.GroupHierarchyTable(DeviceExtensions.ToDeviceParams(devLaPair.Key), 
						new Dictionary<DeviceMessage, ISet<MessageTarget>>()
						{
							{logicalAddressToLampMonitor[logicalAddress], new HashSet<MessageTarget>() { new ChannelAddress(DeviceExtensions.ToDeviceParams(devLaPair.Key)) }}
						}, true
				));
			}
		}

		System.Console.WriteLine("GetGroupHierPublisher time in ms: " + s.ElapsedMilliseconds);

		return result;
	}

	/// <summary>
	/// A proper subset excludes equal sets and the address itself. An empty member set is a proper
	/// subset of every non-empty one, so it counts as a subgroup of each of them.
	/// </summary>
	private static List<ushort> GetSubgroups( ushort logicalAddress,
		Dictionary<ushort, HashSet<object>> logicalAddressToAssociatedGroupMembers )
	{
		HashSet<object> baseGroup = logicalAddressToAssociatedGroupMembers[logicalAddress];
		var subgroups = logicalAddressToAssociatedGroupMembers.Where( entry =>
				entry.Value.IsProperSubsetOf( baseGroup ) );
		return subgroups.Select(x => x.Key).ToList();
	}

	/// <summary>
	/// IsSupersetOf accepts equal sets, so the result includes logicalAddress itself. For an
	/// address with an empty member set, every address is returned.
	/// </summary>
	private static List<ushort> GetSupergroups(ushort logicalAddress,
		Dictionary<ushort, HashSet<object>> logicalAddressToAssociatedGroupMembers)
	{
		HashSet<object> baseGroup = logicalAddressToAssociatedGroupMembers[logicalAddress];
		var supergroups = logicalAddressToAssociatedGroupMembers.Where( entry =>
				entry.Value.IsSupersetOf( baseGroup ) );
		return supergroups.Select( x => x.Key ).ToList();
	}
}
