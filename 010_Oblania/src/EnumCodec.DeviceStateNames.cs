public partial class EnumCodec
{
/// <summary>
/// Returns the exact identifier text of each listed error-indicator member. It tests the members in
/// order and returns on the first equal one. A value that equals none of them, such as a number
/// cast into the enum with no named member, falls through to "unknown". The result is never null.
/// </summary>
public static string DescribeErrorIndicatorState ( TErrorIndicatorState value ) {
if (value == TErrorIndicatorState.kErrorIndicatorState_OK) return "kErrorIndicatorState_OK";
if (value == TErrorIndicatorState.kErrorIndicatorState_nmkNotReceived) return "kErrorIndicatorState_nmkNotReceived";
if (value == TErrorIndicatorState.kErrorIndicatorState_tooManyLinears) return "kErrorIndicatorState_tooManyLinears";
if (value == TErrorIndicatorState.kErrorIndicatorState_didNotJoinGreenphyNetwork) return "kErrorIndicatorState_didNotJoinGreenphyNetwork";
if (value == TErrorIndicatorState.kErrorIndicatorState_noGreenphyReturnPath) return "kErrorIndicatorState_noGreenphyReturnPath";
if (value == TErrorIndicatorState.kErrorIndicatorState_acmain_out_of_phase) return "kErrorIndicatorState_acmain_out_of_phase";
if (value == TErrorIndicatorState.kErrorIndicatorState_duplicatePosition) return "kErrorIndicatorState_duplicatePosition";
if (value == TErrorIndicatorState.kErrorIndicatorState_brownout) return "kErrorIndicatorState_brownout";
// This fallback is shared by every Describe method here. None of the listed names uses the text
// "unknown", so a caller can read it as "matched no check above" without it colliding with a real
// member name.
return "unknown";
}
/// <summary>
/// Only four network-state members are tested; any other underlying value of TGreenphyNetworkState
/// yields "unknown" rather than an exception.
/// </summary>
public static string DescribeGreenphyNetworkState ( TGreenphyNetworkState value ) {
if (value == TGreenphyNetworkState.kGreenphyNetworkState_nmkReceived) return "kGreenphyNetworkState_nmkReceived";
if (value == TGreenphyNetworkState.kGreenphyNetworkState_joinedGreenphyNetwork) return "kGreenphyNetworkState_joinedGreenphyNetwork";
if (value == TGreenphyNetworkState.kGreenphyNetworkState_receivedGreenphyReturnPath) return "kGreenphyNetworkState_receivedGreenphyReturnPath";
if (value == TGreenphyNetworkState.kGreenphyNetworkState_duplicatePositionError) return "kGreenphyNetworkState_duplicatePositionError";
return "unknown";
}
/// <summary>
/// Twelve colour members are checked in the order written. Each branch returns at once, so if two
/// listed members shared one underlying value, the earlier check's name would always be the one
/// returned.
/// </summary>
public static string DescribeErrorColor ( TErrorColor value ) {
if (value == TErrorColor.kErrorColor_startup) return "kErrorColor_startup";
if (value == TErrorColor.kErrorColor_red) return "kErrorColor_red";
if (value == TErrorColor.kErrorColor_turquoise) return "kErrorColor_turquoise";
if (value == TErrorColor.kErrorColor_magenta) return "kErrorColor_magenta";
if (value == TErrorColor.kErrorColor_green) return "kErrorColor_green";
if (value == TErrorColor.kErrorColor_yellow) return "kErrorColor_yellow";
if (value == TErrorColor.kErrorColor_darkBlue) return "kErrorColor_darkBlue";
if (value == TErrorColor.kErrorColor_christmas) return "kErrorColor_christmas";
if (value == TErrorColor.kErrorColor_default) return "kErrorColor_default";
if (value == TErrorColor.kErrorColor_hardwareFault) return "kErrorColor_hardwareFault";
if (value == TErrorColor.kErrorColor_actionReadyTimeout) return "kErrorColor_actionReadyTimeout";
if (value == TErrorColor.kErrorColor_blueLowOutput) return "kErrorColor_blueLowOutput";
return "unknown";
}
/// <summary>
/// This is a two-way lookup: a value equal to neither calibration member returns "unknown" instead
/// of throwing.
/// </summary>
public static string DescribeCalType ( TCalType value ) {
if (value == TCalType.kCalType_coldOrHot) return "kCalType_coldOrHot";
if (value == TCalType.kCalType_warm) return "kCalType_warm";
return "unknown";
}
/// <summary>
/// The returned text is the member identifier itself, typed as a literal. Renaming a member without
/// editing its string here would make the output differ from the code.
/// </summary>
public static string DescribeLegacyFixtureType ( TLegacyFixtureType value ) {
if (value == TLegacyFixtureType.kLegacyType_DMX) return "kLegacyType_DMX";
if (value == TLegacyFixtureType.kLegacyType_Analog) return "kLegacyType_Analog";
return "unknown";
}
/// <summary>
/// This is the longest lookup here, with thirty status members. Each string repeats its identifier,
/// so a status added to UpgradeTargetFirmwareStatus needs its own line above the fallback or it is
/// reported as "unknown".
/// </summary>
public static string DescribeUpgradeTargetFirmwareStatus ( UpgradeTargetFirmwareStatus value ) {
if (value == UpgradeTargetFirmwareStatus.kFirmwarePropagatorStatus_Success) return "kFirmwarePropagatorStatus_Success";
if (value == UpgradeTargetFirmwareStatus.kFirmwarePropagatorStatus_AlreadyRunning) return "kFirmwarePropagatorStatus_AlreadyRunning";
if (value == UpgradeTargetFirmwareStatus.kFirmwarePropagatorStatus_SavedVersionMismatch) return "kFirmwarePropagatorStatus_SavedVersionMismatch";
if (value == UpgradeTargetFirmwareStatus.kFirmwarePropagatorStatus_NotImplemented) return "kFirmwarePropagatorStatus_NotImplemented";
if (value == UpgradeTargetFirmwareStatus.kFirmwarePropagatorStatus_InvalidTargetAddress) return "kFirmwarePropagatorStatus_InvalidTargetAddress";
if (value == UpgradeTargetFirmwareStatus.kFirmwarePropagatorStatus_NoResponseReceived) return "kFirmwarePropagatorStatus_NoResponseReceived";
if (value == UpgradeTargetFirmwareStatus.kFirmwarePropagatorStatus_FirmwareUpgradeError) return "kFirmwarePropagatorStatus_FirmwareUpgradeError";
if (value == UpgradeTargetFirmwareStatus.kFirmwarePropagatorStatus_Cancelled) return "kFirmwarePropagatorStatus_Cancelled";
if (value == UpgradeTargetFirmwareStatus.kFirmwarePropagatorStatus_UnknownError) return "kFirmwarePropagatorStatus_UnknownError";
if (value == UpgradeTargetFirmwareStatus.kFirmwarePropagatorStatus_BeginFileTransferFailed) return "kFirmwarePropagatorStatus_BeginFileTransferFailed";
if (value == UpgradeTargetFirmwareStatus.kFirmwarePropagatorStatus_BeginPageTransferFailed) return "kFirmwarePropagatorStatus_BeginPageTransferFailed";
if (value == UpgradeTargetFirmwareStatus.kFirmwarePropagatorStatus_UnexpectedPage) return "kFirmwarePropagatorStatus_UnexpectedPage";
if (value == UpgradeTargetFirmwareStatus.kFirmwarePropagatorStatus_NotRxingBlocks) return "kFirmwarePropagatorStatus_NotRxingBlocks";
if (value == UpgradeTargetFirmwareStatus.kFirmwarePropagatorStatus_UnknownEndPageError) return "kFirmwarePropagatorStatus_UnknownEndPageError";
if (value == UpgradeTargetFirmwareStatus.kFirmwarePropagatorStatus_EndFileTransferFailed) return "kFirmwarePropagatorStatus_EndFileTransferFailed";
if (value == UpgradeTargetFirmwareStatus.kFirmwarePropagatorStatus_SatelliteCommitFailed) return "kFirmwarePropagatorStatus_SatelliteCommitFailed";
if (value == UpgradeTargetFirmwareStatus.kFirmwarePropagatorStatus_NoRespGetVersion) return "kFirmwarePropagatorStatus_NoRespGetVersion";
if (value == UpgradeTargetFirmwareStatus.kFirmwarePropagatorStatus_VersionCompareFailed) return "kFirmwarePropagatorStatus_VersionCompareFailed";
if (value == UpgradeTargetFirmwareStatus.kFirmwarePropagatorStatus_StartLinearFOTAFailed) return "kFirmwarePropagatorStatus_StartLinearFOTAFailed";
if (value == UpgradeTargetFirmwareStatus.kFirmwarePropagatorStatus_PageSkipError) return "kFirmwarePropagatorStatus_PageSkipError";
if (value == UpgradeTargetFirmwareStatus.kFirmwarePropagatorStatus_CRCMismatch) return "kFirmwarePropagatorStatus_CRCMismatch";
if (value == UpgradeTargetFirmwareStatus.kFirmwarePropagatorStatus_FileNotFound) return "kFirmwarePropagatorStatus_FileNotFound";
if (value == UpgradeTargetFirmwareStatus.kFirmwarePropagatorStatus_PayloadCorrupted) return "kFirmwarePropagatorStatus_PayloadCorrupted";
if (value == UpgradeTargetFirmwareStatus.kFirmwarePropagatorStatus_PublishingPropagatorCommitFailed) return "kFirmwarePropagatorStatus_PublishingPropagatorCommitFailed";
if (value == UpgradeTargetFirmwareStatus.kFirmwarePropagatorStatus_PublishingPropagatorStartFailed) return "kFirmwarePropagatorStatus_PublishingPropagatorStartFailed";
if (value == UpgradeTargetFirmwareStatus.kFirmwarePropagatorStatus_EntityNotFound) return "kFirmwarePropagatorStatus_EntityNotFound";
if (value == UpgradeTargetFirmwareStatus.kFirmwarePropagatorStatus_GetFWListFailed) return "kFirmwarePropagatorStatus_GetFWListFailed";
if (value == UpgradeTargetFirmwareStatus.kFirmwarePropagatorStatus_JSONDeserializationFail) return "kFirmwarePropagatorStatus_JSONDeserializationFail";
if (value == UpgradeTargetFirmwareStatus.kFirmwarePropagatorStatus_ServableFWAlreadyUpToDate) return "kFirmwarePropagatorStatus_ServableFWAlreadyUpToDate";
if (value == UpgradeTargetFirmwareStatus.kFirmwarePropagatorStatus_GetFWImgFailed) return "kFirmwarePropagatorStatus_GetFWImgFailed";
return "unknown";
}
/// <summary>
/// Both payload-type members are compared by value. The order of the two checks only matters if
/// they share an underlying value.
/// </summary>
public static string DescribeOblaniaStatusPayloadType ( OblaniaStatusPayloadType value ) {
if (value == OblaniaStatusPayloadType.oblaniaStatusPayloadType_upgradeTargetFirmwareStatus) return "oblaniaStatusPayloadType_upgradeTargetFirmwareStatus";
if (value == OblaniaStatusPayloadType.oblaniaStatusPayloadType_none) return "oblaniaStatusPayloadType_none";
return "unknown";
}
/// <summary>
/// Decodes the single byte at arr[offset] into the payload-version enum and returns the index just
/// past it, so the result can be passed straight to the next Read call. An offset outside the array
/// throws IndexOutOfRangeException. Any byte from 0 to 255 is accepted, even one that names no
/// member.
/// </summary>
public static int ReadAnalogIoFixtureV2PayloadVersion ( byte[] arr, int offset, out TSetupAnalogIOFixtureV2PayloadVersion value ) {
uint ret = 0;
// Because ret starts at 0, the shift by 8 has no effect for one byte, and the result is just the
// byte's value: 0x05 gives 5.
ret = ret << 8 | ((uint) arr[offset]);
// The cast does no validation. A byte with no matching member still becomes an enum value, which
// DescribeAnalogIoFixtureV2PayloadVersion then reports as "unknown".
value = (TSetupAnalogIOFixtureV2PayloadVersion) ret;
// Advancing by exactly one matches SizeOfAnalogIoFixtureV2PayloadVersion, keeping Read, Write and
// SizeOf in step for buffer layout.
return offset + 1;
}
/// <summary>
/// Encodes the version as one byte at arr[offset] and returns offset + 1. The caller must ensure
/// that index exists in the array, or the write throws.
/// </summary>
public static int WriteAnalogIoFixtureV2PayloadVersion ( byte[] arr, int offset, TSetupAnalogIOFixtureV2PayloadVersion value ) {
var uint_val = (uint) value;
// Only the low 8 bits are kept. An underlying value of 0x1FF would be stored as 0xFF and read back
// as 255, so only values 0 to 255 round-trip unchanged.
arr[offset] = (byte) ( uint_val & 0xFF );
return offset + 1;
}
/// <summary>
/// The size is one byte whatever the value; the parameter is not read.
/// </summary>
public static int SizeOfAnalogIoFixtureV2PayloadVersion ( TSetupAnalogIOFixtureV2PayloadVersion value ) {
return 1;
}
/// <summary>
/// Only version 0 is named. Any other byte decoded by ReadAnalogIoFixtureV2PayloadVersion describes
/// as "unknown".
/// </summary>
public static string DescribeAnalogIoFixtureV2PayloadVersion ( TSetupAnalogIOFixtureV2PayloadVersion value ) {
if (value == TSetupAnalogIOFixtureV2PayloadVersion.kSetupAnalogIOFixtureV2PayloadVersion_0) return "kSetupAnalogIOFixtureV2PayloadVersion_0";
return "unknown";
}
/// <summary>
/// Decodes one byte the same way as the payload-version reader. The byte at offset becomes the
/// enable/disable value unchecked, and the returned index is offset + 1.
/// </summary>
public static int ReadEnableOrDisableLegacy ( byte[] arr, int offset, out TEnableOrDisableLegacyEnum value ) {
uint ret = 0;
ret = ret << 8 | ((uint) arr[offset]);
value = (TEnableOrDisableLegacyEnum) ret;
return offset + 1;
}
/// <summary>
/// Writes the value's low byte and returns the next index. Paired with ReadEnableOrDisableLegacy,
/// this round-trips any underlying value from 0 to 255.
/// </summary>
public static int WriteEnableOrDisableLegacy ( byte[] arr, int offset, TEnableOrDisableLegacyEnum value ) {
var uint_val = (uint) value;
arr[offset] = (byte) ( uint_val & 0xFF );
return offset + 1;
}
/// <summary>
/// Always 1, matching the single byte that the reader and writer above move.
/// </summary>
public static int SizeOfEnableOrDisableLegacy ( TEnableOrDisableLegacyEnum value ) {
return 1;
}
/// <summary>
/// Only the Disable and Enable members are named; a decoded byte equal to neither returns
/// "unknown".
/// </summary>
public static string DescribeEnableOrDisableLegacy ( TEnableOrDisableLegacyEnum value ) {
if (value == TEnableOrDisableLegacyEnum.kEnableOrDisableLegacyEnum_Disable) return "kEnableOrDisableLegacyEnum_Disable";
if (value == TEnableOrDisableLegacyEnum.kEnableOrDisableLegacyEnum_Enable) return "kEnableOrDisableLegacyEnum_Enable";
return "unknown";
}
/// <summary>
/// Five termination options are listed. Values outside them, including any combination not written
/// here, return "unknown".
/// </summary>
public static string DescribeDmxTerminationOptions ( TDMXTerminationOptions value ) {
if (value == TDMXTerminationOptions.kDMXTerminationOptions_listenToTheSwitch) return "kDMXTerminationOptions_listenToTheSwitch";
if (value == TDMXTerminationOptions.kDMXTerminationOptions_setTermination) return "kDMXTerminationOptions_setTermination";
if (value == TDMXTerminationOptions.kDMXTerminationOptions_resetTermination) return "kDMXTerminationOptions_resetTermination";
if (value == TDMXTerminationOptions.kDMXTerminationOptions_setTermAndListenToTheSwitch) return "kDMXTerminationOptions_setTermAndListenToTheSwitch";
if (value == TDMXTerminationOptions.kDMXTerminationOptions_resetTermAndListenToTheSwitch) return "kDMXTerminationOptions_resetTermAndListenToTheSwitch";
return "unknown";
}
/// <summary>
/// This two-member lookup reports whether termination is set or reset; anything else is "unknown".
/// </summary>
public static string DescribeDmxTerminationState ( TDMXTerminationState value ) {
if (value == TDMXTerminationState.kDMXTerminationState_set) return "kDMXTerminationState_set";
if (value == TDMXTerminationState.kDMXTerminationState_reset) return "kDMXTerminationState_reset";
return "unknown";
}
/// <summary>
/// Three input-status members are listed, checked in order, with the first match returned.
/// </summary>
public static string DescribeDmxInputStatus ( TDMXInputStatus value ) {
if (value == TDMXInputStatus.kDMXInputStatus_ok) return "kDMXInputStatus_ok";
if (value == TDMXInputStatus.kDMXInputStatus_noConnection) return "kDMXInputStatus_noConnection";
if (value == TDMXInputStatus.kDMXInputStatus_error) return "kDMXInputStatus_error";
return "unknown";
}
/// <summary>
/// Names the four LED strings. An unlisted TLEDString value gives "unknown", so output from this
/// method does not show which raw number arrived.
/// </summary>
public static string DescribeLedString ( TLEDString value ) {
if (value == TLEDString.kLEDString_Red) return "kLEDString_Red";
if (value == TLEDString.kLEDString_Green) return "kLEDString_Green";
if (value == TLEDString.kLEDString_Blue) return "kLEDString_Blue";
if (value == TLEDString.kLEDString_White) return "kLEDString_White";
return "unknown";
}
/// <summary>
/// Only the read and write actions are named.
/// </summary>
public static string DescribeRamAction ( ERamAction value ) {
if (value == ERamAction.kRam_Read) return "kRam_Read";
if (value == ERamAction.kRam_Write) return "kRam_Write";
return "unknown";
}
/// <summary>
/// Names the four partition kinds, using the identifiers exactly as spelled in TMemoryPartionType.
/// </summary>
public static string DescribeMemoryPartitionType ( TMemoryPartionType value ) {
if (value == TMemoryPartionType.kPartion_Code) return "kPartion_Code";
if (value == TMemoryPartionType.kPartion_Content) return "kPartion_Content";
if (value == TMemoryPartionType.kPartion_CalTable) return "kPartion_CalTable";
if (value == TMemoryPartionType.kPartion_GroupStorage) return "kPartion_GroupStorage";
return "unknown";
}
/// <summary>
/// Five emergency states are checked in order; any other value returns "unknown".
/// </summary>
public static string DescribeEmergencyState ( TEmergencyState value ) {
if (value == TEmergencyState.kEmergencyState_exitLamp) return "kEmergencyState_exitLamp";
if (value == TEmergencyState.kEmergencyState_enterLamp) return "kEmergencyState_enterLamp";
if (value == TEmergencyState.kEmergencyState_beacon) return "kEmergencyState_beacon";
if (value == TEmergencyState.kEmergencyState_exitSat) return "kEmergencyState_exitSat";
if (value == TEmergencyState.kEmergencyState_enterSat) return "kEmergencyState_enterSat";
return "unknown";
}
/// <summary>
/// Only the request member is listed, so every other TStartupState value returns "unknown".
/// </summary>
public static string DescribeStartupState ( TStartupState value ) {
if (value == TStartupState.kStartupState_request) return "kStartupState_request";
return "unknown";
}
/// <summary>
/// Reports one byte for any startup configuration; the value is not read.
/// </summary>
public static int SizeOfStartupConfig ( TStartupConfig value ) {
return 1;
}
/// <summary>
/// The off, on and delayPowerOn members are named; all other values fall through to "unknown".
/// </summary>
public static string DescribeStartupConfig ( TStartupConfig value ) {
if (value == TStartupConfig.kStartupConfig_off) return "kStartupConfig_off";
if (value == TStartupConfig.kStartupConfig_on) return "kStartupConfig_on";
if (value == TStartupConfig.kStartupConfig_delayPowerOn) return "kStartupConfig_delayPowerOn";
return "unknown";
}
/// <summary>
/// Reads the startup command from the single byte at offset and returns the index after it. Bytes
/// other than the values of the two named commands are accepted as they are.
/// </summary>
public static int ReadStartupCmd ( byte[] arr, int offset, out TStartupCmd value ) {
uint ret = 0;
ret = ret << 8 | ((uint) arr[offset]);
value = (TStartupCmd) ret;
return offset + 1;
}
/// <summary>
/// Stores only the low byte of the command. The caller uses the returned offset + 1 as the position
/// for the next field.
/// </summary>
public static int WriteStartupCmd ( byte[] arr, int offset, TStartupCmd value ) {
var uint_val = (uint) value;
arr[offset] = (byte) ( uint_val & 0xFF );
return offset + 1;
}
/// <summary>
/// A fixed one byte, matching WriteStartupCmd; the argument does not affect the result.
/// </summary>
public static int SizeOfStartupCmd ( TStartupCmd value ) {
return 1;
}
/// <summary>
/// Only set and get are named, so a command byte decoded as anything else describes as "unknown".
/// </summary>
public static string DescribeStartupCmd ( TStartupCmd value ) {
if (value == TStartupCmd.kStartupCmd_set) return "kStartupCmd_set";
if (value == TStartupCmd.kStartupCmd_get) return "kStartupCmd_get";
return "unknown";
}
/// <summary>
/// Same single-byte decoding as the other readers: no bounds or membership check beyond the array
/// access, and the result is offset + 1.
/// </summary>
public static int ReadEmergencyCfg ( byte[] arr, int offset, out TEmergencyCfg value ) {
uint ret = 0;
ret = ret << 8 | ((uint) arr[offset]);
value = (TEmergencyCfg) ret;
return offset + 1;
}
/// <summary>
/// Masks to the low 8 bits before storing, so writing then reading with ReadEmergencyCfg returns
/// the same value for 0 to 255.
/// </summary>
public static int WriteEmergencyCfg ( byte[] arr, int offset, TEmergencyCfg value ) {
var uint_val = (uint) value;
arr[offset] = (byte) ( uint_val & 0xFF );
return offset + 1;
}
/// <summary>
/// One byte for every emergency configuration, consistent with the reader and writer above.
/// </summary>
public static int SizeOfEmergencyCfg ( TEmergencyCfg value ) {
return 1;
}
/// <summary>
/// Names the three configuration members; any other value, such as an unnamed byte from
/// ReadEmergencyCfg, returns "unknown".
/// </summary>
public static string DescribeEmergencyCfg ( TEmergencyCfg value ) {
if (value == TEmergencyCfg.kEmergencyCfg_off) return "kEmergencyCfg_off";
if (value == TEmergencyCfg.kEmergencyCfg_broadcast) return "kEmergencyCfg_broadcast";
if (value == TEmergencyCfg.kEmergencyCfg_gphyOnly) return "kEmergencyCfg_gphyOnly";
return "unknown";
}
}
