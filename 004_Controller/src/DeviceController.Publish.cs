/// <summary>
/// The publish requests 008's CommandTransmitter sends through a controller.
/// </summary>
public partial class DeviceController
{
    /// <summary>
    /// Sends one command of a publish to the device; the handler completes with the device's status.
    /// </summary>
    public AckResponse SendCommand(DeviceAddress device, CommandMessage command)
    {
        AckResponse response = new AckResponse();
        Send(command, Route(device), response);
        return response;
    }

    /// <summary>
    /// The status of the device's last message (GetMessageStatus).
    /// </summary>
    public StatusResponseHandler3 RequestStatus(DeviceAddress device)
    {
        StatusResponseHandler3 response = new StatusResponseHandler3();
        Send(MessageFactory.CreateStatusRequest(Route(device)), Route(device), response);
        return response;
    }
}
