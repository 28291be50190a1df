/*
 * Produces the message batches that assign a device group's controlsets and DMX patching, and
 * clears its static DMX module assignments. GenerateAssignControlsetMessages is the entry point.
 * It always queues the device-assignment message, and when the group has a DMX module it also adds
 * the error-indication controlstep, commits, and then adds the alias flag and the per-lamp patch
 * messages. Each private builder returns its own BatchCoordinator for the caller to merge, so the
 * merge order sets the message order.
 */
using LampProtocol = EnumCodec;
using Oblania.Controller.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;

public static class SynchronizationHelpers
{
    public static BatchCoordinator GenerateAssignControlsetMessages(DeviceGroup group, bool flushPreviousControlsets)
    {
        BatchCoordinator retVal = new BatchCoordinator();
        retVal.MergeFrom(AssignDevicesToControlset(group));

        if (group.DmxModule != null)
        {
            retVal.MergeFrom(AssignErrorIndicationControlsteps(group));
            // The commit happens after the module's address is queued and before the alias and
            // lamp messages, which splits the batch at that point.
            retVal.CommitPending();
            retVal.MergeFrom(AssignControlset_1(group));
            retVal.MergeFrom(AssignLampsControlset(group));
        }

        return retVal;
    }

    public static BatchCoordinator AssignDevicesToControlset(DeviceGroup group)
    {
        BatchCoordinator retVal = new BatchCoordinator();
        ChannelValue message1 = DeviceProtocolHelpers.ToButtonMessage(group, false, 65535, 65535);
        retVal.AddPending(group, MessageFactory.CreateMessage_Constructor(message1));
        return retVal;
    }

    /// <summary>
    /// Changes the DMX module's assignments directly and builds no messages; a group without a DMX
    /// module is left unchanged.
    /// </summary>
    public static void Unassign(DeviceGroup group)
    {
        if (group.DmxModule != null)
        {
            group.DmxModule.ClearAllStaticDmxModulesAssignments();
            foreach (var operand in group.Operands)
            {
                if (operand.Item != null)
                {
                    group.DmxModule.RemoveStaticDmxModuleFromLamp(operand.Item);
                }
            }
        }
    }

    private static BatchCoordinator AssignErrorIndicationControlsteps(DeviceGroup group)
    {
        DeviceChannel deviceKey = DeviceProtocolHelpers.ToDeviceKey(group);
        var retVal = new BatchCoordinator();
        // Both numeric fields of the header are zero and the interface is DMX; AssignControlset_1
        // builds its header the same way.
        ChannelValue header = new MessageHeader(deviceKey, 0, 0, MessageInterfaceKind.OBLANIA_MESSAGE_INTERFACE.CH_INTERFACE_DMX);
        ChannelValue address = new AddressValue(group.DmxModule.Address);
        retVal.AddPending(group, MessageFactory.CreateMessage_Controlset(header, address));
        return retVal;
    }

    private static BatchCoordinator AssignControlset_1(DeviceGroup group)
    {
        var retVal = new BatchCoordinator();
        DeviceChannel deviceKey = DeviceProtocolHelpers.ToDeviceKey(group);
        ChannelValue header = new MessageHeader(deviceKey, 0, 0, MessageInterfaceKind.OBLANIA_MESSAGE_INTERFACE.CH_INTERFACE_DMX);
        bool hasAliases = group.Aliases.Any();
        // The flag is true when the group has at least one alias and false when its alias list is
        // empty.
        retVal.AddPending(group, MessageFactory.CreateMessage_AliasFlag(header, hasAliases));
        return retVal;
    }

    private static BatchCoordinator AssignLampsControlset(DeviceGroup group)
    {
        // When this check is true, each target device receives its own setup message and the group
        // receives one batch of patch commands at the end. Otherwise every patch goes to the group
        // as a DmxPatch message.
        bool useSetupMessages = DeviceVersionExtensions.ProjectHasNoV1_2Devices(group.Project);
        // A single patch manager is shared by all operands, and its Commands are read only after
        // the loop finishes.
        var patchManager = new DmxPatchManager();
        var retVal = new BatchCoordinator();
        ChannelValue buttonMessage = DeviceProtocolHelpers.ToButtonMessage(group, false, 65535, 65535);

        // Operands without an item are skipped, and the rest are processed in ascending
        // StartChannel order, which fixes the order of the queued messages.
        var operands = group.Operands.Where(x => x.Item != null).OrderBy(x => x.StartChannel);
        foreach (var operand in operands)
        {
            ushort startChannel = (ushort)operand.StartChannel;
            FixtureAddress fixtureAddress = AddressMath.GetFixtureAddress((DmxFixtureTypes)operand.FixtureType);
            // Option flags are ORed onto the fixture address. High resolution and reversed come
            // from the operand, while the extended-zone check depends only on the group, so it
            // gives the same result for every operand.
            if (operand.HighResolution)
            {
                fixtureAddress.Options |= LampProtocol.DmxOptions.HighResolution;
            }
            if (operand.Reversed)
            {
                fixtureAddress.Options |= LampProtocol.DmxOptions.Reversed;
            }
            if (DeviceVersionExtensions.ZoneMeetsV1_7C(group))
            {
                fixtureAddress.Options |= LampProtocol.DmxOptions.ExtendedZone;
            }

            // A group operand patches the group's own address first, then every Channel in its
            // items (one message per expanded header), then every AlarmEntry. Items of any other
            // type add nothing.
            if (operand.Item.Kind == ControlKind.Group)
            {
                var itemGroup = operand.Item as ItemGroup;
                var groupAddress = new AddressValue(itemGroup.Address);
                if (useSetupMessages)
                {
                    SetupMessage groupSetup = patchManager.CreateSetupMessage(fixtureAddress, startChannel, groupAddress);
                    foreach (ChildKey childKey in itemGroup.ChildKeys)
                    {
                        // In setup mode the group patch is sent once to each child key's device,
                        // and all of them share one setup message.
                        retVal.AddPending(childKey.Device, MessageFactory.CreateMessage_Setup(DeviceProtocolHelpers.ToLinkMessage(childKey), groupSetup));
                    }
                }
                else
                {
                    retVal.AddPending(group, MessageFactory.CreateMessage_DmxPatch(buttonMessage, groupAddress, fixtureAddress, startChannel));
                }

                List<ControlItem> items = itemGroup.Items;
                foreach (Channel channel in items.OfType<Channel>())
                {
                    ISet<MessageHeader> headers = DeviceProtocolHelpers.ExpandGroupMessages(channel);
                    foreach (MessageHeader header in headers)
                    {
                        if (useSetupMessages)
                        {
                            SetupMessage setup = patchManager.CreateSetupMessage(fixtureAddress, startChannel, header);
                            // Setup messages go to the device that owns the channel, while
                            // DmxPatch messages always go to the group being synced.
                            retVal.AddPending(channel.Owner, MessageFactory.CreateMessage_Setup(header, setup));
                        }
                        else
                        {
                            retVal.AddPending(group, MessageFactory.CreateMessage_DmxPatch(buttonMessage, header, fixtureAddress, startChannel));
                        }
                    }
                }
                foreach (AlarmEntry alarm in items.OfType<AlarmEntry>())
                {
                    MessageHeader header = DeviceProtocolHelpers.ToEventMessage(alarm);
                    if (useSetupMessages)
                    {
                        SetupMessage setup = patchManager.CreateSetupMessage(fixtureAddress, startChannel, header);
                        retVal.AddPending(alarm.Device, MessageFactory.CreateMessage_Setup(header, setup));
                    }
                    else
                    {
                        retVal.AddPending(group, MessageFactory.CreateMessage_DmxPatch(buttonMessage, header, fixtureAddress, startChannel));
                    }
                }
            }
            else if (operand.Item.Kind == ControlKind.Channel)
            {
                var channel = operand.Item as Channel;
                ISet<MessageHeader> headers = DeviceProtocolHelpers.ExpandGroupMessages(channel);
                foreach (MessageHeader header in headers)
                {
                    if (useSetupMessages)
                    {
                        SetupMessage setup = patchManager.CreateSetupMessage(fixtureAddress, startChannel, header);
                        retVal.AddPending(channel.Owner, MessageFactory.CreateMessage_Setup(header, setup));
                    }
                    else
                    {
                        retVal.AddPending(group, MessageFactory.CreateMessage_DmxPatch(buttonMessage, header, fixtureAddress, startChannel));
                    }
                }
            }
            else if (operand.Item.Kind == ControlKind.Alarm)
            {
                var alarm = operand.Item as AlarmEntry;
                MessageHeader header = DeviceProtocolHelpers.ToEventMessage(alarm);
                if (useSetupMessages)
                {
                    SetupMessage setup = patchManager.CreateSetupMessage(fixtureAddress, startChannel, header);
                    retVal.AddPending(alarm.Device, MessageFactory.CreateMessage_Setup(header, setup));
                }
                else
                {
                    retVal.AddPending(group, MessageFactory.CreateMessage_DmxPatch(buttonMessage, header, fixtureAddress, startChannel));
                }
            }
            else
            {
                // Any other item kind stops the whole build by throwing, so no partial batch is
                // returned.
                throw new Exception(ResourceStrings.Get(28882));
            }
        }

        // Patch commands are queued to the group only in setup mode, after every operand has been
        // processed.
        if (useSetupMessages)
        {
            retVal.AddPending(group, MessageFactory.CreateMessage_PatchCommands(buttonMessage, patchManager.Commands));
        }
        return retVal;
    }
}
