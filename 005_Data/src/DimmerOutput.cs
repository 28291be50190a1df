/*
 * Holds an analog output's settings, serialized to JSON under snake_case names, and turns them
 * into a LightCommand for a given device. CopyFrom overwrites this object's four properties with
 * those of another instance. ToOutputCommand chooses its branch from the device's hardware
 * configuration, not from the configuration stored here, and FadeTimeSeconds plays no part in the
 * command.
 */
using Newtonsoft.Json;


public class DimmerOutput : Entity, IEntity
{
    private AioConfiguration aioHardwareConfiguration;
    [JsonProperty("aio_hardware_configuration")]
    public virtual AioConfiguration AioHardwareConfiguration
    {
        get { return aioHardwareConfiguration; }
        set { aioHardwareConfiguration = value; }
    }

    private uint outputVoltagePercent;
    [JsonProperty("output_voltage_percent")]
    public virtual uint OutputVoltagePercent
    {
        get { return outputVoltagePercent; }
        set { outputVoltagePercent = value; }
    }

    private ContactState contactClosureState;
    [JsonProperty("contact_closure_state")]
    public virtual ContactState ContactClosureState
    {
        get { return contactClosureState; }
        set { contactClosureState = value; }
    }

    private uint fadeTimeSeconds;
    [JsonProperty("fade_time_seconds")]
    public uint FadeTimeSeconds
    {
        get { return fadeTimeSeconds; }
        set { fadeTimeSeconds = value; }
    }
    /// <summary>
    /// Full scale of the 16-bit intensity, reached when the output is at 100 percent.
    /// </summary>
    private const ushort MaxIntensity = 65535;
    private const ushort ZeroValue = 0;

    /// <summary>
    /// Copies property by property onto this instance; other must not be null, or the first access
    /// throws.
    /// </summary>
    public void CopyFrom(DimmerOutput other)
    {
        AioHardwareConfiguration = other.AioHardwareConfiguration;
        OutputVoltagePercent = other.OutputVoltagePercent;
        ContactClosureState = other.ContactClosureState;
        FadeTimeSeconds = other.FadeTimeSeconds;
    }
    public LightCommand ToOutputCommand(AnalogOutputDevice device)
    {
        if (device.HardwareConfiguration == AioConfiguration.APD)
        {
            DeviceFamilies.PowerState powerState;
            // Contact closure On gives power On, and any other state gives power Off.
            if (ContactClosureState == ContactState.On)
            {
                powerState = DeviceFamilies.PowerState.On;
            }
            else
            {
                powerState = DeviceFamilies.PowerState.Off;
            }
            // In APD mode only the power setting carries information; channel, intensity and
            // colour temperature are all zero.
            return new LightCommand(new ChannelAddress(ZeroValue, ZeroValue), new IntensityValue(ZeroValue), new ColorTemperature(ZeroValue), new PowerSetting(powerState));
        }
        else
        {
            PowerSetting power;
            // Any nonzero percentage switches power on, and zero switches it off.
            if (OutputVoltagePercent == 0)
            {
                power = new PowerSetting(DeviceFamilies.PowerState.Off);
            }
            else
            {
                power = new PowerSetting(DeviceFamilies.PowerState.On);
            }
            // Multiplies before dividing so integer division loses little, e.g. 50 gives
            // 50*65535/100 = 32767 and 100 gives 65535.
            ushort intensity = (ushort)(OutputVoltagePercent * MaxIntensity / 100);
            return new LightCommand(new ChannelAddress(ZeroValue, ZeroValue), new IntensityValue(intensity), new ColorTemperature(ZeroValue), power);
        }
    }
}
