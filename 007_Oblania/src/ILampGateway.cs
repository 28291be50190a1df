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

    /// <summary>The status of the device's last message.</summary>
    StatusResponseHandler3 RequestStatus(DeviceAddress device);
}
