using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;

public class DeviceHub : IAppServices
{
	private const int READY_MODE = 25;

	internal IRecordCollection devices;
	private ISyncEngine sync;
	private IPermissionManager permissions;
	private IPublisherService publisher;
	private IRemoteOperations remote;
	private IFieldMapper mapper;
	private IMembershipService membership;
	internal IStateTracker diagnostics;

	private readonly Project project;
	private bool forSync;

	/// <summary>
	/// The endpoint this hub is connected through.
	/// </summary>
	public Oblania.Data.Endpoint ConnectionEndpoint { get; private set; }

	/// <summary>
	/// Determine if the device collection is served over a message connection
	/// </summary>
	public bool IsConnected
	{
		get
		{
			return this.devices is MqttMessageSender;
		}
	}

	public IPublisherService Publisher
	{
		get
		{
			return this.publisher;
		}
	}

	public IPermissionManager Permissions
	{
		get
		{
			return this.permissions;
		}
	}

	public IRemoteOperations Remote
	{
		get
		{
			return this.remote;
		}
	}

	public IFieldMapper Mapper
	{
		get
		{
			return this.mapper;
		}
	}

	public ISyncEngine Sync
	{
		get
		{
			return this.sync;
		}
	}

	public IMembershipService Membership
	{
		get
		{
			return this.membership;
		}
	}

	public IStateTracker State
	{
		get
		{
			return this.diagnostics;
		}
	}

	/// <summary>
	/// Returns all channels across all clients.
	/// </summary>
	public IEnumerable<ChannelEntity> Modules
	{
		get
		{
			IRecordCollection collection = this.devices;
			return collection.SelectMany(client => client.Channels);
		}
	}

	/// <summary>
	/// Constructor. Initializes the hub using the given device collection.
	/// </summary>
	/// <param name="devices">Device collection to create the hub with.</param>
	/// <param name="project">Project the hub works for.</param>
	/// <param name="endpoint">Endpoint the hub is connected through.</param>
	/// <param name="forSync">Flag whether or not this hub is for sync.</param>
	public DeviceHub(IRecordCollection devices, Project project, Oblania.Data.Endpoint endpoint, bool forSync = false)
	{
		this.forSync = forSync;
		this.ConnectionEndpoint = endpoint;
		this.project = project;
		this.Attach(devices);
	}

	/// <summary>
	/// Change the governing device collection.
	/// </summary>
	/// <param name="devices">Device collection to use with this hub.</param>
	public void Attach(IRecordCollection devices)
	{
		this.devices = devices;
		// Only a DeviceRegistry supplies connection settings; any other collection builds the
		// transport with null settings.
		BridgeSettings settings = this.devices is DeviceRegistry ? (this.devices as DeviceRegistry).Connection : null;
		// Every service is rebuilt from a new factory on each attach, so references taken from the
		// old properties keep pointing at the previous collection.
		ProtocolSessionFactory factory = new ProtocolSessionFactory(this, this.devices, this.project, this.forSync);
		this.publisher = factory.CreateTransport(settings);
		this.permissions = factory.CreateChannel();
		this.sync = factory.CreateMonitor();
		this.remote = factory.CreateEventSink();
		this.mapper = factory.CreateDiagnostics();
		this.membership = factory.CreateTracer();
		// The health probe is created only for a registry; otherwise the previous diagnostics
		// tracker is kept, which is null if none was ever attached.
		if (devices is DeviceRegistry)
		{
			this.diagnostics = factory.CreateHealthProbe();
		}
	}

	/// <summary>
	/// Clear/Reset the hub
	/// </summary>
	public void Clear()
	{
		foreach (DeviceClient client in this.devices)
		{
			client.ClearDevices();
		}
	}

	/// <summary>
	/// Connects the hub to the devices of the given project.
	/// </summary>
	/// <param name="project">Project to connect.</param>
	/// <param name="interval">Interval for a newly created address.</param>
	/// <param name="skipReadyCheck">Flag whether or not to skip waiting for the device to be ready.</param>
	public async Task Connect(Project project, int interval = 15, bool skipReadyCheck = false)
	{
		// Registry mode returns here; the single-device steps below assume the collection is a
		// SingleItemSource.
		if (project.UsesRegistry)
		{
			DeviceRegistry registry = this.devices as DeviceRegistry;
			await registry.Flush(false, true, false, 2, false);

			List<DeviceItem> inactive = registry.InactiveKeys.ToList();
			await this.Publisher.Subscribe(new List<Device>(), null);

			// Inactive devices are reported only after the registry flush and the empty
			// subscription, so those steps still run when this throws; one DeviceError per
			// inactive key is collected into a single exception.
			if (inactive.Any())
			{
				List<ErrorInfo> errors = new List<ErrorInfo>();
				foreach (DeviceItem item in inactive)
				{
					errors.Add(new DeviceError<Device>((Device)item, ResourceStrings.Get(28723) + registry.GetStatus(item)));
				}
				throw new DeviceException(errors);
			}
			return;
		}

		// The record is set as the single-item source's context before the null fallback, so a
		// missing address leaves the context null while the new AddressRecord is used below.
		AddressRecord address = project.Address;
		(this.devices as SingleItemSource).Context = address;
		if (address == null)
		{
			address = new AddressRecord(project, ((DeviceBase)project).Host, interval);
		}

		Device device = null;
		// Both reads go to the first client in the collection and throw DeviceException on
		// failure, so nothing is created or changed unless both succeed.
		ulong identifier = await this.GetIdentifier();
		string name = await this.GetName();

		device = project.FindDevice(identifier);
		if (device == null)
		{
			// A new record gets the next project number and a default name built from that number,
			// e.g. number 3 gives the resource text followed by "3".
			ushort number = project.NextDeviceNumber();
			Device record = new NewDeviceRecord(project);
			record.Identifier = identifier;
			record.Number = number;
			record.Name = ResourceStrings.Get(28787) + record.Number;
			record.State = Device.DeviceState.Online;
			record.EndpointOption = project.EndpointOptions.FirstOrDefault();
			record.Address = address;
			record.HardwareName = name;
			record.Type = (Oblania.Controller.Controller.DeviceTypes)4;
			device = record;
		}
		else
		{
			device.Address = address;
			device.HardwareName = name;
		}

		DeviceChannel channel = DeviceProtocolHelpers.ToDeviceKey(device);
		// The collection is indexed by the same address the device record now carries, so the
		// channel is registered under that address.
		this.devices[address].Register(channel);

		// The ready check is skipped while a debugger is attached or when the caller asks, so the
		// device may stay in its current mode.
		if (!Debugger.IsAttached && !skipReadyCheck)
		{
			await this.WaitForReady();
		}

		await this.Publisher.SubscribeAll(new List<Device>(), address, false);
	}

	/// <summary>
	/// Set the device collection on or off line
	/// </summary>
	/// <param name="online">Online state</param>
	public async Task SetOnline(bool online)
	{
		await this.devices.Flush(online, true, false, 2, false);
	}

	/// <summary>
	/// Saves the given address records
	/// </summary>
	public async Task SendBatch(IEnumerable<AddressRecord> records, bool force)
	{
		await this.devices.SaveAll(records, force);
	}

	/// <summary>
	/// Determines whether the publisher of the given device is active
	/// </summary>
	public bool IsPublisherActive(DeviceItem item)
	{
		// A sync hub reports every publisher as active without querying the collection.
		if (this.forSync)
		{
			return true;
		}
		return this.devices.Find((Device)item).IsActive;
	}

	/// <summary>
	/// Keys of the inactive publishers, empty if there is no registry
	/// </summary>
	public IEnumerable<DeviceItem> PublisherKeys
	{
		get
		{
			// Non-registry collections yield a fresh empty list rather than null.
			if (!(this.devices is DeviceRegistry))
			{
				return new List<DeviceItem>();
			}
			return (this.devices as DeviceRegistry).InactiveKeys;
		}
	}

	/// <summary>
	/// Start disposes the current device collection.
	/// </summary>
	public void Start()
	{
		this.devices.Dispose();
	}

	/// <summary>
	/// Reads the identifier of the first attached device
	/// </summary>
	private async Task<ulong> GetIdentifier()
	{
		DeviceChannel channel = new DeviceChannel();
		// Identifier 0 is sent on the channel used to read the device identifier.
		channel.Identifier = 0UL;
		DeviceClient client = this.devices.First();

		DeviceResult2 result = await TaskRunner.Run<DeviceResult2>(client, () => client.ReadIdentifier(channel), 3, 0);
		if (ResponseHelper.IsSuccess(result))
		{
			return result.Identifier;
		}
		throw new DeviceException(new ResponseErrorInfo(ResourceStrings.Get(26927), result.Status.ToString()));
	}

	/// <summary>
	/// Reads the name of the first attached device
	/// </summary>
	private async Task<string> GetName()
	{
		DeviceClient client = this.devices.First();

		ChannelRequest result = await TaskRunner.Run<ChannelRequest>(client, () => client.ReadName(), 3, 0);
		if (ResponseHelper.IsSuccess(result))
		{
			return TextDecoder.Decode(result.Payload.Bytes);
		}
		throw new DeviceException(new ResponseErrorInfo(ResourceStrings.Get(28749), result.Status.ToString()));
	}

	/// <summary>
	/// Puts the first attached device into ready mode unless it already is
	/// </summary>
	private async Task WaitForReady()
	{
		DeviceClient client = this.devices.First();

		DeviceInfoResult info = await TaskRunner.Run<DeviceInfoResult>(client, () => client.GetInfo(new DeviceChannel((ushort)0, 0UL)), 3, 0);
		// An error reply to the info request is not fatal; it falls through and the mode is set
		// anyway.
		if (!ResponseHelper.IsError(info) && info.Mode == READY_MODE)
		{
			return;
		}

		Response response = await TaskRunner.Run<Response>(client, () => client.SetMode(new DeviceChannel((ushort)0, 0UL), (byte)READY_MODE), 3, 0);
		if (ResponseHelper.IsError(response))
		{
			throw new DeviceException(new ResponseErrorInfo(ResourceStrings.Get(28763), response.Status.ToString()));
		}

		// Fixed two-second pause after a successful mode change before the caller goes on to
		// subscribe.
		await Task.Delay(2000);
	}
}
