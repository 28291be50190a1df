public partial class EnumCodec {

/// <summary>
/// Decodes a one-byte status from buf at offset p and returns the offset just past it, so reads can
/// be chained through a message; the caller must keep p inside buf, since indexing past the end
/// throws IndexOutOfRangeException.
/// </summary>
public static int ReadGetXmlSubtreeResponseStatus(byte[] buf, int p, out GetXMLSubtreeFromConfigurationResponseStatus s) {
	uint i = 0;
	// The shift-and-or starts from zero and runs once, so i is just the byte's value; for example
	// a byte of 0x03 gives i = 3.
	i = (i << 8) | buf[p++];
	// The cast does not check that the number has a named member, so such a byte still yields an
	// enum value, which GetXmlSubtreeResponseStatusName then reports as "unknown".
	s = (GetXMLSubtreeFromConfigurationResponseStatus) i;
	return p;
}

/// <summary>
/// Encodes the status as one byte at offset p and returns p + 1; it mirrors
/// ReadGetXmlSubtreeResponseStatus, so a value written and read back at the same offset round-trips
/// when it fits in a byte.
/// </summary>
public static int WriteGetXmlSubtreeResponseStatus(byte[] buf, int p, GetXMLSubtreeFromConfigurationResponseStatus s) {
	uint i = (uint) s;
	// Only the low eight bits survive the mask, so an underlying value of 0x102 would go out as
	// 0x02; the wire form relies on every member fitting in one byte.
	buf[p++] = (byte) ((i >> 0) & 0xFF);
	return p;
}

/// <summary>
/// Returns a fixed width of 1 whatever s is, matching the single byte the write and read methods
/// move; a buffer sized by summing these results leaves exactly that room per value.
/// </summary>
public static int GetXmlSubtreeResponseStatusSize(GetXMLSubtreeFromConfigurationResponseStatus s) {
	int byteLen = 0;
	byteLen += 1; // allow for one byte tags
	return byteLen;
}

/// <summary>
/// Maps a status to its identifier text; any value no case matches, including bytes decoded without
/// a named member, falls through to "unknown".
/// </summary>
public static string GetXmlSubtreeResponseStatusName(GetXMLSubtreeFromConfigurationResponseStatus s) {
	switch (s) {
		case GetXMLSubtreeFromConfigurationResponseStatus.kGetXMLSubtreeFromConfigurationResponse_OK:
			return "kGetXMLSubtreeFromConfigurationResponse_OK";
		case GetXMLSubtreeFromConfigurationResponseStatus.kGetXMLSubtreeFromConfigurationResponse_TotalLengthTooBig:
			return "kGetXMLSubtreeFromConfigurationResponse_TotalLengthTooBig";
		case GetXMLSubtreeFromConfigurationResponseStatus.kGetXMLSubtreeFromConfigurationResponse_ParentNodeDoesNotExist:
			return "kGetXMLSubtreeFromConfigurationResponse_ParentNodeDoesNotExist";
		case GetXMLSubtreeFromConfigurationResponseStatus.kGetXMLSubtreeFromConfigurationResponse_XMLParseError:
			return "kGetXMLSubtreeFromConfigurationResponse_XMLParseError";
	}
	return "unknown";
}

/// <summary>
/// Fixed one-byte width, independent of the value passed in; the same pattern repeats for each enum
/// below except the two-byte ones near the end.
/// </summary>
public static int StoreTimestampOptionsSize(StoreTimestampOptions s) {
	int byteLen = 0;
	byteLen += 1; // allow for one byte tags
	return byteLen;
}

/// <summary>
/// Gives the member's own name as text, or "unknown" for any unnamed value.
/// </summary>
public static string StoreTimestampOptionsName(StoreTimestampOptions s) {
	switch (s) {
		case StoreTimestampOptions.kStoreTimestampResponse_NoOptions:
			return "kStoreTimestampResponse_NoOptions";
		case StoreTimestampOptions.kStoreTimestampResponse_ForceNewTimestamp:
			return "kStoreTimestampResponse_ForceNewTimestamp";
	}
	return "unknown";
}

/// <summary>
/// One byte, whatever the status.
/// </summary>
public static int StoreTimestampResponseStatusSize(StoreTimestampResponseStatus s) {
	int byteLen = 0;
	byteLen += 1; // allow for one byte tags
	return byteLen;
}

/// <summary>
/// Same lookup style: each of the three named results returns its identifier, anything else
/// "unknown".
/// </summary>
public static string StoreTimestampResponseStatusName(StoreTimestampResponseStatus s) {
	switch (s) {
		case StoreTimestampResponseStatus.kStoreTimestampResponse_Success:
			return "kStoreTimestampResponse_Success";
		case StoreTimestampResponseStatus.kStoreTimestampResponse_TimestampMismatch:
			return "kStoreTimestampResponse_TimestampMismatch";
		case StoreTimestampResponseStatus.kStoreTimestampResponse_Error:
			return "kStoreTimestampResponse_Error";
	}
	return "unknown";
}

/// <summary>
/// One byte, independent of s.
/// </summary>
public static int CcOutputNormalStateSize(CcOutputNormalState s) {
	int byteLen = 0;
	byteLen += 1; // allow for one byte tags
	return byteLen;
}

/// <summary>
/// Two named states map to their identifiers; other numbers give "unknown".
/// </summary>
public static string CcOutputNormalStateName(CcOutputNormalState s) {
	switch (s) {
		case CcOutputNormalState.kCCOutputNormalState_NormallyOpen:
			return "kCCOutputNormalState_NormallyOpen";
		case CcOutputNormalState.kCCOutputNormalState_NormallyClosed:
			return "kCCOutputNormalState_NormallyClosed";
	}
	return "unknown";
}

/// <summary>
/// One byte, independent of s.
/// </summary>
public static int AcMagnitudeStatusSize(AcMagnitudeStatus s) {
	int byteLen = 0;
	byteLen += 1; // allow for one byte tags
	return byteLen;
}

/// <summary>
/// Four named results map to their identifiers; any other number gives "unknown".
/// </summary>
public static string AcMagnitudeStatusName(AcMagnitudeStatus s) {
	switch (s) {
		case AcMagnitudeStatus.kACMeanStatus_OK:
			return "kACMeanStatus_OK";
		case AcMagnitudeStatus.kACMeanStatus_NotReady:
			return "kACMeanStatus_NotReady";
		case AcMagnitudeStatus.kACMeanStatus_UnsupportedK3150:
			return "kACMeanStatus_UnsupportedK3150";
		case AcMagnitudeStatus.kACMeanStatus_ReadError:
			return "kACMeanStatus_ReadError";
	}
	return "unknown";
}

/// <summary>
/// One byte, independent of s.
/// </summary>
public static int BrownoutStatusSize(BrownoutStatus s) {
	int byteLen = 0;
	byteLen += 1; // allow for one byte tags
	return byteLen;
}

/// <summary>
/// Three named states map to their identifiers; any other number gives "unknown".
/// </summary>
public static string BrownoutStatusName(BrownoutStatus s) {
	switch (s) {
		case BrownoutStatus.kBrownoutStatus_OK:
			return "kBrownoutStatus_OK";
		case BrownoutStatus.kBrownoutStatus_InBrownout:
			return "kBrownoutStatus_InBrownout";
		case BrownoutStatus.kBrownoutStatus_Surge:
			return "kBrownoutStatus_Surge";
	}
	return "unknown";
}

/// <summary>
/// One byte, independent of s, so every member of this nine-member enum is counted as fitting in a
/// byte.
/// </summary>
public static int TK3150FWStatusSize(TK3150FWStatus s) {
	int byteLen = 0;
	byteLen += 1; // allow for one byte tags
	return byteLen;
}

/// <summary>
/// Nine named states map to their identifiers; note that kK3150FWStatus_unknown returns its own
/// identifier, while an unnamed number returns the bare "unknown", so the two can be told apart in
/// output.
/// </summary>
public static string TK3150FWStatusName(TK3150FWStatus s) {
	switch (s) {
		case TK3150FWStatus.kK3150FWStatus_notSet:
			return "kK3150FWStatus_notSet";
		case TK3150FWStatus.kK3150FWStatus_unpatched46:
			return "kK3150FWStatus_unpatched46";
		case TK3150FWStatus.kK3150FWStatus_unpatched47:
			return "kK3150FWStatus_unpatched47";
		case TK3150FWStatus.kK3150FWStatus_patched46:
			return "kK3150FWStatus_patched46";
		case TK3150FWStatus.kK3150FWStatus_patched47:
			return "kK3150FWStatus_patched47";
		case TK3150FWStatus.kK3150FWStatus_unknown:
			return "kK3150FWStatus_unknown";
		case TK3150FWStatus.kK3150FWStatus_inProgress:
			return "kK3150FWStatus_inProgress";
		case TK3150FWStatus.kK3150FWStatus_bootloaderOnly:
			return "kK3150FWStatus_bootloaderOnly";
		case TK3150FWStatus.kK3150FWStatus_okay:
			return "kK3150FWStatus_okay";
	}
	return "unknown";
}

/// <summary>
/// One byte, independent of s.
/// </summary>
public static int TDMXPacketModeSize(TDMXPacketMode s) {
	int byteLen = 0;
	byteLen += 1; // allow for one byte tags
	return byteLen;
}

/// <summary>
/// Two named modes map to their identifiers; other numbers give "unknown".
/// </summary>
public static string TDMXPacketModeName(TDMXPacketMode s) {
	switch (s) {
		case TDMXPacketMode.kDMXPacketMode_fragmented:
			return "kDMXPacketMode_fragmented";
		case TDMXPacketMode.kDMXPacketMode_single:
			return "kDMXPacketMode_single";
	}
	return "unknown";
}


/// <summary>
/// Same one-byte decode as ReadGetXmlSubtreeResponseStatus, applied to BroadcastAckConfig: the byte
/// at p becomes the enum value unchecked and the returned offset is p + 1.
/// </summary>
public static int ReadBroadcastAckConfig(byte[] buf, int p, out BroadcastAckConfig s) {
	uint i = 0;
	i = (i << 8) | buf[p++];
	s = (BroadcastAckConfig) i;
	return p;
}

/// <summary>
/// Writes only the low byte of the value at p and returns p + 1, matching ReadBroadcastAckConfig so
/// the pair round-trips values below 256.
/// </summary>
public static int WriteBroadcastAckConfig(byte[] buf, int p, BroadcastAckConfig s) {
	uint i = (uint) s;
	buf[p++] = (byte) ((i >> 0) & 0xFF);
	return p;
}

/// <summary>
/// Constant 1, agreeing with the single byte WriteBroadcastAckConfig emits.
/// </summary>
public static int BroadcastAckConfigSize(BroadcastAckConfig s) {
	int byteLen = 0;
	byteLen += 1; // allow for one byte tags
	return byteLen;
}

/// <summary>
/// Unlike the other lookups, the text is not the enum member's name: MaxRetries gives
/// "kBroadcastAckCfg_MaxRetries" and TestDurationSeconds gives "kBroadcastAckCfg_TestDuration_s",
/// so this output differs from calling ToString on the value.
/// </summary>
public static string BroadcastAckConfigName(BroadcastAckConfig s) {
	switch (s) {
		case BroadcastAckConfig.MaxRetries:
			return "kBroadcastAckCfg_MaxRetries";
		case BroadcastAckConfig.TestDurationSeconds:
			return "kBroadcastAckCfg_TestDuration_s";
	}
	return "unknown";
}

/// <summary>
/// One byte, independent of s.
/// </summary>
public static int TArtNetConfigurationTypeSize(TArtNetConfigurationType s) {
	int byteLen = 0;
	byteLen += 1; // allow for one byte tags
	return byteLen;
}

/// <summary>
/// Only one member is named, so every other value, whatever its number, maps to "unknown".
/// </summary>
public static string TArtNetConfigurationTypeName(TArtNetConfigurationType s) {
	switch (s) {
		case TArtNetConfigurationType.kArtNetConfig_artdmx:
			return "kArtNetConfig_artdmx";
	}
	return "unknown";
}

/// <summary>
/// One byte, independent of s.
/// </summary>
public static int PacketHasSourceSize(PacketHasSource s) {
	int byteLen = 0;
	byteLen += 1; // allow for one byte tags
	return byteLen;
}

/// <summary>
/// Two named flags map to their identifiers; other numbers give "unknown".
/// </summary>
public static string PacketHasSourceName(PacketHasSource s) {
	switch (s) {
		case PacketHasSource.kPacket_NoSourceAddress:
			return "kPacket_NoSourceAddress";
		case PacketHasSource.kPacket_HasSourceAddress:
			return "kPacket_HasSourceAddress";
	}
	return "unknown";
}

/// <summary>
/// One byte, independent of s.
/// </summary>
public static int SuppressResponseSize(SuppressResponse s) {
	int byteLen = 0;
	byteLen += 1; // allow for one byte tags
	return byteLen;
}

/// <summary>
/// Two named flags map to their identifiers; other numbers give "unknown".
/// </summary>
public static string SuppressResponseName(SuppressResponse s) {
	switch (s) {
		case SuppressResponse.kPacket_SendResponse:
			return "kPacket_SendResponse";
		case SuppressResponse.kPacket_SuppressResponse:
			return "kPacket_SuppressResponse";
	}
	return "unknown";
}

/// <summary>
/// One byte, independent of s.
/// </summary>
public static int BcastAckSize(BcastAck s) {
	int byteLen = 0;
	byteLen += 1; // allow for one byte tags
	return byteLen;
}

/// <summary>
/// Two named flags map to their identifiers; other numbers give "unknown".
/// </summary>
public static string BcastAckName(BcastAck s) {
	switch (s) {
		case BcastAck.kPacket_NoBcastAck:
			return "kPacket_NoBcastAck";
		case BcastAck.kPacket_BcastAck:
			return "kPacket_BcastAck";
	}
	return "unknown";
}

/// <summary>
/// One byte, independent of s; the switch below matches single values, so a value made by combining
/// members would not match any case.
/// </summary>
public static int EPublishCmdOptionsSize(EPublishCmdOptions s) {
	int byteLen = 0;
	byteLen += 1; // allow for one byte tags
	return byteLen;
}

/// <summary>
/// Four named options map to their identifiers; any other number, including a combination of them,
/// gives "unknown".
/// </summary>
public static string EPublishCmdOptionsName(EPublishCmdOptions s) {
	switch (s) {
		case EPublishCmdOptions.kPublishCmd_ResponseExpected:
			return "kPublishCmd_ResponseExpected";
		case EPublishCmdOptions.kPublishCmd_MultipleResponsesExpected:
			return "kPublishCmd_MultipleResponsesExpected";
		case EPublishCmdOptions.kPublishCmd_SuppressResponse:
			return "kPublishCmd_SuppressResponse";
		case EPublishCmdOptions.kPublishCmd_SaveResponse:
			return "kPublishCmd_SaveResponse";
	}
	return "unknown";
}

/// <summary>
/// One byte, independent of s.
/// </summary>
public static int SerialOpcodeSize(SerialOpcode s) {
	int byteLen = 0;
	byteLen += 1; // allow for one byte tags
	return byteLen;
}

/// <summary>
/// Two named opcodes map to their identifiers; other numbers give "unknown".
/// </summary>
public static string SerialOpcodeName(SerialOpcode s) {
	switch (s) {
		case SerialOpcode.kSerialOpcode_PacketAck:
			return "kSerialOpcode_PacketAck";
		case SerialOpcode.kSerialOpcode_PacketHeader:
			return "kSerialOpcode_PacketHeader";
	}
	return "unknown";
}

/// <summary>
/// One byte, independent of s.
/// </summary>
public static int TcpOpcodeSize(TcpOpcode s) {
	int byteLen = 0;
	byteLen += 1; // allow for one byte tags
	return byteLen;
}

/// <summary>
/// Ten named opcodes map to their identifiers; any other number gives "unknown".
/// </summary>
public static string TcpOpcodeName(TcpOpcode s) {
	switch (s) {
		case TcpOpcode.kTcpOpcode_RemoteUsb:
			return "kTcpOpcode_RemoteUsb";
		case TcpOpcode.kTcpOpcode_Interpan:
			return "kTcpOpcode_Interpan";
		case TcpOpcode.kTcpOpcode_VerifiedInterpan:
			return "kTcpOpcode_VerifiedInterpan";
		case TcpOpcode.kTcpOpcode_CommitMessage:
			return "kTcpOpcode_CommitMessage";
		case TcpOpcode.kTcpOpcode_Ketranet:
			return "kTcpOpcode_Ketranet";
		case TcpOpcode.kTcpOpcode_Keepalive:
			return "kTcpOpcode_Keepalive";
		case TcpOpcode.kTcpOpcode_APIRequest:
			return "kTcpOpcode_APIRequest";
		case TcpOpcode.kTcpOpcode_APIResponse:
			return "kTcpOpcode_APIResponse";
		case TcpOpcode.kTcpOpcode_MultiRemoteUsb:
			return "kTcpOpcode_MultiRemoteUsb";
		case TcpOpcode.kTcpOpcode_MultiKetranet:
			return "kTcpOpcode_MultiKetranet";
	}
	return "unknown";
}

/// <summary>
/// One byte, independent of s.
/// </summary>
public static int EmitterStateSize(EmitterState s) {
	int byteLen = 0;
	byteLen += 1; // allow for one byte tags
	return byteLen;
}

/// <summary>
/// Three named selections map to their identifiers; other numbers give "unknown".
/// </summary>
public static string EmitterStateName(EmitterState s) {
	switch (s) {
		case EmitterState.kApplyToValidEmitterState:
			return "kApplyToValidEmitterState";
		case EmitterState.kApplyToInvalidEmitterState:
			return "kApplyToInvalidEmitterState";
		case EmitterState.kApplyToAll:
			return "kApplyToAll";
	}
	return "unknown";
}

/// <summary>
/// One byte, independent of s.
/// </summary>
public static int APIMethodSize(APIMethod s) {
	int byteLen = 0;
	byteLen += 1; // allow for one byte tags
	return byteLen;
}

/// <summary>
/// Four named methods map to their identifiers; other numbers give "unknown".
/// </summary>
public static string APIMethodName(APIMethod s) {
	switch (s) {
		case APIMethod.kAPIMethod_Get:
			return "kAPIMethod_Get";
		case APIMethod.kAPIMethod_Post:
			return "kAPIMethod_Post";
		case APIMethod.kAPIMethod_Put:
			return "kAPIMethod_Put";
		case APIMethod.kAPIMethod_Delete:
			return "kAPIMethod_Delete";
	}
	return "unknown";
}

/// <summary>
/// One byte, independent of s.
/// </summary>
public static int WebSocketOpcodeSize(WebSocketOpcode s) {
	int byteLen = 0;
	byteLen += 1; // allow for one byte tags
	return byteLen;
}

/// <summary>
/// Seven named opcodes map to their identifiers; other numbers give "unknown".
/// </summary>
public static string WebSocketOpcodeName(WebSocketOpcode s) {
	switch (s) {
		case WebSocketOpcode.kWebSocketOpcode_RegisterButtonChangeObserver:
			return "kWebSocketOpcode_RegisterButtonChangeObserver";
		case WebSocketOpcode.kWebSocketOpcode_RegisterObjectChangeObserver:
			return "kWebSocketOpcode_RegisterObjectChangeObserver";
		case WebSocketOpcode.kWebSocketOpcode_ButtonChangeNotification:
			return "kWebSocketOpcode_ButtonChangeNotification";
		case WebSocketOpcode.kWebSocketOpcode_ObjectChangeNotification:
			return "kWebSocketOpcode_ObjectChangeNotification";
		case WebSocketOpcode.kWebSocketOpcode_RegisterExtendedButtonChangeObserver:
			return "kWebSocketOpcode_RegisterExtendedButtonChangeObserver";
		case WebSocketOpcode.kWebSocketOpcode_RegisterObserverV2:
			return "kWebSocketOpcode_RegisterObserverV2";
		case WebSocketOpcode.kWebSocketOpcode_ObserverV2Notification:
			return "kWebSocketOpcode_ObserverV2Notification";
	}
	return "unknown";
}

/// <summary>
/// Reports two bytes rather than one, so a buffer planned by summing these sizes reserves twice the
/// room for this type that it does for the one-byte enums above.
/// </summary>
public static int WebSocketObserverV2RegTypeSize(WebSocketObserverV2RegType s) {
	int byteLen = 0;
	byteLen += 2; // allow for two byte tags
	return byteLen;
}

/// <summary>
/// Four named registration types map to their identifiers; other numbers give "unknown".
/// </summary>
public static string WebSocketObserverV2RegTypeName(WebSocketObserverV2RegType s) {
	switch (s) {
		case WebSocketObserverV2RegType.kWebSocketObserverV2RegType_ButtonChange:
			return "kWebSocketObserverV2RegType_ButtonChange";
		case WebSocketObserverV2RegType.kWebSocketObserverV2RegType_PublishBegin:
			return "kWebSocketObserverV2RegType_PublishBegin";
		case WebSocketObserverV2RegType.kWebSocketObserverV2RegType_HubReady:
			return "kWebSocketObserverV2RegType_HubReady";
		case WebSocketObserverV2RegType.kWebSocketObserverV2RegType_GroupStateChanged:
			return "kWebSocketObserverV2RegType_GroupStateChanged";
	}
	return "unknown";
}

/// <summary>
/// Also a fixed two-byte width that ignores s, the same as WebSocketObserverV2RegTypeSize.
/// </summary>
public static int OblaniaStatusCodeSize(OblaniaStatusCode s) {
	int byteLen = 0;
	byteLen += 2; // allow for two byte tags
	return byteLen;
}

}
