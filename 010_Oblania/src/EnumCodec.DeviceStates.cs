/*
 * Converts a set of device-state and configuration enumerations to and from bytes in a
 * caller-owned buffer, and maps them to their member names as text. Most enums here get four
 * methods. A reader builds an unsigned integer from the bytes at the given offset,
 * most-significant byte first, and casts it to the enum. A writer does the reverse, a size
 * function returns the fixed byte count the writer uses, and a name function returns the member's
 * identifier. Readers and writers return the offset just past the bytes they touched, so a caller
 * can thread one offset through consecutive calls to lay out or parse a sequence of fields. Every
 * method is static and shares no state; none checks buffer bounds or whether a decoded number is a
 * defined member.
 */
using System;

public partial class EnumCodec
{

    
	/// <summary>
	/// Maps each of the four listed opcodes to its identifier as a string. Any other value, such as
	/// a number cast straight from a received byte, yields UNRECOGNIZED_VALUE instead of throwing.
	/// </summary>
	public static string ErrorIndicatorOpcodeToText(TErrorIndicatorOpcode value)
	
	{
			
	
		// The switch compares numeric enum values, so an undefined number reaches the default arm
		// rather than causing an error.
		switch (value)
				{
				    case TErrorIndicatorOpcode.kErrorIndicatorOpcode_setEnableToken:
						return("kErrorIndicatorOpcode_setEnableToken");
				    case TErrorIndicatorOpcode.kErrorIndicatorOpcode_setProvisionedToken:
						return("kErrorIndicatorOpcode_setProvisionedToken");
				    case TErrorIndicatorOpcode.kErrorIndicatorOpcode_changeToErrorColor:
						return("kErrorIndicatorOpcode_changeToErrorColor");
				    case TErrorIndicatorOpcode.kErrorIndicatorOpcode_blinkIndicatorLight:
						return("kErrorIndicatorOpcode_blinkIndicatorLight");
				    default:
						return("UNRECOGNIZED_VALUE");
				};
	}

	// C# TErrorIndicatorState  Deserializer  (in BitShifting.cs)
	public static int ReadErrorIndicatorState(Byte[] buffer, int offset, out TErrorIndicatorState value)
	{
			// The accumulator starts at zero, so the first shift contributes nothing and bytes are
			// folded in most-significant first.
			UInt32 lvalue = 0;
			
			// The first byte becomes the high half. With bytes 0x01 then 0x02, lvalue is 0x01
			// after this step and 0x0102 (258) after the next.
			lvalue = (lvalue << 8) | buffer[offset];
			offset+=1;
			// No length check precedes these reads. If fewer than two bytes remain from offset,
			// indexing throws IndexOutOfRangeException before value is assigned.
			lvalue = (lvalue << 8) | buffer[offset];
			offset+=1;
			
			
			// The cast does not check membership, so any number from 0 to 65535 becomes a
			// TErrorIndicatorState. ErrorIndicatorStateToText reports undefined ones as
			// UNRECOGNIZED_VALUE.
			value = (TErrorIndicatorState) lvalue;
			// The returned offset is two past the input (4 becomes 6), ready to hand to the next
			// reader in a sequence.
			return offset;
	}

	// C# TErrorIndicatorState  Serializer  (in BitShifting.cs)
	public static int WriteErrorIndicatorState(Byte[] buffer, int offset, TErrorIndicatorState value)
	{
			// Mirrors ReadErrorIndicatorState byte for byte, so a value that fits in 16 bits reads
			// back unchanged.
			UInt32 lvalue = (UInt32) value;
			// The high byte goes first: 258 (0x0102) is stored as 0x01 then 0x02. Bits above the
			// low 16 are not written.
			buffer[offset] = (Byte) ((lvalue >> 8) & 0xff);
			offset+=1;
			buffer[offset] = (Byte) ((lvalue ) & 0xff);
			offset+=1;
			// The caller must have room for two bytes from offset. SizeOfErrorIndicatorState
			// reports that count for sizing the buffer ahead of time.
			return offset;
	}

	// C#  TErrorIndicatorState  length  (in BitShifting.cs)
	public static int SizeOfErrorIndicatorState(TErrorIndicatorState value)
	{
			// Constant whatever the value, matching the two bytes both the reader and the writer
			// touch; the argument is not inspected.
			return 2;
	}

	// C#  TErrorIndicatorState to_String  (in BitShifting.cs)
	public static string ErrorIndicatorStateToText(TErrorIndicatorState value)
	
	{
			
	
		// Name lookup only. It accepts any number cast to the enum and neither reads nor writes a
		// buffer.
		switch (value)
				{
				    case TErrorIndicatorState.kErrorIndicatorState_OK:
						return("kErrorIndicatorState_OK");
				    case TErrorIndicatorState.kErrorIndicatorState_nmkNotReceived:
						return("kErrorIndicatorState_nmkNotReceived");
				    case TErrorIndicatorState.kErrorIndicatorState_tooManyLinears:
						return("kErrorIndicatorState_tooManyLinears");
				    case TErrorIndicatorState.kErrorIndicatorState_didNotJoinGreenphyNetwork:
						return("kErrorIndicatorState_didNotJoinGreenphyNetwork");
				    case TErrorIndicatorState.kErrorIndicatorState_noGreenphyReturnPath:
						return("kErrorIndicatorState_noGreenphyReturnPath");
				    case TErrorIndicatorState.kErrorIndicatorState_acmain_out_of_phase:
						return("kErrorIndicatorState_acmain_out_of_phase");
				    case TErrorIndicatorState.kErrorIndicatorState_duplicatePosition:
						return("kErrorIndicatorState_duplicatePosition");
				    case TErrorIndicatorState.kErrorIndicatorState_brownout:
						return("kErrorIndicatorState_brownout");
				    default:
						return("UNRECOGNIZED_VALUE");
				};
	}

	// C# TGreenphyNetworkState  Deserializer  (in BitShifting.cs)
	public static int ReadGreenphyNetworkState(Byte[] buffer, int offset, out TGreenphyNetworkState value)
	{
			// One-byte form of the same accumulation. The zero start and single shift leave lvalue
			// equal to the byte, so the decoded number is always 0 to 255.
			UInt32 lvalue = 0;
			
			lvalue = (lvalue << 8) | buffer[offset];
			offset+=1;
			
			
			// Example: byte 0x03 at offset 10 decodes to the enum value 3, and the method returns
			// 11.
			value = (TGreenphyNetworkState) lvalue;
			return offset;
	}

	// C# TGreenphyNetworkState  Serializer  (in BitShifting.cs)
	public static int WriteGreenphyNetworkState(Byte[] buffer, int offset, TGreenphyNetworkState value)
	{
			// The enum is widened to UInt32 so the mask and byte cast below work on a plain
			// unsigned number.
			UInt32 lvalue = (UInt32) value;
			// Only the low eight bits are stored, so a value of 0x1FF would be written as 0xFF and
			// read back as 255.
			buffer[offset] = (Byte) ((lvalue ) & 0xff);
			offset+=1;
			return offset;
	}

	// C#  TGreenphyNetworkState  length  (in BitShifting.cs)
	public static int SizeOfGreenphyNetworkState(TGreenphyNetworkState value)
	{
			// Equals the single byte the reader consumes and the writer produces, so callers can
			// sum these sizes when allocating a message buffer.
			return 1;
	}

	// C#  TGreenphyNetworkState to_String  (in BitShifting.cs)
	public static string GreenphyNetworkStateToText(TGreenphyNetworkState value)
	
	{
			
	
		// Four members have names here. Every other number a one-byte read can produce falls to
		// the default text.
		switch (value)
				{
				    case TGreenphyNetworkState.kGreenphyNetworkState_nmkReceived:
						return("kGreenphyNetworkState_nmkReceived");
				    case TGreenphyNetworkState.kGreenphyNetworkState_joinedGreenphyNetwork:
						return("kGreenphyNetworkState_joinedGreenphyNetwork");
				    case TGreenphyNetworkState.kGreenphyNetworkState_receivedGreenphyReturnPath:
						return("kGreenphyNetworkState_receivedGreenphyReturnPath");
				    case TGreenphyNetworkState.kGreenphyNetworkState_duplicatePositionError:
						return("kGreenphyNetworkState_duplicatePositionError");
				    default:
						return("UNRECOGNIZED_VALUE");
				};
	}

	// C# TErrorColor  Deserializer  (in BitShifting.cs)
	public static int ReadErrorColor(Byte[] buffer, int offset, out TErrorColor value)
	{
			// Same single-byte decode as the other one-byte readers. Nothing limits the result to
			// a defined color.
			UInt32 lvalue = 0;
			
			lvalue = (lvalue << 8) | buffer[offset];
			offset+=1;
			
			
			// An undefined byte still produces a TErrorColor value; only ErrorColorToText reveals
			// it as unrecognized.
			value = (TErrorColor) lvalue;
			return offset;
	}

	// C# TErrorColor  Serializer  (in BitShifting.cs)
	public static int WriteErrorColor(Byte[] buffer, int offset, TErrorColor value)
	{
			// Writes one byte and advances offset by one, the inverse of ReadErrorColor for values
			// 0 through 255.
			UInt32 lvalue = (UInt32) value;
			buffer[offset] = (Byte) ((lvalue ) & 0xff);
			offset+=1;
			return offset;
	}

	// C#  TErrorColor  length  (in BitShifting.cs)
	public static int SizeOfErrorColor(TErrorColor value)
	{
			// Fixed at one byte for every color, matching WriteErrorColor.
			return 1;
	}

	// C#  TErrorColor to_String  (in BitShifting.cs)
	public static string ErrorColorToText(TErrorColor value)
	
	{
			
	
		// Twelve colors have names. The returned string is the identifier from the case label, not
		// a human-facing label.
		switch (value)
				{
				    case TErrorColor.kErrorColor_startup:
						return("kErrorColor_startup");
				    case TErrorColor.kErrorColor_red:
						return("kErrorColor_red");
				    case TErrorColor.kErrorColor_turquoise:
						return("kErrorColor_turquoise");
				    case TErrorColor.kErrorColor_magenta:
						return("kErrorColor_magenta");
				    case TErrorColor.kErrorColor_green:
						return("kErrorColor_green");
				    case TErrorColor.kErrorColor_yellow:
						return("kErrorColor_yellow");
				    case TErrorColor.kErrorColor_darkBlue:
						return("kErrorColor_darkBlue");
				    case TErrorColor.kErrorColor_christmas:
						return("kErrorColor_christmas");
				    case TErrorColor.kErrorColor_default:
						return("kErrorColor_default");
				    case TErrorColor.kErrorColor_hardwareFault:
						return("kErrorColor_hardwareFault");
				    case TErrorColor.kErrorColor_actionReadyTimeout:
						return("kErrorColor_actionReadyTimeout");
				    case TErrorColor.kErrorColor_blueLowOutput:
						return("kErrorColor_blueLowOutput");
				    default:
						return("UNRECOGNIZED_VALUE");
				};
	}

	// C# TCalType  Deserializer  (in BitShifting.cs)
	public static int ReadCalType(Byte[] buffer, int offset, out TCalType value)
	{
			// A single byte is read; with an out-of-range offset the array access throws and value
			// stays unassigned.
			UInt32 lvalue = 0;
			
			lvalue = (lvalue << 8) | buffer[offset];
			offset+=1;
			
			
			// Both named calibration types decode from one byte, and any other byte still casts
			// without complaint.
			value = (TCalType) lvalue;
			return offset;
	}

	// C# TCalType  Serializer  (in BitShifting.cs)
	public static int WriteCalType(Byte[] buffer, int offset, TCalType value)
	{
			// Serializes to one byte at offset, the inverse of ReadCalType.
			UInt32 lvalue = (UInt32) value;
			buffer[offset] = (Byte) ((lvalue ) & 0xff);
			offset+=1;
			return offset;
	}

	// C#  TCalType  length  (in BitShifting.cs)
	public static int SizeOfCalType(TCalType value)
	{
			// Always one byte, consistent with the reader and writer above.
			return 1;
	}

	// C#  TCalType to_String  (in BitShifting.cs)
	public static string CalTypeToText(TCalType value)
	
	{
			
	
		// Only two members are named, so most of the 256 possible byte values map to
		// UNRECOGNIZED_VALUE.
		switch (value)
				{
				    case TCalType.kCalType_coldOrHot:
						return("kCalType_coldOrHot");
				    case TCalType.kCalType_warm:
						return("kCalType_warm");
				    default:
						return("UNRECOGNIZED_VALUE");
				};
	}

	// C# TLegacyFixtureType  Deserializer  (in BitShifting.cs)
	public static int ReadLegacyFixtureType(Byte[] buffer, int offset, out TLegacyFixtureType value)
	{
			// Reads one byte at offset and returns offset plus one after the cast below.
			UInt32 lvalue = 0;
			
			lvalue = (lvalue << 8) | buffer[offset];
			offset+=1;
			
			
			value = (TLegacyFixtureType) lvalue;
			return offset;
	}

	// C# TLegacyFixtureType  Serializer  (in BitShifting.cs)
	public static int WriteLegacyFixtureType(Byte[] buffer, int offset, TLegacyFixtureType value)
	{
			// The low byte of the value is the whole encoding for this type.
			UInt32 lvalue = (UInt32) value;
			buffer[offset] = (Byte) ((lvalue ) & 0xff);
			offset+=1;
			return offset;
	}

	// C#  TLegacyFixtureType  length  (in BitShifting.cs)
	public static int SizeOfLegacyFixtureType(TLegacyFixtureType value)
	{
			return 1;
	}

	// C#  TLegacyFixtureType to_String  (in BitShifting.cs)
	public static string LegacyFixtureTypeToText(TLegacyFixtureType value)
	
	{
			
	
		// Two fixture types are named; anything else reports as unrecognized.
		switch (value)
				{
				    case TLegacyFixtureType.kLegacyType_DMX:
						return("kLegacyType_DMX");
				    case TLegacyFixtureType.kLegacyType_Analog:
						return("kLegacyType_Analog");
				    default:
						return("UNRECOGNIZED_VALUE");
				};
	}

	// C# UpgradeTargetFirmwareStatus  Deserializer  (in BitShifting.cs)
	public static int ReadUpgradeTargetFirmwareStatus(Byte[] buffer, int offset, out UpgradeTargetFirmwareStatus value)
	{
			// Single-byte decode; the status is carried in one byte despite the long list of named
			// outcomes.
			UInt32 lvalue = 0;
			
			lvalue = (lvalue << 8) | buffer[offset];
			offset+=1;
			
			
			value = (UpgradeTargetFirmwareStatus) lvalue;
			return offset;
	}

	// C# UpgradeTargetFirmwareStatus  Serializer  (in BitShifting.cs)
	public static int WriteUpgradeTargetFirmwareStatus(Byte[] buffer, int offset, UpgradeTargetFirmwareStatus value)
	{
			// Any status value above 255 keeps only its low byte on the wire, so it fits only if
			// the enum's numbers stay within a byte.
			UInt32 lvalue = (UInt32) value;
			buffer[offset] = (Byte) ((lvalue ) & 0xff);
			offset+=1;
			return offset;
	}

	// C#  UpgradeTargetFirmwareStatus  length  (in BitShifting.cs)
	public static int SizeOfUpgradeTargetFirmwareStatus(UpgradeTargetFirmwareStatus value)
	{
			// One byte, matching ReadUpgradeTargetFirmwareStatus and
			// WriteUpgradeTargetFirmwareStatus.
			return 1;
	}

	// C#  UpgradeTargetFirmwareStatus to_String  (in BitShifting.cs)
	public static string UpgradeTargetFirmwareStatusToText(UpgradeTargetFirmwareStatus value)
	
	{
			
	
		// Each case returns the identifier verbatim, including the kFirmwarePropagatorStatus
		// prefix that differs from the enum type name.
		switch (value)
				{
				    case UpgradeTargetFirmwareStatus.kFirmwarePropagatorStatus_Success:
						return("kFirmwarePropagatorStatus_Success");
				    case UpgradeTargetFirmwareStatus.kFirmwarePropagatorStatus_AlreadyRunning:
						return("kFirmwarePropagatorStatus_AlreadyRunning");
				    case UpgradeTargetFirmwareStatus.kFirmwarePropagatorStatus_SavedVersionMismatch:
						return("kFirmwarePropagatorStatus_SavedVersionMismatch");
				    case UpgradeTargetFirmwareStatus.kFirmwarePropagatorStatus_NotImplemented:
						return("kFirmwarePropagatorStatus_NotImplemented");
				    case UpgradeTargetFirmwareStatus.kFirmwarePropagatorStatus_InvalidTargetAddress:
						return("kFirmwarePropagatorStatus_InvalidTargetAddress");
				    case UpgradeTargetFirmwareStatus.kFirmwarePropagatorStatus_NoResponseReceived:
						return("kFirmwarePropagatorStatus_NoResponseReceived");
				    case UpgradeTargetFirmwareStatus.kFirmwarePropagatorStatus_FirmwareUpgradeError:
						return("kFirmwarePropagatorStatus_FirmwareUpgradeError");
				    case UpgradeTargetFirmwareStatus.kFirmwarePropagatorStatus_Cancelled:
						return("kFirmwarePropagatorStatus_Cancelled");
				    case UpgradeTargetFirmwareStatus.kFirmwarePropagatorStatus_UnknownError:
						return("kFirmwarePropagatorStatus_UnknownError");
				    case UpgradeTargetFirmwareStatus.kFirmwarePropagatorStatus_BeginFileTransferFailed:
						return("kFirmwarePropagatorStatus_BeginFileTransferFailed");
				    case UpgradeTargetFirmwareStatus.kFirmwarePropagatorStatus_BeginPageTransferFailed:
						return("kFirmwarePropagatorStatus_BeginPageTransferFailed");
				    case UpgradeTargetFirmwareStatus.kFirmwarePropagatorStatus_UnexpectedPage:
						return("kFirmwarePropagatorStatus_UnexpectedPage");
				    case UpgradeTargetFirmwareStatus.kFirmwarePropagatorStatus_NotRxingBlocks:
						return("kFirmwarePropagatorStatus_NotRxingBlocks");
				    case UpgradeTargetFirmwareStatus.kFirmwarePropagatorStatus_UnknownEndPageError:
						return("kFirmwarePropagatorStatus_UnknownEndPageError");
				    case UpgradeTargetFirmwareStatus.kFirmwarePropagatorStatus_EndFileTransferFailed:
						return("kFirmwarePropagatorStatus_EndFileTransferFailed");
				    case UpgradeTargetFirmwareStatus.kFirmwarePropagatorStatus_SatelliteCommitFailed:
						return("kFirmwarePropagatorStatus_SatelliteCommitFailed");
				    case UpgradeTargetFirmwareStatus.kFirmwarePropagatorStatus_NoRespGetVersion:
						return("kFirmwarePropagatorStatus_NoRespGetVersion");
				    case UpgradeTargetFirmwareStatus.kFirmwarePropagatorStatus_VersionCompareFailed:
						return("kFirmwarePropagatorStatus_VersionCompareFailed");
				    case UpgradeTargetFirmwareStatus.kFirmwarePropagatorStatus_StartLinearFOTAFailed:
						return("kFirmwarePropagatorStatus_StartLinearFOTAFailed");
				    case UpgradeTargetFirmwareStatus.kFirmwarePropagatorStatus_PageSkipError:
						return("kFirmwarePropagatorStatus_PageSkipError");
				    case UpgradeTargetFirmwareStatus.kFirmwarePropagatorStatus_CRCMismatch:
						return("kFirmwarePropagatorStatus_CRCMismatch");
				    case UpgradeTargetFirmwareStatus.kFirmwarePropagatorStatus_FileNotFound:
						return("kFirmwarePropagatorStatus_FileNotFound");
				    case UpgradeTargetFirmwareStatus.kFirmwarePropagatorStatus_PayloadCorrupted:
						return("kFirmwarePropagatorStatus_PayloadCorrupted");
				    case UpgradeTargetFirmwareStatus.kFirmwarePropagatorStatus_PublishingPropagatorCommitFailed:
						return("kFirmwarePropagatorStatus_PublishingPropagatorCommitFailed");
				    case UpgradeTargetFirmwareStatus.kFirmwarePropagatorStatus_PublishingPropagatorStartFailed:
						return("kFirmwarePropagatorStatus_PublishingPropagatorStartFailed");
				    case UpgradeTargetFirmwareStatus.kFirmwarePropagatorStatus_EntityNotFound:
						return("kFirmwarePropagatorStatus_EntityNotFound");
				    case UpgradeTargetFirmwareStatus.kFirmwarePropagatorStatus_GetFWListFailed:
						return("kFirmwarePropagatorStatus_GetFWListFailed");
				    case UpgradeTargetFirmwareStatus.kFirmwarePropagatorStatus_JSONDeserializationFail:
						return("kFirmwarePropagatorStatus_JSONDeserializationFail");
				    case UpgradeTargetFirmwareStatus.kFirmwarePropagatorStatus_ServableFWAlreadyUpToDate:
						return("kFirmwarePropagatorStatus_ServableFWAlreadyUpToDate");
				    case UpgradeTargetFirmwareStatus.kFirmwarePropagatorStatus_GetFWImgFailed:
						return("kFirmwarePropagatorStatus_GetFWImgFailed");
				    // Reached for any number with no case above, for example a byte read from a
				    // peer that has a member this switch lacks.
				    default:
						return("UNRECOGNIZED_VALUE");
				};
	}

	// C# OblaniaStatusPayloadType  Deserializer  (in BitShifting.cs)
	public static int ReadOblaniaStatusPayloadType(Byte[] buffer, int offset, out OblaniaStatusPayloadType value)
	{
			// The payload type is one byte; callers usually read it first to decide how to parse
			// what follows, which this method itself does not do.
			UInt32 lvalue = 0;
			
			lvalue = (lvalue << 8) | buffer[offset];
			offset+=1;
			
			
			// The cast leaves the decision about unknown payload types to the caller; no exception
			// is raised here.
			value = (OblaniaStatusPayloadType) lvalue;
			return offset;
	}

	// C# OblaniaStatusPayloadType  Serializer  (in BitShifting.cs)
	public static int WriteOblaniaStatusPayloadType(Byte[] buffer, int offset, OblaniaStatusPayloadType value)
	{
			// Emits the low byte of the payload type and returns offset plus one.
			UInt32 lvalue = (UInt32) value;
			buffer[offset] = (Byte) ((lvalue ) & 0xff);
			offset+=1;
			return offset;
	}

	// C#  OblaniaStatusPayloadType  length  (in BitShifting.cs)
	public static int SizeOfOblaniaStatusPayloadType(OblaniaStatusPayloadType value)
	{
			return 1;
	}

	// C#  OblaniaStatusPayloadType to_String  (in BitShifting.cs)
	public static string OblaniaStatusPayloadTypeToText(OblaniaStatusPayloadType value)
	
	{
			
	
		// Two payload types are named; all others return UNRECOGNIZED_VALUE.
		switch (value)
				{
				    case OblaniaStatusPayloadType.oblaniaStatusPayloadType_upgradeTargetFirmwareStatus:
						return("oblaniaStatusPayloadType_upgradeTargetFirmwareStatus");
				    case OblaniaStatusPayloadType.oblaniaStatusPayloadType_none:
						return("oblaniaStatusPayloadType_none");
				    default:
						return("UNRECOGNIZED_VALUE");
				};
	}

	// C# TSetupAnalogIOFixtureV2PayloadVersion  Deserializer  (in BitShifting.cs)
	public static int ReadSetupAnalogIOFixtureV2PayloadVersion(Byte[] buffer, int offset, out TSetupAnalogIOFixtureV2PayloadVersion value)
	{
			// The version field occupies one byte at offset.
			UInt32 lvalue = 0;
			
			lvalue = (lvalue << 8) | buffer[offset];
			offset+=1;
			
			
			// Any byte decodes, including versions with no enum member, so version checks must
			// compare the result explicitly.
			value = (TSetupAnalogIOFixtureV2PayloadVersion) lvalue;
			return offset;
	}

	// C# TSetupAnalogIOFixtureV2PayloadVersion  Serializer  (in BitShifting.cs)
	public static int WriteSetupAnalogIOFixtureV2PayloadVersion(Byte[] buffer, int offset, TSetupAnalogIOFixtureV2PayloadVersion value)
	{
			// Writes the version as one byte, the inverse of the reader.
			UInt32 lvalue = (UInt32) value;
			buffer[offset] = (Byte) ((lvalue ) & 0xff);
			offset+=1;
			return offset;
	}

	// C#  TSetupAnalogIOFixtureV2PayloadVersion  length  (in BitShifting.cs)
	public static int SizeOfSetupAnalogIOFixtureV2PayloadVersion(TSetupAnalogIOFixtureV2PayloadVersion value)
	{
			return 1;
	}

	// C#  TSetupAnalogIOFixtureV2PayloadVersion to_String  (in BitShifting.cs)
	public static string SetupAnalogIOFixtureV2PayloadVersionToText(TSetupAnalogIOFixtureV2PayloadVersion value)
	
	{
			
	
		// Only version 0 has a name, so any other version byte prints as UNRECOGNIZED_VALUE.
		switch (value)
				{
				    case TSetupAnalogIOFixtureV2PayloadVersion.kSetupAnalogIOFixtureV2PayloadVersion_0:
						return("kSetupAnalogIOFixtureV2PayloadVersion_0");
				    default:
						return("UNRECOGNIZED_VALUE");
				};
	}

	// C# TEnableOrDisableLegacyEnum  Deserializer  (in BitShifting.cs)
	public static int ReadEnableOrDisableLegacyEnum(Byte[] buffer, int offset, out TEnableOrDisableLegacyEnum value)
	{
			// One-byte decode of the enable or disable flag.
			UInt32 lvalue = 0;
			
			lvalue = (lvalue << 8) | buffer[offset];
			offset+=1;
			
			
			// Bytes other than the two defined members still cast to the enum and are not coerced
			// to either.
			value = (TEnableOrDisableLegacyEnum) lvalue;
			return offset;
	}

	// C# TEnableOrDisableLegacyEnum  Serializer  (in BitShifting.cs)
	public static int WriteEnableOrDisableLegacyEnum(Byte[] buffer, int offset, TEnableOrDisableLegacyEnum value)
	{
			// Stores the low byte of the flag and advances offset by one.
			UInt32 lvalue = (UInt32) value;
			buffer[offset] = (Byte) ((lvalue ) & 0xff);
			offset+=1;
			return offset;
	}

	// C#  TEnableOrDisableLegacyEnum  length  (in BitShifting.cs)
	public static int SizeOfEnableOrDisableLegacyEnum(TEnableOrDisableLegacyEnum value)
	{
			return 1;
	}

	// C#  TEnableOrDisableLegacyEnum to_String  (in BitShifting.cs)
	public static string EnableOrDisableLegacyEnumToText(TEnableOrDisableLegacyEnum value)
	
	{
			
	
		// Disable and Enable are the only named values; the default arm covers every other byte.
		switch (value)
				{
				    case TEnableOrDisableLegacyEnum.kEnableOrDisableLegacyEnum_Disable:
						return("kEnableOrDisableLegacyEnum_Disable");
				    case TEnableOrDisableLegacyEnum.kEnableOrDisableLegacyEnum_Enable:
						return("kEnableOrDisableLegacyEnum_Enable");
				    default:
						return("UNRECOGNIZED_VALUE");
				};
	}

	// C# TDMXTerminationOptions  Deserializer  (in BitShifting.cs)
	public static int ReadDmxTerminationOptions(Byte[] buffer, int offset, out TDMXTerminationOptions value)
	{
			// Termination options arrive in one byte read from offset.
			UInt32 lvalue = 0;
			
			lvalue = (lvalue << 8) | buffer[offset];
			offset+=1;
			
			
			// The result is a plain cast, so callers see undefined option numbers as-is.
			value = (TDMXTerminationOptions) lvalue;
			return offset;
	}

	// C# TDMXTerminationOptions  Serializer  (in BitShifting.cs)
	public static int WriteDmxTerminationOptions(Byte[] buffer, int offset, TDMXTerminationOptions value)
	{
			// Writes one byte, the inverse of ReadDmxTerminationOptions.
			UInt32 lvalue = (UInt32) value;
			buffer[offset] = (Byte) ((lvalue ) & 0xff);
			offset+=1;
			return offset;
	}

	// C#  TDMXTerminationOptions  length  (in BitShifting.cs)
	public static int SizeOfDmxTerminationOptions(TDMXTerminationOptions value)
	{
			return 1;
	}

	// C#  TDMXTerminationOptions to_String  (in BitShifting.cs)
	public static string DmxTerminationOptionsToText(TDMXTerminationOptions value)
	
	{
			
	
		// Five options are named; anything else returns UNRECOGNIZED_VALUE.
		switch (value)
				{
				    case TDMXTerminationOptions.kDMXTerminationOptions_listenToTheSwitch:
						return("kDMXTerminationOptions_listenToTheSwitch");
				    case TDMXTerminationOptions.kDMXTerminationOptions_setTermination:
						return("kDMXTerminationOptions_setTermination");
				    case TDMXTerminationOptions.kDMXTerminationOptions_resetTermination:
						return("kDMXTerminationOptions_resetTermination");
				    case TDMXTerminationOptions.kDMXTerminationOptions_setTermAndListenToTheSwitch:
						return("kDMXTerminationOptions_setTermAndListenToTheSwitch");
				    case TDMXTerminationOptions.kDMXTerminationOptions_resetTermAndListenToTheSwitch:
						return("kDMXTerminationOptions_resetTermAndListenToTheSwitch");
				    default:
						return("UNRECOGNIZED_VALUE");
				};
	}

	// C# TDMXTerminationState  Deserializer  (in BitShifting.cs)
	public static int ReadDmxTerminationState(Byte[] buffer, int offset, out TDMXTerminationState value)
	{
			// Single-byte decode, following the same pattern as the options reader above.
			UInt32 lvalue = 0;
			
			lvalue = (lvalue << 8) | buffer[offset];
			offset+=1;
			
			
			// Values other than the set and reset members still decode without error.
			value = (TDMXTerminationState) lvalue;
			return offset;
	}

	// C# TDMXTerminationState  Serializer  (in BitShifting.cs)
	public static int WriteDmxTerminationState(Byte[] buffer, int offset, TDMXTerminationState value)
	{
			// Stores one byte at offset and returns the next free position.
			UInt32 lvalue = (UInt32) value;
			buffer[offset] = (Byte) ((lvalue ) & 0xff);
			offset+=1;
			return offset;
	}

	// C#  TDMXTerminationState  length  (in BitShifting.cs)
	public static int SizeOfDmxTerminationState(TDMXTerminationState value)
	{
			return 1;
	}

	// C#  TDMXTerminationState to_String  (in BitShifting.cs)
	public static string DmxTerminationStateToText(TDMXTerminationState value)
	
	{
			
	
		// Set and reset are the only named states.
		switch (value)
				{
				    case TDMXTerminationState.kDMXTerminationState_set:
						return("kDMXTerminationState_set");
				    case TDMXTerminationState.kDMXTerminationState_reset:
						return("kDMXTerminationState_reset");
				    default:
						return("UNRECOGNIZED_VALUE");
				};
	}

	// C# TDMXInputStatus  Deserializer  (in BitShifting.cs)
	public static int ReadDmxInputStatus(Byte[] buffer, int offset, out TDMXInputStatus value)
	{
			// The input status is encoded in one byte at offset.
			UInt32 lvalue = 0;
			
			lvalue = (lvalue << 8) | buffer[offset];
			offset+=1;
			
			
			// No membership check is made; undefined bytes become enum values that
			// DmxInputStatusToText reports as unrecognized.
			value = (TDMXInputStatus) lvalue;
			return offset;
	}

	// C# TDMXInputStatus  Serializer  (in BitShifting.cs)
	public static int WriteDmxInputStatus(Byte[] buffer, int offset, TDMXInputStatus value)
	{
			// Writes the low byte of the status and returns offset plus one.
			UInt32 lvalue = (UInt32) value;
			buffer[offset] = (Byte) ((lvalue ) & 0xff);
			offset+=1;
			return offset;
	}

	// C#  TDMXInputStatus  length  (in BitShifting.cs)
	public static int SizeOfDmxInputStatus(TDMXInputStatus value)
	{
			return 1;
	}

	// C#  TDMXInputStatus to_String  (in BitShifting.cs)
	public static string DmxInputStatusToText(TDMXInputStatus value)
	
	{
			
	
		// Three statuses are named: ok, noConnection and error.
		switch (value)
				{
				    case TDMXInputStatus.kDMXInputStatus_ok:
						return("kDMXInputStatus_ok");
				    case TDMXInputStatus.kDMXInputStatus_noConnection:
						return("kDMXInputStatus_noConnection");
				    case TDMXInputStatus.kDMXInputStatus_error:
						return("kDMXInputStatus_error");
				    default:
						return("UNRECOGNIZED_VALUE");
				};
	}

	// C# TLEDString  Deserializer  (in BitShifting.cs)
	public static int ReadLedString(Byte[] buffer, int offset, out TLEDString value)
	{
			// One byte selects the string; the decoded number is 0 to 255.
			UInt32 lvalue = 0;
			
			lvalue = (lvalue << 8) | buffer[offset];
			offset+=1;
			
			
			// Bytes beyond the four named strings still cast to TLEDString.
			value = (TLEDString) lvalue;
			return offset;
	}

	// C# TLEDString  Serializer  (in BitShifting.cs)
	public static int WriteLedString(Byte[] buffer, int offset, TLEDString value)
	{
			// One-byte encoding, the inverse of ReadLedString.
			UInt32 lvalue = (UInt32) value;
			buffer[offset] = (Byte) ((lvalue ) & 0xff);
			offset+=1;
			return offset;
	}

	// C#  TLEDString  length  (in BitShifting.cs)
	public static int SizeOfLedString(TLEDString value)
	{
			return 1;
	}

	// C#  TLEDString to_String  (in BitShifting.cs)
	public static string LedStringToText(TLEDString value)
	
	{
			
	
		// The four named strings return their identifiers; all others fall to the default.
		switch (value)
				{
				    case TLEDString.kLEDString_Red:
						return("kLEDString_Red");
				    case TLEDString.kLEDString_Green:
						return("kLEDString_Green");
				    case TLEDString.kLEDString_Blue:
						return("kLEDString_Blue");
				    case TLEDString.kLEDString_White:
						return("kLEDString_White");
				    default:
						return("UNRECOGNIZED_VALUE");
				};
	}

	// C# ERamAction  Deserializer  (in BitShifting.cs)
	public static int ReadRamAction(Byte[] buffer, int offset, out ERamAction value)
	{
			// Reads the action as one byte at offset.
			UInt32 lvalue = 0;
			
			lvalue = (lvalue << 8) | buffer[offset];
			offset+=1;
			
			
			// Any byte becomes an ERamAction, whether or not it is read or write.
			value = (ERamAction) lvalue;
			return offset;
	}

	// C# ERamAction  Serializer  (in BitShifting.cs)
	public static int WriteRamAction(Byte[] buffer, int offset, ERamAction value)
	{
			// Writes the action as one byte and advances offset.
			UInt32 lvalue = (UInt32) value;
			buffer[offset] = (Byte) ((lvalue ) & 0xff);
			offset+=1;
			return offset;
	}

	// C#  ERamAction  length  (in BitShifting.cs)
	public static int SizeOfRamAction(ERamAction value)
	{
			return 1;
	}

	// C#  ERamAction to_String  (in BitShifting.cs)
	public static string RamActionToText(ERamAction value)
	
	{
			
	
		// Only kRam_Read and kRam_Write have names.
		switch (value)
				{
				    case ERamAction.kRam_Read:
						return("kRam_Read");
				    case ERamAction.kRam_Write:
						return("kRam_Write");
				    default:
						return("UNRECOGNIZED_VALUE");
				};
	}

	// C# TMemoryPartionType  Deserializer  (in BitShifting.cs)
	public static int ReadMemoryPartitionType(Byte[] buffer, int offset, out TMemoryPartionType value)
	{
			// The partition type is one byte at offset.
			UInt32 lvalue = 0;
			
			lvalue = (lvalue << 8) | buffer[offset];
			offset+=1;
			
			
			// The cast accepts bytes outside the four named partitions.
			value = (TMemoryPartionType) lvalue;
			return offset;
	}

	// C# TMemoryPartionType  Serializer  (in BitShifting.cs)
	public static int WriteMemoryPartitionType(Byte[] buffer, int offset, TMemoryPartionType value)
	{
			// One-byte encoding; only the low eight bits of the value are kept.
			UInt32 lvalue = (UInt32) value;
			buffer[offset] = (Byte) ((lvalue ) & 0xff);
			offset+=1;
			return offset;
	}

	// C#  TMemoryPartionType  length  (in BitShifting.cs)
	public static int SizeOfMemoryPartitionType(TMemoryPartionType value)
	{
			return 1;
	}

	// C#  TMemoryPartionType to_String  (in BitShifting.cs)
	public static string MemoryPartitionTypeToText(TMemoryPartionType value)
	
	{
			
	
		// The strings keep the kPartion spelling used in the enum members.
		switch (value)
				{
				    case TMemoryPartionType.kPartion_Code:
						return("kPartion_Code");
				    case TMemoryPartionType.kPartion_Content:
						return("kPartion_Content");
				    case TMemoryPartionType.kPartion_CalTable:
						return("kPartion_CalTable");
				    case TMemoryPartionType.kPartion_GroupStorage:
						return("kPartion_GroupStorage");
				    default:
						return("UNRECOGNIZED_VALUE");
				};
	}

	// C# TEmergencyState  Deserializer  (in BitShifting.cs)
	public static int ReadEmergencyState(Byte[] buffer, int offset, out TEmergencyState value)
	{
			// Emergency state is decoded from one byte.
			UInt32 lvalue = 0;
			
			lvalue = (lvalue << 8) | buffer[offset];
			offset+=1;
			
			
			// Undefined bytes still produce a TEmergencyState value.
			value = (TEmergencyState) lvalue;
			return offset;
	}

	// C# TEmergencyState  Serializer  (in BitShifting.cs)
	public static int WriteEmergencyState(Byte[] buffer, int offset, TEmergencyState value)
	{
			// Writes one byte at offset, the inverse of ReadEmergencyState.
			UInt32 lvalue = (UInt32) value;
			buffer[offset] = (Byte) ((lvalue ) & 0xff);
			offset+=1;
			return offset;
	}

	// C#  TEmergencyState  length  (in BitShifting.cs)
	public static int SizeOfEmergencyState(TEmergencyState value)
	{
			return 1;
	}

	// C#  TEmergencyState to_String  (in BitShifting.cs)
	public static string EmergencyStateToText(TEmergencyState value)
	
	{
			
	
		// Five emergency states are named; every other value reports as unrecognized.
		switch (value)
				{
				    case TEmergencyState.kEmergencyState_exitLamp:
						return("kEmergencyState_exitLamp");
				    case TEmergencyState.kEmergencyState_enterLamp:
						return("kEmergencyState_enterLamp");
				    case TEmergencyState.kEmergencyState_beacon:
						return("kEmergencyState_beacon");
				    case TEmergencyState.kEmergencyState_exitSat:
						return("kEmergencyState_exitSat");
				    case TEmergencyState.kEmergencyState_enterSat:
						return("kEmergencyState_enterSat");
				    default:
						return("UNRECOGNIZED_VALUE");
				};
	}

	// C# TStartupState  Deserializer  (in BitShifting.cs)
	public static int ReadStartupState(Byte[] buffer, int offset, out TStartupState value)
	{
			// One-byte decode of the startup state.
			UInt32 lvalue = 0;
			
			lvalue = (lvalue << 8) | buffer[offset];
			offset+=1;
			
			
			// Only kStartupState_request is named by StartupStateToText, but any byte casts here.
			value = (TStartupState) lvalue;
			return offset;
	}

	// C# TStartupState  Serializer  (in BitShifting.cs)
	public static int WriteStartupState(Byte[] buffer, int offset, TStartupState value)
	{
			// Writes the low byte of the state and returns offset plus one.
			UInt32 lvalue = (UInt32) value;
			buffer[offset] = (Byte) ((lvalue ) & 0xff);
			offset+=1;
			return offset;
	}

	// C#  TStartupState  length  (in BitShifting.cs)
	public static int SizeOfStartupState(TStartupState value)
	{
			return 1;
	}

	// C#  TStartupState to_String  (in BitShifting.cs)
	public static string StartupStateToText(TStartupState value)
	
	{
			
	
		// A single named case, so every value except the request member prints as
		// UNRECOGNIZED_VALUE.
		switch (value)
				{
				    case TStartupState.kStartupState_request:
						return("kStartupState_request");
				    default:
						return("UNRECOGNIZED_VALUE");
				};
	}

	// C# TStartupConfig  Deserializer  (in BitShifting.cs)
	public static int ReadStartupConfig(Byte[] buffer, int offset, out TStartupConfig value)
	{
			// Startup configuration is read as one byte at offset, using the same fold as the
			// other one-byte readers.
			UInt32 lvalue = 0;
			
			lvalue = (lvalue << 8) | buffer[offset];
			offset+=1;
			
			
			// Returns the offset one past the consumed byte, for the next read in the sequence.
			value = (TStartupConfig) lvalue;
			return offset;
	}
}
