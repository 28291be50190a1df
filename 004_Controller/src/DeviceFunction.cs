/// <summary>
/// Device roles numbered from zero, with None as the default value.
/// </summary>
public enum DeviceFunction
{
    None = 0,
    Relay = 1,
    Sensor = 2,
    Dimmer = 3,
    Lamp = 4,
    Motor = 5,
    Alarm = 6,
    Gateway = 7,
}
