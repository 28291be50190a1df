public partial class EnumCodec {

/// <summary>
/// Returns a fixed length of 1 whatever the value.
/// </summary>
public static int InterfaceTypeLength(InterfaceType v)
{
return 1;
}

public static int ReadLocalCommandType(byte[] buffer, int offset, out LocalCommandType value)
{
uint raw = 0;
 // Only one byte is read, so shifting the zero start adds nothing: byte 0x02 gives raw 2.
 raw = (raw << 8) | buffer[offset];
// The cast accepts any byte, even one matching no named member.
value = (LocalCommandType)raw;
return offset + 1;
}

public static int WriteLocalCommandType(byte[] buffer, int offset, LocalCommandType value)
{
uint raw = (uint)value;
// Keeps only the low eight bits, so 0x102 is written as 0x02.
buffer[offset] = (byte)(raw & 0xFF);
return offset + 1;
}

public static int LocalCommandTypeLength(LocalCommandType v)
{
return 1;
}

public static string GetLocalCommandTypeName(LocalCommandType v)
{
switch (v) {
case LocalCommandType.kLocalCommandType_NetworkForming:
return "kLocalCommandType_NetworkForming";
case LocalCommandType.kLocalCommandType_NetworkFormed:
return "kLocalCommandType_NetworkFormed";
default:
// Values without a named case, such as unmatched bytes from a read, end here.
return "unknown";
}
}

public static int MessageTypeLength(MessageType v)
{
return 1;
}

public static int SetupCommandLength(SetupCommand v)
{
return 1;
}
}
