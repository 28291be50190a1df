/// <summary>
/// Two fixed packet codes, where Request is one greater than Response.
/// </summary>
public enum PacketType
{
    Request = 28674,
    Response = 28673,
}
