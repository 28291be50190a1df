using System.Collections.Generic;
using System.Linq;

using Oblania.Data;
using Oblania.Data.Entities;
using LampKind = Oblania.Data.Entities.LampType;

/// <summary>
/// LocalAddressPublisher's check of a satellite's master group: AnalogCommandBuilder's analog input
/// confidence reads it.
/// </summary>
public static partial class LocalAddressPublisher
{
	/// <summary>
	/// Returns true only if every content target resolves to outputs on this satellite. A master
	/// group with no groups returns true.
	/// </summary>
	public static bool IsSatelliteOnlyMasterGroup(Satellite device, MasterGroup masterGroup)
	{
		bool result = true;
		foreach (ContentTarget t in masterGroup.Groups)
		{
			if (t.GroupType == GroupType.OutputGroup)
			{
				Group g = t as Group;
				foreach (Emitter e in g.DescendantEmitters)
				{
					// The check stops at the first emitter that is not a ZigBee white-interface
					// lamp under this satellite. The group's third-party outputs are checked
					// after this loop, so groups without emitters are checked too.
					if (e.Lamp.LampType != LampKind.ZigBeeWhiteInterfaceLamp ||
						((Device)e.Lamp).ParentZigBeeDevice != device)
					{
						result = false;
						break;
					}
				}

				List<ContentTarget> thirdPartyDownstreamOutputs =
						g.DescendantThirdPartyOutputs;
				if (thirdPartyDownstreamOutputs.OfType<Dimmer>().Any())
				{
					result = false;
				}
				IEnumerable<AnalogIoConfiguration>
					downstreamAnalogIo = thirdPartyDownstreamOutputs.OfType<AnalogIoConfiguration>();
				foreach (AnalogIoConfiguration io in downstreamAnalogIo)
				{
					if (io.Satellite != device)
					{
						result = false;
					}
				}
				IEnumerable<DmxOutFixture> downstreamFixtures = thirdPartyDownstreamOutputs.OfType<DmxOutFixture>();
				foreach (DmxOutFixture fixture in downstreamFixtures)
				{
					if (fixture.Satellite != device)
					{
						result = false;
					}
				}
			}
			else
			{
				if (t.GroupType == GroupType.AnalogIoGroup)
				{
					if ((t as AnalogIoConfiguration).Satellite != device)
					{
						result = false;
					}
				}
				else if (t.GroupType == GroupType.DmxFixtureGroup)
				{
					if ((t as DmxOutFixture).Satellite != device)
					{
						result = false;
					}

				}
				else
				{
					result = false;
				}
			}
			if (!result)
			{
				break;
			}
		}

		return result;
	}
}
