using Oblania.Generated;
using System.Collections.Generic;

/// <summary>
/// A network summary as the service layer reads it (DeviceExtensions.ResolveDevices): the devices
/// the network reports and, for those it has them for, each device's record and family.
/// </summary>
public partial class CommandResponse2
{
    public class DeviceEntry
    {
        public DeviceRecord Record { get; set; }
        public EnumCodec.DeviceFamilyType FamilyType { get; set; }
    }

    private List<DeviceAddress> devices = new List<DeviceAddress>();
    private Dictionary<DeviceAddress, DeviceEntry> deviceInfo = new Dictionary<DeviceAddress, DeviceEntry>();

    public List<DeviceAddress> Devices { get { return devices; } }

    public Dictionary<DeviceAddress, DeviceEntry> DeviceInfo { get { return deviceInfo; } }
}

/// <summary>
/// A network summary as a reply NetworkProvisioner waits on: its status once complete, and the devices found
/// (Result) with their records (DevicesState).
/// </summary>
public partial class CommandResponse2
{
    private readonly System.Threading.Tasks.TaskCompletionSource<CommandResponse2> completion = new System.Threading.Tasks.TaskCompletionSource<CommandResponse2>();

    public OblaniaStatus Status { get; private set; }

    public System.Threading.Tasks.Task Task { get { return completion.Task; } }

    public List<DeviceAddress> Result { get { return Devices; } }

    public Dictionary<DeviceAddress, DeviceEntry> DevicesState { get { return DeviceInfo; } }

    public void SignalComplete(OblaniaStatus status)
    {
        Status = status;
        completion.TrySetResult(this);
    }
}

public static class CommandResponse2Extensions
{
    public static bool WasNotSuccessful(this CommandResponse2 response)
    {
        return response.Status == null || response.Status.oblaniaStatus != EnumCodec.OblaniaStatusCode.kStatus_Success;
    }
}
