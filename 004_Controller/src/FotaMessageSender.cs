using System;
using System.Threading;

public class FotaMessageSender
{
    /// <summary>
    /// Size of the CRC at the end of a message.
    /// </summary>
    private const int CrcSize = 4;

    /// <summary>
    /// To store <see cref="MessageChannel"></see> object that use during state machine process.
    /// </summary>
    private readonly MessageChannel _channel;
    private readonly MacAddress _macAddress;

    public FotaMessageSender(MessageChannel channel, MacAddress macAddress)
    {
        _channel = channel;
        _macAddress = macAddress;
    }

    /// <summary>
    /// To add length and CRC to the message and publish it to the hardware as FOTA message.
    /// </summary>
    /// <param name="message">The fota message.</param>
    public void SendPacket(FotaPacket message)
    {
        // The length has to be set before serialising, or the stored length would not match the
        // bytes. The CRC covers every byte except its own last 4 and is written into that space.
        message.Length = (ushort)message.GetLength();
        byte[] msg = message.GetBytes();
        message.Crc = Checksum.CalculateCrc(msg, msg.Length - CrcSize);
        ByteConverter.WriteCrc(msg, msg.Length - CrcSize, message.Crc);
        _channel.Publish(_macAddress, ProtocolEnums.ChannelType.FOTA, msg);
    }

    /// <summary>
    /// To construct the get packet status message and send it to the hardware.
    /// </summary>
    /// <param name="startPacket">The start packet.</param>
    /// <param name="numberOfPacket">The number of packet.</param>
    /// <param name="header">The frame header.</param>
    /// <param name="mode">if set to <c>true</c> [mode].</param>
    public void SendRangeRequest(uint startPacket, uint numberOfPacket, FrameHeader header, bool mode)
    {
        uint msxv = (uint)(mode ? 1 : 0);
        FotaRangeRequest status = new FotaRangeRequest(startPacket, numberOfPacket, msxv, header);

        // The 0u CRC is a placeholder, because SendPacket computes and writes the real CRC.
        FotaPacket message = new FotaPacket((ushort)0, FotaTypes.FotaMessage.GET_PACKET_STATUS, status, 0u);

        SendPacket(message);
    }

    /// <summary>
    /// To Get Packet Status for a record.
    /// </summary>
    /// <param name="record">The record.</param>
    /// <param name="startPacket">The start packet.</param>
    /// <param name="enableMsxv">The enable MSXV.</param>
    public void SendRangeRequestFor(IRecordInfo record, uint startPacket, bool enableMsxv)
    {
        SendRangeRequest(startPacket, record.PacketCount, record.Header, enableMsxv);
    }

    /// <summary>
    /// To send a chunk of the file.
    /// </summary>
    /// <param name="length">The length.</param>
    /// <param name="offset">The offset.</param>
    /// <param name="packetNumber">The packet number.</param>
    /// <param name="packetCount">The packet count.</param>
    /// <param name="header">The frame header.</param>
    /// <param name="startPacket">The start packet.</param>
    /// <param name="endPacket">The end packet.</param>
    public void SendWriteChunk(uint length, uint offset, uint packetNumber, uint packetCount, FrameHeader header, uint startPacket, uint endPacket)
    {
        FotaWriteChunk msg = new FotaWriteChunk(packetNumber, packetCount, length, offset, startPacket, endPacket, header);
        FotaPacket message = new FotaPacket((ushort)0, FotaTypes.FotaMessage.SEND_PACKET, msg, 0u);
        SendPacket(message);

        // Waits 100 ms after each chunk, which sets the pace of chunk sends.
        Thread.Sleep(100);
    }

    /// <summary>
    /// To send a chunk of the file for a record.
    /// </summary>
    /// <param name="record">The record.</param>
    /// <param name="packetNumber">The packet number.</param>
    /// <param name="startPacket">The start packet.</param>
    /// <param name="endPacket">The end packet.</param>
    public void SendWriteChunkFor(IRecordInfo record, uint packetNumber, uint startPacket, uint endPacket)
    {
        SendWriteChunk(record.Length, record.Offset, packetNumber, record.PacketCount, record.Header, startPacket, endPacket);
    }

    /// <summary>
    /// To send a checksum request.
    /// </summary>
    /// <param name="checksum">The checksum.</param>
    public void SendChecksumRequest(uint checksum)
    {
        FotaChecksumRequest request = new FotaChecksumRequest(checksum);
        FotaPacket message = new FotaPacket((ushort)0, FotaTypes.FotaMessage.CRC_CHECK, request, 0u);
        SendPacket(message);
    }

    /// <summary>
    /// To send a data block.
    /// </summary>
    /// <param name="index">The block index.</param>
    /// <param name="frame">The frame.</param>
    public void SendDataBlock(int index, Frame2 frame)
    {
        FotaDataBlock block = new FotaDataBlock((uint)index, frame);
        FotaPacket message = new FotaPacket((ushort)0, FotaTypes.FotaMessage.DATA_BLOCK, block, 0u);
        SendPacket(message);
    }

    /// <summary>
    /// To abort.
    /// </summary>
    public void SendAbort()
    {
        // ABORT and FINISH carry only a message type; SendPacket still adds length and CRC.
        FotaPacket message = new FotaPacket();
        message.MessageType = FotaTypes.FotaMessage.ABORT;
        SendPacket(message);
    }

    /// <summary>
    /// To finish.
    /// </summary>
    public void SendFinish()
    {
        FotaPacket message = new FotaPacket();
        message.MessageType = FotaTypes.FotaMessage.FINISH;
        SendPacket(message);
    }

    /// <summary>
    /// To set range.
    /// </summary>
    /// <param name="startAddress">The start address.</param>
    /// <param name="endAddress">The end address.</param>
    public void SendEraseRange(uint startAddress, uint endAddress)
    {
        // A start equal to the end is allowed; only a reversed range throws.
        if (startAddress > endAddress)
        {
            throw new Exception(StringTable.Resolve(1150));
        }
        FotaEraseRange range = new FotaEraseRange(startAddress, endAddress);
        FotaPacket message = new FotaPacket((ushort)0, FotaTypes.FotaMessage.SET_RANGE, range, 0u);

        SendPacket(message);
    }
}
