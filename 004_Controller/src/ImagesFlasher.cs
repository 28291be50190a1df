/*
 * Defines the image formats a loader can build from an entry address, a vector table chunk and the
 * remaining chunks, plus a chain that tries several formats in turn. Each image class checks its
 * vector table size and address bounds in its constructor and throws on a mismatch. Its loader
 * turns any exception into a failed Result carrying the exception message. CompositeImageLoader
 * threads one Result through its loaders with ResultFactory.BindError, and DefaultImageLoader
 * fixes the order as raw, legacy, then vector table. The resulting image exposes the StartAddress,
 * EndAddress, VectorTable, Sections and Format values that ComputeChecksum and GetHardwareType
 * read.
 */
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// This class tries to create a firmware image from the input sections using the available
/// loader classes.
/// </summary>
public class CompositeImageLoader : IImageLoader
{
    /// <summary>
    /// The array is stored as given, and its order is the order in which loaders are tried.
    /// </summary>
    private readonly IEnumerable<IImageLoader> loaders;

    public CompositeImageLoader(params IImageLoader[] incomingLoaders)
    {
        loaders = incomingLoaders;
    }

    /// <summary>
    /// This method iterates over the available loader classes until it
    /// finds one that can successfully create an image from the
    /// provided vector table and sections.
    /// </summary>
    /// <param name="entryAddress">The entry address of the image</param>
    /// <param name="vectorTable">The vector table of the image</param>
    /// <param name="sections">The remaining sections of the image</param>
    /// <returns>A combined image</returns>
    public Result<FirmwareImage, string> Load(uint entryAddress, ImageChunk vectorTable, IEnumerable<ImageChunk> sections)
    {
        // With no loaders, Aggregate returns this seed failure unchanged.
        Result<FirmwareImage, string> returnValue = ResultFactory.Failure<FirmwareImage, string>("No images to try!");
        // Each step hands the accumulated result to BindError with a function that ignores the
        // earlier error and calls the next loader. Every loader receives the same entry address,
        // vector table and sections.
        var output = loaders.Aggregate(returnValue, (current, loader) => ResultFactory.BindError<FirmwareImage, string, string>(current, ignore => loader.Load(entryAddress, vectorTable, sections)));

        return output;
    }
}

/// <summary>
/// A generic loader that tries various options to load an image.
/// </summary>
public class DefaultImageLoader : CompositeImageLoader
{
    /// <summary>
    /// Raw is tried first, so an image that fits the fixed 0x44C0..0x1B800 range is built as a
    /// RawImage even if it would also satisfy the legacy or vector-table rules.
    /// </summary>
    public DefaultImageLoader() : base(new IImageLoader[]
        {
            new RawImageLoader(),
            new LegacyImageLoader(),
            new VectorTableLoader()
        })
    {
    }
}

/// <summary>
/// This class represents an image whose vector table carries a trailer
/// that is placed into memory as a section of its own.
/// </summary>
public class VectorTableImage : FirmwareImage
{
    /// <summary>
    /// 0x30DC is 0x30C0 + 28 (0x1C), the address just past the trailer section. Incoming sections
    /// therefore cannot start inside the trailer.
    /// </summary>
    private const uint minAddress = 0x30DC;
    private const uint maxAddress = 0x23000;

    private readonly uint startAddress;
    private readonly uint endAddress;
    private readonly uint entryAddress;
    private readonly ImageKey vectorTable;
    private readonly IEnumerable<ImageChunk> sections;

    private readonly static Func<ImageChunk, uint> sortFunc = ii => ii.Address;

    public VectorTableImage(uint incomingEntryAddress, ImageChunk incomingVectorTable, IEnumerable<ImageChunk> incomingSections)
    {
        entryAddress = incomingEntryAddress;

        // This checks Data.Length for exactly 220 bytes, which is stricter than the assembler's
        // upper limit of 220.
        if (incomingVectorTable.Data.Length != 220)
        {
            throw new ArgumentException("Invalid vector table size: " + incomingVectorTable.Data.Length);
        }

        // Only the first 192 bytes become the vector table key, so ComputeChecksum hashes those
        // 192 bytes.
        vectorTable = new ImageKey(incomingVectorTable.Data.Take(192).ToArray());

        byte[] trailerData = new byte[28];
        Array.Copy(incomingVectorTable.Data, 192, trailerData, 0, trailerData.Length);
        // The remaining 28 bytes (192..219) become a section placed at 0x30C0.
        var trailer = new ImageChunk(0x30C0u, (ushort)trailerData.Length, trailerData);

        // The trailer is sorted in with the incoming sections. Because those must start at or
        // above 0x30DC, the trailer is always first, and StartAddress is 0x30C0.
        sections = Enumerable.Repeat(trailer, 1).Concat(incomingSections).OrderBy(sortFunc).ToList();
        startAddress = trailer.Address;

        // Min throws when there are no incoming sections, and VectorTableLoader turns that into a
        // failed Result.
        uint lowestAddress = incomingSections.Min(sortFunc);
        var last = sections.Last();
        endAddress = last.Address + last.Length;

        if (lowestAddress < minAddress)
        {
            throw new ArgumentException("Start address out of range: " + startAddress);
        }

        // The exclusive end of the last section must be below 0x23000.
        if (endAddress >= maxAddress)
        {
            throw new ArgumentException("End address out of range: " + endAddress);
        }
    }

    public uint Version
    {
        get { return 1u; }
    }

    public ImageKey VectorTable
    {
        get { return vectorTable; }
    }

    public uint StartAddress
    {
        get { return startAddress; }
    }

    public uint EndAddress
    {
        get { return endAddress; }
    }

    public uint EntryAddress
    {
        get { return entryAddress; }
    }

    public ProtocolEnums.ImageFormat Format
    {
        get { return ProtocolEnums.ImageFormat.VectorTable; }
    }

    public IEnumerable<ImageChunk> Sections
    {
        get { return sections; }
    }
}

public class VectorTableLoader : IImageLoader
{
    public Result<FirmwareImage, string> Load(uint entryAddress, ImageChunk vectorTable, IEnumerable<ImageChunk> sections)
    {
        try
        {
            // Any exception from the constructor, including size and range checks, becomes a
            // failure, so a CompositeImageLoader can move on to its next loader.
            var image = new VectorTableImage(entryAddress, vectorTable, sections);
            return ResultFactory.Success<VectorTableImage, string>(image);
        }
        catch (Exception e)
        {
            return ResultFactory.Failure<FirmwareImage, string>(e.Message);
        }
    }
}

/// <summary>
/// This class represents an image that must fit into a fixed address range.
/// </summary>
public class RawImage : FirmwareImage
{
    private readonly uint entryAddress;
    private readonly ImageKey vectorTable;
    private readonly IEnumerable<ImageChunk> sections;

    private readonly static Func<ImageChunk, uint> sortFunc = ii => ii.Address;

    public RawImage(uint incomingEntryAddress, ImageChunk incomingVectorTable, IEnumerable<ImageChunk> incomingSections)
    {
        entryAddress = incomingEntryAddress;
        // No size check is made here, so any vector table the assembler accepts is taken as is.
        vectorTable = new ImageKey(incomingVectorTable.Data);
        sections = incomingSections.OrderBy(sortFunc).ToList();

        // An empty section list makes First throw, which RawImageLoader reports as a failure.
        if (sections.First().Address < StartAddress)
        {
            throw new ArgumentException("Incompatible image", "start address");
        }

        var last = sections.Last();
        // The exclusive end of the last section must be below 0x1B800.
        if (last.Address + last.Length >= EndAddress)
        {
            throw new ArgumentException("Incompatible image", "end address");
        }
    }

    public uint Version
    {
        get { return 0u; }
    }

    public ImageKey VectorTable
    {
        get { return vectorTable; }
    }

    public uint StartAddress
    {
        // The bounds are constants, so ComputeChecksum always covers 0x44C0..0x1B800 for a
        // RawImage, filling both the leading and trailing gaps.
        get { return 0x44C0u; }
    }

    public uint EndAddress
    {
        get { return 0x1B800u; }
    }

    public uint EntryAddress
    {
        get { return entryAddress; }
    }

    public ProtocolEnums.ImageFormat Format
    {
        get { return ProtocolEnums.ImageFormat.Standard; }
    }

    public IEnumerable<ImageChunk> Sections
    {
        get { return sections; }
    }
}

public class RawImageLoader : IImageLoader
{
    public Result<FirmwareImage, string> Load(uint entryAddress, ImageChunk vectorTable, IEnumerable<ImageChunk> sections)
    {
        try
        {
            var image = new RawImage(entryAddress, vectorTable, sections);
            return ResultFactory.Success<RawImage, string>(image);
        }
        catch (Exception e)
        {
            return ResultFactory.Failure<FirmwareImage, string>(e.Message);
        }
    }
}

/// <summary>
/// This class represents an older style image with a plain vector table.
/// </summary>
public class LegacyImage : FirmwareImage
{
    private const uint minAddress = 0x28C0;
    private const uint maxAddress = 0x1B000;

    private readonly uint startAddress;
    private readonly uint endAddress;
    private readonly uint entryAddress;
    private readonly ImageKey vectorTable;
    private readonly IEnumerable<ImageChunk> sections;

    private readonly static Func<ImageChunk, uint> sortFunc = ii => ii.Address;

    public LegacyImage(uint incomingEntryAddress, ImageChunk incomingVectorTable, IEnumerable<ImageChunk> incomingSections)
    {
        entryAddress = incomingEntryAddress;

        // This checks the chunk's Length field for exactly 192, not the length of its Data array.
        if (incomingVectorTable.Length != 192)
        {
            throw new ArgumentException("Invalid vector table size");
        }

        vectorTable = new ImageKey(incomingVectorTable.Data);
        sections = incomingSections.OrderBy(sortFunc).ToList();
        // StartAddress is the first section's own address, so ComputeChecksum adds no leading fill
        // for a legacy image.
        startAddress = sections.First().Address;

        var last = sections.Last();
        endAddress = last.Address + last.Length;

        if (startAddress < minAddress)
        {
            throw new ArgumentException("Start address out of range: " + startAddress);
        }

        if (endAddress >= maxAddress)
        {
            throw new ArgumentException("End address out of range: " + endAddress);
        }
    }

    public uint Version
    {
        get { return 1u; }
    }

    public ImageKey VectorTable
    {
        get { return vectorTable; }
    }

    public uint StartAddress
    {
        get { return startAddress; }
    }

    public uint EndAddress
    {
        get { return endAddress; }
    }

    public uint EntryAddress
    {
        get { return entryAddress; }
    }

    public ProtocolEnums.ImageFormat Format
    {
        // The Format is Standard, as for RawImage, even though Version is 1.
        get { return ProtocolEnums.ImageFormat.Standard; }
    }

    public IEnumerable<ImageChunk> Sections
    {
        get { return sections; }
    }
}

internal class LegacyImageLoader : IImageLoader
{
    public Result<FirmwareImage, string> Load(uint entryAddress, ImageChunk vectorTable, IEnumerable<ImageChunk> sections)
    {
        try
        {
            var image = new LegacyImage(entryAddress, vectorTable, sections);
            return ResultFactory.Success<LegacyImage, string>(image);
        }
        catch (Exception e)
        {
            return ResultFactory.Failure<FirmwareImage, string>(e.Message);
        }
    }
}
