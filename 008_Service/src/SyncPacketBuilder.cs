/*
 * Builds the message batch that syncs a device group's control aliases. BuildSyncPacket first
 * queues channel-map messages derived from the aliases' channel layouts. It then merges in status
 * and level messages for the project channels that control those aliases, and commits the pending
 * batch last.
 */
using LampProtocol = EnumCodec;
using Oblania.Controller.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;

public static class SyncPacketBuilder
{
    public static BatchCoordinator BuildSyncPacket(DeviceGroup group)
    {
        BatchCoordinator retVal = new BatchCoordinator();
        // The channel-map messages are queued before the alias values are merged, so they come
        // first in the pending batch.
        retVal.AddPending(group, BuildAliasChannelMessages(group));
        retVal.MergeFrom(AssignAliasValues(group));
        retVal.CommitPending();
        return retVal;
    }

    private static List<DependencyLink> BuildAliasChannelMessages(DeviceGroup group)
    {
        // A set of (alias index, span) tuples, so pairs that compare equal are stored only once.
        var channelSpans = new HashSet<Tuple<ushort, ChannelSpan>>();
        foreach (ControlAlias alias in group.Aliases)
        {
            // Copied to a local because GetChannelLayout takes the channel by ref and may change
            // it. Aliases that get no layout are skipped.
            ushort channel = alias.DmxChannel;
            DmxFixtureTypes fixtureType = alias.FixtureType;
            ushort index = alias.Index;
            ChannelLayout layout = AddressMath.GetChannelLayout(fixtureType, ref channel, LampProtocol.SetLampStateOptions.All);
            if (layout != null)
            {
                var span = new ChannelSpan(layout.FirstChannel, layout.ChannelCount);
                channelSpans.Add(new Tuple<ushort, ChannelSpan>(index, span));
            }
        }
        ChannelValue buttonMessage = DeviceProtocolHelpers.ToButtonMessage(group, false, 65535, 65535);
        return ChannelMapFactory.CreateChannelMapMessages(buttonMessage, channelSpans);
    }

    private static BatchCoordinator AssignAliasValues(DeviceGroup group)
    {
        BatchCoordinator retVal = new BatchCoordinator();

        // For each alias, the search stops at the first channel with a supported profile that
        // lists the alias, in any of the project's device groups including this one. That channel
        // gets a fixture command, plus a level message for the first of its item groups that
        // contains the alias. Aliases that no channel lists add nothing.
        foreach (ControlAlias alias in group.Aliases)
        {
            foreach (DeviceGroup otherGroup in group.Project.DeviceGroups)
            {
                foreach (Channel channel in otherGroup.Channels)
                {
                    if (ProfileCompiler.IsSupportedProfile(channel.Profile, channel.AnalogProfile) && channel.Controls.Contains(alias))
                    {
                        MessageHeader statusMessage = DeviceProtocolHelpers.ToStatusMessage(alias);
                        DeviceGroup owner = alias.Owner;
                        ProfileCompiler.AppendFixtureCommand(retVal, otherGroup, channel, statusMessage, owner);
                        foreach (ItemGroup itemGroup in channel.Groups.Cast<ItemGroup>())
                        {
                            if (itemGroup.Items.Contains(alias))
                            {
                                byte primaryLevel = ProfileCompiler.ToByteScale(channel.GetPrimaryLevel(itemGroup));
                                byte secondaryLevel = ProfileCompiler.ToByteScale(channel.GetSecondaryLevel(itemGroup));
                                // Level messages are queued under the alias's owner group, not
                                // under the group being synced.
                                retVal.AddPending(owner, MessageBuilder.CreateLevelMessage(statusMessage, primaryLevel, secondaryLevel));
                                break;
                            }
                        }
                        // Leaves both the channel and group loops, so later groups are not searched.
                        goto nextAlias;
                    }
                }
            }
        nextAlias:;
        }

        return retVal;
    }
}
