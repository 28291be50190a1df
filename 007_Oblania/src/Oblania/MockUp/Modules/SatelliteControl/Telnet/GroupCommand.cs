namespace Oblania.MockUp.Modules.SatelliteControl.Telnet
{
    /// <summary>A command of the telnet command list, as its line's bytes.</summary>
    public interface ILightingCommand
    {
        byte[] ToBytes(DmxDefinitions.OpcodeType opcode, ushort? data);
    }

    /// <summary>
    /// A command to a group (its logical address): its bytes are the command's own fields in 010's codecs, in the
    /// order the export hands them over: the
    /// destination (the groupcast message type, the group's logical address), the opcode, then its 16-bit value if
    /// it takes one.
    /// </summary>
    public class GroupCommand : ILightingCommand
    {
        public ushort GroupAddress { get; set; }

        public byte[] ToBytes(DmxDefinitions.OpcodeType opcode, ushort? data)
        {
            var bytes = new byte[5 + (data.HasValue ? 2 : 0)];
            int offset = EnumCodec.WriteMessageType(bytes, 0, EnumCodec.MessageType.kMessageType_Groupcast);
            offset = PrimitiveCodec.WriteUInt16(bytes, offset, GroupAddress);
            offset = EnumCodec.WriteOpcode(bytes, offset, opcode);
            if (data.HasValue)
            {
                PrimitiveCodec.WriteUInt16(bytes, offset, data.Value);
            }
            return bytes;
        }
    }
}
