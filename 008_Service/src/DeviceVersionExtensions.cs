/*
 * Most public methods here are version gates: each compares a device's main, secondary or
 * bootloader firmware Version against a fixed static threshold, or against a firmware target
 * string stored on the device's parent project. Per-kind checks for hubs (ChildDevice), zones
 * (DeviceGroup), keypads (DeviceItem), remotes (CacheContext) and sensors (ChunkDescriptor) are
 * composed by Device-level dispatchers that switch on DeviceType and cast with `as`. Project-level
 * checks run those dispatchers over project.Devices through private aggregators, which filter by
 * type and skip local devices and, in one case, bridges. Some project checks write back:
 * ProjectSetVersionStrings overwrites all six firmware target strings, and others store results on
 * the project's Compatibility and support properties. CollectDeviceIssues separately turns parsed
 * addresses and hardware revisions into a set of error objects.
 */
using Oblania.Controller;
using Oblania.Data;
using System;
using System.Linq;
using System.Collections.Generic;
using Oblania.Sync;
using DeviceTypes = Oblania.Controller.Controller.DeviceTypes;

/// <summary>
/// Every member is static, and the `this` parameters let callers write hub.HubMeetsV1_7() or
/// project.ProjectSetVersionStrings(); several checks call one another, in places back and forth
/// through a hosted hub's HostDevice chain.
/// </summary>
public static class DeviceVersionExtensions
{
    /// <summary>
    /// Eleven members whose numeric values equal their suffixes, 0 through 10.
    /// </summary>
    public enum DeviceLevel
    {
        Level0 = 0,
        Level1 = 1,
        Level2 = 2,
        Level3 = 3,
        Level4 = 4,
        Level5 = 5,
        Level6 = 6,
        Level7 = 7,
        Level8 = 8,
        Level9 = 9,
        Level10 = 10
    }

    #region [ Private Static Members ]

    /// <summary>
    /// The legacy and regular bootloader minimums hold the same value, 0.50.0, in separate fields.
    /// HubMeetsLegacyRequirements reads the first and HubMeetsBootloaderMinimum reads the second,
    /// so changing one field moves only its own check.
    /// </summary>
    private static Version bootloaderMinimumLegacy = new Version(0, 50, 0);
    private static Version bootloaderMinimum = new Version(0, 50, 0);
    private static Version minimumV1_3 = new Version(1, 3, 0);
    private static Version minimumV1_4 = new Version(1, 4, 0);
    /// <summary>
    /// The six 1.6.0 fields, like the other lettered groups below, are distinct objects that hold
    /// equal values. Each is read by a different set of checks, so changing one field changes only
    /// the checks that read it.
    /// </summary>
    private static Version minimumV1_6A = new Version(1, 6, 0);
    private static Version minimumV1_6B = new Version(1, 6, 0);
    private static Version minimumV1_6C = new Version(1, 6, 0);
    private static Version minimumV1_6D = new Version(1, 6, 0);
    private static Version minimumV1_6E = new Version(1, 6, 0);
    private static Version minimumV1_6F = new Version(1, 6, 0);
    private static Version minimumV1_7A = new Version(1, 7, 0);
    private static Version minimumV1_7B = new Version(1, 7, 0);
    private static Version minimumV1_7C = new Version(1, 7, 0);
    private static Version minimumV1_7D = new Version(1, 7, 0);
    private static Version minimumV1_7E = new Version(1, 7, 0);
    private static Version minimumV1_7F = new Version(1, 7, 0);
    /// <summary>
    /// Exclusive upper bound for HubWithinV1_7To1_9: a hosted hub at 1.8.9 passes, and one at 1.9.0
    /// does not.
    /// </summary>
    private static Version maximumV1_9 = new Version(1, 9, 0);
    private static Version minimumV1_7G = new Version(1, 7, 0);
    private static Version minimumV1_7H = new Version(1, 7, 0);
    private static Version minimumV1_9A = new Version(1, 9, 0);
    private static Version minimumV1_3_1 = new Version(1, 3, 1);
    private static Version minimumV1_9B = new Version(1, 9, 0);
    private static Version minimumV1_9C = new Version(1, 9, 0);
    private static Version minimumV1_2A = new Version(1, 2, 0);
    private static Version minimumV1_2B = new Version(1, 2, 0);
    private static Version minimumV1_9D = new Version(1, 9, 0);
    private static Version minimumV1_9E = new Version(1, 9, 0);
    private static Version minimumV1_9F = new Version(1, 9, 0);
    /// <summary>
    /// Together these four fields form the two half-open windows that HubHasNoConflicts tests:
    /// firmware from 1.7.1 up to but not including 1.12.0, and bootloader from 2.6.0 up to but not
    /// including 3.0.0.
    /// </summary>
    private static Version conflictFirmwareMinimum = new Version(1, 7, 1);
    private static Version conflictFirmwareMaximum = new Version(1, 12, 0);
    private static Version conflictBootloaderMinimum = new Version(2, 6, 0);
    private static Version conflictBootloaderMaximum = new Version(3, 0, 0);
    private static Version minimumV1_10A = new Version(1, 10, 0);
    private static Version minimumV1_10B = new Version(1, 10, 0);
    private static Version minimumV1_12A = new Version(1, 12, 0);
    private static Version minimumV1_10C = new Version(1, 10, 0);
    private static Version minimumV1_10D = new Version(1, 10, 0);
    /// <summary>
    /// Built with two components, so its Build is -1, and System.Version orders it below 1.10.0. A
    /// device that reports a two-part "1.10" passes this threshold but fails any check against
    /// minimumV1_10A.
    /// </summary>
    private static Version minimumV1_10Project = new Version(1, 10);
    private static Version minimumV1_9G = new Version(1, 9, 0);
    private static Version minimumV1_6G = new Version(1, 6, 0);
    private static Version minimumV1_12B = new Version(1, 12, 0);
    private static Version minimumV1_12C = new Version(1, 12, 0);
    private static Version minimumV1_12D = new Version(1, 12, 0);
    private static Version minimumV1_12E = new Version(1, 12, 0);
    /// <summary>
    /// The two extended minimums are compared only against secondary firmware, through the
    /// ExtendedDeviceMeets* methods.
    /// </summary>
    private static Version extendedMinimumV1_10 = new Version(1, 10, 0);
    private static Version extendedMinimumV1_12 = new Version(1, 12, 0);
    private static Version minimumV1_12_2 = new Version(1, 12, 2);
    private static Version minimumV1_10_5 = new Version(1, 10, 5);
    /// <summary>
    /// Compared by ProjectFirstDeviceAtLeastV1_15 against the secondary firmware of the project's
    /// primary device, not its main firmware.
    /// </summary>
    private static Version primaryDeviceMinimum = new Version(1, 15, 0);
    private static Version minimumV1_14A = new Version(1, 14, 0);
    private static Version minimumV1_14B = new Version(1, 14, 0);
    private static Version minimumV1_14C = new Version(1, 14, 0);
    private static Version minimumV1_14D = new Version(1, 14, 0);
    private static Version minimumV1_14E = new Version(1, 14, 0);
    private static Version minimumV1_14F = new Version(1, 14, 0);
    private static Version minimumV1_15 = new Version(1, 15, 0);
    private static Version minimumV1_15B = new Version(1, 15, 0);
    private static Version minimumV1_15C = new Version(1, 15, 0);
    private static Version minimumV1_15_1 = new Version(1, 15, 1);
    private static Version minimumV2_0_1 = new Version(2, 0, 1);
    private static Version minimumV1_16_1 = new Version(1, 16, 1);

    #endregion

    #region [ Public Member Methods ]

    /// <summary>
    /// Project firmware target strings act as a shortcut here. If the target for the hub's kind
    /// (HostedHubFirmwareTarget for hosted hubs, HubFirmwareTarget for all others) parses to 1.15.0
    /// or higher, the hub passes without its firmware being read. For example, target "1.16.0"
    /// passes even a hub reporting 1.2.0. A non-empty target that the Version constructor cannot
    /// parse throws an exception instead.
    /// </summary>
    public static bool HubMeetsMinimumVersion(this ChildDevice hub)
    {
        if (hub.Kind == DeviceKind.Hosted)
        {
            if (DeviceUtils.HasValue(hub.ParentProject.HostedHubFirmwareTarget))
            {
                Version v = new Version(hub.ParentProject.HostedHubFirmwareTarget);
                if (v >= minimumV1_15)
                    return true;
            }
        }
        else if (DeviceUtils.HasValue(hub.ParentProject.HubFirmwareTarget))
        {
            Version v = new Version(hub.ParentProject.HubFirmwareTarget);
            if (v >= minimumV1_15)
                return true;
        }

        // Reached when the relevant target is empty or parses below 1.15.0; the hub's own main
        // firmware must then be at least 1.15.0.
        return HubVersionAtLeast(hub, minimumV1_15);
    }

    /// <summary>
    /// Like the wrappers that follow, this compares only the hub's main firmware through
    /// HubVersionAtLeast; Kind, bootloader and host are not consulted.
    /// </summary>
    public static bool HubMeetsV1_12(this ChildDevice hub)
    {
        return HubVersionAtLeast(hub, minimumV1_12B);
    }

    public static bool HubMeetsV1_6B(this ChildDevice hub)
    {
        return HubVersionAtLeast(hub, minimumV1_6G);
    }

    public static bool HubMeetsV1_7(this ChildDevice hub)
    {
        return HubVersionAtLeast(hub, minimumV1_7E);
    }

    public static bool HubMeetsV2_0_1(this ChildDevice hub)
    {
        return HubVersionAtLeast(hub, minimumV2_0_1);
    }

    /// <summary>
    /// The threshold read here is the 1.7.0 field, so a hub at 1.6.5 returns false.
    /// </summary>
    public static bool HubMeetsV1_6(this ChildDevice hub)
    {
        return HubVersionAtLeast(hub, minimumV1_7D);
    }

    /// <summary>
    /// Unlike HubMeetsMinimumVersion, the project target here becomes the requirement rather than a
    /// shortcut. It replaces the 1.4.0 default whether it is higher or lower. With
    /// HubFirmwareTarget "1.12.0", a standard hub at 1.10.0 fails; with no target set, the same hub
    /// passes against 1.4.0.
    /// </summary>
    public static bool HubMeetsProtocolVersion(this ChildDevice hub)
    {
        Version target = minimumV1_4;
        if (hub.Kind == DeviceKind.Hosted && DeviceUtils.HasValue(hub.ParentProject.HostedHubFirmwareTarget))
            target = new Version(hub.ParentProject.HostedHubFirmwareTarget);
        else if (hub.Kind != DeviceKind.Hosted && DeviceUtils.HasValue(hub.ParentProject.HubFirmwareTarget))
            target = new Version(hub.ParentProject.HubFirmwareTarget);

        return HubVersionAtLeast(hub, target);
    }

    public static bool HubMeetsV1_7B(this ChildDevice hub)
    {
        return HubVersionAtLeast(hub, minimumV1_7A);
    }

    public static bool HubMeetsV1_7C(this ChildDevice hub)
    {
        return HubVersionAtLeast(hub, minimumV1_7B);
    }

    public static bool HubMeetsV1_7D(this ChildDevice hub)
    {
        return HubVersionAtLeast(hub, minimumV1_7C);
    }

    public static bool HubMeetsV1_10(this ChildDevice hub)
    {
        return HubVersionAtLeast(hub, minimumV1_10A);
    }

    public static bool HubMeetsV1_10B(this ChildDevice hub)
    {
        return HubVersionAtLeast(hub, minimumV1_10B);
    }

    public static bool HubMeetsV1_12B(this ChildDevice hub)
    {
        return HubVersionAtLeast(hub, minimumV1_12A);
    }

    public static bool HubMeetsV1_10C(this ChildDevice hub)
    {
        return HubVersionAtLeast(hub, minimumV1_10C);
    }

    public static bool HubMeetsV1_10D(this ChildDevice hub)
    {
        return HubVersionAtLeast(hub, minimumV1_10D);
    }

    public static bool HubMeetsV1_12_2(this ChildDevice hub)
    {
        return HubVersionAtLeast(hub, minimumV1_12_2);
    }

    /// <summary>
    /// A hosted hub needs main firmware of at least 1.2.0, and its HostDevice must also pass
    /// DeviceMeetsV1_2Kind. That method sends a hub host back into this method, so a chain of
    /// hosted hubs is checked link by link until it reaches a host of another kind. Non-hosted hubs
    /// only need 1.6.0 or later.
    /// </summary>
    public static bool HubMeetsV1_2OrV1_14(this ChildDevice hub)
    {
        if (hub.Kind == DeviceKind.Hosted)
            return HubVersionAtLeast(hub, minimumV1_2A) && DeviceMeetsV1_2Kind(hub.HostDevice);

        return HubVersionAtLeast(hub, minimumV1_6E);
    }

    public static bool HubMeetsV1_6C(this ChildDevice hub)
    {
        return HubVersionAtLeast(hub, minimumV1_6F);
    }

    /// <summary>
    /// Returns true only when the hub is not a bridge and both its firmware and its bootloader lie
    /// inside the conflict windows. For example, firmware 1.8.0 with bootloader 2.7.0 gives true,
    /// while firmware 1.12.0 gives false because the maximum is exclusive.
    /// ProjectHubsHaveNoConflicts passes this to AnyStandardHubMatches.
    /// </summary>
    public static bool HubHasNoConflicts(this ChildDevice hub)
    {
        return hub.Kind != DeviceKind.Bridge &&
            (HubVersionAtLeast(hub, conflictFirmwareMinimum) &&
             HubBootloaderAtLeast(hub, conflictBootloaderMinimum) &&
             HubVersionBelow(hub, conflictFirmwareMaximum) &&
             HubBootloaderBelow(hub, conflictBootloaderMaximum));
    }

    public static bool HubMeetsV1_9(this ChildDevice hub)
    {
        return hub.Kind == DeviceKind.Hosted && HubVersionAtLeast(hub, minimumV1_9A);
    }

    /// <summary>
    /// Non-hosted hubs always fail. A hosted hub also needs its host to pass DeviceMeetsV1_9Pair2,
    /// which accepts only hubs (checked again here) and zones. A hosted hub whose host is a remote
    /// or keypad therefore fails.
    /// </summary>
    public static bool HubMeetsV1_9C(this ChildDevice hub)
    {
        return hub.Kind == DeviceKind.Hosted && (HubVersionAtLeast(hub, minimumV1_9C) && DeviceMeetsV1_9Pair2(hub.HostDevice));
    }

    /// <summary>
    /// Both branches require main firmware of at least 1.9.0. Only hosted hubs add the
    /// DeviceMeetsV1_9Pair check on their HostDevice.
    /// </summary>
    public static bool HubMeetsV1_9E(this ChildDevice hub)
    {
        if (hub.Kind == DeviceKind.Hosted)
            return HubVersionAtLeast(hub, minimumV1_9E) && DeviceMeetsV1_9Pair(hub.HostDevice);

        return HubVersionAtLeast(hub, minimumV1_9E);
    }

    /// <summary>
    /// Only hosted hubs get an answer; every other kind throws with a resource string as the
    /// message. IsOutdatedHub calls this for zone members that have a non-null Address, so a
    /// non-hosted member reached there raises this exception out of CollectDeviceIssues.
    /// </summary>
    public static bool HubMeetsV1_2B(this ChildDevice hub)
    {
        if (hub.Kind == DeviceKind.Hosted)
            return HubVersionAtLeast(hub, minimumV1_2B);

        throw new Exception(ResourceStrings.GetString(26612));
    }

    /// <summary>
    /// Half-open range for hosted hubs only: 1.7.0 passes, 1.8.5 passes, and 1.9.0 fails.
    /// GetFirmwareVersion is read twice, once for each bound.
    /// </summary>
    public static bool HubWithinV1_7To1_9(this ChildDevice hub)
    {
        return hub.Kind == DeviceKind.Hosted && (hub.GetFirmwareVersion() >= minimumV1_7F && maximumV1_9 > hub.GetFirmwareVersion());
    }

    public static bool HubMeetsV1_7Min(this ChildDevice hub)
    {
        return hub.Kind == DeviceKind.Hosted && HubVersionAtLeast(hub, minimumV1_7F);
    }

    public static bool HubMeetsV1_9G(this ChildDevice hub)
    {
        return HubVersionAtLeast(hub, minimumV1_9G);
    }

    /// <summary>
    /// The thresholds are asymmetric. A hosted hub only needs 1.2.0 itself, but its host must pass
    /// DeviceMeetsV1_12G. Any other hub needs 1.12.0. DeviceMeetsV1_12G routes a hub host back
    /// here, so host chains are walked recursively.
    /// </summary>
    public static bool HubMeetsV1_12E(this ChildDevice hub)
    {
        if (hub.Kind == DeviceKind.Hosted)
            return HubVersionAtLeast(hub, minimumV1_2A) && DeviceMeetsV1_12G(hub.HostDevice);

        return HubVersionAtLeast(hub, minimumV1_12D);
    }

    /// <summary>
    /// Same structure as HubMeetsV1_12E. Hosted hubs defer to DeviceMeetsV1_12H on their host after
    /// a 1.2.0 check of their own, and other hubs need 1.12.0 from the field minimumV1_12E.
    /// </summary>
    public static bool HubMeetsV1_12F(this ChildDevice hub)
    {
        if (hub.Kind == DeviceKind.Hosted)
            return HubVersionAtLeast(hub, minimumV1_2A) && DeviceMeetsV1_12H(hub.HostDevice);

        return HubVersionAtLeast(hub, minimumV1_12E);
    }

    /// <summary>
    /// Standard hubs split by model flag, bridges need 1.15.0, and hosted hubs always return false.
    /// A standard hub with neither IsEarlyModel nor IsLateModel set also falls through to false.
    /// When both flags are set, the early-model rule wins because it is tested first.
    /// </summary>
    public static bool DeviceSupportsV1_15Features(this ChildDevice hub)
    {
        if (hub.Kind == DeviceKind.Standard)
        {
            if (hub.IsEarlyModel)
            {
                return (hub.GetFirmwareVersion() >= new Version(1, 13, 0) && hub.GetFirmwareVersion() <= new Version(1, 13, 3)) ||
                    hub.GetFirmwareVersion() >= new Version(1, 14, 5);
            }

            if (hub.IsLateModel)
                return hub.GetFirmwareVersion() >= new Version(1, 15, 0);
        }
        else if (hub.Kind == DeviceKind.Bridge)
        {
            return hub.GetFirmwareVersion() >= new Version(1, 15, 0);
        }

        return false;
    }

    /// <summary>
    /// Zone checks come in three strengths. ZoneVersionMeets requires main and secondary firmware,
    /// ZoneSecondaryVersionAtLeast reads only secondary, and ZoneAndMembersMeet also requires every
    /// member hub's main firmware.
    /// </summary>
    public static bool ZoneMeetsV2_0_1(this DeviceGroup zone)
    {
        return ZoneVersionMeets(zone, minimumV2_0_1);
    }

    public static bool ZoneMeetsV1_15_1(this DeviceGroup zone)
    {
        return ZoneSecondaryVersionAtLeast(zone, minimumV1_15_1);
    }

    /// <summary>
    /// Same target shortcut as HubMeetsMinimumVersion, using ZoneFirmwareTarget. A target of 1.15.0
    /// or higher passes the zone outright; otherwise both of the zone's firmware versions must
    /// reach 1.15.0.
    /// </summary>
    public static bool ZoneMeetsMinimumVersion(this DeviceGroup zone)
    {
        if (DeviceUtils.HasValue(zone.ParentProject.ZoneFirmwareTarget))
        {
            Version v = new Version(zone.ParentProject.ZoneFirmwareTarget);
            if (v >= minimumV1_15)
                return true;
        }

        return ZoneVersionMeets(zone, minimumV1_15);
    }

    /// <summary>
    /// Both versions must reach 1.12.0, so a zone reporting main 1.12.0 and secondary 1.11.9 fails.
    /// </summary>
    public static bool ZoneMeetsV1_12(this DeviceGroup zone)
    {
        return ZoneVersionMeets(zone, minimumV1_12B);
    }

    public static bool ZoneMeetsV1_16_1(this DeviceGroup zone)
    {
        return ZoneSecondaryVersionAtLeast(zone, minimumV1_16_1);
    }

    public static bool ZoneMeetsV1_6B(this DeviceGroup zone)
    {
        return ZoneAndMembersMeet(zone, minimumV1_6G);
    }

    public static bool ZoneMeetsV1_7(this DeviceGroup zone)
    {
        return ZoneAndMembersMeet(zone, minimumV1_7E);
    }

    public static bool ZoneMeetsV1_6(this DeviceGroup zone)
    {
        return ZoneAndMembersMeet(zone, minimumV1_7D);
    }

    /// <summary>
    /// Each target defaults to 1.4.0 when unset. The zone's own main and secondary firmware are
    /// checked against ZoneFirmwareTarget. Its member hubs are checked against
    /// HostedHubFirmwareTarget whatever their Kind. For example, zone target "1.12.0" with no
    /// hosted target requires the zone at 1.12.0 and members only at 1.4.0.
    /// </summary>
    public static bool ZoneMeetsVersionRange(this DeviceGroup zone)
    {
        Version zoneTarget = DeviceUtils.HasValue(zone.ParentProject.ZoneFirmwareTarget) ? new Version(zone.ParentProject.ZoneFirmwareTarget) : minimumV1_4;
        Version hubTarget = DeviceUtils.HasValue(zone.ParentProject.HostedHubFirmwareTarget) ? new Version(zone.ParentProject.HostedHubFirmwareTarget) : minimumV1_4;
        return ZoneVersionMeets(zone, zoneTarget) && ZoneMembersMeet(zone, hubTarget);
    }

    /// <summary>
    /// Despite the 1.10 in the name, this reads the 1.6.0 field and also checks the members.
    /// </summary>
    public static bool ZoneMeetsV1_10C(this DeviceGroup zone)
    {
        return ZoneAndMembersMeet(zone, minimumV1_6C);
    }

    public static bool ZoneMeetsV1_6D(this DeviceGroup zone)
    {
        return ZoneVersionMeets(zone, minimumV1_6D);
    }

    public static bool ZoneMeetsV1_7B(this DeviceGroup zone)
    {
        return ZoneAndMembersMeet(zone, minimumV1_7A);
    }

    public static bool ZoneMeetsV1_7C(this DeviceGroup zone)
    {
        return ZoneAndMembersMeet(zone, minimumV1_7B);
    }

    public static bool ZoneMeetsV1_6E(this DeviceGroup zone)
    {
        return ZoneAndMembersMeet(zone, minimumV1_6E);
    }

    public static bool ZoneMeetsV1_9C(this DeviceGroup zone)
    {
        return ZoneAndMembersMeet(zone, minimumV1_9C);
    }

    public static bool ZoneMeetsV1_6F(this DeviceGroup zone)
    {
        return ZoneAndMembersMeet(zone, minimumV1_6F);
    }

    public static bool ZoneMeetsV1_7C2(this DeviceGroup zone)
    {
        return ZoneVersionMeets(zone, minimumV1_7C);
    }

    public static bool ZoneMeetsV1_10(this DeviceGroup zone)
    {
        return ZoneVersionMeets(zone, minimumV1_10A);
    }

    public static bool ZoneMeetsV1_10B(this DeviceGroup zone)
    {
        return ZoneVersionMeets(zone, minimumV1_10B);
    }

    public static bool ZoneMeetsV1_12B(this DeviceGroup zone)
    {
        return ZoneAndMembersMeet(zone, minimumV1_12A);
    }

    public static bool ZoneMeetsV1_10C2(this DeviceGroup zone)
    {
        return ZoneVersionMeets(zone, minimumV1_10C);
    }

    public static bool ZoneMeetsV1_10D(this DeviceGroup zone)
    {
        return ZoneVersionMeets(zone, minimumV1_10D);
    }

    public static bool ZoneMeetsV1_12_2(this DeviceGroup zone)
    {
        return ZoneVersionMeets(zone, minimumV1_12_2);
    }

    /// <summary>
    /// Like the other secondary-only zone checks, this ignores the zone's main firmware and its
    /// members: secondary 1.9.0 with main 1.0.0 passes.
    /// </summary>
    public static bool ZoneMeetsV1_9Flag(this DeviceGroup zone)
    {
        return ZoneSecondaryVersionAtLeast(zone, minimumV1_9A);
    }

    public static bool ZoneMeetsV1_7Flag(this DeviceGroup zone)
    {
        return ZoneSecondaryVersionAtLeast(zone, minimumV1_7H);
    }

    public static bool ZoneMeetsV1_9B(this DeviceGroup zone)
    {
        return ZoneSecondaryVersionAtLeast(zone, minimumV1_9B);
    }

    public static bool ZoneMeetsV1_2(this DeviceGroup zone)
    {
        return ZoneVersionMeets(zone, minimumV1_2A);
    }

    public static bool ZoneMeetsV1_9D(this DeviceGroup zone)
    {
        return ZoneSecondaryVersionAtLeast(zone, minimumV1_9D);
    }

    public static bool ZoneMeetsV1_9E(this DeviceGroup zone)
    {
        return ZoneVersionMeets(zone, minimumV1_9E);
    }

    public static bool ZoneMeetsV1_7E(this DeviceGroup zone)
    {
        return ZoneSecondaryVersionAtLeast(zone, minimumV1_7G);
    }

    public static bool ZoneMeetsV1_9F(this DeviceGroup zone)
    {
        return ZoneVersionMeets(zone, minimumV1_9F);
    }

    public static bool ZoneMeetsV1_9G(this DeviceGroup zone)
    {
        return ZoneAndMembersMeet(zone, minimumV1_9G);
    }

    public static bool ZoneMeetsV1_12E(this DeviceGroup zone)
    {
        return ZoneAndMembersMeet(zone, minimumV1_12D);
    }

    public static bool ZoneMeetsV1_12F(this DeviceGroup zone)
    {
        return ZoneAndMembersMeet(zone, minimumV1_12E);
    }

    /// <summary>
    /// KeypadVersionMeets requires both the main and the secondary firmware to reach the threshold,
    /// here 1.14.0.
    /// </summary>
    public static bool KeypadMeetsV1_14(this DeviceItem keypad)
    {
        return KeypadVersionMeets(keypad, minimumV1_14F);
    }

    public static bool KeypadMeetsV2_0_1(this DeviceItem keypad)
    {
        return KeypadVersionMeets(keypad, minimumV2_0_1);
    }

    /// <summary>
    /// Reads only the keypad's secondary firmware, which must reach 1.16.1; 1.16.0 fails.
    /// </summary>
    public static bool KeypadMeetsV1_16_1(this DeviceItem keypad)
    {
        return KeypadSecondaryVersionAtLeast(keypad, minimumV1_16_1);
    }

    /// <summary>
    /// Same target shortcut as the hub and zone variants, using KeypadFirmwareTarget; without a
    /// qualifying target, both keypad versions must reach 1.15.0.
    /// </summary>
    public static bool KeypadMeetsMinimumVersion(this DeviceItem keypad)
    {
        if (DeviceUtils.HasValue(keypad.ParentProject.KeypadFirmwareTarget))
        {
            Version v = new Version(keypad.ParentProject.KeypadFirmwareTarget);
            if (v >= minimumV1_15)
                return true;
        }

        return KeypadVersionMeets(keypad, minimumV1_15);
    }

    public static bool KeypadMeetsV1_14D(this DeviceItem keypad)
    {
        return KeypadSecondaryVersionAtLeast(keypad, minimumV1_14D);
    }

    public static bool KeypadMeetsV1_14C(this DeviceItem keypad)
    {
        return KeypadSecondaryVersionAtLeast(keypad, minimumV1_14C);
    }

    /// <summary>
    /// The threshold read here is the 1.12.0 field, so a keypad at 1.6.x or 1.11.x fails.
    /// </summary>
    public static bool KeypadMeetsV1_6(this DeviceItem keypad)
    {
        return KeypadVersionMeets(keypad, minimumV1_12B);
    }

    public static bool KeypadMeetsV1_6B(this DeviceItem keypad)
    {
        return KeypadVersionMeets(keypad, minimumV1_6G);
    }

    /// <summary>
    /// The target is a requirement, with 1.4.0 used when KeypadFirmwareTarget is empty; both keypad
    /// versions must meet it.
    /// </summary>
    public static bool KeypadMeetsVersionRange(this DeviceItem keypad)
    {
        Version target = DeviceUtils.HasValue(keypad.ParentProject.KeypadFirmwareTarget) ? new Version(keypad.ParentProject.KeypadFirmwareTarget) : minimumV1_4;
        return KeypadVersionMeets(keypad, target);
    }

    public static bool KeypadMeetsV1_6C(this DeviceItem keypad)
    {
        return KeypadVersionMeets(keypad, minimumV1_7D);
    }

    public static bool KeypadMeetsV1_9G(this DeviceItem keypad)
    {
        return KeypadVersionMeets(keypad, minimumV1_9G);
    }

    public static bool KeypadMeetsV1_7(this DeviceItem keypad)
    {
        return KeypadVersionMeets(keypad, minimumV1_7A);
    }

    public static bool KeypadMeetsV1_7B(this DeviceItem keypad)
    {
        return KeypadVersionMeets(keypad, minimumV1_7B);
    }

    public static bool KeypadMeetsV1_10(this DeviceItem keypad)
    {
        return KeypadVersionMeets(keypad, minimumV1_10A);
    }

    public static bool KeypadMeetsV1_10B(this DeviceItem keypad)
    {
        return KeypadVersionMeets(keypad, minimumV1_10B);
    }

    public static bool KeypadMeetsV1_12B(this DeviceItem keypad)
    {
        return KeypadVersionMeets(keypad, minimumV1_12A);
    }

    public static bool KeypadMeetsV1_10D(this DeviceItem keypad)
    {
        return KeypadVersionMeets(keypad, minimumV1_10D);
    }

    public static bool KeypadMeetsV1_12_2(this DeviceItem keypad)
    {
        return KeypadVersionMeets(keypad, minimumV1_12_2);
    }

    public static bool KeypadMeetsV1_10C(this DeviceItem keypad)
    {
        return KeypadVersionMeets(keypad, minimumV1_10C);
    }

    public static bool KeypadMeetsV1_7C(this DeviceItem keypad)
    {
        return KeypadVersionMeets(keypad, minimumV1_7C);
    }

    public static bool KeypadMeetsV1_12F(this DeviceItem keypad)
    {
        return KeypadVersionMeets(keypad, minimumV1_12D);
    }

    /// <summary>
    /// Returns true for any keypad without reading it; DeviceMeetsV1_12H uses it as the keypad
    /// case.
    /// </summary>
    public static bool KeypadAlwaysSupported(this DeviceItem keypad)
    {
        return true;
    }

    public static bool KeypadMeetsV1_14G(this DeviceItem keypad)
    {
        return KeypadSecondaryVersionAtLeast(keypad, minimumV1_14A);
    }

    public static bool KeypadMeetsV1_14H(this DeviceItem keypad)
    {
        return KeypadSecondaryVersionAtLeast(keypad, minimumV1_14B);
    }

    /// <summary>
    /// RemoteVersionMeets checks secondary firmware only for extended remotes; non-extended remotes
    /// are judged on main firmware alone.
    /// </summary>
    public static bool RemoteMeetsV2_0_1(this CacheContext remote)
    {
        return RemoteVersionMeets(remote, minimumV2_0_1);
    }

    /// <summary>
    /// A RemoteFirmwareTarget of 1.15.0 or higher passes every remote. Otherwise the remote must be
    /// ungrouped (GroupKind.None) with no ParentGroup, and then it passes if it is local or its
    /// firmware reaches 1.15.0. A grouped remote therefore fails without the target shortcut, even
    /// at 2.0.
    /// </summary>
    public static bool RemoteMeetsV1_15OrLocal(this CacheContext remote)
    {
        if (DeviceUtils.HasValue(remote.ParentProject.RemoteFirmwareTarget))
        {
            Version v = new Version(remote.ParentProject.RemoteFirmwareTarget);
            if (v >= minimumV1_15)
                return true;
        }

        return remote.Grouping == GroupKind.None && remote.ParentGroup == null &&
            (remote.IsLocal || RemoteVersionMeets(remote, minimumV1_15));
    }

    /// <summary>
    /// Local remotes pass before any firmware is read; others need 1.12.0 on each version that
    /// RemoteVersionMeets checks.
    /// </summary>
    public static bool RemoteMeetsV1_6(this CacheContext remote)
    {
        return remote.IsLocal || RemoteVersionMeets(remote, minimumV1_12B);
    }

    public static bool RemoteMeetsV1_16_1(this CacheContext remote)
    {
        return RemoteSecondaryVersionAtLeast(remote, minimumV1_16_1);
    }

    /// <summary>
    /// The local short-circuit comes first, so a local remote's firmware values are never
    /// consulted. Otherwise the threshold is the 1.6.0 field minimumV1_6G.
    /// </summary>
    public static bool RemoteMeetsV1_7B(this CacheContext remote)
    {
        if (remote.IsLocal)
            return true;

        return RemoteVersionMeets(remote, minimumV1_6G);
    }

    public static bool RemoteMeetsV1_7D(this CacheContext remote)
    {
        if (remote.IsLocal)
            return true;

        return RemoteVersionMeets(remote, minimumV1_7D);
    }

    public static bool RemoteMeetsV1_6G(this CacheContext remote)
    {
        if (remote.IsLocal)
            return true;

        return RemoteVersionMeets(remote, minimumV1_6B);
    }

    /// <summary>
    /// The target string is parsed before IsLocal is tested, so a malformed RemoteFirmwareTarget
    /// throws even for local remotes. Non-local remotes are compared to the target, or 1.4.0 when
    /// it is unset. Local remotes pass only when the project is in Update mode.
    /// </summary>
    public static bool RemoteMeetsVersionRange(this CacheContext remote)
    {
        Version target = DeviceUtils.HasValue(remote.ParentProject.RemoteFirmwareTarget) ? new Version(remote.ParentProject.RemoteFirmwareTarget) : minimumV1_4;
        if (!remote.IsLocal)
            return RemoteVersionMeets(remote, target);

        if (remote.ParentProject.Mode == ProjectMode.Update)
            return true;

        return false;
    }

    /// <summary>
    /// No local short-circuit here, unlike RemoteMeetsV1_7B, so a local remote is judged on its
    /// firmware like any other.
    /// </summary>
    public static bool RemoteMeetsV1_7(this CacheContext remote)
    {
        return RemoteVersionMeets(remote, minimumV1_7A);
    }

    public static bool RemoteMeetsV1_7C(this CacheContext remote)
    {
        return RemoteVersionMeets(remote, minimumV1_7C);
    }

    public static bool RemoteMeetsV1_10(this CacheContext remote)
    {
        return RemoteVersionMeets(remote, minimumV1_10A);
    }

    public static bool RemoteMeetsV1_10B(this CacheContext remote)
    {
        return RemoteVersionMeets(remote, minimumV1_10B);
    }

    public static bool RemoteMeetsV1_12B(this CacheContext remote)
    {
        return RemoteVersionMeets(remote, minimumV1_12A);
    }

    public static bool RemoteMeetsV1_10C(this CacheContext remote)
    {
        return RemoteVersionMeets(remote, minimumV1_10C);
    }

    public static bool RemoteMeetsV1_10D(this CacheContext remote)
    {
        return RemoteVersionMeets(remote, minimumV1_10D);
    }

    public static bool RemoteMeetsV1_12_2(this CacheContext remote)
    {
        return RemoteVersionMeets(remote, minimumV1_12_2);
    }

    public static bool RemoteMeetsV1_7F(this CacheContext remote)
    {
        return RemoteVersionMeets(remote, minimumV1_7B);
    }

    /// <summary>
    /// IsLocalOnly is tested before IsLocal, so a remote flagged local-only returns true whatever
    /// IsLocal holds. A remote that is local but not local-only returns false. The rest need
    /// secondary firmware of at least 1.3.0.
    /// </summary>
    public static bool RemoteIsLocalOrSupported(this CacheContext remote)
    {
        if (remote.IsLocalOnly)
            return true;

        if (remote.IsLocal)
            return false;

        return RemoteSecondaryVersionAtLeast(remote, minimumV1_3);
    }

    /// <summary>
    /// Evaluated in order: a local remote gives false, and a remote that is not local-only gives
    /// true. A local-only remote gives true only when its main firmware reaches 1.12.0 and its
    /// Flags are not exactly ChunkFlags.Locked. Below 1.12.0 it gives false.
    /// </summary>
    public static bool RemoteIsNotLocalOrChecked(this CacheContext remote)
    {
        if (remote.IsLocal)
            return false;

        if (!remote.IsLocalOnly)
            return true;

        if (RemoteVersionAtLeast(remote, minimumV1_12C))
        {
            if (remote.IsLocalOnly && remote.Flags == ChunkFlags.Locked)
                return false;

            return true;
        }

        return false;
    }

    /// <summary>
    /// Local remotes are rejected outright. Others need 1.12.0 on main firmware, and on secondary
    /// firmware too when extended.
    /// </summary>
    public static bool RemoteMeetsV1_12(this CacheContext remote)
    {
        if (remote.IsLocal)
            return false;

        if (RemoteVersionMeets(remote, minimumV1_12C))
            return true;

        return false;
    }

    /// <summary>
    /// Extended remotes go through RemoteVersionMeets, so both versions must reach 1.9.0.
    /// Non-extended remotes are compared on main firmware only.
    /// </summary>
    public static bool RemoteMeetsV1_9Ext(this CacheContext remote)
    {
        if (remote.IsExtended)
            return RemoteVersionMeets(remote, minimumV1_9E);

        return RemoteVersionAtLeast(remote, minimumV1_9E);
    }

    /// <summary>
    /// Local remotes pass first. Extended remotes then need both versions at 1.9.0 and others main
    /// firmware at 1.9.0.
    /// </summary>
    public static bool RemoteMeetsV1_9Alt(this CacheContext remote)
    {
        if (remote.IsLocal)
            return true;

        if (remote.IsExtended)
            return RemoteVersionMeets(remote, minimumV1_9G);

        return RemoteVersionAtLeast(remote, minimumV1_9G);
    }

    public static bool RemoteMeetsV1_12E(this CacheContext remote)
    {
        if (remote.IsLocal)
            return true;

        if (remote.IsExtended)
            return RemoteVersionMeets(remote, minimumV1_12D);

        return RemoteVersionAtLeast(remote, minimumV1_12D);
    }

    /// <summary>
    /// Local remotes pass, and so does any remote with no PairedDevice, without its firmware being
    /// read. Only paired remotes must have main firmware of at least 1.12.0.
    /// </summary>
    public static bool RemoteMeetsV1_12F(this CacheContext remote)
    {
        if (remote.IsLocal)
            return true;

        return remote.PairedDevice == null || RemoteVersionAtLeast(remote, minimumV1_12D);
    }

    public static bool SensorMeetsV2_0_1(this ChunkDescriptor sensor)
    {
        return SensorVersionAtLeast(sensor, minimumV2_0_1);
    }

    /// <summary>
    /// Target shortcut on SensorFirmwareTarget; without it, only the sensor's main firmware is
    /// compared with 1.15.0.
    /// </summary>
    public static bool SensorMeetsV1_15(this ChunkDescriptor sensor)
    {
        if (DeviceUtils.HasValue(sensor.ParentProject.SensorFirmwareTarget))
        {
            Version v = new Version(sensor.ParentProject.SensorFirmwareTarget);
            if (v >= minimumV1_15)
                return true;
        }

        return SensorVersionAtLeast(sensor, minimumV1_15);
    }

    public static bool SensorMeetsV1_12(this ChunkDescriptor sensor)
    {
        return SensorVersionAtLeast(sensor, minimumV1_12B);
    }

    /// <summary>
    /// The target, or 1.4.0 when empty, is required of the sensor's main firmware; the check has no
    /// secondary component.
    /// </summary>
    public static bool SensorMeetsVersionRange(this ChunkDescriptor sensor)
    {
        Version target = DeviceUtils.HasValue(sensor.ParentProject.SensorFirmwareTarget) ? new Version(sensor.ParentProject.SensorFirmwareTarget) : minimumV1_4;
        return SensorVersionAtLeast(sensor, target);
    }

    public static bool SensorMeetsV1_12E(this ChunkDescriptor sensor)
    {
        return SensorVersionAtLeast(sensor, minimumV1_12D);
    }

    public static bool SensorMeetsV1_12F(this ChunkDescriptor sensor)
    {
        return SensorVersionAtLeast(sensor, minimumV1_12E);
    }

    public static bool SensorMeetsV1_7(this ChunkDescriptor sensor)
    {
        return SensorVersionAtLeast(sensor, minimumV1_7A);
    }

    /// <summary>
    /// Only zones and remotes are versioned here, against 1.6.0 on both versions (for remotes, on
    /// the secondary only when extended); every other DeviceType returns false. Each case assumes
    /// the runtime class matches DeviceType, because a mismatched `as` yields null and the callee
    /// then dereferences it.
    /// </summary>
    public static bool DeviceUsesV1_6Check(this Device device)
    {
        switch (device.DeviceType)
        {
            case DeviceTypes.Zone:
                return ZoneVersionMeets(device as DeviceGroup, minimumV1_6A);
            case DeviceTypes.Remote:
                return RemoteVersionMeets(device as CacheContext, minimumV1_6A);
            default:
                return false;
        }
    }

    public static bool DeviceUsesV1_3_1Check(this Device device)
    {
        switch (device.DeviceType)
        {
            case DeviceTypes.Zone:
                return ZoneVersionMeets(device as DeviceGroup, minimumV1_3_1);
            case DeviceTypes.Remote:
                return RemoteVersionMeets(device as CacheContext, minimumV1_3_1);
            default:
                return false;
        }
    }

    /// <summary>
    /// Any device that is not a local-only CacheContext passes at once. Local-only remotes need
    /// main firmware of at least 1.15.0.
    /// </summary>
    public static bool DeviceMeetsV1_15Unless(this Device device)
    {
        if (!(device is CacheContext) || !(device as CacheContext).IsLocalOnly)
            return true;

        return device.GetFirmwareVersion() >= minimumV1_15C;
    }

    /// <summary>
    /// Hosted hubs fail before their firmware is read. Every other device, whatever its type, needs
    /// main firmware of at least 1.15.0.
    /// </summary>
    public static bool DeviceNotHubOrV1_15(this Device device)
    {
        Version minimum = minimumV1_15B;
        if (device is ChildDevice && (device as ChildDevice).Kind == DeviceKind.Hosted)
            return false;

        return device.GetFirmwareVersion() >= minimum;
    }

    /// <summary>
    /// Hubs need main firmware of at least 1.7.0. Zones need 1.7.0 on both versions and on every
    /// member hub. All other types return false, but ProjectHasNoV1_15Devices passes only hubs and
    /// zones to this method.
    /// </summary>
    public static bool DeviceMeetsV1_12Kind(this Device device)
    {
        switch (device.DeviceType)
        {
            case DeviceTypes.Hub:
                return HubMeetsV1_7(device as ChildDevice);
            case DeviceTypes.Zone:
                return ZoneMeetsV1_7(device as DeviceGroup);
            default:
                return false;
        }
    }

    public static bool DeviceMeetsV2_0_1Kind(this Device device)
    {
        switch (device.DeviceType)
        {
            case DeviceTypes.Hub:
                return HubMeetsV2_0_1(device as ChildDevice);
            case DeviceTypes.Keypad:
                return KeypadMeetsV2_0_1(device as DeviceItem);
            case DeviceTypes.Zone:
                return ZoneMeetsV2_0_1(device as DeviceGroup);
            case DeviceTypes.Remote:
                return RemoteMeetsV2_0_1(device as CacheContext);
            case DeviceTypes.Sensor:
                return SensorMeetsV2_0_1(device as ChunkDescriptor);
            default:
                return false;
        }
    }

    /// <summary>
    /// Each case uses the target-shortcut variant for its kind. So when a project already carries
    /// targets of 1.15.0 or higher, every hub, zone, keypad and sensor passes, and so does every
    /// remote.
    /// </summary>
    public static bool DeviceMeetsV1_15Kind(this Device device)
    {
        switch (device.DeviceType)
        {
            case DeviceTypes.Hub:
                return HubMeetsMinimumVersion(device as ChildDevice);
            case DeviceTypes.Zone:
                return ZoneMeetsMinimumVersion(device as DeviceGroup);
            case DeviceTypes.Remote:
                return RemoteMeetsV1_15OrLocal(device as CacheContext);
            case DeviceTypes.Keypad:
                return KeypadMeetsMinimumVersion(device as DeviceItem);
            case DeviceTypes.Sensor:
                return SensorMeetsV1_15(device as ChunkDescriptor);
            default:
                return false;
        }
    }

    /// <summary>
    /// Sensors pass without any firmware read; bridges and any other unlisted types fail. The
    /// thresholds come from the 1.6.0 fields, except the zone case, which also covers member hubs.
    /// </summary>
    public static bool DeviceMeetsV1_7Kind(this Device device)
    {
        switch (device.DeviceType)
        {
            case DeviceTypes.Hub:
                return HubMeetsV1_6B(device as ChildDevice);
            case DeviceTypes.Zone:
                return ZoneMeetsV1_6B(device as DeviceGroup);
            case DeviceTypes.Remote:
                return RemoteMeetsV1_7B(device as CacheContext);
            case DeviceTypes.Keypad:
                return KeypadMeetsV1_6B(device as DeviceItem);
            case DeviceTypes.Sensor:
                return true;
            default:
                return false;
        }
    }

    public static bool DeviceMeetsV1_6Kind(this Device device)
    {
        switch (device.DeviceType)
        {
            case DeviceTypes.Hub:
                return HubMeetsV1_6(device as ChildDevice);
            case DeviceTypes.Zone:
                return ZoneMeetsV1_6(device as DeviceGroup);
            case DeviceTypes.Remote:
                return RemoteMeetsV1_7D(device as CacheContext);
            case DeviceTypes.Keypad:
                return KeypadMeetsV1_6C(device as DeviceItem);
            case DeviceTypes.Sensor:
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// Every case here treats the project target string for the device's kind as the required
    /// version, falling back to 1.4.0; the zone case additionally checks members against the
    /// hosted-hub target.
    /// </summary>
    public static bool DeviceMeetsProtocolKind(this Device device)
    {
        switch (device.DeviceType)
        {
            case DeviceTypes.Hub:
                return HubMeetsProtocolVersion(device as ChildDevice);
            case DeviceTypes.Zone:
                return ZoneMeetsVersionRange(device as DeviceGroup);
            case DeviceTypes.Remote:
                return RemoteMeetsVersionRange(device as CacheContext);
            case DeviceTypes.Keypad:
                return KeypadMeetsVersionRange(device as DeviceItem);
            case DeviceTypes.Sensor:
                return SensorMeetsVersionRange(device as ChunkDescriptor);
            default:
                return false;
        }
    }

    /// <summary>
    /// Dispatches on runtime type rather than DeviceType. An unpaired CacheContext passes outright.
    /// A DeviceGroup needs itself and its member hubs at 1.14.0. Any other device needs main
    /// firmware at 1.14.0, plus secondary firmware at 1.14.0 when IsExtended.
    /// </summary>
    public static bool DeviceMeetsV1_14Kind(this Device device)
    {
        if (device is CacheContext && (device as CacheContext).PairedDevice == null)
            return true;

        if (device is DeviceGroup)
            return ZoneAndMembersMeet(device as DeviceGroup, minimumV1_14E);

        if (device.GetFirmwareVersion() < minimumV1_14E)
            return false;

        // Assumes every device with IsExtended set is an ExtendedDevice; the `as` cast would yield
        // null otherwise.
        if (device.IsExtended && (device as ExtendedDevice).GetSecondaryFirmwareVersion() < minimumV1_14E)
            return false;

        return true;
    }

    public static bool DeviceMeetsV1_12Upgrade(this Device device)
    {
        switch (device.DeviceType)
        {
            case DeviceTypes.Hub:
                return HubMeetsV1_12(device as ChildDevice);
            case DeviceTypes.Zone:
                return ZoneMeetsV1_12(device as DeviceGroup);
            case DeviceTypes.Remote:
                return RemoteMeetsV1_6(device as CacheContext);
            case DeviceTypes.Keypad:
                return KeypadMeetsV1_6(device as DeviceItem);
            case DeviceTypes.Sensor:
                return SensorMeetsV1_12(device as ChunkDescriptor);
            default:
                return false;
        }
    }

    /// <summary>
    /// Despite the 1.10 in its name, this compares only secondary firmware, against 1.16.1, for
    /// zones, remotes and keypads; hubs, sensors and other types return false.
    /// </summary>
    public static bool DeviceMeetsV1_10Kind(this Device device)
    {
        switch (device.DeviceType)
        {
            case DeviceTypes.Zone:
                return ZoneMeetsV1_16_1(device as DeviceGroup);
            case DeviceTypes.Remote:
                return RemoteMeetsV1_16_1(device as CacheContext);
            case DeviceTypes.Keypad:
                return KeypadMeetsV1_16_1(device as DeviceItem);
            default:
                return false;
        }
    }

    /// <summary>
    /// The threshold reached through ZoneMeetsV1_10C is the 1.6.0 field, applied to the zone and
    /// its member hubs; non-zone devices fail.
    /// </summary>
    public static bool ZoneMeetsV1_7Pair(this Device device)
    {
        DeviceTypes type = device.DeviceType;
        return type == DeviceTypes.Zone && ZoneMeetsV1_10C(device as DeviceGroup);
    }

    public static bool ZoneMeetsV1_12Pair(this Device device)
    {
        DeviceTypes type = device.DeviceType;
        return type == DeviceTypes.Zone && ZoneMeetsV1_6D(device as DeviceGroup);
    }

    /// <summary>
    /// Every listed kind is compared with the 1.7.0 field minimumV1_7A. Sensors are also versioned
    /// here, unlike in several neighbouring dispatchers where they pass unconditionally.
    /// </summary>
    public static bool DeviceMeetsV1_9Kind(this Device device)
    {
        switch (device.DeviceType)
        {
            case DeviceTypes.Hub:
                return HubMeetsV1_7B(device as ChildDevice);
            case DeviceTypes.Zone:
                return ZoneMeetsV1_7B(device as DeviceGroup);
            case DeviceTypes.Remote:
                return RemoteMeetsV1_7(device as CacheContext);
            case DeviceTypes.Keypad:
                return KeypadMeetsV1_7(device as DeviceItem);
            case DeviceTypes.Sensor:
                return SensorMeetsV1_7(device as ChunkDescriptor);
            default:
                return false;
        }
    }

    public static bool DeviceMeetsV1_10Extended(this Device device)
    {
        switch (device.DeviceType)
        {
            case DeviceTypes.Hub:
                return HubMeetsV1_10B(device as ChildDevice);
            case DeviceTypes.Zone:
                return ZoneMeetsV1_10B(device as DeviceGroup);
            case DeviceTypes.Remote:
                return RemoteMeetsV1_10B(device as CacheContext);
            case DeviceTypes.Keypad:
                return KeypadMeetsV1_10B(device as DeviceItem);
            default:
                return false;
        }
    }

    public static bool DeviceMeetsV1_12Extended(this Device device)
    {
        switch (device.DeviceType)
        {
            case DeviceTypes.Hub:
                return HubMeetsV1_12B(device as ChildDevice);
            case DeviceTypes.Zone:
                return ZoneMeetsV1_12B(device as DeviceGroup);
            case DeviceTypes.Remote:
                return RemoteMeetsV1_12B(device as CacheContext);
            case DeviceTypes.Keypad:
                return KeypadMeetsV1_12B(device as DeviceItem);
            default:
                return false;
        }
    }

    public static bool DeviceMeetsV1_9Upgrade(this Device device)
    {
        switch (device.DeviceType)
        {
            case DeviceTypes.Hub:
                return HubMeetsV1_10C(device as ChildDevice);
            case DeviceTypes.Zone:
                return ZoneMeetsV1_10C2(device as DeviceGroup);
            case DeviceTypes.Remote:
                return RemoteMeetsV1_10C(device as CacheContext);
            case DeviceTypes.Keypad:
                return KeypadMeetsV1_10C(device as DeviceItem);
            default:
                return false;
        }
    }

    public static bool DeviceMeetsV1_10Alt(this Device device)
    {
        switch (device.DeviceType)
        {
            case DeviceTypes.Hub:
                return HubMeetsV1_10D(device as ChildDevice);
            case DeviceTypes.Zone:
                return ZoneMeetsV1_10D(device as DeviceGroup);
            case DeviceTypes.Remote:
                return RemoteMeetsV1_10D(device as CacheContext);
            case DeviceTypes.Keypad:
                return KeypadMeetsV1_10D(device as DeviceItem);
            default:
                return false;
        }
    }

    public static bool DeviceMeetsV1_12Alt(this Device device)
    {
        switch (device.DeviceType)
        {
            case DeviceTypes.Hub:
                return HubMeetsV1_7C(device as ChildDevice);
            case DeviceTypes.Zone:
                return ZoneMeetsV1_7C(device as DeviceGroup);
            case DeviceTypes.Remote:
                return RemoteMeetsV1_7F(device as CacheContext);
            case DeviceTypes.Keypad:
                return KeypadMeetsV1_7B(device as DeviceItem);
            case DeviceTypes.Sensor:
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// The sensor case calls SensorVersionAtLeast directly with 1.10.0, because no sensor-specific
    /// wrapper exists for this threshold.
    /// </summary>
    public static bool DeviceMeetsV1_12Kind2(this Device device)
    {
        switch (device.DeviceType)
        {
            case DeviceTypes.Hub:
                return HubMeetsV1_10(device as ChildDevice);
            case DeviceTypes.Zone:
                return ZoneMeetsV1_10(device as DeviceGroup);
            case DeviceTypes.Remote:
                return RemoteMeetsV1_10(device as CacheContext);
            case DeviceTypes.Keypad:
                return KeypadMeetsV1_10(device as DeviceItem);
            case DeviceTypes.Sensor:
                return SensorVersionAtLeast(device as ChunkDescriptor, minimumV1_10A);
            default:
                return false;
        }
    }

    public static bool DeviceMeetsV1_7Alt(this Device device)
    {
        switch (device.DeviceType)
        {
            case DeviceTypes.Hub:
                return HubMeetsV1_7D(device as ChildDevice);
            case DeviceTypes.Zone:
                return ZoneMeetsV1_7C2(device as DeviceGroup);
            case DeviceTypes.Remote:
                return RemoteMeetsV1_7C(device as CacheContext);
            case DeviceTypes.Keypad:
                return KeypadMeetsV1_7C(device as DeviceItem);
            case DeviceTypes.Sensor:
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// Remotes fall to the default and fail, while sensors and keypads pass without a firmware
    /// read. The hub case can recurse through HubMeetsV1_2OrV1_14 into the hub's HostDevice.
    /// </summary>
    public static bool DeviceMeetsV1_2Kind(this Device device)
    {
        switch (device.DeviceType)
        {
            case DeviceTypes.Hub:
                return HubMeetsV1_2OrV1_14(device as ChildDevice);
            case DeviceTypes.Zone:
                return ZoneMeetsV1_6E(device as DeviceGroup);
            case DeviceTypes.Sensor:
                return true;
            case DeviceTypes.Keypad:
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// Unlike the other dispatchers, the default here is true, so only hubs and zones can fail this
    /// check.
    /// </summary>
    public static bool DeviceMeetsV1_6Alt(this Device device)
    {
        switch (device.DeviceType)
        {
            case DeviceTypes.Hub:
                return HubMeetsV1_6C(device as ChildDevice);
            case DeviceTypes.Zone:
                return ZoneMeetsV1_6F(device as DeviceGroup);
            default:
                return true;
        }
    }

    public static bool RemoteLocalOnlyCheck(this Device device)
    {
        DeviceTypes type = device.DeviceType;
        return type == DeviceTypes.Remote && RemoteIsLocalOrSupported(device as CacheContext);
    }

    /// <summary>
    /// HubMeetsV1_2Host calls back into this method with the hub's HostDevice, so host chains of
    /// hubs are walked recursively; only a zone or a non-hosted hub ends the chain with a firmware
    /// comparison.
    /// </summary>
    public static bool DeviceMeetsV1_2Pair(this Device device)
    {
        switch (device.DeviceType)
        {
            case DeviceTypes.Zone:
                return ZoneMeetsV1_2(device as DeviceGroup);
            case DeviceTypes.Hub:
                return HubMeetsV1_2Host(device as ChildDevice);
            default:
                return false;
        }
    }

    public static bool ZoneMeetsV1_9Pair(this Device device)
    {
        DeviceTypes type = device.DeviceType;
        return type == DeviceTypes.Zone && ZoneMeetsV1_9D(device as DeviceGroup);
    }

    /// <summary>
    /// Sensors pass and keypads fail by default. The hub case may recurse into the hub's HostDevice
    /// through HubMeetsV1_9E.
    /// </summary>
    public static bool DeviceMeetsV1_9Pair(this Device device)
    {
        switch (device.DeviceType)
        {
            case DeviceTypes.Hub:
                return HubMeetsV1_9E(device as ChildDevice);
            case DeviceTypes.Zone:
                return ZoneMeetsV1_9E(device as DeviceGroup);
            case DeviceTypes.Remote:
                return RemoteMeetsV1_9Ext(device as CacheContext);
            case DeviceTypes.Sensor:
                return true;
            default:
                return false;
        }
    }

    public static bool DeviceMeetsV1_12Pair(this Device device)
    {
        switch (device.DeviceType)
        {
            case DeviceTypes.Hub:
                return HubMeetsV1_9G(device as ChildDevice);
            case DeviceTypes.Zone:
                return ZoneMeetsV1_9G(device as DeviceGroup);
            case DeviceTypes.Remote:
                return RemoteMeetsV1_9Alt(device as CacheContext);
            case DeviceTypes.Keypad:
                return KeypadMeetsV1_9G(device as DeviceItem);
            case DeviceTypes.Sensor:
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// Every listed case compares with 1.12.0, except a hosted hub: that needs only 1.2.0 itself
    /// and then requires its HostDevice to pass this dispatcher again.
    /// </summary>
    public static bool DeviceMeetsV1_12G(this Device device)
    {
        switch (device.DeviceType)
        {
            case DeviceTypes.Hub:
                return HubMeetsV1_12E(device as ChildDevice);
            case DeviceTypes.Zone:
                return ZoneMeetsV1_12E(device as DeviceGroup);
            case DeviceTypes.Remote:
                return RemoteMeetsV1_12E(device as CacheContext);
            case DeviceTypes.Keypad:
                return KeypadMeetsV1_12F(device as DeviceItem);
            case DeviceTypes.Sensor:
                return SensorMeetsV1_12E(device as ChunkDescriptor);
            default:
                return false;
        }
    }

    /// <summary>
    /// The keypad case always passes, and a remote with no PairedDevice passes too. Hosted hubs
    /// recurse into their host, as in DeviceMeetsV1_12G.
    /// </summary>
    public static bool DeviceMeetsV1_12H(this Device device)
    {
        switch (device.DeviceType)
        {
            case DeviceTypes.Hub:
                return HubMeetsV1_12F(device as ChildDevice);
            case DeviceTypes.Zone:
                return ZoneMeetsV1_12F(device as DeviceGroup);
            case DeviceTypes.Remote:
                return RemoteMeetsV1_12F(device as CacheContext);
            case DeviceTypes.Keypad:
                return KeypadAlwaysSupported(device as DeviceItem);
            case DeviceTypes.Sensor:
                return SensorMeetsV1_12F(device as ChunkDescriptor);
            default:
                return false;
        }
    }

    public static bool DeviceMeetsV1_9Pair2(this Device device)
    {
        switch (device.DeviceType)
        {
            case DeviceTypes.Hub:
                return HubMeetsV1_9C(device as ChildDevice);
            case DeviceTypes.Zone:
                return ZoneMeetsV1_9C(device as DeviceGroup);
            default:
                return false;
        }
    }

    /// <summary>
    /// Non-extended devices fail before any version is read. Extended zones, remotes and keypads
    /// are then judged on secondary firmware alone, so main firmware is irrelevant.
    /// </summary>
    public static bool ExtendedDeviceMeetsV1_10(this Device device)
    {
        if (!device.IsExtended)
            return false;

        switch (device.DeviceType)
        {
            case DeviceTypes.Zone:
                return ZoneSecondaryVersionAtLeast(device as DeviceGroup, extendedMinimumV1_10);
            case DeviceTypes.Remote:
                return RemoteSecondaryVersionAtLeast(device as CacheContext, extendedMinimumV1_10);
            case DeviceTypes.Keypad:
                return KeypadSecondaryVersionAtLeast(device as DeviceItem, extendedMinimumV1_10);
            default:
                return false;
        }
    }

    public static bool ExtendedDeviceMeetsV1_12(this Device device)
    {
        if (!device.IsExtended)
            return false;

        switch (device.DeviceType)
        {
            case DeviceTypes.Zone:
                return ZoneSecondaryVersionAtLeast(device as DeviceGroup, extendedMinimumV1_12);
            case DeviceTypes.Remote:
                return RemoteSecondaryVersionAtLeast(device as CacheContext, extendedMinimumV1_12);
            case DeviceTypes.Keypad:
                return KeypadSecondaryVersionAtLeast(device as DeviceItem, extendedMinimumV1_12);
            default:
                return false;
        }
    }

    /// <summary>
    /// Primary addresses are compared first. Extended addresses are compared only when both runtime
    /// objects are ExtendedDevice; this uses the type test rather than the IsExtended flag.
    /// </summary>
    public static bool SameDeviceOrAddress(this Device first, Device second)
    {
        if (DeviceUtils.AddressesEqual(first.Address, second.Address))
            return true;

        if (first is ExtendedDevice && second is ExtendedDevice &&
            DeviceUtils.AddressesEqual(((ExtendedDevice)first).ExtendedAddress, ((ExtendedDevice)second).ExtendedAddress))
            return true;

        return false;
    }

    /// <summary>
    /// Builds a fresh set on each call from up to four independent tests: an extended-address
    /// firmware test, two hub hardware tests and a zone member test. The caller receives the set
    /// and nothing on the device is changed.
    /// </summary>
    public static HashSet<ErrorInfo> CollectDeviceIssues(this Device device)
    {
        HashSet<ErrorInfo> issues = new HashSet<ErrorInfo>();
        DeviceAddress extendedAddress = null;
        if (device.IsExtended)
            extendedAddress = DeviceUtils.ParseAddress((device as ExtendedDevice).ExtendedAddress);

        // extendedAddress stays null for non-extended devices, so this one test covers both them
        // and any address that ParseAddress returns as null.
        if (extendedAddress != null)
        {
            // The comparison address has segments 1, 2 and 1; when DeviceUtils.IsLower reports the
            // extended address below it, an OutdatedFirmwareError is added.
            DeviceAddress minimum = new DeviceAddress();
            minimum.Segment1 = 1;
            minimum.Segment2 = 2;
            minimum.Segment3 = 1;
            if (DeviceUtils.IsLower(extendedAddress, minimum))
                issues.Add(new OutdatedFirmwareError<Device>(device, ""));
        }

        if (device is ChildDevice)
        {
            ChildDevice hub = device as ChildDevice;
            if (DeviceUtils.ParseAddress(hub.ModuleAddress).Segment1 == 1)
                issues.Add(new OutdatedHardwareError<ChildDevice>(hub, ""));

            // int.TryParse leaves revision at 0 when HardwareRevision is empty, null or
            // non-numeric, so those hubs skip the next test.
            int revision;
            int.TryParse(hub.HardwareRevision, out revision);
            if (revision == 1)
            {
                DeviceAddress address = DeviceUtils.ParseAddress(hub.Address);
                // For a revision-1 hub, a primary address of 1.5.x adds an OutdatedHardwareError,
                // while 1.6.x or 2.0.x adds none. This is a second hardware error besides the
                // module-address test above.
                if (address.Segment1 == 1 && address.Segment2 < 6)
                    issues.Add(new OutdatedHardwareError<ChildDevice>(hub, ""));
            }
        }

        if (device is DeviceGroup)
        {
            // Any stops at the first member for which IsOutdatedHub returns true, so a zone gets
            // at most one OutdatedZoneError.
            if ((device as DeviceGroup).Members.Any(IsOutdatedHub))
                issues.Add(new OutdatedZoneError(device as DeviceGroup, ""));
        }

        return issues;
    }

    /// <summary>
    /// Only Update mode is tested; every other mode returns true. Selected hubs need main firmware
    /// of at least the two-part 1.10, and selected zones need secondary firmware of at least 1.10.
    /// The loops snapshot project.Hubs and project.Zones with ToArray and return false at the first
    /// failure.
    /// </summary>
    public static bool ProjectPassesV1_10Check(this Project project)
    {
        if (project.Mode == ProjectMode.Update)
        {
            foreach (ChildDevice hub in project.Hubs.Where(h => h.IsSelected).ToArray())
            {
                if (!HubVersionAtLeast(hub, minimumV1_10Project))
                    return false;
            }

            foreach (DeviceGroup zone in project.Zones.Where(z => z.IsSelected).ToArray())
            {
                if (!ZoneSecondaryVersionAtLeast(zone, minimumV1_10Project))
                    return false;
            }
        }

        return true;
    }

    /// <summary>
    /// NoHubOrZoneFails passes only hubs and zones, so this is true when hubs are at 1.7.0 and
    /// zones with their members are at 1.7.0; an empty project gives true.
    /// </summary>
    public static bool ProjectHasNoV1_15Devices(this Project project)
    {
        return NoHubOrZoneFails(project, DeviceMeetsV1_12Kind);
    }

    /// <summary>
    /// NoDeviceFails skips bridges and local devices, so only non-local devices must pass
    /// DeviceMeetsV1_14Kind.
    /// </summary>
    public static bool ProjectHasNoV1_6Devices(this Project project)
    {
        return NoDeviceFails(project, DeviceMeetsV1_14Kind);
    }

    public static bool ProjectHasNoV1_7Devices(this Project project)
    {
        return NoDeviceFails(project, DeviceMeetsProtocolKind);
    }

    public static bool ProjectHasNoV1_12Devices(this Project project)
    {
        return NoDeviceFails(project, DeviceMeetsV1_12Upgrade);
    }

    public static bool ProjectHasNoV1_10Devices(this Project project)
    {
        return NoDeviceFails(project, DeviceMeetsV1_7Kind);
    }

    public static bool ProjectHasNoV1_15Legacy(this Project project)
    {
        return NoHubOrZoneFails(project, DeviceMeetsV1_6Alt);
    }

    public static bool ProjectHasNoV1_14Devices(this Project project)
    {
        return NoDeviceFails(project, DeviceMeetsV1_9Kind);
    }

    public static bool ProjectHasNoV1_9Devices(this Project project)
    {
        return NoDeviceFails(project, DeviceMeetsV1_12Alt);
    }

    public static bool ProjectHasNoV1_2Devices(this Project project)
    {
        return NoDeviceFails(project, DeviceMeetsV1_12Kind2);
    }

    public static bool ProjectHasNoV1_10Zones(this Project project)
    {
        return NoZoneFails(project, ZoneMeetsV1_10B);
    }

    /// <summary>
    /// Only a Blocked state short-circuits; it returns false and leaves the state in place.
    /// Otherwise the check is recomputed on every call and overwrites Compatibility with Compatible
    /// or Incompatible.
    /// </summary>
    public static bool ProjectCompatibilityCached(this Project project)
    {
        if (project.Compatibility == CompatibilityState.Blocked)
            return false;

        bool compatible = NoDeviceFails(project, DeviceMeetsV1_7Alt);
        project.Compatibility = compatible ? CompatibilityState.Compatible : CompatibilityState.Incompatible;
        return compatible;
    }

    public static bool ProjectHubsPassHubCheck(this Project project)
    {
        return NoHubFails(project, HubMeetsBootloaderMinimum);
    }

    public static bool ProjectHubsPassLegacyCheck(this Project project)
    {
        return NoHubFails(project, HubMeetsLegacyRequirements);
    }

    public static bool ProjectRemotesPassCheck(this Project project)
    {
        return NoRemoteFails(project, RemoteMeetsV1_6G);
    }

    public static bool ProjectHasNoV1_12Kinds(this Project project)
    {
        return NoDeviceFails(project, DeviceMeetsV2_0_1Kind);
    }

    public static bool ProjectSetVersionStrings(this Project project)
    {
        // DeviceMeetsV1_15Kind reads the current target strings, so targets already at 1.15.0 or
        // higher let every hub, zone, keypad, remote and sensor pass this evaluation.
        bool supported = NoDeviceFails(project, DeviceMeetsV1_15Kind);
        if (supported)
        {
            // Version.ToString on a three-part version yields "1.15.0". After this write, the
            // target-shortcut checks pass every device without reading firmware, and the
            // VersionRange checks require 1.15.0.
            string target = minimumV1_15.ToString();
            project.KeypadFirmwareTarget = target;
            project.RemoteFirmwareTarget = target;
            project.HubFirmwareTarget = target;
            project.HostedHubFirmwareTarget = target;
            project.ZoneFirmwareTarget = target;
            project.SensorFirmwareTarget = target;
        }

        return supported;
    }

    /// <summary>
    /// NoRemoteOrZoneFails passes only non-local CacheContexts and DeviceGroups, and
    /// DeviceUsesV1_6Check answers for them through their DeviceType.
    /// </summary>
    public static bool ProjectHasNoUnknownDevices(this Project project)
    {
        return NoRemoteOrZoneFails(project, DeviceUsesV1_6Check);
    }

    public static bool ProjectHasNoV1_9Kinds(this Project project)
    {
        return NoDeviceFails(project, DeviceMeetsV1_6Kind);
    }

    public static bool ProjectHasNoV1_6Extended(this Project project)
    {
        return NoRemoteOrZoneFails(project, DeviceUsesV1_3_1Check);
    }

    public static bool ProjectZonesPassV1_9Check(this Project project)
    {
        return NoZoneFails(project, ZoneMeetsV1_7Flag);
    }

    public static bool ProjectZonesPassV1_7Check(this Project project)
    {
        return NoZoneFails(project, ZoneMeetsV1_9B);
    }

    public static bool ProjectHasNoV1_9Alt(this Project project)
    {
        return NoDeviceFails(project, DeviceMeetsV1_12Pair);
    }

    /// <summary>
    /// This method assigns V1_12Supported but never V1_12Checked, so the stored value is reused
    /// only once something else sets V1_12Checked. The device scan runs before GetPrimaryDevice
    /// because of &amp;&amp; ordering, and a project without a primary device is unsupported.
    /// </summary>
    public static bool ProjectCachedV1_12Check(this Project project)
    {
        if (!project.V1_12Checked)
            project.V1_12Supported = NoDeviceFails(project, DeviceMeetsV1_12G) && project.GetPrimaryDevice() != null;

        return project.V1_12Supported;
    }

    public static bool ProjectHasNoV1_12Pair(this Project project)
    {
        return NoDeviceFails(project, DeviceMeetsV1_12H);
    }

    public static bool ProjectHubsHaveNoConflicts(this Project project)
    {
        return AnyStandardHubMatches(project, HubHasNoConflicts);
    }

    /// <summary>
    /// Same caching shape as ProjectCachedV1_12Check. Only hubs and zones are scanned, and each
    /// must reach 1.12.0; zones additionally need member hubs at that version.
    /// </summary>
    public static bool ProjectCachedV1_9Check(this Project project)
    {
        if (!project.V1_9Checked)
            project.V1_9Supported = NoHubOrZoneFails(project, DeviceMeetsV1_12Extended);

        return project.V1_9Supported;
    }

    public static bool ProjectHasNoV1_9Pair(this Project project)
    {
        return NoHubOrZoneFails(project, DeviceMeetsV1_12Alt);
    }

    /// <summary>
    /// A missing primary device gives false. Otherwise the device is cast to ExtendedDevice and its
    /// secondary firmware must reach 1.15.0.
    /// </summary>
    public static bool ProjectFirstDeviceAtLeastV1_15(this Project project)
    {
        Device device = project.GetPrimaryDevice();
        if (device == null)
            return false;

        return (device as ExtendedDevice).GetSecondaryFirmwareVersion() >= primaryDeviceMinimum;
    }

    public static bool ProjectKeypadFlagCheck(this Project project)
    {
        // All three conditions are needed, in this order: UsesKeypads, then IsActive read through
        // a DeviceBase cast, then every keypad's secondary firmware at 1.14.0 or higher. A project
        // with UsesKeypads set and no keypads passes the last test.
        return project.UsesKeypads && ((DeviceBase)project).IsActive && NoKeypadFails(project, KeypadMeetsV1_14G);
    }

    /// <summary>
    /// Public helper used throughout: it compares only main firmware, so the hub's Kind and
    /// bootloader play no part.
    /// </summary>
    public static bool HubVersionAtLeast(ChildDevice hub, Version minimum)
    {
        return hub.GetFirmwareVersion() >= minimum;
    }

    /// <summary>
    /// Extended remotes must meet the minimum on both versions. For example, main 1.12.0 with
    /// secondary 1.11.0 fails at 1.12.0, while a non-extended remote at 1.12.0 passes.
    /// </summary>
    public static bool RemoteVersionMeets(CacheContext remote, Version minimum)
    {
        if (remote.IsExtended)
            return remote.GetFirmwareVersion() >= minimum && remote.GetSecondaryFirmwareVersion() >= minimum;

        return remote.GetFirmwareVersion() >= minimum;
    }

    /// <summary>
    /// Zones are always held to both versions, without the IsExtended test that remotes get.
    /// </summary>
    public static bool ZoneVersionMeets(DeviceGroup zone, Version minimum)
    {
        return zone.GetFirmwareVersion() >= minimum && zone.GetSecondaryFirmwareVersion() >= minimum;
    }

    public static bool KeypadVersionMeets(DeviceItem keypad, Version minimum)
    {
        return keypad.GetFirmwareVersion() >= minimum && keypad.GetSecondaryFirmwareVersion() >= minimum;
    }

    #endregion

    #region [ Private Member Methods ]

    /// <summary>
    /// The hub needs main firmware at 1.4.0 and bootloader at 0.50.0; used by
    /// ProjectHubsPassHubCheck for every hub in the project.
    /// </summary>
    private static bool HubMeetsBootloaderMinimum(this ChildDevice hub)
    {
        return HubVersionAtLeast(hub, minimumV1_4) && HubBootloaderAtLeast(hub, bootloaderMinimum);
    }

    private static bool HubMeetsLegacyRequirements(this ChildDevice hub)
    {
        // Bridges, and hubs whose HardwareRevision equals a resource string, are judged only on
        // main firmware of at least 1.10.5, with no bootloader test: a bridge at 1.10.4 fails.
        // Other hubs need 1.4.0 and the legacy bootloader minimum.
        if (hub.Kind == DeviceKind.Bridge || hub.HardwareRevision == ResourceStrings.GetString(26614))
            return HubVersionAtLeast(hub, minimumV1_10_5);

        return HubVersionAtLeast(hub, minimumV1_4) && HubBootloaderAtLeast(hub, bootloaderMinimumLegacy);
    }

    private static bool HubMeetsV1_2Host(this ChildDevice hub)
    {
        if (hub.Kind == DeviceKind.Hosted)
            return HubVersionAtLeast(hub, minimumV1_2A) && DeviceMeetsV1_2Pair(hub.HostDevice);

        return HubVersionAtLeast(hub, minimumV1_2A);
    }

    /// <summary>
    /// A project with no hubs returns true; the first failing hub stops the scan.
    /// </summary>
    private static bool NoHubFails(Project project, Func<ChildDevice, bool> check)
    {
        return !project.Devices.Any(d => d.DeviceType == DeviceTypes.Hub && !check(d as ChildDevice));
    }

    /// <summary>
    /// The inverse shape of the other aggregators: true as soon as any standard hub passes, and
    /// false for a project with no standard hubs.
    /// </summary>
    private static bool AnyStandardHubMatches(Project project, Func<ChildDevice, bool> check)
    {
        return project.Devices.Any(d => d.DeviceType == DeviceTypes.Hub &&
            (d as ChildDevice).Kind == DeviceKind.Standard &&
            check(d as ChildDevice));
    }

    private static bool NoHubOrZoneFails(Project project, Func<Device, bool> check)
    {
        return !project.Devices
            .Where(d => d.DeviceType == DeviceTypes.Hub || d.DeviceType == DeviceTypes.Zone)
            .Any(d => !check(d));
    }

    /// <summary>
    /// Bridges and local devices are never handed to the check, so local short-circuits inside the
    /// per-kind checks do not affect results reached through this path.
    /// </summary>
    private static bool NoDeviceFails(Project project, Func<Device, bool> check)
    {
        return !project.Devices.Any(d => d.DeviceType != DeviceTypes.Bridge && !d.IsLocal && !check(d));
    }

    private static bool NoRemoteFails(Project project, Func<CacheContext, bool> check)
    {
        return !project.Devices.Any(d => d.DeviceType == DeviceTypes.Remote && !d.IsLocal && !check(d as CacheContext));
    }

    private static bool NoZoneFails(Project project, Func<DeviceGroup, bool> check)
    {
        return !project.Devices.Any(d => d.DeviceType == DeviceTypes.Zone && !check(d as DeviceGroup));
    }

    private static bool NoKeypadFails(Project project, Func<DeviceItem, bool> check)
    {
        return !project.Devices.Any(d => d.DeviceType == DeviceTypes.Keypad && !check(d as DeviceItem));
    }

    /// <summary>
    /// Two separate scans over project.Devices, selected by runtime type rather than DeviceType.
    /// Non-local CacheContexts must pass, then every DeviceGroup, local or not, must pass.
    /// </summary>
    private static bool NoRemoteOrZoneFails(Project project, Func<Device, bool> check)
    {
        return !project.Devices.Any(d => d is CacheContext && !d.IsLocal && !check(d)) &&
            !project.Devices.Any(d => d is DeviceGroup && !check(d));
    }

    private static bool HubVersionBelow(ChildDevice hub, Version maximum)
    {
        return hub.GetFirmwareVersion() < maximum;
    }

    private static bool RemoteVersionAtLeast(CacheContext remote, Version minimum)
    {
        return remote.GetFirmwareVersion() >= minimum;
    }

    private static bool SensorVersionAtLeast(ChunkDescriptor sensor, Version minimum)
    {
        return sensor.GetFirmwareVersion() >= minimum;
    }

    private static bool ZoneSecondaryVersionAtLeast(DeviceGroup zone, Version minimum)
    {
        return zone.GetSecondaryFirmwareVersion() >= minimum;
    }

    private static bool RemoteSecondaryVersionAtLeast(CacheContext remote, Version minimum)
    {
        return remote.GetSecondaryFirmwareVersion() >= minimum;
    }

    private static bool KeypadSecondaryVersionAtLeast(DeviceItem keypad, Version minimum)
    {
        return keypad.GetSecondaryFirmwareVersion() >= minimum;
    }

    /// <summary>
    /// The zone's own two versions are tested first. Each member hub's main firmware must then
    /// reach the same minimum, and a zone with no members passes on its own versions. Members are
    /// snapshotted with ToArray before the loop.
    /// </summary>
    private static bool ZoneAndMembersMeet(DeviceGroup zone, Version minimum)
    {
        if (!ZoneVersionMeets(zone, minimum))
            return false;

        if (zone.Members.Any())
        {
            foreach (ChildDevice hub in zone.Members.ToArray())
            {
                if (!HubVersionAtLeast(hub, minimum))
                    return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Checks member hubs only, never the zone itself; an empty Members collection gives true.
    /// </summary>
    private static bool ZoneMembersMeet(DeviceGroup zone, Version minimum)
    {
        if (zone.Members.Any())
        {
            foreach (ChildDevice hub in zone.Members.ToArray())
            {
                if (!HubVersionAtLeast(hub, minimum))
                    return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Bootloader comparisons feed HubHasNoConflicts and the two bootloader-based hub checks; main
    /// firmware is not involved.
    /// </summary>
    private static bool HubBootloaderAtLeast(ChildDevice hub, Version minimum)
    {
        return hub.GetBootloaderVersion() >= minimum;
    }

    private static bool HubBootloaderBelow(ChildDevice hub, Version maximum)
    {
        return hub.GetBootloaderVersion() < maximum;
    }

    private static bool IsOutdatedHub(ChildDevice hub)
    {
        // The null test runs first so Contains is never called on a null Address. HubMeetsV1_2B
        // throws for non-hosted hubs, so a non-hosted member with an address raises that
        // exception. A hosted member counts as outdated when below 1.2.0 and its address lacks the
        // resource-string fragment.
        return hub.Address != null && !HubMeetsV1_2B(hub) && !hub.Address.Contains(ResourceStrings.GetString(26411));
    }

    #endregion
}
