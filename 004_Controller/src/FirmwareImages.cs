/*
 * Three image types check a header part plus address-tagged frames and expose them as IRecordInfo.
 * Each sorts the frames by address and throws ArgumentException when they fall outside an address
 * window; the loaders turn those exceptions into failures. The bootloader window is constant. The
 * application image takes its start from its lowest frame. The signed image splits its header part
 * into a 192-byte header and a 28-byte signature, which becomes a frame of its own and sets the
 * start.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class SignedFirmwareImage : IRecordInfo
{
    private readonly uint imageBegin;
    private readonly uint imageEnd;
    private readonly uint blockLengthBytes;
    private readonly FrameHeader header;
    private readonly IEnumerable<Frame2> imageParts;

    public SignedFirmwareImage(uint blockLengthBytes, Frame2 imagePart, IEnumerable<Frame2> imageParts)
    {
        this.blockLengthBytes = blockLengthBytes;
        // The header part must carry exactly 220 bytes: 192 header bytes followed by 28 signature
        // bytes.
        if (imagePart.Data.Length != 220)
        {
            throw new ArgumentException(StringTable.Resolve(23490) + imagePart.Data.Length);
        }

        this.header = new FrameHeader(imagePart.Data.Take(192).ToArray());
        var signature = new byte[28];
        Array.Copy(imagePart.Data, 192L, signature, 0L, (long)signature.Length);
        // The signature frame covers 12480 to 12507, and 12480 is the start that Length reports.
        var signaturePart = new Frame2(12480u, (ushort)signature.Length, signature);
        var allParts = Enumerable.Repeat(signaturePart, 1).Concat(imageParts);
        this.imageParts = allParts.OrderBy(part => part.CurrentAddress).ToList();
        this.imageBegin = signaturePart.CurrentAddress;
        // This covers only the caller's frames. An empty list makes Min throw, and the loader
        // reports that as a failure.
        uint lowestAddress = imageParts.Min(part => part.CurrentAddress);
        var last = this.imageParts.Last();
        this.imageEnd = last.CurrentAddress + last.DataLength;
        // Data frames must begin at or after 12508, the end of the signature frame (12480 + 28).
        if (lowestAddress < 12508u)
        {
            throw new ArgumentException(StringTable.Resolve(25646) + this.imageBegin);
        }

        // The last frame must end below 143360; ending exactly at 143360 is rejected.
        if (this.imageEnd >= 143360u)
        {
            throw new ArgumentException(StringTable.Resolve(25609) + this.imageEnd);
        }
    }

    public uint HeaderBegin
    {
        get { return 1; }
    }

    public FrameHeader Header
    {
        get { return this.header; }
    }

    public uint Length
    {
        get { return this.imageBegin; }
    }

    public uint ImageEnd
    {
        get { return this.imageEnd; }
    }

    public uint BlockLengthBytes
    {
        get { return this.blockLengthBytes; }
    }

    public ProtocolEnums.ImageInterface MessageInterface
    {
        get { return ProtocolEnums.ImageInterface.SATELLITE; }
    }

    public IEnumerable<Frame2> ImageParts
    {
        get { return this.imageParts; }
    }
}

public class BootloaderImage : IRecordInfo
{
    private readonly uint blockLengthBytes;
    private readonly FrameHeader header;
    private readonly IEnumerable<Frame2> imageParts;

    public BootloaderImage(uint blockLengthBytes, Frame2 imagePart, IEnumerable<Frame2> imageParts)
    {
        this.blockLengthBytes = blockLengthBytes;
        // The whole header part becomes the header, with no size check here.
        this.header = new FrameHeader(imagePart.Data);
        this.imageParts = imageParts.OrderBy(part => part.CurrentAddress).ToList();
        // Frames must start at or after the constant start 17600. First throws on an empty list,
        // which the loader reports as a failure.
        if (this.imageParts.First().CurrentAddress < this.Length)
        {
            throw new ArgumentException(StringTable.Resolve(25622), StringTable.Resolve(25723));
        }

        var last = this.imageParts.Last();
        // Example: a frame at 112000 with 640 bytes ends at 112640 and is rejected.
        if (last.CurrentAddress + last.DataLength >= this.ImageEnd)
        {
            throw new ArgumentException(StringTable.Resolve(25622), StringTable.Resolve(25717));
        }
    }

    public uint HeaderBegin
    {
        get { return 0; }
    }

    public FrameHeader Header
    {
        get { return this.header; }
    }

    public uint Length
    {
        get { return 17600; }
    }

    public uint ImageEnd
    {
        get { return 112640; }
    }

    public uint BlockLengthBytes
    {
        get { return this.blockLengthBytes; }
    }

    public ProtocolEnums.ImageInterface MessageInterface
    {
        get { return ProtocolEnums.ImageInterface.DIRECT; }
    }

    public IEnumerable<Frame2> ImageParts
    {
        get { return this.imageParts; }
    }
}

public class ApplicationImage : IRecordInfo
{
    private readonly uint imageBegin;
    private readonly uint imageEnd;
    private readonly uint blockLengthBytes;
    private readonly FrameHeader header;
    private readonly IEnumerable<Frame2> imageParts;

    public ApplicationImage(uint blockLengthBytes, Frame2 imagePart, IEnumerable<Frame2> imageParts)
    {
        this.blockLengthBytes = blockLengthBytes;
        // Unlike the signed image, this checks DataLength and requires exactly 192.
        if (imagePart.DataLength != 192)
        {
            throw new ArgumentException(StringTable.Resolve(25665));
        }

        this.header = new FrameHeader(imagePart.Data);
        this.imageParts = imageParts.OrderBy(part => part.CurrentAddress).ToList();
        // The start is the lowest frame address, and it must be at least 10432.
        this.imageBegin = this.imageParts.First().CurrentAddress;
        var last = this.imageParts.Last();
        this.imageEnd = last.CurrentAddress + last.DataLength;
        if (this.imageBegin < 10432u)
        {
            throw new ArgumentException(StringTable.Resolve(25646) + this.imageBegin);
        }

        if (this.imageEnd >= 110592u)
        {
            throw new ArgumentException(StringTable.Resolve(25609) + this.imageEnd);
        }
    }

    public uint HeaderBegin
    {
        get { return 1; }
    }

    public FrameHeader Header
    {
        get { return this.header; }
    }

    public uint Length
    {
        get { return this.imageBegin; }
    }

    public uint ImageEnd
    {
        get { return this.imageEnd; }
    }

    public uint BlockLengthBytes
    {
        get { return this.blockLengthBytes; }
    }

    public ProtocolEnums.ImageInterface MessageInterface
    {
        get { return ProtocolEnums.ImageInterface.DIRECT; }
    }

    public IEnumerable<Frame2> ImageParts
    {
        get { return this.imageParts; }
    }
}
