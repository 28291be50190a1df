namespace Oblania.Utils.Reporting
{
    /// <summary>
    /// Error conditions
    /// </summary>
    [System.Obsolete]
    public enum ErrorCondition : int
    {
        /// <summary>
        /// Zero is the default value of the enum, so an unset condition reads as
        /// OtherErrorCondition.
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
        /// <summary>
        /// The description shown to users is the text in the attribute, which can be more general
        /// than the member name.
        /// </summary>
        [ErrorDescription("Hardware Error")]
        SatelliteGphyHWError = 15,
        [ErrorDescription("CPU Communication Issue")]
        CannotCommunicateWithCPU = 16,
        [ErrorDescription("Incompatible Device")]
        DeviceCompatibilityTypeMismatch = 17,
    }
}
