/*
 * Builds the outgoing messages of a lighting controller protocol. Each result is a list of
 * RouteSet entries, and each entry pairs a set of destination addresses with the protocol messages
 * to send to them. The command builders each return one RouteSet holding one message; several of
 * them first fill a CommandPacket from a MessageFactory payload and wrap it with
 * OblaniaMessage_UCSTT. The reference builders serialize show content and tag it through
 * MakeReference with an id plus a checksum of its bytes. StoreContent expands such references,
 * grouped by destination set, into compact or header-plus-chunk transfer sequences, so references
 * have to be built before StoreContent is called, and RampReference needs its two source
 * references built first.
 */
using System;
using System.Collections.Generic;

using MoreLinq;

using Oblania.Types;
using Oblania.Utils;

/// <summary>
/// Static builders with no fields, so every result depends only on the arguments of the call.
/// </summary>
public static class LightingMessages
{
    #region Command Representations

    /// <summary>
    /// Produces one RouteSet per dictionary entry. The key is the content reference to transfer and
    /// the value is the set of destinations that receive it. useCompactTransfer picks
    /// CompactContentMessages or ChunkedContentMessages, and that choice applies to every entry
    /// alike. An empty dictionary yields an empty list.
    /// </summary>
    public static List<RouteSet> StoreContent(
        DeviceAddress2 myMac,
        Dictionary<ReferencePair, ISet<IMessage>> dstMacLists,
        bool useCompactTransfer)
    {
        List<RouteSet> commandPackets = new List<RouteSet>();
        foreach (var kv in dstMacLists)
        {
            var reference = kv.Key;

            // throws for unsupported content types
            GetContentBytes(kv.Key);

            // A fresh list for each entry, so no two RouteSets share a payload list.
            List<ProtocolMessage> cmdMessages = new List<ProtocolMessage>();
            if (useCompactTransfer)
            {
                // Passing a null context makes the transfer builder fall back to a
                // ZigbeeDeviceMessage as sender.
                cmdMessages.AddRange(
                    CompactContentMessages(
                        reference,
                        null));
            }
            else
            {
                cmdMessages.AddRange(
                    ChunkedContentMessages(
                        reference,
                        null));
            }

            // Every address in kv.Value receives the same message sequence built for this
            // reference.
            commandPackets.Add(
                new RouteSet()
                {
                    Addresses = kv.Value,
                    Payloads = cmdMessages
                });
        }

        // If any entry holds an unsupported content type, GetContentBytes throws before this point
        // and the caller gets no partial list.
        return commandPackets;
    }

    /// <summary>
    /// Builds one RouteSet that sends a single assign-absolute-ids message for interface iface to
    /// the one device dstMac.
    /// </summary>
    public static List<RouteSet> NetworkConfigurationSingleInterface(
        RoutedMessage dstMac,
        UInt16 iface)
    {
        List<RouteSet> commandPackets = new List<RouteSet>();

        List<ProtocolMessage> cmdMessages = new List<ProtocolMessage>();
        // .messageBase takes the ProtocolMessage out of the factory's Packet2 result;
        // RouteSet.Payloads holds ProtocolMessage values.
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
    /// Builds the same assign-absolute-ids message once per dictionary key. Each interface number
    /// gets its own RouteSet aimed at its own destination set, and an empty dictionary gives an
    /// empty list.
    /// </summary>
    public static List<RouteSet> NetworkConfigurationSelectInterfaces(
        DeviceAddress2 myMac,
        Dictionary<UInt16, ISet<IMessage>> dstMacLists)
    {
        List<RouteSet> commandPackets = new List<RouteSet>();
        foreach (var kv in dstMacLists)
        {
            var iface = kv.Key;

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
    /// Sends one master-assign-ids message, and the only address in the RouteSet is myMac.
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
    /// Builds a SET_AUTOMAGIC1_RUNTIME command through GetLampStateCommandPayload, wraps it with
    /// OblaniaMessage_UCSTT and addresses it to dstMac alone. A null storedState means the payload
    /// is told that no stored state is defined. seqNum defaults to 65535, and options default to
    /// all four Affect flags.
    /// </summary>
    public static List<RouteSet> SetLampState(
        IMessage dstMac,
        ChannelAddress hdrFlags,
        IMessage extDstMac,
        UInt16 lampIndex,
        DeviceId storedState = null,
        UInt16 seqNum = 65535,
        ByteData eStaOperation = null,
        ProtocolEnums.SetLampStateOptions options =
                       ProtocolEnums.SetLampStateOptions.AffectRuntimeColor
                       | ProtocolEnums.SetLampStateOptions.AffectRuntimePower
                       | ProtocolEnums.SetLampStateOptions.AffectStoredColor
                       | ProtocolEnums.SetLampStateOptions.AffectStoredPower)
    {
        // The literal 0 fills the fadeDurationMsD parameter, so this path always sends a zero fade
        // duration.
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
        // dstMac is where the RouteSet is delivered; extDstMac only ends up in the command's
        // dest_extheader.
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
    /// Sends a direct lamp-state command to dstMac. sendDurationInSetCommand selects
    /// SET_LAMP_TRANSITIONED, which is the only path that uses seqNum, over SET_LAMP_TRANSITION.
    /// storedState, runtimeState, options, fadeDurationMs and eStaOperation reach both paths.
    /// </summary>
    public static List<RouteSet> DirectControlLampState(
        IMessage dstMac,
        ChannelAddress hdrFlags,
        IMessage extDstMac,
        LampState storedState,
        ProtocolEnums.SetLampStateOptions options =
                       ProtocolEnums.SetLampStateOptions.AffectRuntimeColor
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
    /// The factory packet is sent as it is, with no CommandPacket or UCSTT wrapper. routedDst and
    /// lampId go inside the command, while dstMac only chooses where the RouteSet is delivered.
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
    /// Builds a SET_LAMP_PARAMSSTATE CommandPacket. The host header is copied from hdrFlags, the
    /// payload is taken from the factory packet's paramsStatePayload, and the extension destination
    /// comes from extDstMac; the packet is then wrapped by UCSTT.
    /// </summary>
    public static List<RouteSet> SetParamsState(
        IMessage dstMac,
        ChannelAddress hdrFlags,
        IMessage extDstMac,
        bool temporary)
    {
        // The three host_extheader fields are copied one by one from the ChannelAddress, in the
        // same way for every CommandPacket built in this class.
        CommandPacket command = new CommandPacket();
        command.opcode = ProtocolEnums.OpcodeType.SET_LAMP_PARAMSSTATE;
        command.host_extheader.hdrFlags = hdrFlags.hdrFlags;
        command.host_extheader.myIface = hdrFlags.myIface;
        command.host_extheader.mySubIface = hdrFlags.mySubIface;

        // Only paramsStatePayload is read from this packet; the rest of it is not used.
        Packet2 cmdset_command =
            MessageFactory.GetSetParamsStateCommand(
                dstMac,
                temporary,
                null);

        // The payload field read here has to belong to the opcode set above, because the receiver
        // interprets the payload by that opcode.
        command.payload = cmdset_command.messageBase.paramsStatePayload;
        // The extension destination comes from extDstMac's message kind and header, and it is kept
        // apart from the routing address dstMac.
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
    /// Follows the SetParamsState pattern with opcode SET_LAMP_EMERGENCY and the
    /// emergencyStatePayload field; state is the only value that varies.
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
    /// turnOn picks ENABLE_TRUTH_PIN or DISABLE_ALL_INPUTS. The factory packet is routed straight
    /// to dstMac without a CommandPacket wrapper.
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
    /// Calls the same GetSetEmergencyCfgCommand that SetEmergencyCfg uses, but with the enum's zero
    /// value instead of either of the two values chosen there.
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
    /// Converts fadeFinal from percent to a 16-bit level and sampleTimeMs to microseconds, then
    /// wraps the factory's fadeToPayload in a SET_LAMP_FADING CommandPacket.
    /// </summary>
    public static List<RouteSet> FadeLampState(
        IMessage dstMac,
        ChannelAddress hdrFlags,
        IMessage extDstMac,
        double fadeFinal,
        UInt32 sampleTimeMs)
    {
        CommandPacket command = new CommandPacket();
        command.opcode = ProtocolEnums.OpcodeType.SET_LAMP_FADING;
        command.host_extheader.hdrFlags = hdrFlags.hdrFlags;
        command.host_extheader.myIface = hdrFlags.myIface;
        command.host_extheader.mySubIface = hdrFlags.mySubIface;

        // For the level, fadeFinal 50 gives 50 × 65535 / 100 = 32767.5, which the cast truncates
        // to 32767, and 100 gives 65535; values outside 0–100 leave the UInt16 range. For the
        // time, 20 ms becomes 20000 µs, and the UInt32 product exceeds its range above 4294967 ms.
        Packet2 cmdset_command =
            MessageFactory.GetSetFadedStateCommand(
                dstMac,
                new FadeSettings((UInt16)(fadeFinal * 65535 / 100.0)),
                sampleTimeMs * 1000,                                 // µs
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
    /// Builds a SET_LAMP_KEYPAD CommandPacket the same way, carrying keypadCommand and its signed
    /// argument through keypadPayload.
    /// </summary>
    public static List<RouteSet> SetKeypadCommand(
        IMessage dstMac,
        ChannelAddress hdrFlags,
        IMessage extDstMac,
        ProtocolEnums.TKeypadCommand keypadCommand,
        Int32 keypadCommandArg)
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
    /// Sends one get-state request to dstMac; the message itself is built with a new
    /// ZigbeeDeviceMessage.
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
    /// Sends to dstMac one set-text-flag message that carries all of cmdHeaders.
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

    #endregion // Command Representations

    #region Content References

    /// <summary>
    /// Chooses the content shape from fromState. With a start state it builds a PAIR_INSTRUCTION
    /// from fromState to state; without one it builds a single LAMP_STATE instruction group. Both
    /// shapes use referenceId, options and durationUs.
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
    /// Builds the three references a pattern needs: the pattern body under patternId, the text body
    /// under textId, and a fade instruction group under fadeId that points at both by id. fade and
    /// attenuation are read through their fields, so neither may be null.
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
    /// Without stateFilter the result is an ADDRESS_COMMAND built from fixture, channel and filter.
    /// With stateFilter it is a LAMP_STATE_COMMAND that also carries lampIndex and options, so
    /// those two arguments only matter in that case.
    /// </summary>
    public static ReferencePair DmxReference(
        UInt16 channel,
        UInt16 fixture,
        UInt16 lampIndex,
        UInt16 referenceId,
        FilterSpec filter,
        FilterSpec stateFilter = null,
        ProtocolEnums.SetLampStateOptions options =
                       ProtocolEnums.SetLampStateOptions.AffectRuntimeColor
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
    /// Passes everything to InterfaceLampStateReference with the ANALOG_IO interface; it differs
    /// from TriacLampStateReference only in that value.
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
    /// Passes everything to InterfaceLampStateReference with the TRIAC interface.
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
    /// Builds an INSTRUCTION_GROUP holding one BITMASK instruction that selects a single channel.
    /// Channels 0–127 map onto words 0–3 of the mask, 32 bits per word.
    /// </summary>
    public static ReferencePair ChannelBitmaskReference(
        IMessage dst,
        UInt16 referenceId,
        byte channel,
        UInt16 tag = 0)
    {
        BitmaskInstruction bitmaskInstruction = new BitmaskInstruction();
        bitmaskInstruction.tag = tag;
        // Channels 128–255 set no bit here, so the instruction then carries only its tag. For
        // example, channel 40 sets bit 8 of word 1, because 40 / 32 = 1 and 40 % 32 = 8.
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
    /// Builds a PAIR_INSTRUCTION of type RAMP. It points at two existing references through their
    /// Secondary address, which holds the id plus the checksum, so both references have to be made
    /// before this call.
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
        // Each percentage becomes a 16-bit value: 50 × 655.35 = 32767.5, truncated to 32767, and
        // 100 gives 65535. Percentages below 0 or above 100 leave the UInt16 range.
        RampOp ramp = new RampOp(
            fromReference.Secondary,
            toReference.Secondary,
            (UInt16)(startPercent * 655.35),
            (UInt16)(endPercent * 655.35),
            optionSelect,
            options);

        // The flags argument is 0 here; the options travel inside RampOp instead.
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
    /// Builds an ENABLE_ACK preset. Its reference id is derived from the ack period rather than
    /// given by the caller.
    /// </summary>
    public static ReferencePair EnableAckReference(
        ushort ackPeriodInMicroseconds,
        IEnumerable<ushort> dstIndices,
        IEnumerable<ushort> srcIndices)
    {
        PresetPayload ackPayload = new PresetPayload();

        ackPayload.enableAck.ackPeriodInMicroseconds = ackPeriodInMicroseconds;
        // Each index list becomes a 128-byte bitmask; CalculateEnableAckBitmask sets the valid
        // index range.
        ackPayload.enableAck.dstAckBitmask = CalculateEnableAckBitmask(
            dstIndices);
        ackPayload.enableAck.srcAckBitmask = CalculateEnableAckBitmask(
                                             srcIndices);

        // The id is 64256 plus the period, cast to 16 bits. For example, a period of 500 gives
        // 64756. Periods 0–1279 stay within 64256–65535, and 1280 would give 65536, which does not
        // fit.
        return MakeReference(
            (UInt16)(64256 + ackPeriodInMicroseconds),
            ProtocolEnums.ContentType.ENABLE_ACK,
            ackPayload,
            ackPayload.ToBytes());
    }

    /// <summary>
    /// Shared body of the analog IO and TRIAC builders. It targets a RoutedMessage built from
    /// deviceAddress, deviceId and iface, converts the duration to microseconds, and then makes the
    /// same fromState choice as LampStateReference.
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
        // For example, 1500 ms becomes 1500000 µs; the UInt32 product exceeds its range above
        // 4294967 ms.
        UInt32 durationUs = durationMs * 1000;
        AddressPair address = new AddressPair(target.GetMessageKind(), target.GetHeader());

        if (fromState == null)
        {
            // The first timing argument is 0 here, whereas SingleLampStateReference passes
            // durationUs to both.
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

        // With a start state, the content is a PAIR instruction from fromState to state that
        // carries the same flags and duration.
        PairInstruction pairInstruction =
            BuildPairInstruction(address, new PairOp(fromState, state), options, durationUs);

        return MakeReference(
            referenceId,
            ProtocolEnums.ContentType.PAIR_INSTRUCTION,
            pairInstruction,
            pairInstruction.ToBytes());
    }

    /// <summary>
    /// Wraps one LAMP_STATE instruction in an INSTRUCTION_GROUP addressed to dst; durationUs goes
    /// into both timing arguments.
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
    /// Makes a PAIR_INSTRUCTION from fromState to state, addressed to dst, with flags derived from
    /// options.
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
    /// Pattern and text bodies are tagged directly, with no address or instruction group around
    /// them.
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
    /// The fade instruction refers to the text and pattern only by id, so textId and patternId have
    /// to match the ids used for those references.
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
        // The first timing argument is 0 and the second is durationUs; the flags come from
        // options.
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

    #endregion // Content References

    #region Content Messages

    /// <summary>
    /// Builds the header-plus-chunks transfer: first a content header carrying the reference's
    /// address, content type and byte length, then the chunk messages in the order MessageFactory
    /// yields them.
    /// </summary>
    private static List<ProtocolMessage> ChunkedContentMessages(
        ReferencePair reference,
        ClientContext context = null)
    {
        List<ProtocolMessage> messagesToSend = new List<ProtocolMessage>();
        // The body is serialized again here, and an unsupported content type throws
        // NotSupportedException.
        byte[] content = GetContentBytes(reference);

        IMessage sender;
        // A non-null context makes the chunk sender a RoutedMessage built from it; StoreContent
        // passes null, which gives a ZigbeeDeviceMessage.
        if (context != null)
        {
            sender = new RoutedMessage(context);
        }
        else
        {
            sender = new ZigbeeDeviceMessage();
        }

        // The header is added before any chunk, so it always comes first in the list. The length
        // is cast to UInt16, so content longer than 65535 bytes does not fit this field.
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
    /// Builds the compact transfer: GetContentCommands receives the address, the content type and
    /// the whole byte array and returns the full message sequence, so no separate header is added
    /// here.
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
    /// Serializes the body stored in the reference's ContentTag by reading the field that matches
    /// contentType. Seven types are handled, and any other throws, which is how StoreContent
    /// rejects bad entries early.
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
                // Reached for any content type outside the seven cases above.
                throw new NotSupportedException("Unsupported content type.");
        }
    }

    #endregion // Content Messages

    #region Payload Utils

    /// <summary>
    /// The instruction count is the array length cast to UInt16; every caller in this class passes
    /// exactly one instruction.
    /// </summary>
    private static InstructionGroup BuildInstructionGroup(
        AddressPair address,
        Instruction[] instructions)
    {
        return new InstructionGroup(address, (UInt16)instructions.Length, instructions);
    }

    /// <summary>
    /// Wraps a PairOp in a PAIR instruction whose flags are derived from options.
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
    /// Bit 0 is always set, and bits 1–7 hold the inverted low seven bits of options, while bit 7
    /// of options is shifted out. For example, an options byte of 0x0F gives ~0x0F = …F0, shifted
    /// to …E0, then OR 1 gives …E1, and the cast keeps 0xE1. Options 0 gives 0xFF.
    /// </summary>
    private static byte GetInstructionFlags(ProtocolEnums.SetLampStateOptions options)
    {
        return (byte)(1 | (~(byte)options << 1));
    }

    /// <summary>
    /// Pairs a ContentTag, which holds the type and the body, with an Address made of referenceId
    /// and a checksum of content. The checksum covers the bytes passed in here, while the bytes
    /// actually transferred are produced again later by GetContentBytes from the tagged body.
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
    /// Sets one bit per index in a 128-byte array, which gives 1024 bits. For example, index 10
    /// sets bit 2 of byte 1, value 0x04. Duplicate indices set the same bit again, an empty
    /// sequence leaves all zeros, and an index of 1024 or more falls outside the array and throws
    /// IndexOutOfRangeException.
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
    /// Builds a SET_AUTOMAGIC1_RUNTIME CommandPacket. The header comes from hdrFlags, the payload
    /// from the factory packet's automagicRuntimePayload, and the extension destination from
    /// extDest.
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

        // Tells the factory whether a stored state is present, alongside the storedState value
        // itself, which may be null.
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
    /// Chooses between two command shapes. If sendDurationInSetCommand is true,
    /// GetSetDirectControlLampStateCommand builds a SET_LAMP_TRANSITIONED payload that includes
    /// seqNum. Otherwise GetSetFadeLampLevelCommand builds a SET_LAMP_TRANSITION payload without
    /// it. Both calls get 0 and 65535 as fixed arguments after the duration.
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
        // The opcode is not set here; each branch sets it together with its matching payload
        // field.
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
