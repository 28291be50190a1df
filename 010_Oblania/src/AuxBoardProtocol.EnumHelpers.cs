/*
 * Supplies AuxBoardProtocol's enum helpers: for each enum, a size function giving its encoded
 * width and a name function mapping values to their constant names as text. ButtonsStatePushType
 * is declared here and also gets its own one-byte read and write routines. Every size function
 * ignores its argument and returns 1, so each enum here occupies a single byte. The name functions
 * share one rule: any value outside their cases, such as a byte decoded without a range check,
 * maps to "unknown".
 */
using System;

public partial class AuxBoardProtocol
{
	public const int MaxPayloadLength = 60;
	/// <summary>
	/// Returns 1 whatever opcode is passed, since each opcode is encoded as one byte.
	/// </summary>
	public static int I2COpcodeSize(TAuxBoardI2COpcode pin)
	{
		return 1;
	}
	/// <summary>
	/// Maps each listed opcode, including the bootloader values, to its constant's name; an opcode
	/// with no case returns "unknown" instead of throwing.
	/// </summary>
	public static string I2COpcodeName(TAuxBoardI2COpcode pin)
	{
		switch(pin)
		{
			case TAuxBoardI2COpcode.kAuxBoardI2COpcode_AuxBoardInit:
				return "kAuxBoardI2COpcode_AuxBoardInit";
			case TAuxBoardI2COpcode.kAuxBoardI2COpcode_AuxBoardInitResponse:
				return "kAuxBoardI2COpcode_AuxBoardInitResponse";
			case TAuxBoardI2COpcode.kAuxBoardI2COpcode_AuxBoardHeartbeat:
				return "kAuxBoardI2COpcode_AuxBoardHeartbeat";
			case TAuxBoardI2COpcode.kAuxBoardI2COpcode_AuxBoardHeartbeatResponse:
				return "kAuxBoardI2COpcode_AuxBoardHeartbeatResponse";
			case TAuxBoardI2COpcode.kAuxBoardI2COpcode_goIntoBootloader:
				return "kAuxBoardI2COpcode_goIntoBootloader";
			case TAuxBoardI2COpcode.kAuxBoardI2COpcode_goIntoBootloaderResponse:
				return "kAuxBoardI2COpcode_goIntoBootloaderResponse";
			case TAuxBoardI2COpcode.kAuxBoardI2COpcode_readXData:
				return "kAuxBoardI2COpcode_readXData";
			case TAuxBoardI2COpcode.kAuxBoardI2COpcode_readXDataResponse:
				return "kAuxBoardI2COpcode_readXDataResponse";
			case TAuxBoardI2COpcode.kAuxBoardI2COpcode_writeXData:
				return "kAuxBoardI2COpcode_writeXData";
			case TAuxBoardI2COpcode.kAuxBoardI2COpcode_writeXDataResponse:
				return "kAuxBoardI2COpcode_writeXDataResponse";
			case TAuxBoardI2COpcode.kAuxBoardI2COpcode_reboot:
				return "kAuxBoardI2COpcode_reboot";
			case TAuxBoardI2COpcode.kAuxBoardI2COpcode_rebootResponse:
				return "kAuxBoardI2COpcode_rebootResponse";
			case TAuxBoardI2COpcode.kAuxBoardI2COpcode_getUniqueID:
				return "kAuxBoardI2COpcode_getUniqueID";
			case TAuxBoardI2COpcode.kAuxBoardI2COpcode_getUniqueIDResponse:
				return "kAuxBoardI2COpcode_getUniqueIDResponse";
			case TAuxBoardI2COpcode.kAuxBoardI2COpcode_readFlash:
				return "kAuxBoardI2COpcode_readFlash";
			case TAuxBoardI2COpcode.kAuxBoardI2COpcode_readFlashResponse:
				return "kAuxBoardI2COpcode_readFlashResponse";
			case TAuxBoardI2COpcode.kAuxBoardI2COpcode_writeFlash:
				return "kAuxBoardI2COpcode_writeFlash";
			case TAuxBoardI2COpcode.kAuxBoardI2COpcode_writeFlashResponse:
				return "kAuxBoardI2COpcode_writeFlashResponse";
			case TAuxBoardI2COpcode.kAuxBoardI2COpcode_eraseFlash:
				return "kAuxBoardI2COpcode_eraseFlash";
			case TAuxBoardI2COpcode.kAuxBoardI2COpcode_eraseFlashResponse:
				return "kAuxBoardI2COpcode_eraseFlashResponse";
			case TAuxBoardI2COpcode.kAuxBoardI2COpcode_calibrateTempSensor:
				return "kAuxBoardI2COpcode_calibrateTempSensor";
			case TAuxBoardI2COpcode.kAuxBoardI2COpcode_calibrateTempSensorResponse:
				return "kAuxBoardI2COpcode_calibrateTempSensorResponse";
			case TAuxBoardI2COpcode.kAuxBoardI2COpcode_readTempSensorToken:
				return "kAuxBoardI2COpcode_readTempSensorToken";
			case TAuxBoardI2COpcode.kAuxBoardI2COpcode_readTempSensorTokenResponse:
				return "kAuxBoardI2COpcode_readTempSensorTokenResponse";
			case TAuxBoardI2COpcode.kAuxBoardI2COpcode_setTempSensorToken:
				return "kAuxBoardI2COpcode_setTempSensorToken";
			case TAuxBoardI2COpcode.kAuxBoardI2COpcode_setTempSensorTokenResponse:
				return "kAuxBoardI2COpcode_setTempSensorTokenResponse";
			case TAuxBoardI2COpcode.kAuxBoardI2COpcode_checkIfInBootloader:
				return "kAuxBoardI2COpcode_checkIfInBootloader";
			case TAuxBoardI2COpcode.kAuxBoardI2COpcode_notInBootloader:
				return "kAuxBoardI2COpcode_notInBootloader";
			case TAuxBoardI2COpcode.kAuxBoardI2COpcode_bootloaderFrameStartByte:
				return "kAuxBoardI2COpcode_bootloaderFrameStartByte";
			case TAuxBoardI2COpcode.kAuxBoardI2COpcode_bootloaderACK:
				return "kAuxBoardI2COpcode_bootloaderACK";
			case TAuxBoardI2COpcode.kAuxBoardI2COpcode_bootloaderRANGEerror:
				return "kAuxBoardI2COpcode_bootloaderRANGEerror";
			case TAuxBoardI2COpcode.kAuxBoardI2COpcode_bootloaderCRCerror:
				return "kAuxBoardI2COpcode_bootloaderCRCerror";
			case TAuxBoardI2COpcode.kAuxBoardI2COpcode_bootloaderErrorFrame:
				return "kAuxBoardI2COpcode_bootloaderErrorFrame";
			case TAuxBoardI2COpcode.kAuxBoardI2COpcode_bootloaderVersion:
				return "kAuxBoardI2COpcode_bootloaderVersion";
			default:
				return "unknown";
		}
	}
	/// <summary>
	/// Returns 1 for any argument; an LED color mask fits in one byte, like the opcode.
	/// </summary>
	public static int LedColorMaskSize(TAuxBoardLEDColorMask pin)
	{
		return 1;
	}
	/// <summary>
	/// Names the off, green and red masks; any other value falls to "unknown".
	/// </summary>
	public static string LedColorMaskName(TAuxBoardLEDColorMask pin)
	{
		switch(pin)
		{
			case TAuxBoardLEDColorMask.kAuxBoardLEDColorMask_off:
				return "kAuxBoardLEDColorMask_off";
			case TAuxBoardLEDColorMask.kAuxBoardLEDColorMask_green:
				return "kAuxBoardLEDColorMask_green";
			case TAuxBoardLEDColorMask.kAuxBoardLEDColorMask_red:
				return "kAuxBoardLEDColorMask_red";
			default:
				return "unknown";
		}
	}
	/// <summary>
	/// Two push kinds, 0 and 1; the enum is int-backed, but the read and write routines below move
	/// it as one byte.
	/// </summary>
	public enum ButtonsStatePushType : int
	{
		ShortPush = 0,
		LongPush = 1
	}
	/// <summary>
	/// Reads one byte at offset, widens it to UInt32 and casts it to the enum without a range
	/// check, so 0x01 yields LongPush and 0x07 yields an undefined value 7; returns offset + 1.
	/// </summary>
	public static int ReadButtonsStatePushType(byte[] buf, int offset, out ButtonsStatePushType pout)
	{
		UInt32 tmp = 0;
		// Shifting zero by 8 leaves zero, so tmp ends up equal to buf[offset].
		tmp = tmp << 8 | buf[offset]; offset+=1;
		pout = (ButtonsStatePushType)tmp;
		return offset;
	}
	/// <summary>
	/// Writes only the low 8 bits of the value at offset and returns offset + 1; LongPush becomes
	/// 0x01, and a value above 255 would lose its upper bits.
	/// </summary>
	public static int WriteButtonsStatePushType(byte[] buf, int offset, ButtonsStatePushType pin)
	{
		UInt32 tmp = (UInt32)pin;
		buf[offset] = (byte)(tmp & 0xFF); offset+=1;
		return offset;
	}
	public static int ButtonsStatePushTypeSize(ButtonsStatePushType pin)
	{
		return 1;
	}
	/// <summary>
	/// The returned names carry the kButtonsStatePushType_ prefix rather than the enum member
	/// names; undefined values give "unknown".
	/// </summary>
	public static string ButtonsStatePushTypeName(ButtonsStatePushType pin)
	{
		switch(pin)
		{
			case ButtonsStatePushType.ShortPush:
				return "kButtonsStatePushType_shortPush";
			case ButtonsStatePushType.LongPush:
				return "kButtonsStatePushType_longPush";
			default:
				return "unknown";
		}
	}
	/// <summary>
	/// One byte per heartbeat version value, whatever the argument.
	/// </summary>
	public static int HeartbeatVersionSize(TAuxBoardHeartbeatVer pin)
	{
		return 1;
	}
	/// <summary>
	/// Only version 0 is named; every other value returns "unknown".
	/// </summary>
	public static string HeartbeatVersionName(TAuxBoardHeartbeatVer pin)
	{
		switch(pin)
		{
			case TAuxBoardHeartbeatVer.kAuxBoardHeartbeatVer0:
				return "kAuxBoardHeartbeatVer0";
			default:
				return "unknown";
		}
	}
	/// <summary>
	/// Same single-byte width as the heartbeat version enum.
	/// </summary>
	public static int HeartbeatResponseVersionSize(TAuxBoardHeartbeatResponseVer pin)
	{
		return 1;
	}
	/// <summary>
	/// As with the heartbeat version, only version 0 has a name.
	/// </summary>
	public static string HeartbeatResponseVersionName(TAuxBoardHeartbeatResponseVer pin)
	{
		switch(pin)
		{
			case TAuxBoardHeartbeatResponseVer.kAuxBoardHeartbeatResponseVer0:
				return "kAuxBoardHeartbeatResponseVer0";
			default:
				return "unknown";
		}
	}
}
