/*
 * Static helpers that attach devices to a location, build emitters for lamps, copy hardware fields
 * between devices of the same kind, and compose English messages about devices and lamp positions.
 * A new device is associated with a location and optionally linked to a network. A lamp is also
 * given emitters according to its type, with defaults taken either from fixed values or from a
 * group, which then receives them. The message builders join names or sorted positions into
 * phrases with singular or plural wording. SetCurrentState pushes one light content onto a group,
 * all of its descendants and their emitters.
 */
namespace Oblania.Data.Services
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Oblania.Data.Entities;
    using NHibernate;
    using NHibernate.Linq;

    /// <summary>
    /// This class contains and wraps within it all constants that need to be 
    /// used more than once on values of a device.
    /// </summary>
    public class DeviceEntityHelper
    {
        /// <summary>
        /// Only the location association is made here; no emitters or network link are created,
        /// which is what AttachNewLamp and the network overload add on top.
        /// </summary>
        public static void AttachNewDevice(Location location, Device device)
        {
            location.AddAssociation(device);
        }

        /// <summary>
        /// The device is associated with the location first, and then its Network property is set
        /// to the given network.
        /// </summary>
        public static void AttachNewDevice(Location location, Device device, Network network)
        {
            AttachNewDevice(location, device);
            AddDeviceToNetwork(device, network);
        }

        /// <summary>
        /// Uses the location-only AttachEmitters overload, so the new emitters get the fixed
        /// default values and are not added to any group.
        /// </summary>
        public static void AttachNewLamp(Location location, Lamp lamp)
        {
            AttachNewDevice(location, lamp);
            AttachEmitters(lamp, location);
        }

        public static void AttachNewLamp(Location location, Lamp lamp, Network network)
        {
            AttachNewLamp(location, lamp);
            AddDeviceToNetwork(lamp, network);
        }

        /// <summary>
        /// Emitter defaults are copied from the group, and the dimming curve is copied as well. At
        /// the end every emitter on the lamp goes to the group. Lamp types other than White,
        /// ColorTemperature and RGBW get no new emitters, but any emitters the lamp already had are
        /// still added to the group.
        /// </summary>
        public static void AttachEmitters(Lamp lamp, Location location, Group group)
        {
            // White and ColorTemperature lamps receive a single emitter, and its SubChannel is
            // left unset.
            if (lamp.LampType == LampType.White || lamp.LampType == LampType.ColorTemperature)
            {
                for (int i = 0; i < 1; i++)
                {
                    Emitter newEmitter = new Emitter(location)
                    {
                        DefaultChromaticityX = group.DefaultChromaticityX,
                        DefaultChromaticityY = group.DefaultChromaticityY,
                        DefaultIntensity = group.DefaultIntensity,
                        DefaultWhiteSpectrum = group.DefaultWhiteSpectrum,
                        DefaultLightContent = group.DefaultLightContent,
                        DimmingCurve = group.DimmingCurve
                    };
                    // Runs after the object initializer, so the defaults it copies are the group
                    // values just assigned.
                    newEmitter.CopyDefaultContentToCurrentContent();
                    lamp.AddEmitter(newEmitter);
                }
            }
            else if (lamp.LampType == LampType.RGBW)
            {
                // RGBW lamps receive six emitters, with SubChannel numbered 0 through 5.
                for (int i = 0; i < 6; i++)
                {
                    Emitter newEmitter = new Emitter(location)
                    {
                        DefaultChromaticityX = group.DefaultChromaticityX,
                        DefaultChromaticityY = group.DefaultChromaticityY,
                        DefaultIntensity = group.DefaultIntensity,
                        DefaultWhiteSpectrum = group.DefaultWhiteSpectrum,
                        DefaultLightContent = group.DefaultLightContent,
                        DimmingCurve = group.DimmingCurve,
                        SubChannel = i
                    };
                    newEmitter.CopyDefaultContentToCurrentContent();
                    lamp.AddEmitter(newEmitter);
                }
            }
            // Passes the lamp's whole Emitters collection, so the group gets the lamp's earlier
            // emitters too, not only the ones created in this call.
            group.AddEmitters(lamp.Emitters);
        }

        /// <summary>
        /// Has the same shape as the group overload, but the values are fixed: chromaticity from
        /// DefaultContent.DefaultWhite, intensity 100.0 and white spectrum 75.0. No light content
        /// or dimming curve is assigned, and no group is touched.
        /// </summary>
        public static void AttachEmitters(Lamp lamp, Location location)
        {
            if (lamp.LampType == LampType.White || lamp.LampType == LampType.ColorTemperature)
            {
                for (int i = 0; i < 1; i++)
                {
                    Emitter newEmitter = new Emitter(location)
                    {
                        DefaultChromaticityX = DefaultContent.DefaultWhite.X,
                        DefaultChromaticityY = DefaultContent.DefaultWhite.Y,
                        DefaultIntensity = 100.0,
                        DefaultWhiteSpectrum = 75.0
                    };
                    newEmitter.CopyDefaultContentToCurrentContent();
                    lamp.AddEmitter(newEmitter);
                }
            }
            else if (lamp.LampType == LampType.RGBW)
            {
                // Each of the six RGBW emitters (SubChannel 0 to 5) starts with the same fixed
                // defaults.
                for (int i = 0; i < 6; i++)
                {
                    Emitter newEmitter = new Emitter(location)
                    {
                        DefaultChromaticityX = DefaultContent.DefaultWhite.X,
                        DefaultChromaticityY = DefaultContent.DefaultWhite.Y,
                        DefaultIntensity = 100.0,
                        DefaultWhiteSpectrum = 75.0,
                        SubChannel = i
                    };
                    newEmitter.CopyDefaultContentToCurrentContent();
                    lamp.AddEmitter(newEmitter);
                }
            }
        }

        /// <summary>
        /// Each public overload copies the shared Device fields first and then the fields of its
        /// own type. The casts select the private overloads by static type.
        /// </summary>
        public static void CopyHwParams(Lamp source, Lamp destination)
        {
            // The cast to Device makes overload resolution choose the private Device version
            // instead of calling this method again.
            CopyHwParams(source as Device, destination);
            destination.ChipFirmwareVersion = source.ChipFirmwareVersion;
        }

        public static void CopyHwParams(Keypad source, Keypad destination)
        {
            CopyHwParams(source as Device, destination);
            // The ImxVersion and ControllerHwVersion fields are copied only when the source is not
            // X2. For an X2 source, the destination keeps its own values for these two fields.
            if (!source.IsX2)
            { 
                CopyHwParams(source as IImxDevice, destination);
            }
        }

        public static void CopyHwParams(Satellite source, Satellite destination)
        {
            CopyHwParams(source as Device, destination);
            CopyHwParams(source as IImxDevice, destination);
        }

        public static void CopyHwParams(SatelliteCloud source, SatelliteCloud destination)
        {
            CopyHwParams(source as Device, destination);
            CopyHwParams(source as IImxDevice, destination);
            destination.ProvisioningInfo = source.ProvisioningInfo;
        }


        /// <summary>
        /// Only these four hardware fields are overwritten; name, address assignment and other
        /// settings on the destination stay as they were.
        /// </summary>
        private static void CopyHwParams(Device source, Device destination)
        {
            destination.LongAddress = source.LongAddress;
            destination.SerialNumber = source.SerialNumber;
            destination.EmberVersion = source.EmberVersion;
            destination.ComHwVersion = source.ComHwVersion;
        }

        /// <summary>
        /// Works through the interface, so any device type that implements IImxDevice can share
        /// this step.
        /// </summary>
        private static void CopyHwParams(IImxDevice source, IImxDevice destination)
        {
            destination.ImxVersion = source.ImxVersion;
            destination.ControllerHwVersion = source.ControllerHwVersion;
        }

        public static void AddLampToGroup(Lamp lamp, Group group)
        {
            // The lamp's cache is cleared before its Emitters collection is read and handed to the
            // group.
            lamp.ClearCache();
            group.AddEmitters(lamp.Emitters);
        }

        public static void RemoveLampFromGroup(Lamp lamp, Group group)
        {
            // Only the group's emitter set changes here; the lamp keeps its emitters.
            group.RemoveEmitters(lamp.Emitters);
        }

        public static void AddDeviceToNetwork(Device device, Network network)
        {
            device.Network = network;
        }

        public static string StringifyMissingN4s(Location loc, IEnumerable<Device> devices, int maxMentioned)
        {
            string output = "";
            // Compares the number of given devices with the number of SatelliteCloud devices in
            // loc.ProvisionedDevices. When the counts are equal, the single "all hubs" message is
            // returned instead of a list of names. For example, two unavailable hubs out of three
            // give "The following hubs are not available: A and B. Make sure the hubs are powered
            // on…".
            if (devices.Count() != loc.ProvisionedDevices.Count(device => device is SatelliteCloud))
            {
                output = "The following hub";
                // Only a count of exactly one selects "is"; every other count, zero included, gets
                // the plural wording.
                if (devices.Count() == 1)
                {
                    output += " is";
                }
                else
                {
                    output += "s are";
                }
                output += " not available: ";
                // StrlistifyDevices is given 3 here, so at most three names appear before an "and
                // N more" tail.
                output += StrlistifyDevices(devices, 3);
                output += ". Make sure the hub";
                if (devices.Count() == 1)
                {
                    output += " is";
                }
                else
                {
                    output += "s are";
                }
                output += " powered on and connected to the network. Make sure your computer is also on the network.";
            }
            else
            {
                output = "All hubs in this installation are not available. Make sure your computer is on the correct network.";
            }
            return output;
        }

        /// <summary>
        /// Joins device names into an English list: an empty input gives "", one device gives its
        /// name, and two give "A and B". Three or more give a comma list that ends either with
        /// "and" plus the last name, or with "and N more" once maxMentioned is exceeded.
        /// </summary>
        public static string StrlistifyDevices(IEnumerable<Device> devices, int maxMentioned)
        {
            // The input is materialized once, so it is enumerated a single time and can be
            // indexed.
            List<Device> deviceList = devices.ToList();
            if (deviceList.Count() == 0)
            {
                return "";
            }
            else if (deviceList.Count() == 1)
            {
                return deviceList[0].Name;
            }
            else if (deviceList.Count() == 2)
            {
                return deviceList[0].Name + " and " + deviceList[1].Name;
            }
            else
            {
                string output = "";
                // The loop stops before the last element, so that name can follow "and", and it
                // also stops at maxMentioned. With A, B, C and maxMentioned 3, this gives "A, B, "
                // and then "and C".
                for (int i = 0; (i < (deviceList.Count() - 1)) && (i < maxMentioned); ++i)
                {
                    output += deviceList[i].Name + ", ";
                }
                if (deviceList.Count <= maxMentioned)
                {
                    output += "and " + deviceList[deviceList.Count - 1].Name;
                }
                else
                {
                    // With A through E and maxMentioned 3, the loop writes "A, B, C, ", and since
                    // 5 > 3 the result is "A, B, C, and 2 more".
                    output += "and " + (deviceList.Count - maxMentioned) + " more";
                }
                return output;
            }
        }

        /// <summary>
        /// Sorts the positions and phrases them as a single position, as a run "X through Y", or as
        /// a list capped at maxLinearsToReport with an "and N other(s)" tail. An optional satellite
        /// name and "has"/"have" can follow, and the first letter can be capitalized. For example,
        /// {4, 2, 3} gives "linears at positions 2 through 4".
        /// </summary>
        public static string LinearsToPositionString(IEnumerable<int> linears, bool firstLetterUpperCase, int maxLinearsToReport = 5, bool endWithHasHave = false, bool mentionLinears = true, string satName = "")
        {
            string output = "";
            // Ascending order drives both the run check and the listing, so the caller's order
            // does not matter.
            IOrderedEnumerable<int> orderedLinears = linears.OrderBy(linear => linear);
            if (orderedLinears.Count() == 1)
            {
                if (mentionLinears)
                {
                    output += "a linear at position ";
                }
                output += orderedLinears.First();
            }
            else
            {
                if (ContainsAnUnbrokenSequence(orderedLinears))
                {
                    if (mentionLinears)
                    {
                        output += "linears at positions ";
                    }
                    output += orderedLinears.First() + " through " + orderedLinears.Last();
                }
                else
                {
                    if (mentionLinears)
                    {
                        output += "linears at positions ";
                    }
                    // next_position counts the items written so far. The item before the last one
                    // gets " and " and the other items get ", ". Reaching the last item or the cap
                    // stops the loop. For example, {1, 3, 5} gives "1, 3 and 5".
                    int next_position = 0;
                    foreach (int linear in orderedLinears)
                    {
                        next_position++;
                        output += linear;
                        if (next_position == maxLinearsToReport)
                        {
                            break;
                        }
                        if (next_position == (linears.Count() - 1))
                        {
                            output += " and ";
                        }
                        else if (next_position == orderedLinears.Count())
                        {
                            break;
                        }
                        else
                        {
                            output += ", ";
                        }
                    }
                    // With the default cap of 5 and seven items {1,3,5,7,9,11,13}, the loop stops
                    // after "1, 3, 5, 7, 9", and 7 ≥ 7 appends " and 2 others". With exactly six
                    // items, " and 1 other" is appended instead.
                    if (orderedLinears.Count() == (maxLinearsToReport + 1))
                    {
                        output += " and 1 other";
                    }
                    else if (orderedLinears.Count() >= (maxLinearsToReport + 2))
                    {
                        output += " and " + (orderedLinears.Count() - maxLinearsToReport) + " others";
                    }
                }
            }

            // When a satellite name is given, it goes after the positions and before any
            // "has"/"have".
            if (satName != "")
            {
                output = output + " on " + satName;
            }

            if (endWithHasHave)
            {
                if (orderedLinears.Count() == 1)
                {
                    output += " has";
                }
                else
                {
                    output += " have";
                }
            }

            // Only the first character is touched. When firstLetterUpperCase is false, that
            // character is kept as it is and is not lowered.
            char capitalized_first_char = firstLetterUpperCase ? Char.ToUpper(output[0]) : output[0];
            return capitalized_first_char + output.Substring(1);
        }

        public static string LinearsToPositionString(IEnumerable<Lamp> linears, bool firstLetterUpperCase, int maxLinearsToReport = 5, bool endWithHasHave = false, bool mentionLinears = true, string satName = "")
        {
            // Channel is shifted by one, so a lamp on channel 0 is reported as position 1.
            IEnumerable<int> linearPositions = linears.Select(lamp => lamp.Channel + 1);
            return LinearsToPositionString(linearPositions, firstLetterUpperCase, maxLinearsToReport, endWithHasHave, mentionLinears, satName);
        }

        public static void AssignLogical(Location location, Device device)
        {
            // The device takes the next logical address from the location, replacing any address
            // it already had.
            device.LogicalAddress = location.GetNextLogical();
        }

        public static void SetCurrentState(LightContent targetState, Group parentGroup)
        {
            // A null parent group leaves everything unchanged.
            if (parentGroup == null)
            {
                return;
            }

            List<Group> tree = parentGroup.Descendants.ToList();
            // The parent is appended after its descendants, so it is updated last.
            tree.Add(parentGroup);
            foreach (Group member in tree)
            {
                // The check depends only on targetState, so every member of the tree takes the
                // same branch.
                if (ControlIsValidContent(targetState))
                {
                    // Only store dimmingCurve if the content requires it.
                    if (targetState.ContentType == LightContent.ContentTypes.DimmingCurve)
                    {
                        // Each member resolves its curve through its own Location, using the
                        // target content.
                        member.DimmingCurve = member.Location.GetDimmingCurve(targetState);
                    }
                    else
                    {
                        member.DimmingCurve = null;
                    }
                    // Set targetstate
                    member.CurrentLightContent = targetState;
                    member.CurrentIntensity = targetState.Intensity;
                    member.CurrentChromaticityX = targetState.XValue;
                    member.CurrentChromaticityY = targetState.YValue;
                    member.CurrentWhiteSpectrum = targetState.WhiteSpectrum;
                    foreach (Emitter emitter in member.Emitters)
                    {
                        // Emitters take the member's curve, which is null whenever the content is
                        // not of the DimmingCurve type.
                        emitter.DimmingCurve = member.DimmingCurve;
                        emitter.CurrentLightContent = targetState;
                        emitter.CurrentIntensity = targetState.Intensity;
                        emitter.CurrentChromaticityX = targetState.XValue;
                        emitter.CurrentChromaticityY = targetState.YValue;
                        emitter.CurrentWhiteSpectrum = targetState.WhiteSpectrum;
                    }
                }
                else
                {
                    // We cannot store this state as a CurrentLightContent, but we should store
                    // the raw intensity values to send to the engine.
                    member.DimmingCurve = null;
                    // The content reference is cleared on groups and emitters, but intensity,
                    // chromaticity and white spectrum are still copied as raw numbers.
                    member.CurrentLightContent = null;
                    member.CurrentIntensity = targetState.Intensity;
                    member.CurrentChromaticityX = targetState.XValue;
                    member.CurrentChromaticityY = targetState.YValue;
                    member.CurrentWhiteSpectrum = targetState.WhiteSpectrum;
                    foreach (Emitter emitter in member.Emitters)
                    {
                        emitter.CurrentLightContent = null;
                        emitter.CurrentIntensity = targetState.Intensity;
                        emitter.CurrentChromaticityX = targetState.XValue;
                        emitter.CurrentChromaticityY = targetState.YValue;
                        emitter.CurrentWhiteSpectrum = targetState.WhiteSpectrum;
                    }
                }
            }
        }

        /// <summary>
        /// Content is rejected only by its title, "Manual Control" or "Last Published State". Any
        /// other title, including null, counts as valid.
        /// </summary>
        private static bool ControlIsValidContent(LightContent ez)
        {
            if (ez.Title == "Manual Control") return false;
            if (ez.Title == "Last Published State") return false;
            else return true;
        }

        /// <summary>
        /// Helper function to determine whether a list of linears is all contiguous.
        /// </summary>
        /// <param name="fa">Ordered contiguous enumerable.</param>
        /// <returns>Whether the linears include an unbroken sequence.</returns>
        private static bool ContainsAnUnbrokenSequence(IEnumerable<int> fa)
        {
            fa.OrderBy(fb => fb);
            // -1 marks that no item has been seen yet. The first item starts the run, and each
            // later item must be exactly one more than the item before it. For example, 4, 5, 6
            // returns true, while 4, 6 returns false when it reaches 6.
            int prev_item = -1;
            foreach (int item in fa)
            {
                if (prev_item == -1)
                {
                    prev_item = item;
                    continue;
                }
                if ((prev_item + 1) == item)
                {
                    prev_item = item;
                    continue;
                }
                else
                {
                    return false;
                }
            }
            // Empty and single-item inputs reach this line and count as unbroken.
            return true;
        }

    }
}
