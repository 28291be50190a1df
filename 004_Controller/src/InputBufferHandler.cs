/*
 * Assembles a 550-byte input buffer from up to 11 indexed parts of 50 bytes each. Parts are kept
 * as they arrive. Once the distinct part count reaches the current part's PartCount, each index
 * from zero up is copied into its slot and success is reported.
 */
using Oblania.Controller.Request;
using Oblania.Controller.Response;
using Oblania.Types;
using System.Collections.Generic;

public class InputBufferHandler : GenericMultiPartResponseHandler
{
    private const int MaxParts = 11;

    private const int PartSize = 50;

    private int receivedCount;

    public List<InputBufferPart> parts = new List<InputBufferPart>();

    /// <summary>
    /// Sized as MaxParts times PartSize: 11 × 50 = 550 bytes.
    /// </summary>
    public byte[] buffer = new byte[550];

    public InputBufferHandler()
    {
        receivedCount = 0;
    }

    internal override void HandleResponse(MessageHeader header, InputBufferPart response)
    {
        // A repeated part index does not count again, so it cannot end the wait early.
        if (!parts.Exists(p => p.PartIndex == response.PartIndex))
            receivedCount++;
        parts.Add(response);
        Diagnostics2.Logger.InfoFormat("QueryDMXInputBufferResponse: received query #" + response.PartIndex);
        if (receivedCount >= response.PartCount)
        {
            // A PartCount above 11 would copy past the end of the 550-byte buffer, so it is
            // reported as an error.
            if (response.PartCount > MaxParts)
            {
                MarkError();
                return;
            }
            for (byte b = 0; b < response.PartCount; b++)
            {
                int srcOffset;
                foreach (InputBufferPart v in parts)
                {
                    if (v.PartIndex == b)
                    {
                        // Part 3 lands at offset 150 and fills bytes 150 to 199. An index with no
                        // stored part leaves its slot unchanged, and for a repeated index the
                        // first stored copy wins.
                        srcOffset = PartSize * v.PartIndex;
                        System.Buffer.BlockCopy(v.Payload, 0, buffer, srcOffset, PartSize);
                        break;
                    }
                }
            }
            MarkResponseReceived(SuccessStatus);
        }
    }
}
