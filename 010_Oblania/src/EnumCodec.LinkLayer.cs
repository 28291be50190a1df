public partial class EnumCodec {
	/// <summary>
	/// Returns a display string for a content type by passing a fixed numeric ID per member to
	/// StringLookup.GetString. Any value not listed here falls to the default case. That includes a
	/// number cast into the enum that matches no member.
	/// </summary>
	public static string GetContentTypeName(EnumCodec.ContentType ct) {
		switch(ct) {
		case EnumCodec.ContentType.kContentType_Any:           return StringLookup.GetString(6930);
		case EnumCodec.ContentType.kContentType_Show:          return StringLookup.GetString(6915);
		case EnumCodec.ContentType.kContentType_DmxShow:       return StringLookup.GetString(7153);
		case EnumCodec.ContentType.kContentType_ShowStep:      return StringLookup.GetString(7146);
		case EnumCodec.ContentType.kContentType_DmxShowStep:   return StringLookup.GetString(7108);
		case EnumCodec.ContentType.kContentType_DtwCurve:      return StringLookup.GetString(7101);
		case EnumCodec.ContentType.kContentType_DimCurve:      return StringLookup.GetString(7063);
		case EnumCodec.ContentType.kContentType_ControllerShow: return StringLookup.GetString(7041);
		case EnumCodec.ContentType.kContentType_TraceShow:     return StringLookup.GetString(5221);
		case EnumCodec.ContentType.kContentType_NoContent:     return StringLookup.GetString(5212);
		case EnumCodec.ContentType.kContentType_Groups:        return StringLookup.GetString(5175);
		case EnumCodec.ContentType.kContentType_FaceplateCfg:  return StringLookup.GetString(5155);
		case EnumCodec.ContentType.kContentType_Trigger:       return StringLookup.GetString(5145);
		case EnumCodec.ContentType.kContentType_Logic:         return StringLookup.GetString(5362);
		case EnumCodec.ContentType.kContentType_LegacyFixtureInfo: return StringLookup.GetString(5345);
		case EnumCodec.ContentType.kContentType_ExtendedDimCurve:  return StringLookup.GetString(5312);
		case EnumCodec.ContentType.kContentType_GroupingTree:  return StringLookup.GetString(5282);
		case EnumCodec.ContentType.kContentType_GroupingBv:    return StringLookup.GetString(5272);
		case EnumCodec.ContentType.kContentType_FastShow:      return StringLookup.GetString(5488);
		// The fallback ID 23269 is the same one used by every name lookup in this class, so an
		// unknown value of any of these enums yields the same string.
		default: return  StringLookup.GetString(23269);
		}
	}
	/// <summary>
	/// Decodes the single byte at offset into a LinkOpcode and returns offset + 1, so reads can be
	/// chained along a buffer. Since sval starts at zero, the shift leaves zero and the result is
	/// the byte itself, 0 to 255; for example, byte 0x02 at offset 5 gives (LinkOpcode)2 and
	/// returns 6. buf must have an element at offset, or the indexing throws
	/// IndexOutOfRangeException.
	/// </summary>
	public static int ReadLinkOpcode(byte[] buf, int offset, out EnumCodec.LinkOpcode val) {
		uint sval=0;
		sval = (sval<<8) | buf[offset];
		// The cast accepts any byte value even if no member has it; GetLinkOpcodeName then returns
		// the default string for it.
		val = (EnumCodec.LinkOpcode)sval;
		return offset + 1;
	}
	/// <summary>
	/// Mirrors ReadLinkOpcode: stores one byte at offset and returns offset + 1. For example,
	/// opcode value 3 written at offset 0 puts 0x03 in buf[0] and returns 1.
	/// </summary>
	public static int WriteLinkOpcode(byte[] buf, int offset, EnumCodec.LinkOpcode val) {
		uint temp;
		temp = (uint)val;
		// Masking with 0xff keeps only the low 8 bits, so a value of 0x0105 would be stored as
		// 0x05 and read back as 5.
		buf[offset] = (byte)(temp&0xff);
		return offset + 1;
	}
	/// <summary>
	/// Always 1, whatever val is, matching the one byte consumed by ReadLinkOpcode and
	/// WriteLinkOpcode; callers can use it to size a buffer before writing.
	/// </summary>
	public static int GetLinkOpcodeSize(EnumCodec.LinkOpcode val) {
		return 1;
	}
	/// <summary>
	/// Covers the three listed opcodes; any other decoded byte maps to the shared fallback string.
	/// </summary>
	public static string GetLinkOpcodeName(EnumCodec.LinkOpcode IntelligentLightingNode_LinkOpcode) {
		switch(IntelligentLightingNode_LinkOpcode) {
		case EnumCodec.LinkOpcode.kLinkOpcode_SendPacket: return StringLookup.GetString(5482);
		case EnumCodec.LinkOpcode.kLinkOpcode_PacketReceived: return StringLookup.GetString(5445);
		case EnumCodec.LinkOpcode.kLinkOpcode_PacketStatus: return StringLookup.GetString(5432);
		default: return  StringLookup.GetString(23269);
		}
	}
	/// <summary>
	/// Uses the same one-byte layout as ReadLinkOpcode, applied to InterfaceType: the byte at
	/// offset becomes the value and the next offset is returned.
	/// </summary>
	public static int ReadInterfaceType(byte[] buf, int offset, out EnumCodec.InterfaceType val) {
		uint sval=0;
		sval = (sval<<8) | buf[offset];
		val = (EnumCodec.InterfaceType)sval;
		return offset + 1;
	}
	/// <summary>
	/// Write counterpart of ReadInterfaceType; only the low byte of the value reaches buf, and the
	/// returned offset is one past it.
	/// </summary>
	public static int WriteInterfaceType(byte[] buf, int offset, EnumCodec.InterfaceType val) {
		uint temp;
		temp = (uint)val;
		buf[offset] = (byte)(temp&0xff);
		return offset + 1;
	}
	/// <summary>
	/// A fixed single byte, consistent with ReadInterfaceType and WriteInterfaceType.
	/// </summary>
	public static int GetInterfaceTypeSize(EnumCodec.InterfaceType val) {
		return 1;
	}
	/// <summary>
	/// Each case pairs one interface kind with its own string ID; a byte read by ReadInterfaceType
	/// that matches no case yields the fallback string.
	/// </summary>
	public static string GetInterfaceTypeName(EnumCodec.InterfaceType IntelligentLightingNode_InterfaceType) {
		switch(IntelligentLightingNode_InterfaceType) {
		case EnumCodec.InterfaceType.kInterfaceType_ZigBee:		return StringLookup.GetString(5393);
		case EnumCodec.InterfaceType.kInterfaceType_Wifi:		return StringLookup.GetString(5387);
		case EnumCodec.InterfaceType.kInterfaceType_Eth:		return StringLookup.GetString(5607);
		case EnumCodec.InterfaceType.kInterfaceType_Timer:		return StringLookup.GetString(5586);
		case EnumCodec.InterfaceType.kInterfaceType_Gphy:		return StringLookup.GetString(5583);
		case EnumCodec.InterfaceType.kInterfaceType_DALI_In:		return StringLookup.GetString(5563);
		case EnumCodec.InterfaceType.kInterfaceType_DALI_Out:		return StringLookup.GetString(5522);
		case EnumCodec.InterfaceType.kInterfaceType_DMX:		return StringLookup.GetString(5514);
		case EnumCodec.InterfaceType.kInterfaceType_DMXInput:		return StringLookup.GetString(5753);
		case EnumCodec.InterfaceType.kInterfaceType_AnalogInput:		return StringLookup.GetString(5713);
		case EnumCodec.InterfaceType.kInterfaceType_Triac:		return StringLookup.GetString(5684);
		case EnumCodec.InterfaceType.kInterfaceType_Button:		return StringLookup.GetString(5665);
		case EnumCodec.InterfaceType.kInterfaceType_Memory:		return StringLookup.GetString(5659);
		case EnumCodec.InterfaceType.kInterfaceType_Clk:		return StringLookup.GetString(5877);
		case EnumCodec.InterfaceType.kInterfaceType_Usb:		return StringLookup.GetString(5856);
		case EnumCodec.InterfaceType.kInterfaceType_SPI:		return StringLookup.GetString(5855);
		case EnumCodec.InterfaceType.kInterfaceType_SAT:		return StringLookup.GetString(5834);
		case EnumCodec.InterfaceType.kInterfaceType_Keypad:		return StringLookup.GetString(5817);
		case EnumCodec.InterfaceType.kInterfaceType_ContactClosure:		return StringLookup.GetString(5779);
		case EnumCodec.InterfaceType.kInterfaceType_AnalogOutput:		return StringLookup.GetString(6005);
		case EnumCodec.InterfaceType.kInterfaceType_GphyRepeater:		return StringLookup.GetString(5993);
		case EnumCodec.InterfaceType.kInterfaceType_SAT_TxnManager:		return StringLookup.GetString(5965);
		case EnumCodec.InterfaceType.kInterfaceType_GroupUnicast:		return StringLookup.GetString(5935);
		case EnumCodec.InterfaceType.kInterfaceType_ShowPlayer:		return StringLookup.GetString(5891);
		case EnumCodec.InterfaceType.kInterfaceType_None:		return StringLookup.GetString(6137);
		case EnumCodec.InterfaceType.kInterfaceType_Interpan:		return StringLookup.GetString(6101);
		case EnumCodec.InterfaceType.kInterfaceType_ButtonGroup:		return StringLookup.GetString(6093);
		case EnumCodec.InterfaceType.kInterfaceType_Cloud:		return StringLookup.GetString(6048);
		case EnumCodec.InterfaceType.kInterfaceType_Belridor:		return StringLookup.GetString(6045);
		case EnumCodec.InterfaceType.kInterfaceType_Telnet:		return StringLookup.GetString(4215);
		case EnumCodec.InterfaceType.kInterfaceType_ADR:		return StringLookup.GetString(4193);
		case EnumCodec.InterfaceType.kInterfaceType_LampGroup:		return StringLookup.GetString(4188);
		case EnumCodec.InterfaceType.kInterfaceType_PublishingPropagator:		return StringLookup.GetString(4149);
		case EnumCodec.InterfaceType.kInterfaceType_InterpanStatus:		return StringLookup.GetString(4113);
		case EnumCodec.InterfaceType.kInterfaceType_ZigBeeUnicast:		return StringLookup.GetString(4339);
		case EnumCodec.InterfaceType.kInterfaceType_ZigBeeBroadcast:		return StringLookup.GetString(4308);
		default: return  StringLookup.GetString(23269);
		}
	}
	/// <summary>
	/// Reads one byte as a LinkState, 0 to 255, and returns the offset past it; no range check is
	/// made against the defined members.
	/// </summary>
	public static int ReadLinkState(byte[] buf, int offset, out EnumCodec.LinkState val) {
		uint sval=0;
		sval = (sval<<8) | buf[offset];
		val = (EnumCodec.LinkState)sval;
		return offset + 1;
	}
	/// <summary>
	/// Stores the low byte of the LinkState value at offset and returns offset + 1, so a buffer
	/// written here can be decoded by ReadLinkState at the same offset.
	/// </summary>
	public static int WriteLinkState(byte[] buf, int offset, EnumCodec.LinkState val) {
		uint temp;
		temp = (uint)val;
		buf[offset] = (byte)(temp&0xff);
		return offset + 1;
	}
	/// <summary>
	/// One byte, matching ReadLinkState and WriteLinkState.
	/// </summary>
	public static int GetLinkStateSize(EnumCodec.LinkState val) {
		return 1;
	}
	/// <summary>
	/// Only FirstCounter and SecondCounter have their own strings; every other value takes the
	/// default case.
	/// </summary>
	public static string GetLinkStateName(EnumCodec.LinkState linkState) {
		switch(linkState) {
		case EnumCodec.LinkState.FirstCounter: return StringLookup.GetString(4279);
		case EnumCodec.LinkState.SecondCounter: return StringLookup.GetString(4244);
		default: return  StringLookup.GetString(23269);
		}
	}
	/// <summary>
	/// Decodes a MessageType from the single byte at offset and returns offset + 1, in the same way
	/// as the other Read methods in this class.
	/// </summary>
	public static int ReadMessageType(byte[] buf, int offset, out EnumCodec.MessageType val) {
		uint sval=0;
		sval = (sval<<8) | buf[offset];
		val = (EnumCodec.MessageType)sval;
		return offset + 1;
	}
	/// <summary>
	/// Writes the MessageType as its low byte at offset and returns offset + 1 for the next field.
	/// </summary>
	public static int WriteMessageType(byte[] buf, int offset, EnumCodec.MessageType val) {
		uint temp;
		temp = (uint)val;
		buf[offset] = (byte)(temp&0xff);
		return offset + 1;
	}
	/// <summary>
	/// Constant 1, matching the one byte read and written for a MessageType.
	/// </summary>
	public static int GetMessageTypeSize(EnumCodec.MessageType val) {
		return 1;
	}
	/// <summary>
	/// Gives a string for each of the six listed message kinds; any other value returns the shared
	/// fallback.
	/// </summary>
	public static string GetMessageTypeName(EnumCodec.MessageType ProtocolPacket_MessageType) {
		switch(ProtocolPacket_MessageType) {
		case EnumCodec.MessageType.kMessageType_Unicast: 	return StringLookup.GetString(4468);
		case EnumCodec.MessageType.kMessageType_Groupcast: 	return StringLookup.GetString(4449);
		case EnumCodec.MessageType.kMessageType_Broadcast: 	return StringLookup.GetString(4440);
		case EnumCodec.MessageType.kMessageType_Setup: 	return StringLookup.GetString(4403);
		case EnumCodec.MessageType.kMessageType_Local: 	return StringLookup.GetString(4398);
		case EnumCodec.MessageType.kMessageType_NoDestination: 	return StringLookup.GetString(4381);
		default: return  StringLookup.GetString(23269);
		}
	}
	/// <summary>
	/// Reads the byte at offset as a SetupCommand and returns offset + 1. Any byte value is
	/// accepted by the cast.
	/// </summary>
	public static int ReadSetupCommand(byte[] buf, int offset, out EnumCodec.SetupCommand val) {
		uint sval=0;
		sval = (sval<<8) | buf[offset];
		val = (EnumCodec.SetupCommand)sval;
		return offset + 1;
	}
	/// <summary>
	/// Stores the SetupCommand's low 8 bits at offset and returns offset + 1, the inverse of
	/// ReadSetupCommand for values 0 to 255.
	/// </summary>
	public static int WriteSetupCommand(byte[] buf, int offset, EnumCodec.SetupCommand val) {
		uint temp;
		temp = (uint)val;
		buf[offset] = (byte)(temp&0xff);
		return offset + 1;
	}
	/// <summary>
	/// A SetupCommand always occupies one byte here, whatever its value.
	/// </summary>
	public static int GetSetupCommandSize(EnumCodec.SetupCommand val) {
		return 1;
	}
}
