/*
 * Turns listener maps, transition specs and simple flags into lists of RouteSet, each pairing a
 * set of destination addresses with the protocol payloads meant for them. Public builders either
 * create one message directly through MessageFactory or switch on the device type to private
 * helpers, which combine connected-state, group-state, blink-map and forward-map requests. Long
 * channel and discovery-ID lists are split by two shared batching helpers into messages of at most
 * 15 channels or 45 IDs. No state is kept between calls: each call returns a new list, and several
 * return an empty list when there is nothing to send.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Oblania.Controller;

/// <summary>
/// Builds the sets of messages that configure devices, together with the addresses they are sent to
/// </summary>
public class DeviceMessageBuilder
{
    /// <summary>
    /// Configures an interface to receive blink info from a specific set of discoveryIDs
    /// </summary>
    /// <returns>list of things that this method did</returns>
    public static List<RouteSet> BuildDeviceMessages(RoutedMessage messagingWrapper, Dictionary<ushort, ISet<ushort>> discoveryIDListeners, Dictionary<ushort, ISet<ChannelAddress>> configurationIDListeners, bool softwareFilteringShouldAlsoBeConfigured)
    {
        // create a list of the new messages that we need to construct to do all this config
        List<RouteSet> toReturn = new List<RouteSet>();

        // ger all of the messages together
        List<ProtocolMessage> messagesToSend = new List<ProtocolMessage>();

        // first, add discoveryIDListeners messages if we're configuring those
        if (!softwareFilteringShouldAlsoBeConfigured)
        {
            // Discovery-ID blink maps are added only when software filtering is off. Each set is
            // copied with ToList, so the batching helper's removals never shorten the caller's
            // sets.
            foreach (KeyValuePair<ushort, ISet<ushort>> discoveryIDListener in discoveryIDListeners)
            {
                messagesToSend.AddRange(
                    ProduceListOfSetPacketListenerDiscoveryIdsBlinkMap_messages(
                        discoveryIDListener.Key,
                        discoveryIDListener.Value.ToList<ushort>(),
                        true)
                    );
            }
        }

        // Configuration-ID listeners are always added, with initialism and software filtering both
        // passed as true whatever the method's flag says. All payloads from both loops go into one
        // RouteSet addressed only to messagingWrapper. When both maps are empty, or only discovery
        // IDs were given with software filtering on, no RouteSet is added and the returned list is
        // empty.
        foreach (KeyValuePair<ushort, ISet<ChannelAddress>> configurationIdListener in configurationIDListeners)
        {
            messagesToSend.AddRange(
                ProduceListOfSetPacketListenerFullConfigurationIdsBlinkMap_messages(
                    configurationIdListener.Key,
                    configurationIdListener.Value.ToList<ChannelAddress>(),
                    true,
                    true));
        }

        // check whether or not we've added any messages
        if (messagesToSend.Any())
        {
            // finalize
            toReturn.Add(new RouteSet() { Addresses = new HashSet<IMessage>() { messagingWrapper }, Payloads = messagesToSend });
        }

        // now return
        return toReturn;
    }

    /// <summary>
    /// Configures the listeners of a device depending on its type
    /// </summary>
    /// <returns>the messages to send, grouped by their targets</returns>
    public static List<RouteSet> BuildByDeviceType(DeviceAddress2 device, Dictionary<ushort, ISet<RoutedMessage>> listeners)
    {
        // Satellites and both controller types share one path. Lamps get only connected-state
        // requests for every discovery ID key. Any other type yields an empty list, not null.
        switch (device.DeviceType)
        {
            case Controller.DeviceTypes.Satellite:
            case Controller.DeviceTypes.Controller:
            case Controller.DeviceTypes.DistributedController:
                return BuildControllerListeners(device, listeners);
            case Controller.DeviceTypes.Lamp:
                // For lamps only the dictionary's keys are used; the endpoint sets are not read.
                return BuildLampConnectedStates(device, listeners.Keys.ToList<ushort>());
            default:
                return new List<RouteSet>();
        }
    }

    /// <summary>
    /// Configures the listeners and groups of a device depending on its type
    /// </summary>
    /// <returns>the messages to send, grouped by their targets</returns>
    public static List<RouteSet> BuildByDeviceTypeWithGroups(DeviceAddress2 device, Dictionary<ushort, ISet<RoutedMessage>> listeners, ISet<DeviceAddress2> groupDevices, bool softwareFilteringShouldAlsoBeConfigured)
    {
        // DistributedController is listed apart from satellites and controllers but goes to the
        // same group-state builder. The lamp path again passes only the discovery ID keys.
        switch (device.DeviceType)
        {
            case Controller.DeviceTypes.Satellite:
            case Controller.DeviceTypes.Controller:
                return BuildControllerGroupStates(device, listeners, groupDevices, softwareFilteringShouldAlsoBeConfigured);
            case Controller.DeviceTypes.Lamp:
                return BuildLampGroupStates(device, listeners.Keys.ToList<ushort>(), softwareFilteringShouldAlsoBeConfigured);
            case Controller.DeviceTypes.DistributedController:
                return BuildControllerGroupStates(device, listeners, groupDevices, softwareFilteringShouldAlsoBeConfigured);
            default:
                return new List<RouteSet>();
        }
    }

    /// <summary>
    /// Sends a discovery request to a set of endpoints
    /// </summary>
    public static List<RouteSet> BuildForEndpoints(HashSet<RoutedMessage> endpoints)
    {
        // One discovery request is shared by every endpoint. The address set is a new HashSet
        // filled from the given set, so later changes to that set do not reach the RouteSet. An
        // empty set still produces one RouteSet, with no addresses.
        List<RouteSet> toReturn = new List<RouteSet>();
        List<ProtocolMessage> messages = new List<ProtocolMessage>();
        // The request is built on a fresh ZigbeeDeviceMessage; the endpoints appear only in the
        // RouteSet's Addresses.
        messages.Add(MessageFactory.CreateDiscoveryRequest(new ZigbeeDeviceMessage(), 0, null).message);
        toReturn.Add(new RouteSet() { Addresses = new HashSet<IMessage>(endpoints), Payloads = messages });
        return toReturn;
    }

    /// <summary>
    /// Requests the information of a single device
    /// </summary>
    public static List<RouteSet> BuildForDevice(DeviceAddress2 device)
    {
        List<RouteSet> toReturn = new List<RouteSet>();
        List<ProtocolMessage> messages = new List<ProtocolMessage>();
        // The device is wrapped in a RoutedMessage twice, once as the request's own target and
        // once as the RouteSet address. The result always holds exactly one RouteSet with one
        // payload.
        messages.Add(MessageFactory.CreateDeviceInfoRequest(new RoutedMessage(device), null).message);
        toReturn.Add(new RouteSet() { Addresses = new HashSet<IMessage>() { new RoutedMessage(device) }, Payloads = messages });
        return toReturn;
    }

    /// <summary>
    /// Sends a conditional request to a device, only when asked to
    /// </summary>
    public static List<RouteSet> BuildConditionalDevice(DeviceAddress2 device, bool value, bool shouldSend)
    {
        List<RouteSet> toReturn = new List<RouteSet>();
        List<ProtocolMessage> messages = new List<ProtocolMessage>();
        // When shouldSend is false the method returns an empty list and value is never used.
        // Otherwise one conditional request carrying value goes to the device.
        if (shouldSend)
        {
            messages.Add(MessageFactory.CreateConditionalRequest(new RoutedMessage(device), value, null).message);
            toReturn.Add(new RouteSet() { Addresses = new HashSet<IMessage>() { new RoutedMessage(device) }, Payloads = messages });
        }
        return toReturn;
    }

    /// <summary>
    /// Configures the transitions and their listeners for groups of targets
    /// </summary>
    public static List<RouteSet> BuildForTransitionGroups(DeviceAddress2 device, Dictionary<TransitionSpec, List<IMessage>> transitions)
    {
        // Makes two passes over transitions. The first collects group and reference listener
        // registrations; the second builds one transition config per spec. As a result, every
        // listener RouteSet comes before any transition config RouteSet in the returned list.
        List<RouteSet> toReturn = new List<RouteSet>();
        // Each reference pair maps to a singleton set holding the one target it was produced for.
        Dictionary<ReferencePair, ISet<IMessage>> referenceListeners = new Dictionary<ReferencePair, ISet<IMessage>>();
        // Maps a pattern, text or combined ID to all targets of the transition that declared it.
        // Dictionary.Add throws ArgumentException on a repeated key, so two specs sharing an ID,
        // or a spec whose PatternId equals its TextId, make the whole call throw.
        Dictionary<ushort, ISet<IMessage>> groupListeners = new Dictionary<ushort, ISet<IMessage>>();

        foreach (KeyValuePair<TransitionSpec, List<IMessage>> transition in transitions)
        {
            TransitionSpec spec = transition.Key;
            foreach (IMessage target in transition.Value)
            {
                // This guard admits specs with only a pattern or only text. ProduceReferencePairs
                // returns pairs only when both are set, so single-kind specs register no reference
                // listeners.
                if (spec.Text != null || spec.Pattern != null)
                {
                    IEnumerable<ReferencePair> pairs = ProduceReferencePairs(target, spec);
                    // A new singleton set is made per target and shared by all of that target's
                    // pairs.
                    ISet<IMessage> targetSet = new HashSet<IMessage>() { target };
                    foreach (ReferencePair pair in pairs)
                    {
                        // Add throws ArgumentException if an equal pair was already registered by
                        // an earlier target or transition.
                        referenceListeners.Add(pair, targetSet);
                    }
                }
            }

            // The pattern, text and combined IDs all share this one set, built from the
            // transition's full target list. A spec with neither pattern nor text registers no
            // group ID.
            ISet<IMessage> targets = new HashSet<IMessage>(transition.Value);
            if (spec.Pattern != null)
            {
                groupListeners.Add(spec.PatternId, targets);
            }
            if (spec.Text != null)
            {
                groupListeners.Add(spec.TextId, targets);
            }
            // The combined ID is registered only when the spec has both parts, the same case in
            // which ProduceReferencePairs yields pairs.
            if (spec.Pattern != null && spec.Text != null)
            {
                groupListeners.Add(spec.CombinedId, targets);
            }
        }

        // Group listeners are sent whenever any group ID was registered, and reference listeners
        // only when at least one reference pair exists.
        if (groupListeners.Count > 0)
        {
            toReturn.AddRange(LightingMessages.BuildGroupListeners(device, groupListeners));
        }
        if (referenceListeners.Count > 0)
        {
            toReturn.AddRange(LightingMessages.BuildReferenceListeners(device, referenceListeners, false));
        }

        // In the second pass each transition gets its own RouteSet with one config message. It is
        // addressed to a HashSet of that transition's targets, so a target listed twice becomes a
        // single address.
        foreach (KeyValuePair<TransitionSpec, List<IMessage>> transition in transitions)
        {
            List<ProtocolMessage> messages = new List<ProtocolMessage>();
            TransitionSpec spec = transition.Key;
            // PatternId and TextId are passed even when the spec lacks that part.
            messages.Add(MessageFactory.CreateTransitionConfig(new ZigbeeDeviceMessage(), spec.PatternId, spec.TextId, spec.State, spec.PublishOptions, false, null).message);
            toReturn.Add(new RouteSet() { Addresses = new HashSet<IMessage>(transition.Value), Payloads = messages });
        }

        return toReturn;
    }

    /// <summary>
    /// Configures a device to receive blink info from the endpoints of each discovery id
    /// </summary>
    public static List<RouteSet> BuildForEndpointMap(DeviceAddress2 device, Dictionary<ushort, ISet<RoutedMessage>> listeners, bool softwareFiltering = true)
    {
        // The blink maps for all discovery IDs go into one RouteSet addressed to the device
        // itself, not to the endpoints. An empty listeners map, or one whose sets are all empty,
        // yields an empty list.
        List<RouteSet> toReturn = new List<RouteSet>();
        List<ProtocolMessage> messagesToSend = new List<ProtocolMessage>();

        foreach (KeyValuePair<ushort, ISet<RoutedMessage>> listener in listeners)
        {
            ushort discoveryId = listener.Key;
            // Endpoints are converted to ChannelAddress in a new list, so the helper's removals
            // leave the caller's sets intact. Passing true selects blink maps. For example, 20
            // endpoints under one ID add two messages, of 15 and 5 channels.
            messagesToSend.AddRange(
                ProduceListOfSetPacketListenerFullConfigurationIdsBlinkMap_messages(
                    discoveryId,
                    new List<ChannelAddress>(listener.Value.Select(r => PublishingConverter.ToNodeInfo(r))),
                    true,
                    softwareFiltering));
        }

        if (messagesToSend.Any())
        {
            toReturn.Add(new RouteSet() { Addresses = new HashSet<IMessage>() { new RoutedMessage(device) }, Payloads = messagesToSend });
        }

        return toReturn;
    }

    /// <summary>
    /// Configures a device to receive blink info from a list of channels
    /// </summary>
    public static List<RouteSet> BuildForChannels(DeviceAddress2 device, ushort discoveryId, List<ChannelAddress> channels, bool softwareFiltering = true)
    {
        List<RouteSet> toReturn = new List<RouteSet>();
        List<ProtocolMessage> messagesToSend = new List<ProtocolMessage>();
        // channels is passed directly, not copied. When it holds more than 15 entries, the helper
        // removes each full batch from it, so afterwards the caller's list holds only the last
        // batch. For 40 channels, messages of 15, 15 and 10 are built and 10 entries remain in the
        // list.
        messagesToSend.AddRange(ProduceListOfSetPacketListenerFullConfigurationIdsBlinkMap_messages(discoveryId, channels, true, softwareFiltering));

        // An empty channel list produces no messages and therefore an empty result.
        if (messagesToSend.Any())
        {
            toReturn.Add(new RouteSet() { Addresses = new HashSet<IMessage>() { new RoutedMessage(device) }, Payloads = messagesToSend });
        }

        return toReturn;
    }

    /// <summary>
    /// Turns the emergency configuration of a device on or off
    /// </summary>
    public static List<RouteSet> BuildEmergencyConfig(DeviceAddress2 device, bool enabled)
    {
        List<RouteSet> toReturn = new List<RouteSet>();
        List<ProtocolMessage> messages = new List<ProtocolMessage>();
        // The flag maps one-to-one onto Enabled or Disabled. Exactly one RouteSet with one message
        // is always returned.
        ProtocolEnums.TEmergencyCfg config = enabled ? ProtocolEnums.TEmergencyCfg.Enabled : ProtocolEnums.TEmergencyCfg.Disabled;
        messages.Add(MessageFactory.CreateEmergencyConfig(new RoutedMessage(device), config, null).message);
        toReturn.Add(new RouteSet() { Addresses = new HashSet<IMessage>() { new RoutedMessage(device) }, Payloads = messages });
        return toReturn;
    }

    /// <summary>
    /// Turns the startup configuration of a device on or off
    /// </summary>
    public static List<RouteSet> BuildStartupConfig(DeviceAddress2 device, bool enabled)
    {
        List<RouteSet> toReturn = new List<RouteSet>();
        List<ProtocolMessage> messages = new List<ProtocolMessage>();
        // Same shape as BuildEmergencyConfig, using the startup enum instead.
        ProtocolEnums.TStartupConfig config = enabled ? ProtocolEnums.TStartupConfig.Enabled : ProtocolEnums.TStartupConfig.Disabled;
        messages.Add(MessageFactory.CreateStartupConfig(new RoutedMessage(device), config, null).message);
        toReturn.Add(new RouteSet() { Addresses = new HashSet<IMessage>() { new RoutedMessage(device) }, Payloads = messages });
        return toReturn;
    }

    /// <summary>
    /// Sends a generic diagnostic flag to a device
    /// </summary>
    public static List<RouteSet> BuildGenericDiagnostic(DeviceAddress2 device, bool enabled)
    {
        List<RouteSet> toReturn = new List<RouteSet>();
        List<ProtocolMessage> messages = new List<ProtocolMessage>();
        // A new byte array starts zeroed, so the single data byte is 0 when disabled and becomes 1
        // only when enabled.
        byte[] data = new byte[1];
        if (enabled)
        {
            data[0] = 1;
        }
        // The opcode is fixed to SetDiagnosticMode; only the data byte varies.
        messages.Add(MessageFactory.CreateGenericDiagnostic(new RoutedMessage(device), ProtocolEnums.TGenericDiagnosticOpcode.SetDiagnosticMode, data, null).message);
        toReturn.Add(new RouteSet() { Addresses = new HashSet<IMessage>() { new RoutedMessage(device) }, Payloads = messages });
        return toReturn;
    }

    /// <summary>
    /// Sends a list of guids to a target, three at a time
    /// </summary>
    public static List<RouteSet> BuildGuidBatches(RoutedMessage target, List<Guid> guids)
    {
        List<RouteSet> toReturn = new List<RouteSet>();
        List<ProtocolMessage> messages = new List<ProtocolMessage>();
        // The list-start message always comes first. For an empty guid list it is the only
        // payload.
        messages.Add(MessageFactory.CreateGuidListStart(new ZigbeeDeviceMessage(), null).message);

        // Walks the list three at a time, and the final batch takes what is left. For 7 guids: i=0
        // takes 3; i=3 takes 3 because 6 > 7 is false; i=6 takes 1 because 9 > 7. For exactly 6,
        // the second batch is full and the loop then stops, so no empty batch is sent.
        for (int i = 0; i < guids.Count; i += 3)
        {
            // The 3L literal widens the sum to long, so i + 3 cannot overflow int even when i is
            // near int.MaxValue.
            bool isLastBatch = i + 3L > guids.Count;
            int count = isLastBatch ? guids.Count - i : 3;
            messages.Add(MessageFactory.CreateGuidList(target, guids.GetRange(i, count), null).message);
        }

        // All payloads go in order, start message first, in one RouteSet addressed to the single
        // target.
        toReturn.Add(new RouteSet() { Addresses = new HashSet<IMessage>() { target }, Payloads = messages });
        return toReturn;
    }

    /// <summary>
    /// Sends a simple request to a target
    /// </summary>
    public static List<RouteSet> BuildSimple(RoutedMessage target)
    {
        List<RouteSet> toReturn = new List<RouteSet>();
        List<ProtocolMessage> messages = new List<ProtocolMessage>();
        // The request is built on a fresh ZigbeeDeviceMessage; the target appears only as the
        // RouteSet address.
        messages.Add(MessageFactory.CreateSimpleRequest(new ZigbeeDeviceMessage(), null).message);
        toReturn.Add(new RouteSet() { Addresses = new HashSet<IMessage>() { target }, Payloads = messages });
        return toReturn;
    }

    #region Private Methods

    /// <summary>
    /// Satellite connected-state RouteSets come first, then one blink-map RouteSet for the device
    /// itself with software filtering on. For controller types other than satellites, the first
    /// part is empty.
    /// </summary>
    private static List<RouteSet> BuildControllerListeners(DeviceAddress2 device, Dictionary<ushort, ISet<RoutedMessage>> listeners)
    {
        List<RouteSet> toReturn = new List<RouteSet>();
        toReturn.AddRange(BuildSatelliteConnectedStates(device, listeners));
        toReturn.AddRange(BuildForEndpointMap(device, listeners, true));
        return toReturn;
    }

    private static List<RouteSet> BuildSatelliteConnectedStates(DeviceAddress2 device, Dictionary<ushort, ISet<RoutedMessage>> listeners)
    {
        List<RouteSet> toReturn = new List<RouteSet>();
        // Only satellites get connected-state requests. Every other type returns an empty list,
        // which lets BuildControllerListeners call this for all three controller types.
        if (device.DeviceType != Controller.DeviceTypes.Satellite)
        {
            return toReturn;
        }

        foreach (KeyValuePair<ushort, ISet<RoutedMessage>> listener in listeners)
        {
            List<ProtocolMessage> messages = new List<ProtocolMessage>();
            ushort discoveryId = listener.Key;
            // One request per discovery ID: the factory is given a one-element list and only its
            // first result is kept.
            messages.Add(MessageFactory.CreateConnectedStateRequests(new ZigbeeDeviceMessage(), new List<ushort>() { discoveryId }, null).First().message);

            // only the green phy endpoints get this
            ISet<IMessage> addresses = new HashSet<IMessage>();
            // A discovery ID with no GREEN_PHY endpoint still adds a RouteSet, whose address set
            // is empty.
            addresses.UnionWith(listener.Value.Where(r => r.Interface == MessageFactory.OBLANIA_MESSAGE_INTERFACE.GREEN_PHY));

            toReturn.Add(new RouteSet() { Addresses = addresses, Payloads = messages });
        }

        return toReturn;
    }

    private static List<RouteSet> BuildLampConnectedStates(DeviceAddress2 device, List<ushort> discoveryIds)
    {
        List<RouteSet> toReturn = new List<RouteSet>();
        List<ProtocolMessage> messages = new List<ProtocolMessage>();
        // Unlike the satellite path, all discovery IDs go to the factory at once and every
        // resulting message is kept. All of them are addressed to the lamp itself.
        messages.AddRange(MessageFactory.CreateConnectedStateRequests(new ZigbeeDeviceMessage(), discoveryIds, null).Select(p => p.message));
        toReturn.Add(new RouteSet() { Addresses = new HashSet<IMessage>() { new RoutedMessage(device) }, Payloads = messages });
        return toReturn;
    }

    /// <summary>
    /// Satellite group-state RouteSets come first, then a single forward-map RouteSet for the
    /// device. For controllers that are not satellites, only the forward maps are built.
    /// </summary>
    private static List<RouteSet> BuildControllerGroupStates(DeviceAddress2 device, Dictionary<ushort, ISet<RoutedMessage>> listeners, ISet<DeviceAddress2> groupDevices, bool softwareFilteringShouldAlsoBeConfigured)
    {
        List<RouteSet> toReturn = new List<RouteSet>();
        toReturn.AddRange(BuildSatelliteGroupStates(device, listeners, softwareFilteringShouldAlsoBeConfigured));
        toReturn.AddRange(BuildForwardingListeners(device, listeners));
        return toReturn;
    }

    private static List<RouteSet> BuildLampGroupStates(DeviceAddress2 device, List<ushort> discoveryIds, bool softwareFilteringShouldAlsoBeConfigured)
    {
        List<RouteSet> toReturn = new List<RouteSet>();
        List<ProtocolMessage> messages = new List<ProtocolMessage>();
        // Connected-state requests are added only when software filtering is off. When present,
        // they precede the group-state requests in the same payload list.
        if (!softwareFilteringShouldAlsoBeConfigured)
        {
            messages.AddRange(MessageFactory.CreateConnectedStateRequests(new ZigbeeDeviceMessage(), discoveryIds, null).Select(p => p.message));
        }
        messages.AddRange(MessageFactory.CreateGroupStateRequests(new ZigbeeDeviceMessage(), discoveryIds, null).Select(p => p.message));
        toReturn.Add(new RouteSet() { Addresses = new HashSet<IMessage>() { new RoutedMessage(device) }, Payloads = messages });
        return toReturn;
    }

    private static List<RouteSet> BuildSatelliteGroupStates(DeviceAddress2 device, Dictionary<ushort, ISet<RoutedMessage>> listeners, bool softwareFilteringShouldAlsoBeConfigured)
    {
        List<RouteSet> toReturn = new List<RouteSet>();
        // Same satellite-only guard as BuildSatelliteConnectedStates.
        if (device.DeviceType != Controller.DeviceTypes.Satellite)
        {
            return toReturn;
        }

        foreach (KeyValuePair<ushort, ISet<RoutedMessage>> listener in listeners)
        {
            List<ProtocolMessage> messages = new List<ProtocolMessage>();
            ushort discoveryId = listener.Key;

            // dmx, analog and triac endpoints are left out
            HashSet<IMessage> addresses = new HashSet<IMessage>();
            foreach (RoutedMessage endpoint in listener.Value)
            {
                if (endpoint.Interface != MessageFactory.OBLANIA_MESSAGE_INTERFACE.DMX && endpoint.Interface != MessageFactory.OBLANIA_MESSAGE_INTERFACE.ANALOG_IO && endpoint.Interface != MessageFactory.OBLANIA_MESSAGE_INTERFACE.TRIAC)
                {
                    addresses.Add(endpoint);
                }
            }

            // A discovery ID whose endpoints are all DMX, analog or triac is skipped entirely. The
            // connected-state path differs: it still adds a RouteSet with empty addresses.
            if (addresses.Count > 0)
            {
                // With software filtering off, each RouteSet carries a connected-state request
                // followed by a group-state request. With it on, only the group-state request is
                // sent.
                if (!softwareFilteringShouldAlsoBeConfigured)
                {
                    messages.Add(MessageFactory.CreateConnectedStateRequests(new ZigbeeDeviceMessage(), new List<ushort>() { discoveryId }, null).First().message);
                }
                messages.Add(MessageFactory.CreateGroupStateRequests(new ZigbeeDeviceMessage(), new List<ushort>() { discoveryId }, null).First().message);
                toReturn.Add(new RouteSet() { Addresses = addresses, Payloads = messages });
            }
        }

        return toReturn;
    }

    private static List<RouteSet> BuildForwardingListeners(DeviceAddress2 device, Dictionary<ushort, ISet<RoutedMessage>> listeners)
    {
        List<RouteSet> toReturn = new List<RouteSet>();
        List<ProtocolMessage> messagesToSend = new List<ProtocolMessage>();

        foreach (KeyValuePair<ushort, ISet<RoutedMessage>> listener in listeners)
        {
            ushort discoveryId = listener.Key;
            // Passing false makes the helper build forward maps instead of blink maps. Endpoints
            // are copied into a new list, as in BuildForEndpointMap.
            messagesToSend.AddRange(
                ProduceListOfSetPacketListenerFullConfigurationIdsBlinkMap_messages(
                    discoveryId,
                    new List<ChannelAddress>(listener.Value.Select(r => PublishingConverter.ToNodeInfo(r))),
                    false,
                    true));
        }

        if (messagesToSend.Any())
        {
            toReturn.Add(new RouteSet() { Addresses = new HashSet<IMessage>() { new RoutedMessage(device) }, Payloads = messagesToSend });
        }

        return toReturn;
    }

    /// <summary>
    /// Configures an interface to receive blink info from a specific set of channels, at most 15 per message
    /// </summary>
    /// <returns>a list of the messages that we need to send to the lamp</returns>
    private static List<CommandEntry> ProduceListOfSetPacketListenerFullConfigurationIdsBlinkMap_messages(
        ushort discoveryId,
        List<ChannelAddress> blinkIds,
        bool initialism,
        bool softwareFiltering = true)
    {
        // we'll need a collection of all the ones that we want to send
        List<CommandEntry> toReturn = new List<CommandEntry>();

        // Full batches of 15 are taken from the front of blinkIds and then removed from it, which
        // shortens the list the caller passed. The final batch of 15 or fewer is not removed. For
        // 32 channels the messages hold 15, 15 and 2. Exactly 15 gives one message, and an empty
        // list gives none.
        int remaining = blinkIds.Count;
        while (remaining > 0)
        {
            if (remaining > 15)
            {
                List<ChannelAddress> batch = blinkIds.GetRange(0, 15);
                // initialism selects a blink map, which carries softwareFiltering, or a forward
                // map, which takes no such argument.
                if (initialism)
                {
                    toReturn.Add(MessageFactory.CreateFullConfigurationBlinkMap(new ZigbeeDeviceMessage(), discoveryId, batch, null, softwareFiltering).message);
                }
                else
                {
                    toReturn.Add(MessageFactory.CreateFullConfigurationForwardMap(new ZigbeeDeviceMessage(), discoveryId, batch, null).message);
                }
                foreach (ChannelAddress id in batch)
                {
                    // Remove deletes the first equal element. Because the batch is the list's
                    // first 15 items, these removals delete exactly those 15 positions even when
                    // duplicates exist.
                    blinkIds.Remove(id);
                }
                remaining -= 15;
            }
            else
            {
                List<ChannelAddress> batch = blinkIds.GetRange(0, remaining);
                if (initialism)
                {
                    toReturn.Add(MessageFactory.CreateFullConfigurationBlinkMap(new ZigbeeDeviceMessage(), discoveryId, batch, null, softwareFiltering).message);
                }
                else
                {
                    toReturn.Add(MessageFactory.CreateFullConfigurationForwardMap(new ZigbeeDeviceMessage(), discoveryId, batch, null).message);
                }
                // The loop ends here without removing the final batch from blinkIds.
                remaining = 0;
            }
        }

        // return
        return toReturn;
    }

    /// <summary>
    /// Configures an interface to receive blink info from a specific set of discoveryIDs, at most 45 per message
    /// </summary>
    /// <returns>a list of the messages that we need to send to the lamp</returns>
    private static List<CommandEntry> ProduceListOfSetPacketListenerDiscoveryIdsBlinkMap_messages(ushort discoveryId, List<ushort> discoveryIds, bool initialism)
    {
        List<CommandEntry> toReturn = new List<CommandEntry>();

        // Same batching in units of 45: 100 IDs give messages of 45, 45 and 10. Full batches are
        // removed from discoveryIds.
        int remaining = discoveryIds.Count;
        while (remaining > 0)
        {
            if (remaining > 45)
            {
                List<ushort> batch = discoveryIds.GetRange(0, 45);
                if (initialism)
                {
                    toReturn.Add(MessageFactory.CreateDiscoveryIdsBlinkMap(new ZigbeeDeviceMessage(), discoveryId, batch, null).message);
                }
                else
                {
                    toReturn.Add(MessageFactory.CreateDiscoveryIdsForwardMap(new ZigbeeDeviceMessage(), discoveryId, batch, null).message);
                }
                foreach (ushort id in batch)
                {
                    discoveryIds.Remove(id);
                }
                remaining -= 45;
            }
            else
            {
                // The final message is given the discoveryIds list object itself, already
                // shortened by any full batches, rather than a GetRange copy.
                if (initialism)
                {
                    toReturn.Add(MessageFactory.CreateDiscoveryIdsBlinkMap(new ZigbeeDeviceMessage(), discoveryId, discoveryIds, null).message);
                }
                else
                {
                    toReturn.Add(MessageFactory.CreateDiscoveryIdsForwardMap(new ZigbeeDeviceMessage(), discoveryId, discoveryIds, null).message);
                }
                remaining = 0;
            }
        }

        return toReturn;
    }

    private static IEnumerable<ReferencePair> ProduceReferencePairs(IMessage target, TransitionSpec spec)
    {
        // Reference pairs are built only when a spec has both a pattern and text. They use the
        // combined ID, the pattern and text bodies with their IDs, the state's level and fade, and
        // SetLampStateOptions.All. Any other spec yields an empty list.
        if (spec.Pattern != null && spec.Text != null)
        {
            return LightingMessages.BuildReferencePairs(target, spec.CombinedId, new PatternBody(spec.Pattern), spec.PatternId, new TextBody(spec.Text), spec.TextId, spec.State.Level, spec.State.Fade, ProtocolEnums.SetLampStateOptions.All, 0u);
        }
        return new List<ReferencePair>();
    }

    #endregion
}
