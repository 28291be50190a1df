/*
 * Builds one RouteSet for the target whose payloads first reset lamp values, then either enable
 * the flag and set each lamp's values or, for an empty set, disable the flag.
 */
using System;
using System.Collections.Generic;

public static class ZoneCommandFactory
{
    public static List<RouteSet> CreateLampCommands(IMessage target, ISet<Tuple<ushort, FixtureValues>> lampValues)
    {
        List<ProtocolMessage> payloads = new List<ProtocolMessage>();
        payloads.Add((ProtocolMessage)MessageFactory.ResetLampValues(new ZigbeeDeviceMessage(), null).Message);

        if (lampValues.Count > 0)
        {
            payloads.Add((ProtocolMessage)MessageFactory.SetFlag(new ZigbeeDeviceMessage(), null, true).Message);
            // One SetLampValues per entry, passing the fixture values and then the ushort key, in
            // the set's enumeration order.
            foreach (var lampValue in lampValues)
            {
                payloads.Add((ProtocolMessage)MessageFactory.SetLampValues(new ZigbeeDeviceMessage(), null, lampValue.Item2, lampValue.Item1).Message);
            }
        }
        else
        {
            payloads.Add((ProtocolMessage)MessageFactory.SetFlag(new ZigbeeDeviceMessage(), null, false).Message);
        }

        return new List<RouteSet>()
        {
            new RouteSet { Addresses = new HashSet<IMessage>() {target}, Payloads = payloads }
        };
    }
}
