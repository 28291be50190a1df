global using ConfigData2 = FirmwareVersion;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Oblania.Generated;

/// <summary>
/// A firmware image cut the way FirmwareUpdater sends it: its pages, its length and its CRC-32,
/// the file length and CRC-32 of 010's FirmwareInfo, the record BeginFirmwareFileTransfer
/// carries. A page holds at most 128 blocks, as the page end reply's 16-byte ledger (010's
/// KeyedPacket) has one bit for each; a block at most 64 bytes (010's DataBlock3). Whether the
/// link is a legacy ZigBee one and the hardware type change nothing in the cut.
/// </summary>
public class FirmwareFileTransferInfo
{
    public const int MaxBlocksPerPage = 128;

    public FirmwareFileTransferInfo(byte[] image, int bytesPerBlock, bool useLegacyZigbee, ProtocolEnums.HardwareType hardwareType)
        : this(image, bytesPerBlock, bytesPerBlock * MaxBlocksPerPage, useLegacyZigbee, hardwareType)
    {
    }

    public FirmwareFileTransferInfo(byte[] image, int bytesPerBlock, int pageSize, bool useLegacyZigbee, ProtocolEnums.HardwareType hardwareType)
    {
        int blockSize = Math.Min(bytesPerBlock, (int)DataBlock3.MaxDataLength);
        int blocksPerPage = Math.Max(1, Math.Min(pageSize / blockSize, MaxBlocksPerPage));
        Length = (uint)image.Length;
        Crc32 = FirmwareChecksums.Crc32(image, 0, image.Length);
        var pages = new List<FirmwareFilePage>();
        for (int offset = 0, page = 0; offset < image.Length; page++)
        {
            var blocks = new List<FirmwareFileBlock>();
            for (int block = 0; block < blocksPerPage && offset < image.Length; block++, offset += blockSize)
            {
                byte[] data = new byte[Math.Min(blockSize, image.Length - offset)];
                Array.Copy(image, offset, data, 0, data.Length);
                blocks.Add(new FirmwareFileBlock
                {
                    Data = data,
                    Checksum = (ushort)FirmwareChecksums.Crc32(data, 0, data.Length),
                    PageNumber = (ushort)page,
                    BlockNumber = (byte)block,
                    Offset = (uint)offset
                });
            }
            pages.Add(new FirmwareFilePage { Number = page, Blocks = blocks.ToArray() });
        }
        Pages = pages.ToArray();
    }

    /// <summary>The image's pages, in order.</summary>
    public FirmwareFilePage[] Pages;

    /// <summary>The image's length in bytes.</summary>
    public uint Length;

    /// <summary>The image's CRC-32.</summary>
    public uint Crc32;
}

/// <summary>One page of an image: its number and its blocks.</summary>
public class FirmwareFilePage
{
    public int Number;

    public FirmwareFileBlock[] Blocks;
}

/// <summary>
/// One block of a page, as 010's DataBlock3 carries it: its bytes, checksum, page number, block
/// number in the page and offset in the image. The block checksum is the low 16 bits of the
/// block's CRC-32 (the image's CRC-32 is what the device verifies).
/// </summary>
public class FirmwareFileBlock
{
    public byte[] Data;

    public ushort Checksum;

    public ushort PageNumber;

    public byte BlockNumber;

    public uint Offset;
}

/// <summary>The CRC-32 the firmware records name (DotNetZip's, the standard one).</summary>
public static class FirmwareChecksums
{
    public static uint Crc32(byte[] bytes, int offset, int count)
    {
        var crc = new Ionic.Crc.CRC32();
        crc.SlurpBlock(bytes, offset, count);
        return (uint)crc.Crc32Result;
    }
}

/// <summary>
/// The transfer as 008's firmware upgrade follows it: how far the device's image got, why it
/// failed, and the transfer state the upgrade's progress reports carry.
/// </summary>
public partial class FirmwareUpdater : Oblania.Service.TransferStatus
{
    /// <summary>The block size FirmwareUpdater sends by default.</summary>
    public const int DefaultBlockSize = MAX_BYTES_PER_BLOCK;

    /// <summary>The device's last transfer status, when the transfer failed.</summary>
    public SetupStatusHandler.STATUS_CODE ErrorCode { get { return LastStatus; } }

    public string FailureReason { get { return StatusMessage; } }

    public bool IsActive { get { return IsRunning; } }

    public byte Channel { get { return Options.Channel; } }

    /// <summary>Blocks sent again because a page end reported them missing.</summary>
    public int Retries { get; private set; }
}

/// <summary>
/// One chip's firmware upgrade as the controller runs it (008's FirmwareUpgrader waits on it): 004's
/// FirmwareUpdater sends the image; then, after the transfer, for the protocol's chips: release the
/// group's barrier, fail when the image did not arrive whole, wait for the rest of the group, commit
/// the image and end. A failure ends with an error status; ErrorCode holds the device's.
/// </summary>
public class UpgradeOperation : FirmwareUpdater
{
    public UpgradeOperation(DeviceController controller, string imagePath, ProtocolEnums.HardwareType hardwareType, byte hardwareRevision)
        : base(controller, File.ReadAllBytes(imagePath), ImageVersion(imagePath), hardwareType, hardwareRevision, DefaultBlockSize, false, false, false)
    {
    }

    /// <summary>An upgrade of several images (LinearUpgradeOperation), each sent by a transfer of its own.</summary>
    protected UpgradeOperation()
    {
    }

    /// <summary>
    /// The image's version, from the firmware header at the start of its file (010's
    /// HardwareDescriptor, as the firmware catalog reads it).
    /// </summary>
    internal static FirmwareVersion ImageVersion(string imagePath)
    {
        HardwareDescriptor header = HardwareDescriptor.ReadFile(imagePath);
        if (header == null)
            throw new InvalidDataException(imagePath + " begins with no firmware header.");
        return header.FullVersion;
    }

    protected override void OnTransferComplete(OblaniaStatus status)
    {
        try
        {
            if (PendingOperations != null)
                PendingOperations.Signal();
            if (!IsImageReady)
            {
                SignalComplete(new OblaniaStatus(ProtocolEnums.OblaniaStatusCode.kStatus_Error, 0));
                return;
            }
            if (PendingOperations != null)
                PendingOperations.Wait();
            CommitIfReady(PendingOperations != null);
            SignalComplete(new OblaniaStatus(ProtocolEnums.OblaniaStatusCode.kStatus_Success, 0));
        }
        catch (Exception e)
        {
            StatusMessage = e.ToString();
            SignalComplete(new OblaniaStatus(ProtocolEnums.OblaniaStatusCode.kStatus_Error, 0));
        }
    }
}
