/// <summary>
/// The time trigger information a publish sends last (008's DevicePublisher, when the location has a time zone and a
/// trigger runner): each device's clock, and the runner's triggers refreshed.
/// </summary>
internal static partial class TimeTriggerCommandBuilder {
    public static CommandPublisher xjanmcpjkh(Oblania.Data.Entities.Device device) {
        return BuildClockSync(device);
    }

    public static CommandPublisher xjanmcpjkf(Oblania.Data.Entities.Device runner) {
        return RefreshTimeTriggers(runner);
    }
}
