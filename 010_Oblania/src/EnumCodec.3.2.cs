public partial class EnumCodec {

/// <summary>
/// Decodes one byte at offset into an InterfaceType and returns the next offset (offset + 1); the
/// caller must ensure offset is inside buffer, or indexing throws IndexOutOfRangeException.
/// </summary>
public static int ReadInterfaceType(byte[] buffer, int offset, out InterfaceType value)
{
uint raw = 0;
 // With a one-byte code the shift of the zero start is a no-op, so raw is just the byte value, 0
 // to 255; any byte is accepted even if it names no member.
 raw = (raw << 8) | buffer[offset];
value = (InterfaceType)raw;
return offset + 1;
}

public static int WriteInterfaceType(byte[] buffer, int offset, InterfaceType value)
{
uint raw = (uint)value;
// Only the low 8 bits are written, so an enum value above 255 would be silently truncated, e.g.
// 0x1A3 is stored as 0xA3.
buffer[offset] = (byte)(raw & 0xFF);
return offset + 1;
}

/// <summary>
/// Every code in this file is exactly one byte, whatever the value passed.
/// </summary>
public static int InterfaceTypeLength(InterfaceType v)
{
return 1;
}

/// <summary>
/// Returns the member's own identifier for logging; values with no case, including raw bytes read
/// from the wire that match no member, give "unknown".
/// </summary>
public static string GetInterfaceTypeName(InterfaceType v)
{
switch (v) {
case InterfaceType.kInterfaceType_ZigBee:
return "kInterfaceType_ZigBee";
case InterfaceType.kInterfaceType_Wifi:
return "kInterfaceType_Wifi";
case InterfaceType.kInterfaceType_Eth:
return "kInterfaceType_Eth";
case InterfaceType.kInterfaceType_Timer:
return "kInterfaceType_Timer";
case InterfaceType.kInterfaceType_Gphy:
return "kInterfaceType_Gphy";
case InterfaceType.kInterfaceType_DALI_In:
return "kInterfaceType_DALI_In";
case InterfaceType.kInterfaceType_DALI_Out:
return "kInterfaceType_DALI_Out";
case InterfaceType.kInterfaceType_DMX:
return "kInterfaceType_DMX";
case InterfaceType.kInterfaceType_DMXInput:
return "kInterfaceType_DMXInput";
case InterfaceType.kInterfaceType_AnalogInput:
return "kInterfaceType_AnalogInput";
case InterfaceType.kInterfaceType_Triac:
return "kInterfaceType_Triac";
case InterfaceType.kInterfaceType_Button:
return "kInterfaceType_Button";
case InterfaceType.kInterfaceType_Memory:
return "kInterfaceType_Memory";
case InterfaceType.kInterfaceType_Clk:
return "kInterfaceType_Clk";
case InterfaceType.kInterfaceType_Usb:
return "kInterfaceType_Usb";
case InterfaceType.kInterfaceType_SPI:
return "kInterfaceType_SPI";
case InterfaceType.kInterfaceType_SAT:
return "kInterfaceType_SAT";
case InterfaceType.kInterfaceType_Keypad:
return "kInterfaceType_Keypad";
case InterfaceType.kInterfaceType_ContactClosure:
return "kInterfaceType_ContactClosure";
case InterfaceType.kInterfaceType_AnalogOutput:
return "kInterfaceType_AnalogOutput";
case InterfaceType.kInterfaceType_GphyRepeater:
return "kInterfaceType_GphyRepeater";
case InterfaceType.kInterfaceType_SAT_TxnManager:
return "kInterfaceType_SAT_TxnManager";
case InterfaceType.kInterfaceType_GroupUnicast:
return "kInterfaceType_GroupUnicast";
case InterfaceType.kInterfaceType_ShowPlayer:
return "kInterfaceType_ShowPlayer";
case InterfaceType.kInterfaceType_None:
return "kInterfaceType_None";
case InterfaceType.kInterfaceType_Interpan:
return "kInterfaceType_Interpan";
case InterfaceType.kInterfaceType_ButtonGroup:
return "kInterfaceType_ButtonGroup";
case InterfaceType.kInterfaceType_Cloud:
return "kInterfaceType_Cloud";
case InterfaceType.kInterfaceType_Belridor:
return "kInterfaceType_Belridor";
case InterfaceType.kInterfaceType_Telnet:
return "kInterfaceType_Telnet";
case InterfaceType.kInterfaceType_ADR:
return "kInterfaceType_ADR";
case InterfaceType.kInterfaceType_LampGroup:
return "kInterfaceType_LampGroup";
case InterfaceType.kInterfaceType_PublishingPropagator:
return "kInterfaceType_PublishingPropagator";
case InterfaceType.kInterfaceType_InterpanStatus:
return "kInterfaceType_InterpanStatus";
case InterfaceType.kInterfaceType_ZigBeeUnicast:
return "kInterfaceType_ZigBeeUnicast";
case InterfaceType.kInterfaceType_ZigBeeBroadcast:
return "kInterfaceType_ZigBeeBroadcast";
default:
return "unknown";
}
}

/// <summary>
/// Same one-byte layout as ReadInterfaceType; returns offset + 1.
/// </summary>
public static int ReadLocalCommandType(byte[] buffer, int offset, out LocalCommandType value)
{
uint raw = 0;
 raw = (raw << 8) | buffer[offset];
value = (LocalCommandType)raw;
return offset + 1;
}

public static int WriteLocalCommandType(byte[] buffer, int offset, LocalCommandType value)
{
uint raw = (uint)value;
buffer[offset] = (byte)(raw & 0xFF);
return offset + 1;
}

public static int LocalCommandTypeLength(LocalCommandType v)
{
return 1;
}

/// <summary>
/// Only NetworkForming and NetworkFormed have names; anything else reads as "unknown".
/// </summary>
public static string GetLocalCommandTypeName(LocalCommandType v)
{
switch (v) {
case LocalCommandType.kLocalCommandType_NetworkForming:
return "kLocalCommandType_NetworkForming";
case LocalCommandType.kLocalCommandType_NetworkFormed:
return "kLocalCommandType_NetworkFormed";
default:
return "unknown";
}
}

/// <summary>
/// Same one-byte layout as ReadInterfaceType; returns offset + 1.
/// </summary>
public static int ReadMessageType(byte[] buffer, int offset, out MessageType value)
{
uint raw = 0;
 raw = (raw << 8) | buffer[offset];
value = (MessageType)raw;
return offset + 1;
}

public static int WriteMessageType(byte[] buffer, int offset, MessageType value)
{
uint raw = (uint)value;
buffer[offset] = (byte)(raw & 0xFF);
return offset + 1;
}

public static int MessageTypeLength(MessageType v)
{
return 1;
}

/// <summary>
/// Names the six routing kinds; other values give "unknown".
/// </summary>
public static string GetMessageTypeName(MessageType v)
{
switch (v) {
case MessageType.kMessageType_Unicast:
return "kMessageType_Unicast";
case MessageType.kMessageType_Groupcast:
return "kMessageType_Groupcast";
case MessageType.kMessageType_Broadcast:
return "kMessageType_Broadcast";
case MessageType.kMessageType_Setup:
return "kMessageType_Setup";
case MessageType.kMessageType_Local:
return "kMessageType_Local";
case MessageType.kMessageType_NoDestination:
return "kMessageType_NoDestination";
default:
return "unknown";
}
}

/// <summary>
/// Same one-byte layout as ReadInterfaceType; returns offset + 1.
/// </summary>
public static int ReadSetupCommand(byte[] buffer, int offset, out SetupCommand value)
{
uint raw = 0;
 raw = (raw << 8) | buffer[offset];
value = (SetupCommand)raw;
return offset + 1;
}

/// <summary>
/// As with the other writers, only the low byte of the value is stored.
/// </summary>
public static int WriteSetupCommand(byte[] buffer, int offset, SetupCommand value)
{
uint raw = (uint)value;
buffer[offset] = (byte)(raw & 0xFF);
return offset + 1;
}

public static int SetupCommandLength(SetupCommand v)
{
return 1;
}
}
