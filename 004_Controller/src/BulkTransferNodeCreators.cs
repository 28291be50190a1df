/*
 * Turns collected address-tagged frames into a firmware image record. ImageBuilder gathers frames
 * and a block length. Finish then sorts the frames, takes the address-0 frame as the header part
 * and hands it, with the other frames, to an ITableQuery. CompositeLoader offers that same input
 * to several loaders in order. DefaultLoader fixes that order as bootloader, application, signed
 * firmware. AddDataChunks feeds a raw byte range into a builder as frames of at most 1024 bytes.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class CompositeLoader : ITableQuery
{
    private readonly IEnumerable<ITableQuery> creators;

    public CompositeLoader(params ITableQuery[] creators)
    {
        this.creators = creators;
    }

    public Outcome<IRecordInfo, string> Create(uint blockLengthBytes, Frame2 imagePart, IEnumerable<Frame2> imageParts)
    {
        // The chain starts from an error result, so an empty creator list returns that error. Each
        // step passes the running result to OrElse with a fallback that ignores the earlier error
        // and calls the next creator with the same arguments.
        return
            this.creators.Aggregate(
                ResultHelpers.NotOk<IRecordInfo, string>(StringTable.Resolve(23548)),
                (result1, nodeBuilder) =>
                    ResultHelpers.OrElse<IRecordInfo, string, string>(
                        result1,
                        _ => nodeBuilder.Create(blockLengthBytes, imagePart, imageParts)));
    }
}

public class DefaultLoader : CompositeLoader
{
    public DefaultLoader()
        : base(new BootloaderLoader(), new ApplicationLoader(), new SignedFirmwareLoader())
    {
    }
}

public class ImageBuilder : IImageBuilder
{
    private readonly List<Frame2> mutableImageParts;
    private uint blockLengthBytes;
    private readonly ITableQuery creator;

    public ImageBuilder(ITableQuery creator)
    {
        this.mutableImageParts = new List<Frame2>();
        this.blockLengthBytes = 0;
        this.creator = creator;
    }

    public void Seek(uint blockLengthBytes_)
    {
        this.blockLengthBytes = blockLengthBytes_;
    }

    public void WriteFrame(Frame2 imagePart)
    {
        this.mutableImageParts.Add(imagePart);
    }

    public Outcome<IRecordInfo, string> Finish()
    {
        // Zero means Seek was never called or was given 0, and it is rejected before any frame is
        // looked at.
        if (this.blockLengthBytes == 0)
        {
            return ResultHelpers.NotOk<IRecordInfo, string>(StringTable.Resolve(25775));
        }

        var sorted = this.mutableImageParts.OrderBy(part => part.CurrentAddress).ToList();
        if (sorted.Count == 0)
        {
            return ResultHelpers.NotOk<IRecordInfo, string>(StringTable.Resolve(25782));
        }

        Frame2 first = sorted[0];
        // The header frame must sit at address 0 and hold at most 220 bytes; each loader then
        // checks its exact size.
        if (first.CurrentAddress != 0 || first.DataLength > 220)
        {
            return ResultHelpers.NotOk<IRecordInfo, string>(StringTable.Resolve(25740));
        }

        var rest = sorted.Skip(1);
        return creator.Create(this.blockLengthBytes, first, rest);
    }
}

public static class ImageBuilderExtensions
{
    public static void AddDataChunks(this IImageBuilder self, uint address, byte[] data, int offset, uint length)
    {
        for (uint position = 0; position < length; position += 1024)
        {
            uint remaining = length - position;
            // Example: length 2500 gives frames of 1024, 1024 and 452 bytes at address,
            // address+1024 and address+2048; length 0 writes no frame.
            ushort chunkLength = (ushort)(remaining > 1024 ? 1024 : remaining);
            byte[] chunk = new byte[chunkLength];
            Array.Copy(data, offset + position, chunk, 0L, (long)chunkLength);
            uint chunkAddress = address + position;
            self.WriteFrame(new Frame2(chunkAddress, chunkLength, chunk));
        }
    }
}
