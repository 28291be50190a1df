/*
 * Rebuilds one content item from parts that can arrive in any order, copying each part's bytes
 * into one buffer at that part's offset. Once the expected number of parts has been accepted, the
 * buffer becomes a ContentBlock. Byte 0 of the buffer holds the content type, so every payload
 * byte sits one index after its offset. GetContent returns that block, or a placeholder that holds
 * only an end instruction when no block was built.
 */
using Oblania.Controller.Response;
using Oblania.Generated;
// The empty content: 010's show instruction list, its header's no-destination payload (IntCountPayload,
// as Message4 reads it for that type), and the end instruction's command (IntRecord2, the record
// ShowInstruction reads for a type it does not list).
using ContentFilter = ShowInstructionList;
using DeviceEndpoint = IntCountPayload;
using DeviceCommandPayload = IntRecord2;


/// <summary>
/// This object holds the result of reading a device file.
/// </summary>
public class ContentDataHandler : GenericMultiPartResponseHandler
{
    private byte[] myImage;
    private int numReceived;
    private ContentBlock imageFile;

    public ContentDataHandler()
    {
        numReceived = 0;
        imageFile = null;
    }

    /// <summary>
    /// Images are sent out as the smallest possible messages. Reorder based on the position 
    /// in the request. For simplicity here we assume all have come in, so we allocate the
    /// size of the image based on the first packet.
    /// </summary>
    internal override void HandleResponse(MessageHeader header, ContentDataPart response)
    {
        if (numReceived == 0)
        {
            // Returning here, before numReceived is counted, leaves the buffer unallocated, so the
            // next part that arrives is treated as the first part again.
            if ((long)response.totalLength < 0)
            {
                Diagnostics2.Logger.LogInfo("ContentData: Dropping part with invalid total length " + response.totalLength);
                return;
            }
            // The buffer is sized from the first accepted part only, with one extra byte for the
            // type. For example, a totalLength of 100 gives 101 bytes, with the payload at indexes
            // 1 to 100.
            myImage = new byte[response.totalLength + 1];
        }

        long partStart = response.offset;
        long partLength = response.chunkLength;
        // Parts that would not fit inside the payload area are dropped and not counted. With a
        // 101-byte buffer, offset 90 and length 10 end at 100 and pass, but length 11 is rejected.
        if (myImage == null || response.nextChunk == null ||
            partStart < 0 || partLength < 0 ||
            partLength > response.nextChunk.Length ||
            partStart + partLength > myImage.Length - 1)
        {
            Diagnostics2.Logger.LogInfo("ContentData: Dropping part with offset " + response.offset + " and length " + response.chunkLength + " outside the image.");
            return;
        }

        int srcOffset = 0;
        for (int i = response.offset; i < response.offset + response.chunkLength; ++ i)
        {
            myImage[i + 1] = response.nextChunk[srcOffset++];
        }
        numReceived++;

        // Completion depends only on the count of accepted parts reaching totalChunks.
        if (numReceived >= response.totalChunks)
        {
            // For NOT_AN_IMAGE no block is built, so GetContent falls back to the placeholder, yet
            // the request is still marked successful.
            if (response.sourceType != ProtocolEnums.ContentType.NOT_AN_IMAGE)
            {
                myImage[0] = (byte)response.sourceType;
                imageFile = ContentBlock.fromBytes(myImage);
            }
            MarkResponseReceived(SuccessStatus);
        }
    }

    public ContentBlock GetContent()
    {
        if (imageFile != null) 
        {
            return imageFile;
        }

        var emptyFile = new ContentBlock(ProtocolEnums.ContentType.NOT_AN_IMAGE, 
                            new ContentFilter(
                                new Message4(ProtocolEnums.MessageType.IMGBLOCK_TYPE_INSTR, new DeviceEndpoint()),
                                1,
                                new ShowInstruction[]
                                {
                                    new ShowInstruction(ProtocolEnums.ShowInstructionType.SHOW_END_END,
                                        new DeviceCommandPayload())
                                }));

        return emptyFile;
    }
}
