using System;

/// <summary>
/// The controller as the screens hold it (007's ILampGateway) when its link is the ZigBee USB dongle: a session on
/// the dongle (a DeviceConnection over 004's HidCommandChannel, the USB HID-to-UART bridge) that takes over from the
/// link the controller had, and the events the screens follow while it opens, fails or ends.
/// </summary>
public partial class DeviceController : ILampGateway
{
    /// <summary>The link the controller had before the dongle's session; it gets it back on ShutDown.</summary>
    private DeviceConnection suspendedConnection;

    /// <summary>The session on the dongle, while one is open.</summary>
    private DeviceConnection dongleConnection;

    public event EventHandler<DongleEventArgs> DriverError;

    public event EventHandler<DongleEventArgs> DeviceReset;

    public event EventHandler<DongleEventArgs> DongleRemoved;

    public event EventHandler<DongleEventArgs> DongleDisconnected;

    public event EventHandler Connecting;

    /// <summary>
    /// Suspends the controller's current link and keeps it for ShutDown; until a dongle's session opens the
    /// controller has no link (IsConnected is false, requests fail at once).
    /// </summary>
    public void SuspendMultipan()
    {
        if (connection == null || connection == dongleConnection)
            return;
        connection.SuspendAsync();
        suspendedConnection = connection;
        connection = null;
    }

    /// <summary>
    /// Opens a session on the first dongle attached and sends the controller's requests over it. On success the
    /// dongle has (re)started (DeviceReset); when it can't be opened the session is over (DongleDisconnected,
    /// DriverError), and when no dongle is attached at all it was removed (DongleRemoved).
    /// </summary>
    public void StartSession(DongleSession session)
    {
        Connecting?.Invoke(this, EventArgs.Empty);
        CloseDongleSession();
        DeviceConnection opening = new DeviceConnection(new HidCommandChannel());
        try
        {
            opening.OpenAsync().GetAwaiter().GetResult();
        }
        catch (Exception ex)
        {
            opening.Dispose();
            DongleDisconnected?.Invoke(this, new DongleEventArgs());
            DriverError?.Invoke(this, new DongleEventArgs());
            // HidCommandChannel throws a DeviceException when a dongle is attached but won't open.
            if (!(ex is DeviceException))
                DongleRemoved?.Invoke(this, new DongleEventArgs());
            return;
        }
        dongleConnection = connection = opening;
        DeviceReset?.Invoke(this, new DongleEventArgs());
    }

    /// <summary>
    /// Ends the dongle's session, if one is open, and resumes the link SuspendMultipan kept.
    /// </summary>
    public void ShutDown()
    {
        CloseDongleSession();
        if (suspendedConnection != null)
        {
            connection = suspendedConnection;
            suspendedConnection = null;
            connection.ResumeAsync();
        }
    }

    /// <summary>Started with the controller; ResetElapsedTimer reads and restarts it.</summary>
    private readonly System.Diagnostics.Stopwatch elapsedTimer = System.Diagnostics.Stopwatch.StartNew();

    public void ResetElapsedTimer(ref ulong elapsedMilliseconds)
    {
        elapsedMilliseconds = (ulong)elapsedTimer.ElapsedMilliseconds;
        elapsedTimer.Restart();
    }

    /// <summary>
    /// Sends the radio image at imagePath to the device (address 0: the dongle itself, the controller's
    /// own link) as UpgradeRadio does, hardware revision 0 as for the controller's local radio. The
    /// status takes the transfer's percent every progressIntervalSeconds and completes with it; past
    /// timeoutSeconds the transfer is cancelled and the status ends on its timeout. What imageOffset
    /// would shift no record of the transfer says: it is not sent. With no link there is no dongle to
    /// update (DeviceException).
    /// </summary>
    public FirmwareUpgradeStatus UpgradeDeviceFirmware(DongleSession device, string imagePath, int timeoutSeconds, int imageOffset, int progressIntervalSeconds)
    {
        if (!IsConnected)
            throw new DeviceException("No ZigBee USB dongle is connected: " + imagePath + " can't be sent.");
        UpgradeOperation operation = UpgradeRadio(new DeviceAddress(0, device.UInt64), imagePath, 0);
        FirmwareUpgradeStatus status = new FirmwareUpgradeStatus();
        System.Threading.Timer progress = new System.Threading.Timer(_ => status.ProgressPercentage = operation.Progress,
            null, 0, Math.Max(1, progressIntervalSeconds) * 1000);
        status.ResponseComplete += (sender, e) =>
        {
            progress.Dispose();
            operation.Cancel();
        };
        if (timeoutSeconds > 0)
        {
            status.SetCustomTimeout(timeoutSeconds * 1000);
            status.Start();
        }
        operation.Task.ContinueWith(done =>
        {
            status.ProgressPercentage = operation.Progress;
            status.SignalComplete(operation.Status);
        });
        return status;
    }

    /// <summary>
    /// The dongle's version record: setup GetVersionInfo of the link's own device (address 0), its reply awaited
    /// (AwaitsReply).
    /// </summary>
    public VersionInfoResponse FindKeypad()
    {
        VersionInfoResponse response = new VersionInfoResponse { AwaitsReply = true };
        Send(MessageFactory.CreateSetupQuery(EnumCodec.SetupCommand.kSetupCommandType_GetVersionInfo), Route(new DeviceAddress(0, 0UL)), response);
        return response;
    }

    /// <summary>
    /// The lamp's telemetry (GetLampTelemetry, no record), sent to the lamp on the controller's link; the reply holds
    /// it (LampStatusResponse).
    /// </summary>
    LampStatusResponse ILampGateway.RequestStatus(DeviceAddress device)
    {
        return Request<LampStatusResponse>(device, EnumCodec.OpcodeType.kOpcodeType_GetLampTelemetry, null);
    }

    private void CloseDongleSession()
    {
        if (dongleConnection == null)
            return;
        if (connection == dongleConnection)
            connection = null;
        dongleConnection.Dispose();
        dongleConnection = null;
    }

    /// <summary>The lighting screen's lamp state through the gateway: SetLampState.</summary>
    SatelliteResponse ILampGateway.SendLampState(TargetAddress target, ServiceLampState state, NestedStatePayload master, EnumCodec.SetLampStateOptions options,
        uint keepAliveMs, uint source, ushort sourceMask, object context, bool includeWhite, ushort fadeTime)
    {
        return SetLampState(target, state, master, options, keepAliveMs, (ushort)source, sourceMask, context, includeWhite, fadeTime);
    }
}

/// <summary>
/// The version record as the ZigBee prompt reads it (FrameworkIdentification): the software the device runs (the
/// record's version, FirmwareVersion2's layout: major, minor) and its hardware version (the build configuration, as
/// versionData reads it); null without a reply.
/// </summary>
public partial class VersionInfoResponse
{
    public FrameworkIdentification FrameworkIdentification
    {
        get { return Version != null ? new FrameworkIdentification((byte)Version.Body.Route.TypeCode, Version.Body.Route.FlagBits, Version.Body.Port) : null; }
    }
}

/// <summary>
/// A lamp's status as the installation home reads it: the telemetry its GetLampTelemetryResponse holds (010's
/// DataMessage: temperature reading, power cycle count, time on), and whether such a reply came.
/// </summary>
public class LampStatusResponse : StatusResponseHandler3
{
    private DataMessage Record
    {
        get { return ReplyPacket != null ? ReplyPacket.Payload as DataMessage : null; }
    }

    public bool ResponseReceived
    {
        get { return Record != null; }
    }

    public LampTelemetry Response
    {
        get { return Record != null ? Record.Data : null; }
    }
}

/// <summary>What a device runs (its software's major and minor version) and its hardware version.</summary>
public class FrameworkIdentification
{
    public byte softwareRevisionMajor;
    public ushort softwareRevisionMinor;
    public ushort hardwareVersion;

    public FrameworkIdentification(byte major, ushort minor, ushort hardware)
    {
        softwareRevisionMajor = major;
        softwareRevisionMinor = minor;
        hardwareVersion = hardware;
    }
}
