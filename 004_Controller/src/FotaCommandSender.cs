/*
 * Builds FOTA packets for one device and sends them on the message bus to its MAC address. Each
 * Send method wraps a body, or nothing, in a FotaPacket with a message type and passes it to
 * SendMessage, which fills in the length and a CRC-32 trailer before sending.
 */
using System;

public class FotaCommandSender
{
    private readonly MessageBus messageBus;
    private readonly MacAddress2 macAddress;

    public FotaCommandSender(MessageBus messageBus, MacAddress2 macAddress)
    {
        this.messageBus = messageBus;
        this.macAddress = macAddress;
    }

    public void SendMessage(FotaPacket packet)
    {
        // Length is set before serializing so the bytes carry the packet's own size.
        packet.Length = (ushort)packet.GetSize();
        byte[] write = packet.ToBytes();

        // The CRC covers every byte except the last four, then overwrites those four in the
        // buffer. A 20-byte packet gets a CRC over bytes 0 to 15, stored at 16 to 19.
        packet.Crc = Crc32.Compute(write, write.Length - 4);
        ByteReader.WriteUInt32(write, write.Length - 4, packet.Crc);

        messageBus.Send(macAddress,
            ProtocolEnums.PacketType.Fota, write);
    }

    public void SendRegionCommand(uint address, uint crc, ImageKey key, bool apply)
    {
        uint tfApply = apply ? 1u : 0u;

        FotaRangeBody mob = new FotaRangeBody(address, crc, tfApply, key);
        FotaPacket m = new FotaPacket(0, FotaProtocol.FotaMessage.SegmentDownload, mob, 0);
        SendMessage(m);
    }

    public void SendImageRegionCommand(FirmwareImage image, uint address, bool apply)
    {
        SendRegionCommand(address, image.Crc, image.Key, apply);
    }

    public void SendWriteChunk(uint startAddress, uint endAddress, uint offset, uint crc, ImageKey key, uint pageSize, uint pageCount)
    {
        FotaWriteBody mob = new FotaWriteBody(offset, crc, startAddress,
            endAddress, pageSize, pageCount, key);

        FotaPacket m = new FotaPacket(0, FotaProtocol.FotaMessage.JumpKernel, mob, 0);
        SendMessage(m);
        // Blocks the caller for 100 ms after each write-chunk command.
        System.Threading.Thread.Sleep(100);
    }

    public void SendImageWriteChunk(FirmwareImage image, uint offset, uint pageSize, uint pageCount)
    {
        SendWriteChunk(image.StartAddress, image.EndAddress, offset, image.Crc, image.Key, pageSize, pageCount);
    }

    public void SendOffsetCommand(uint offset)
    {
        FotaOffsetBody mob = new FotaOffsetBody(offset);
        FotaPacket m = new FotaPacket(0, FotaProtocol.FotaMessage.SegmentAck, mob, 0);
        SendMessage(m);
    }

    public void SendDataBlock(int index, ImageChunk chunk)
    {
        FotaDataBody mob = new FotaDataBody((uint)index, chunk);
        FotaPacket m = new FotaPacket(0, FotaProtocol.FotaMessage.SegmentPreamble, mob, 0);
        SendMessage(m);
    }

    public void SendCommitRequest()
    {
        // Commit and reset packets carry no body; only the message type is set on a default
        // packet.
        FotaPacket m = new FotaPacket();
        m.MessageType = FotaProtocol.FotaMessage.ConfirmDownload;
        SendMessage(m);
    }

    public void SendResetRequest()
    {
        FotaPacket m = new FotaPacket();
        m.MessageType = FotaProtocol.FotaMessage.FotaCheck;
        SendMessage(m);
    }

    public void SendEraseRegion(uint start, uint end)
    {
        // Equal start and end are accepted.
        if (start > end)
        {
            throw new Exception(
                "Start must be <= end region for erasing!");
        }

        FotaEraseBody mob = new FotaEraseBody(start, end);
        FotaPacket m = new FotaPacket(0, FotaProtocol.FotaMessage.EraseRegion, mob, 0);
        SendMessage(m);
    }
}
