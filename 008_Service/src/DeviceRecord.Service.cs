/// <summary>
/// What the service layer reads of a provisioned device's record (a network summary's entry): its
/// firmware images, its node version, its EUI-64 bytes, its hardware type and, for a control
/// keypad, its flags.
/// </summary>
public partial class DeviceRecord
{
    public class ControlRecord
    {
        public uint Flags { get; set; }
    }

    public FirmwareRecord KeypadImage { get; set; }
    public FirmwareRecord ChipFirmware { get; set; }
    public FirmwareRecord SatelliteImage { get; set; }
    public FirmwareRecord NodeVersion { get; set; }
    public ControlRecord ControlInfo { get; set; }
    public byte[] Eui64 { get; set; }
    public EnumCodec.HardwareType HardwareType { get; set; }
}
