/*
 * Returns a CheckResult saying whether a device fits the project it belongs to. Validate reads the
 * device's Project, answers Unknown when there is none and Ok for a Legacy project, then picks a
 * type-specific validator by DeviceType and casts the device to match. Each validator runs the
 * shared IsCompatible rules first, then any version and hardware checks, so the first failing step
 * decides the result. Group checks fold the same endpoint checks over every child, and all version
 * checks share one static minimum.
 */
using LampProtocol = EnumCodec;
public static class DeviceStateExtensions
{
    /// <summary>
    /// Only CheckResult.Ok gives true; the answer comes from the device's own Project through
    /// Validate.
    /// </summary>
    public static bool MatchesLicense(this Device device, Project project)
    {
        return device.Validate() == CheckResult.Ok;
    }
    public static CheckResult Validate(this Device device)
    {
        var systemConfiguration = device.Project;
        // A missing project gives Unknown before any type dispatch, and a Legacy project gives Ok
        // for every device type without running the specific checks.
        if (systemConfiguration == null)
        {
            return CheckResult.Unknown;
        }
        else if (systemConfiguration.State == DeviceBase.ElementState.Legacy)
        {
            return CheckResult.Ok;
        }
        // The cast in each case matches the DeviceType value. Each validator re-reads the project
        // and repeats the null check, so it can also be called directly.
        switch (device.DeviceType)
        {
            case Oblania.Controller.Controller.DeviceTypes.Bridge:
                return (device as ChildDevice).ValidateEndpoint();
            case Oblania.Controller.Controller.DeviceTypes.System:
                return (device as DeviceGroup).ValidateEndpointGroup();
            case Oblania.Controller.Controller.DeviceTypes.Keypad:
                return (device as CacheContext).ValidateGateway();
            case Oblania.Controller.Controller.DeviceTypes.Remote:
                return (device as DeviceItem).ValidateBridge();
            case Oblania.Controller.Controller.DeviceTypes.VeraBridge:
                return (device as ChunkDescriptor).ValidateRepeater();
            default:
                return CheckResult.Unknown;
        }
    }
    public static CheckResult ValidateEndpoint(this ChildDevice endpoint)
    {
        var systemConfiguration = ((Device)endpoint).Project;
        if (systemConfiguration == null)
        {
            return CheckResult.Unknown;
        }
        // Only Legacy and Current are handled here; any other state, such as Transitional, gives
        // Unknown.
        switch (systemConfiguration.State)
        {
            case DeviceBase.ElementState.Legacy:
                return CheckResult.Ok;
            case DeviceBase.ElementState.Current:
                // The order is fixed: compatibility, then firmware, then hardware. An endpoint
                // that fails both the firmware and the hardware check reports OutdatedFirmware.
                if (!IsCompatible(endpoint, systemConfiguration))
                {
                    return CheckResult.Incompatible;
                }
                else if (!endpoint.MeetsMinimumVersion())
                {
                    return CheckResult.OutdatedFirmware;
                }
                else if (!endpoint.HardwareSupported())
                {
                    return CheckResult.UnsupportedHardware;
                }
                else
                {
                    return CheckResult.Ok;
                }
            default:
                return CheckResult.Unknown;
        }
    }
    public static CheckResult ValidateBridge(this DeviceItem bridge)
    {
        var systemConfiguration = ((Device)bridge).Project;
        if (systemConfiguration == null)
        {
            return CheckResult.Unknown;
        }
        switch (systemConfiguration.State)
        {
            case DeviceBase.ElementState.Legacy:
                return CheckResult.Ok;
            case DeviceBase.ElementState.Current:
                // For bridges, BridgeSupported is the only step after compatibility, and its
                // failure is reported as OutdatedFirmware.
                if (!IsCompatible(bridge, systemConfiguration))
                {
                    return CheckResult.Incompatible;
                }
                else if (!bridge.BridgeSupported())
                {
                    return CheckResult.OutdatedFirmware;
                }
                else
                {
                    return CheckResult.Ok;
                }
            default:
                return CheckResult.Unknown;
        }
    }
    public static CheckResult ValidateEndpointGroup(this DeviceGroup group)
    {
        var systemConfiguration = ((Device)group).Project;
        if (systemConfiguration == null)
        {
            return CheckResult.Unknown;
        }
        switch (systemConfiguration.State)
        {
            case DeviceBase.ElementState.Legacy:
                return CheckResult.Ok;
            case DeviceBase.ElementState.Current:
                // Same order as ValidateEndpoint, but the version and hardware steps cover the
                // group and all of its children.
                if (!IsCompatible(group, systemConfiguration))
                {
                    return CheckResult.Incompatible;
                }
                else if (!group.GroupMeetsMinimumVersion())
                {
                    return CheckResult.OutdatedFirmware;
                }
                else if (!group.GroupHardwareSupported())
                {
                    return CheckResult.UnsupportedHardware;
                }
                else
                {
                    return CheckResult.Ok;
                }
            default:
                return CheckResult.Unknown;
        }
    }
    public static CheckResult ValidateGateway(this CacheContext gateway)
    {
        var systemConfiguration = ((Device)gateway).Project;
        if (systemConfiguration == null)
        {
            return CheckResult.Unknown;
        }
        // There is no switch on state, so every project state goes to IsCompatible. That rejects a
        // CacheContext whenever the project is not Legacy, so only a Legacy project can give Ok
        // here.
        if (IsCompatible(gateway, systemConfiguration))
        {
            return CheckResult.Ok;
        }
        else
        {
            return CheckResult.Incompatible;
        }
    }
    public static CheckResult ValidateRepeater(this ChunkDescriptor repeater)
    {
        var systemConfiguration = ((Device)repeater).Project;
        if (systemConfiguration == null)
        {
            return CheckResult.Unknown;
        }
        // Same shape as ValidateGateway, without the CacheContext rule, so a Current or
        // Transitional project can pass if the family rules allow it.
        if (IsCompatible(repeater, systemConfiguration))
        {
            return CheckResult.Ok;
        }
        else
        {
            return CheckResult.Incompatible;
        }
    }
    /// <summary>
    /// The single minimum, 1.16.0, is shared by the endpoint, bridge and group version checks.
    /// </summary>
    private static System.Version MinimumVersion = new System.Version(1, 16, 0);
    private static bool MeetsMinimumVersion(this ChildDevice endpoint)
    {
        return DeviceVersionExtensions.HubVersionAtLeast(endpoint, MinimumVersion);
    }
    public static bool BridgeSupported(this DeviceItem bridge)
    {
        return DeviceVersionExtensions.KeypadVersionMeets(bridge, MinimumVersion);
    }
    private static bool GroupMeetsMinimumVersion(this DeviceGroup group)
    {
        var accessories = true;
        // Because of the &&, once one child fails, the checks for later children are skipped. With
        // no children the value stays true, so the zone check alone decides.
        foreach (ChildDevice child in group.Children)
        {
            accessories = accessories && child.MeetsMinimumVersion();
        }
        // The group's own zone version must also meet the minimum; passing children are not enough
        // on their own.
        if (DeviceVersionExtensions.ZoneVersionMeets(group, MinimumVersion))
        {
            return accessories;
        }
        else
        {
            return false;
        }
    }
    private static bool HardwareSupported(this ChildDevice endpoint)
    {
        // A SecondGeneration endpoint is supported unless its firmware string equals the resource
        // string with that ID. Unknown kind is never supported, and every other kind is.
        if (endpoint.Kind == DeviceKind.SecondGeneration)
        {
            return ((Device)endpoint).FirmwareVersion != ResourceStrings.Get(26616);
        }
        else if (endpoint.Kind == DeviceKind.Unknown)
        {
            return false;
        }
        else
        {
            return true;
        }
    }
    private static bool GroupHardwareSupported(this DeviceGroup group)
    {
        var config = true;
        // Same fold as the version check: one unsupported child fails the group, and an empty
        // group counts as supported.
        foreach (ChildDevice child in group.Children)
        {
            config = config && child.HardwareSupported();
        }
        return config;
    }
    private static bool IsCompatible(Device device, Project project)
    {
        // The rules are tried in order and the first match returns false. For example, an ESII
        // device in a Current project gives false, so Incompatible. CesiumBridge is rejected only
        // in Transitional, CacheContext in any non-Legacy state, and Undefined always.
        if (device.FamilyType == LampProtocol.DeviceFamilyType.Undefined)
        {
            return false;
        }
        else if (project.State == DeviceBase.ElementState.Current && device.FamilyType == LampProtocol.DeviceFamilyType.ESII)
        {
            return false;
        }
        else if (project.State == DeviceBase.ElementState.Transitional && device.FamilyType == LampProtocol.DeviceFamilyType.CesiumBridge)
        {
            return false;
        }
        else if (device is CacheContext && project.State != DeviceBase.ElementState.Legacy)
        {
            return false;
        }
        return true;
    }
}
