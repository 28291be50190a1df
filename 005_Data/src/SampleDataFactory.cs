/*
 * Builds in-memory sample lighting-control objects, from single settings and devices up to a
 * complete template project. The public Create methods each build one object with fixed values,
 * mostly text from StringTable, and often attach it to a project, satellite or keypad passed in.
 * CreateProject calls them through the private Add helpers in a set order, so later steps can read
 * what earlier ones left in the project's collections. One instance carries the NextId counter,
 * which most builders read and advance. The ids, channels and name suffixes an object receives
 * therefore depend on every call made before it on the same factory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using Oblania.Controller.Helpers;

/// <summary>
/// Builds sample projects and their parts with default properties.
/// </summary>
public class SampleDataFactory
{
	/// <summary>
	/// Running counter shared by all builders; each one that takes an id reads it and then
	/// post-increments it, so values climb by one per use and this class never resets them. Casts
	/// to ushort keep only the low 16 bits in the default unchecked context, so a value of 65536
	/// becomes 0.
	/// </summary>
	public int NextId;

	/// <summary>
	/// Returns a <see cref="ControllerInfo"/> with default properties
	/// </summary>
	public ControllerInfo CreateControllerInfo()
	{
		// Every field comes from a constant or the clock; InstalledAt and LastSeenAt are two
		// separate reads of SystemClock.Now, so they can differ by the time between the reads.
		var retVal = new ControllerInfo();
		retVal.FirmwareVersion = StringTable.Get(10096);
		retVal.HardwareVersion = StringTable.Get(10086);
		retVal.InstalledAt = SystemClock.Now;
		retVal.LastSeenAt = SystemClock.Now;
		retVal.SerialNumber = StringTable.Get(10000);
		retVal.Name = StringTable.Get(9992);
		retVal.Model = StringTable.Get(9985);
		return retVal;
	}

	/// <summary>
	/// Returns a <see cref="FirmwareRelease"/> with default properties
	/// </summary>
	public FirmwareRelease CreateModuleDescriptor()
	{
		var retVal = new FirmwareRelease();
		retVal.Title = StringTable.Get(10037);
		// The firmware path is a DownloadLink object that holds the URL text, not a plain string.
		var link = new DownloadLink();
		link.Url = StringTable.Get(10023);
		retVal.FirmwarePath = link;
		retVal.CustomerReleaseNotes = StringTable.Get(9457);
		return retVal;
	}

	/// <summary>
	/// Returns a fully populated template <see cref="Project"/>
	/// </summary>
	public Project CreateProject()
	{
		// Starts from CreateDefaultProject, which already holds one level, one room and one
		// network, then marks the result as a public template with a fresh TemplateId.
		var retVal = CreateDefaultProject();
		retVal.TemplateId = Guid.NewGuid();
		retVal.IsTemplate = true;
		retVal.IsPublicTemplate = true;
		// The order of the steps below matters. Later steps read the project's collections with
		// First, which throws InvalidOperationException on an empty sequence, so each step expects
		// the ones above it to have left at least one satellite, keypad, group, network or hub
		// there.
		AddZone(retVal);
		AddOutputFixtureGroup(2, retVal);
		AddSatelliteFixtureGroups(1, retVal, 2);
		// This satellite hosts the DMX fixture, analog channels, time triggers and DMX trigger
		// built in the steps below.
		var satellite = retVal.Satellites.First();
		retVal.PrimaryDevice = satellite;
		AddKeypadScenes(retVal, satellite);
		AddX2Keypad(retVal);
		AddDistributedController(retVal);
		// Links the first keypad in project.Keypads to the last one as its master. Two keypads are
		// built above, but if the collection held only one, that keypad would become its own
		// master.
		var firstKeypad = retVal.Keypads.First();
		var lastKeypad = retVal.Keypads.Last();
		firstKeypad.MasterKeypad = lastKeypad;
		AddTimeTriggerEntries(retVal, satellite);
		AddAnalogDevices(retVal, satellite);
		AddColorSettings(retVal, satellite);
		AddSnapshots(retVal);
		AddHub(retVal);
		// AddHub stores the first network's Id on the hub, and this line points that network back
		// at the first hub, so the link is set in both directions.
		retVal.Networks.First().Hub = retVal.Hubs.First();
		retVal.Groups.First().AddDescriptor(StringTable.Get(9440));
		retVal.Groups.First().AddDescriptor(StringTable.Get(9444));
		// The same two descriptors go on the first group and on the first scene state;
		// SceneStates.First expects the keypad scene step above to have produced at least one.
		retVal.SceneStates.First().AddGroupDescriptor(StringTable.Get(9440));
		retVal.SceneStates.First().AddGroupDescriptor(StringTable.Get(9444));
		return retVal;
	}

	/// <summary>
	/// Returns a non-public <see cref="LightSetting"/> with default properties
	/// </summary>
	public LightSetting CreateEffect(string content, LightSetting.ContentKind contentKind)
	{
		// Builds a private, active setting whose title repeats the content text. Intensity starts
		// at 100, the X and Y values at the midpoint 0.5, and WhiteSpectrum at 75.
		var retVal = new LightSetting();
		retVal.CreatedAt = SystemClock.Now;
		retVal.UpdatedAt = SystemClock.Now;
		retVal.Content = content;
		retVal.ContentType = contentKind;
		retVal.Intensity = 100d;
		retVal.XValue = 0.5;
		retVal.YValue = 0.5;
		retVal.WhiteSpectrum = 75;
		retVal.IsPublic = false;
		retVal.IsActive = true;
		retVal.Title = content;
		return retVal;
	}

	/// <summary>
	/// Returns a public <see cref="LightSetting"/> with default properties
	/// </summary>
	public LightSetting CreateStaticEffect(string content, LightSetting.ContentKind contentKind)
	{
		// Uses the same values as CreateEffect but is marked public, and it leaves IsActive and
		// Title as the LightSetting constructor sets them.
		var retVal = new LightSetting();
		retVal.CreatedAt = SystemClock.Now;
		retVal.UpdatedAt = SystemClock.Now;
		retVal.Content = content;
		retVal.ContentType = contentKind;
		retVal.Intensity = 100d;
		retVal.XValue = 0.5;
		retVal.YValue = 0.5;
		retVal.WhiteSpectrum = 75;
		retVal.IsPublic = true;
		return retVal;
	}

	/// <summary>
	/// Returns a non-public <see cref="LightGroup"/> holding five settings
	/// </summary>
	public LightGroup CreateFadeSequence()
	{
		var retVal = new LightGroup();
		retVal.CreatedAt = SystemClock.Now;
		retVal.UpdatedAt = SystemClock.Now;
		retVal.Title = StringTable.Get(9368);
		retVal.IsPublic = false;
		// Each setting's content and title are the looked-up text followed by the loop index, so
		// the five entries end in 0 through 4; none of them advances NextId.
		for (var i = 0; i < 5; i++)
		{
			retVal.Settings.Add(CreateEffect(StringTable.Get(9361) + i, LightSetting.ContentKind.Cct));
		}
		return retVal;
	}

	/// <summary>
	/// Returns a public <see cref="LightGroup"/> holding five settings
	/// </summary>
	public LightGroup CreateStrobeSequence()
	{
		// Same shape and title as CreateFadeSequence, but the group and its five settings come
		// from CreateStaticEffect and are public.
		var retVal = new LightGroup();
		retVal.CreatedAt = SystemClock.Now;
		retVal.UpdatedAt = SystemClock.Now;
		retVal.Title = StringTable.Get(9368);
		retVal.IsPublic = true;
		for (var i = 0; i < 5; i++)
		{
			retVal.Settings.Add(CreateStaticEffect(StringTable.Get(9361) + i, LightSetting.ContentKind.Cct));
		}
		return retVal;
	}

	/// <summary>
	/// Returns a <see cref="Project"/> with default properties
	/// </summary>
	public Project CreateDefaultProject()
	{
		// Builds the base project for CreateProject. A level, a room on that level and a primary
		// network are created here before any device, so later device setup can pick the first
		// level and network.
		var retVal = new Project();
		retVal.Title = StringTable.Get(9358);
		retVal.IsActive = true;
		retVal.IsSecureInstallation = false;
		retVal.SyncStatus = EmergencyState.Normal;
		retVal.NetworkType = SceneMode.Dynamic;
		// Fills the 16-byte key from the cryptographic generator; GetNonZeroBytes keeps every byte
		// in the range 1 to 255.
		var rng = new RNGCryptoServiceProvider();
		var key = new byte[16];
		rng.GetNonZeroBytes(key);
		retVal.KetranetKey = key;
		retVal.RemoteAccessEnabled = true;
		// The level is built first because the room built next takes it as its Level.
		var level = CreateUniverse(retVal);
		CreateOutput(retVal, level);
		CreateChannelSettings(retVal);
		// One looked-up version string serves as the required firmware version for all six device
		// kinds.
		var version = StringTable.Get(9407);
		retVal.RequiredDistributedControllerFwVersion = version;
		retVal.RequiredHubFwVersion = version;
		retVal.RequiredKeypadFwVersion = version;
		retVal.RequiredLampFwVersion = version;
		retVal.RequiredLinearFwVersion = version;
		retVal.RequiredSatelliteFwVersion = version;
		return retVal;
	}

	/// <summary>
	/// Returns a <see cref="LevelRecord"/> with default properties
	/// </summary>
	public LevelRecord CreateUniverse(Project project)
	{
		var retVal = new LevelRecord(project);
		// Always numbered 1, so a second call gives another level with the same number.
		retVal.LevelNumber = 1;
		retVal.Name = StringTable.Get(9393);
		return retVal;
	}

	/// <summary>
	/// Returns a <see cref="Room"/> on the given level
	/// </summary>
	public Room CreateOutput(Project project, LevelRecord level)
	{
		var retVal = new Room(project);
		retVal.Name = StringTable.Get(9385);
		// Links the room to the level passed in; CreateDefaultProject does not keep the returned
		// room.
		retVal.Level = level;
		return retVal;
	}

	/// <summary>
	/// Returns a <see cref="Network2"/> with default properties
	/// </summary>
	public Network2 CreateChannelSettings(Project project)
	{
		var retVal = new Network2(project);
		retVal.Channel = StringTable.Get(9383);
		retVal.SubnetMask = StringTable.Get(9306);
		retVal.IpAddress = StringTable.Get(9322);
		retVal.DnsServer = StringTable.Get(9324);
		retVal.Gateway = StringTable.Get(9236);
		// All address fields are looked-up text, and the channel kind is fixed to Primary.
		retVal.ChannelType = Network2.ChannelKind.Primary;
		return retVal;
	}

	/// <summary>
	/// Returns a <see cref="LightingGroup"/> with default properties
	/// </summary>
	public LightingGroup CreatePart(Project project)
	{
		var retVal = new LightingGroup(project);
		// NextGroupName advances NextId before LogicalAddress reads it, so the two differ by one.
		// With NextId at 3, the name ends in 3, LogicalAddress is 4 and NextId is left at 5.
		retVal.Name = NextGroupName();
		// Takes the project's first level, or null if the project has none.
		retVal.Level = project.Levels.FirstOrDefault();
		retVal.Parent = project;
		retVal.LogicalAddress = (ushort)NextId++;
		retVal.MinBrightness = Defaults.Origin.X;
		retVal.MaxBrightness = Defaults.Origin.Y;
		retVal.FadeInSeconds = 100d;
		retVal.FadeOutSeconds = 75d;
		retVal.TemplateId = Guid.NewGuid();
		return retVal;
	}

	/// <summary>
	/// Returns a <see cref="DmxOutFixture"/> attached to the given satellite
	/// </summary>
	public DmxOutFixture CreateDimmer(Project project, SatelliteDevice satellite)
	{
		var retVal = new DmxOutFixture(project);
		// The name reads NextId before the increment below, so the name suffix and OblaniaChannel
		// share one value.
		retVal.Name = StringTable.Get(9276) + NextId;
		retVal.SatelliteLink = satellite;
		// For example, NextId 7 gives the name suffix 7 and OblaniaChannel 7, and leaves NextId at
		// 8.
		retVal.OblaniaChannel = (ushort)NextId++;
		retVal.Profile = DmxFixtureTypes.Generic;
		retVal.DmxSlot = 1;
		// Adds the fixture to the satellite only after SatelliteLink and the channel values are
		// set.
		satellite.AttachSubItem(retVal);
		return retVal;
	}

	/// <summary>
	/// Returns a <see cref="LampState"/> with default properties
	/// </summary>
	public Oblania.Data.LampState CreateFixtureProfile()
	{
		// A generic lamp state with a 5-second fade and a Cct of 1000. It is tied to no project or
		// device until AddDimmerCueItem puts it on a light state.
		var retVal = new Oblania.Data.LampState();
		retVal.Profile = DmxFixtureTypes.Generic;
		retVal.FadeRateSeconds = 5;
		retVal.Cct = 1000;
		return retVal;
	}

	/// <summary>
	/// Returns an analog output channel attached to the given satellite
	/// </summary>
	public AnalogOutputDevice CreateAnalogChannel(Project project, SatelliteDevice satellite)
	{
		// Relay output on port 3 with the zero-to-ten dimming profile, in source mode; the name
		// suffix consumes one NextId.
		var retVal = new AnalogOutputDevice(project);
		retVal.Name = StringTable.Get(9263) + NextId++;
		retVal.IoDirection = ControlKind.Output;
		retVal.HardwareConfiguration = AioHardwareConfig.Relay;
		retVal.Profile = Oblania.Controller.Controller.AnalogProfile.ZeroToTenDimming;
		retVal.FirstPortNumber = 3u;
		retVal.NumberOfPorts = 1u;
		retVal.SinkOrSourceMode = DirectionType.Source;
		satellite.AttachInput(retVal);
		return retVal;
	}

	/// <summary>
	/// Returns an analog input channel linked to the given keypad
	/// </summary>
	public AnalogOutputDevice CreateLayerChannel(Project project, SatelliteDevice satellite, Keypad keypad)
	{
		// Input on port 2 with the keypad-input profile, linked to the keypad passed in. Like
		// every analog channel here, it is added to the satellite through AttachInput whether it
		// is an input or an output.
		var retVal = new AnalogOutputDevice(project);
		retVal.Name = StringTable.Get(9688) + NextId++;
		retVal.IoDirection = ControlKind.Input;
		retVal.HardwareConfiguration = AioHardwareConfig.ZeroToTenVolt;
		retVal.Profile = Oblania.Controller.Controller.AnalogProfile.KeypadInput;
		retVal.FirstPortNumber = 2u;
		retVal.NumberOfPorts = 1u;
		retVal.SinkOrSourceMode = DirectionType.Sink;
		retVal.LinkedKeypad = keypad;
		satellite.AttachInput(retVal);
		return retVal;
	}

	/// <summary>
	/// Returns a ganged analog output channel attached to the given satellite
	/// </summary>
	public AnalogOutputDevice CreatePulseChannel(Project project, SatelliteDevice satellite)
	{
		// A ganged output spanning two ports from port 1, with off and on voltages of 1.5 and 9.5.
		// Its name has no numeric suffix, so it leaves NextId unchanged.
		var retVal = new AnalogOutputDevice(project);
		retVal.Name = StringTable.Get(9674);
		retVal.IoDirection = ControlKind.Output;
		retVal.HardwareConfiguration = AioHardwareConfig.ZeroToTenVolt;
		retVal.Profile = Oblania.Controller.Controller.AnalogProfile.GangedOutput;
		retVal.FirstPortNumber = 1u;
		retVal.NumberOfPorts = 2u;
		retVal.SinkOrSourceMode = DirectionType.Sink;
		retVal.GangedOutputOffVoltage = 1.5;
		retVal.GangedOutputOnVoltage = 9.5;
		satellite.AttachInput(retVal);
		return retVal;
	}

	/// <summary>
	/// Returns an analog input channel with its own master group
	/// </summary>
	public AnalogOutputDevice CreateRampChannel(Project project, SatelliteDevice satellite)
	{
		// Occupancy-sensor input on port 1 with on and off fade times of 5. It takes two ids, the
		// name suffix first and the master group after attachment: with NextId at 20, the name
		// ends in 20, the master group gets 21 and NextId is left at 22.
		var retVal = new AnalogOutputDevice(project);
		retVal.Name = StringTable.Get(9668) + NextId++;
		retVal.IoDirection = ControlKind.Input;
		retVal.HardwareConfiguration = AioHardwareConfig.Relay;
		retVal.Profile = Oblania.Controller.Controller.AnalogProfile.OccupancySensor;
		retVal.FirstPortNumber = 1u;
		retVal.NumberOfPorts = 1u;
		retVal.OnFadeTime = 5u;
		retVal.OffFadeTime = 5u;
		satellite.AttachInput(retVal);
		retVal.MasterGroup = new MasterGroup((ushort)NextId++, project);
		return retVal;
	}

	/// <summary>
	/// Returns an analog output channel without a profile
	/// </summary>
	public AnalogOutputDevice CreateToggleChannel(Project project, SatelliteDevice satellite)
	{
		// Output on port 1 with no Profile assigned, so it keeps whatever the constructor leaves.
		// CreateProject uses it as the analog target in each keypad scene.
		var retVal = new AnalogOutputDevice(project);
		retVal.Name = StringTable.Get(9714) + NextId++;
		retVal.IoDirection = ControlKind.Output;
		retVal.HardwareConfiguration = AioHardwareConfig.ZeroToTenVolt;
		retVal.FirstPortNumber = 1u;
		retVal.NumberOfPorts = 1u;
		retVal.SinkOrSourceMode = DirectionType.Sink;
		satellite.AttachInput(retVal);
		return retVal;
	}

	/// <summary>
	/// Returns a <see cref="DimmerOutput"/> with default properties
	/// </summary>
	public DimmerOutput CreateStrobeSettings()
	{
		// Analog output values for a scene, with 23 percent output voltage and a 2-second fade;
		// AddAnalogCueItem puts it on a light state.
		var retVal = new DimmerOutput();
		retVal.AioHardwareConfiguration = AioHardwareConfig.ZeroToTenVolt;
		retVal.OutputVoltagePercent = 23u;
		retVal.FadeTimeSeconds = 2u;
		return retVal;
	}

	/// <summary>
	/// Assigns the default properties of a <see cref="Device"/>
	/// </summary>
	public Device InitializeDevice(Device device, Project project)
	{
		// Sets the defaults shared by the device builders below and returns the same instance, so
		// callers can cast the result back with as to the type they constructed.
		device.Parent = project;
		// Status and Schedule take the project's first level and first network, or null if the
		// project has none yet.
		device.Status = project.Levels.FirstOrDefault();
		device.Schedule = project.Networks.FirstOrDefault();
		device.DisplayOrder = 0;
		device.SerialNumber = StringTable.Get(9708);
		device.Model = StringTable.Get(9764);
		device.ProvisioningStatus = Device.DeviceStatus.Provisioned;
		device.Rotation = 0d;
		device.PositionX = 0d;
		device.PositionY = 0d;
		// Every device built through this method starts with this same logical address and MAC
		// value.
		device.LogicalAddress = 555;
		device.MacAddress = 3781220556280610ul;
		device.FirmwareVersion = StringTable.Get(9700);
		return device;
	}

	/// <summary>
	/// Returns a <see cref="SatelliteDevice"/> with default properties
	/// </summary>
	public SatelliteDevice CreateFixtureGroup(Project project)
	{
		var retVal = InitializeDevice(new SatelliteDevice(project, DeviceFamilies.DeviceFamilyType.Satellite), project) as SatelliteDevice;
		// The returned satellite has no children; CreateFixtureGroupWithFixtures and
		// CreateFixtureGroupSet add lamps to it.
		retVal.Label = StringTable.Get(9624);
		return retVal;
	}

	/// <summary>
	/// Returns a <see cref="Hub"/> with default properties
	/// </summary>
	public Hub CreateControllerDevice(Project project)
	{
		// A hub with only the shared device defaults; AddHub builds and configures its own hub
		// instead of calling this.
		var retVal = InitializeDevice(new Hub(project), project) as Hub;
		return retVal;
	}

	/// <summary>
	/// Returns a <see cref="UsbDevice"/> with default properties
	/// </summary>
	public UsbDevice CreateZone(Project project)
	{
		// CreateProject reaches this through AddZone, which discards the returned device.
		var retVal = InitializeDevice(new UsbDevice(project), project) as UsbDevice;
		return retVal;
	}

	/// <summary>
	/// Returns a <see cref="SatelliteDevice"/> holding the given number of lamps
	/// </summary>
	public SatelliteDevice CreateFixtureGroupWithFixtures(Project project, int numLamps = 40)
	{
		var retVal = CreateFixtureGroup(project);
		// A count of zero or less skips the loop and returns a satellite without lamps.
		for (var i = 0; i < numLamps; i++)
		{
			var lamp = CreateFixtureWithChannels(project, retVal);
			// Overrides the channel 0 set by CreateFixture, so the lamps are numbered 0 to
			// numLamps minus 1 in attach order; each lamp also consumes one NextId for its default
			// name.
			lamp.Channel = i;
			retVal.AttachChildDevice(lamp);
		}
		return retVal;
	}

	/// <summary>
	/// Returns fifty satellites with forty lamps each
	/// </summary>
	public HashSet<SatelliteDevice> CreateFixtureGroupSet(Project project, LevelRecord level, Network2 network)
	{
		var retVal = new HashSet<SatelliteDevice>();
		// Builds 50 satellites of 40 lamps each, 2,000 lamps in all, which advances NextId by
		// 2,000. These lamps keep the channel 0 set by CreateFixture.
		for (var i = 0; i < 50; i++)
		{
			var satellite = CreateFixtureGroup(project);
			for (var j = 0; j < 40; j++)
			{
				var lamp = CreateFixtureWithChannels(project, satellite);
				satellite.AttachChildDevice(lamp);
			}
			retVal.Add(satellite);
		}
		return retVal;
	}

	/// <summary>
	/// Returns a <see cref="Keypad"/> with twelve buttons
	/// </summary>
	public Keypad CreateLayer(Project project)
	{
		// Builds a standard keypad, gives it a master group on the next id and then adds twelve
		// buttons, so one keypad consumes 13 ids. With NextId at 40, the group takes 40, the
		// buttons take 41 to 52, and NextId ends at 53.
		var retVal = InitializeDevice(new Keypad(project, false, 5), project) as Keypad;
		retVal.LockStyle = Keypad.LockStyle2.Standard;
		retVal.KeypadType = KeypadType.Standard;
		retVal.Group = new MasterGroup((ushort)NextId++, project);
		retVal.TemplateId = Guid.NewGuid();
		return AddSlots(retVal);
	}

	/// <summary>
	/// Returns a <see cref="DistributedControllerDevice"/> with default properties
	/// </summary>
	public DistributedControllerDevice CreateLightSource(Project project)
	{
		var retVal = InitializeDevice(new DistributedControllerDevice(project, 0u), project) as DistributedControllerDevice;
		// A distributed controller with the shared device defaults and its device type;
		// AddDistributedController attaches a dimmer to it.
		retVal.DeviceType = Oblania.Controller.Controller.DeviceTypes.DistributedController;
		return retVal;
	}

	/// <summary>
	/// Adds twelve buttons to the given keypad
	/// </summary>
	public Keypad AddSlots(Keypad keypad)
	{
		for (var i = 0; i < 12; i++)
		{
			// Buttons are numbered 0 to 11 and named with the same index, while their ids come
			// from NextId. Each button is non-latching, has a linear curve and brightness 100, and
			// gets its own new master group on the keypad's parent project.
			var button = new KeypadButton(StringTable.Get(9616) + i, i, NextId++, keypad, keypad.Parent);
			button.TemplateId = Guid.NewGuid();
			button.Curve = CurveType.Linear;
			button.Brightness = 100;
			button.IsLatching = false;
			button.Group = new MasterGroup(keypad.Parent);
			keypad.AssignButtonToThis(button);
		}
		return keypad;
	}

	/// <summary>
	/// Returns a <see cref="LampDevice"/> with default properties
	/// </summary>
	public LampDevice CreateFixture(Project project)
	{
		var retVal = InitializeDevice(new LampDevice(project), project) as LampDevice;
		retVal.DeviceType = Oblania.Controller.Controller.DeviceTypes.Lamp;
		retVal.Channel = 0;
		// Only the loads the lamp already has at this point get these values. Emitters that
		// CreateFixtureWithOutput, CreateFixtureWithInput or CreateFixtureWithChannels attach
		// afterwards do not pass through this loop.
		foreach (var emitter in retVal.ConnectedLoads)
		{
			emitter.MinBrightness = Defaults.Origin.X;
			emitter.MaxBrightness = Defaults.Origin.Y;
			emitter.FadeInSeconds = 100d;
			emitter.FadeOutSeconds = 75d;
		}
		retVal.ChipVersion = StringTable.Get(9621);
		return retVal;
	}

	/// <summary>
	/// Returns an emergency output <see cref="LampDevice"/> with one load
	/// </summary>
	public LampDevice CreateFixtureWithOutput(Project project)
	{
		var retVal = CreateFixture(project);
		// The default name is the next id as text, so this consumes one NextId. The lamp is marked
		// as an emergency output with one emitter linked back to it.
		retVal.SetDefaultName((NextId++).ToString());
		retVal.LampKind = LinkState.Output;
		retVal.EmergencyLamp = true;
		var emitter = new Emitter(project);
		emitter.Lamp = retVal;
		retVal.AttachLoad(emitter);
		return retVal;
	}

	/// <summary>
	/// Returns an emergency input <see cref="LampDevice"/> with one load
	/// </summary>
	public LampDevice CreateFixtureWithInput(Project project)
	{
		var retVal = CreateFixture(project);
		// Mirrors CreateFixtureWithOutput with LampKind set to Input.
		retVal.SetDefaultName((NextId++).ToString());
		retVal.LampKind = LinkState.Input;
		retVal.EmergencyLamp = true;
		var emitter = new Emitter(project);
		emitter.Lamp = retVal;
		retVal.AttachLoad(emitter);
		return retVal;
	}

	/// <summary>
	/// Returns a <see cref="LampDevice"/> with six sub channels linked to the given satellite
	/// </summary>
	public LampDevice CreateFixtureWithChannels(Project project, SatelliteDevice satellite)
	{
		var retVal = CreateFixture(project);
		// Each lamp consumes one NextId for its name and carries six emitters with SubChannel 0 to
		// 5, all linked back to the lamp. The satellite is stored as LinkedSatellite, but the
		// caller does the attaching as a child.
		retVal.SetDefaultName((NextId++).ToString());
		retVal.LampKind = LinkState.Channels;
		retVal.EmergencyLamp = true;
		retVal.LinkedSatellite = satellite;
		for (var i = 0; i < 6; i++)
		{
			var emitter = new Emitter(project);
			emitter.SubChannel = i;
			emitter.Lamp = retVal;
			retVal.AttachLoad(emitter);
		}
		return retVal;
	}

	/// <summary>
	/// Returns a <see cref="Scene"/> with default properties
	/// </summary>
	public Scene CreateCue(Project project)
	{
		var retVal = new Scene(project);
		retVal.TemplateId = Guid.NewGuid();
		// The name suffix and LogicalId share one NextId value before it advances. With NextId at
		// 9, the scene is named with 9, has LogicalId 9, and leaves NextId at 10.
		retVal.Name = StringTable.Get(9611) + NextId;
		retVal.LogicalId = NextId++;
		retVal.SceneType = Scene.SceneKind.Default;
		// Button names go into a HashSet, so if the two looked-up texts were equal, only one would
		// be kept.
		var buttonNames = new HashSet<string>();
		buttonNames.Add(StringTable.Get(9602));
		buttonNames.Add(StringTable.Get(9606));
		retVal.ButtonNames = buttonNames;
		return retVal;
	}

	/// <summary>
	/// Adds a <see cref="LightState"/> for the given target to the scene
	/// </summary>
	public LightState AddCueItem(Scene scene, ContentTarget target)
	{
		// The light state is built on scene.Location, the project passed through CreateWiring
		// below as well, and is added to the scene only after its values are set.
		var retVal = new LightState(scene.Location);
		retVal.FirstContentTarget = target;
		retVal.Scene = scene;
		retVal.Temperature = Defaults.Origin.X;
		retVal.Humidity = Defaults.Origin.Y;
		retVal.Pressure = 100d;
		retVal.Co2Level = 75d;
		retVal.DimmerOutputValue = 90u;
		scene.AddLightState(retVal);
		return retVal;
	}

	/// <summary>
	/// Adds a <see cref="LightState"/> with spectrum content for the given target to the scene
	/// </summary>
	public LightState AddCueReference(Scene scene, ContentTarget target)
	{
		var retVal = new LightState(scene.Location);
		retVal.FirstContentTarget = target;
		// The spectrum setting comes from CreateEffect, so it is private and active. CreateWiring
		// builds a dimming curve record for it that takes three more ids; the returned curve is
		// not kept here.
		var setting = CreateEffect(LightSetting.GetDefaultHeader(), LightSetting.ContentKind.Spectrum);
		CreateWiring(scene.Location, setting);
		retVal.ContentAttributes = setting;
		scene.AddLightState(retVal);
		return retVal;
	}

	/// <summary>
	/// Adds a <see cref="LightState"/> for a DMX fixture to the scene
	/// </summary>
	public LightState AddDimmerCueItem(Scene scene, DmxOutFixture fixture, Oblania.Data.LampState lampState)
	{
		// Uses the same fixed values as AddCueItem, but the DMX output values come from the lamp
		// state passed in.
		var retVal = new LightState(scene.Location);
		retVal.FirstContentTarget = fixture;
		retVal.Temperature = Defaults.Origin.X;
		retVal.Humidity = Defaults.Origin.Y;
		retVal.Pressure = 100d;
		retVal.Co2Level = 75d;
		retVal.DmxOutputAttributes = lampState;
		scene.AddLightState(retVal);
		return retVal;
	}

	/// <summary>
	/// Adds a <see cref="LightState"/> for an analog output to the scene
	/// </summary>
	public LightState AddAnalogCueItem(Scene scene, AnalogOutputDevice output, DimmerOutput dimmerOutput)
	{
		// Like AddDimmerCueItem, but carries analog output values from the DimmerOutput passed in.
		var retVal = new LightState(scene.Location);
		retVal.FirstContentTarget = output;
		retVal.Temperature = Defaults.Origin.X;
		retVal.Humidity = Defaults.Origin.Y;
		retVal.Pressure = 100d;
		retVal.Co2Level = 75d;
		retVal.AnalogIoOutputAttributes = dimmerOutput;
		scene.AddLightState(retVal);
		return retVal;
	}

	/// <summary>
	/// Assigns a trigger for the scene to the given button
	/// </summary>
	public KeypadTrigger AddTransition(Scene scene, KeypadButton button)
	{
		var retVal = new KeypadTrigger(scene.Location);
		// The trigger runs the scene as its alternate content and replaces any trigger the button
		// already had.
		retVal.ContentType = KeypadTrigger.TriggerContentType.Alternate;
		retVal.Options = scene;
		button.Trigger = retVal;
		return retVal;
	}

	/// <summary>
	/// Assigns an extended trigger to the given button
	/// </summary>
	public KeypadTrigger CreateTransitionStep(int step, KeypadButton button)
	{
		// Built on the project of the button's keypad, so the button must already belong to a
		// keypad. It sets an extended trigger with a 3-second initial fade and replaces the
		// button's previous trigger.
		var retVal = new KeypadTrigger(button.Keypad.Parent);
		retVal.ContentType = KeypadTrigger.TriggerContentType.Extended;
		retVal.InitFadeTime = 3d;
		button.Trigger = retVal;
		return retVal;
	}

	/// <summary>
	/// Returns a <see cref="DmxTrigger"/> attached to the given satellite
	/// </summary>
	public DmxTrigger CreateColorSetting(Project project, SatelliteDevice satellite, ContentTarget target)
	{
		var retVal = new DmxTrigger(project);
		// Takes two consecutive ids, the first as Profile and the second as StartChannel. With
		// NextId at 10, these are 10 and 11, and NextId ends at 12.
		retVal.Profile = NextId++;
		retVal.StartChannel = NextId++;
		retVal.ContentTarget = target;
		satellite.AttachChannel(retVal);
		return retVal;
	}

	/// <summary>
	/// Returns a <see cref="DimmingCurve2"/> for the given setting
	/// </summary>
	public DimmingCurve2 CreateWiring(Project project, LightSetting setting)
	{
		var retVal = new DimmingCurve2(project);
		// Copies the setting's Id and draws three consecutive ids for DimId, DtwId and DimCurveId.
		retVal.ContentId = setting.Id;
		retVal.DimId = NextId++;
		retVal.DtwId = NextId++;
		retVal.DimCurveId = NextId++;
		return retVal;
	}

	/// <summary>
	/// Adds a time trigger entry with an override entry, each with four triggers
	/// </summary>
	public void AddTriggers(Project project, SatelliteDevice satellite)
	{
		// Builds a main entry and an override entry, both starting and ending at the current time;
		// the override entry's scene is a branching scene from CreateCue.
		var entry = new TimeTriggerEntry(project);
		entry.TemplateId = Guid.NewGuid();
		// Neither entry name advances NextId, so both entries carry the same suffix; the first id
		// taken here goes to the override scene's CreateCue.
		entry.Name = StringTable.Get(9659) + NextId;
		entry.StartDate = SystemClock.Now;
		entry.EndDate = SystemClock.Now;
		entry.EnableMbOverride = false;
		entry.EntryType = Oblania.Controller.Controller.TimeTriggerEntryType.After;
		entry.EnableMode = EnableMode.Always;
		entry.PhotosensorControlled = true;
		entry.BuildingCodeEnabled = true;
		// FirstOrDefault leaves the building-code keypad null if the project has no keypad yet.
		entry.BuildingCodeKeypad = project.Keypads.FirstOrDefault();
		var overrideEntry = new TimeTriggerEntry(project);
		overrideEntry.Name = StringTable.Get(9659) + NextId;
		overrideEntry.StartDate = SystemClock.Now;
		overrideEntry.EndDate = SystemClock.Now;
		overrideEntry.EnableMbOverride = false;
		overrideEntry.EntryType = Oblania.Controller.Controller.TimeTriggerEntryType.After;
		overrideEntry.EnableMode = EnableMode.Always;
		var scene = CreateCue(project);
		scene.SceneType = Scene.SceneKind.Branching;
		scene.TimeTriggerGroupNum = 5;
		overrideEntry.Scene = scene;
		entry.TriggerOverride = overrideEntry;
		// Each pass adds one trigger to each entry, so each entry ends with four. Every
		// AddInstruction call builds two scenes through CreateCue, so the loop advances NextId by
		// 16.
		for (var i = 0; i < 4; i++)
		{
			AddInstruction(project, satellite, entry);
			AddInstruction(project, satellite, overrideEntry);
		}
	}

	/// <summary>
	/// Adds a <see cref="TimeTrigger"/> for the given device to the entry
	/// </summary>
	public void AddInstruction(Project project, Device device, TimeTriggerEntry entry)
	{
		var trigger = new TimeTrigger(project);
		trigger.Options = CreateCue(project);
		trigger.DeviceRef = device;
		trigger.ManualTime = StringTable.Get(9632);
		trigger.TimeTriggerType = OutputMode.Constant;
		trigger.TimeTriggerEntry = entry;
		trigger.AstronomicalOffset = StringTable.Get(9636);
		trigger.AstronomicalSetting = PhotocellMode.Enabled;
		trigger.LoopTime = 60;
		trigger.LoopOffset = 0;
		trigger.LoopStart = 12;
		trigger.LoopEnd = 0;
		var scene = CreateCue(project);
		scene.TimeTriggerGroupNum = 0;
		trigger.Options = scene;
		entry.Scene = scene;
		// The trigger is registered with the entry through AssignEntry only after its fields and
		// the entry's Scene are set.
		entry.AssignEntry(trigger);
	}

	/// <summary>
	/// Adds two analog triggers to the given device
	/// </summary>
	public void AddConditions(Project project, SatelliteDevice satellite, AnalogOutputDevice device)
	{
		// Both triggers use trigger number 0 and differ by content type; only the first gets a
		// scene, and only the second gets an initial fade of 10.
		var first = new AnalogIOTrigger(project);
		first.Name = StringTable.Get(9544);
		first.Options = CreateCue(project);
		first.TriggerNumber = 0;
		first.ContentType = AnalogIOTrigger.TriggerContentType.Content1;
		var second = new AnalogIOTrigger(project);
		second.Name = StringTable.Get(9542);
		second.TriggerNumber = 0;
		second.ContentType = AnalogIOTrigger.TriggerContentType.Content2;
		second.InitFadeTime = 10d;
		device.AddMember(first);
		device.AddMember(second);
	}

	/// <summary>
	/// Adds a running propagator for the first USB device
	/// </summary>
	public void AddSnapshot(Project project)
	{
		// Copies the first USB device's logical address and MAC, so project.Usbs must hold at
		// least one device or First throws. In CreateProject, the AddZone step runs well before
		// this.
		var propagator = new PropagatorInfo(project);
		propagator.IsRunning = true;
		propagator.PropagatorLogical = project.Usbs.First().LogicalAddress;
		propagator.PropagatorMac = project.Usbs.First().MacAddress;
	}

	private string NextGroupName()
	{
		// Reads and then advances NextId, so each group name gets the next suffix.
		return StringTable.Get(9596) + NextId++;
	}

	private void AddZone(Project project)
	{
		CreateZone(project);
	}

	private void AddHub(Project project)
	{
		// Builds a hub with a static IP, Telnet access and radio channel 49, and ties it to the
		// first network by Id; the hub is not returned.
		var hub = InitializeDevice(new Hub(project), project) as Hub;
		hub.Label = StringTable.Get(9576);
		hub.Description = StringTable.Get(9496);
		hub.NetworkId = project.Networks.First().Id;
		hub.StaticIpEnabled = true;
		hub.IpAddress = StringTable.Get(9502);
		hub.SubnetMask = StringTable.Get(9493);
		hub.Gateway = StringTable.Get(9474);
		hub.TelnetEnabled = true;
		hub.TelnetUsername = StringTable.Get(9532);
		hub.TelnetPassword = StringTable.Get(9526);
		hub.RadioChannel = 49;
	}

	private void AddOutputFixtureGroup(int numLamps, Project project)
	{
		// Creates one lighting group and numLamps output lamps, adding each lamp's loads to the
		// group; each lamp takes one id for its name after the group's two.
		var group = CreatePart(project);
		for (var i = 0; i < numLamps; i++)
		{
			var lamp = CreateFixtureWithOutput(project);
			group.AddDevices(lamp.ConnectedLoads);
		}
	}

	private void AddSatelliteFixtureGroups(int numSatellites, Project project, int numLamps = 40)
	{
		// One group collects the loads of every lamp on every satellite built here. With
		// CreateProject's arguments, that is one satellite of two lamps with six emitters each.
		var group = CreatePart(project);
		for (var i = 0; i < numSatellites; i++)
		{
			var satellite = CreateFixtureGroupWithFixtures(project, numLamps);
			// The foreach casts every child to LampDevice and would throw InvalidCastException if
			// a child of another type were present.
			foreach (LampDevice lamp in satellite.ChildDevices)
			{
				group.AddDevices(lamp.ConnectedLoads);
			}
		}
	}

	private void AddKeypadScenes(Project project, SatelliteDevice satellite)
	{
		// Builds the first keypad and puts two lighting groups on its master group, along with a
		// DMX fixture and a toggle channel on the satellite, all of which every scene below
		// targets.
		var keypad = CreateLayer(project);
		var primaryGroup = CreatePart(project);
		keypad.Group.AddMember(primaryGroup);
		var secondaryGroup = CreatePart(project);
		var dmxFixture = CreateDimmer(project, satellite);
		var toggleChannel = CreateToggleChannel(project, satellite);
		keypad.Group.AddMember(secondaryGroup);
		// Button 0 gets the extended trigger. AddSlots numbered the buttons 0 to 11, so these
		// lookups find a button.
		var firstButton = keypad.Buttons.FirstOrDefault(b => b.ButtonNumber == 0);
		CreateTransitionStep(0, firstButton);
		ConfigureDiagnosticAlerts(keypad);
		// Each of buttons 1 to 4 gets its own scene with four light states and an alternate
		// trigger to that scene. The light states cover the primary group, a spectrum setting on
		// the secondary group, the DMX fixture and the toggle channel. Buttons 5 to 11 are left
		// without triggers.
		for (var buttonNumber = 1; buttonNumber < 5; buttonNumber++)
		{
			var button = keypad.Buttons.FirstOrDefault(b => b.ButtonNumber == buttonNumber);
			var scene = CreateCue(project);
			scene.TimeTriggerGroupNum = 100;
			AddCueItem(scene, primaryGroup);
			AddCueReference(scene, secondaryGroup);
			var lampState = CreateFixtureProfile();
			AddDimmerCueItem(scene, dmxFixture, lampState);
			var dimmerOutput = CreateStrobeSettings();
			AddAnalogCueItem(scene, toggleChannel, dimmerOutput);
			AddTransition(scene, button);
		}
		keypad.IsConfigured = true;
		keypad.PhotosensorControlled = true;
	}

	private void AddX2Keypad(Project project)
	{
		// The second keypad is an X2 model with colour 1 on its first button's LED on and off
		// states, linked to a new dimmer.
		var keypad = CreateLayer(project);
		keypad.IsX2 = true;
		keypad.X2Color = 1;
		keypad.Buttons.First().LedOnColor = 1u;
		keypad.Buttons.First().LedOffColor = 1u;
		var dimmer = new Dimmer(project, StringTable.Get(9506), 1);
		keypad.AssignLinkRecord(dimmer);
	}

	private void AddDistributedController(Project project)
	{
		var controller = CreateLightSource(project);
		// Attaches one new dimmer record to the distributed controller built just above.
		var dimmer = new Dimmer(project, StringTable.Get(9509), 1);
		controller.Attach(dimmer);
	}

	private void ConfigureDiagnosticAlerts(Device device)
	{
		// EnsureAlerts runs first because every line below writes through device.DiagnosticAlerts.
		device.EnsureAlerts(true);
		device.DiagnosticAlerts.EmailAddress = StringTable.Get(8903);
		device.DiagnosticAlerts.SmtpServer = StringTable.Get(8956);
		device.DiagnosticAlerts.Connectivity = Oblania.Controller.Controller.NetworkConnectivity.None;
		device.DiagnosticAlerts.Alerts = Oblania.Controller.Controller.DiagAlerts.Offline | Oblania.Controller.Controller.DiagAlerts.Fault;
		device.DiagnosticAlerts.Threshold = 0;
		// Copies the device's own type but fixes the family to Keypad; the only caller passes a
		// keypad.
		device.DiagnosticAlerts.DeviceType = device.DeviceType;
		device.DiagnosticAlerts.Message = StringTable.Get(8944);
		device.DiagnosticAlerts.ErrorCount = 0u;
		device.DiagnosticAlerts.Family = DeviceFamilies.ProductFamily.Keypad;
	}

	private void AddTimeTriggerEntries(Project project, SatelliteDevice satellite)
	{
		AddTriggers(project, satellite);
	}

	private void AddAnalogDevices(Project project, SatelliteDevice satellite)
	{
		// The ramp channel gets its two analog triggers before its intensities are set. The output
		// channel is linked to the first group and the keypad-input channel to the first keypad,
		// so this step must come after the groups and keypads are built.
		var rampChannel = CreateRampChannel(project, satellite);
		AddConditions(project, satellite, rampChannel);
		rampChannel.OccSensorOnIntensity = 90;
		rampChannel.OnIntensity = 98.5;
		rampChannel.OffIntensity = 0.1;
		rampChannel.SelectedKeypadButtonNum = 1;
		var analogChannel = CreateAnalogChannel(project, satellite);
		analogChannel.AddGroupConfig(project.Groups.First());
		CreateLayerChannel(project, satellite, project.Keypads.First());
		CreatePulseChannel(project, satellite);
	}

	private void AddColorSettings(Project project, SatelliteDevice satellite)
	{
		// Links a DMX trigger on the satellite to the project's first group, which takes two ids.
		CreateColorSetting(project, satellite, project.Groups.First());
	}

	private void AddSnapshots(Project project)
	{
		AddSnapshot(project);
	}
}
