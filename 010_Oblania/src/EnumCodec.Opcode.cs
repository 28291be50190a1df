public partial class EnumCodec
{
    #region Serialisation and deserialisation

    /// <summary>
    /// Reads two bytes big-endian and returns the offset past them; bytes 0x01, 0x02 give 258.
    /// </summary>
    public static int ReadOpcode(byte[] buffer, int offset, out OpcodeType opcode)
    {
        uint value = 0;
        value = (value << 8) | buffer[offset + 0];
        value = (value << 8) | buffer[offset + 1];
        opcode = (OpcodeType) value;
        return offset + 2;
    }

    public static int WriteOpcode(byte[] buffer, int offset, OpcodeType opcode)
    {
        uint value = (uint)opcode;
        // High byte first, as ReadOpcode expects; bits above the low 16 are dropped.
        buffer[offset + 0] = (byte)((value >> 8) & 0xFF);
        buffer[offset + 1] = (byte)((value >> 0) & 0xFF);
        return offset + 2;
    }

    public static int GetOpcodeLength(OpcodeType opcode)
    {
        // Fixed at two bytes, the size both methods use.
        return 2;
    }

	#endregion
}
