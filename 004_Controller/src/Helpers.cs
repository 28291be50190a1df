/*
 * Builds firmware images from address-tagged chunks and provides helpers for working with them.
 * Each Load* extension passes IImageParser.Parse a fresh ImageAssembler. The assembler collects
 * chunks through AddSection, which AddSectionChunks feeds in pieces of up to 1024 bytes. Build
 * then separates the vector table chunk at address 0 and hands it, with the remaining chunks, to
 * the chosen IImageLoader. ComputeChecksum later hashes a built image as one span from
 * StartAddress to EndAddress. XmlImageHelper is separate and re-serializes XML text as UTF-8
 * bytes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;

public static class ImageExtensions
{
    /// <summary>
    /// This method calculates the crc32 value for the raw bytes of an image,
    /// filling the gaps between its sections with 0xFF
    /// </summary>
    public static uint ComputeChecksum(this FirmwareImage image)
    {
        // The CRC starts from the vector table bytes, which lie outside the
        // StartAddress..EndAddress span. The sections are then hashed in address order. For
        // example, with StartAddress 0x44C0 and a first section at 0x4500, 0x40 (64) fill bytes
        // are hashed before that section.
        uint nextAddress = image.StartAddress;
        uint crc = Crc32.Compute(image.VectorTable.Bytes);
        var ordered = image.Sections.OrderBy(ii => ii.Address);

        foreach (var o in ordered)
        {
            if (nextAddress != o.Address)
            {
                var diff = CreateFill(o.Address - nextAddress);
                crc = Crc32.Update(diff, crc);
            }

            // Only the first Length bytes of the section's Data are hashed. The next expected
            // address is then the end of that section.
            crc = Crc32.UpdateRange(o.Data, crc, o.Length);
            nextAddress = o.Address + o.Length;
        }

        // Trailing fill pads up to EndAddress. For a RawImage, EndAddress is fixed at 0x1B800, so
        // a last section ending at 0x1B000 adds 0x800 (2048) fill bytes.
        if (nextAddress != image.EndAddress)
        {
            var diff = CreateFill(image.EndAddress - nextAddress);
            crc = Crc32.Update(diff, crc);
        }

        return crc;
    }

    private static byte[] CreateFill(uint length)
    {
        // Returns a buffer of length bytes, each set to 0xFF, which is the value used for gaps in
        // the checksum.
        return Enumerable.Repeat((byte)0xff, (int)length).ToArray();
    }

    public static ProtocolEnums.HardwareType GetHardwareType(this FirmwareImage image)
    {
        // Every format, including the default branch, maps to HARDWARE_TYPE_PH1.
        switch (image.Format)
        {
            case ProtocolEnums.ImageFormat.Standard:
                return ProtocolEnums.HardwareType.HARDWARE_TYPE_PH1;
            case ProtocolEnums.ImageFormat.VectorTable:
                return ProtocolEnums.HardwareType.HARDWARE_TYPE_PH1;
            default:
                return ProtocolEnums.HardwareType.HARDWARE_TYPE_PH1;
        }
    }
}

/// <summary>
/// This class collects the sections of a program and hands them to a loader
/// once the whole program has been read.
/// </summary>
public class ImageAssembler : ISectionSink
{
    /// <summary>
    /// Chunks are kept in the order they arrive; sorting happens only in Build.
    /// </summary>
    private readonly List<ImageChunk> sections;
    /// <summary>
    /// Zero means no entry address has been set, so Build rejects an entry address of 0.
    /// </summary>
    private uint entryAddress;
    private readonly IImageLoader loader;

    private readonly static Func<ImageChunk, uint> sortFunc = ii => ii.Address;

    public ImageAssembler(IImageLoader incomingLoader)
    {
        sections = new List<ImageChunk>();
        entryAddress = 0u;
        loader = incomingLoader;
    }

    public void SetEntryAddress(uint incomingEntryAddress)
    {
        entryAddress = incomingEntryAddress;
    }

    public void AddSection(ImageChunk section)
    {
        sections.Add(section);
    }

    public Result<FirmwareImage, string> Build()
    {
        if (entryAddress == 0u)
        {
            return ResultFactory.Failure<FirmwareImage, string>("Program Entry Not Found!");
        }

        // After sorting by ascending address, the lowest chunk is the only vector table candidate.
        var ordered = sections.OrderBy(sortFunc).ToList();
        if (ordered.Count == 0)
        {
            return ResultFactory.Failure<FirmwareImage, string>("No Image!");
        }

        var vectorTable = ordered[0];
        // The vector table must sit at address 0 and be at most 220 bytes. VectorTableImage
        // requires exactly 220 bytes and LegacyImage exactly 192, while RawImage accepts any
        // length.
        if (vectorTable.Address != 0u || vectorTable.Length > 220)
        {
            return ResultFactory.Failure<FirmwareImage, string>("No Vector Table!");
        }

        // The rest is a lazy view over the sorted list. Each loader tried by a
        // CompositeImageLoader re-enumerates it and sees the same ordered chunks.
        var remaining = ordered.Skip(1);
        return loader.Load(entryAddress, vectorTable, remaining);
    }
}

public static class SectionExtensions
{
    /// <summary>
    /// This method splits a block of data into sections of at most 1024 bytes.
    /// </summary>
    public static void AddSectionChunks(this ISectionSink sink, uint address, byte[] data, int offset, uint length)
    {
        // For example, a length of 2500 yields chunks of 1024, 1024 and 452 bytes at address,
        // address+1024 and address+2048. A length of 0 adds nothing.
        for (uint position = 0u; position < length; position += 1024u)
        {
            uint remaining = length - position;
            ushort chunkLength = (ushort)(remaining > 1024u ? 1024u : remaining);
            byte[] chunk = new byte[chunkLength];
            // The source index is offset+position, so data is read from offset onward, while chunk
            // addresses count from address.
            Array.Copy(data, offset + position, chunk, 0L, chunkLength);
            uint chunkAddress = address + position;
            sink.AddSection(new ImageChunk(chunkAddress, chunkLength, chunk));
        }
    }
}

public static class ImageLoadExtensions
{
    public static Result<FirmwareImage, string> LoadRaw(this IImageParser parser, byte[] data)
    {
        return parser.Parse(data, new ImageAssembler(new RawImageLoader()));
    }

    public static Result<FirmwareImage, string> LoadRawFile(this IImageParser parser, string path)
    {
        return LoadRaw(parser, File.ReadAllBytes(path));
    }

    public static Result<FirmwareImage, string> LoadLegacy(this IImageParser parser, byte[] data)
    {
        return parser.Parse(data, new ImageAssembler(new LegacyImageLoader()));
    }

    public static Result<FirmwareImage, string> LoadLegacyFile(this IImageParser parser, string path)
    {
        return LoadLegacy(parser, File.ReadAllBytes(path));
    }

    public static Result<FirmwareImage, string> LoadDefault(this IImageParser parser, byte[] data)
    {
        return parser.Parse(data, new ImageAssembler(new DefaultImageLoader()));
    }

    public static Result<FirmwareImage, string> LoadDefaultFile(this IImageParser parser, string path)
    {
        return LoadDefault(parser, File.ReadAllBytes(path));
    }

    public static Result<FirmwareImage, string> LoadWithOptions(this IImageParser parser, byte[] data, uint version)
    {
        // Version 1 or higher tries the legacy layout first and then the vector-table layout.
        // Version 0 accepts only the fixed-range raw layout.
        if (version >= 1u)
        {
            var loaders = new IImageLoader[]
            {
                new LegacyImageLoader(),
                new VectorTableLoader()
            };
            return parser.Parse(data, new ImageAssembler(new CompositeImageLoader(loaders)));
        }

        return LoadRaw(parser, data);
    }

    public static Result<FirmwareImage, string> LoadWithOptionsFile(this IImageParser parser, string path, uint version)
    {
        return LoadWithOptions(parser, File.ReadAllBytes(path), version);
    }
}

internal class XmlImageHelper
{
    /// <summary>
    /// This method parses an XML document and returns it as UTF-8 bytes.
    /// </summary>
    public static bool ConvertXmlToBytes(string xml, out byte[] bytes)
    {
        // On any failure, the caller gets false and an empty array rather than null.
        bytes = new byte[0];
        XmlDocument document;
        try
        {
            document = new XmlDocument();
            // With no resolver set, LoadXml does not fetch external resources that the document
            // references.
            document.XmlResolver = null;
            document.LoadXml(xml);
        }
        catch (XmlException)
        {
            return false;
        }
        catch
        {
            // Any other exception from creating or loading the document is also reported as false.
            return false;
        }

        Encoding encoding = Encoding.UTF8;
        // The bytes come from the re-serialized document, so their formatting may differ from the
        // input string.
        bytes = encoding.GetBytes(document.OuterXml);
        return true;
    }
}
