using Oblania.Data.Entities;
using Device = Oblania.Data.Entities.Device;

/// <summary>How a found device stands with the installation it is offered to (the organization screen's remarks).</summary>
public enum IdentifyCompatibility
{
    /// <summary>Its firmware is below what its installation requires ("Requires Updated Firmware").</summary>
    Unsupported,
    /// <summary>Its device family doesn't fit the installation's type ("Incompatible Device").</summary>
    Incompatible,
    /// <summary>A linear lamp ("Incompatible Linear").</summary>
    Linear,
    /// <summary>Fits: no remark.</summary>
    Asic
}

/// <summary>
/// Grades a device against its installation, on the data model's firmware requirements and device families.
/// </summary>
public static class CompatibilityChecker
{
    public static IdentifyCompatibility GetCompatibility(Device device)
    {
        if (device.Location == null)
        {
            return IdentifyCompatibility.Asic;
        }

        if (!device.DeviceSupportsRequiredFirmware())
        {
            return IdentifyCompatibility.Unsupported;
        }

        if (!IsCompatibleDevice(device, device.Location))
        {
            return IdentifyCompatibility.Incompatible;
        }

        return (device as Lamp)?.LampType == LampType.Linear ? IdentifyCompatibility.Linear : IdentifyCompatibility.Asic;
    }

    /// <summary>
    /// A stand-alone device fits every installation; a HomeWorks QS or Quantum family device only an installation of
    /// that integration; a device of unknown family none (as 008's DeviceCompatibility).
    /// </summary>
    public static bool IsCompatibleDevice(Device device, LocationMetaData location)
    {
        switch (device.DeviceFamilyType)
        {
            case EnumCodec.DeviceFamilyType.kDeviceFamilyType_OblaniaStandAlone:
                return true;
            case EnumCodec.DeviceFamilyType.kDeviceFamilyType_ResiHwqs:
                return location.CompatibilityType == LocationMetaData.CompatibilityTypes.OblaniaWithHomeworksQS;
            case EnumCodec.DeviceFamilyType.kDeviceFamilyType_CommQuantum:
                return location.CompatibilityType == LocationMetaData.CompatibilityTypes.OblaniaWithQuantum;
            default:
                return false;
        }
    }
}
