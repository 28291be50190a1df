using System.Collections.Generic;

using Oblania.Data.Entities;

/// <summary>
/// LocalAddressPublisher's group maps of a device's emitters: the group membership its CPU keeps.
/// </summary>
public static partial class LocalAddressPublisher
{
	public static CommandPublisher BuildFilteredGroupMap( Group group, ISet<Emitter> emitters )
	{
		return QueryLampMessagingPublisher( group, emitters, true );
	}

	public static CommandPublisher BuildUnfilteredGroupMap( Group group, ISet<Emitter> emitters )
	{
		return QueryLampMessagingPublisher( group, emitters, false );
	}

	/// <summary>
	/// When fby_emitters is true, only the output membership is sent. Otherwise the full membership
	/// is sent with an empty device set and a flag for whether every device in the location
	/// supports feature 1.6B.
	/// </summary>
	private static CommandPublisher QueryLampMessagingPublisher( Group group, ISet<Emitter> emitters, bool fby_emitters )
	{
		CommandPublisher result = new CommandPublisher();

		Dictionary<Group, ISet<Emitter>> groupEmitters =
			new Dictionary<Group, ISet<Emitter>>()
		{
			{ group, emitters }
		};

		foreach( var keypadEntry in DeviceExtensions.RegroupByDeviceAndGroup( groupEmitters ) )
		{
			Device keypad = keypadEntry.Key;
			DeviceAddress keypadId = DeviceExtensions.ToDeviceParams( keypad );
			Dictionary<ushort, ISet<ChannelAddress>> groupMemberships =
				new Dictionary<ushort, ISet<ChannelAddress>>();

			foreach( var groupEntry in keypadEntry.Value )
			{
				ushort groupAddress = groupEntry.Key.LogicalAddress;
				HashSet<ChannelAddress> listeners =
					new HashSet<ChannelAddress>();
				foreach( Emitter emitter in groupEntry.Value )
				{
					listeners.Add( DeviceExtensions.EmitterControlTarget( emitter ) );
				}
				// Add throws if the regrouping yields the same group address twice for one keypad.
				groupMemberships.Add( groupAddress, listeners );
			}

			if( fby_emitters )
			{
				result.Queue(
					keypad,
					CpuMessageBuilder.OutputGroupMembershipChanged(
						keypadId,
						groupMemberships ) );
			}
			else
			{
				result.Queue(
					keypad,
					CpuMessageBuilder.GroupMembershipChanged(
						keypadId,
						groupMemberships,
						new HashSet<DeviceAddress>(),
						DeviceRequirementExtensions.LocationAllDevicesSupportFeatureAtLeast1_6B( group.Location ) ) );
			}
		}

		return result;
	}
}
