/*
 * Assembles the messages a lighting controller sends. Each result is a list of RouteSet entries,
 * and each entry binds a set of destination addresses to the protocol messages they receive.
 * Command builders return a single RouteSet with one message; several of them fill a CommandPacket
 * from a MessageFactory payload and wrap it with OblaniaMessage_UCSTT. Reference builders
 * serialize show content and label it through MakeReference with an id and a checksum of its
 * bytes. StoreContent then turns those references, keyed to destination sets, into compact or
 * header-plus-chunk transfers, so references are made first, and RampReference needs its source
 * references in hand.
 */
using System;
using System.Collections.Generic;

using Oblania.Types;
using Oblania.Utils;

/// <summary>
/// No fields are declared, so each builder's output depends only on its arguments.
/// </summary>
public static class LightingMessages
{
    #region Command Representations

    /// <summary>
    /// Emits one RouteSet for each dictionary entry, with the key as the reference to transfer and
    /// the value as its destinations. The compact or chunked choice applies uniformly to all
    /// entries. An empty dictionary returns an empty list.
    /// </summary>
    public static List<RouteSet> StoreContent(
        DeviceAddress2 myMac,
        Dictionary<ReferencePair, ISet<IMessage>> dstMacLists,
        bool useCompactTransfer)
    {
        List<RouteSet> commandPackets = new List<RouteSet>();
        foreach (KeyValuePair<ReferencePair, ISet<IMessage>> kv in dstMacLists)
        {
            ReferencePair reference = kv.Key;

            // throws for unsupported content types
            GetContentBytes(kv.Key);

            // A new list for each entry keeps the payload lists of different RouteSets apart.
            List<ProtocolMessage> cmdMessages = new List<ProtocolMessage>();
            if (useCompactTransfer)
            {
                // A null context means the content builders use a ZigbeeDeviceMessage sender.
                cmdMessages.AddRange(
                    CompactContentMessages(reference, null));
            }
            else
            {
                cmdMessages.AddRange(
                    ChunkedContentMessages(reference, null));
            }

            // All destinations in kv.Value share this one message sequence.
            commandPackets.Add(
                new RouteSet()
                {
                    Addresses = kv.Value,
                    Payloads = cmdMessages
                });
        }

        // An unsupported content type in any entry throws before reaching here, so no partial
        // result is returned.
        return commandPackets;
    }

    /// <summary>
    /// Addresses one assign-absolute-ids message for interface iface to the single device dstMac.
    /// </summary>
    public static List<RouteSet> NetworkConfigurationSingleInterface(
        RoutedMessage dstMac,
        UInt16 iface)
    {
        List<RouteSet> commandPackets = new List<RouteSet>();

        List<ProtocolMessage> cmdMessages = new List<ProtocolMessage>();
        // messageBase is the ProtocolMessage inside the factory's Packet2, which is what Payloads
        // stores.
        cmdMessages.Add(
            MessageFactory.OblaniaMessage_SSFC_AssignAbsoluteIds(
                new ZigbeeDeviceMessage(),
                iface,
                false,
                null,
                null).messageBase);

        commandPackets.Add(
            new RouteSet()
            {
                Addresses = new HashSet<IMessage>() { dstMac },
                Payloads = cmdMessages
            });

        return commandPackets;
    }

    /// <summary>
    /// Builds one assign-absolute-ids RouteSet per interface key, each sent to that key's
    /// destination set; no keys means an empty list.
    /// </summary>
    public static List<RouteSet> NetworkConfigurationSelectInterfaces(
        DeviceAddress2 myMac,
        Dictionary<UInt16, ISet<IMessage>> dstMacLists)
    {
        List<RouteSet> commandPackets = new List<RouteSet>();
        foreach (KeyValuePair<UInt16, ISet<IMessage>> kv in dstMacLists)
        {
            UInt16 iface = kv.Key;

            List<ProtocolMessage> cmdMessages = new List<ProtocolMessage>();
            cmdMessages.Add(
                MessageFactory.OblaniaMessage_SSFC_AssignAbsoluteIds(
                    new ZigbeeDeviceMessage(),
                    iface,
                    false,
                    null,
                    null).messageBase);

            commandPackets.Add(
                new RouteSet()
                {
                    Addresses = kv.Value,
                    Payloads = cmdMessages
                });
        }

        return commandPackets;
    }

    /// <summary>
    /// Sends one master-assign-ids message to myMac only.
    /// </summary>
    public static List<RouteSet> NetworkConfigurationMasterInterface(
        RoutedMessage myMac)
    {
        List<RouteSet> commandPackets = new List<RouteSet>();

        List<ProtocolMessage> cmdMessages = new List<ProtocolMessage>();
        cmdMessages.Add(
            MessageFactory.OblaniaMessage_SSFC_MasterAssignIds(
                  new ZigbeeDeviceMessage(),
                  null).messageBase);

        commandPackets.Add(
            new RouteSet()
            {
                Addresses = new HashSet<IMessage>() { myMac },
                Payloads = cmdMessages
            });

        return commandPackets;
    }

    /// <summary>
    /// Wraps a SET_AUTOMAGIC1_RUNTIME command from GetLampStateCommandPayload in UCSTT for dstMac.
    /// Leaving storedState null marks the stored state as absent. seqNum defaults to 65535, and
    /// options default to all four Affect flags.
    /// </summary>
    public static List<RouteSet> SetLampState(
        IMessage dstMac,
        ChannelAddress hdrFlags,
        IMessage extDstMac,
        UInt16 lampIndex,
        DeviceId storedState = null,
        UInt16 seqNum = 65535,
        ByteData eStaOperation = null,
        ProtocolEnums.SetLampStateOptions options = ProtocolEnums.SetLampStateOptions.AffectRuntimeColor
                                                    | ProtocolEnums.SetLampStateOptions.AffectRuntimePower
                                                    | ProtocolEnums.SetLampStateOptions.AffectStoredColor
                                                    | ProtocolEnums.SetLampStateOptions.AffectStoredPower)
    {
        // The 0 argument is the fade duration, which is fixed at zero here.
        CommandPacket command =
            GetLampStateCommandPayload(
                dstMac,
                hdrFlags,
                extDstMac,
                eStaOperation,
                lampIndex,
                storedState,
                0,
                seqNum,
                options);

        List<RouteSet> commandPackets = new List<RouteSet>();
        // Routing uses dstMac, while extDstMac only goes into dest_extheader.
        commandPackets.Add(
            new RouteSet()
            {
                Addresses = new HashSet<IMessage>() { dstMac },
                Payloads = new List<ProtocolMessage>()
                {
                    MessageFactory.OblaniaMessage_UCSTT(
                        new ZigbeeDeviceMessage(),
                        command,
                        null).messageBase
                }
            });

        return commandPackets;
    }

    /// <summary>
    /// Direct lamp-state command for dstMac. sendDurationInSetCommand chooses
    /// SET_LAMP_TRANSITIONED, the only path that uses seqNum, or SET_LAMP_TRANSITION; both receive
    /// the states, options, fade duration and eStaOperation.
    /// </summary>
    public static List<RouteSet> DirectControlLampState(
        IMessage dstMac,
        ChannelAddress hdrFlags,
        IMessage extDstMac,
        LampState storedState,
        ProtocolEnums.SetLampStateOptions options = ProtocolEnums.SetLampStateOptions.AffectRuntimeColor
                                                    | ProtocolEnums.SetLampStateOptions.AffectRuntimePower
                                                    | ProtocolEnums.SetLampStateOptions.AffectStoredColor
                                                    | ProtocolEnums.SetLampStateOptions.AffectStoredPower,
        UInt32 fadeDurationMs = 0,
        ByteData eStaOperation = null,
        LampState runtimeState = null,
        bool sendDurationInSetCommand = false,
        UInt16 seqNum = 0)
    {
        CommandPacket command =
            GetDirectControlLampStateCommandPayload(
                dstMac,
                hdrFlags,
                extDstMac,
                storedState,
                options,
                fadeDurationMs,
                eStaOperation,
                runtimeState,
                sendDurationInSetCommand,
                seqNum);

        List<RouteSet> commandPackets = new List<RouteSet>();
        commandPackets.Add(
            new RouteSet()
            {
                Addresses = new HashSet<IMessage>() { dstMac },
                Payloads = new List<ProtocolMessage>()
                {
                    MessageFactory.OblaniaMessage_UCSTT(
                        new ZigbeeDeviceMessage(),
                        command,
                        null).messageBase
                }
            });

        return commandPackets;
    }

    /// <summary>
    /// The factory packet is routed as it is, without a CommandPacket or UCSTT wrapper. routedDst
    /// and lampId are placed inside the command, and dstMac only picks the delivery address.
    /// </summary>
    public static List<RouteSet> SetLampControl(
        IMessage dstMac,
        RoutedMessage routedDst,
        ChannelAddress lampId,
        ProtocolEnums.TLogicAction lampAction,
        List<LogicAction> argumentList)
    {
        Packet2 command =
            MessageFactory.GetSetLampControlCommand(
                routedDst,
                lampId,
                lampAction,
                argumentList,
                null);

        List<RouteSet> commandPackets = new List<RouteSet>();
        commandPackets.Add(
            new RouteSet()
            {
                Addresses = new HashSet<IMessage>() { dstMac },
                Payloads = new List<ProtocolMessage>()
                {
                    command.messageBase
                }
            });

        return commandPackets;
    }

    /// <summary>
    /// SET_LAMP_PARAMSSTATE CommandPacket: the host header comes from hdrFlags, the payload is
    /// paramsStatePayload from the factory packet, the extension destination is extDstMac, and the
    /// whole is wrapped by UCSTT.
    /// </summary>
    public static List<RouteSet> SetParamsState(
        IMessage dstMac,
        ChannelAddress hdrFlags,
        IMessage extDstMac,
        bool temporary)
    {
        // Each CommandPacket in this class copies the three host header fields individually from
        // the ChannelAddress.
        CommandPacket command = new CommandPacket();
        command.opcode = ProtocolEnums.OpcodeType.SET_LAMP_PARAMSSTATE;
        command.host_extheader.hdrFlags = hdrFlags.hdrFlags;
        command.host_extheader.myIface = hdrFlags.myIface;
        command.host_extheader.mySubIface = hdrFlags.mySubIface;

        // Of this packet, only paramsStatePayload is used.
        Packet2 cmdset_command =
            MessageFactory.GetSetParamsStateCommand(
                dstMac,
                temporary,
                null);

        // This payload field belongs with the opcode set above, because the receiver reads the
        // payload according to the opcode.
        command.payload = cmdset_command.messageBase.paramsStatePayload;
        // The extension destination is derived from extDstMac's kind and header and is separate
        // from the routing address.
        command.dest_extheader = new AddressPair(extDstMac.GetMessageKind(), extDstMac.GetHeader());

        List<RouteSet> commandPackets = new List<RouteSet>();
        commandPackets.Add(
            new RouteSet()
            {
                Addresses = new HashSet<IMessage>() { dstMac },
                Payloads = new List<ProtocolMessage>()
                {
                    MessageFactory.OblaniaMessage_UCSTT(
                        new ZigbeeDeviceMessage(),
                        command,
                        null).messageBase
                }
            });

        return commandPackets;
    }

    /// <summary>
    /// Built like SetParamsState, with opcode SET_LAMP_EMERGENCY and the emergencyStatePayload
    /// field carrying state.
    /// </summary>
    public static List<RouteSet> SetEmergencyState(
        IMessage dstMac,
        ChannelAddress hdrFlags,
        IMessage extDstMac,
        ProtocolEnums.TEmergencyState state)
    {
        CommandPacket command = new CommandPacket();
        command.opcode = ProtocolEnums.OpcodeType.SET_LAMP_EMERGENCY;
        command.host_extheader.hdrFlags = hdrFlags.hdrFlags;
        command.host_extheader.myIface = hdrFlags.myIface;
        command.host_extheader.mySubIface = hdrFlags.mySubIface;

        Packet2 cmdset_command =
            MessageFactory.GetSetEmergencyStateCommand(
                dstMac,
                state,
                0);

        command.payload = cmdset_command.messageBase.emergencyStatePayload;
        command.dest_extheader = new AddressPair(extDstMac.GetMessageKind(), extDstMac.GetHeader());

        List<RouteSet> commandPackets = new List<RouteSet>();
        commandPackets.Add(
            new RouteSet()
            {
                Addresses = new HashSet<IMessage>() { dstMac },
                Payloads = new List<ProtocolMessage>()
                {
                    MessageFactory.OblaniaMessage_UCSTT(
                        new ZigbeeDeviceMessage(),
                        command,
                        null).messageBase
                }
            });

        return commandPackets;
    }

    /// <summary>
    /// ENABLE_TRUTH_PIN when turnOn is true, otherwise DISABLE_ALL_INPUTS. The packet goes to
    /// dstMac unwrapped.
    /// </summary>
    public static List<RouteSet> SetEmergencyCfg(
        IMessage dstMac,
        bool turnOn)
    {
        ProtocolEnums.TEmergencyCfg toSend;
        if (turnOn)
        {
            toSend = ProtocolEnums.TEmergencyCfg.ENABLE_TRUTH_PIN;
        }
        else
        {
            toSend = ProtocolEnums.TEmergencyCfg.DISABLE_ALL_INPUTS;
        }

        Packet2 cmdset_command =
            MessageFactory.GetSetEmergencyCfgCommand(
                dstMac,
                toSend,
                null);

        List<RouteSet> commandPackets = new List<RouteSet>();
        commandPackets.Add(
            new RouteSet()
            {
                Addresses = new HashSet<IMessage>() { dstMac },
                Payloads = new List<ProtocolMessage>()
                {
                    cmdset_command.messageBase
                }
            });

        return commandPackets;
    }

    /// <summary>
    /// Calls GetSetEmergencyCfgCommand with the enum's zero value rather than either of the two
    /// values SetEmergencyCfg uses.
    /// </summary>
    public static List<RouteSet> GetEmergencyCfg(
        IMessage dstMac)
    {
        ProtocolEnums.TEmergencyCfg toSend = 0;

        Packet2 cmdset_command =
            MessageFactory.GetSetEmergencyCfgCommand(
                dstMac,
                toSend,
                null);

        List<RouteSet> commandPackets = new List<RouteSet>();
        commandPackets.Add(
            new RouteSet()
            {
                Addresses = new HashSet<IMessage>() { dstMac },
                Payloads = new List<ProtocolMessage>()
                {
                    cmdset_command.messageBase
                }
            });

        return commandPackets;
    }

    /// <summary>
    /// Scales fadeFinal from percent to a 16-bit level, scales sampleTimeMs to microseconds, and
    /// wraps fadeToPayload in a SET_LAMP_FADING CommandPacket.
    /// </summary>
    public static List<RouteSet> FadeLampState(
        IMessage dstMac,
        ChannelAddress hdrFlags,
        IMessage extDstMac,
        double fadeFinal,
        uint sampleTimeMs)
    {
        CommandPacket command = new CommandPacket();
        command.opcode = ProtocolEnums.OpcodeType.SET_LAMP_FADING;
        command.host_extheader.hdrFlags = hdrFlags.hdrFlags;
        command.host_extheader.myIface = hdrFlags.myIface;
        command.host_extheader.mySubIface = hdrFlags.mySubIface;

        // For example, fadeFinal 25 gives 25 × 65535 / 100 = 16383.75, truncated to 16383, and 100
        // gives 65535; values outside 0–100 do not fit UInt16. A sample time of 10 ms becomes
        // 10000 µs, and the uint product overflows above 4294967 ms.
        Packet2 cmdset_command =
            MessageFactory.GetSetFadedStateCommand(
                dstMac,
                new FadeSettings((UInt16)(fadeFinal * 65535 / 100.0)),
                sampleTimeMs * 1000, // µs
                null);

        command.payload = cmdset_command.messageBase.fadeToPayload;
        command.dest_extheader = new AddressPair(extDstMac.GetMessageKind(), extDstMac.GetHeader());

        List<RouteSet> commandPackets = new List<RouteSet>();
        commandPackets.Add(
            new RouteSet()
            {
                Addresses = new HashSet<IMessage>() { dstMac },
                Payloads = new List<ProtocolMessage>()
                {
                    MessageFactory.OblaniaMessage_UCSTT(
                        new ZigbeeDeviceMessage(),
                        command,
                        null).messageBase
                }
            });

        return commandPackets;
    }

    /// <summary>
    /// SET_LAMP_KEYPAD CommandPacket, with keypadCommand and its signed argument carried in
    /// keypadPayload.
    /// </summary>
    public static List<RouteSet> SetKeypadCommand(
        IMessage dstMac,
        ChannelAddress hdrFlags,
        IMessage extDstMac,
        ProtocolEnums.TKeypadCommand keypadCommand,
        int keypadCommandArg)
    {
        CommandPacket command = new CommandPacket();
        command.opcode = ProtocolEnums.OpcodeType.SET_LAMP_KEYPAD;
        command.host_extheader.hdrFlags = hdrFlags.hdrFlags;
        command.host_extheader.myIface = hdrFlags.myIface;
        command.host_extheader.mySubIface = hdrFlags.mySubIface;

        Packet2 cmdset_command =
            MessageFactory.GetSetKeypadCommand(
                dstMac,
                keypadCommand,
                keypadCommandArg);

        command.payload = cmdset_command.messageBase.keypadPayload;
        command.dest_extheader = new AddressPair(extDstMac.GetMessageKind(), extDstMac.GetHeader());

        List<RouteSet> commandPackets = new List<RouteSet>();
        commandPackets.Add(
            new RouteSet()
            {
                Addresses = new HashSet<IMessage>() { dstMac },
                Payloads = new List<ProtocolMessage>()
                {
                    MessageFactory.OblaniaMessage_UCSTT(
                        new ZigbeeDeviceMessage(),
                        command,
                        null).messageBase
                }
            });

        return commandPackets;
    }

    /// <summary>
    /// Routes one get-state request, built with a new ZigbeeDeviceMessage, to dstMac.
    /// </summary>
    public static List<RouteSet> GetState(
        IMessage dstMac)
    {
        List<RouteSet> commandPackets = new List<RouteSet>();
        List<ProtocolMessage> cmdMessages = new List<ProtocolMessage>();
        cmdMessages.Add(
            MessageFactory.GetGetStateCommand(
                new ZigbeeDeviceMessage(),
                null
            ).messageBase);

        commandPackets.Add(
            new RouteSet()
            {
                Addresses = new HashSet<IMessage>() { dstMac },
                Payloads = cmdMessages
            });

        return commandPackets;
    }

    /// <summary>
    /// Routes one set-text-flag message containing all of cmdHeaders to dstMac.
    /// </summary>
    public static List<RouteSet> SetText(
        IMessage dstMac,
        List<ChannelAddress> cmdHeaders)
    {
        List<RouteSet> commandPackets = new List<RouteSet>();
        List<ProtocolMessage> cmdMessages = new List<ProtocolMessage>();
        cmdMessages.Add(
            MessageFactory.GetSetTextFlagCommand(
                new ZigbeeDeviceMessage(),
                cmdHeaders,
                null
            ).messageBase);

        commandPackets.Add(
            new RouteSet()
            {
                Addresses = new HashSet<IMessage>() { dstMac },
                Payloads = cmdMessages
            });

        return commandPackets;
    }

    #endregion Command Representations

    #region Content References

    /// <summary>
    /// If fromState is given, the result is a PAIR_INSTRUCTION from fromState to state; otherwise
    /// it is one LAMP_STATE instruction group. Both shapes use referenceId, options and durationUs.
    /// </summary>
    public static ReferencePair LampStateReference(
        IMessage dst,
        UInt16 referenceId,
        LampState state,
        ProtocolEnums.SetLampStateOptions options,
        LampState fromState = null,
        FadeSettings fade = null,
        UInt32 durationUs = 0)
    {
        if (fromState != null)
        {
            return PairedLampStateReference(dst, referenceId, state, fromState, options, durationUs);
        }

        return SingleLampStateReference(dst, referenceId, state, options, durationUs);
    }

    /// <summary>
    /// Returns the pattern body under patternId, the text body under textId, and a fade group under
    /// fadeId that links to both by id. fade.level and attenuation.value are dereferenced, so null
    /// arguments throw.
    /// </summary>
    public static ISet<ReferencePair> PatternReferences(
        IMessage dst,
        UInt16 fadeId,
        PatternBody pattern,
        UInt16 patternId,
        TextBody text,
        UInt16 textId,
        FadeSettings fade,
        Attenuation attenuation,
        ProtocolEnums.SetLampStateOptions options,
        UInt32 durationUs = 0)
    {
        HashSet<ReferencePair> references = new HashSet<ReferencePair>();
        references.Add(PatternReference(patternId, pattern));
        references.Add(TextReference(textId, text));
        references.Add(FadeReference(dst, fadeId, fade, attenuation, durationUs, textId, patternId, options));
        return references;
    }

    /// <summary>
    /// A null stateFilter gives an ADDRESS_COMMAND from fixture, channel and filter. Otherwise the
    /// result is a LAMP_STATE_COMMAND that also uses lampIndex and options, which the first case
    /// ignores.
    /// </summary>
    public static ReferencePair DmxReference(
        UInt16 channel,
        UInt16 fixture,
        UInt16 lampIndex,
        UInt16 referenceId,
        FilterSpec filter,
        FilterSpec stateFilter = null,
        ProtocolEnums.SetLampStateOptions options = ProtocolEnums.SetLampStateOptions.AffectRuntimeColor
                                                    | ProtocolEnums.SetLampStateOptions.AffectRuntimePower
                                                    | ProtocolEnums.SetLampStateOptions.AffectStoredColor
                                                    | ProtocolEnums.SetLampStateOptions.AffectStoredPower)
    {
        if (stateFilter == null)
        {
            AddressCommand addressCommand = DmxFixtures.BuildAddressCommand(fixture, channel, filter);
            return MakeReference(
                referenceId,
                ProtocolEnums.ContentType.ADDRESS_COMMAND,
                addressCommand,
                addressCommand.ToBytes());
        }

        LampStateCommand lampStateCommand =
            DmxFixtures.BuildLampStateCommand(fixture, channel, stateFilter, filter, lampIndex, options);
        return MakeReference(
            referenceId,
            ProtocolEnums.ContentType.LAMP_STATE_COMMAND,
            lampStateCommand,
            lampStateCommand.ToBytes());
    }

    /// <summary>
    /// Delegates to InterfaceLampStateReference with ANALOG_IO, the only value that differs from
    /// the TRIAC builder.
    /// </summary>
    public static ReferencePair AnalogIoLampStateReference(
        DeviceAddress2 deviceAddress,
        UInt16 deviceId,
        UInt16 referenceId,
        LampState state,
        UInt32 durationMs,
        ProtocolEnums.SetLampStateOptions options,
        LampState fromState = null)
    {
        return InterfaceLampStateReference(
            deviceAddress,
            deviceId,
            referenceId,
            state,
            durationMs,
            options,
            fromState,
            MessageFactory.OBLANIA_MESSAGE_INTERFACE.ANALOG_IO);
    }

    /// <summary>
    /// Delegates to InterfaceLampStateReference with TRIAC.
    /// </summary>
    public static ReferencePair TriacLampStateReference(
        DeviceAddress2 deviceAddress,
        UInt16 deviceId,
        UInt16 referenceId,
        LampState state,
        UInt32 durationMs,
        ProtocolEnums.SetLampStateOptions options,
        LampState fromState = null)
    {
        return InterfaceLampStateReference(
            deviceAddress,
            deviceId,
            referenceId,
            state,
            durationMs,
            options,
            fromState,
            MessageFactory.OBLANIA_MESSAGE_INTERFACE.TRIAC);
    }

    /// <summary>
    /// One BITMASK instruction selecting a single channel, inside an INSTRUCTION_GROUP. Channels
    /// 0–127 fall in words 0–3, 32 bits per word.
    /// </summary>
    public static ReferencePair ChannelBitmaskReference(
        IMessage dst,
        UInt16 referenceId,
        byte channel,
        UInt16 tag = 0)
    {
        BitmaskInstruction bitmaskInstruction = new BitmaskInstruction();
        bitmaskInstruction.tag = tag;
        // A channel of 128 or more sets nothing, so only the tag is carried. For example, channel
        // 70 sets bit 6 of word 2, because 70 / 32 = 2 and 70 % 32 = 6.
        if (channel < 128)
        {
            bitmaskInstruction.mask.words[channel / 32] |= 1u << (channel % 32);
        }

        Instruction instruction = new Instruction(ProtocolEnums.ShowInstructionType.BITMASK, bitmaskInstruction);
        InstructionGroup group = BuildInstructionGroup(
            new AddressPair(dst.GetMessageKind(), dst.GetHeader()),
            new Instruction[] { instruction });

        return MakeReference(
            referenceId,
            ProtocolEnums.ContentType.INSTRUCTION_GROUP,
            group,
            group.ToBytes());
    }

    /// <summary>
    /// RAMP-type PAIR_INSTRUCTION that refers to two earlier references by their Secondary address,
    /// which holds the id and checksum, so those references have to exist first.
    /// </summary>
    public static ReferencePair RampReference(
        IMessage dst,
        UInt16 referenceId,
        ReferencePair fromReference,
        ReferencePair toReference,
        int startPercent,
        int endPercent,
        ProtocolEnums.EOptionSelect optionSelect,
        ProtocolEnums.SetLampStateOptions options,
        UInt32 durationUs)
    {
        // For example, 25 × 655.35 = 16383.75, truncated to 16383, and 100 gives 65535.
        // Percentages outside 0–100 do not fit UInt16.
        RampOp ramp = new RampOp(
            fromReference.Secondary,
            toReference.Secondary,
            (UInt16)(startPercent * 655.35),
            (UInt16)(endPercent * 655.35),
            optionSelect,
            options);

        // The flags are fixed at 0 here, and the options are passed inside RampOp.
        PairInstruction pairInstruction = new PairInstruction(
            new AddressPair(dst.GetMessageKind(), dst.GetHeader()),
            durationUs,
            0,
            ProtocolEnums.ShowInstructionType.RAMP,
            ramp);

        return MakeReference(
            referenceId,
            ProtocolEnums.ContentType.PAIR_INSTRUCTION,
            pairInstruction,
            pairInstruction.ToBytes());
    }

    /// <summary>
    /// ENABLE_ACK preset whose reference id follows from the ack period, not from a caller-supplied
    /// id.
    /// </summary>
    public static ReferencePair EnableAckReference(
        UInt16 ackPeriodInMicroseconds,
        IEnumerable<ushort> dstIndices,
        IEnumerable<ushort> srcIndices)
    {
        PresetPayload ackPayload = new PresetPayload();

        ackPayload.enableAck.ackPeriodInMicroseconds = ackPeriodInMicroseconds;
        // Both index lists become 128-byte bitmasks through CalculateEnableAckBitmask.
        ackPayload.enableAck.dstAckBitmask = CalculateEnableAckBitmask(dstIndices);
        ackPayload.enableAck.srcAckBitmask = CalculateEnableAckBitmask(srcIndices);

        // The id is 64256 plus the period, cast to UInt16. For example, a period of 1000 gives
        // 65256. Periods 0–1279 map to 64256–65535, and 1280 or more no longer fits.
        return MakeReference(
            (UInt16)(64256 + ackPeriodInMicroseconds),
            ProtocolEnums.ContentType.ENABLE_ACK,
            ackPayload,
            ackPayload.ToBytes());
    }

    /// <summary>
    /// Common path for the analog IO and TRIAC references. It addresses a RoutedMessage built from
    /// deviceAddress, deviceId and iface, converts milliseconds to microseconds, and then chooses
    /// by fromState as LampStateReference does.
    /// </summary>
    private static ReferencePair InterfaceLampStateReference(
        DeviceAddress2 deviceAddress,
        UInt16 deviceId,
        UInt16 referenceId,
        LampState state,
        UInt32 durationMs,
        ProtocolEnums.SetLampStateOptions options,
        LampState fromState,
        MessageFactory.OBLANIA_MESSAGE_INTERFACE iface)
    {
        IMessage target = new RoutedMessage(deviceAddress, deviceId, 0, iface);
        // For example, 250 ms gives 250000 µs; beyond 4294967 ms the UInt32 product overflows.
        UInt32 durationUs = durationMs * 1000;
        AddressPair address = new AddressPair(target.GetMessageKind(), target.GetHeader());

        if (fromState == null)
        {
            // The first timing value is 0 here, while SingleLampStateReference gives durationUs to
            // both.
            LampStateInstruction lampStateInstruction =
                new LampStateInstruction(state, 0, durationUs, GetInstructionFlags(options));
            InstructionGroup group = BuildInstructionGroup(
                address,
                new Instruction[] { new Instruction(ProtocolEnums.ShowInstructionType.LAMP_STATE, lampStateInstruction) });

            return MakeReference(
                referenceId,
                ProtocolEnums.ContentType.INSTRUCTION_GROUP,
                group,
                group.ToBytes());
        }

        // When a start state exists, the content is a PAIR instruction from fromState to state
        // with the same flags and duration.
        PairInstruction pairInstruction =
            BuildPairInstruction(address, new PairOp(fromState, state), options, durationUs);

        return MakeReference(
            referenceId,
            ProtocolEnums.ContentType.PAIR_INSTRUCTION,
            pairInstruction,
            pairInstruction.ToBytes());
    }

    /// <summary>
    /// A single LAMP_STATE instruction in an INSTRUCTION_GROUP for dst, with durationUs passed as
    /// both timing values.
    /// </summary>
    private static ReferencePair SingleLampStateReference(
        IMessage dst,
        UInt16 referenceId,
        LampState state,
        ProtocolEnums.SetLampStateOptions options,
        UInt32 durationUs)
    {
        LampStateInstruction lampStateInstruction =
            new LampStateInstruction(state, durationUs, durationUs, GetInstructionFlags(options));
        InstructionGroup group = BuildInstructionGroup(
            new AddressPair(dst.GetMessageKind(), dst.GetHeader()),
            new Instruction[] { new Instruction(ProtocolEnums.ShowInstructionType.LAMP_STATE, lampStateInstruction) });

        return MakeReference(
            referenceId,
            ProtocolEnums.ContentType.INSTRUCTION_GROUP,
            group,
            group.ToBytes());
    }

    /// <summary>
    /// PAIR_INSTRUCTION for dst from fromState to state, with flags derived from options.
    /// </summary>
    private static ReferencePair PairedLampStateReference(
        IMessage dst,
        UInt16 referenceId,
        LampState state,
        LampState fromState,
        ProtocolEnums.SetLampStateOptions options,
        UInt32 durationUs)
    {
        PairInstruction pairInstruction = BuildPairInstruction(
            new AddressPair(dst.GetMessageKind(), dst.GetHeader()),
            new PairOp(fromState, state),
            options,
            durationUs);

        return MakeReference(
            referenceId,
            ProtocolEnums.ContentType.PAIR_INSTRUCTION,
            pairInstruction,
            pairInstruction.ToBytes());
    }

    /// <summary>
    /// Pattern and text content is tagged directly, with no address or instruction group.
    /// </summary>
    private static ReferencePair PatternReference(
        UInt16 referenceId,
        PatternBody pattern)
    {
        return MakeReference(
            referenceId,
            ProtocolEnums.ContentType.PATTERN,
            pattern,
            pattern.ToBytes());
    }

    private static ReferencePair TextReference(
        UInt16 referenceId,
        TextBody text)
    {
        return MakeReference(
            referenceId,
            ProtocolEnums.ContentType.TEXT,
            text,
            text.ToBytes());
    }

    /// <summary>
    /// The fade instruction links the text and pattern only through textId and patternId, which
    /// therefore have to equal the ids given to those references.
    /// </summary>
    private static ReferencePair FadeReference(
        IMessage dst,
        UInt16 referenceId,
        FadeSettings fade,
        Attenuation attenuation,
        UInt32 durationUs,
        UInt16 textId,
        UInt16 patternId,
        ProtocolEnums.SetLampStateOptions options)
    {
        FadeOp fadeOp = new FadeOp(textId, patternId, fade.level, attenuation.value);
        // The timing values are 0 and durationUs, and the flags come from options.
        FadeInstruction fadeInstruction = new FadeInstruction(fadeOp, 0, durationUs, GetInstructionFlags(options));
        InstructionGroup group = BuildInstructionGroup(
            new AddressPair(dst.GetMessageKind(), dst.GetHeader()),
            new Instruction[] { new Instruction(ProtocolEnums.ShowInstructionType.FADE, fadeInstruction) });

        return MakeReference(
            referenceId,
            ProtocolEnums.ContentType.INSTRUCTION_GROUP,
            group,
            group.ToBytes());
    }

    #endregion Content References

    #region Content Messages

    /// <summary>
    /// Header-plus-chunks transfer: a content header with the reference's address, content type and
    /// byte length comes first, followed by the chunks in the order MessageFactory yields them.
    /// </summary>
    private static List<ProtocolMessage> ChunkedContentMessages(
        ReferencePair reference,
        ClientContext context = null)
    {
        List<ProtocolMessage> messagesToSend = new List<ProtocolMessage>();
        // The body is serialized again here, and unsupported types throw NotSupportedException.
        byte[] content = GetContentBytes(reference);

        IMessage sender;
        // With a context, chunks are sent from a RoutedMessage built from it; StoreContent passes
        // null, so a ZigbeeDeviceMessage is used.
        if (context != null)
        {
            sender = new RoutedMessage(context);
        }
        else
        {
            sender = new ZigbeeDeviceMessage();
        }

        // The header is added before any chunk. The length is cast to UInt16, so content over
        // 65535 bytes cannot be represented in it.
        messagesToSend.Add(
            MessageFactory.GetContentHeaderCommand(
                new ZigbeeDeviceMessage(),
                reference.Secondary,
                reference.Primary.contentType,
                (UInt16)content.Length,
                null).messageBase);

        foreach (Packet2 chunk in MessageFactory.GetContentChunkCommands(
            sender,
            reference.Secondary,
            content,
            new ClientContext()))
        {
            messagesToSend.Add(chunk.messageBase);
        }

        return messagesToSend;
    }

    /// <summary>
    /// Compact transfer: GetContentCommands gets the address, the content type and the full bytes
    /// and returns the whole sequence, so no separate header is added here.
    /// </summary>
    private static List<ProtocolMessage> CompactContentMessages(
        ReferencePair reference,
        ClientContext context = null)
    {
        List<ProtocolMessage> messagesToSend = new List<ProtocolMessage>();
        byte[] content = GetContentBytes(reference);

        IMessage sender;
        if (context != null)
        {
            sender = new RoutedMessage(context);
        }
        else
        {
            sender = new ZigbeeDeviceMessage();
        }

        foreach (Packet2 message in MessageFactory.GetContentCommands(
            sender,
            reference.Secondary,
            reference.Primary.contentType,
            content,
            new ClientContext()))
        {
            messagesToSend.Add(message.messageBase);
        }

        return messagesToSend;
    }

    /// <summary>
    /// Reads the serialized form from the ContentTag field that matches contentType. Seven types
    /// are handled and any other throws, so StoreContent can reject a bad entry before building
    /// messages.
    /// </summary>
    private static byte[] GetContentBytes(ReferencePair reference)
    {
        ContentTag tag = reference.Primary;
        switch (tag.contentType)
        {
            case ProtocolEnums.ContentType.INSTRUCTION_GROUP:
                return tag.instructionGroup.ToBytes();
            case ProtocolEnums.ContentType.PAIR_INSTRUCTION:
                return tag.pairInstruction.ToBytes();
            case ProtocolEnums.ContentType.ADDRESS_COMMAND:
                return tag.addressCommand.ToBytes();
            case ProtocolEnums.ContentType.LAMP_STATE_COMMAND:
                return tag.lampStateCommand.ToBytes();
            case ProtocolEnums.ContentType.PATTERN:
                return tag.pattern.ToBytes();
            case ProtocolEnums.ContentType.TEXT:
                return tag.text.ToBytes();
            case ProtocolEnums.ContentType.ENABLE_ACK:
                return tag.preset.ToBytes();
            default:
                // Any content type not listed above ends here.
                throw new NotSupportedException("Unsupported content type.");
        }
    }

    #endregion Content Messages

    #region Payload Utils

    /// <summary>
    /// The count is the array length cast to UInt16; callers in this class always pass a single
    /// instruction.
    /// </summary>
    private static InstructionGroup BuildInstructionGroup(
        AddressPair address,
        Instruction[] instructions)
    {
        return new InstructionGroup(address, (UInt16)instructions.Length, instructions);
    }

    /// <summary>
    /// Puts a PairOp into a PAIR instruction with flags computed from options.
    /// </summary>
    private static PairInstruction BuildPairInstruction(
        AddressPair address,
        PairOp pairOp,
        ProtocolEnums.SetLampStateOptions options,
        UInt32 durationUs)
    {
        return new PairInstruction(
            address,
            durationUs,
            GetInstructionFlags(options),
            ProtocolEnums.ShowInstructionType.PAIR,
            pairOp);
    }

    /// <summary>
    /// Bit 0 is always 1, and bits 1–7 are the inverted low seven bits of options, while bit 7 of
    /// options is lost in the shift. For example, an options byte of 0x03 gives ~0x03 = …FC,
    /// shifted to …F8, then OR 1 gives …F9, and the cast keeps 0xF9. Options 0 gives 0xFF.
    /// </summary>
    private static byte GetInstructionFlags(ProtocolEnums.SetLampStateOptions options)
    {
        return (byte)(1 | (~(byte)options << 1));
    }

    /// <summary>
    /// Combines a ContentTag holding the type and body with an Address built from referenceId and a
    /// checksum of content. The checksum is taken over the bytes given here, while the transferred
    /// bytes are produced again from the body by GetContentBytes.
    /// </summary>
    private static ReferencePair MakeReference(
        UInt16 referenceId,
        ProtocolEnums.ContentType contentType,
        IContentBody body,
        byte[] content)
    {
        Address address = new Address(referenceId, new DeviceId(Checksums.Calculate(content)));

        ReferencePair reference = new ReferencePair();
        reference.Primary = new ContentTag(contentType, body);
        reference.Secondary = address;
        return reference;
    }

    /// <summary>
    /// One bit per index over 128 bytes, which gives 1024 bits. For example, index 13 sets bit 5 of
    /// byte 1, value 0x20. Repeated indices change nothing, an empty sequence leaves every byte
    /// zero, and index 1024 or above is outside the array and throws IndexOutOfRangeException.
    /// </summary>
    private static byte[] CalculateEnableAckBitmask(IEnumerable<ushort> indices)
    {
        byte[] dstAckBitmask = new byte[128];
        foreach (ushort i in indices)
        {
            dstAckBitmask[i / 8] |= (byte)(1 << (i % 8));
        }

        return dstAckBitmask;
    }

    #endregion // Payload Utils

    #region Command Payload Generation

    /// <summary>
    /// SET_AUTOMAGIC1_RUNTIME CommandPacket: the header comes from hdrFlags, the payload from
    /// automagicRuntimePayload, and the extension destination from extDest.
    /// </summary>
    private static CommandPacket GetLampStateCommandPayload(
        IMessage dest,
        ChannelAddress hdrFlags,
        IMessage extDest,
        ByteData eStaOperation,
        UInt16 lampIndex,
        DeviceId storedState,
        UInt32 fadeDurationMsD,
        UInt16 seqNum,
        ProtocolEnums.SetLampStateOptions options)
    {
        CommandPacket command = new CommandPacket();
        command.opcode = ProtocolEnums.OpcodeType.SET_AUTOMAGIC1_RUNTIME;
        command.host_extheader.hdrFlags = hdrFlags.hdrFlags;
        command.host_extheader.myIface = hdrFlags.myIface;
        command.host_extheader.mySubIface = hdrFlags.mySubIface;

        // Passes the factory a flag saying whether a stored state was supplied, alongside the
        // possibly null storedState.
        bool isStoredDefined = storedState != null;

        Packet2 cmdset_command =
            MessageFactory.GetSetAutomagicRuntimeCommand(
                dest,
                isStoredDefined,
                lampIndex,
                storedState,
                fadeDurationMsD,
                seqNum,
                eStaOperation,
                options,
                null);

        command.payload = cmdset_command.messageBase.automagicRuntimePayload;
        command.dest_extheader = new AddressPair(extDest.GetMessageKind(), extDest.GetHeader());
        return command;
    }

    /// <summary>
    /// Two command shapes are possible. When sendDurationInSetCommand is true,
    /// GetSetDirectControlLampStateCommand yields a SET_LAMP_TRANSITIONED payload that includes
    /// seqNum. When it is false, GetSetFadeLampLevelCommand yields a SET_LAMP_TRANSITION payload
    /// without it. Both calls take 0 and 65535 as fixed values after the duration.
    /// </summary>
    private static CommandPacket GetDirectControlLampStateCommandPayload(
        IMessage dest,
        ChannelAddress hdrFlags,
        IMessage extDest,
        LampState storedState,
        ProtocolEnums.SetLampStateOptions options,
        UInt32 fadeDurationMs,
        ByteData eStaOperation,
        LampState runtimeState,
        bool sendDurationInSetCommand,
        UInt16 seqNum)
    {
        // The opcode is set inside each branch, next to the payload field that belongs to it.
        CommandPacket command = new CommandPacket();
        command.host_extheader.hdrFlags = hdrFlags.hdrFlags;
        command.host_extheader.myIface = hdrFlags.myIface;
        command.host_extheader.mySubIface = hdrFlags.mySubIface;

        Packet2 cmdset_command;
        if (sendDurationInSetCommand)
        {
            cmdset_command =
                MessageFactory.GetSetDirectControlLampStateCommand(
                    dest,
                    storedState,
                    seqNum,
                    eStaOperation,
                    options,
                    fadeDurationMs,
                    0,
                    65535,
                    runtimeState,
                    null);

            command.payload = cmdset_command.messageBase.transitionedPayload;
            command.opcode = ProtocolEnums.OpcodeType.SET_LAMP_TRANSITIONED;
        }
        else
        {
            cmdset_command =
                MessageFactory.GetSetFadeLampLevelCommand(
                    dest,
                    storedState,
                    eStaOperation,
                    options,
                    fadeDurationMs,
                    0,
                    65535,
                    runtimeState,
                    null);

            command.payload = cmdset_command.messageBase.transitionPayload;
            command.opcode = ProtocolEnums.OpcodeType.SET_LAMP_TRANSITION;
        }

        command.dest_extheader = new AddressPair(extDest.GetMessageKind(), extDest.GetHeader());
        return command;
    }

    #endregion // Command Payload Generation
}
