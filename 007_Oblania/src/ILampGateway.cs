using System;

/// <summary>
/// The lamp gateway as the screens hold it: the controller whose link is the ZigBee USB dongle (004's
/// DeviceController). The installation screens start a session on the dongle when the installation's hub can't
/// carry several PANs (the hub's link is suspended meanwhile) and follow the dongle through its events; the
/// ZigBee prompt waits on the dongle; the installation home asks its lamps' status through it.
/// </summary>
public interface ILampGateway
{
    /// <summary>Whether the link to the dongle is open.</summary>
    bool IsConnected { get; }

    /// <summary>The driver lost the dongle, or could not open it.</summary>
    event EventHandler<DongleEventArgs> DriverError;

    /// <summary>The dongle (re)started: its session is open.</summary>
    event EventHandler<DongleEventArgs> DeviceReset;

    /// <summary>No dongle is attached.</summary>
    event EventHandler<DongleEventArgs> DongleRemoved;

    /// <summary>The session on the dongle ended or could not open.</summary>
    event EventHandler<DongleEventArgs> DongleDisconnected;

    /// <summary>A session on the dongle is being opened.</summary>
    event EventHandler Connecting;

    /// <summary>Suspends the hub's own link while the dongle's session is used.</summary>
    void SuspendMultipan();

    /// <summary>Opens a session on the dongle; the events tell how it went.</summary>
    void StartSession(DongleSession session);

    /// <summary>Ends the dongle's session and gives the suspended link back.</summary>
    void ShutDown();

    /// <summary>The version record of the device at the link's end (the dongle): what it runs and its hardware version.</summary>
    VersionInfoResponse FindKeypad();

    /// <summary>The lamp's status: its telemetry (temperature reading, power cycle count, time on).</summary>
    LampStatusResponse RequestStatus(DeviceAddress device);

    /// <summary>Hands back the time (ms) since the gateway's elapsed timer last started, and starts it again.</summary>
    void ResetElapsedTimer(ref ulong elapsedMilliseconds);

    /// <summary>
    /// Starts sending the firmware image at imagePath to the device (address 0: the dongle itself), within
    /// timeoutSeconds, reporting progress every progressIntervalSeconds; the status completes with the transfer.
    /// </summary>
    FirmwareUpgradeStatus UpgradeDeviceFirmware(DongleSession device, string imagePath, int timeoutSeconds, int imageOffset, int progressIntervalSeconds);

    /// <summary>
    /// The lighting screen's lamp state: the target set to the state, after the master setting
    /// when one is given, in the argument order of DeviceController.SetLampState, which it is.
    /// </summary>
    SatelliteResponse SendLampState(TargetAddress target, ServiceLampState state, NestedStatePayload master, EnumCodec.SetLampStateOptions options,
        uint keepAliveMs, uint source, ushort sourceMask, object context, bool includeWhite, ushort fadeTime);

    /// <summary>The lighting screen's content played by its id: DeviceController's PlayContent.</summary>
    SatelliteResponse PlayContent(TargetAddress target, ushort contentId, Oblania.Types.Handle hash, uint useHash, ushort compression,
        Oblania.Types.MasterSettings master, EnumCodec.SetLampStateOptions options);
}

/// <summary>A firmware transfer through the gateway: complete when it ends, with how far it got.</summary>
public class FirmwareUpgradeStatus : Oblania.Controller.Response.GenericHandler
{
    public int ProgressPercentage { get; set; }

    /// <summary>Complete because its time ran out.</summary>
    public bool IsCompleteWithTimeout => IsComplete && TimeoutExpired;
}

/// <summary>The ZigBee prompt's device: its 64-bit address (0: the dongle), or the elapsed time handed back into it.</summary>
public partial class DongleSession
{
    public ulong UInt64;
}
