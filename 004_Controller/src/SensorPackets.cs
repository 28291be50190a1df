using System;
using System.Collections.Generic;
// OblaniaStatus is the handler base, whose statuses these handlers read (OblaniaStatus.Success).
using OblaniaStatus = DeviceReplyHandler;

/// <summary>
/// Joins up to 11 image packets of 50 bytes each into one 550-byte image, placing each packet by
/// its index. It reports success once as many packets have arrived as the device says there are.
/// </summary>
public class ImageChunkAssembler : ChainedResponseHandler
{
    /// <summary>
    /// Number of packets that make up the image
    /// </summary>
    const int ChunkCount = 11;

    /// <summary>
    /// Bytes of data returned by the firmware in one packet
    /// </summary>
    const int ChunkLength = 50;

    /// <summary>
    /// Number of packets received so far
    /// </summary>
    int packetCount;

    /// <summary>
    /// Raw packets received
    /// </summary>
    public List<ImageChunkResponse> Chunks = new List<ImageChunkResponse>();

    /// <summary>
    /// Sized for the largest image the assembler accepts: 11 packets of 50 bytes give 550 bytes.
    /// Packet i fills bytes 50*i to 50*i+49.
    /// </summary>
    public byte[] Image = new byte[ChunkCount * ChunkLength];

    public ImageChunkAssembler()
    {
        packetCount = 0;
    }

    /// <summary>
    /// Handle fragmented packets of the image
    /// </summary>
    /// <param name="header"></param>
    /// <param name="response"></param>
    internal override void HandleResponse(ResponseHeader header, ImageChunkResponse response)
    {
        // A repeated index does not count again, so it cannot end the wait early.
        if (!Chunks.Exists(c => c.Index == response.Index))
            ++packetCount;
        Chunks.Add(response);
        Logger.Instance.Write("### postcalibstatuspacket: " + response.Index, new object[0]);

        if (packetCount >= response.NumPackets)
        {
            // A packet count above ChunkCount would write past the end of Image. The check is made
            // only when the reply is complete, so a wrong count fails the whole image.
            if (response.NumPackets > ChunkCount)
            {
                MarkStatusFailed();
                return;
            }

            // The loop counter is a byte. NumPackets has already been checked against ChunkCount,
            // so the counter cannot wrap.
            for (byte i = 0; i < response.NumPackets; i++)
            {
                foreach (ImageChunkResponse pkt in Chunks)
                {
                    if (pkt.Index == i)
                    {
                        // Data longer than 50 bytes is accepted, but only its first 50 bytes are
                        // copied. Data shorter than that would make BlockCopy throw, so the image
                        // fails instead.
                        if (pkt.Data == null || pkt.Data.Length < ChunkLength)
                        {
                            MarkStatusFailed();
                            return;
                        }

                        int dstIndex = ChunkLength * pkt.Index;

                        // Copy the packet data into the buffer
                        System.Buffer.BlockCopy(pkt.Data, 0, Image, dstIndex, ChunkLength);

                        // Only the first packet with a given index is used, and later duplicates
                        // are ignored.
                        break;
                    }
                }
            }

            // We have obtained all of the responses, flag them
            UpdateStatus(OblaniaStatus.Success);
        }
    }
}

/// <summary>
/// Joins up to 21 record packets of 25 entries each into 525 entries, placing each packet by its
/// index. It fails if any index below the packet count is absent.
/// </summary>
public class RecordChunkAssembler : ChainedResponseHandler
{
    /// <summary>
    /// Number of packets that make up the records
    /// </summary>
    const int ChunkCount = 21;

    /// <summary>
    /// Records returned by the firmware in one packet
    /// </summary>
    const int ChunkLength = 25;

    /// <summary>
    /// Number of packets received so far
    /// </summary>
    int packetCount;

    /// <summary>
    /// Raw packets received
    /// </summary>
    public List<RecordChunkResponse> Records = new List<RecordChunkResponse>();

    /// <summary>
    /// Assembled record data
    /// </summary>
    public RecordEntry3[] Data = new RecordEntry3[ChunkCount * ChunkLength];

    public RecordChunkAssembler()
    {
        packetCount = 0;
    }

    /// <summary>
    /// Handle fragmented packets of the records
    /// </summary>
    /// <param name="header"></param>
    /// <param name="response"></param>
    protected override void HandleResponse(ResponseHeader header, RecordChunkResponse response)
    {
        if (!Records.Exists(r => r.Index == response.Index))
            ++packetCount;
        Records.Add(response);
        Logger.Instance.Write("### calibstatuspacket: " + response.Index, new object[0]);

        // Repeated indices do not count toward the total here either; an index that never arrived
        // is found below and fails the whole block.
        if (packetCount >= response.NumPackets)
        {
            if (response.NumPackets > ChunkCount)
            {
                MarkStatusFailed();
                return;
            }

            // With at most 21 packets, the byte counter cannot wrap.
            for (byte i = 0; i < response.NumPackets; i++)
            {
                // FindIndex returns the first match, so the earliest packet for an index wins over
                // any repeat.
                int found = Records.FindIndex(r => r.Index == i);
                if (found < 0)
                {
                    MarkStatusFailed();
                    return;
                }

                RecordChunkResponse pkt = Records[found];
                if (pkt.Entries == null || pkt.Entries.Length < ChunkLength)
                {
                    MarkStatusFailed();
                    return;
                }
                // Packet i fills entries 25*i to 25*i+24. For example, index 3 fills entries 75 to
                // 99.
                int dstIndex = ChunkLength * pkt.Index;

                // Copy the packet data into the buffer
                for (int j = 0; j < ChunkLength; j++)
                {
                    Data[j + dstIndex] = pkt.Entries[j];
                }
            }

            // We have obtained all of the responses, flag them
            UpdateStatus(OblaniaStatus.Success);
        }
    }
}

public class ResponseRecorder : ResponseHandler
{
    /// <summary>
    /// Last status report received
    /// </summary>
    public StatusReport2 LastResponse { get; private set; }

    /// <summary>
    /// Save the status report
    /// </summary>
    /// <param name="header"></param>
    /// <param name="response"></param>
    protected override void HandleResponse(ResponseHeader header, StatusReport2 response)
    {
        LastResponse = response;
        UpdateStatus(OblaniaStatus.Success);
    }
}

public class StatusResponseHandler4 : ResponseHandler
{
    /// <summary>
    /// Status response
    /// </summary>
    public StatusData2 StatusResponse { get; private set; }

    /// <summary>
    /// Initialize the status response
    /// </summary>
    public StatusResponseHandler4()
    {
        StatusResponse = new StatusData2();
    }

    /// <summary>
    /// Receive status packet
    /// </summary>
    /// <param name="header"></param>
    /// <param name="response"></param>
    internal override void HandleResponse(ResponseHeader header, StatusData2 response)
    {
        StatusResponse = response;
        UpdateStatus(OblaniaStatus.Success);
    }
}
