/*
 * Decides whether lamps, satellites, satellite clouds, keypads, distributed controllers and whole
 * locations meet firmware minimums by comparing their ember, controller and chip versions with
 * fixed System.Version thresholds held in static fields. Per-type extension methods pick a
 * threshold and call a few comparison helpers at the bottom of the class. Device-level methods
 * switch on DeviceType, cast to the concrete type and delegate to those per-type methods.
 * Location-level methods run one of these predicates over ProvisionedDevices through aggregation
 * helpers, most of which return true when no matching device fails. Some checks also read
 * required-firmware strings stored on the location, and a few Location methods write back the
 * broadcast-ack setting, cached flags or those strings. DeviceValidationReports instead collects
 * failure report objects for one device.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Oblania.Controller;
using Oblania.Data;
using Oblania.Data.Entities;
using Oblania.UI.Reporting;
using Oblania.Utils;
using Controller = Oblania.Controller.Controller;
using FaceplateType = Oblania.Data.Entities.eBeastKeyPadtype;
using LampKind = Oblania.Data.Entities.LampType;

/// <summary>
/// Static extension class with no state beyond the threshold fields. LampEmberAtLeast,
/// KeypadEmberAndControllerAtLeast, SatelliteEmberAndControllerAtLeast and
/// SatelliteCloudEmberAndControllerAtLeast are public but plain static helpers rather than
/// extensions, so callers pass the device explicitly.
/// </summary>
public static class DeviceRequirementExtensions
{
        /// <summary>
        /// Thresholds for the checks below. LinearUpdateLayerVersion, UILampConfigurationVersion,
        /// HasAccessoryOutputVersion and IsCardDimmerSupportedMoorFwVersion are compared only with
        /// a lamp's GetChipVersion. The rest are compared with GetEmberVersion or
        /// GetControllerVersion results. Many fields share one value, so changing a field moves
        /// only the methods that name that field, not every check at the same version.
        /// </summary>
        static System.Version LinearUpdateLayerVersion = new System.Version(0, 50, 0);
        /// <summary>
        /// Chip-version floor of 0.50.0, used only by LampMeetsLinearCheck together with the 1.4.0
        /// ember floor.
        /// </summary>
        static System.Version UILampConfigurationVersion = new System.Version(0, 50, 0);
        /// <summary>
        /// Compared only with a keypad's controller version, in KeypadX2OrControllerAtLeast1_3; the
        /// ember version plays no part there.
        /// </summary>
        static System.Version VirtualKeypadVersion = new System.Version(1, 3, 0);

        /// <summary>
        /// Value 1.4.0 serves two roles. It is the fallback minimum whenever a required-firmware
        /// string stored on the location is rejected by VersionComparer.IsValid. It is also a fixed
        /// ember floor in LampMeetsLinearCheck and in the non-integrated branch of
        /// LampMeetsChipCheck.
        /// </summary>
        static System.Version K3IntegrationVersion = new System.Version(1, 4, 0);

        /// <summary>
        /// Used only by DeviceFeatureAtLeast1_6A, for satellites and keypads, through the
        /// ember-and-controller helpers.
        /// </summary>
        static System.Version K3LoRoomVersion = new System.Version(1, 6, 0);
        static System.Version NominalLightSupportVersion = new System.Version(1, 6, 0);
        static System.Version K3LowNoiseVersion = new System.Version(1, 6, 0);
        static System.Version k3MultiPanVersion = new System.Version(1, 6, 0);
        static System.Version k3MultiPanSecureVersion = new System.Version(1, 6, 0);
        static System.Version ZigBeeParentVersion = new System.Version(1, 6, 0);
        static System.Version FastTransitionsVersion = new System.Version(1, 7, 0);
        static System.Version PerformanceLoggingVersion = new System.Version(1, 7, 0);
        static System.Version X2FeaturesVersion = new System.Version(1, 7, 0);
        static System.Version X2SupportVersion = new System.Version(1, 7, 0);
        static System.Version SocialLightingVersion = new System.Version(1, 7, 0);
        static System.Version ButtonOrientationVersion = new System.Version(1, 7, 0);
        static System.Version EmberBellVersion = new System.Version(1, 9, 0);
        static System.Version FullForegroundSupportVersion = new System.Version(1, 7, 0);
        static System.Version AmbientLightControlENVFixVersion = new System.Version(1, 7, 0);
        static System.Version BellDetectVersion = new System.Version(1, 9, 0);
        /// <summary>
        /// Three-part comparison: a device at 1.3.0 fails and one at 1.3.1 passes. Used only by
        /// DeviceFeatureAtLeast1_3_1.
        /// </summary>
        static System.Version BellIconVersion = new System.Version(1, 3, 1);
        static System.Version LightbarSupportVersion = new System.Version(1, 9, 0);
        static System.Version JitterBufferSupportVersion = new System.Version(1, 9, 0);
        /// <summary>
        /// Value 1.2.0 is the floor for a lamp's own version in the parent-chain checks for ZigBee
        /// parent, 1.2, 1.12 and 1.12C. A linear lamp at 1.5.0 therefore passes its own part of the
        /// 1.12 checks, and the parent decides the result.
        /// </summary>
        static System.Version LinearShimmerLockVersion = new System.Version(1, 2, 0);
        /// <summary>
        /// Threshold for SupportsLinearUpgrade, which applies it to linear lamps only.
        /// </summary>
        static System.Version LinearTransferFunctionVersion = new System.Version(1, 2, 0);
        static System.Version LiberateLookElementsVersion = new System.Version(1, 9, 0);
        static System.Version K4FeaturesVersion = new System.Version(1, 9, 0);
        static System.Version X2DualImageVersion = new System.Version(1, 9, 0);
        /// <summary>
        /// Inclusive lower ember bound of the window in LampMeetsChipVersionRange.
        /// </summary>
        static System.Version HPDBypassVersion = new System.Version(1, 7, 1);
        /// <summary>
        /// Exclusive upper ember bound of that same window: a lamp at exactly 1.12.0 is outside it.
        /// </summary>
        static System.Version K4DimmingCurvesVersion = new System.Version(1, 12, 0);
        /// <summary>
        /// Inclusive lower chip bound in LampMeetsChipVersionRange.
        /// </summary>
        static System.Version HasAccessoryOutputVersion = new System.Version(2, 6, 0);
        /// <summary>
        /// Exclusive upper chip bound in LampMeetsChipVersionRange: chip 2.9.9 is inside the window
        /// and 3.0.0 is outside.
        /// </summary>
        static System.Version IsCardDimmerSupportedMoorFwVersion = new System.Version(3, 0, 0);
        static System.Version SmartKeypadVersion = new System.Version(1, 10, 0);
        static System.Version SatelliteButtonsLinkedVersion = new System.Version(1, 10, 0);
        static System.Version AssignButtonCommandsAPIVersion = new System.Version(1, 12, 0);
        static System.Version MultipanTransitionSyncingVersion = new System.Version(1, 10, 0);
        static System.Version SmartSaveTransitionVersion = new System.Version(1, 10, 0);
        /// <summary>
        /// A two-part System.Version has an undefined build component (-1), and that compares below
        /// any build number. A device reporting 1.10.0 therefore satisfies this threshold, while
        /// 1.9.9 does not.
        /// </summary>
        static System.Version MinLampVersionForMatterSrVersion = new System.Version(1, 10);
        static System.Version DelayBetweenMultipanV1 = new System.Version(1, 9, 0);
        static System.Version ParallelFadeVersion = new System.Version(1, 6, 0);
        static System.Version KeypadVersion_CommandLocking = new System.Version(1, 12, 0);
        static System.Version SatControllerVersion_AwakeButtonLEDs = new System.Version(1, 12, 0);
        static System.Version CompoundKeypadMuxSettings = new System.Version(1, 12, 0);
        static System.Version k3CCTCalFixVersion = new System.Version(1, 12, 0);
        static System.Version SahariLongPressLpTimeOrientation = new System.Version(1, 10, 0);
        static System.Version SimpleStatusLampDeviceRequired = new System.Version(1, 12, 0);
        /// <summary>
        /// Three-part threshold 1.12.2: a device at 1.12.1 fails and 1.12.2 passes. The 1_12_2
        /// wrappers for every device kind use it.
        /// </summary>
        static System.Version ZeroDimLevelAutoOnFilter = new System.Version(1, 12, 2);
        /// <summary>
        /// Ember floor of 1.10.5 for integrated lamps and ComHwVersion "3" lamps in
        /// LampMeetsChipCheck. For those lamps it replaces the chip test entirely.
        /// </summary>
        static System.Version TransitionsSupportedSince = new System.Version(1, 10, 5);
        /// <summary>
        /// Value 1.15.0 is the threshold for every required-firmware check.
        /// LocationUpdateRequiredFirmwareVersions also writes its ToString form, "1.15.0", into all
        /// six required-version strings on the location.
        /// </summary>
        static System.Version K4SupportsDimCurveSync = new System.Version(1, 15, 0);
        static System.Version MultipanTriggersUserRemoteVersion = new System.Version(1, 14, 0);
        static System.Version UserRemotesVersion = new System.Version(1, 14, 0);
        static System.Version UserRemoteSeasVersion = new System.Version(1, 14, 0);
        static System.Version ZigbeeMultipanVersion = new System.Version(1, 14, 0);
        static System.Version CloudSecureVersion = new System.Version(1, 14, 0);
        static System.Version CloudTelemetryVersion = new System.Version(1, 14, 0);
        /// <summary>
        /// Compared only with the controller version of the device returned by
        /// GetTimeTriggerRunner.
        /// </summary>
        static System.Version RequiredForClockTriggerNetworkTime = new System.Version(1, 15, 0);
        static System.Version HpdBypassMovedVersion = new System.Version(1, 15, 0);
        static System.Version K4OccupancyOffsetVersion = new System.Version(1, 15, 0);
        static System.Version SetLightingModeVersion = new System.Version(1, 15, 1);
        /// <summary>
        /// Value 2.0.1 is used by the 2_0_1 wrappers for every device kind. A device at 2.0.0 fails
        /// because the build component 0 is below 1.
        /// </summary>
        static System.Version DefaultOnlyHubCANVersion = new System.Version(2, 0, 1);
        /// <summary>
        /// Compared only with controller versions of satellites, keypads and satellite clouds,
        /// never with ember versions.
        /// </summary>
        static System.Version AudioDetectVersion = new System.Version(1, 16, 1);

    /// <summary>
    /// Two-stage test against 1.15.0. It first consults the location's stored required version:
    /// RequiredLinearFwVersion for linear lamps, RequiredLampFwVersion for all other lamp types. If
    /// that string is valid and at least 1.15.0, the lamp itself is never examined. Otherwise the
    /// lamp's ember version decides. Example: stored "1.14.0" with a lamp at 1.15.2 falls through
    /// and returns true; stored "1.15.0" returns true even for a lamp at 1.0.0.
    /// </summary>
    public static bool LampHasRequiredFirmware(this Lamp lamp)
    {
        if (lamp.LampType == LampKind.Linear)
        {
            if (VersionComparer.IsValid(lamp.Location.RequiredLinearFwVersion))
            {
                // The string is parsed only after VersionComparer.IsValid has accepted it; the
                // System.Version string constructor throws on text it cannot parse.
                var current = new System.Version(lamp.Location.RequiredLinearFwVersion);
                if (current >= K4SupportsDimCurveSync) return true;
            }
        }
        else
        {
            if (VersionComparer.IsValid(lamp.Location.RequiredLampFwVersion))
            {
                var current = new System.Version(lamp.Location.RequiredLampFwVersion);
                if (current >= K4SupportsDimCurveSync) return true;
            }
        }

        // Reached when the stored string is invalid or below 1.15.0. The lamp's own ember version
        // is compared with the same threshold.
        return LampEmberAtLeast(lamp, K4SupportsDimCurveSync);
    }

    /// <summary>
    /// A lamp passes when GetEmberVersion is at least 1.12.0. Lamp checks in this class never read
    /// a controller version, only ember and, in a few places, chip versions.
    /// </summary>
    public static bool LampEmberAtLeast1_12(this Lamp lamp)
    {
        return LampEmberAtLeast(lamp, KeypadVersion_CommandLocking);
    }

    /// <summary>
    /// Ember at least 1.6.0; DeviceSupportsFeatureAtLeast1_6B uses it for lamps.
    /// </summary>
    public static bool LampEmberAtLeast1_6(this Lamp lamp)
    {
        return LampEmberAtLeast(lamp, ParallelFadeVersion);
    }

    /// <summary>
    /// Ember at least 1.7.0; DeviceLampOrSatelliteEmberAtLeast1_7 dispatches here for lamps.
    /// </summary>
    public static bool LampEmberAtLeast1_7A(this Lamp lamp)
    {
        return LampEmberAtLeast(lamp, SocialLightingVersion);
    }

    /// <summary>
    /// Ember at least 2.0.1, so a lamp at 2.0.0 returns false; DeviceEmberAndControllerAtLeast2_0_1
    /// uses it for lamps.
    /// </summary>
    public static bool LampEmberAtLeast2_0_1(this Lamp lamp)
    {
        return LampEmberAtLeast(lamp, DefaultOnlyHubCANVersion);
    }

    /// <summary>
    /// Ember at least 1.7.0; DeviceSupportsFeatureAtLeast1_7 uses it for lamps.
    /// </summary>
    public static bool LampEmberAtLeast1_7B(this Lamp lamp)
    {
        return LampEmberAtLeast(lamp, X2SupportVersion);
    }

    /// <summary>
    /// Unlike LampHasRequiredFirmware, the stored location string sets the threshold here instead
    /// of short-circuiting. Linear lamps take RequiredLinearFwVersion and others
    /// RequiredLampFwVersion; a string VersionComparer.IsValid rejects leaves the 1.4.0 default in
    /// place. Example: non-linear lamp at 1.14.3 with stored "1.15.0" gives false; the same lamp
    /// with an invalid stored string is compared with 1.4.0 and gives true.
    /// </summary>
    public static bool LampEmberAtLeastRequiredFirmware(this Lamp lamp)
    {
        System.Version required = K3IntegrationVersion;
        if (lamp.LampType == LampKind.Linear && VersionComparer.IsValid(lamp.Location.RequiredLinearFwVersion))
        {
            required = new System.Version(lamp.Location.RequiredLinearFwVersion);
        }
        else if (lamp.LampType != LampKind.Linear && VersionComparer.IsValid(lamp.Location.RequiredLampFwVersion))
        {
            required = new System.Version(lamp.Location.RequiredLampFwVersion);
        }

        return LampEmberAtLeast(lamp, required);
    }

    /// <summary>
    /// Ember at least 1.7.0; the lamp branch of DeviceSupportsFeatureAtLeast1_7C.
    /// </summary>
    public static bool LampEmberAtLeast1_7C(this Lamp lamp)
    {
        return LampEmberAtLeast(lamp, FastTransitionsVersion);
    }

    /// <summary>
    /// Ember at least 1.7.0; the lamp branch of DeviceSupportsFeatureAtLeast1_7D.
    /// </summary>
    public static bool LampEmberAtLeast1_7D(this Lamp lamp)
    {
        return LampEmberAtLeast(lamp, PerformanceLoggingVersion);
    }

    /// <summary>
    /// Ember at least 1.7.0; the lamp branch of DeviceSupportsFeatureAtLeast1_7E.
    /// </summary>
    public static bool LampEmberAtLeast1_7E(this Lamp lamp)
    {
        return LampEmberAtLeast(lamp, X2FeaturesVersion);
    }

    /// <summary>
    /// Ember at least 1.10.0; the lamp branch of DeviceSupportsFeatureAtLeast1_10A.
    /// </summary>
    public static bool LampEmberAtLeast1_10A(this Lamp lamp)
    {
        return LampEmberAtLeast(lamp, SmartKeypadVersion);
    }

    /// <summary>
    /// Ember at least 1.10.0; the lamp branch of DeviceSupportsFeatureAtLeast1_10B.
    /// </summary>
    public static bool LampEmberAtLeast1_10B(this Lamp lamp)
    {
        return LampEmberAtLeast(lamp, SatelliteButtonsLinkedVersion);
    }

    /// <summary>
    /// Ember at least 1.12.0; the lamp branch of DeviceSupportsFeatureAtLeast1_12B.
    /// </summary>
    public static bool LampEmberAtLeast1_12B(this Lamp lamp)
    {
        return LampEmberAtLeast(lamp, AssignButtonCommandsAPIVersion);
    }

    /// <summary>
    /// Ember at least 1.10.0; the lamp branch of DeviceSupportsFeatureAtLeast1_10C.
    /// </summary>
    public static bool LampEmberAtLeast1_10C(this Lamp lamp)
    {
        return LampEmberAtLeast(lamp, MultipanTransitionSyncingVersion);
    }

    /// <summary>
    /// Ember at least 1.10.0; the lamp branch of DeviceSupportsFeatureAtLeast1_10D.
    /// </summary>
    public static bool LampEmberAtLeast1_10D(this Lamp lamp)
    {
        return LampEmberAtLeast(lamp, SmartSaveTransitionVersion);
    }

    /// <summary>
    /// Ember at least 1.12.2, so 1.12.1 fails.
    /// </summary>
    public static bool LampEmberAtLeast1_12_2(this Lamp lamp)
    {
        return LampEmberAtLeast(lamp, ZeroDimLevelAutoOnFilter);
    }

    /// <summary>
    /// Linear lamps pass only if their own ember is at least 1.2.0 and their ParentZigBeeDevice
    /// passes DeviceSupportsZigBeeParentFeature. A lamp parent re-enters this method, so the test
    /// walks up the parent chain. It stops at a satellite (itself and its lamps at 1.6.0), a
    /// distributed controller or satellite cloud (true), a non-linear lamp (1.6.0) or any other
    /// type (false). Non-linear lamps need 1.6.0 and ignore their parent.
    /// </summary>
    public static bool LampMeetsZigBeeParentRequirement(this Lamp lamp)
    {
        if (lamp.LampType == LampKind.Linear)
        {
            // ParentZigBeeDevice must be non-null for linear lamps, because the called method
            // reads its DeviceType. && evaluates the parent only after the lamp's own version
            // passes.
            return LampEmberAtLeast(lamp, LinearShimmerLockVersion) && DeviceSupportsZigBeeParentFeature(lamp.ParentZigBeeDevice);
        }

        return LampEmberAtLeast(lamp, k3MultiPanSecureVersion);
    }

    /// <summary>
    /// Ember at least 1.6.0; DeviceSupportsFeatureAtLeast1_6C uses it for lamps.
    /// </summary>
    public static bool LampEmberAtLeast1_6B(this Lamp lamp)
    {
        return LampEmberAtLeast(lamp, ZigBeeParentVersion);
    }

    /// <summary>
    /// Needs both ember at least 1.4.0 and chip at least 0.50.0. Example: ember 1.5.0 with chip
    /// 0.49.0 fails on the chip test. LocationNoLampFailsLinearCheck applies it to every
    /// provisioned lamp whatever its LampType.
    /// </summary>
    private static bool LampMeetsLinearCheck(this Lamp lamp)
    {
        return LampEmberAtLeast(lamp, K3IntegrationVersion) && LampChipAtLeast(lamp, UILampConfigurationVersion);
    }

    /// <summary>
    /// Integrated lamps, and any lamp whose ComHwVersion string is exactly "3", are judged on ember
    /// alone (at least 1.10.5), and their chip version is never read. Every other lamp needs ember
    /// at least 1.4.0 and chip at least 0.50.0. The ComHwVersion test is an exact string
    /// comparison, so text such as "03" takes the second branch.
    /// </summary>
    private static bool LampMeetsChipCheck(this Lamp lamp)
    {
        if (lamp.LampType == LampKind.Integrated || lamp.ComHwVersion == "3")
        {
            return LampEmberAtLeast(lamp, TransitionsSupportedSince);
        }

        return LampEmberAtLeast(lamp, K3IntegrationVersion) && LampChipAtLeast(lamp, LinearUpdateLayerVersion);
    }

    /// <summary>
    /// Integrated lamps always fail. Other lamps must fall inside two half-open windows: ember in
    /// [1.7.1, 1.12.0) and chip in [2.6.0, 3.0.0). Example: ember 1.9.0 with chip 2.8.0 is true;
    /// ember 1.12.0 or chip 3.0.0 is false. The &amp;&amp; chain stops at the first failing bound.
    /// </summary>
    public static bool LampMeetsChipVersionRange(this Lamp lamp)
    {
        return lamp.LampType != LampKind.Integrated &&
            (LampEmberAtLeast(lamp, HPDBypassVersion) && LampChipAtLeast(lamp, HasAccessoryOutputVersion) &&
             LampEmberBelow(lamp, K4DimmingCurvesVersion) && LampChipBelow(lamp, IsCardDimmerSupportedMoorFwVersion));
    }

    /// <summary>
    /// Lamps of any type other than Linear return false before any version is read; linear lamps
    /// need ember at least 1.9.0.
    /// </summary>
    public static bool LinearLampEmberAtLeast1_9(this Lamp lamp)
    {
        return lamp.LampType == LampKind.Linear && LampEmberAtLeast(lamp, BellDetectVersion);
    }

    /// <summary>
    /// Every lamp needs ember at least 1.2.0. A linear lamp also needs its parent to pass
    /// DeviceSupportsLinearOrSatelliteFeature1_2. That means a satellite parent at ember and
    /// controller 1.2.0, or a lamp parent that recursively meets this method; any other parent type
    /// fails.
    /// </summary>
    private static bool LampMeetsLinearOrSatelliteFeature1_2(this Lamp lamp)
    {
        if (lamp.LampType == LampKind.Linear)
        {
            return LampEmberAtLeast(lamp, LinearShimmerLockVersion) && DeviceSupportsLinearOrSatelliteFeature1_2(lamp.ParentZigBeeDevice);
        }

        return LampEmberAtLeast(lamp, LinearShimmerLockVersion);
    }

    /// <summary>
    /// Non-linear lamps always fail. A linear lamp needs ember at least 1.9.0 and a parent that
    /// passes DeviceSupportsFeatureAtLeast1_9D. A satellite parent needs itself and its lamps at
    /// 1.9.0. A lamp parent re-enters this method and so must itself be linear. Any other parent
    /// type fails.
    /// </summary>
    public static bool LinearLampEmberAndParentZigBeeAtLeast1_9(this Lamp lamp)
    {
        return lamp.LampType == LampKind.Linear &&
            (LampEmberAtLeast(lamp, JitterBufferSupportVersion) && DeviceSupportsFeatureAtLeast1_9D(lamp.ParentZigBeeDevice));
    }

    /// <summary>
    /// Both branches need ember at least 1.9.0. Only linear lamps also check their parent through
    /// DeviceSupportsFeatureAtLeast1_9, which accepts satellites at 1.9.0, keypads at 1.9.0 and
    /// distributed controllers unconditionally, and recurses for lamp parents. A satellite cloud
    /// parent makes a linear lamp fail.
    /// </summary>
    public static bool LampEmberAndParentZigBeeAtLeast1_9(this Lamp lamp)
    {
        if (lamp.LampType == LampKind.Linear)
        {
            return LampEmberAtLeast(lamp, K4FeaturesVersion) && DeviceSupportsFeatureAtLeast1_9(lamp.ParentZigBeeDevice);
        }

        return LampEmberAtLeast(lamp, K4FeaturesVersion);
    }

    /// <summary>
    /// Defined only for linear lamps, which pass at ember 1.2.0 or above; any other LampType throws
    /// instead of returning false. lampHasBuildId calls this for each satellite lamp whose
    /// EmberVersion is non-null, so those lamps are expected to be linear.
    /// </summary>
    public static bool SupportsLinearUpgrade(this Lamp lamp)
    {
        if (lamp.LampType == LampKind.Linear)
        {
            return LampEmberAtLeast(lamp, LinearTransferFunctionVersion);
        }

        throw new Exception("SupportsLinearUpgrade is only for linear");
    }

    /// <summary>
    /// Half-open range [1.7.0, 1.9.0) for linear lamps only. Example: 1.8.4 is true, 1.9.0 is
    /// false, and any non-linear lamp is false. GetEmberVersion is called once for each bound.
    /// </summary>
    public static bool LinearEmberWithinRange1_7To1_9(this Lamp lamp)
    {
        return lamp.LampType == LampKind.Linear &&
            (lamp.GetEmberVersion() >= ButtonOrientationVersion && EmberBellVersion > lamp.GetEmberVersion());
    }

    /// <summary>
    /// Linear lamps at ember 1.7.0 or above; all other lamp types return false.
    /// </summary>
    public static bool LinearLampEmberAtLeast1_7(this Lamp lamp)
    {
        return lamp.LampType == LampKind.Linear && LampEmberAtLeast(lamp, ButtonOrientationVersion);
    }

    /// <summary>
    /// Ember at least 1.9.0; the lamp branch of DeviceSupportsFeatureAtLeast1_9C.
    /// </summary>
    public static bool LampEmberAtLeast1_9(this Lamp lamp)
    {
        return LampEmberAtLeast(lamp, DelayBetweenMultipanV1);
    }

    /// <summary>
    /// A linear lamp's own floor is only 1.2.0, and its parent must pass
    /// DeviceSupportsFeatureAtLeast1_12, recursing for lamp parents. Non-linear lamps need 1.12.0
    /// and ignore their parent. Example: a linear lamp at 1.5.0 under a satellite whose ember,
    /// controller and lamps are all at 1.12.0 returns true.
    /// </summary>
    public static bool LampEmberAndParentZigBeeAtLeast1_12(this Lamp lamp)
    {
        if (lamp.LampType == LampKind.Linear)
        {
            return LampEmberAtLeast(lamp, LinearShimmerLockVersion) && DeviceSupportsFeatureAtLeast1_12(lamp.ParentZigBeeDevice);
        }

        return LampEmberAtLeast(lamp, CompoundKeypadMuxSettings);
    }

    /// <summary>
    /// Same shape as the 1.12 check, but the parent goes through DeviceSupportsFeatureAtLeast1_12C.
    /// A satellite cloud parent is always accepted there, and so is a keypad parent with no dimmer.
    /// Non-linear lamps need ember 1.12.0.
    /// </summary>
    public static bool LampEmberAndParentZigBeeAtLeast1_12C(this Lamp lamp)
    {
        if (lamp.LampType == LampKind.Linear)
        {
            return LampEmberAtLeast(lamp, LinearShimmerLockVersion) && DeviceSupportsFeatureAtLeast1_12C(lamp.ParentZigBeeDevice);
        }

        return LampEmberAtLeast(lamp, k3CCTCalFixVersion);
    }

    /// <summary>
    /// Only Standard and Integrated lamps can pass. A Standard lamp flagged IsV100 passes in the
    /// closed range 1.13.0–1.13.3 or from 1.14.5 upward. IsV200 needs 1.15.0. Integrated lamps need
    /// 1.15.0. A Standard lamp with neither flag, and every Linear lamp, reaches the final false.
    /// </summary>
    public static bool LampEmberSupportsFeatureByModel(this Lamp lamp)
    {
        if (lamp.LampType == LampKind.Standard)
        {
            if (lamp.IsV100)
            {
                // Example: 1.13.2 and 1.14.5 pass, 1.14.0 fails. If both IsV100 and IsV200 are
                // set, the V100 rule wins because it is tested first.
                return (lamp.GetEmberVersion() >= new System.Version(1, 13, 0) && lamp.GetEmberVersion() <= new System.Version(1, 13, 3)) ||
                    lamp.GetEmberVersion() >= new System.Version(1, 14, 5);
            }

            if (lamp.IsV200)
            {
                return lamp.GetEmberVersion() >= new System.Version(1, 15, 0);
            }
        }
        else if (lamp.LampType == LampKind.Integrated)
        {
            return lamp.GetEmberVersion() >= new System.Version(1, 15, 0);
        }

        return false;
    }

    /// <summary>
    /// Satellite ember and controller must each be at least 2.0.1; its lamps are not checked.
    /// </summary>
    public static bool SatelliteEmberAndControllerAtLeast2_0_1(this Satellite satellite)
    {
        return SatelliteEmberAndControllerAtLeast(satellite, DefaultOnlyHubCANVersion);
    }

    /// <summary>
    /// Only the satellite's controller version is compared, with 1.15.1; ember and lamps are
    /// ignored.
    /// </summary>
    public static bool SatelliteControllerAtLeast1_15_1(this Satellite satellite)
    {
        return SatelliteControllerAtLeast(satellite, SetLightingModeVersion);
    }

    /// <summary>
    /// Same two-stage pattern as LampHasRequiredFirmware, using RequiredSatelliteFwVersion. A valid
    /// stored value of at least 1.15.0 returns true at once. Otherwise the satellite's ember and
    /// controller must reach 1.15.0; its lamps are not checked.
    /// </summary>
    public static bool SatelliteRequiredFirmwareAtLeast1_15(this Satellite satellite)
    {
        if (VersionComparer.IsValid(satellite.Location.RequiredSatelliteFwVersion))
        {
            var current = new System.Version(satellite.Location.RequiredSatelliteFwVersion);
            if (current >= K4SupportsDimCurveSync) return true;
        }

        return SatelliteEmberAndControllerAtLeast(satellite, K4SupportsDimCurveSync);
    }

    /// <summary>
    /// Ember and controller at least 1.12.0; the satellite branch of DeviceEmberAtLeast1_12A.
    /// </summary>
    public static bool SatelliteEmberAndControllerAtLeast1_12(this Satellite satellite)
    {
        return SatelliteEmberAndControllerAtLeast(satellite, KeypadVersion_CommandLocking);
    }

    /// <summary>
    /// Controller version only, compared with 1.16.1.
    /// </summary>
    public static bool SatelliteControllerAtLeast1_16_1(this Satellite satellite)
    {
        return SatelliteControllerAtLeast(satellite, AudioDetectVersion);
    }

    /// <summary>
    /// The satellite's ember and controller and every provisioned lamp's ember must reach 1.6.0.
    /// </summary>
    public static bool SatelliteAndLampsEmberAtLeast1_6(this Satellite satellite)
    {
        return SatelliteAndLampsEmberAtLeast(satellite, ParallelFadeVersion);
    }

    /// <summary>
    /// Satellite ember, controller and all its lamps at 1.7.0; used by
    /// DeviceLampOrSatelliteEmberAtLeast1_7.
    /// </summary>
    public static bool SatelliteAndLampsEmberAtLeast1_7A(this Satellite satellite)
    {
        return SatelliteAndLampsEmberAtLeast(satellite, SocialLightingVersion);
    }

    /// <summary>
    /// Satellite ember, controller and all its lamps at 1.7.0; used by
    /// DeviceSupportsFeatureAtLeast1_7.
    /// </summary>
    public static bool SatelliteAndLampsEmberAtLeast1_7B(this Satellite satellite)
    {
        return SatelliteAndLampsEmberAtLeast(satellite, X2SupportVersion);
    }

    /// <summary>
    /// Uses two independent thresholds. The satellite's ember and controller are compared with
    /// RequiredSatelliteFwVersion. Every provisioned lamp under it, whatever its LampType, is
    /// compared with RequiredLinearFwVersion. Each falls back to 1.4.0 on its own. Example:
    /// satellite string "1.12.0" and an invalid linear string require the satellite at 1.12.0 and
    /// its lamps only at 1.4.0.
    /// </summary>
    public static bool SatelliteRequiredFirmwareAndLinearFirmware(this Satellite satellite)
    {
        System.Version requiredSatellite = VersionComparer.IsValid(satellite.Location.RequiredSatelliteFwVersion)
            ? new System.Version(satellite.Location.RequiredSatelliteFwVersion)
            : K3IntegrationVersion;
        System.Version requiredLinear = VersionComparer.IsValid(satellite.Location.RequiredLinearFwVersion)
            ? new System.Version(satellite.Location.RequiredLinearFwVersion)
            : K3IntegrationVersion;
        // The lamp loop runs only when the satellite itself passes, because && short-circuits.
        return SatelliteEmberAndControllerAtLeast(satellite, requiredSatellite) && SatelliteLampsEmberAtLeast(satellite, requiredLinear);
    }

    /// <summary>
    /// Satellite and lamps at 1.6.0; reached through DeviceSatelliteLampsAtLeast1_6B.
    /// </summary>
    public static bool SatelliteAndLampsEmberAtLeast1_6B(this Satellite satellite)
    {
        return SatelliteAndLampsEmberAtLeast(satellite, K3LowNoiseVersion);
    }

    /// <summary>
    /// Same 1.6.0 value as the lamps variants, but only the satellite's own ember and controller
    /// are checked, not its lamps.
    /// </summary>
    public static bool SatelliteEmberAndControllerAtLeast1_6(this Satellite satellite)
    {
        return SatelliteEmberAndControllerAtLeast(satellite, k3MultiPanVersion);
    }

    /// <summary>
    /// Satellite and lamps at 1.7.0; the satellite branch of DeviceSupportsFeatureAtLeast1_7C.
    /// </summary>
    public static bool SatelliteAndLampsEmberAtLeast1_7C(this Satellite satellite)
    {
        return SatelliteAndLampsEmberAtLeast(satellite, FastTransitionsVersion);
    }

    /// <summary>
    /// Satellite and lamps at 1.7.0; the satellite branch of DeviceSupportsFeatureAtLeast1_7D.
    /// </summary>
    public static bool SatelliteAndLampsEmberAtLeast1_7D(this Satellite satellite)
    {
        return SatelliteAndLampsEmberAtLeast(satellite, PerformanceLoggingVersion);
    }

    /// <summary>
    /// Satellite and lamps at 1.6.0; DeviceSupportsZigBeeParentFeature uses it, so a satellite
    /// parent of a linear lamp must meet it.
    /// </summary>
    public static bool SatelliteAndLampsEmberAtLeast1_6C(this Satellite satellite)
    {
        return SatelliteAndLampsEmberAtLeast(satellite, k3MultiPanSecureVersion);
    }

    /// <summary>
    /// Satellite and lamps at 1.9.0; the satellite branch of DeviceSupportsFeatureAtLeast1_9D.
    /// </summary>
    public static bool SatelliteAndLampsEmberAtLeast1_9A(this Satellite satellite)
    {
        return SatelliteAndLampsEmberAtLeast(satellite, JitterBufferSupportVersion);
    }

    /// <summary>
    /// Satellite and lamps at 1.6.0; the satellite branch of DeviceSupportsFeatureAtLeast1_6C.
    /// </summary>
    public static bool SatelliteAndLampsEmberAtLeast1_6D(this Satellite satellite)
    {
        return SatelliteAndLampsEmberAtLeast(satellite, ZigBeeParentVersion);
    }

    /// <summary>
    /// Ember and controller at 1.7.0, lamps not included; the satellite branch of
    /// DeviceSupportsFeatureAtLeast1_7E.
    /// </summary>
    public static bool SatelliteEmberAndControllerAtLeast1_7(this Satellite satellite)
    {
        return SatelliteEmberAndControllerAtLeast(satellite, X2FeaturesVersion);
    }

    /// <summary>
    /// Ember and controller at 1.10.0, lamps not included.
    /// </summary>
    public static bool SatelliteEmberAndControllerAtLeast1_10A(this Satellite satellite)
    {
        return SatelliteEmberAndControllerAtLeast(satellite, SmartKeypadVersion);
    }

    /// <summary>
    /// Ember and controller at 1.10.0; LocationAllSatellitesSupportEmberAtLeast1_10B applies it to
    /// each provisioned satellite.
    /// </summary>
    public static bool SatelliteEmberAndControllerAtLeast1_10B(this Satellite satellite)
    {
        return SatelliteEmberAndControllerAtLeast(satellite, SatelliteButtonsLinkedVersion);
    }

    /// <summary>
    /// Satellite and all its lamps at 1.12.0; the satellite branch of
    /// DeviceSupportsFeatureAtLeast1_12B.
    /// </summary>
    public static bool SatelliteAndLampsEmberAtLeast1_12(this Satellite satellite)
    {
        return SatelliteAndLampsEmberAtLeast(satellite, AssignButtonCommandsAPIVersion);
    }

    /// <summary>
    /// Ember and controller at 1.10.0, lamps not included.
    /// </summary>
    public static bool SatelliteEmberAndControllerAtLeast1_10C(this Satellite satellite)
    {
        return SatelliteEmberAndControllerAtLeast(satellite, MultipanTransitionSyncingVersion);
    }

    /// <summary>
    /// Ember and controller at 1.10.0, lamps not included.
    /// </summary>
    public static bool SatelliteEmberAndControllerAtLeast1_10D(this Satellite satellite)
    {
        return SatelliteEmberAndControllerAtLeast(satellite, SmartSaveTransitionVersion);
    }

    /// <summary>
    /// Ember and controller at 1.12.2, lamps not included.
    /// </summary>
    public static bool SatelliteEmberAndControllerAtLeast1_12_2(this Satellite satellite)
    {
        return SatelliteEmberAndControllerAtLeast(satellite, ZeroDimLevelAutoOnFilter);
    }

    /// <summary>
    /// Controller version only, at least 1.9.0.
    /// </summary>
    public static bool SatelliteControllerAtLeast1_9(this Satellite satellite)
    {
        return SatelliteControllerAtLeast(satellite, BellDetectVersion);
    }

    /// <summary>
    /// Controller version only, at least 1.7.0; used for every provisioned satellite by
    /// LocationAllSatellitesSupportEmberAtLeast1_7.
    /// </summary>
    public static bool SatelliteControllerAtLeast1_7A(this Satellite satellite)
    {
        return SatelliteControllerAtLeast(satellite, AmbientLightControlENVFixVersion);
    }

    /// <summary>
    /// Controller version only, at least 1.9.0; used by
    /// LocationAllSatellitesSupportControllerAtLeast1_9.
    /// </summary>
    public static bool SatelliteControllerAtLeast1_9B(this Satellite satellite)
    {
        return SatelliteControllerAtLeast(satellite, LightbarSupportVersion);
    }

    /// <summary>
    /// Ember and controller at 1.2.0. A linear lamp whose parent is a satellite relies on this in
    /// LampMeetsLinearOrSatelliteFeature1_2.
    /// </summary>
    public static bool SatelliteEmberAndControllerAtLeast1_2(this Satellite satellite)
    {
        return SatelliteEmberAndControllerAtLeast(satellite, LinearShimmerLockVersion);
    }

    /// <summary>
    /// Controller version only, at least 1.9.0.
    /// </summary>
    public static bool SatelliteControllerAtLeast1_9C(this Satellite satellite)
    {
        return SatelliteControllerAtLeast(satellite, LiberateLookElementsVersion);
    }

    /// <summary>
    /// Ember and controller at 1.9.0. DeviceSupportsFeatureAtLeast1_9 uses it, including as the
    /// parent test for linear lamps.
    /// </summary>
    public static bool SatelliteEmberAndControllerAtLeast1_9(this Satellite satellite)
    {
        return SatelliteEmberAndControllerAtLeast(satellite, K4FeaturesVersion);
    }

    /// <summary>
    /// Controller version only, at least 1.7.0.
    /// </summary>
    public static bool SatelliteControllerAtLeast1_7B(this Satellite satellite)
    {
        return SatelliteControllerAtLeast(satellite, FullForegroundSupportVersion);
    }

    /// <summary>
    /// Ember and controller at 1.9.0, lamps not included.
    /// </summary>
    public static bool SatelliteEmberAndControllerAtLeast1_9B(this Satellite satellite)
    {
        return SatelliteEmberAndControllerAtLeast(satellite, X2DualImageVersion);
    }

    /// <summary>
    /// Satellite and lamps at 1.9.0; the satellite branch of DeviceSupportsFeatureAtLeast1_9C.
    /// </summary>
    public static bool SatelliteAndLampsEmberAtLeast1_9(this Satellite satellite)
    {
        return SatelliteAndLampsEmberAtLeast(satellite, DelayBetweenMultipanV1);
    }

    /// <summary>
    /// Satellite and lamps at 1.12.0; the satellite branch of DeviceSupportsFeatureAtLeast1_12.
    /// </summary>
    public static bool SatelliteAndLampsEmberAtLeast1_12C(this Satellite satellite)
    {
        return SatelliteAndLampsEmberAtLeast(satellite, CompoundKeypadMuxSettings);
    }

    /// <summary>
    /// Satellite and lamps at 1.12.0; the satellite branch of DeviceSupportsFeatureAtLeast1_12C.
    /// </summary>
    public static bool SatelliteAndLampsEmberAtLeast1_12D(this Satellite satellite)
    {
        return SatelliteAndLampsEmberAtLeast(satellite, k3CCTCalFixVersion);
    }

    /// <summary>
    /// Cloud ember and controller must each reach 1.14.0.
    /// </summary>
    public static bool SatelliteCloudEmberAndControllerAtLeast1_14(this SatelliteCloud cloud)
    {
        return SatelliteCloudEmberAndControllerAtLeast(cloud, CloudTelemetryVersion);
    }

    public static bool SatelliteCloudEmberAndControllerAtLeast2_0_1(this SatelliteCloud cloud)
    {
        return SatelliteCloudEmberAndControllerAtLeast(cloud, DefaultOnlyHubCANVersion);
    }

    /// <summary>
    /// Controller version only, compared with 1.16.1.
    /// </summary>
    public static bool SatelliteCloudControllerAtLeast1_16_1(this SatelliteCloud cloud)
    {
        return SatelliteCloudControllerAtLeast(cloud, AudioDetectVersion);
    }

    /// <summary>
    /// Two-stage pattern keyed on RequiredHubFwVersion. A valid stored value of at least 1.15.0
    /// returns true without reading the cloud. Otherwise the cloud's ember and controller must both
    /// reach 1.15.0.
    /// </summary>
    public static bool SatelliteCloudRequiredHubFirmware(this SatelliteCloud cloud)
    {
        if (VersionComparer.IsValid(cloud.Location.RequiredHubFwVersion))
        {
            var current = new System.Version(cloud.Location.RequiredHubFwVersion);
            if (current >= K4SupportsDimCurveSync) return true;
        }

        return SatelliteCloudEmberAndControllerAtLeast(cloud, K4SupportsDimCurveSync);
    }

    /// <summary>
    /// Controller version only, at least 1.14.0.
    /// </summary>
    public static bool SatelliteCloudControllerAtLeast1_14A(this SatelliteCloud cloud)
    {
        return SatelliteCloudControllerAtLeast(cloud, ZigbeeMultipanVersion);
    }

    /// <summary>
    /// Controller version only, at least 1.14.0.
    /// </summary>
    public static bool SatelliteCloudControllerAtLeast1_14B(this SatelliteCloud cloud)
    {
        return SatelliteCloudControllerAtLeast(cloud, UserRemoteSeasVersion);
    }

    /// <summary>
    /// Ember and controller at 1.12.0; the cloud branch of DeviceEmberAtLeast1_12A.
    /// </summary>
    public static bool SatelliteCloudEmberAndControllerAtLeast1_12(this SatelliteCloud cloud)
    {
        return SatelliteCloudEmberAndControllerAtLeast(cloud, KeypadVersion_CommandLocking);
    }

    /// <summary>
    /// Ember and controller at 1.6.0; the cloud branch of DeviceSupportsFeatureAtLeast1_6B.
    /// </summary>
    public static bool SatelliteCloudEmberAndControllerAtLeast1_6(this SatelliteCloud cloud)
    {
        return SatelliteCloudEmberAndControllerAtLeast(cloud, ParallelFadeVersion);
    }

    /// <summary>
    /// The threshold comes from RequiredHubFwVersion when VersionComparer.IsValid accepts it,
    /// otherwise from 1.4.0. Both the cloud's ember and controller must reach it.
    /// </summary>
    public static bool SatelliteCloudEmberAndControllerAtHubFirmware(this SatelliteCloud cloud)
    {
        System.Version required = VersionComparer.IsValid(cloud.Location.RequiredHubFwVersion)
            ? new System.Version(cloud.Location.RequiredHubFwVersion)
            : K3IntegrationVersion;
        return SatelliteCloudEmberAndControllerAtLeast(cloud, required);
    }

    /// <summary>
    /// Ember and controller at 1.7.0; the cloud branch of DeviceSupportsFeatureAtLeast1_7.
    /// </summary>
    public static bool SatelliteCloudEmberAndControllerAtLeast1_7B(this SatelliteCloud cloud)
    {
        return SatelliteCloudEmberAndControllerAtLeast(cloud, X2SupportVersion);
    }

    /// <summary>
    /// Ember and controller at 1.9.0; the cloud branch of DeviceSupportsFeatureAtLeast1_9C.
    /// </summary>
    public static bool SatelliteCloudEmberAndControllerAtLeast1_9(this SatelliteCloud cloud)
    {
        return SatelliteCloudEmberAndControllerAtLeast(cloud, DelayBetweenMultipanV1);
    }

    /// <summary>
    /// Ember and controller at 1.7.0; the cloud branch of DeviceSupportsFeatureAtLeast1_7C.
    /// </summary>
    public static bool SatelliteCloudEmberAndControllerAtLeast1_7C(this SatelliteCloud cloud)
    {
        return SatelliteCloudEmberAndControllerAtLeast(cloud, FastTransitionsVersion);
    }

    /// <summary>
    /// Ember and controller at 1.7.0; the cloud branch of DeviceSupportsFeatureAtLeast1_7D.
    /// </summary>
    public static bool SatelliteCloudEmberAndControllerAtLeast1_7D(this SatelliteCloud cloud)
    {
        return SatelliteCloudEmberAndControllerAtLeast(cloud, PerformanceLoggingVersion);
    }

    /// <summary>
    /// Ember and controller at 1.10.0; the cloud branch of DeviceSupportsFeatureAtLeast1_10A.
    /// </summary>
    public static bool SatelliteCloudEmberAndControllerAtLeast1_10A(this SatelliteCloud cloud)
    {
        return SatelliteCloudEmberAndControllerAtLeast(cloud, SmartKeypadVersion);
    }

    /// <summary>
    /// Ember and controller at 1.10.0; the cloud branch of DeviceSupportsFeatureAtLeast1_10B.
    /// </summary>
    public static bool SatelliteCloudEmberAndControllerAtLeast1_10B(this SatelliteCloud cloud)
    {
        return SatelliteCloudEmberAndControllerAtLeast(cloud, SatelliteButtonsLinkedVersion);
    }

    /// <summary>
    /// Ember and controller at 1.12.0; the cloud branch of DeviceSupportsFeatureAtLeast1_12B.
    /// </summary>
    public static bool SatelliteCloudEmberAndControllerAtLeast1_12B(this SatelliteCloud cloud)
    {
        return SatelliteCloudEmberAndControllerAtLeast(cloud, AssignButtonCommandsAPIVersion);
    }

    /// <summary>
    /// Ember and controller at 1.10.0; the cloud branch of DeviceSupportsFeatureAtLeast1_10D.
    /// </summary>
    public static bool SatelliteCloudEmberAndControllerAtLeast1_10D(this SatelliteCloud cloud)
    {
        return SatelliteCloudEmberAndControllerAtLeast(cloud, SmartSaveTransitionVersion);
    }

    /// <summary>
    /// Ember and controller at 1.12.2.
    /// </summary>
    public static bool SatelliteCloudEmberAndControllerAtLeast1_12_2(this SatelliteCloud cloud)
    {
        return SatelliteCloudEmberAndControllerAtLeast(cloud, ZeroDimLevelAutoOnFilter);
    }

    /// <summary>
    /// Ember and controller at 1.10.0; the cloud branch of DeviceSupportsFeatureAtLeast1_10C.
    /// </summary>
    public static bool SatelliteCloudEmberAndControllerAtLeast1_10C(this SatelliteCloud cloud)
    {
        return SatelliteCloudEmberAndControllerAtLeast(cloud, MultipanTransitionSyncingVersion);
    }

    /// <summary>
    /// Ember and controller at 1.7.0; the cloud branch of DeviceSupportsFeatureAtLeast1_7E.
    /// </summary>
    public static bool SatelliteCloudEmberAndControllerAtLeast1_7E(this SatelliteCloud cloud)
    {
        return SatelliteCloudEmberAndControllerAtLeast(cloud, X2FeaturesVersion);
    }

    /// <summary>
    /// Ember and controller at 1.12.0; the cloud branch of DeviceSupportsFeatureAtLeast1_12.
    /// </summary>
    public static bool SatelliteCloudEmberAndControllerAtLeast1_12C(this SatelliteCloud cloud)
    {
        return SatelliteCloudEmberAndControllerAtLeast(cloud, CompoundKeypadMuxSettings);
    }

    /// <summary>
    /// Returns true whatever the cloud's versions, so satellite clouds never cause
    /// DeviceSupportsFeatureAtLeast1_12C, or the location check built on it, to fail.
    /// </summary>
    public static bool SatelliteCloudAlwaysSupported(this SatelliteCloud cloud)
    {
        return true;
    }

    /// <summary>
    /// Controller version only, at least 1.14.0; LocationMultipanSecureInstallation requires it of
    /// every provisioned satellite cloud.
    /// </summary>
    public static bool SatelliteCloudControllerAtLeast1_14C(this SatelliteCloud cloud)
    {
        return SatelliteCloudControllerAtLeast(cloud, MultipanTriggersUserRemoteVersion);
    }

    /// <summary>
    /// Controller version only, at least 1.14.0.
    /// </summary>
    public static bool SatelliteCloudControllerAtLeast1_14D(this SatelliteCloud cloud)
    {
        return SatelliteCloudControllerAtLeast(cloud, UserRemotesVersion);
    }

    /// <summary>
    /// Ember at 2.0.1, and the controller version too when the keypad HasCPU.
    /// </summary>
    public static bool KeypadEmberAndControllerAtLeast2_0_1(this Keypad keypad)
    {
        return KeypadEmberAndControllerAtLeast(keypad, DefaultOnlyHubCANVersion);
    }

    /// <summary>
    /// A valid stored RequiredKeypadFwVersion of at least 1.15.0 returns true at once. Otherwise
    /// the keypad must have LinkState None and no MasterKeypad. It must also be virtual or have
    /// ember (plus controller when it HasCPU) at 1.15.0. A linked keypad therefore fails the
    /// fallback even when its firmware is current.
    /// </summary>
    public static bool KeypadRequiredFirmwareAndLinked(this Keypad keypad)
    {
        if (VersionComparer.IsValid(keypad.Location.RequiredKeypadFwVersion))
        {
            var current = new System.Version(keypad.Location.RequiredKeypadFwVersion);
            if (current >= K4SupportsDimCurveSync) return true;
        }

        return keypad.LinkState == Keypad.KeypadLinkState.None && keypad.MasterKeypad == null &&
            (keypad.IsVirtual || KeypadEmberAndControllerAtLeast(keypad, K4SupportsDimCurveSync));
    }

    /// <summary>
    /// Virtual keypads pass without any version read. Others need ember at 1.12.0, and controller
    /// at 1.12.0 when they HasCPU.
    /// </summary>
    public static bool KeypadVirtualOrEmberAtLeast1_12(this Keypad keypad)
    {
        return keypad.IsVirtual || KeypadEmberAndControllerAtLeast(keypad, KeypadVersion_CommandLocking);
    }

    /// <summary>
    /// Compares the controller version with 1.16.1 without consulting HasCPU first, unlike
    /// KeypadEmberAndControllerAtLeast.
    /// </summary>
    public static bool KeypadControllerAtLeast1_16_1(this Keypad keypad)
    {
        return KeypadControllerAtLeast(keypad, AudioDetectVersion);
    }

    /// <summary>
    /// Virtual keypads pass outright; others need ember, plus controller when they have a CPU, at
    /// 1.6.0.
    /// </summary>
    public static bool KeypadVirtualOrEmberAndControllerAtLeast1_6(this Keypad keypad)
    {
        if (keypad.IsVirtual)
        {
            return true;
        }

        return KeypadEmberAndControllerAtLeast(keypad, ParallelFadeVersion);
    }

    /// <summary>
    /// Virtual keypads pass outright; others need ember, plus controller when they have a CPU, at
    /// 1.7.0.
    /// </summary>
    public static bool KeypadVirtualOrEmberAndControllerAtLeast1_7B(this Keypad keypad)
    {
        if (keypad.IsVirtual)
        {
            return true;
        }

        return KeypadEmberAndControllerAtLeast(keypad, X2SupportVersion);
    }

    /// <summary>
    /// Virtual keypads pass outright; others need ember, plus controller when they have a CPU, at
    /// 1.6.0. LocationNoKeypadFailsVirtualCheck relies on it.
    /// </summary>
    public static bool KeypadVirtualOrEmberAndControllerAtLeast1_6B(this Keypad keypad)
    {
        if (keypad.IsVirtual)
        {
            return true;
        }

        return KeypadEmberAndControllerAtLeast(keypad, NominalLightSupportVersion);
    }

    /// <summary>
    /// Physical keypads are compared with RequiredKeypadFwVersion, or with 1.4.0 when that string
    /// is rejected. Virtual keypads skip versions entirely: they pass only when the location's Type
    /// is Commercial and fail in any other installation type.
    /// </summary>
    public static bool KeypadEmberAtInstallationFirmware(this Keypad keypad)
    {
        System.Version required = VersionComparer.IsValid(keypad.Location.RequiredKeypadFwVersion)
            ? new System.Version(keypad.Location.RequiredKeypadFwVersion)
            : K3IntegrationVersion;
        if (!keypad.IsVirtual)
        {
            return KeypadEmberAndControllerAtLeast(keypad, required);
        }

        if (keypad.Location.Type == InstallationTypes.Commercial)
        {
            return true;
        }

        return false;
    }

    public static bool KeypadEmberAndControllerAtLeast1_7C(this Keypad keypad)
    {
        return KeypadEmberAndControllerAtLeast(keypad, FastTransitionsVersion);
    }

    public static bool KeypadEmberAndControllerAtLeast1_7E(this Keypad keypad)
    {
        return KeypadEmberAndControllerAtLeast(keypad, X2FeaturesVersion);
    }

    public static bool KeypadEmberAndControllerAtLeast1_10A(this Keypad keypad)
    {
        return KeypadEmberAndControllerAtLeast(keypad, SmartKeypadVersion);
    }

    public static bool KeypadEmberAndControllerAtLeast1_10B(this Keypad keypad)
    {
        return KeypadEmberAndControllerAtLeast(keypad, SatelliteButtonsLinkedVersion);
    }

    public static bool KeypadEmberAndControllerAtLeast1_12B(this Keypad keypad)
    {
        return KeypadEmberAndControllerAtLeast(keypad, AssignButtonCommandsAPIVersion);
    }

    public static bool KeypadEmberAndControllerAtLeast1_10C(this Keypad keypad)
    {
        return KeypadEmberAndControllerAtLeast(keypad, MultipanTransitionSyncingVersion);
    }

    public static bool KeypadEmberAndControllerAtLeast1_10D(this Keypad keypad)
    {
        return KeypadEmberAndControllerAtLeast(keypad, SmartSaveTransitionVersion);
    }

    public static bool KeypadEmberAndControllerAtLeast1_12_2(this Keypad keypad)
    {
        return KeypadEmberAndControllerAtLeast(keypad, ZeroDimLevelAutoOnFilter);
    }

    public static bool KeypadEmberAndControllerAtLeast1_7D(this Keypad keypad)
    {
        return KeypadEmberAndControllerAtLeast(keypad, PerformanceLoggingVersion);
    }

    /// <summary>
    /// The X2 test comes first, so an X2 keypad passes even when virtual. A virtual non-X2 keypad
    /// fails. Any other keypad needs a controller version of at least 1.3.0, read without checking
    /// HasCPU.
    /// </summary>
    public static bool KeypadX2OrControllerAtLeast1_3(this Keypad keypad)
    {
        if (keypad.IsX2)
        {
            return true;
        }

        if (keypad.IsVirtual)
        {
            return false;
        }

        return KeypadControllerAtLeast(keypad, VirtualKeypadVersion);
    }

    /// <summary>
    /// Order matters: the virtual test precedes the X2 test, so a virtual X2 keypad returns false.
    /// Non-X2 physical keypads pass. An X2 keypad needs ember at least 1.12.0 and a FaceplateType
    /// other than Custom. Example: X2 at 1.12.0 with a Custom faceplate is false; with any other
    /// faceplate it is true.
    /// </summary>
    public static bool KeypadX2NonFaceplate5Supported(this Keypad keypad)
    {
        if (keypad.IsVirtual)
        {
            return false;
        }

        if (!keypad.IsX2)
        {
            return true;
        }

        if (KeypadEmberAtLeast(keypad, SatControllerVersion_AwakeButtonLEDs))
        {
            if (keypad.IsX2 && keypad.FaceplateType == FaceplateType.Custom)
            {
                return false;
            }

            return true;
        }

        return false;
    }

    /// <summary>
    /// Virtual keypads fail. Physical ones need ember, plus controller when they have a CPU, at
    /// 1.12.0.
    /// </summary>
    public static bool KeypadNonVirtualEmberAndControllerAtLeast1_12(this Keypad keypad)
    {
        if (keypad.IsVirtual)
        {
            return false;
        }

        if (KeypadEmberAndControllerAtLeast(keypad, SatControllerVersion_AwakeButtonLEDs))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// With a CPU both ember and controller must reach 1.9.0; without one only ember is compared.
    /// This is the keypad branch of DeviceSupportsFeatureAtLeast1_9.
    /// </summary>
    public static bool KeypadEmberAndControllerAtLeast1_9(this Keypad keypad)
    {
        if (keypad.HasCPU)
        {
            return KeypadEmberAndControllerAtLeast(keypad, K4FeaturesVersion);
        }

        return KeypadEmberAtLeast(keypad, K4FeaturesVersion);
    }

    /// <summary>
    /// Virtual keypads pass. Others use the ember-plus-controller helper when they have a CPU and
    /// the ember-only helper otherwise, both at 1.9.0.
    /// </summary>
    public static bool KeypadVirtualOrCpuEmberAtLeast1_9(this Keypad keypad)
    {
        if (keypad.IsVirtual)
        {
            return true;
        }

        if (keypad.HasCPU)
        {
            return KeypadEmberAndControllerAtLeast(keypad, DelayBetweenMultipanV1);
        }

        return KeypadEmberAtLeast(keypad, DelayBetweenMultipanV1);
    }

    /// <summary>
    /// Virtual keypads pass. Otherwise the threshold is 1.12.0, with the controller version checked
    /// only when the keypad HasCPU.
    /// </summary>
    public static bool KeypadVirtualOrCpuEmberAtLeast1_12(this Keypad keypad)
    {
        if (keypad.IsVirtual)
        {
            return true;
        }

        if (keypad.HasCPU)
        {
            return KeypadEmberAndControllerAtLeast(keypad, CompoundKeypadMuxSettings);
        }

        return KeypadEmberAtLeast(keypad, CompoundKeypadMuxSettings);
    }

    /// <summary>
    /// Virtual keypads and keypads whose Dimmer is null pass. Any other keypad needs ember at least
    /// 1.12.0; its controller version is not read, even when it has a CPU.
    /// </summary>
    public static bool KeypadNoDimmerOrEmberAtLeast1_12(this Keypad keypad)
    {
        if (keypad.IsVirtual)
        {
            return true;
        }

        return keypad.Dimmer == null || KeypadEmberAtLeast(keypad, CompoundKeypadMuxSettings);
    }

    /// <summary>
    /// Distributed controllers are judged on ember alone; none of their checks reads a controller
    /// version.
    /// </summary>
    public static bool DistributedControllerEmberAtLeast2_0_1(this DistributedController controller)
    {
        return DistributedControllerEmberAtLeast(controller, DefaultOnlyHubCANVersion);
    }

    /// <summary>
    /// Two-stage pattern keyed on RequiredDistributedControllerFwVersion: a valid stored value of
    /// at least 1.15.0 returns true. Otherwise the controller's ember version must reach 1.15.0.
    /// </summary>
    public static bool DistributedControllerRequiredFirmware(this DistributedController controller)
    {
        if (VersionComparer.IsValid(controller.Location.RequiredDistributedControllerFwVersion))
        {
            var current = new System.Version(controller.Location.RequiredDistributedControllerFwVersion);
            if (current >= K4SupportsDimCurveSync) return true;
        }

        return DistributedControllerEmberAtLeast(controller, K4SupportsDimCurveSync);
    }

    /// <summary>
    /// Ember at least 1.12.0; the distributed-controller branch of DeviceEmberAtLeast1_12A.
    /// </summary>
    public static bool DistributedControllerEmberAtLeast1_12(this DistributedController controller)
    {
        return DistributedControllerEmberAtLeast(controller, KeypadVersion_CommandLocking);
    }

    /// <summary>
    /// The threshold is the stored RequiredDistributedControllerFwVersion when valid, else 1.4.0;
    /// it is compared with ember only.
    /// </summary>
    public static bool DistributedControllerEmberAtFirmware(this DistributedController controller)
    {
        System.Version required = VersionComparer.IsValid(controller.Location.RequiredDistributedControllerFwVersion)
            ? new System.Version(controller.Location.RequiredDistributedControllerFwVersion)
            : K3IntegrationVersion;
        return DistributedControllerEmberAtLeast(controller, required);
    }

    /// <summary>
    /// Ember at 1.12.0; the distributed-controller branch of DeviceSupportsFeatureAtLeast1_12.
    /// </summary>
    public static bool DistributedControllerEmberAtLeast1_12B(this DistributedController controller)
    {
        return DistributedControllerEmberAtLeast(controller, CompoundKeypadMuxSettings);
    }

    /// <summary>
    /// Ember at 1.12.0; the distributed-controller branch of DeviceSupportsFeatureAtLeast1_12C.
    /// </summary>
    public static bool DistributedControllerEmberAtLeast1_12C(this DistributedController controller)
    {
        return DistributedControllerEmberAtLeast(controller, k3CCTCalFixVersion);
    }

    /// <summary>
    /// Ember at 1.7.0; the distributed-controller branch of DeviceSupportsFeatureAtLeast1_7C.
    /// </summary>
    public static bool DistributedControllerEmberAtLeast1_7(this DistributedController controller)
    {
        return DistributedControllerEmberAtLeast(controller, FastTransitionsVersion);
    }

    /// <summary>
    /// Satellites and keypads must meet 1.6.0 on ember and controller; every other device type
    /// returns false. Like each dispatcher below, it casts with as after switching on DeviceType.
    /// DeviceType must therefore agree with the runtime class, or the helper receives null.
    /// </summary>
    public static bool DeviceFeatureAtLeast1_6A(this Device device)
    {
        switch (device.DeviceType)
        {
            case Controller.DeviceTypes.Satellite:
                return SatelliteEmberAndControllerAtLeast(device as Satellite, K3LoRoomVersion);

            case Controller.DeviceTypes.Keypad:
                return KeypadEmberAndControllerAtLeast(device as Keypad, K3LoRoomVersion);

            default:
                return false;
        }
    }

    /// <summary>
    /// Satellites and keypads are compared with 1.3.1 on ember and controller; all other types
    /// return false.
    /// </summary>
    public static bool DeviceFeatureAtLeast1_3_1(this Device device)
    {
        switch (device.DeviceType)
        {
            case Controller.DeviceTypes.Satellite:
                return SatelliteEmberAndControllerAtLeast(device as Satellite, BellIconVersion);

            case Controller.DeviceTypes.Keypad:
                return KeypadEmberAndControllerAtLeast(device as Keypad, BellIconVersion);

            default:
                return false;
        }
    }

    /// <summary>
    /// Every device that is not an X2 keypad passes. An X2 keypad, virtual or not, needs ember at
    /// least 1.15.0, and its controller version is not read.
    /// </summary>
    public static bool DeviceKeypadX2EmberAtLeast1_15(this Device device)
    {
        if (!(device is Keypad) || !(device as Keypad).IsX2)
        {
            return true;
        }

        return device.GetEmberVersion() >= K4OccupancyOffsetVersion;
    }

    /// <summary>
    /// Linear lamps return false whatever their version; every other device, including non-Lamp
    /// types, needs ember at least 1.15.0.
    /// </summary>
    public static bool DeviceNonLinearLampEmberAtLeast1_15(this Device device)
    {
        System.Version required = HpdBypassMovedVersion;
        if (device is Lamp && (device as Lamp).LampType == LampKind.Linear)
        {
            return false;
        }

        return device.GetEmberVersion() >= required;
    }

    /// <summary>
    /// Lamps and satellites go to their 1.7.0 checks, and satellites also include their lamps; any
    /// other type returns false.
    /// </summary>
    public static bool DeviceLampOrSatelliteEmberAtLeast1_7(this Device device)
    {
        switch (device.DeviceType)
        {
            case Controller.DeviceTypes.Lamp:
                return LampEmberAtLeast1_7A(device as Lamp);

            case Controller.DeviceTypes.Satellite:
                return SatelliteAndLampsEmberAtLeast1_7A(device as Satellite);

            default:
                return false;
        }
    }

    /// <summary>
    /// Every type is tested at 2.0.1, but on different fields. Lamps and distributed controllers
    /// use ember only. Satellites and clouds use ember and controller but not attached lamps.
    /// Keypads use ember, plus controller when they have a CPU. Unlisted types return false.
    /// </summary>
    public static bool DeviceEmberAndControllerAtLeast2_0_1(this Device device)
    {
        switch (device.DeviceType)
        {
            case Controller.DeviceTypes.Lamp:
                return LampEmberAtLeast2_0_1(device as Lamp);

            case Controller.DeviceTypes.SatelliteCloud:
                return SatelliteCloudEmberAndControllerAtLeast2_0_1(device as SatelliteCloud);

            case Controller.DeviceTypes.Satellite:
                return SatelliteEmberAndControllerAtLeast2_0_1(device as Satellite);

            case Controller.DeviceTypes.Keypad:
                return KeypadEmberAndControllerAtLeast2_0_1(device as Keypad);

            case Controller.DeviceTypes.DistributedController:
                return DistributedControllerEmberAtLeast2_0_1(device as DistributedController);

            default:
                return false;
        }
    }

    /// <summary>
    /// Routes each type to its two-stage required-firmware check. A stored location value of at
    /// least 1.15.0 can pass a device without reading it. Unlisted types, such as rooms, return
    /// false.
    /// </summary>
    public static bool DeviceRequiredFirmwareSupported(this Device device)
    {
        switch (device.DeviceType)
        {
            case Controller.DeviceTypes.Lamp:
                return LampHasRequiredFirmware(device as Lamp);

            case Controller.DeviceTypes.Satellite:
                return SatelliteRequiredFirmwareAtLeast1_15(device as Satellite);

            case Controller.DeviceTypes.Keypad:
                return KeypadRequiredFirmwareAndLinked(device as Keypad);

            case Controller.DeviceTypes.SatelliteCloud:
                return SatelliteCloudRequiredHubFirmware(device as SatelliteCloud);

            case Controller.DeviceTypes.DistributedController:
                return DistributedControllerRequiredFirmware(device as DistributedController);

            default:
                return false;
        }
    }

    /// <summary>
    /// Distributed controllers pass without any version read. Lamps, satellites with lamps, keypads
    /// and clouds use 1.6.0. Any other type fails.
    /// </summary>
    public static bool DeviceSupportsFeatureAtLeast1_6B(this Device device)
    {
        switch (device.DeviceType)
        {
            case Controller.DeviceTypes.Lamp:
                return LampEmberAtLeast1_6(device as Lamp);

            case Controller.DeviceTypes.Satellite:
                return SatelliteAndLampsEmberAtLeast1_6(device as Satellite);

            case Controller.DeviceTypes.Keypad:
                return KeypadVirtualOrEmberAndControllerAtLeast1_6(device as Keypad);

            case Controller.DeviceTypes.SatelliteCloud:
                return SatelliteCloudEmberAndControllerAtLeast1_6(device as SatelliteCloud);

            case Controller.DeviceTypes.DistributedController:
                return true;

            default:
                return false;
        }
    }

    /// <summary>
    /// Same layout as the 1.6B dispatcher at 1.7.0: distributed controllers pass unconditionally
    /// and unlisted types fail.
    /// </summary>
    public static bool DeviceSupportsFeatureAtLeast1_7(this Device device)
    {
        switch (device.DeviceType)
        {
            case Controller.DeviceTypes.Lamp:
                return LampEmberAtLeast1_7B(device as Lamp);

            case Controller.DeviceTypes.Satellite:
                return SatelliteAndLampsEmberAtLeast1_7B(device as Satellite);

            case Controller.DeviceTypes.Keypad:
                return KeypadVirtualOrEmberAndControllerAtLeast1_7B(device as Keypad);

            case Controller.DeviceTypes.SatelliteCloud:
                return SatelliteCloudEmberAndControllerAtLeast1_7B(device as SatelliteCloud);

            case Controller.DeviceTypes.DistributedController:
                return true;

            default:
                return false;
        }
    }

    /// <summary>
    /// Each branch takes its threshold from the matching location string or the 1.4.0 fallback
    /// instead of short-circuiting on it. LocationAllDevicesSupportRequiredFirmware applies it to
    /// every non-room, non-virtual provisioned device.
    /// </summary>
    public static bool DeviceSupportsRequiredFirmware(this Device device)
    {
        switch (device.DeviceType)
        {
            case Controller.DeviceTypes.Lamp:
                return LampEmberAtLeastRequiredFirmware(device as Lamp);

            case Controller.DeviceTypes.Satellite:
                return SatelliteRequiredFirmwareAndLinearFirmware(device as Satellite);

            case Controller.DeviceTypes.Keypad:
                return KeypadEmberAtInstallationFirmware(device as Keypad);

            case Controller.DeviceTypes.SatelliteCloud:
                return SatelliteCloudEmberAndControllerAtHubFirmware(device as SatelliteCloud);

            case Controller.DeviceTypes.DistributedController:
                return DistributedControllerEmberAtFirmware(device as DistributedController);

            default:
                return false;
        }
    }

    /// <summary>
    /// The order of tests matters. A keypad without a dimmer passes first, even before its versions
    /// are read. A satellite needs itself and its lamps at 1.14.0. Any other device fails when its
    /// ember is below 1.14.0, or when it has a CPU and its controller version is below 1.14.0.
    /// </summary>
    public static bool DeviceSupportsCpuEmberAtLeast1_14(this Device device)
    {
        if (device is Keypad && (device as Keypad).Dimmer == null)
        {
            return true;
        }

        if (device is Satellite)
        {
            return SatelliteAndLampsEmberAtLeast(device as Satellite, CloudSecureVersion);
        }

        if (device.GetEmberVersion() < CloudSecureVersion)
        {
            return false;
        }

        // Every device with HasCPU set reaching this line must implement IImxDevice, since the
        // as-cast would otherwise yield null before GetControllerVersion is called.
        if (device.HasCPU && (device as IImxDevice).GetControllerVersion() < CloudSecureVersion)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// All five device kinds are checked at 1.12.0. Keypads may pass as virtual, and distributed
    /// controllers are judged on ember; other types return false.
    /// </summary>
    public static bool DeviceEmberAtLeast1_12A(this Device device)
    {
        switch (device.DeviceType)
        {
            case Controller.DeviceTypes.Lamp:
                return LampEmberAtLeast1_12(device as Lamp);

            case Controller.DeviceTypes.Satellite:
                return SatelliteEmberAndControllerAtLeast1_12(device as Satellite);

            case Controller.DeviceTypes.Keypad:
                return KeypadVirtualOrEmberAtLeast1_12(device as Keypad);

            case Controller.DeviceTypes.SatelliteCloud:
                return SatelliteCloudEmberAndControllerAtLeast1_12(device as SatelliteCloud);

            case Controller.DeviceTypes.DistributedController:
                return DistributedControllerEmberAtLeast1_12(device as DistributedController);

            default:
                return false;
        }
    }

    /// <summary>
    /// Satellites, keypads and clouds are compared on controller version only, at 1.16.1; lamps,
    /// distributed controllers and others return false.
    /// </summary>
    public static bool DeviceSatelliteKeypadCloudAtLeast1_16_1(this Device device)
    {
        switch (device.DeviceType)
        {
            case Controller.DeviceTypes.Satellite:
                return SatelliteControllerAtLeast1_16_1(device as Satellite);

            case Controller.DeviceTypes.Keypad:
                return KeypadControllerAtLeast1_16_1(device as Keypad);

            case Controller.DeviceTypes.SatelliteCloud:
                return SatelliteCloudControllerAtLeast1_16_1(device as SatelliteCloud);

            default:
                return false;
        }
    }

    /// <summary>
    /// Non-satellites return false; &amp;&amp; keeps the cast from running for them.
    /// </summary>
    public static bool DeviceSatelliteLampsAtLeast1_6B(this Device device)
    {
        return device.DeviceType == Controller.DeviceTypes.Satellite && SatelliteAndLampsEmberAtLeast1_6B(device as Satellite);
    }

    /// <summary>
    /// Non-satellites return false; a satellite's lamps are not part of this test.
    /// </summary>
    public static bool DeviceSatelliteEmberAndControllerAtLeast1_6(this Device device)
    {
        return device.DeviceType == Controller.DeviceTypes.Satellite && SatelliteEmberAndControllerAtLeast1_6(device as Satellite);
    }

    /// <summary>
    /// Unlike the 1.7D and 1.7E dispatchers, distributed controllers here must have ember at least
    /// 1.7.0 rather than passing outright.
    /// </summary>
    public static bool DeviceSupportsFeatureAtLeast1_7C(this Device device)
    {
        switch (device.DeviceType)
        {
            case Controller.DeviceTypes.Lamp:
                return LampEmberAtLeast1_7C(device as Lamp);

            case Controller.DeviceTypes.Satellite:
                return SatelliteAndLampsEmberAtLeast1_7C(device as Satellite);

            case Controller.DeviceTypes.Keypad:
                return KeypadEmberAndControllerAtLeast1_7C(device as Keypad);

            case Controller.DeviceTypes.SatelliteCloud:
                return SatelliteCloudEmberAndControllerAtLeast1_7C(device as SatelliteCloud);

            case Controller.DeviceTypes.DistributedController:
                return DistributedControllerEmberAtLeast1_7(device as DistributedController);

            default:
                return false;
        }
    }

    /// <summary>
    /// Distributed controllers have no case and fall to the default false, as do all unlisted
    /// types.
    /// </summary>
    public static bool DeviceSupportsFeatureAtLeast1_10B(this Device device)
    {
        switch (device.DeviceType)
        {
            case Controller.DeviceTypes.Lamp:
                return LampEmberAtLeast1_10B(device as Lamp);

            case Controller.DeviceTypes.Satellite:
                return SatelliteEmberAndControllerAtLeast1_10B(device as Satellite);

            case Controller.DeviceTypes.Keypad:
                return KeypadEmberAndControllerAtLeast1_10B(device as Keypad);

            case Controller.DeviceTypes.SatelliteCloud:
                return SatelliteCloudEmberAndControllerAtLeast1_10B(device as SatelliteCloud);

            default:
                return false;
        }
    }

    /// <summary>
    /// Satellites here must also have every lamp at 1.12.0. Distributed controllers fall through to
    /// false.
    /// </summary>
    public static bool DeviceSupportsFeatureAtLeast1_12B(this Device device)
    {
        switch (device.DeviceType)
        {
            case Controller.DeviceTypes.Lamp:
                return LampEmberAtLeast1_12B(device as Lamp);

            case Controller.DeviceTypes.Satellite:
                return SatelliteAndLampsEmberAtLeast1_12(device as Satellite);

            case Controller.DeviceTypes.Keypad:
                return KeypadEmberAndControllerAtLeast1_12B(device as Keypad);

            case Controller.DeviceTypes.SatelliteCloud:
                return SatelliteCloudEmberAndControllerAtLeast1_12B(device as SatelliteCloud);

            default:
                return false;
        }
    }

    /// <summary>
    /// Satellites are checked at 1.10.0 without their lamps; distributed controllers fall through
    /// to false.
    /// </summary>
    public static bool DeviceSupportsFeatureAtLeast1_10C(this Device device)
    {
        switch (device.DeviceType)
        {
            case Controller.DeviceTypes.Lamp:
                return LampEmberAtLeast1_10C(device as Lamp);

            case Controller.DeviceTypes.Satellite:
                return SatelliteEmberAndControllerAtLeast1_10C(device as Satellite);

            case Controller.DeviceTypes.Keypad:
                return KeypadEmberAndControllerAtLeast1_10C(device as Keypad);

            case Controller.DeviceTypes.SatelliteCloud:
                return SatelliteCloudEmberAndControllerAtLeast1_10C(device as SatelliteCloud);

            default:
                return false;
        }
    }

    /// <summary>
    /// Same layout as the 1.10C dispatcher; distributed controllers and unlisted types return
    /// false.
    /// </summary>
    public static bool DeviceSupportsFeatureAtLeast1_10D(this Device device)
    {
        switch (device.DeviceType)
        {
            case Controller.DeviceTypes.Lamp:
                return LampEmberAtLeast1_10D(device as Lamp);

            case Controller.DeviceTypes.Satellite:
                return SatelliteEmberAndControllerAtLeast1_10D(device as Satellite);

            case Controller.DeviceTypes.Keypad:
                return KeypadEmberAndControllerAtLeast1_10D(device as Keypad);

            case Controller.DeviceTypes.SatelliteCloud:
                return SatelliteCloudEmberAndControllerAtLeast1_10D(device as SatelliteCloud);

            default:
                return false;
        }
    }

    /// <summary>
    /// Satellites include their lamps at 1.7.0, and distributed controllers pass unconditionally.
    /// </summary>
    public static bool DeviceSupportsFeatureAtLeast1_7D(this Device device)
    {
        switch (device.DeviceType)
        {
            case Controller.DeviceTypes.Lamp:
                return LampEmberAtLeast1_7D(device as Lamp);

            case Controller.DeviceTypes.Satellite:
                return SatelliteAndLampsEmberAtLeast1_7D(device as Satellite);

            case Controller.DeviceTypes.Keypad:
                return KeypadEmberAndControllerAtLeast1_7D(device as Keypad);

            case Controller.DeviceTypes.SatelliteCloud:
                return SatelliteCloudEmberAndControllerAtLeast1_7D(device as SatelliteCloud);

            case Controller.DeviceTypes.DistributedController:
                return true;

            default:
                return false;
        }
    }

    /// <summary>
    /// Distributed controllers are compared directly on ember at 1.10.0 through the private helper,
    /// since no named wrapper exists for them at that version.
    /// </summary>
    public static bool DeviceSupportsFeatureAtLeast1_10A(this Device device)
    {
        switch (device.DeviceType)
        {
            case Controller.DeviceTypes.Lamp:
                return LampEmberAtLeast1_10A(device as Lamp);

            case Controller.DeviceTypes.Satellite:
                return SatelliteEmberAndControllerAtLeast1_10A(device as Satellite);

            case Controller.DeviceTypes.Keypad:
                return KeypadEmberAndControllerAtLeast1_10A(device as Keypad);

            case Controller.DeviceTypes.SatelliteCloud:
                return SatelliteCloudEmberAndControllerAtLeast1_10A(device as SatelliteCloud);

            case Controller.DeviceTypes.DistributedController:
                return DistributedControllerEmberAtLeast(device as DistributedController, SmartKeypadVersion);

            default:
                return false;
        }
    }

    /// <summary>
    /// Satellites are checked on ember and controller at 1.7.0 without lamps; distributed
    /// controllers pass unconditionally. LocationBroadcastAckEnabled runs this over the location.
    /// </summary>
    public static bool DeviceSupportsFeatureAtLeast1_7E(this Device device)
    {
        switch (device.DeviceType)
        {
            case Controller.DeviceTypes.Lamp:
                return LampEmberAtLeast1_7E(device as Lamp);

            case Controller.DeviceTypes.Satellite:
                return SatelliteEmberAndControllerAtLeast1_7(device as Satellite);

            case Controller.DeviceTypes.Keypad:
                return KeypadEmberAndControllerAtLeast1_7E(device as Keypad);

            case Controller.DeviceTypes.SatelliteCloud:
                return SatelliteCloudEmberAndControllerAtLeast1_7E(device as SatelliteCloud);

            case Controller.DeviceTypes.DistributedController:
                return true;

            default:
                return false;
        }
    }

    /// <summary>
    /// Distributed controllers and satellite clouds are accepted without reading versions; keypads
    /// and unlisted types are rejected. Linear lamps using this as their parent test therefore fail
    /// under a keypad parent.
    /// </summary>
    public static bool DeviceSupportsZigBeeParentFeature(this Device device)
    {
        switch (device.DeviceType)
        {
            case Controller.DeviceTypes.Lamp:
                return LampMeetsZigBeeParentRequirement(device as Lamp);

            case Controller.DeviceTypes.Satellite:
                return SatelliteAndLampsEmberAtLeast1_6C(device as Satellite);

            case Controller.DeviceTypes.DistributedController:
                return true;

            case Controller.DeviceTypes.SatelliteCloud:
                return true;

            default:
                return false;
        }
    }

    /// <summary>
    /// Unlike most dispatchers, the default is true. Only lamps and satellites can fail, both at
    /// 1.6.0, with satellites including their lamps.
    /// </summary>
    public static bool DeviceSupportsFeatureAtLeast1_6C(this Device device)
    {
        switch (device.DeviceType)
        {
            case Controller.DeviceTypes.Lamp:
                return LampEmberAtLeast1_6B(device as Lamp);

            case Controller.DeviceTypes.Satellite:
                return SatelliteAndLampsEmberAtLeast1_6D(device as Satellite);

            default:
                return true;
        }
    }

    /// <summary>
    /// True only for keypads that pass the X2-or-controller-1.3.0 rule; every other device type is
    /// false.
    /// </summary>
    public static bool DeviceIsX2KeypadSupported(this Device device)
    {
        return device.DeviceType == Controller.DeviceTypes.Keypad && KeypadX2OrControllerAtLeast1_3(device as Keypad);
    }

    /// <summary>
    /// Only satellites and lamps can pass. This is the parent test
    /// LampMeetsLinearOrSatelliteFeature1_2 uses, so a linear lamp under any other parent type
    /// fails.
    /// </summary>
    public static bool DeviceSupportsLinearOrSatelliteFeature1_2(this Device device)
    {
        switch (device.DeviceType)
        {
            case Controller.DeviceTypes.Satellite:
                return SatelliteEmberAndControllerAtLeast1_2(device as Satellite);

            case Controller.DeviceTypes.Lamp:
                return LampMeetsLinearOrSatelliteFeature1_2(device as Lamp);

            default:
                return false;
        }
    }

    /// <summary>
    /// Non-satellites return false; satellites are compared on controller version at 1.9.0.
    /// </summary>
    public static bool DeviceSatelliteControllerAtLeast1_9C(this Device device)
    {
        return device.DeviceType == Controller.DeviceTypes.Satellite && SatelliteControllerAtLeast1_9C(device as Satellite);
    }

    /// <summary>
    /// Satellite clouds have no case here and fall to false. A linear lamp whose parent is a cloud
    /// therefore fails LampEmberAndParentZigBeeAtLeast1_9. Distributed controllers pass
    /// unconditionally.
    /// </summary>
    public static bool DeviceSupportsFeatureAtLeast1_9(this Device device)
    {
        switch (device.DeviceType)
        {
            case Controller.DeviceTypes.Lamp:
                return LampEmberAndParentZigBeeAtLeast1_9(device as Lamp);

            case Controller.DeviceTypes.Satellite:
                return SatelliteEmberAndControllerAtLeast1_9(device as Satellite);

            case Controller.DeviceTypes.Keypad:
                return KeypadEmberAndControllerAtLeast1_9(device as Keypad);

            case Controller.DeviceTypes.DistributedController:
                return true;

            default:
                return false;
        }
    }

    /// <summary>
    /// All listed types use 1.9.0, with virtual keypads passing outright and distributed
    /// controllers passing unconditionally. LocationAllDevicesSupportFeatureAtLeast1_9 is built on
    /// it.
    /// </summary>
    public static bool DeviceSupportsFeatureAtLeast1_9C(this Device device)
    {
        switch (device.DeviceType)
        {
            case Controller.DeviceTypes.Lamp:
                return LampEmberAtLeast1_9(device as Lamp);

            case Controller.DeviceTypes.Satellite:
                return SatelliteAndLampsEmberAtLeast1_9(device as Satellite);

            case Controller.DeviceTypes.Keypad:
                return KeypadVirtualOrCpuEmberAtLeast1_9(device as Keypad);

            case Controller.DeviceTypes.SatelliteCloud:
                return SatelliteCloudEmberAndControllerAtLeast1_9(device as SatelliteCloud);

            case Controller.DeviceTypes.DistributedController:
                return true;

            default:
                return false;
        }
    }

    /// <summary>
    /// Every listed type is compared with 1.12.0, except linear lamps, whose own floor is 1.2.0
    /// plus this same test on their parent. LocationSupportsRemoteShowCached is built on it.
    /// </summary>
    public static bool DeviceSupportsFeatureAtLeast1_12(this Device device)
    {
        switch (device.DeviceType)
        {
            case Controller.DeviceTypes.Lamp:
                return LampEmberAndParentZigBeeAtLeast1_12(device as Lamp);

            case Controller.DeviceTypes.Satellite:
                return SatelliteAndLampsEmberAtLeast1_12C(device as Satellite);

            case Controller.DeviceTypes.Keypad:
                return KeypadVirtualOrCpuEmberAtLeast1_12(device as Keypad);

            case Controller.DeviceTypes.SatelliteCloud:
                return SatelliteCloudEmberAndControllerAtLeast1_12C(device as SatelliteCloud);

            case Controller.DeviceTypes.DistributedController:
                return DistributedControllerEmberAtLeast1_12B(device as DistributedController);

            default:
                return false;
        }
    }

    /// <summary>
    /// Clouds always pass and keypads without a dimmer pass. Linear lamps defer to their parent;
    /// other devices need 1.12.0 on the fields their helper reads.
    /// </summary>
    public static bool DeviceSupportsFeatureAtLeast1_12C(this Device device)
    {
        switch (device.DeviceType)
        {
            case Controller.DeviceTypes.Lamp:
                return LampEmberAndParentZigBeeAtLeast1_12C(device as Lamp);

            case Controller.DeviceTypes.Satellite:
                return SatelliteAndLampsEmberAtLeast1_12D(device as Satellite);

            case Controller.DeviceTypes.Keypad:
                return KeypadNoDimmerOrEmberAtLeast1_12(device as Keypad);

            case Controller.DeviceTypes.SatelliteCloud:
                return SatelliteCloudAlwaysSupported(device as SatelliteCloud);

            case Controller.DeviceTypes.DistributedController:
                return DistributedControllerEmberAtLeast1_12C(device as DistributedController);

            default:
                return false;
        }
    }

    /// <summary>
    /// Only lamps and satellites can pass. For lamps only linear ones can pass, and they walk up
    /// their parent chain at 1.9.0.
    /// </summary>
    public static bool DeviceSupportsFeatureAtLeast1_9D(this Device device)
    {
        switch (device.DeviceType)
        {
            case Controller.DeviceTypes.Lamp:
                return LinearLampEmberAndParentZigBeeAtLeast1_9(device as Lamp);

            case Controller.DeviceTypes.Satellite:
                return SatelliteAndLampsEmberAtLeast1_9A(device as Satellite);

            default:
                return false;
        }
    }

    /// <summary>
    /// Devices without a CPU return false before the switch, so their controller version is never
    /// read. Satellites, keypads and clouds then need controller 1.10.0.
    /// </summary>
    public static bool DeviceCpuControllerAtLeast1_10(this Device device)
    {
        if (!device.HasCPU)
        {
            return false;
        }

        switch (device.DeviceType)
        {
            case Controller.DeviceTypes.Satellite:
                return SatelliteControllerAtLeast(device as Satellite, SahariLongPressLpTimeOrientation);

            case Controller.DeviceTypes.Keypad:
                return KeypadControllerAtLeast(device as Keypad, SahariLongPressLpTimeOrientation);

            case Controller.DeviceTypes.SatelliteCloud:
                return SatelliteCloudControllerAtLeast(device as SatelliteCloud, SahariLongPressLpTimeOrientation);

            default:
                return false;
        }
    }

    /// <summary>
    /// Same CPU gate as the 1.10 check, with a 1.12.0 controller threshold.
    /// </summary>
    public static bool DeviceCpuControllerAtLeast1_12(this Device device)
    {
        if (!device.HasCPU)
        {
            return false;
        }

        switch (device.DeviceType)
        {
            case Controller.DeviceTypes.Satellite:
                return SatelliteControllerAtLeast(device as Satellite, SimpleStatusLampDeviceRequired);

            case Controller.DeviceTypes.Keypad:
                return KeypadControllerAtLeast(device as Keypad, SimpleStatusLampDeviceRequired);

            case Controller.DeviceTypes.SatelliteCloud:
                return SatelliteCloudControllerAtLeast(device as SatelliteCloud, SimpleStatusLampDeviceRequired);

            default:
                return false;
        }
    }

    /// <summary>
    /// True when the ember version strings compare equal under VersionComparer.AreEqual. Failing
    /// that, it is true when both devices implement IImxDevice and their ImxVersion strings compare
    /// equal. A match on either pair alone is enough, so devices with different ember versions can
    /// still share a version.
    /// </summary>
    public static bool DevicesShareVersion(this Device device, Device other)
    {
        if (VersionComparer.AreEqual(device.EmberVersion, other.EmberVersion))
        {
            return true;
        }

        if (device is IImxDevice && other is IImxDevice &&
            VersionComparer.AreEqual(((IImxDevice)device).ImxVersion, ((IImxDevice)other).ImxVersion))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Builds a set of failure reports for one device. CPU devices are checked against a minimum
    /// CPU version. Lamps are checked on chip firmware major version and, for ComHwVersion 1, on
    /// ember version. Satellites are checked on their lamps. A device that trips no rule gets an
    /// empty set.
    /// </summary>
    public static HashSet<IFailureInfo> DeviceValidationReports(this Device device)
    {
        var reports = new HashSet<IFailureInfo>();
        FirmwareVersion cpuVersion = null;
        if (device.HasCPU)
        {
            // The as-cast assumes every device with HasCPU implements IImxDevice; the parse result
            // stays null for devices without a CPU.
            cpuVersion = VersionComparer.Parse((device as IImxDevice).ImxVersion);
        }

        if (cpuVersion != null)
        {
            // Minimum CPU firmware of 1.2.1; VersionComparer.IsOlder decides whether the parsed
            // version falls short of it.
            var minimumCpuVersion = new FirmwareVersion { Major = 1, Minor = 2, Patch = 1 };
            if (VersionComparer.IsOlder(cpuVersion, minimumCpuVersion))
            {
                reports.Add(new CpuTooOld<Device>(device, ""));
            }
        }

        if (device is Lamp)
        {
            var lamp = device as Lamp;
            // Any lamp whose chip firmware has major version 1 gets a report, whatever its ember
            // version.
            if (VersionComparer.Parse(lamp.ChipFirmwareVersion).Major == 1)
            {
                reports.Add(new UnsupportedParK3150<Lamp>(lamp, ""));
            }

            int comHwVersion;
            // int.TryParse leaves 0 on failure, so a missing or non-numeric ComHwVersion never
            // enters the branch below.
            int.TryParse(lamp.ComHwVersion, out comHwVersion);
            if (comHwVersion == 1)
            {
                var emberVersion = VersionComparer.Parse(lamp.EmberVersion);
                // Example: ember 1.5.9 adds a report, while 1.6.0, 2.0.0 and 0.9.0 do not, because
                // the major version must be exactly 1 and the minor below 6.
                if (emberVersion.Major == 1 && emberVersion.Minor < 6)
                {
                    reports.Add(new UnsupportedParK3150<Lamp>(lamp, ""));
                }
            }
        }

        if (device is Satellite)
        {
            // One LinearTooOld report for the satellite if any provisioned lamp matches
            // lampHasBuildId; Any stops at the first match.
            if ((device as Satellite).ProvisionedLamps.Any(lampHasBuildId))
            {
                reports.Add(new LinearTooOld(device as Satellite, ""));
            }
        }

        return reports;
    }

    /// <summary>
    /// Only Commercial installations are examined; every other type returns true. Lamps are drawn
    /// from location.Lamps and satellites from location.Satellites, filtered by IsProvisioned
    /// rather than taken from ProvisionedDevices. Lamps are compared on ember and satellites on
    /// controller version, both at 1.10.
    /// </summary>
    public static bool LocationAllLampsAndSatellitesAtLeast1_10(this Location location)
    {
        if (location.Type == InstallationTypes.Commercial)
        {
            // ToArray snapshots the filtered lamps before the loop; the first lamp below the
            // threshold ends the method with false.
            foreach (var lamp in location.Lamps.Where(isProvisionedProgrammingDevice).ToArray())
            {
                if (!LampEmberAtLeast(lamp, MinLampVersionForMatterSrVersion))
                {
                    return false;
                }
            }

            foreach (var satellite in location.Satellites.Where(isProvisionedProgrammingDevice).ToArray())
            {
                // Satellites are judged on controller version here; their ember version and
                // attached lamps are not read.
                if (!SatelliteControllerAtLeast(satellite, MinLampVersionForMatterSrVersion))
                {
                    return false;
                }
            }
        }

        return true;
    }

    public static bool LocationAllDevicesSupportLampAndSatelliteFeature(this Location location)
    {
        // Runs only over provisioned lamps and satellites through isK3K4Lamp; a location with
        // neither returns true.
        return AreAllProvisionedLampsAndSatellitesUpToVersion(location, DeviceLampOrSatelliteEmberAtLeast1_7);
    }

    public static bool LocationAllDevicesSupportCpuEmberAtLeast1_14(this Location location)
    {
        // Covers every provisioned device except rooms and virtual devices; keypads without a
        // dimmer pass automatically inside the predicate.
        return AreAllProvisionedDevicesUpToVersion(location, DeviceSupportsCpuEmberAtLeast1_14);
    }

    public static bool LocationAllDevicesSupportRequiredFirmware(this Location location)
    {
        // Every non-room, non-virtual device must meet its location-derived or 1.4.0 threshold.
        return AreAllProvisionedDevicesUpToVersion(location, DeviceSupportsRequiredFirmware);
    }

    public static bool LocationAllDevicesSupportEmberAtLeast1_12A(this Location location)
    {
        // All non-room, non-virtual devices at 1.12.0 on their kind's fields.
        return AreAllProvisionedDevicesUpToVersion(location, DeviceEmberAtLeast1_12A);
    }

    public static bool LocationAllDevicesSupportFeatureAtLeast1_6B(this Location location)
    {
        // All non-room, non-virtual devices at 1.6.0; distributed controllers pass
        // unconditionally.
        return AreAllProvisionedDevicesUpToVersion(location, DeviceSupportsFeatureAtLeast1_6B);
    }

    public static bool LocationNoDeviceFailsFeatureAtLeast1_6C(this Location location)
    {
        // Only lamps and satellites are visited, so the predicate's default true for other types
        // never matters here.
        return AreAllProvisionedLampsAndSatellitesUpToVersion(location, DeviceSupportsFeatureAtLeast1_6C);
    }

    public static bool LocationAllDevicesSupportSatelliteFeature(this Location location)
    {
        // All non-room, non-virtual devices at 1.7.0.
        return AreAllProvisionedDevicesUpToVersion(location, DeviceSupportsFeatureAtLeast1_7C);
    }

    public static bool LocationAllDevicesSupportFeatureAtLeast1_7D(this Location location)
    {
        // All non-room, non-virtual devices at 1.7.0; distributed controllers pass
        // unconditionally.
        return AreAllProvisionedDevicesUpToVersion(location, DeviceSupportsFeatureAtLeast1_7D);
    }

    public static bool LocationAllDevicesSupportFeatureAtLeast1_10A(this Location location)
    {
        // All non-room, non-virtual devices at 1.10.0, with distributed controllers judged on
        // ember.
        return AreAllProvisionedDevicesUpToVersion(location, DeviceSupportsFeatureAtLeast1_10A);
    }

    public static bool LocationAllSatellitesSupportEmberAtLeast1_10B(this Location location)
    {
        // Every provisioned satellite, virtual or not, must have ember and controller at 1.10.0.
        return AreAllProvisionedSatellitesUpToVersion(location, SatelliteEmberAndControllerAtLeast1_10B);
    }

    /// <summary>
    /// A Disabled setting returns false without scanning devices and is left unchanged. Any other
    /// value triggers a full scan whose result is written back as Enabled or NotSupported. A
    /// NotSupported location is re-checked on every call and can switch to Enabled once its devices
    /// are upgraded.
    /// </summary>
    public static bool LocationBroadcastAckEnabled(this Location location)
    {
        if (location.BroadcastAckEnabled == BroadcastAckSetting.Disabled)
        {
            return false;
        }

        bool supported = AreAllProvisionedDevicesUpToVersion(location, DeviceSupportsFeatureAtLeast1_7E);
        location.BroadcastAckEnabled = supported ? BroadcastAckSetting.Enabled : BroadcastAckSetting.NotSupported;
        return supported;
    }

    public static bool LocationNoLampFailsLinearCheck(this Location location)
    {
        // Despite the helper's name, this returns true only when no provisioned lamp fails
        // LampMeetsLinearCheck; a location with no lamps returns true.
        return AreAnyProvisionedLampsUpToVersion(location, LampMeetsLinearCheck);
    }

    public static bool LocationNoLampFailsChipCheck(this Location location)
    {
        // True when every provisioned lamp passes LampMeetsChipCheck, and true when there are no
        // lamps.
        return AreAnyProvisionedLampsUpToVersion(location, LampMeetsChipCheck);
    }

    public static bool LocationNoKeypadFailsVirtualCheck(this Location location)
    {
        // Virtual keypads are skipped by the aggregator, so only physical keypads need ember, plus
        // controller when they have a CPU, at 1.6.0.
        return AreAllProvisionedKeypadsUpToVersion(location, KeypadVirtualOrEmberAndControllerAtLeast1_6B);
    }

    public static bool LocationAllDevicesSupportLampFeature(this Location location)
    {
        // Every non-room, non-virtual device must reach 2.0.1 on the fields its kind uses.
        return AreAllProvisionedDevicesUpToVersion(location, DeviceEmberAndControllerAtLeast2_0_1);
    }

    /// <summary>
    /// Returns whether every non-room, non-virtual device passes its required-firmware check. Only
    /// on success, all six required-version strings on the location are overwritten with "1.15.0".
    /// After that, each two-stage required-firmware check returns true from the stored value
    /// without reading device versions. On failure the strings are left untouched.
    /// </summary>
    public static bool LocationUpdateRequiredFirmwareVersions(this Location location)
    {
        bool allSupported = AreAllProvisionedDevicesUpToVersion(location, DeviceRequiredFirmwareSupported);
        if (allSupported)
        {
            string required = K4SupportsDimCurveSync.ToString();
            location.RequiredHubFwVersion = required;
            location.RequiredKeypadFwVersion = required;
            location.RequiredLampFwVersion = required;
            location.RequiredLinearFwVersion = required;
            location.RequiredSatelliteFwVersion = required;
            location.RequiredDistributedControllerFwVersion = required;
        }

        return allSupported;
    }

    public static bool LocationNoDeviceFailsUpgradeCheck(this Location location)
    {
        // Checks physical keypads and all provisioned satellites at 1.6.0 on ember and controller;
        // lamps and other types are not visited.
        return AreAllProvisionedProgrammingDevicesUpToVersion(location, DeviceFeatureAtLeast1_6A);
    }

    public static bool LocationAllDevicesSupportSatelliteCloudFeature(this Location location)
    {
        // All non-room, non-virtual devices at 1.7.0; satellites include their lamps.
        return AreAllProvisionedDevicesUpToVersion(location, DeviceSupportsFeatureAtLeast1_7);
    }

    public static bool LocationNoDeviceFailsKeypadCheck(this Location location)
    {
        // Physical keypads and all satellites at 1.3.1 on ember and controller.
        return AreAllProvisionedProgrammingDevicesUpToVersion(location, DeviceFeatureAtLeast1_3_1);
    }

    public static bool LocationAllSatellitesSupportEmberAtLeast1_7(this Location location)
    {
        // Every provisioned satellite needs controller 1.7.0.
        return AreAllProvisionedSatellitesUpToVersion(location, SatelliteControllerAtLeast1_7A);
    }

    public static bool LocationAllSatellitesSupportControllerAtLeast1_9(this Location location)
    {
        // Every provisioned satellite needs controller 1.9.0.
        return AreAllProvisionedSatellitesUpToVersion(location, SatelliteControllerAtLeast1_9B);
    }

    public static bool LocationAllDevicesSupportFeatureAtLeast1_9(this Location location)
    {
        // All non-room, non-virtual devices must pass the 1.9.0 dispatcher.
        return AreAllProvisionedDevicesUpToVersion(location, DeviceSupportsFeatureAtLeast1_9C);
    }

    /// <summary>
    /// When SupportsRemoteShowCached reads false, SupportsRemoteShowCache is recomputed from a full
    /// device scan and the presence of a time trigger runner. The method then returns
    /// SupportsRemoteShowCache whether or not it was recomputed.
    /// </summary>
    public static bool LocationSupportsRemoteShowCached(this Location location)
    {
        if (!location.SupportsRemoteShowCached)
        {
            // && short-circuits, so GetTimeTriggerRunner is called only after every device has
            // passed.
            location.SupportsRemoteShowCache = (AreAllProvisionedDevicesUpToVersion(location, DeviceSupportsFeatureAtLeast1_12) &&
                                               location.GetTimeTriggerRunner() != null);
        }

        return location.SupportsRemoteShowCache;
    }

    public static bool LocationAllDevicesSupportFeatureAtLeast1_12C(this Location location)
    {
        return AreAllProvisionedDevicesUpToVersion(location, DeviceSupportsFeatureAtLeast1_12C);
    }

    public static bool LocationNoLampFailsX2Check(this Location location)
    {
        // Unlike the other lamp aggregations, this returns true when at least one provisioned
        // Standard lamp falls inside the chip and ember window. It returns false when there are no
        // Standard lamps at all.
        return AreAnyProvisionedStandardLamps(location, LampMeetsChipVersionRange);
    }

    /// <summary>
    /// When AnalogScalingCached reads false, SupportsAICache is recomputed over lamps and
    /// satellites at 1.12.0, satellites including their lamps. SupportsAICache is returned either
    /// way.
    /// </summary>
    public static bool LocationSupportsAICached(this Location location)
    {
        if (!location.AnalogScalingCached)
        {
            location.SupportsAICache = AreAllProvisionedLampsAndSatellitesUpToVersion(location, DeviceSupportsFeatureAtLeast1_12B);
        }

        return location.SupportsAICache;
    }

    public static bool LocationNoDeviceFailsEmberCheck(this Location location)
    {
        // Lamps and satellites only, at 1.7.0, satellites including their lamps.
        return AreAllProvisionedLampsAndSatellitesUpToVersion(location, DeviceSupportsFeatureAtLeast1_7D);
    }

    /// <summary>
    /// False when the location has no time trigger runner. Otherwise the runner must implement
    /// IImxDevice for the cast, and its controller version must reach 1.15.0.
    /// </summary>
    public static bool LocationTimeTriggerRunnerControllerAtLeast1_15(this Location location)
    {
        Device timeSource = location.GetTimeTriggerRunner();
        if (timeSource == null)
        {
            return false;
        }

        return (timeSource as IImxDevice).GetControllerVersion() >= RequiredForClockTriggerNetworkTime;
    }

    /// <summary>
    /// The explicit cast to LocationMetaData throws if the location is not one. It runs only when
    /// IsMultipanCapable is true. Every provisioned satellite cloud must then have controller
    /// 1.14.0; a location with no clouds passes that last part.
    /// </summary>
    public static bool LocationMultipanSecureInstallation(this Location location)
    {
        return location.IsMultipanCapable && ((LocationMetaData)location).IsSecureInstallation &&
                AreAllProvisionedSatelliteCloudsUpToVersion(location, SatelliteCloudControllerAtLeast1_14C);
    }

    /// <summary>
    /// Returns true when no provisioned lamp fails compare, which is an every-lamp test despite the
    /// name. The query is lazy, and Any stops at the first failing lamp.
    /// </summary>
    private static bool AreAnyProvisionedLampsUpToVersion(Location location, Func<Lamp, bool> compare)
    {
        var lampsTooOld = from device in location.ProvisionedDevices
                          where (device.DeviceType == Controller.DeviceTypes.Lamp) && !compare(device as Lamp)
                          select device;

        return !lampsTooOld.Any();
    }

    /// <summary>
    /// Returns true as soon as one provisioned Standard lamp satisfies compare. &amp;&amp; keeps
    /// compare from running on non-standard lamps.
    /// </summary>
    private static bool AreAnyProvisionedStandardLamps(Location location, Func<Lamp, bool> compare)
    {
        var matchingLamps = from device in location.ProvisionedDevices
                            where (device.DeviceType == Controller.DeviceTypes.Lamp) && (device as Lamp).LampType == LampKind.Standard && compare(device as Lamp)
                            select device;

        return matchingLamps.Any();
    }

    /// <summary>
    /// Visits lamps and satellites through isK3K4Lamp and returns true when none fails; an empty
    /// selection returns true.
    /// </summary>
    private static bool AreAllProvisionedLampsAndSatellitesUpToVersion(Location location, Func<Device, bool> compare)
    {
        var devicesTooOld = location.ProvisionedDevices
                            .Where(isK3K4Lamp)
                            .Where(device => !compare(device));

        return !devicesTooOld.Any();
    }

    /// <summary>
    /// Rooms and virtual devices are excluded before compare runs. Each dispatcher's default branch
    /// therefore applies only to the remaining types. Any stops at the first failure.
    /// </summary>
    private static bool AreAllProvisionedDevicesUpToVersion(Location location, Func<Device, bool> compare)
    {
        var devicesTooOld = from device in location.ProvisionedDevices
                            where ((device.DeviceType != Controller.DeviceTypes.Room) && !device.IsVirtual && !compare(device))
                            select device;

        return !devicesTooOld.Any();
    }

    /// <summary>
    /// Virtual keypads are skipped; true when no physical keypad fails or when there are none.
    /// </summary>
    private static bool AreAllProvisionedKeypadsUpToVersion(Location location, Func<Keypad, bool> compare)
    {
        return !location.ProvisionedDevices.Any(device =>
            device.DeviceType == Controller.DeviceTypes.Keypad && !device.IsVirtual && !compare(device as Keypad));
    }

    /// <summary>
    /// No virtual filter here: every provisioned satellite is tested.
    /// </summary>
    private static bool AreAllProvisionedSatellitesUpToVersion(Location location, Func<Satellite, bool> compare)
    {
        return !location.ProvisionedDevices.Any(device =>
            device.DeviceType == Controller.DeviceTypes.Satellite && !compare(device as Satellite));
    }

    /// <summary>
    /// Every provisioned satellite cloud is tested; none present means true.
    /// </summary>
    private static bool AreAllProvisionedSatelliteCloudsUpToVersion(Location location, Func<SatelliteCloud, bool> compare)
    {
        return !location.ProvisionedDevices.Any(device =>
            device.DeviceType == Controller.DeviceTypes.SatelliteCloud && !compare(device as SatelliteCloud));
    }

    /// <summary>
    /// Selects with is-type tests rather than DeviceType, unlike the other aggregators. Physical
    /// keypads are scanned first, and the second scan over satellites runs only if no keypad
    /// failed.
    /// </summary>
    private static bool AreAllProvisionedProgrammingDevicesUpToVersion(Location location, Func<Device, bool> compare)
    {
        return !location.ProvisionedDevices.Any(device => device is Keypad && !device.IsVirtual && !compare(device)) &&
               !location.ProvisionedDevices.Any(device => device is Satellite && !compare(device));
    }

    /// <summary>
    /// Plain ember comparison shared by all lamp checks; a Version(1,10) threshold accepts a lamp
    /// reporting 1.10.0.
    /// </summary>
    public static bool LampEmberAtLeast(Lamp lamp, System.Version minEmberVersion)
    {
        return lamp.GetEmberVersion() >= minEmberVersion;
    }

    /// <summary>
    /// Strict upper bound: equal versions return false.
    /// </summary>
    private static bool LampEmberBelow(Lamp lamp, System.Version maxEmberVersion)
    {
        return lamp.GetEmberVersion() < maxEmberVersion;
    }

    /// <summary>
    /// Ember only, regardless of HasCPU; used where a keypad's controller version is deliberately
    /// not part of the test.
    /// </summary>
    private static bool KeypadEmberAtLeast(Keypad keypad, System.Version minEmberVersion)
    {
        return keypad.GetEmberVersion() >= minEmberVersion;
    }

    /// <summary>
    /// Ember-only comparison; all distributed-controller checks go through it.
    /// </summary>
    private static bool DistributedControllerEmberAtLeast(DistributedController controller, System.Version minEmberVersion)
    {
        return controller.GetEmberVersion() >= minEmberVersion;
    }

    /// <summary>
    /// Controller-only comparison; the satellite's ember version and lamps are not read.
    /// </summary>
    private static bool SatelliteControllerAtLeast(Satellite satellite, System.Version minControllerVersion)
    {
        return satellite.GetControllerVersion() >= minControllerVersion;
    }

    /// <summary>
    /// Controller-only comparison with no HasCPU guard.
    /// </summary>
    private static bool KeypadControllerAtLeast(Keypad keypad, System.Version minControllerVersion)
    {
        return keypad.GetControllerVersion() >= minControllerVersion;
    }

    /// <summary>
    /// Controller-only comparison for satellite clouds.
    /// </summary>
    private static bool SatelliteCloudControllerAtLeast(SatelliteCloud cloud, System.Version minControllerVersion)
    {
        return cloud.GetControllerVersion() >= minControllerVersion;
    }

    // check that a satellite and it's lamps are all greater than or equal to the provided version
    private static bool SatelliteAndLampsEmberAtLeast(Satellite satellite, System.Version minEmberVersion)
    {
        // The satellite's own ember and controller are tested first; a failure there returns
        // before any lamp is read.
        if (!SatelliteEmberAndControllerAtLeast(satellite, minEmberVersion))
        {
            return false;
        }

        // With no provisioned lamps, the satellite's own result stands and the method returns
        // true.
        if (satellite.ProvisionedLamps.Any())
        {
            // ToArray copies the lamps before iterating, and the first lamp below the threshold
            // returns false.
            foreach (var lamp in satellite.ProvisionedLamps.ToArray())
            {
                if (!LampEmberAtLeast(lamp, minEmberVersion))
                {
                    return false;
                }
            }
        }

        return true;
    }

    // check that the lamps connected to a satellite are all greater than or equal to the provided version
    private static bool SatelliteLampsEmberAtLeast(Satellite satellite, System.Version minEmberVersion)
    {
        // A satellite with no provisioned lamps passes, and the satellite's own versions are never
        // read.
        if (satellite.ProvisionedLamps.Any())
        {
            foreach (var lamp in satellite.ProvisionedLamps.ToArray())
            {
                if (!LampEmberAtLeast(lamp, minEmberVersion))
                {
                    return false;
                }
            }
        }

        return true;
    }

    // keypads are greater then or equal to the given set
    public static bool KeypadEmberAndControllerAtLeast(Keypad keypad, System.Version minVersion)
    {
        // The controller version is compared only for keypads with a CPU, and both values must
        // reach the same threshold.
        if (keypad.HasCPU)
        {
            return keypad.GetEmberVersion() >= minVersion && keypad.GetControllerVersion() >= minVersion;
        }

        return keypad.GetEmberVersion() >= minVersion;
    }

    // satellites are greater then or equal to the given set
    public static bool SatelliteEmberAndControllerAtLeast(Satellite satellite, System.Version minVersion)
    {
        // Both values are always compared, with no HasCPU guard, unlike the keypad helper.
        return (satellite.GetEmberVersion() >= minVersion
                && satellite.GetControllerVersion() >= minVersion);
    }

    /// <summary>
    /// Both ember and controller must reach minVersion; failing either fails the cloud.
    /// </summary>
    public static bool SatelliteCloudEmberAndControllerAtLeast(SatelliteCloud cloud, System.Version minVersion)
    {
        return (cloud.GetEmberVersion() >= minVersion && cloud.GetControllerVersion() >= minVersion);
    }

    /// <summary>
    /// Chip-version comparison used only by lamp checks.
    /// </summary>
    private static bool LampChipAtLeast(Lamp lamp, System.Version minChipVersion)
    {
        return (lamp.GetChipVersion() >= minChipVersion);
    }

    /// <summary>
    /// Strict upper bound on the chip version: equal returns false.
    /// </summary>
    private static bool LampChipBelow(Lamp lamp, System.Version maxChipVersion)
    {
        return (lamp.GetChipVersion() < maxChipVersion);
    }

    /// <summary>
    /// The null test comes first, so SupportsLinearUpgrade, which throws for non-linear lamps, and
    /// Contains are reached only for a non-null EmberVersion. The "0.0.0" test is a substring
    /// match, so any version text containing that sequence is excluded.
    /// </summary>
    private static bool lampHasBuildId(Lamp lamp)
    {
        return lamp.EmberVersion != null && !lamp.SupportsLinearUpgrade() && !lamp.EmberVersion.Contains("0.0.0");
    }

    /// <summary>
    /// Lamp overload of the provisioning filter; Where picks this or the Satellite overload by the
    /// sequence element type.
    /// </summary>
    private static bool isProvisionedProgrammingDevice(Lamp lamp)
    {
        return lamp.IsProvisioned;
    }

    /// <summary>
    /// Satellite overload of the same filter, used for location.Satellites.
    /// </summary>
    private static bool isProvisionedProgrammingDevice(Satellite satellite)
    {
        return satellite.IsProvisioned;
    }

    /// <summary>
    /// Despite the name, accepts both the Lamp and Satellite device types, so the
    /// lamps-and-satellites aggregator visits satellites too.
    /// </summary>
    private static bool isK3K4Lamp(Device device)
    {
        return device.DeviceType == Controller.DeviceTypes.Lamp ||
            device.DeviceType == Controller.DeviceTypes.Satellite;
    }
}
