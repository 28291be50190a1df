using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Oblania.Controller.Response;
using Oblania.Generated;
using SetupCommand = EnumCodec.SetupCommand;

/// <summary>
/// A device's firmware through the controller: the image transfers 008's FirmwareUpgrader starts
/// (each an UpgradeOperation: 004's FirmwareUpdater sending the image, then the commit), and the
/// transfer's steps that FirmwareUpdater sends. Each step is a setup command of
/// 010 whose record carries it: BeginFirmwareFileTransfer (010's FirmwareInfo: hardware type,
/// device number, hardware revision, version, file length, CRC-32, page count), the page's begin
/// (PageHeader), its blocks (DataBlock3), its end (PageAddress; the reply's ledger has a bit for
/// each block the device holds), the transfer's end and CommitFirmwareUpdate (hardware type, flag).
/// Images a device keeps rather than runs: a satellite's linear images (UpdateLinearsWithStoredImage
/// then updates its linears), the images a target propagates (EraseFirmwareImages clears its store
/// first), and the checks that a propagator or device stored one (CommitPublishingPropagator,
/// CommitFirmwareUpdateStoreImage).
/// </summary>
public partial class DeviceController
{
    /// <summary>
    /// Seconds a transfer step waits for the device's reply (FirmwareUpdater sets it for its
    /// transfer and puts it back).
    /// </summary>
    public int Timeout { get; set; } = 10;

    public bool IsOnline { get { return IsConnected; } }

    /// <summary>The controller's link (FirmwareUpdater asks the kind of its channel).</summary>
    public DeviceConnection Status { get { return connection; } }

    /// <summary>The controller's own device (its hub) on its network.</summary>
    public DeviceAddress GetLocalAddress()
    {
        return GetCoordinatorAddress();
    }

    /// <summary>A device's radio (ZigBee) image, for its hardware revision.</summary>
    public UpgradeOperation UpgradeRadio(DeviceAddress target, string imagePath, byte hardwareRevision)
    {
        return StartUpgrade(new UpgradeOperation(this, imagePath, ProtocolEnums.HardwareType.Rcu, hardwareRevision), target);
    }

    /// <summary>
    /// The radio of the controller's own link (address 0: the hub or USB stick the controller talks
    /// through), hardware revision 0.
    /// </summary>
    public UpgradeOperation UpgradeLocalRadio(MessageEncoder encoder, string imagePath)
    {
        return StartUpgrade(new UpgradeOperation(encoder.Controller, imagePath, ProtocolEnums.HardwareType.Rcu, 0), new DeviceAddress(0));
    }

    /// <summary>
    /// A satellite's CPU image. With a countdown, the satellites of one upgrade commit together once
    /// each has its image (the transfer's barrier).
    /// </summary>
    public UpgradeOperation UpgradeSatellite(DeviceAddress target, string imagePath, byte hardwareRevision, CountdownEvent satellites, bool satelliteOnly)
    {
        UpgradeOperation operation = new UpgradeOperation(this, imagePath, ProtocolEnums.HardwareType.SatelliteEmberComprehensive, hardwareRevision);
        operation.PendingOperations = satellites;
        return StartUpgrade(operation, target);
    }

    /// <summary>
    /// A satellite's linears, from the images given: the satellite stores each, then updates its
    /// linears from them (LinearUpgradeOperation). With no image it completes at once.
    /// </summary>
    public UpgradeOperation UpgradeLinear(DeviceAddress target, List<string> imagePaths)
    {
        LinearUpgradeOperation operation = new LinearUpgradeOperation(this, imagePaths);
        operation.Start(target);
        return operation;
    }

    /// <summary>
    /// Setup UpdateLinearsWithStoredImage (010's LinearUpdateRecord): the satellite updates its
    /// linears from the image it stores at the index, as the opcode says.
    /// </summary>
    public AckResponse UpdateLinears(DeviceAddress device, EnumCodec.TUpdateLinearsWithStoredImageOpcode opcode, int index)
    {
        return TransferStep(new AckResponse(), device, SetupCommand.kSetupCommandType_UpdateLinearsWithStoredImage,
            new LinearUpdateRecord(opcode, index));
    }

    /// <summary>
    /// Readies the target for the images it is to propagate: setup EraseFirmwareImages (no record)
    /// clears the images it stores, so the images sent next fill its slots from 0.
    /// </summary>
    public FrameResponse OpenPropagation(DeviceAddress target)
    {
        FrameResponse response = new FrameResponse();
        Send(MessageFactory.CreateSetupQuery(SetupCommand.kSetupCommandType_EraseFirmwareImages), Route(target), response);
        return response;
    }

    /// <summary>An image the target stores to propagate, in the slot (the device number) given.</summary>
    public UpgradeOperation SendPropagatableImage(DeviceAddress target, string imagePath, DeviceAddress slot)
    {
        UpgradeOperation operation = new UpgradeOperation(this, imagePath, ProtocolEnums.HardwareType.EmberEeprom, 0);
        operation.SourceEndpoint = slot.LogicalAddress;
        return StartUpgrade(operation, target);
    }

    private static UpgradeOperation StartUpgrade(UpgradeOperation operation, DeviceAddress target)
    {
        operation.TransferAsync(target);
        return operation;
    }

    /// <summary>BeginFirmwareFileTransfer.</summary>
    public ZigbeeSendSetupHandler SetSchedule(DeviceAddress device, byte hardwareType, byte deviceNumber, byte hardwareRevision,
        byte major, byte minor, byte build, uint length, uint crc, ushort pages)
    {
        return TransferStep(new ZigbeeSendSetupHandler(), device, SetupCommand.kSetupCommandType_BeginFirmwareFileTransfer,
            new DeviceDescriptorMessage(hardwareType, deviceNumber, hardwareRevision, major, minor, build, length, crc, pages));
    }

    /// <summary>BeginFirmwareFileTransferPage.</summary>
    public SetupStatusHandler GetSchedule(DeviceAddress device, byte hardwareType, byte deviceNumber, ushort page, byte blocks)
    {
        return TransferStep(new SetupStatusHandler(), device, SetupCommand.kSetupCommandType_BeginFirmwareFileTransferPage,
            new PacketHeader3(hardwareType, deviceNumber, page, blocks));
    }

    /// <summary>FirmwareFileTransferBlock: no setup reply follows, the device's status completes it.</summary>
    public GenericHandler WriteBlock(DeviceAddress device, byte hardwareType, byte deviceNumber, ushort page, byte block,
        uint offset, ushort checksum, ushort length, byte[] data)
    {
        return TransferStep(new AckResponse(), device, SetupCommand.kSetupCommandType_FirmwareFileTransferBlock,
            new DataPacket3(hardwareType, deviceNumber, page, block, offset, checksum, length, data));
    }

    /// <summary>A page's blocks, each in its own FirmwareFileTransferBlock (no 010 record carries several).</summary>
    public IEnumerable<GenericHandler> WriteRecords(DeviceAddress device, byte hardwareType, byte deviceNumber, FirmwareFileBlock[] blocks)
    {
        return blocks.Select(b => WriteBlock(device, hardwareType, deviceNumber, b.PageNumber, b.BlockNumber, b.Offset,
            b.Checksum, (ushort)b.Data.Length, b.Data)).ToList();
    }

    /// <summary>EndFirmwareFileTransferPage.</summary>
    public ChecksumSetupHandler ReadBlock(DeviceAddress device, byte hardwareType, byte deviceNumber, ushort page)
    {
        return TransferStep(new ChecksumSetupHandler(), device, SetupCommand.kSetupCommandType_EndFirmwareFileTransferPage,
            new ControlPacket(hardwareType, deviceNumber, page));
    }

    /// <summary>EndFirmwareFileTransfer.</summary>
    public SetupStatusHandler ReadRegister(DeviceAddress device, byte hardwareType, byte deviceNumber)
    {
        return TransferStep(new SetupStatusHandler(), device, SetupCommand.kSetupCommandType_EndFirmwareFileTransfer,
            new VersionPacket(hardwareType, deviceNumber));
    }

    /// <summary>CommitFirmwareUpdate: the hardware type and the flag.</summary>
    public GenericHandler SetFlag(DeviceAddress device, byte hardwareType, bool value)
    {
        return TransferStep(new AckResponse(), device, SetupCommand.kSetupCommandType_CommitFirmwareUpdate,
            new RangePacket(hardwareType, (byte)(value ? 1 : 0)));
    }

    /// <summary>
    /// Refused (completes at once with an error): the version of a hardware part, which
    /// FirmwareUpdater asks before block writes in bulk; no 010 request carries it, so the
    /// transfer sends block by block.
    /// </summary>
    public HardwareVersionResponse GetHardware(ProtocolEnums.HardwareType hardwareType)
    {
        return new HardwareVersionResponse(new OblaniaStatus(ProtocolEnums.OblaniaStatusCode.kStatus_InvalidHardwareType, 0));
    }

    /// <summary>
    /// Whether the propagator holds the publishing propagator's image of the id
    /// (FirmwareUpdater.IsDeviceReady): setup CommitPublishingPropagator (010's UIntValue2: the id);
    /// the handler fails with the device's code when the reply's is not 0.
    /// </summary>
    public GenericHandler GetAt(DeviceAddress device, uint propagatorId)
    {
        return TransferStep(new PropagatorCommitResponse(), device, SetupCommand.kSetupCommandType_CommitPublishingPropagator,
            new UIntValue2(propagatorId));
    }

    /// <summary>
    /// Whether the device stored the image the update names (FirmwareUpdater.IsRemoteReady): setup
    /// CommitFirmwareUpdateStoreImage (010's EnvelopePacket: the update's bytes, length first); the
    /// reply's byte is the device info's readiness flag.
    /// </summary>
    public DeviceInfoHandler2 GetDetails(DeviceAddress device, ChannelUpdate update)
    {
        return TransferStep(new StoredImageResponse(), device, SetupCommand.kSetupCommandType_CommitFirmwareUpdateStoreImage,
            new EnvelopePacket(new LengthPrefixedBuffer((byte)update.Data.Length, update.Data)));
    }

    private T TransferStep<T>(T handler, DeviceAddress device, SetupCommand command, IMatrixSerializer record) where T : GenericHandler
    {
        if (Timeout > 0)
            handler.SetCustomTimeout(Timeout * 1000);
        Send(MessageFactory.CreateSetupRequest(command, record), Route(device), handler);
        return handler;
    }
}

/// <summary>The version of a hardware part (refused: see DeviceController.GetHardware).</summary>
public class HardwareVersionResponse : DeviceResponse
{
    public HardwareVersionResponse(OblaniaStatus status) : base(status)
    {
    }

    public FirmwareVersion Data { get; private set; }
}

/// <summary>
/// The readiness flag FirmwareUpdater.IsRemoteReady reads: the reply's first byte
/// (the store-image reply's, see DeviceController.GetDetails); 0 without a reply.
/// </summary>
public partial class DeviceInfoResponse
{
    public byte ReadyFlag
    {
        get { return Data.Length > 0 ? Data[0] : (byte)0; }
    }
}
