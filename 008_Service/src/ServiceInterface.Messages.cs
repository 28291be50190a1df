using Opcode = EnumCodec.OpcodeType;

/// <summary>
/// A built message of the service layer (Command: as the link sends it).
/// </summary>
public class ServiceMessage
{
    public ServiceMessage(CommandMessage message)
    {
        Command = new CommandItem(message);
    }

    public CommandItem Command { get; private set; }
}

public static partial class ServiceInterface
{
    /// <summary>
    /// A whole device's light state as 010's lamp request (ControlSetLampState: the state block of
    /// chromaticity, brightness, white level and power, with the options of the parts it sets: the
    /// colour and the power, setBrightness/setWhite the brightness and white parts). The request holds
    /// no transition, so the transition time is not sent.
    /// </summary>
    public static ServiceMessage CreateLightStateMessage(ushort transition, bool setBrightness, bool setWhite, Coordinates chromaticity,
        Brightness intensity, ShortValue whiteSpectrum, PowerStateRecord powerState)
    {
        EnumCodec.SetLampStateOptions options = EnumCodec.SetLampStateOptions.kSetLampStateOptions_SetOnOff | EnumCodec.SetLampStateOptions.kSetLampStateOptions_SetChromaticity;
        if (setBrightness)
            options |= EnumCodec.SetLampStateOptions.kSetLampStateOptions_SetBrightness;
        if (setWhite)
            options |= EnumCodec.SetLampStateOptions.kSetLampStateOptions_SetWhiteLevel;
        var state = new ServiceLampState(chromaticity, intensity, whiteSpectrum, powerState).ToCodecBlock();
        return new ServiceMessage(MessageFactory.CreateCommandRequest(null, Opcode.kOpcodeType_ControlSetLampState, new LampStateRequest(state, options).ToByteArray(), 0));
    }

    /// <summary>
    /// A device's state reset to its defaults (010's ResetDeviceState, no payload): what a device
    /// leaving the installation is sent.
    /// </summary>
    /// <summary>
    /// The request that starts a satellite's report of its linears (StartProp, no record; its linears answer in
    /// START_PROP_RESPONSE fragments).
    /// </summary>
    public static ServiceMessage CreateMessage(ChannelAddress target, EmptyRequest request)
    {
        return new ServiceMessage(MessageFactory.CreateCommandRequest(null, Opcode.kOpcodeType_StartProp, null, 0));
    }

    public static ServiceMessage CreateDefaultMessage()
    {
        return new ServiceMessage(MessageFactory.CreateCommandRequest(null, Opcode.kOpcodeType_ResetDeviceState, null, 0));
    }
}

/// <summary>A request with no record (SatelliteProvisioner's linear info request).</summary>
public class EmptyRequest
{
}
