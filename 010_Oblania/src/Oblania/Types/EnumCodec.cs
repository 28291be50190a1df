/*
 * Converts protocol enums to and from big-endian byte fields in a buffer the caller supplies, and
 * maps enum values to their member names for display. Each Read method reads a fixed number of
 * bytes at an offset, high byte first. It casts the result to the enum and returns the offset just
 * past the field. Each Write method does the reverse with the same width, and the matching
 * Get...Size method reports that width. Calls can be chained by passing each returned offset to
 * the next Read or Write. Every ToString method is a switch that falls back to "unknown" for a
 * value with no case, and no method keeps state between calls.
 */
using System;

public partial class EnumCodec
{
	// Enum stuff

	public static String StatusCodeToString(OblaniaStatusCode statusCode)
	{
		switch(statusCode)
		{
			case OblaniaStatusCode.kStatus_Success:
				return "kStatus_Success";

			case OblaniaStatusCode.kStatus_NodeAlreadyProvisioned:
				return "kStatus_NodeAlreadyProvisioned";

			case OblaniaStatusCode.kStatus_NoResponseReceived:
				return "kStatus_NoResponseReceived";

			case OblaniaStatusCode.kStatus_ProvisioningDongleNotJoined:
				return "kStatus_ProvisioningDongleNotJoined";

			case OblaniaStatusCode.kStatus_ProvisioningTimeoutError:
				return "kStatus_ProvisioningTimeoutError";

			case OblaniaStatusCode.kStatus_ProvisioningDevicesFailedToJoin:
				return "kStatus_ProvisioningDevicesFailedToJoin";

			case OblaniaStatusCode.kStatus_NetworkingStackStatusLocked:
				return "kStatus_NetworkingStackStatusLocked";

			case OblaniaStatusCode.kStatus_InvalidHardwareType:
				return "kStatus_InvalidHardwareType";

			case OblaniaStatusCode.kStatus_InvalidAddressType:
				return "kStatus_InvalidAddressType";

			case OblaniaStatusCode.kStatus_SerialMessageSendFail:
				return "kStatus_SerialMessageSendFail";

			case OblaniaStatusCode.kStatus_ZigbeeMessageSendFail:
				return "kStatus_ZigbeeMessageSendFail";

			case OblaniaStatusCode.kStatus_InvalidNetwork:
				return "kStatus_InvalidNetwork";

			case OblaniaStatusCode.kStatus_NoStatusSet:
				return "kStatus_NoStatusSet";

			case OblaniaStatusCode.kStatus_Error:
				return "kStatus_Error";

			case OblaniaStatusCode.kStatus_InsufficientMemory:
				return "kStatus_InsufficientMemory";

			case OblaniaStatusCode.kStatus_InvalidHash:
				return "kStatus_InvalidHash";

			case OblaniaStatusCode.kStatus_VersionCheckFailed:
				return "kStatus_VersionCheckFailed";

			case OblaniaStatusCode.kStatus_FirmwarePropagatorError:
				return "kStatus_FirmwarePropagatorError";

			case OblaniaStatusCode.kStatus_PublishingPropagatorError:
				return "kStatus_PublishingPropagatorError";

			case OblaniaStatusCode.kStatus_MessageNotSentNoDestination:
				return "kStatus_MessageNotSentNoDestination";

			case OblaniaStatusCode.kStatus_ProvisioningFileUploadFailed:
				return "kStatus_ProvisioningFileUploadFailed";

			case OblaniaStatusCode.kStatus_TargetDoesNotExist:
				return "kStatus_TargetDoesNotExist";

			case OblaniaStatusCode.kStatus_ConnectionNotAvailable:
				return "kStatus_ConnectionNotAvailable";

			case OblaniaStatusCode.kStatus_FileSaveFailed:
				return "kStatus_FileSaveFailed";

			case OblaniaStatusCode.kStatus_SPIMessageSendFail:
				return "kStatus_SPIMessageSendFail";

			case OblaniaStatusCode.kStatus_WaitForMessageCompleteCancelled:
				return "kStatus_WaitForMessageCompleteCancelled";

			case OblaniaStatusCode.kStatus_SuppressedResponseRetrievalTimeout:
				return "kStatus_SuppressedResponseRetrievalTimeout";

			case OblaniaStatusCode.kStatus_PeerPANsFull:
				return "kStatus_PeerPANsFull";

			case OblaniaStatusCode.kStatus_InvalidCommand:
				return "kStatus_InvalidCommand";

			case OblaniaStatusCode.kStatus_InvalidLength:
				return "kStatus_InvalidLength";

			case OblaniaStatusCode.kStatus_PublishInProgress:
				return "kStatus_PublishInProgress";

			case OblaniaStatusCode.kStatus_DeviceNotInitialized:
				return "kStatus_DeviceNotInitialized";

			case OblaniaStatusCode.kStatus_InvalidKimg:
				return "kStatus_InvalidKimg";

			case OblaniaStatusCode.kStatus_linkStatusTimeout:
				return "kStatus_linkStatusTimeout";

			case OblaniaStatusCode.kStatus_RadioLocked:
				return "kStatus_RadioLocked";

			case OblaniaStatusCode.kStatus_RadioNotLocked:
				return "kStatus_RadioNotLocked";

			case OblaniaStatusCode.kStatus_oblaniaTransactionInvalidPointer:
				return "kStatus_oblaniaTransactionInvalidPointer";

			case OblaniaStatusCode.kStatus_oblaniaTransactionQueueIsFull:
				return "kStatus_oblaniaTransactionQueueIsFull";

          	// Numeric values cast into the enum that match none of the cases above end here.
          	default:
              	return "unknown";
		}
	}
  
	/// <summary>
	/// Reads a two-byte big-endian value at offset, with the first byte as the high byte. For bytes
	/// 0x01 0x02 the value is 0x0102 (258), and the method returns offset + 2 for the next field.
	/// The caller must make sure offset + 1 is inside byets; otherwise the array access throws
	/// IndexOutOfRangeException.
	/// </summary>
	public static int ReadInnerStatus(byte[] byets, int offset, out InnerStatus value)
	{
		uint data;
      
		// Starting from zero lets each step shift the bytes read so far up by eight bits before
		// adding the next byte. After the first step data is 0x01; after the second it is 0x0102.
		data = 0;
		data = (data << 8) + byets[offset];
		data = (data << 8) + byets[offset + 1];
      
      	// The cast does not check data against the defined members, so an undefined number passes
      	// through and only shows up as "unknown" in InnerStatusToString.
      	value = (InnerStatus)data;

		return offset + 2;		
	}
  
  	/// <summary>
  	/// Writes the low 16 bits of value in the same order ReadInnerStatus reads them, so writing and
  	/// then reading at the same offset returns the value. For 0x0102, byets[offset] becomes 0x01
  	/// and byets[offset + 1] becomes 0x02. The masks drop any bits above the low 16, and the
  	/// returned offset is offset + 2.
  	/// </summary>
  	public static int WriteInnerStatus(byte[] byets, int offset, InnerStatus value)
	{
      	uint val;
      
      	// Converting to uint gives the shifts and masks an unsigned number to work on.
      	val = (uint)value;
      
		byets[offset] = (byte)((val >> 8) & 0xff);
		byets[offset + 1] = (byte)((val >> 0) & 0xff);

		return offset + 2;		
	}
  
  	/// <summary>
  	/// The argument is ignored because the width is fixed at the two bytes that ReadInnerStatus and
  	/// WriteInnerStatus move. This number must change together with those two methods.
  	/// </summary>
  	public static int GetInnerStatusSize(InnerStatus status)
	{
		return 2;
	}
	/// <summary>
	/// Only one member has a name here; every other value, including zero if it is not that member,
	/// gives "unknown".
	/// </summary>
	public static String InnerStatusToString(InnerStatus cards)
	{
		switch(cards)
		{
			case InnerStatus.kInnerStatus_AlreadyHasContent:
				return "kInnerStatus_AlreadyHasContent";

          	default:
              	return "unknown";
		}
	}
  
	/// <summary>
	/// Reads a single byte at offset, so the result is a number from 0 to 255 cast to the enum
	/// without any check. Returns offset + 1.
	/// </summary>
	public static int ReadPeripheralState(byte[] byets, int offset, out OblaniaPeripheralState value)
	{
		uint data;
      
		data = 0;
		// With one byte, the shift acts on zero and has no effect, so data is simply
		// byets[offset].
		data = (data << 8) + byets[offset];
      
      	value = (OblaniaPeripheralState)data;

		return offset + 1;		
	}
  
  	/// <summary>
  	/// Stores only the low 8 bits of value. For example, 0x105 would be written as 0x05 and read
  	/// back as 0x05, so members of this enum must fit in one byte to round-trip.
  	/// </summary>
  	public static int WritePeripheralState(byte[] byets, int offset, OblaniaPeripheralState value)
	{
      	uint val;
      
      	val = (uint)value;
      
		byets[offset] = (byte)((val >> 0) & 0xff);

		return offset + 1;		
	}
  
  	/// <summary>
  	/// The width is fixed at one byte, the amount ReadPeripheralState and WritePeripheralState
  	/// move; the argument is not used.
  	/// </summary>
  	public static int GetPeripheralStateSize(OblaniaPeripheralState legs)
	{
		return 1;
	}
	/// <summary>
	/// kPeripheralState_Unknown and kPeripheralState_Invalid are named members and return their own
	/// names. The lowercase "unknown" is kept for numbers that match no member.
	/// </summary>
	public static String PeripheralStateToString(OblaniaPeripheralState state)
	{
		switch(state)
		{
			case OblaniaPeripheralState.kPeripheralState_Unknown:
				return "kPeripheralState_Unknown";

			case OblaniaPeripheralState.kPeripheralState_USB:
				return "kPeripheralState_USB";

			case OblaniaPeripheralState.kPeripheralState_I2CDebug:
				return "kPeripheralState_I2CDebug";

			case OblaniaPeripheralState.kPeripheralState_I2CApplication:
				return "kPeripheralState_I2CApplication";

			case OblaniaPeripheralState.kPeripheralState_SPI:
				return "kPeripheralState_SPI";

			case OblaniaPeripheralState.kPeripheralState_kNodetest:
				return "kPeripheralState_kNodetest";

			case OblaniaPeripheralState.kPeripheralState_kNodetest_Start:
				return "kPeripheralState_kNodetest_Start";

			case OblaniaPeripheralState.kPeripheralState_TriacDimmer:
				return "kPeripheralState_TriacDimmer";

			case OblaniaPeripheralState.kPeripheralState_Analog:
				return "kPeripheralState_Analog";

			case OblaniaPeripheralState.kPeripheralState_SPINoCTS:
				return "kPeripheralState_SPINoCTS";

			case OblaniaPeripheralState.kPeripheralState_DistributedController:
				return "kPeripheralState_DistributedController";

			case OblaniaPeripheralState.kPeripheralState_Invalid:
				return "kPeripheralState_Invalid";

          	default:
              	return "unknown";
		}
	}
	/// <summary>
	/// Maps device types to names only. kDeviceType_Unknown returns its member name, while an
	/// undefined number returns "unknown", so the two cases stay apart in output.
	/// </summary>
	public static String DeviceTypeToString(DeviceType deviceType)
	{
		switch(deviceType)
		{
			case DeviceType.kDeviceType_Bulb:
				return "kDeviceType_Bulb";

			case DeviceType.kDeviceType_Linear:
				return "kDeviceType_Linear";

			case DeviceType.kDeviceType_USBStick:
				return "kDeviceType_USBStick";

			case DeviceType.kDeviceType_Keypad:
				return "kDeviceType_Keypad";

			case DeviceType.kDeviceType_Satellite:
				return "kDeviceType_Satellite";

			case DeviceType.kDeviceType_N4:
				return "kDeviceType_N4";

			case DeviceType.kDeviceType_DistributedController:
				return "kDeviceType_DistributedController";

			case DeviceType.kDeviceType_Repeater:
				return "kDeviceType_Repeater";

			case DeviceType.kDeviceType_ModularBulb:
				return "kDeviceType_ModularBulb";

			case DeviceType.kDeviceType_Unknown:
				return "kDeviceType_Unknown";

          	default:
              	return "unknown";
		}
	}
  
	/// <summary>
	/// Single-byte read at offset, with the same cast-without-check rule as the other readers.
	/// Returns offset + 1.
	/// </summary>
	public static int ReadEbiDeviceType(byte[] byets, int offset, out EbiDeviceType value)
	{
		uint data;
      
		data = 0;
		data = (data << 8) + byets[offset];
      
      	value = (EbiDeviceType)data;

		return offset + 1;		
	}
  
  	/// <summary>
  	/// Writes the low byte of value at offset and returns offset + 1. Higher bits are lost, so only
  	/// values below 256 come back unchanged through ReadEbiDeviceType.
  	/// </summary>
  	public static int WriteEbiDeviceType(byte[] byets, int offset, EbiDeviceType value)
	{
      	uint val;
      
      	val = (uint)value;
      
		byets[offset] = (byte)((val >> 0) & 0xff);

		return offset + 1;		
	}
  
  	/// <summary>
  	/// Fixed one-byte width matching the reader and writer; the argument is ignored.
  	/// </summary>
  	public static int GetEbiDeviceTypeSize(EbiDeviceType deviceType)
	{
		return 1;
	}
	/// <summary>
	/// Three members have names; any other byte read by ReadEbiDeviceType prints as "unknown".
	/// </summary>
	public static String EbiDeviceTypeToString(EbiDeviceType cameras)
	{
		switch(cameras)
		{
			case EbiDeviceType.kEbiDeviceType_ALamp:
				return "kEbiDeviceType_ALamp";

			case EbiDeviceType.kEbiDeviceType_PAR:
				return "kEbiDeviceType_PAR";

			case EbiDeviceType.kEbiDeviceType_D3:
				return "kEbiDeviceType_D3";

          	default:
              	return "unknown";
		}
	}
  
	/// <summary>
	/// Reads one byte at offset as the opcode type and returns offset + 1. A byte that matches no
	/// member is still returned as a cast value.
	/// </summary>
	public static int ReadResponseOpcodeType(byte[] byets, int offset, out ResponseOpcodeType value)
	{
		uint data;
      
		data = 0;
		data = (data << 8) + byets[offset];
      
      	value = (ResponseOpcodeType)data;

		return offset + 1;		
	}
  
  	/// <summary>
  	/// Writes the low byte of value, mirroring ReadResponseOpcodeType, and returns offset + 1.
  	/// </summary>
  	public static int WriteResponseOpcodeType(byte[] byets, int offset, ResponseOpcodeType value)
	{
      	uint val;
      
      	val = (uint)value;
      
		byets[offset] = (byte)((val >> 0) & 0xff);

		return offset + 1;		
	}
  
  	/// <summary>
  	/// Always 1, the width used by the opcode reader and writer, whatever the argument.
  	/// </summary>
  	public static int GetResponseOpcodeTypeSize(ResponseOpcodeType opcodeType)
	{
		return 1;
	}
	/// <summary>
	/// Only the two listed opcode types have names; other values return "unknown".
	/// </summary>
	public static String ResponseOpcodeTypeToString(ResponseOpcodeType cargo)
	{
		switch(cargo)
		{
			case ResponseOpcodeType.kResponseOpcodeType_Setup:
				return "kResponseOpcodeType_Setup";

			case ResponseOpcodeType.kResponseOpcodeType_Message:
				return "kResponseOpcodeType_Message";

          	default:
              	return "unknown";
		}
	}
	/// <summary>
	/// Name mapping for the routing method; values other than the two listed return "unknown".
	/// </summary>
	public static String ZigbeeRoutingMethodToString(ZigbeeRoutingMethod van)
	{
		switch(van)
		{
			case ZigbeeRoutingMethod.kZigbeeRoutingMethod_ManyToOne:
				return "kZigbeeRoutingMethod_ManyToOne";

			case ZigbeeRoutingMethod.kZigbeeRoutingMethod_Table:
				return "kZigbeeRoutingMethod_Table";

          	default:
              	return "unknown";
		}
	}
	/// <summary>
	/// kHardwareType_Unknown returns its own member name; the default "unknown" is reached only by
	/// numbers that match no member.
	/// </summary>
	public static String HardwareTypeToString(HardwareType hardwareType)
	{
		switch(hardwareType)
		{
			case HardwareType.kHardwareType_ZigBee:
				return "kHardwareType_ZigBee";

			case HardwareType.kHardwareType_Satellite:
				return "kHardwareType_Satellite";

			case HardwareType.kHardwareType_Linear:
				return "kHardwareType_Linear";

			case HardwareType.kHardwareType_K3150:
				return "kHardwareType_K3150";

			case HardwareType.kHardwareType_StoreOnTargetController:
				return "kHardwareType_StoreOnTargetController";

			case HardwareType.kHardwareType_PublishingPropagatorData:
				return "kHardwareType_PublishingPropagatorData";

			case HardwareType.kHardwareType_SatelliteSecureImage:
				return "kHardwareType_SatelliteSecureImage";

			case HardwareType.kHardwareType_AuxBoard:
				return "kHardwareType_AuxBoard";

			case HardwareType.kHardwareType_Unknown:
				return "kHardwareType_Unknown";

          	default:
              	return "unknown";
		}
	}
	/// <summary>
	/// Only the two listed hardware versions have names; every other value returns "unknown".
	/// </summary>
	public static String K3150HardwareVersionToString(K3150HardwareVersion board)
	{
		switch(board)
		{
			case K3150HardwareVersion.kK3150_HW_PAR25:
				return "kK3150_HW_PAR25";

			case K3150HardwareVersion.kK3150_HW_PAR30:
				return "kK3150_HW_PAR30";

          	default:
              	return "unknown";
		}
	}
	/// <summary>
	/// kProvisioningStateType_Invalid is a defined member and prints its own name, unlike an
	/// undefined number, which prints "unknown".
	/// </summary>
	public static String ProvisioningStateTypeToString(ProvisioningStateType bowl)
	{
		switch(bowl)
		{
			case ProvisioningStateType.kProvisioningStateType_None:
				return "kProvisioningStateType_None";

			case ProvisioningStateType.kProvisioningStateType_Staging:
				return "kProvisioningStateType_Staging";

			case ProvisioningStateType.kProvisioningStateType_StagingTemporary:
				return "kProvisioningStateType_StagingTemporary";

			case ProvisioningStateType.kProvisioningStateType_Invalid:
				return "kProvisioningStateType_Invalid";

          	default:
              	return "unknown";
		}
	}
	/// <summary>
	/// Covers both the named kCalStage_Unknown and kCalStage_Invalid members as well as the
	/// deprecated stage, so values carrying any of them still print a member name. Only numbers
	/// outside the enum reach "unknown".
	/// </summary>
	public static String CalStageToString(CalStage burn)
	{
		switch(burn)
		{
			case CalStage.kCalStage_Unknown:
				return "kCalStage_Unknown";

			case CalStage.kCalStage_BurnIn_DEPRECATED:
				return "kCalStage_BurnIn_DEPRECATED";

			case CalStage.kCalStage_BurnInFinishedRed:
				return "kCalStage_BurnInFinishedRed";

			case CalStage.kCalStage_BurnInFinishedGreen:
				return "kCalStage_BurnInFinishedGreen";

			case CalStage.kCalStage_BurnInFinishedOff:
				return "kCalStage_BurnInFinishedOff";

			case CalStage.kCalStage_K3150Programmed:
				return "kCalStage_K3150Programmed";

			case CalStage.kCalStage_ColdCalibrationComplete:
				return "kCalStage_ColdCalibrationComplete";

			case CalStage.kCalStage_HotCalibrationComplete:
				return "kCalStage_HotCalibrationComplete";

			case CalStage.kCalStage_CalibrationComplete:
				return "kCalStage_CalibrationComplete";

			case CalStage.kCalStage_CalTableProgrammed:
				return "kCalStage_CalTableProgrammed";

			case CalStage.kCalStage_BurnInRGB400mA:
				return "kCalStage_BurnInRGB400mA";

			case CalStage.kCalStage_BurnInRGB450mA:
				return "kCalStage_BurnInRGB450mA";

			case CalStage.kCalStage_BurnInRGB500mA:
				return "kCalStage_BurnInRGB500mA";

			case CalStage.kCalStage_BurnInWhite900mA:
				return "kCalStage_BurnInWhite900mA";

			case CalStage.kCalStage_BurnInWhite1A:
				return "kCalStage_BurnInWhite1A";

			case CalStage.kCalStage_BurnInRGB420mA_A:
				return "kCalStage_BurnInRGB420mA_A";

			case CalStage.kCalStage_BurnInRGB420mA_B:
				return "kCalStage_BurnInRGB420mA_B";

			case CalStage.kCalStage_BurnInWhite620mA:
				return "kCalStage_BurnInWhite620mA";

			case CalStage.kCalStage_CalReset:
				return "kCalStage_CalReset";

			case CalStage.kCalStage_DiscoveryMode:
				return "kCalStage_DiscoveryMode";

			case CalStage.kCalStage_DiscoveryModeBypassPLL:
				return "kCalStage_DiscoveryModeBypassPLL";

			case CalStage.kCalStage_BurnInFinishedBlue:
				return "kCalStage_BurnInFinishedBlue";

			case CalStage.kCalStage_HardwareFault:
				return "kCalStage_HardwareFault";

			case CalStage.kCalStage_ActionReady:
				return "kCalStage_ActionReady";

			case CalStage.kCalStage_Invalid:
				return "kCalStage_Invalid";

          	default:
              	return "unknown";
		}
	}
	/// <summary>
	/// Three check results have names; any other value returns "unknown".
	/// </summary>
	public static String OtpCheckStatusToString(OtpCheckStatus status)
	{
		switch(status)
		{
			case OtpCheckStatus.kOtpCheck_BadHWType:
				return "kOtpCheck_BadHWType";

			case OtpCheckStatus.kOtpCheck_NoImage:
				return "kOtpCheck_NoImage";

			case OtpCheckStatus.kOtpCheck_Started:
				return "kOtpCheck_Started";

          	default:
              	return "unknown";
		}
	}
	/// <summary>
	/// Maps the three test modes to names; other values return "unknown".
	/// </summary>
	public static String KNodetestModeToString(KNodetestMode mode)
	{
		switch(mode)
		{
			case KNodetestMode.kNodetestMode_Tx:
				return "kNodetestMode_Tx";

			case KNodetestMode.kNodetestMode_Rx:
				return "kNodetestMode_Rx";

			case KNodetestMode.kNodetestMode_Stream:
				return "kNodetestMode_Stream";

          	default:
              	return "unknown";
		}
	}
  
  	/// <summary>
  	/// Fixed one-byte width for the radio type; the argument is not used.
  	/// </summary>
  	public static int GetRadioHardwareTypeSize(RadioHardwareType radioType)
	{
		return 1;
	}
	/// <summary>
	/// kRadioHardwareType_Unknown is a member and prints its own name; undefined numbers print
	/// "unknown".
	/// </summary>
	public static String RadioHardwareTypeToString(RadioHardwareType radioType)
	{
		switch(radioType)
		{
			case RadioHardwareType.kRadioHardwareType_Unknown:
				return "kRadioHardwareType_Unknown";

			case RadioHardwareType.kRadioHardwareType_EM357:
				return "kRadioHardwareType_EM357";

			case RadioHardwareType.kRadioHardwareType_EM3585:
				return "kRadioHardwareType_EM3585";

          	default:
              	return "unknown";
		}
	}
  
	/// <summary>
	/// Two-byte big-endian read, built the same way as ReadInnerStatus. Bytes 0x00 0x03 give 3, and
	/// the method returns offset + 2. offset + 1 must lie inside byets.
	/// </summary>
	public static int ReadLinearHardwareType(byte[] byets, int offset, out LinearHardwareType value)
	{
		uint data;
      
		data = 0;
		data = (data << 8) + byets[offset];
		data = (data << 8) + byets[offset + 1];
      
      	value = (LinearHardwareType)data;

		return offset + 2;		
	}
  
  	/// <summary>
  	/// Writes the high byte first and then the low byte of value, the order ReadLinearHardwareType
  	/// expects. Bits above 16 are dropped, and the method returns offset + 2.
  	/// </summary>
  	public static int WriteLinearHardwareType(byte[] byets, int offset, LinearHardwareType value)
	{
      	uint val;
      
      	val = (uint)value;
      
		byets[offset] = (byte)((val >> 8) & 0xff);
		byets[offset + 1] = (byte)((val >> 0) & 0xff);

		return offset + 2;		
	}
  
  	/// <summary>
  	/// Fixed two-byte width shared with the linear hardware reader and writer; the argument is
  	/// ignored.
  	/// </summary>
  	public static int GetLinearHardwareTypeSize(LinearHardwareType lemon)
	{
		return 2;
	}
	/// <summary>
	/// Three hardware kinds have names; any other two-byte value returns "unknown".
	/// </summary>
	public static String LinearHardwareTypeToString(LinearHardwareType apple)
	{
		switch(apple)
		{
			case LinearHardwareType.kLinearHardware_KL15:
				return "kLinearHardware_KL15";

			case LinearHardwareType.kLinearHardware_EFM32:
				return "kLinearHardware_EFM32";

			case LinearHardwareType.kLinearHardware_EFM32_HighVoltage:
				return "kLinearHardware_EFM32_HighVoltage";

          	default:
              	return "unknown";
		}
	}
  
	/// <summary>
	/// One-byte read of the button type at offset. Returns offset + 1 and casts any byte value
	/// without checking it against the members.
	/// </summary>
	public static int ReadTKeypadButtonType(byte[] byets, int offset, out TKeypadButtonType value)
	{
		uint data;
      
		data = 0;
		data = (data << 8) + byets[offset];
      
      	value = (TKeypadButtonType)data;

		return offset + 1;		
	}
  
  	/// <summary>
  	/// Writes the low byte of value and returns offset + 1, so a read at the same offset gets the
  	/// value back when it is below 256.
  	/// </summary>
  	public static int WriteTKeypadButtonType(byte[] byets, int offset, TKeypadButtonType value)
	{
      	uint val;
      
      	val = (uint)value;
      
		byets[offset] = (byte)((val >> 0) & 0xff);

		return offset + 1;		
	}
  
  	/// <summary>
  	/// Fixed one-byte width matching the button type reader and writer; the argument is not used.
  	/// </summary>
  	public static int GetTKeypadButtonTypeSize(TKeypadButtonType buttonType)
	{
		return 1;
	}
	/// <summary>
	/// Five button types have names; other values return "unknown".
	/// </summary>
	public static String TKeypadButtonTypeToString(TKeypadButtonType chips)
	{
		switch(chips)
		{
			case TKeypadButtonType.kKeypadButtonType_scene:
				return "kKeypadButtonType_scene";

			case TKeypadButtonType.kKeypadButtonType_intensity:
				return "kKeypadButtonType_intensity";

			case TKeypadButtonType.kKeypadButtonType_step:
				return "kKeypadButtonType_step";

			case TKeypadButtonType.kKeypadButtonType_power:
				return "kKeypadButtonType_power";

			case TKeypadButtonType.kKeypadButtonType_lock:
				return "kKeypadButtonType_lock";

          	default:
              	return "unknown";
		}
	}
  
  	/// <summary>
  	/// Fixed one-byte width for the test name, returned without looking at the argument.
  	/// </summary>
  	public static int GetDiagnosticTestNameSize(DiagnosticTestName testName)
	{
		return 1;
	}

}
