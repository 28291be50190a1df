using Opcode = EnumCodec.OpcodeType;

/// <summary>
/// A publish's config file saving on a device with a CPU (008's DevicePublisher): turned off before its messages are
/// sent and on again after (010's EnableOrDisableConfigFile).
/// </summary>
public partial class DeviceController
{
    /// <summary>Config file saving turned on.</summary>
    public SatelliteResponse EnableConfigFile(ChannelAddress target)
    {
        return Request<SatelliteResponse>(target.Device, Opcode.kOpcodeType_EnableOrDisableConfigFile, new ConfigFileMessage(EnumCodec.TEnableOrDisableConfigFile.kEnableOrDisableConfigFile_enable));
    }

    /// <summary>Config file saving turned off.</summary>
    public SatelliteResponse DisableConfigFile(ChannelAddress target)
    {
        return Request<SatelliteResponse>(target.Device, Opcode.kOpcodeType_EnableOrDisableConfigFile, new ConfigFileMessage(EnumCodec.TEnableOrDisableConfigFile.kEnableOrDisableConfigFile_disable));
    }
}
