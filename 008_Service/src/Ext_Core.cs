/*
 * Builds the service objects for a session from one set of services, records and project, choosing
 * simulated or real implementations by a flag fixed at construction. CommandPlanner turns an alarm
 * entry into a batch of pending frames for its device. The remaining types hold data: device lists
 * for batches and queues, access flags, and a device descriptor whose constructor fills in a
 * default status.
 */
using LampProtocol = EnumCodec;
using Oblania.Types;

public class ProtocolSessionFactory
{
    private readonly IAppServices services;
    private readonly IRecordCollection records;
    private readonly Project project;
    /// <summary>
    /// When true, the transport, channel, monitor and event-sink factories return their simulated
    /// or empty implementations; the diagnostics, tracer and health-probe factories ignore it.
    /// </summary>
    private readonly bool simulate;

    public ProtocolSessionFactory(IAppServices services, IRecordCollection records, Project project, bool simulate)
    {
        this.services = services;
        this.records = records;
        this.project = project;
        this.simulate = simulate;
    }

    /// <summary>
    /// Checks in order: the simulator when simulating, then a CacheLoader over a SingleItemSource,
    /// otherwise a CacheLoader over the records taken as a DeviceRegistry together with the
    /// settings; the settings reach only the first and last of these.
    /// </summary>
    public IPublisherService CreateTransport(BridgeSettings settings)
    {
        if (this.simulate)
        {
            return new DeviceSimulator(settings, this.project);
        }
        if (this.records is SingleItemSource)
        {
            return new CacheLoader(this.services, this.records as SingleItemSource, this.project);
        }
        return new CacheLoader(this.services, this.records as DeviceRegistry, this.project, settings);
    }

    public IPermissionManager CreateChannel()
    {
        if (this.simulate)
        {
            return new SyncService(this.services, this.records);
        }
        return new TreeSynchronizer(this.services, this.records);
    }

    public ISyncEngine CreateMonitor()
    {
        if (this.simulate)
        {
            return new SourceLoader();
        }
        return new DeviceSynchronizer(this.services, this.records);
    }

    public IRemoteOperations CreateEventSink()
    {
        if (this.simulate)
        {
            return new EmptyDataProvider();
        }
        return new LampController(this.records);
    }

    public IFieldMapper CreateDiagnostics()
    {
        return new LampService(this.records);
    }

    public IMembershipService CreateTracer()
    {
        return new DeviceManager(this.records);
    }

    /// <summary>
    /// Passes the records as a DeviceRegistry whatever the simulate flag says.
    /// </summary>
    public IStateTracker CreateHealthProbe()
    {
        return new AsyncGuidResolver(this.records as DeviceRegistry);
    }
}

internal static class CommandPlanner
{
    /// <summary>
    /// Queues two frames for the entry's device, the level frame with its transition ahead of the
    /// state frame built from its payload, both addressed by the same derived device key.
    /// </summary>
    public static BatchCoordinator BuildPlan(AlarmEntry entry)
    {
        var plan = new BatchCoordinator();
        plan.AddPending(entry.Device, FrameBuilder.BuildLevelFrame(DeviceProtocolHelpers.ToDeviceKey(entry.Device), entry.Level, entry.Transition));
        plan.AddPending(entry.Device, FrameBuilder.BuildStateFrame(DeviceProtocolHelpers.ToDeviceKey(entry.Device), entry.GetPayload()));
        return plan;
    }
}

public class ItemBatch
{
    public System.Collections.Generic.List<Device> Items;
}

public class QueueState
{
    public System.Collections.Generic.List<Device> Pending;
    public System.Collections.Generic.List<Device> Completed;
}

public class AccessFlags
{
    public bool IsReadable;
    public bool IsWritable;
    public bool IsLocked;
    public bool IsEnabled;
}

public struct DeviceDescriptor
{
    public ushort PortNumber;
    public LampProtocol.HardwareType HardwareKind;
    public int Address;
    public SyncState Endpoint;
    public Oblania.Generated.OblaniaStatus Status;
    public ProgressCodes.STATUS_CODE StatusCode;
    public bool IsAcknowledged;
    public int RetryCount;
    public int Delay;
    public AddressRecord Settings;

    public DeviceDescriptor(ushort portNumber, LampProtocol.HardwareType hardwareKind, int address, SyncState endpoint, Oblania.Generated.OblaniaStatus status = null, ProgressCodes.STATUS_CODE statusCode = ProgressCodes.STATUS_CODE.OK_SUCCESS, bool isAcknowledged = false, int retryCount = 0, int delay = 0, AddressRecord settings = null)
    {
        this.PortNumber = portNumber;
        this.HardwareKind = hardwareKind;
        this.Address = address;
        this.Endpoint = endpoint;
        // A null status defaults to an OBLANIA_OK status with 0; ReferenceEquals tests for null
        // without going through any overloaded equality operator.
        this.Status = ReferenceEquals(status, null) ? new Oblania.Generated.OblaniaStatus(LampProtocol.OblaniaStatusCode.OBLANIA_OK, 0) : status;
        this.StatusCode = statusCode;
        this.IsAcknowledged = isAcknowledged;
        this.RetryCount = retryCount;
        this.Delay = delay;
        this.Settings = settings;
    }
}
