using System;

/// <summary>
/// Static codec for the enum-valued fields of the messages. Two-byte codes are written big-endian:
/// most significant byte first. One-byte codes keep only the low byte of the enum value.
/// </summary>
public class MessageCodec
{
	/// <summary>
	/// Maximum number of characters returned for an N4 web request message back
	/// to keyboards.
	/// </summary>
	public const int ProtocolLimit = 60;
	
	/// <summary>
	/// Deserializes a byte array containing a N4StatusCodeMsg.
	/// </summary>
	/// <param name="buffer">Buffer containing the serialize message.</param>
	/// <param name="index">Index to next available read byte in buffer.</param>
	/// <param name="value">Message object to be filled in.</param>
	/// <returns>Returns the index to the next available read byte in buffer.</returns>
	public static int DecodeStatusCode(byte[] buffer, int index, out MessageCodec.N4StatusCode value)
	{
		// Casts between the enum, UInt32 and byte run unchecked. An out-of-range value therefore
		// wraps or truncates instead of throwing.
		unchecked
		{
			// An out parameter must be assigned before the method returns. The value is
			// overwritten by the decoded code below.
			value = (N4StatusCode)0;
			
			UInt32 raw = 0;
			// Big-endian read. Bytes 0x00 0x39 give raw = 0x0039 = 57 (N4Status_BufferFull). The
			// caller must guarantee two readable bytes at index, or the array access throws.
			raw <<= 8; raw |= (UInt32)buffer[index + 0];
			raw <<= 8; raw |= (UInt32)buffer[index + 1];
			// The cast does not check that raw names a defined member. An unknown code decodes to
			// an undefined enum value, and StatusCodeToString maps it to "unknown".
			value = (N4StatusCode)raw;
		}
		
		// Always advances by exactly two bytes, matching StatusCodeSize.
		return index + 2;
	}
	
	/// <summary>
	/// Serializes the N4StatusCodeMsg into the buffer.
	/// </summary>
	/// <param name="buffer">Buffer to fill in.</param>
	/// <param name="index">Index to next available write byte in buffer.</param>
	/// <param name="value">Message to serialize.</param>
	/// <returns>Returns the index to the next available write byte in buffer.</returns>
	public static int EncodeStatusCode(byte[] buffer, int index, MessageCodec.N4StatusCode value)
	{
		// Negative enum values become large UInt32 values here. Only their low 16 bits reach the
		// wire.
		unchecked
		{
			UInt32 raw = (UInt32)value;
			// High byte first. N4Status_UnknownStatus (255) is written as 0x00 0xFF.
			buffer[index + 0] = (byte)(((int)(raw >> 8)) & 0xFF);
			buffer[index + 1] = (byte)((int)(raw & 0xFF));
		}
		
		return index + 2;
	}
	
	/// <summary>
	/// Returns the size in bytes of a serialized N4StatusCodeMsg.
	/// </summary>
	/// <returns>Serialized size in bytes of N4StatusCodeMsg.</returns>
	public static int StatusCodeSize(MessageCodec.N4StatusCode value)
	{
		// Fixed width. The value is not consulted, so every status code takes two bytes on the
		// wire.
		return 2;
	}
	
	/// <summary>
	/// Readable names for diagnostics. Any value not listed, including undefined codes produced by
	/// decoding, yields "unknown".
	/// </summary>
	public static string StatusCodeToString(MessageCodec.N4StatusCode value)
	{
		switch (value)
		{
			case MessageCodec.N4StatusCode.N4Status_NoStatus: return "N4Status_NoStatus";
			case MessageCodec.N4StatusCode.N4Status_InvalidJSONPayload: return "N4Status_InvalidJSONPayload";
			case MessageCodec.N4StatusCode.N4Status_JSONToN4ObjectError: return "N4Status_JSONToN4ObjectError";
			case MessageCodec.N4StatusCode.N4Status_NotFound: return "N4Status_NotFound";
			case MessageCodec.N4StatusCode.N4Status_InvalidObject: return "N4Status_InvalidObject";
			case MessageCodec.N4StatusCode.N4Status_InvalidRoute: return "N4Status_InvalidRoute";
			case MessageCodec.N4StatusCode.N4Status_InvalidQuery: return "N4Status_InvalidQuery";
			case MessageCodec.N4StatusCode.N4Status_InvalidWebRequestType: return "N4Status_InvalidWebRequestType";
			case MessageCodec.N4StatusCode.N4Status_NotImplemented: return "N4Status_NotImplemented";
			case MessageCodec.N4StatusCode.N4Status_OblaniaNetworkFail: return "N4Status_OblaniaNetworkFail";
			case MessageCodec.N4StatusCode.N4Status_AlreadyProvisioned: return "N4Status_AlreadyProvisioned";
			case MessageCodec.N4StatusCode.N4Status_AlreadyDeprovisioned: return "N4Status_AlreadyDeprovisioned";
			case MessageCodec.N4StatusCode.N4Status_NotInProvisioningMode: return "N4Status_NotInProvisioningMode";
			case MessageCodec.N4StatusCode.N4Status_NotOnDeviceNetwork: return "N4Status_NotOnDeviceNetwork";
			case MessageCodec.N4StatusCode.N4Status_NoPANExists: return "N4Status_NoPANExists";
			case MessageCodec.N4StatusCode.N4Status_PANAlreadyExists: return "N4Status_PANAlreadyExists";
			case MessageCodec.N4StatusCode.N4Status_InvalidPANChannel: return "N4Status_InvalidPANChannel";
			case MessageCodec.N4StatusCode.N4Status_NetworkGenFailed: return "N4Status_NetworkGenFailed";
			case MessageCodec.N4StatusCode.N4Status_PANNotEmpty: return "N4Status_PANNotEmpty";
			case MessageCodec.N4StatusCode.N4Status_SceneNotFound: return "N4Status_SceneNotFound";
			case MessageCodec.N4StatusCode.N4Status_FirmwareUpdateAlreadyStarted: return "N4Status_FirmwareUpdateAlreadyStarted";
			case MessageCodec.N4StatusCode.N4Status_FirmwareUpdateNotRunning: return "N4Status_FirmwareUpdateNotRunning";
			case MessageCodec.N4StatusCode.N4Status_AlreadyInProvisioningMode: return "N4Status_AlreadyInProvisioningMode";
			case MessageCodec.N4StatusCode.N4Status_AlreadyInNormalMode: return "N4Status_AlreadyInNormalMode";
			case MessageCodec.N4StatusCode.N4Status_GroupNameAlreadyInUse: return "N4Status_GroupNameAlreadyInUse";
			case MessageCodec.N4StatusCode.N4Status_GroupDoesNotExist: return "N4Status_GroupDoesNotExist";
			case MessageCodec.N4StatusCode.N4Status_GroupIsNotEmpty: return "N4Status_GroupIsNotEmpty";
			case MessageCodec.N4StatusCode.N4Status_GroupIsChild: return "N4Status_GroupIsChild";
			case MessageCodec.N4StatusCode.N4Status_NotAControlTarget: return "N4Status_NotAControlTarget";
			case MessageCodec.N4StatusCode.N4Status_AlreadyAMember: return "N4Status_AlreadyAMember";
			case MessageCodec.N4StatusCode.N4Status_InvalidGroupRelationship: return "N4Status_InvalidGroupRelationship";
			case MessageCodec.N4StatusCode.N4Status_AlreadyMarkedForDeletion: return "N4Status_AlreadyMarkedForDeletion";
			case MessageCodec.N4StatusCode.N4Status_UserAlreadyLoggedIn: return "N4Status_UserAlreadyLoggedIn";
			case MessageCodec.N4StatusCode.N4Status_NoUserLoggedIn: return "N4Status_NoUserLoggedIn";
			case MessageCodec.N4StatusCode.N4Status_InternetConnectionError: return "N4Status_InternetConnectionError";
			case MessageCodec.N4StatusCode.N4Status_InvalidUserCredentials: return "N4Status_InvalidUserCredentials";
			case MessageCodec.N4StatusCode.N4Status_PublishingAlreadyRunning: return "N4Status_PublishingAlreadyRunning";
			case MessageCodec.N4StatusCode.N4Status_PublishingNotRunning: return "N4Status_PublishingNotRunning";
			case MessageCodec.N4StatusCode.N4Status_InvalidOperationWhilePublishing: return "N4Status_InvalidOperationWhilePublishing";
			case MessageCodec.N4StatusCode.N4Status_InvalidOperationWhileFWUpdating: return "N4Status_InvalidOperationWhileFWUpdating";
			case MessageCodec.N4StatusCode.N4Status_NoPublishingRequired: return "N4Status_NoPublishingRequired";
			case MessageCodec.N4StatusCode.N4Status_AlreadyActivated: return "N4Status_AlreadyActivated";
			case MessageCodec.N4StatusCode.N4Status_AlreadyDeactivated: return "N4Status_AlreadyDeactivated";
			case MessageCodec.N4StatusCode.N4Status_InvalidLevelValue: return "N4Status_InvalidLevelValue";
			case MessageCodec.N4StatusCode.N4Status_UseActionButtonOrFaceplateCmdInstead: return "N4Status_UseActionButtonOrFaceplateCmdInstead";
			case MessageCodec.N4StatusCode.N4Status_InvalidOperationInSlaveMode: return "N4Status_InvalidOperationInSlaveMode";
			case MessageCodec.N4StatusCode.N4Status_UserAlreadyExists: return "N4Status_UserAlreadyExists";
			case MessageCodec.N4StatusCode.N4Status_UserDoesNotExist: return "N4Status_UserDoesNotExist";
			case MessageCodec.N4StatusCode.N4Status_InvalidOperation: return "N4Status_InvalidOperation";
			case MessageCodec.N4StatusCode.N4Status_PingFailed: return "N4Status_PingFailed";
			case MessageCodec.N4StatusCode.N4Status_OblaniaControllerInitFailed: return "N4Status_OblaniaControllerInitFailed";
			case MessageCodec.N4StatusCode.N4Status_InvalidOblaniaControllerKey: return "N4Status_InvalidOblaniaControllerKey";
			case MessageCodec.N4StatusCode.N4Status_InvalidUUID: return "N4Status_InvalidUUID";
			case MessageCodec.N4StatusCode.N4Status_ResponseDeserializationFailed: return "N4Status_ResponseDeserializationFailed";
			case MessageCodec.N4StatusCode.N4Status_ResponseEmpty: return "N4Status_ResponseEmpty";
			case MessageCodec.N4StatusCode.N4Status_UnauthorizedAccessToGroup: return "N4Status_UnauthorizedAccessToGroup";
			case MessageCodec.N4StatusCode.N4Status_WebsocketHandleError: return "N4Status_WebsocketHandleError";
			case MessageCodec.N4StatusCode.N4Status_BufferFull: return "N4Status_BufferFull";
			case MessageCodec.N4StatusCode.N4Status_StatusResponseTimeout: return "N4Status_StatusResponseTimeout";
			case MessageCodec.N4StatusCode.N4Status_UnknownStatus: return "N4Status_UnknownStatus";
			default: return "unknown";
		}
	}
	
	/// <summary>
	/// N4 API status codes.
	/// </summary>
	public enum N4StatusCode : int
	{
		N4Status_NoStatus = 0,
		N4Status_InvalidJSONPayload = 1,
		N4Status_JSONToN4ObjectError = 2,
		N4Status_NotFound = 3,
		N4Status_InvalidObject = 4,
		N4Status_InvalidRoute = 5,
		N4Status_InvalidQuery = 6,
		N4Status_InvalidWebRequestType = 7,
		N4Status_NotImplemented = 8,
		N4Status_OblaniaNetworkFail = 9,
		N4Status_AlreadyProvisioned = 10,
		N4Status_AlreadyDeprovisioned = 11,
		N4Status_NotInProvisioningMode = 12,
		N4Status_NotOnDeviceNetwork = 13,
		N4Status_NoPANExists = 14,
		N4Status_PANAlreadyExists = 15,
		N4Status_InvalidPANChannel = 16,
		N4Status_NetworkGenFailed = 17,
		N4Status_PANNotEmpty = 18,
		N4Status_SceneNotFound = 19,
		N4Status_FirmwareUpdateAlreadyStarted = 20,
		N4Status_FirmwareUpdateNotRunning = 21,
		N4Status_AlreadyInProvisioningMode = 22,
		N4Status_AlreadyInNormalMode = 23,
		N4Status_GroupNameAlreadyInUse = 24,
		N4Status_GroupDoesNotExist = 25,
		N4Status_GroupIsNotEmpty = 26,
		N4Status_GroupIsChild = 27,
		N4Status_NotAControlTarget = 28,
		N4Status_AlreadyAMember = 29,
		N4Status_InvalidGroupRelationship = 30,
		N4Status_AlreadyMarkedForDeletion = 31,
		N4Status_UserAlreadyLoggedIn = 32,
		N4Status_NoUserLoggedIn = 33,
		N4Status_InternetConnectionError = 34,
		N4Status_InvalidUserCredentials = 35,
		N4Status_PublishingAlreadyRunning = 36,
		N4Status_PublishingNotRunning = 37,
		N4Status_InvalidOperationWhilePublishing = 38,
		N4Status_InvalidOperationWhileFWUpdating = 39,
		/// <summary>
		/// Declared out of numeric order: 42 appears between 39 and 40. Member order has no effect;
		/// only the assigned numbers matter on the wire.
		/// </summary>
		N4Status_NoPublishingRequired = 42,
		N4Status_AlreadyActivated = 40,
		N4Status_AlreadyDeactivated = 41,
		N4Status_InvalidLevelValue = 43,
		N4Status_UseActionButtonOrFaceplateCmdInstead = 44,
		N4Status_InvalidOperationInSlaveMode = 45,
		N4Status_UserAlreadyExists = 46,
		N4Status_UserDoesNotExist = 47,
		N4Status_InvalidOperation = 48,
		N4Status_PingFailed = 49,
		N4Status_OblaniaControllerInitFailed = 50,
		N4Status_InvalidOblaniaControllerKey = 51,
		N4Status_InvalidUUID = 52,
		N4Status_ResponseDeserializationFailed = 53,
		N4Status_ResponseEmpty = 54,
		N4Status_UnauthorizedAccessToGroup = 55,
		N4Status_WebsocketHandleError = 56,
		N4Status_BufferFull = 57,
		N4Status_StatusResponseTimeout = 58,
		/// <summary>
		/// 255 sits apart from the contiguous range 0 to 58.
		/// </summary>
		N4Status_UnknownStatus = 255,
	} // enum N4StatusCode
	
	/// <summary>
	/// Deserializes a byte array containing a N4PublishingErrorCodeMsg.
	/// </summary>
	/// <param name="buffer">Buffer containing the serialize message.</param>
	/// <param name="index">Index to next available read byte in buffer.</param>
	/// <param name="value">Message object to be filled in.</param>
	/// <returns>Returns the index to the next available read byte in buffer.</returns>
	public static int DecodePublishingErrorCode(byte[] buffer, int index, out MessageCodec.PublishingErrorCode value)
	{
		unchecked
		{
			// No PublishingErrorCode member has value 0. A decoded 0, or any other undefined code,
			// is still stored and prints as "unknown".
			value = (PublishingErrorCode)0;
			
			UInt32 raw = 0;
			// Same two-byte big-endian layout as the status code. 0x00 0x03 decodes to
			// OneOrMoreErrorsFromPublishingPropagator.
			raw <<= 8; raw |= (UInt32)buffer[index + 0];
			raw <<= 8; raw |= (UInt32)buffer[index + 1];
			value = (PublishingErrorCode)raw;
		}
		
		return index + 2;
	}
	
	/// <summary>
	/// Serializes the N4PublishingErrorCodeMsg into the buffer.
	/// </summary>
	/// <param name="buffer">Buffer to fill in.</param>
	/// <param name="index">Index to next available write byte in buffer.</param>
	/// <param name="value">Message to serialize.</param>
	/// <returns>Returns the index to the next available write byte in buffer.</returns>
	public static int EncodePublishingErrorCode(byte[] buffer, int index, MessageCodec.PublishingErrorCode value)
	{
		unchecked
		{
			UInt32 raw = (UInt32)value;
			// High byte first, low byte second. This mirrors DecodePublishingErrorCode.
			buffer[index + 0] = (byte)(((int)(raw >> 8)) & 0xFF);
			buffer[index + 1] = (byte)((int)(raw & 0xFF));
		}
		
		return index + 2;
	}
	
	/// <summary>
	/// Returns the size in bytes of a serialized N4PublishingErrorCodeMsg.
	/// </summary>
	/// <returns>Serialized size in bytes of N4PublishingErrorCodeMsg.</returns>
	public static int PublishingErrorCodeSize(MessageCodec.PublishingErrorCode value)
	{
		return 2;
	}
	
	/// <summary>
	/// Prefixes the names with "N4PublishingErrorCode_", which differs from the enum member names
	/// themselves.
	/// </summary>
	public static string PublishingErrorCodeToString(MessageCodec.PublishingErrorCode value)
	{
		switch (value)
		{
			case MessageCodec.PublishingErrorCode.PublishingConfigurationSendFail: return "N4PublishingErrorCode_PublishingConfigurationSendFail";
			case MessageCodec.PublishingErrorCode.PublishingStatusQueryFail: return "N4PublishingErrorCode_PublishingStatusQueryFail";
			case MessageCodec.PublishingErrorCode.OneOrMoreErrorsFromPublishingPropagator: return "N4PublishingErrorCode_OneOrMoreErrorsFromPublishingPropagator";
			default: return "unknown";
		}
	}
	
	/// <summary>
	/// Codes start at 1 and are sent as two bytes.
	/// </summary>
	public enum PublishingErrorCode : int
	{
		PublishingConfigurationSendFail = 1,
		PublishingStatusQueryFail = 2,
		OneOrMoreErrorsFromPublishingPropagator = 3,
	} // enum PublishingErrorCode
	
	/// <summary>
	/// Deserializes a byte array containing a N4PublishingStateMsg.
	/// </summary>
	/// <param name="buffer">Buffer containing the serialize message.</param>
	/// <param name="index">Index to next available read byte in buffer.</param>
	/// <param name="value">Message object to be filled in.</param>
	/// <returns>Returns the index to the next available read byte in buffer.</returns>
	public static int DecodePublishingStage(byte[] buffer, int index, out MessageCodec.PublishingStage value)
	{
		unchecked
		{
			// Single-byte field. The shift before the OR is a no-op here, since raw starts at 0.
			value = (PublishingStage)0;
			
			UInt32 raw = 0;
			raw <<= 8; raw |= (UInt32)buffer[index + 0];
			// Any byte from 0 to 255 is accepted. Values above 3 are not members and print as
			// "unknown".
			value = (PublishingStage)raw;
		}
		
		// One byte consumed, matching PublishingStageSize.
		return index + 1;
	}
	
	/// <summary>
	/// Serializes the N4PublishingStateMsg into the buffer.
	/// </summary>
	/// <param name="buffer">Buffer to fill in.</param>
	/// <param name="index">Index to next available write byte in buffer.</param>
	/// <param name="value">Message to serialize.</param>
	/// <returns>Returns the index to the next available write byte in buffer.</returns>
	public static int EncodePublishingStage(byte[] buffer, int index, MessageCodec.PublishingStage value)
	{
		unchecked
		{
			UInt32 raw = (UInt32)value;
			// Only the low 8 bits are written. A value of 256 would be sent as 0 and read back as
			// NotRunning.
			buffer[index + 0] = (byte)((int)(raw & 0xFF));
		}
		
		return index + 1;
	}
	
	/// <summary>
	/// Returns the size in bytes of a serialized N4PublishingStateMsg.
	/// </summary>
	/// <returns>Serialized size in bytes of N4PublishingStateMsg.</returns>
	public static int PublishingStageSize(MessageCodec.PublishingStage value)
	{
		return 1;
	}
	
	/// <summary>
	/// Prefixes the names with "N4PublishingStage_" for logs.
	/// </summary>
	public static string PublishingStageToString(MessageCodec.PublishingStage value)
	{
		switch (value)
		{
			case MessageCodec.PublishingStage.NotRunning: return "N4PublishingStage_NotRunning";
			case MessageCodec.PublishingStage.DistributingPublishingDataToControllers: return "N4PublishingStage_DistributingPublishingDataToControllers";
			case MessageCodec.PublishingStage.PublishingControllerlessDevices: return "N4PublishingStage_PublishingControllerlessDevices";
			case MessageCodec.PublishingStage.WaitingForControllerPublishingComplete: return "N4PublishingStage_WaitingForControllerPublishingComplete";
			default: return "unknown";
		}
	}
	
	/// <summary>
	/// Stage numbers 0 to 3 are the one-byte wire values. NotRunning is 0, so a zeroed buffer
	/// decodes to NotRunning.
	/// </summary>
	public enum PublishingStage : int
	{
		NotRunning = 0,
		DistributingPublishingDataToControllers = 1,
		PublishingControllerlessDevices = 2,
		WaitingForControllerPublishingComplete = 3,
	} // enum PublishingStage
	
	/// <summary>
	/// Deserializes a byte array containing a TCloudEventMessageType.
	/// </summary>
	/// <param name="buffer">Buffer containing the serialize message.</param>
	/// <param name="index">Index to next available read byte in buffer.</param>
	/// <param name="value">Message object to be filled in.</param>
	/// <returns>Returns the index to the next available read byte in buffer.</returns>
	public static int DecodeCloudEventMessageType(byte[] buffer, int index, out MessageCodec.TCloudEventMessageType value)
	{
		unchecked
		{
			// One-byte field, decoded the same way as PublishingStage.
			value = (TCloudEventMessageType)0;
			
			UInt32 raw = 0;
			raw <<= 8; raw |= (UInt32)buffer[index + 0];
			// Bytes other than 0 and 1 yield undefined enum values.
			value = (TCloudEventMessageType)raw;
		}
		
		return index + 1;
	}
	
	/// <summary>
	/// Serializes the TCloudEventMessageType into the buffer.
	/// </summary>
	/// <param name="buffer">Buffer to fill in.</param>
	/// <param name="index">Index to next available write byte in buffer.</param>
	/// <param name="value">Message to serialize.</param>
	/// <returns>Returns the index to the next available write byte in buffer.</returns>
	public static int EncodeCloudEventMessageType(byte[] buffer, int index, MessageCodec.TCloudEventMessageType value)
	{
		unchecked
		{
			UInt32 raw = (UInt32)value;
			// Truncates to the low byte. Keep TCloudEventMessageType values under 256.
			buffer[index + 0] = (byte)((int)(raw & 0xFF));
		}
		
		return index + 1;
	}
	
	/// <summary>
	/// Returns the size in bytes of a serialized TCloudEventMessageType.
	/// </summary>
	/// <returns>Serialized size in bytes of TCloudEventMessageType.</returns>
	public static int CloudEventMessageTypeSize(MessageCodec.TCloudEventMessageType value)
	{
		return 1;
	}
	
	/// <summary>
	/// Returns the enum member names unchanged.
	/// </summary>
	public static string CloudEventMessageTypeToString(MessageCodec.TCloudEventMessageType value)
	{
		switch (value)
		{
			case MessageCodec.TCloudEventMessageType.kCloudEventMessage_EventLogEntry: return "kCloudEventMessage_EventLogEntry";
			case MessageCodec.TCloudEventMessageType.kCloudEventMessage_WebSocketNotification: return "kCloudEventMessage_WebSocketNotification";
			default: return "unknown";
		}
	}
	
	public enum TCloudEventMessageType : int
	{
		kCloudEventMessage_EventLogEntry = 0,
		kCloudEventMessage_WebSocketNotification = 1,
	} // enum TCloudEventMessageType
	
	/// <summary>
	/// Deserializes a byte array containing a LinkedIOInterfaceType.
	/// </summary>
	/// <param name="buffer">Buffer containing the serialize message.</param>
	/// <param name="index">Index to next available read byte in buffer.</param>
	/// <param name="value">Message object to be filled in.</param>
	/// <returns>Returns the index to the next available read byte in buffer.</returns>
	public static int DecodeLinkedIOInterfaceType(byte[] buffer, int index, out MessageCodec.LinkedIOInterfaceType value)
	{
		unchecked
		{
			// Two-byte field even though the defined values fit in one byte. Writers and readers
			// must both use two bytes to stay aligned.
			value = (LinkedIOInterfaceType)0;
			
			UInt32 raw = 0;
			// Big-endian. 0x00 0x02 decodes to KeypadCascaded.
			raw <<= 8; raw |= (UInt32)buffer[index + 0];
			raw <<= 8; raw |= (UInt32)buffer[index + 1];
			value = (LinkedIOInterfaceType)raw;
		}
		
		return index + 2;
	}
	
	/// <summary>
	/// Serializes the LinkedIOInterfaceType into the buffer.
	/// </summary>
	/// <param name="buffer">Buffer to fill in.</param>
	/// <param name="index">Index to next available write byte in buffer.</param>
	/// <param name="value">Message to serialize.</param>
	/// <returns>Returns the index to the next available write byte in buffer.</returns>
	public static int EncodeLinkedIOInterfaceType(byte[] buffer, int index, MessageCodec.LinkedIOInterfaceType value)
	{
		unchecked
		{
			UInt32 raw = (UInt32)value;
			// High byte first. KeypadPrimary (3) is written as 0x00 0x03.
			buffer[index + 0] = (byte)(((int)(raw >> 8)) & 0xFF);
			buffer[index + 1] = (byte)((int)(raw & 0xFF));
		}
		
		return index + 2;
	}
	
	/// <summary>
	/// Returns the size in bytes of a serialized LinkedIOInterfaceType.
	/// </summary>
	/// <returns>Serialized size in bytes of LinkedIOInterfaceType.</returns>
	public static int LinkedIOInterfaceTypeSize(MessageCodec.LinkedIOInterfaceType value)
	{
		return 2;
	}
	
	/// <summary>
	/// Prefixes the names with "LinkedIOInterfaceType_".
	/// </summary>
	public static string LinkedIOInterfaceTypeToString(MessageCodec.LinkedIOInterfaceType value)
	{
		switch (value)
		{
			case MessageCodec.LinkedIOInterfaceType.None: return "LinkedIOInterfaceType_None";
			case MessageCodec.LinkedIOInterfaceType.KeypadMirrored: return "LinkedIOInterfaceType_KeypadMirrored";
			case MessageCodec.LinkedIOInterfaceType.KeypadCascaded: return "LinkedIOInterfaceType_KeypadCascaded";
			case MessageCodec.LinkedIOInterfaceType.KeypadPrimary: return "LinkedIOInterfaceType_KeypadPrimary";
			default: return "unknown";
		}
	}
	
	/// <summary>
	/// Zero is None, so a zeroed two-byte field decodes to None.
	/// </summary>
	public enum LinkedIOInterfaceType : int
	{
		None = 0,
		KeypadMirrored = 1,
		KeypadCascaded = 2,
		KeypadPrimary = 3,
	} // enum LinkedIOInterfaceType
}
