using Oblania.Controller;
using Oblania.Data.Entities;
using System;
using System.Collections.Generic;
using System.Linq;

static class EmitterGroupPlanner
{
    /// <summary>
    /// Plans commands for all emitters below the group.
    /// </summary>
    public static CommandPublisher PlanFromGroup(Group group)
    {
        IEnumerable<Emitter> emitters = group.DescendantEmitters;
        return PlanFromEmitters(emitters);
    }

    /// <summary>
    /// Generates a CommandPublisher object, given Emitters
    /// </summary>
    /// <param name="emitters">Emitters to be engineered</param>
    public static CommandPublisher PlanFromEmitters(IEnumerable<Emitter> emitters)
    {
        CommandPublisher output = new CommandPublisher();
        // The HashSet drops duplicate emitters before they are split per device.
        Dictionary<Device, ISet<Emitter>> deviceAndEmitters = DeviceExtensions.GroupEmittersByDevice(new HashSet<Emitter>(emitters));

        foreach (KeyValuePair<Device, ISet<Emitter>> kvp in deviceAndEmitters)
        {
            //Now time to tackle the issue of channels.

            Dictionary<CurveSettings, ISet<Emitter>> channelsAndEmitters = new Dictionary<CurveSettings, ISet<Emitter>>(); //List of a channel and its emitters.
            //Attempt to add channels to dictionary.
            foreach (Emitter e in kvp.Value)
            {
                // Settings are compared with Matches rather than by key equality, so each emitter
                // joins the first matching channel. The first settings seen become that channel's
                // key.
                CurveSettings channel = DeviceExtensions.ToCurveSettings(e);

                bool foundMatch = false;
                foreach (KeyValuePair<CurveSettings, ISet<Emitter>> kvp2 in channelsAndEmitters)
                {
                    if (channel.Matches(kvp2.Key))
                    {
                        kvp2.Value.Add(e);
                        foundMatch = true;
                        break;
                    }
                }

                if (!foundMatch)
                {
                    channelsAndEmitters.Add(channel, new HashSet<Emitter> { e });
                }

            }

            //Dictionary which holds key: channel and value: list of entities and all lower groups
            Dictionary<CurveSettings, List<ControlTarget>> channelsAndEntities = new Dictionary<CurveSettings, List<ControlTarget>>();

            foreach (KeyValuePair<CurveSettings, ISet<Emitter>> kvp2 in channelsAndEmitters)
            {
                Dictionary<Oblania.Data.Entities.Group, ISet<Oblania.Data.Entities.Emitter>> groupsAndEmitters = DeviceExtensions.GroupEmittersByGroup(kvp2.Value);

                // Check if an entire group is existing in the emitter set
                foreach (Oblania.Data.Entities.Group g in groupsAndEmitters.Keys)
                {
                    // Only groups with more than one emitter on this channel can be addressed as a
                    // whole group.
                    if (groupsAndEmitters[g].Count > 1)
                    {
                        bool includesAllEmittersInGroup = true;

                        foreach (var e in g.Emitters)
                        {
                            // Only the group's members on this device are checked, so members on
                            // other devices never stop the group from being used.
                            if (e.ParentZigBeeDevice.Id == kvp.Key.Id)
                            {
                                if (!kvp2.Value.Contains(e))
                                {
                                    includesAllEmittersInGroup = false;
                                    break;
                                }
                            }
                        }

                        // If so, add to output
                        if (includesAllEmittersInGroup)
                        {
                            CurveSettings channel = kvp2.Key;

                            //Add group to group graph
                            if (channelsAndEntities.ContainsKey(channel))
                            {
                                channelsAndEntities[channel].Add((ControlTarget)DeviceExtensions.CreateGroupAddress(g));
                            }
                            else 
                            { 
                                channelsAndEntities.Add(kvp2.Key, new List<ControlTarget> { (ControlTarget)DeviceExtensions.CreateGroupAddress(g) });
                            }

                            //Remove the group's emitters from the set so they are not added again
                            foreach (Emitter e in groupsAndEmitters[g])
                            {
                                // This removes emitters from the channel's own set, so the ones
                                // left after the loop are exactly those not covered by a group
                                // address.
                                kvp2.Value.Remove(e);
                            }
                        }
                    }
                }

                // Emitters not covered by a whole group are addressed one by one on the same
                // channel.
                if (kvp2.Value.Count > 0)
                {
                    List<ControlTarget> emitterEntities = kvp2.Value.ToList().ConvertAll<ControlTarget>(new Converter<Emitter, ControlTarget>(DeviceExtensions.EmitterControlTarget));
                    //Add emitters to channel
                    CurveSettings channel = kvp2.Key;
                    if (channelsAndEntities.ContainsKey(channel))
                    {
                        channelsAndEntities[channel].AddRange(emitterEntities);
                    }
                    else
                    {
                        channelsAndEntities.Add(kvp2.Key, emitterEntities);
                    }
                }
            }

            //Add the channels and entities to the graph
            Device ddl = kvp.Key;
            // Exactly one message batch is queued per device. It covers all of that device's
            // channels and targets.
            output.Queue(ddl, CpuMessageBuilder.BuildMessages(DeviceExtensions.ToDeviceParams(ddl), channelsAndEntities));
        }



        return output;
    }
}
