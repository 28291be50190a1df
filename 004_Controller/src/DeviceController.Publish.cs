/// <summary>
/// The publish requests 008's CommandTransmitter sends through a controller.
/// </summary>
public partial class DeviceController
{
    /// <summary>
    /// Sends one command of a publish to the device; the handler completes with the device's status.
    /// </summary>
    public StatusHandler SendCommand(DeviceAddress device, CommandMessage command)
    {
        StatusHandler response = new StatusHandler();
        Send(command, Route(device), response);
        return response;
    }

    /// <summary>
    /// The status of the device's last message (GetMessageStatus).
    /// </summary>
    public StatusHandler RequestStatus(DeviceAddress device)
    {
        StatusHandler response = new StatusHandler();
        Send(MessageFactory.CreateStatusRequest(Route(device)), Route(device), response);
        return response;
    }
}
