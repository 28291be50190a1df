using System;

/// <summary>
/// Static helpers for the one-byte enums of the aux board protocol; every Read/Write takes an
/// offset into a caller-owned buffer and returns the offset just past what it touched, so calls can
/// be chained.
/// </summary>
public class AuxBoardProtocol
{
	/// <summary>
	/// Upper bound on a payload in bytes; nothing in these files checks against it, so callers that
	/// build frames must.
	/// </summary>
	public const int MaxPayloadLength = 60;


	/// <summary>
	/// Codes are paired request/response, the response being the request plus one, up to 25; the
	/// values from 26 on break that pattern and are not consecutive, so new codes must not be
	/// assumed to fit a formula.
	/// </summary>
	public enum TAuxBoardI2COpcode : int
	{
		kAuxBoardI2COpcode_AuxBoardInit = 0,
		kAuxBoardI2COpcode_AuxBoardInitResponse = 1,
		kAuxBoardI2COpcode_AuxBoardHeartbeat = 2,
		kAuxBoardI2COpcode_AuxBoardHeartbeatResponse = 3,
		kAuxBoardI2COpcode_goIntoBootloader = 4,
		kAuxBoardI2COpcode_goIntoBootloaderResponse = 5,
		kAuxBoardI2COpcode_readXData = 6,
		kAuxBoardI2COpcode_readXDataResponse = 7,
		kAuxBoardI2COpcode_writeXData = 8,
		kAuxBoardI2COpcode_writeXDataResponse = 9,
		kAuxBoardI2COpcode_reboot = 10,
		kAuxBoardI2COpcode_rebootResponse = 11,
		kAuxBoardI2COpcode_getUniqueID = 12,
		kAuxBoardI2COpcode_getUniqueIDResponse = 13,
		kAuxBoardI2COpcode_readFlash = 14,
		kAuxBoardI2COpcode_readFlashResponse = 15,
		kAuxBoardI2COpcode_writeFlash = 16,
		kAuxBoardI2COpcode_writeFlashResponse = 17,
		kAuxBoardI2COpcode_eraseFlash = 18,
		kAuxBoardI2COpcode_eraseFlashResponse = 19,
		kAuxBoardI2COpcode_calibrateTempSensor = 20,
		kAuxBoardI2COpcode_calibrateTempSensorResponse = 21,
		kAuxBoardI2COpcode_readTempSensorToken = 22,
		kAuxBoardI2COpcode_readTempSensorTokenResponse = 23,
		kAuxBoardI2COpcode_setTempSensorToken = 24,
		kAuxBoardI2COpcode_setTempSensorTokenResponse = 25,
		kAuxBoardI2COpcode_checkIfInBootloader = 26,
		kAuxBoardI2COpcode_notInBootloader = 32,
		kAuxBoardI2COpcode_bootloaderFrameStartByte = 36,
		kAuxBoardI2COpcode_bootloaderACK = 64,
		kAuxBoardI2COpcode_bootloaderRANGEerror = 65,
		kAuxBoardI2COpcode_bootloaderCRCerror = 67,
		kAuxBoardI2COpcode_bootloaderErrorFrame = 68,
		kAuxBoardI2COpcode_bootloaderVersion = 144
	}
	/// <summary>
	/// Reads exactly one byte as the opcode. Any byte value is accepted, even one with no named
	/// member, because the enum cast does not validate; I2COpcodeName then returns "unknown" for
	/// it.
	/// </summary>
	public static int ReadI2COpcode(byte[] buf, int offset, out TAuxBoardI2COpcode pout)
	{
		// The shift-and-or form is the general multi-byte pattern run for one byte, so tmp ends up
		// equal to buf[offset].
		UInt32 tmp = 0;
		tmp = tmp << 8 | buf[offset]; offset+=1;
		pout = (TAuxBoardI2COpcode)tmp;
		return offset;
	}
	/// <summary>
	/// Writes only the low byte of the enum value; every member defined here is at most 144, so
	/// none is truncated, but a member added above 255 would be.
	/// </summary>
	public static int WriteI2COpcode(byte[] buf, int offset, TAuxBoardI2COpcode pin)
	{
		UInt32 tmp = (UInt32)pin;
		buf[offset] = (byte)(tmp & 0xFF); offset+=1;
		return offset;
	}
	/// <summary>
	/// Fixed at one byte whatever the value, matching what Read and Write move.
	/// </summary>
	public static int I2COpcodeSize(TAuxBoardI2COpcode pin)
	{
		return 1;
	}
	/// <summary>
	/// Returns the member's own identifier for logging; values with no case, such as 27 to 31, give
	/// "unknown".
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
	/// Values are 0, 1 and 2, so green and red occupy separate bits; a combined value of 3 has no
	/// member and prints as "unknown".
	/// </summary>
	public enum TAuxBoardLEDColorMask : int
	{
		kAuxBoardLEDColorMask_off = 0,
		kAuxBoardLEDColorMask_green = 1,
		kAuxBoardLEDColorMask_red = 2
	}
	/// <summary>
	/// Same one-byte layout as ReadI2COpcode; out-of-range bytes pass through unchecked.
	/// </summary>
	public static int ReadLedColorMask(byte[] buf, int offset, out TAuxBoardLEDColorMask pout)
	{
		UInt32 tmp = 0;
		tmp = tmp << 8 | buf[offset]; offset+=1;
		pout = (TAuxBoardLEDColorMask)tmp;
		return offset;
	}
	public static int WriteLedColorMask(byte[] buf, int offset, TAuxBoardLEDColorMask pin)
	{
		UInt32 tmp = (UInt32)pin;
		buf[offset] = (byte)(tmp & 0xFF); offset+=1;
		return offset;
	}
	public static int LedColorMaskSize(TAuxBoardLEDColorMask pin)
	{
		return 1;
	}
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
	/// Sent as a single byte: 0 for a short push, 1 for a long one.
	/// </summary>
	public enum ButtonsStatePushType : int
	{
		ShortPush = 0,
		LongPush = 1
	}
	public static int ReadButtonsStatePushType(byte[] buf, int offset, out ButtonsStatePushType pout)
	{
		UInt32 tmp = 0;
		tmp = tmp << 8 | buf[offset]; offset+=1;
		pout = (ButtonsStatePushType)tmp;
		return offset;
	}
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
	/// The printed names follow the k-prefixed style of the other enums rather than the member
	/// names of this enum.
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
	/// Only version 0 exists; a received byte other than 0 still becomes a value of this type and
	/// prints as "unknown".
	/// </summary>
	public enum TAuxBoardHeartbeatVer : int
	{
		kAuxBoardHeartbeatVer0 = 0
	}
	public static int ReadHeartbeatVersion(byte[] buf, int offset, out TAuxBoardHeartbeatVer pout)
	{
		UInt32 tmp = 0;
		tmp = tmp << 8 | buf[offset]; offset+=1;
		pout = (TAuxBoardHeartbeatVer)tmp;
		return offset;
	}
	public static int WriteHeartbeatVersion(byte[] buf, int offset, TAuxBoardHeartbeatVer pin)
	{
		UInt32 tmp = (UInt32)pin;
		buf[offset] = (byte)(tmp & 0xFF); offset+=1;
		return offset;
	}
	public static int HeartbeatVersionSize(TAuxBoardHeartbeatVer pin)
	{
		return 1;
	}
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
	/// Separate type from the request version so the two can move independently; only 0 is defined.
	/// </summary>
	public enum TAuxBoardHeartbeatResponseVer : int
	{
		kAuxBoardHeartbeatResponseVer0 = 0
	}
	public static int ReadHeartbeatResponseVersion(byte[] buf, int offset, out TAuxBoardHeartbeatResponseVer pout)
	{
		UInt32 tmp = 0;
		tmp = tmp << 8 | buf[offset]; offset+=1;
		pout = (TAuxBoardHeartbeatResponseVer)tmp;
		return offset;
	}
	public static int WriteHeartbeatResponseVersion(byte[] buf, int offset, TAuxBoardHeartbeatResponseVer pin)
	{
		UInt32 tmp = (UInt32)pin;
		buf[offset] = (byte)(tmp & 0xFF); offset+=1;
		return offset;
	}
	public static int HeartbeatResponseVersionSize(TAuxBoardHeartbeatResponseVer pin)
	{
		return 1;
	}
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
