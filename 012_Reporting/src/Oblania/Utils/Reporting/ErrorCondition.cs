/*
 * The enum gives each reporting error condition a fixed number from 0 to 21 and a display text
 * through ErrorDescriptionAttribute, which may only be placed on fields. The names after the
 * numbered list are aliases that reuse earlier values, so they add names, not new conditions. A
 * value cast back from an integer carries no memory of which of its names was written. The enum is
 * marked obsolete, so each use raises a compiler warning.
 */
namespace Oblania.Utils.Reporting
{
    /// <summary>
    /// Error conditions
    /// </summary>
    [System.Obsolete]
    public enum ErrorCondition : int
    {
        /// <summary>
        /// Zero is the value of any ErrorCondition field left unassigned, so an unset condition
        /// reads as OtherErrorCondition, or its alias None.
        /// </summary>
        [ErrorDescription("OtherErrorCondition")]
        OtherErrorCondition = 0,
        [ErrorDescription("Invalid Line Conditions")]
        InvalidLineConditions = 1,
        [ErrorDescription("Unexpected number of linear")]
        LinearCountMismatch = 2,
        [ErrorDescription("Too many Linear")]
        LongLinearRun = 3,
        [ErrorDescription("Satellite still initializing")]
        SatelliteStillInitializing = 4,
        [ErrorDescription("Message Failed")]
        MessageFailure = 5,
        [ErrorDescription("Unsupported Satellite Color Tune Chip")]
        UnsupportedSatelliteK3150 = 6,
        [ErrorDescription("Linear has legacy bootloader")]
        LegacyLinearBootloader = 7,
        [ErrorDescription("Unsupported CPU Chip")]
        CPUTooOld = 8,
        [ErrorDescription("Unsupported Lamp Color Tune Chip")]
        UnsupportedPARK3150 = 9,
        [ErrorDescription("Unsupported Linear Firmware")]
        LinearTooOld = 10,
        [ErrorDescription("No Firmware Available")]
        FWNotAvailable = 11,
        [ErrorDescription("Dimmer Temperature Limit")]
        DimmerThermalCutoff = 12,
        [ErrorDescription("Dimmer Hardware Error")]
        DimmerLockError = 13,
        [ErrorDescription("Firmware Update Required")]
        BrownoutFirmwareUpdateRequired = 14,
        [ErrorDescription("Hardware Error")]
        SatelliteGphyHWError = 15,
        [ErrorDescription("CPU Communication Issue")]
        CannotCommunicateWithCPU = 16,
        [ErrorDescription("Incompatible Device")]
        DeviceCompatibilityTypeMismatch = 17,
        [ErrorDescription("Communication Lost")]
        CommunicationLost = 18,
        [ErrorDescription("Firmware Release Not Found")]
        FWReleaseNotFound = 19,
        [ErrorDescription("Not Supported")]
        NotSupported = 20,
        [ErrorDescription("Provisioning Failure")]
        ProvisioningFailure = 21,

        // Further names of the conditions above, each the same value.
        None = OtherErrorCondition,
        /// <summary>
        /// Alias fields carry no ErrorDescription attribute, so reading the attribute from an alias
        /// field finds none; only the first-listed name of each value has a description.
        /// </summary>
        HardwareLineBrownoutWarnSource = InvalidLineConditions,
        SatelliteTooManyLinear = LongLinearRun,
        MessageFailed = MessageFailure,
        UnsupportedK3150 = UnsupportedSatelliteK3150,
        LegacyBootloader = LegacyLinearBootloader,
        CpuTooOld = CPUTooOld,
        UnsupportedK3150Lamp = UnsupportedPARK3150,
        LinearTooOldError = LinearTooOld,
        FwNotAvailable = FWNotAvailable,
        SatelliteGphyHwError = SatelliteGphyHWError,
        CannotCommunicateWithCpu = CannotCommunicateWithCPU,
        IncompatibleDevice = DeviceCompatibilityTypeMismatch,
    }

    /// <summary>
    /// The title shown for an error condition.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Field)]
    public sealed class ErrorDescriptionAttribute : System.Attribute
    {
        /// <summary>
        /// The text is stored exactly as passed, with no check for null or empty.
        /// </summary>
        public ErrorDescriptionAttribute(string description)
        {
            Description = description;
        }

        /// <summary>
        /// The private setter means code outside this class can read the text but never change it
        /// after construction.
        /// </summary>
        public string Description { get; private set; }
    }
}
