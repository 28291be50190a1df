using Oblania.Generated;

namespace Oblania.Service
{
    /// <summary>
    /// One progress report of a firmware upgrade (FirmwareUpgrader's): the device's logical address,
    /// the chip, the percent done, the report's mode (Mode0 done, Mode1 failed, Mode2 cancelled, Mode3
    /// running), and for a failure the operation's status and the device's. Another record than 010's
    /// HardwareRecord (a hardware description). The upgrade sets the running percent through Address
    /// as it polls.
    /// </summary>
    public class HardwareRecord
    {
        public HardwareRecord(int logicalAddress, EnumCodec.HardwareType hardwareType, int percent, ModeKind mode,
            OblaniaStatus status = null, SetupStatusHandler.STATUS_CODE errorCode = SetupStatusHandler.STATUS_CODE.SUCCESS)
        {
            LogicalAddress = logicalAddress;
            HardwareType = hardwareType;
            Address = percent;
            Mode = mode;
            Status = status;
            ErrorCode = errorCode;
        }

        public int LogicalAddress { get; private set; }

        public EnumCodec.HardwareType HardwareType { get; private set; }

        /// <summary>The percent done.</summary>
        public int Address { get; set; }

        public ModeKind Mode { get; private set; }

        public OblaniaStatus Status { get; private set; }

        public SetupStatusHandler.STATUS_CODE ErrorCode { get; private set; }

        public bool IsActive { get; set; }

        public byte Channel { get; set; }

        public int Retries { get; set; }
    }

    /// <summary>
    /// An upgrade's image transfer as its progress reports show it: whether it is sending, the
    /// hardware revision it sends for, and the blocks it sent again (004's FirmwareUpdater).
    /// </summary>
    public interface TransferStatus
    {
        bool IsActive { get; }

        byte Channel { get; }

        int Retries { get; }
    }

    /// <summary>The text form of an address FirmwareUpgrader names an image's slot by: its logical address.</summary>
    public static class DeviceAddressText
    {
        public static DeviceAddress ToDeviceAddress(this string text)
        {
            return new DeviceAddress(ushort.Parse(text));
        }
    }
}

/// <summary>
/// The encoder of a controller's own link, which FirmwareUpgrader hands the controller's local
/// radio upgrade (DeviceController.UpgradeLocalRadio).
/// </summary>
public partial class MessageEncoder
{
    public MessageEncoder()
    {
    }

    public MessageEncoder(DeviceController controller)
    {
        Controller = controller;
    }

    public DeviceController Controller { get; private set; }
}
