/// <summary>
/// Three ordered alarm severities, where a higher value means a more severe alarm.
/// </summary>
public enum AlarmLevel
{
    Low = 0,
    Medium = 1,
    High = 2,
}
