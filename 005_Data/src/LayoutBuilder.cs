/*
 * Static helpers that put devices into a project, fill lamp devices with emitter loads, copy
 * version and label fields between devices of the same kind, apply lighting settings to groups,
 * and build user-facing text from string-table fragments. Lamps get one emitter for Single or
 * Extended kinds and six sub-channelled emitters for Multiple. FillItems copies a lighting group's
 * settings into each emitter and registers the lamp's loads with that group. FillDefaultItems uses
 * fixed values and touches no group. AddBlock and AddStyledBlock add the lamp to the project
 * before its emitters are created and attached.
 */
using System.Collections.Generic;
using System.Linq;

public class LayoutBuilder
{
    /// <summary>
    /// Number of emitters a Multiple lamp receives; their SubChannel values run from 0 to 5.
    /// </summary>
    private const int MultiChannelCount = 6;
    /// <summary>
    /// Single and Extended lamps receive this many emitters, so their emitters keep the default
    /// SubChannel.
    /// </summary>
    private const int SingleChannelCount = 1;

    public static void AddToDocument(Project project, Device device)
    {
        project.AddChild<Device>(device);
    }

    /// <summary>
    /// Adds the device first and then sets its Schedule to the given network.
    /// </summary>
    public static void AddStyled(Project project, Device device, Network2 network)
    {
        AddToDocument(project, device);
        ApplyStyle(device, network);
    }

    /// <summary>
    /// Adds the lamp to the project, then attaches default-valued emitters according to its
    /// LampKind.
    /// </summary>
    public static void AddBlock(Project project, LampDevice lamp)
    {
        AddToDocument(project, lamp);
        FillDefaultItems(lamp, project);
    }

    public static void AddStyledBlock(Project project, LampDevice lamp, Network2 network)
    {
        AddBlock(project, lamp);
        ApplyStyle(lamp, network);
    }

    /// <summary>
    /// Each new emitter copies six settings from the group and calls SaveState before it is
    /// attached. A LampKind outside the three handled values attaches nothing, but the group still
    /// receives whatever loads the lamp already has.
    /// </summary>
    public static void FillItems(LampDevice lamp, Project project, LightingGroup group)
    {
        if (lamp.LampKind == LinkState.Single || lamp.LampKind == LinkState.Extended)
        {
            for (int i = 0; i < SingleChannelCount; i++)
            {
                Emitter emitter = new Emitter(project)
                {
                    MinBrightness = group.MinBrightness,
                    MaxBrightness = group.MaxBrightness,
                    FadeInSeconds = group.FadeInSeconds,
                    PowerOnLevel = group.PowerOnLevel,
                    PowerOnTemperature = group.PowerOnTemperature,
                    Range = group.Range
                };
                emitter.SaveState();
                lamp.AttachLoad(emitter);
            }
        }
        else if (lamp.LampKind == LinkState.Multiple)
        {
            for (int i = 0; i < MultiChannelCount; i++)
            {
                Emitter emitter = new Emitter(project)
                {
                    MinBrightness = group.MinBrightness,
                    MaxBrightness = group.MaxBrightness,
                    FadeInSeconds = group.FadeInSeconds,
                    PowerOnLevel = group.PowerOnLevel,
                    PowerOnTemperature = group.PowerOnTemperature,
                    Range = group.Range
                };
                // Gives each of the six emitters a distinct sub-channel index, 0 through 5, before
                // its state is saved.
                emitter.SubChannel = i;
                emitter.SaveState();
                lamp.AttachLoad(emitter);
            }
        }
        // Passes every connected load, so any loads attached before this call are added to the
        // group along with the new ones.
        group.AddDevices(lamp.ConnectedLoads);
    }

    /// <summary>
    /// Emitters take MinBrightness and MaxBrightness from Defaults.Origin.X and .Y, with a 100
    /// second fade and a power-on level of 75. Range and temperature settings are left unset, and
    /// no group is involved.
    /// </summary>
    public static void FillDefaultItems(LampDevice lamp, Project project)
    {
        if (lamp.LampKind == LinkState.Single || lamp.LampKind == LinkState.Extended)
        {
            for (int i = 0; i < SingleChannelCount; i++)
            {
                Emitter emitter = new Emitter(project)
                {
                    MinBrightness = Defaults.Origin.X,
                    MaxBrightness = Defaults.Origin.Y,
                    FadeInSeconds = 100d,
                    PowerOnLevel = 75d
                };
                emitter.SaveState();
                lamp.AttachLoad(emitter);
            }
            // Returning here keeps the Multiple branch from being tested for single-emitter lamps.
            return;
        }
        if (lamp.LampKind == LinkState.Multiple)
        {
            for (int i = 0; i < MultiChannelCount; i++)
            {
                Emitter emitter = new Emitter(project)
                {
                    MinBrightness = Defaults.Origin.X,
                    MaxBrightness = Defaults.Origin.Y,
                    FadeInSeconds = 100d,
                    PowerOnLevel = 75d
                };
                emitter.SubChannel = i;
                emitter.SaveState();
                lamp.AttachLoad(emitter);
            }
        }
    }

    /// <summary>
    /// Copies the four shared version fields plus ChipVersion. Labels are not copied for lamps.
    /// </summary>
    public static void CopyBlockState(LampDevice source, LampDevice target)
    {
        CopyVersionInfo(source, target);
        target.ChipVersion = source.ChipVersion;
    }

    public static void CopyWrapperState(Keypad source, Keypad target)
    {
        CopyVersionInfo(source, target);
        // An X2 source leaves the target's existing Label and Description in place.
        if (!source.IsX2)
        {
            CopyLabels(source, target);
        }
    }

    public static void CopyFrameState(SatelliteDevice source, SatelliteDevice target)
    {
        CopyVersionInfo(source, target);
        CopyLabels(source, target);
    }

    public static void CopyGroupState(Hub source, Hub target)
    {
        CopyVersionInfo(source, target);
        CopyLabels(source, target);
        // Configuration is assigned after the shared version and label fields.
        target.Configuration = source.Configuration;
    }

    /// <summary>
    /// Clears the lamp's group cache before its loads are added to the group.
    /// </summary>
    public static void RenderBlock(LampDevice lamp, LightingGroup group)
    {
        lamp.InvalidateGroupCache();
        group.AddDevices(lamp.ConnectedLoads);
    }

    /// <summary>
    /// Only the group's membership changes here; the lamp keeps its ConnectedLoads.
    /// </summary>
    public static void RenderBlockCaption(LampDevice lamp, LightingGroup group)
    {
        group.RemoveDevices(lamp.ConnectedLoads);
    }

    public static void ApplyStyle(Device device, Network2 network)
    {
        device.Schedule = network;
    }

    /// <summary>
    /// If the number of missing devices equals the number of Hub devices in the project, returns
    /// one fixed string. Otherwise it joins fragments, choosing a singular or plural fragment twice
    /// from the missing count, and lists at most three names. For example, 2 missing devices in a
    /// project with 3 hubs get the composite message with the plural fragment.
    /// </summary>
    public static string BuildMissingElementsMessage(Project project, IEnumerable<Device> missing, int maxNames)
    {
        string message = "";
        int missingCount = missing.Count();
        HashSet<Device> allDevices = project.AllDevices;
        if (missingCount != allDevices.Count(device => device is Hub))
        {
            message = StringTable.GetString(8194);
            if (missing.Count() == 1)
            {
                message += StringTable.GetString(8240);
            }
            else
            {
                message += StringTable.GetString(8244);
            }
            message += StringTable.GetString(8238);
            message += JoinElementNames(missing, 3);
            message += StringTable.GetString(8671);
            if (missing.Count() == 1)
            {
                message += StringTable.GetString(8240);
            }
            else
            {
                message += StringTable.GetString(8244);
            }
            message += StringTable.GetString(8643);
        }
        else
        {
            message = StringTable.GetString(8617);
        }
        return message;
    }

    /// <summary>
    /// Zero devices give an empty string, one gives its name, and two give both names around one
    /// separator. Longer lists show names up to maxNames, then either the last name or a count of
    /// the rest. With 5 devices and maxNames 3, names 0 to 2 are followed by the remaining count,
    /// 2. With 3 devices and maxNames 3, names 0 and 1 are listed, then name 2.
    /// </summary>
    public static string JoinElementNames(IEnumerable<Device> devices, int maxNames)
    {
        List<Device> list = devices.ToList();
        if (list.Count() == 0)
        {
            return "";
        }
        if (list.Count() == 1)
        {
            return list[0].Name;
        }
        if (list.Count() == 2)
        {
            return list[0].Name + StringTable.GetString(8461) + list[1].Name;
        }
        string names = "";
        for (int i = 0; i < list.Count() - 1 && i < maxNames; i++)
        {
            names = names + list[i].Name + StringTable.GetString(8455);
        }
        if (list.Count <= maxNames)
        {
            names = names + StringTable.GetString(8506) + list[list.Count - 1].Name;
        }
        else
        {
            names = names + StringTable.GetString(8506) + (list.Count - maxNames) + StringTable.GetString(8511);
        }
        return names;
    }

    /// <summary>
    /// Numbers are sorted ascending. A single value gets its own prefix, and a gap-free run is
    /// shown as first and last, so {3,1,2} becomes 1, a range fragment, then 3. Anything else
    /// becomes a truncated list. Duplicates fail the contiguity test and are listed. Empty input
    /// passes IsContiguous and then reaches First(), which throws.
    /// </summary>
    public static string FormatNumberRange(IEnumerable<int> numbers, bool capitalize, int maxListed = 5, bool appendSuffix = false, bool includePrefix = true, string unit = "")
    {
        string result = "";
        IOrderedEnumerable<int> sorted = numbers.OrderBy(number => number);
        if (sorted.Count() == 1)
        {
            if (includePrefix)
            {
                result += StringTable.GetString(8497);
            }
            result = result + sorted.First();
        }
        else if (IsContiguous(sorted))
        {
            if (includePrefix)
            {
                result += StringTable.GetString(11995);
            }
            result = result + sorted.First() + StringTable.GetString(11981) + sorted.Last();
        }
        else
        {
            if (includePrefix)
            {
                result += StringTable.GetString(11995);
            }
            // Tracing {1,3,5}: 1 is followed by separator 8455, 3 by fragment 8461 because listed
            // equals count minus one, and 5 breaks the loop because listed equals the count. Once
            // maxListed values are written, the loop stops right after the last number.
            int listed = 0;
            foreach (int number in sorted)
            {
                listed++;
                result = result + number;
                if (listed == maxListed)
                {
                    break;
                }
                if (listed == numbers.Count() - 1)
                {
                    result += StringTable.GetString(8461);
                }
                else
                {
                    if (listed == sorted.Count())
                    {
                        break;
                    }
                    result += StringTable.GetString(8455);
                }
            }
            // Exactly one value beyond maxListed adds only a fixed fragment. Two or more add the
            // omitted count, so seven values with maxListed 5 append 2.
            if (sorted.Count() == maxListed + 1)
            {
                result += StringTable.GetString(12027);
            }
            else if (sorted.Count() >= maxListed + 2)
            {
                result = result + StringTable.GetString(8461) + (sorted.Count() - maxListed) + StringTable.GetString(12020);
            }
        }
        // The unit follows its own fragment and comes before any suffix.
        if (unit != "")
        {
            result = result + StringTable.GetString(12012) + unit;
        }
        // The suffix fragment is chosen by whether one value or several were formatted.
        if (appendSuffix)
        {
            if (sorted.Count() == 1)
            {
                result += StringTable.GetString(12001);
            }
            else
            {
                result += StringTable.GetString(11930);
            }
        }
        // Only the first character changes case; the rest of the text is kept as built.
        char first = capitalize ? char.ToUpper(result[0]) : result[0];
        return first + result.Substring(1);
    }

    public static string FormatBlockNumbers(IEnumerable<LampDevice> lamps, bool capitalize, int maxListed = 5, bool appendSuffix = false, bool includePrefix = true, string unit = "")
    {
        // Channels are zero-based, so channel 0 is shown as 1.
        IEnumerable<int> numbers = lamps.Select(lamp => lamp.Channel + 1);
        return FormatNumberRange(numbers, capitalize, maxListed, appendSuffix, includePrefix, unit);
    }

    public static void AssignDocumentId(Project project, Device device)
    {
        // The address is whatever ordinal the project hands out next.
        device.LogicalAddress = project.GetNextOrdinal();
    }

    /// <summary>
    /// A null group is ignored. The group's direct children are processed first and the group
    /// itself last, and their emitters receive the same values.
    /// </summary>
    public static void ApplyContextToPages(LightSetting setting, LightingGroup group)
    {
        if (group == null)
        {
            return;
        }
        List<LightingGroup> groups = group.Children.ToList();
        groups.Add(group);
        foreach (LightingGroup current in groups)
        {
            if (HasCustomTitle(setting))
            {
                if (setting.ContentType == LightSetting.ContentKind.Spectrum)
                {
                    // Parent is dereferenced for every entry, including the passed group itself,
                    // whenever this branch runs.
                    current.Range = current.Parent.GetOrCreateDimmingCurve(setting);
                }
                else
                {
                    current.Range = null;
                }
                current.TemperatureCurve = setting;
                current.TemperatureStep = setting.Intensity;
                current.MinTemperature = setting.XValue;
                current.MaxTemperature = setting.YValue;
                current.DimLevel = setting.WhiteSpectrum;
                foreach (Emitter emitter in current.DirectDevices)
                {
                    // Emitters take the Range just set on their group, which may be null.
                    emitter.Range = current.Range;
                    emitter.TemperatureCurve = setting;
                    emitter.TemperatureStep = setting.Intensity;
                    emitter.MinTemperature = setting.XValue;
                    emitter.MaxTemperature = setting.YValue;
                    emitter.DimLevel = setting.WhiteSpectrum;
                }
                continue;
            }
            // Settings with one of the two fixed titles clear the group's Range and curve, but the
            // numeric values are still copied.
            current.Range = null;
            current.TemperatureCurve = null;
            current.TemperatureStep = setting.Intensity;
            current.MinTemperature = setting.XValue;
            current.MaxTemperature = setting.YValue;
            current.DimLevel = setting.WhiteSpectrum;
            foreach (Emitter emitter in current.DirectDevices)
            {
                emitter.TemperatureCurve = null;
                emitter.TemperatureStep = setting.Intensity;
                emitter.MinTemperature = setting.XValue;
                emitter.MaxTemperature = setting.YValue;
                emitter.DimLevel = setting.WhiteSpectrum;
            }
        }
    }

    /// <summary>
    /// True only when the title matches neither of the two fixed string-table entries.
    /// </summary>
    private static bool HasCustomTitle(LightSetting setting)
    {
        return setting.Title != StringTable.GetString(11932) && setting.Title != StringTable.GetString(11919);
    }

    /// <summary>
    /// Each value must be exactly one more than the previous one, so 4,5,6 is true and 4,6 is
    /// false. An empty or one-element sequence returns true.
    /// </summary>
    private static bool IsContiguous(IEnumerable<int> numbers)
    {
        int previous = -1;
        foreach (int number in numbers)
        {
            if (previous == -1)
            {
                previous = number;
            }
            else if (previous + 1 == number)
            {
                previous = number;
            }
            else
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// These four version fields are copied by every Copy…State method.
    /// </summary>
    private static void CopyVersionInfo(Device source, Device target)
    {
        target.FirmwareVersion = source.FirmwareVersion;
        target.HardwareVersion = source.HardwareVersion;
        target.BootloaderVersion = source.BootloaderVersion;
        target.ComHwVersion = source.ComHwVersion;
    }

    /// <summary>
    /// Works on any IVersionedInfo, so keypads, satellites and hubs share this label copy.
    /// </summary>
    private static void CopyLabels(IVersionedInfo source, IVersionedInfo target)
    {
        target.Label = source.Label;
        target.Description = source.Description;
    }
}
