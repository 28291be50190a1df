/*
 * Assembles an in-memory Project object graph with fixed values, and also builds a few standalone
 * records such as controller info and a firmware release. BuildProject is the entry point. It
 * creates the project with one level, room and network, then adds a USB device, a standalone lamp,
 * a satellite holding 40 six-emitter lamps, a 12-button keypad with scenes, time triggers, I/O
 * inputs with their triggers, a DMX trigger and a propagator record. Every factory that needs a
 * unique number draws it from the shared nextId counter, so the numbers a graph gets depend on how
 * many calls came before. Later steps find items made by earlier ones with First, so the order
 * inside BuildProject matters.
 */
using System.Collections.Generic;
using System.Linq;
using Oblania.Controller.Helpers;

public class SceneBuilder
{
    /// <summary>
    /// Shared counter behind names, logical addresses, channels, ids and master-group numbers. It
    /// starts at 0 and is only ever incremented, never reset. A second BuildProject on the same
    /// instance therefore continues numbering where the first stopped.
    /// </summary>
    public int nextId;

    /// <summary>
    /// Builds a controller record whose text fields come from the string table and whose install
    /// and last-seen times are both the current clock. BuildProject does not call it.
    /// </summary>
    public ControllerInfo CreateProfileConfig()
    {
        var controller = new ControllerInfo();
        controller.DisplayName = StringTable.Get(10096);
        controller.Model = StringTable.Get(10086);
        controller.InstalledAt = SystemClock.Now;
        controller.LastSeenAt = SystemClock.Now;
        controller.SerialNumber = StringTable.Get(10000);
        controller.Name = StringTable.Get(9992);
        controller.FirmwareVersion = StringTable.Get(9985);
        return controller;
    }

    /// <summary>
    /// Builds a firmware release whose FirmwarePath is a new DownloadLink holding only a URL
    /// string. BuildProject does not call it.
    /// </summary>
    public FirmwareRelease CreateLabelNode()
    {
        var release = new FirmwareRelease();
        release.Title = StringTable.Get(10037);
        var link = new DownloadLink();
        link.Url = StringTable.Get(10023);
        release.FirmwarePath = link;
        release.CustomerReleaseNotes = StringTable.Get(9457);
        return release;
    }

    public Project BuildProject()
    {
        // CreateProject also creates the level and network that ApplySequenceDefaults reads later.
        // It therefore has to run before any device is created.
        var project = CreateProject();
        AddUsbDevice(project);
        AddStandaloneLamps(1, project);
        AddSatelliteLamps(1, project);
        // First throws on an empty sequence. This lookup depends on the satellite made in
        // AddSatelliteLamps having reached project.Satellites, so it cannot move above that call.
        var satellite = project.Satellites.First();
        AddKeypadWithScenes(project, satellite, project.Groups);
        AddTimeTriggers(project, satellite);
        AddAnalogInputs(project, satellite);
        AddDmxTrigger(project, satellite);
        // Must stay after AddUsbDevice, because ConfigureFirstStep reads project.Usbs.First().
        AddPropagator(project);
        return project;
    }

    /// <summary>
    /// Private, active light setting with a title, a 0.5/0.5 X/Y point, full intensity and a
    /// WhiteSpectrum of 75. Callers pass the content string and the kind.
    /// </summary>
    public LightSetting CreateDimmerChannel(string content, LightSetting.ContentKind kind)
    {
        var setting = new LightSetting();
        setting.CreatedAt = SystemClock.Now;
        setting.UpdatedAt = SystemClock.Now;
        setting.Content = content;
        setting.ContentType = kind;
        setting.Intensity = 100d;
        setting.XValue = 0.5;
        setting.YValue = 0.5;
        setting.WhiteSpectrum = 75;
        setting.IsPublic = false;
        setting.IsActive = true;
        setting.Title = StringTable.Get(8838);
        return setting;
    }

    /// <summary>
    /// Same values as CreateDimmerChannel, except that the setting is public. It sets neither
    /// IsActive nor Title.
    /// </summary>
    public LightSetting CreatePulseChannel(string content, LightSetting.ContentKind kind)
    {
        var setting = new LightSetting();
        setting.CreatedAt = SystemClock.Now;
        setting.UpdatedAt = SystemClock.Now;
        setting.Content = content;
        setting.ContentType = kind;
        setting.Intensity = 100d;
        setting.XValue = 0.5;
        setting.YValue = 0.5;
        setting.WhiteSpectrum = 75;
        setting.IsPublic = true;
        return setting;
    }

    public LightGroup CreateDimmerBank()
    {
        var group = new LightGroup();
        group.CreatedAt = SystemClock.Now;
        group.UpdatedAt = SystemClock.Now;
        group.Title = StringTable.Get(9368);
        group.IsPublic = false;
        // Adds five channels whose content is the same string-table prefix followed by 0 through
        // 4.
        for (int i = 0; i < 5; i++)
        {
            group.Items.Add(CreateDimmerChannel(StringTable.Get(9361) + i, LightSetting.ContentKind.Cct));
        }

        return group;
    }

    public LightGroup CreatePulseBank()
    {
        var group = new LightGroup();
        group.CreatedAt = SystemClock.Now;
        group.UpdatedAt = SystemClock.Now;
        group.Title = StringTable.Get(9368);
        // Only IsPublic and the use of CreatePulseChannel distinguish this bank from
        // CreateDimmerBank.
        group.IsPublic = true;
        for (int i = 0; i < 5; i++)
        {
            group.Items.Add(CreatePulseChannel(StringTable.Get(9361) + i, LightSetting.ContentKind.Cct));
        }

        return group;
    }

    public Project CreateProject()
    {
        var project = new Project();
        project.Title = StringTable.Get(9358);
        project.IsActive = true;
        project.IsSecureInstallation = false;
        project.SyncStatus = EmergencyState.Normal;
        project.TimeZone = StringTable.Get(8882);
        project.Latitude = 30.26m;
        project.Longitude = -97.74m;
        // The level is created first so it can be handed to the room. The room, the level and the
        // network are only passed the project here and are not stored by this method.
        var level = CreateStageSetup(project);
        CreateActionLink(project, level);
        CreateTrackSet(project);
        return project;
    }

    public LevelRecord CreateStageSetup(Project project)
    {
        // LevelNumber 1 is the only level number the shown code assigns.
        var level = new LevelRecord(project);
        level.LevelNumber = 1;
        level.Name = StringTable.Get(9393);
        return level;
    }

    public Room CreateActionLink(Project project, LevelRecord level)
    {
        var room = new Room(project);
        room.Name = StringTable.Get(9385);
        room.Level = level;
        return room;
    }

    public Network2 CreateTrackSet(Project project)
    {
        var network = new Network2(project);
        network.ChannelName = StringTable.Get(9383);
        network.NetworkName = StringTable.Get(9322);
        network.NetworkKey = StringTable.Get(9236);
        network.Kind = Network2.ChannelKind.Primary;
        return network;
    }

    public LightingGroup GetPatch(Project project)
    {
        return project.CreateGroup();
    }

    public DmxOutFixture CreateFixture(Project project, SatelliteDevice satellite)
    {
        var fixture = new DmxOutFixture(project);
        fixture.Name = StringTable.Get(9276) + nextId;
        fixture.SatelliteLink = satellite;
        // The post-increment gives the name suffix and the channel the same value. For example,
        // with nextId 7 the name ends in "7", OblaniaChannel is 7, and nextId becomes 8.
        fixture.OblaniaChannel = (ushort)nextId++;
        fixture.Profile = (DmxFixtureTypes)21;
        fixture.DmxSlot = 1;
        // Attaches the fixture to the given satellite as well as setting SatelliteLink on the
        // fixture.
        satellite.AttachSubItem(fixture);
        return fixture;
    }

    /// <summary>
    /// Lamp state for DMX output with a 5-second fade and Cct 1000. AddKeypadWithScenes makes a new
    /// one for each scene.
    /// </summary>
    public Oblania.Data.LampState CreateCurveSettings()
    {
        var lampState = new Oblania.Data.LampState();
        lampState.Profile = (DmxFixtureTypes)21;
        lampState.FadeRateSeconds = 5;
        lampState.Cct = 1000;
        return lampState;
    }

    public AnalogOutputDevice CreateAnalogInput(Project project, SatelliteDevice satellite)
    {
        var input = new AnalogOutputDevice(project);
        // Unlike CreateFixture, the counter advances inside the name, so each input's suffix is
        // unique.
        input.Name = StringTable.Get(9263) + nextId++;
        input.IoDirection = ControlKind.Analog;
        input.HardwareConfiguration = HardwareConfigurationType.Input;
        input.Profile = (Oblania.Controller.Controller.AnalogProfile)14;
        // Analog input on port 3 in source mode, one port wide.
        input.FirstPortNumber = 3u;
        input.NumberOfPorts = 1u;
        input.SinkOrSourceMode = DirectionType.Source;
        satellite.AttachInput(input);
        return input;
    }

    public AnalogOutputDevice CreateBinaryInput(Project project, SatelliteDevice satellite)
    {
        var input = new AnalogOutputDevice(project);
        input.Name = StringTable.Get(9668) + nextId++;
        // Digital input on port 1. SinkOrSourceMode is left at whatever the constructor sets.
        input.IoDirection = ControlKind.Digital;
        input.HardwareConfiguration = HardwareConfigurationType.Input;
        input.Profile = (Oblania.Controller.Controller.AnalogProfile)10;
        input.FirstPortNumber = 1u;
        input.NumberOfPorts = 1u;
        satellite.AttachInput(input);
        return input;
    }

    public AnalogOutputDevice CreateToggleInput(Project project, SatelliteDevice satellite)
    {
        var input = new AnalogOutputDevice(project);
        input.Name = StringTable.Get(9714) + nextId++;
        input.IoDirection = ControlKind.Analog;
        // Despite the factory and variable names, HardwareConfiguration is Output, in sink mode on
        // port 1. It is still attached through AttachInput.
        input.HardwareConfiguration = HardwareConfigurationType.Output;
        input.FirstPortNumber = 1u;
        input.NumberOfPorts = 1u;
        input.SinkOrSourceMode = DirectionType.Sink;
        satellite.AttachInput(input);
        return input;
    }

    /// <summary>
    /// Output settings reused per scene by AttachPulseLink: 23 percent output voltage and a
    /// 2-second fade.
    /// </summary>
    public DimmerOutput CreateLinkSettings()
    {
        var output = new DimmerOutput();
        output.AioHardwareConfiguration = HardwareConfigurationType.Output;
        output.OutputVoltagePercent = 23u;
        output.FadeTimeSeconds = 2u;
        return output;
    }

    /// <summary>
    /// Common setup for every device factory. It returns the same instance it receives, so callers
    /// can cast the result back to their own type with as.
    /// </summary>
    public Device ApplySequenceDefaults(Device device, Project project)
    {
        device.Parent = project;
        // FirstOrDefault leaves Status and Schedule null when the project has no level or network.
        // CreateProject is what normally provides both.
        device.Status = project.Levels.FirstOrDefault();
        device.Schedule = project.Networks.FirstOrDefault();
        device.DisplayOrder = 0;
        device.ModelNumber = StringTable.Get(9708);
        device.HardwareRevision = StringTable.Get(9764);
        device.ProvisionStatus = Device.DeviceStatus.Provisioned;
        device.Rotation = 0d;
        device.PositionX = 0d;
        device.PositionY = 0d;
        // In the default unchecked context the ushort cast wraps. For example, nextId 65536 gives
        // address 0, so addresses repeat after 65536 calls.
        device.LogicalAddress = (ushort)nextId++;
        device.MacAddress = 3781220556280610ul;
        return device;
    }

    public SatelliteDevice CreateDeviceGroup(Project project)
    {
        // Consumes three ids: one for the logical address and one for each master group. Secondary
        // is numbered before primary.
        var satellite = ApplySequenceDefaults(new SatelliteDevice(project, DeviceFamilies.DeviceFamilyType.Satellite), project) as SatelliteDevice;
        satellite.Label = StringTable.Get(8866);
        satellite.SecondaryMasterGroup = new MasterGroup((ushort)nextId++, project);
        satellite.PrimaryMasterGroup = new MasterGroup((ushort)nextId++, project);
        return satellite;
    }

    public UsbDevice CreateMarkerGroup(Project project)
    {
        return ApplySequenceDefaults(new UsbDevice(project), project) as UsbDevice;
    }

    /// <summary>
    /// Each lamp consumes two ids, one for its address and one for its name. Starting from nextId
    /// 10, the satellite takes 10–12, the 40 lamps take 13–92, and nextId ends at 93.
    /// </summary>
    public SatelliteDevice CreatePopulatedGroup(Project project)
    {
        var satellite = CreateDeviceGroup(project);
        for (int i = 0; i < 40; i++)
        {
            var lamp = CreateDeviceWithPorts(project, satellite);
            // Overrides the Channel 0 that CreateDevice set, giving lamps channels 0 through 39 in
            // creation order.
            lamp.Channel = i;
            satellite.AttachChildDevice(lamp);
        }

        return satellite;
    }

    /// <summary>
    /// Builds 50 satellites of 40 lamps each, 2000 lamps in all, and consumes 50 × 83 = 4150 ids.
    /// Unlike CreatePopulatedGroup, it leaves every lamp at Channel 0.
    /// </summary>
    public HashSet<SatelliteDevice> CreateGroupSet(Project project, LevelRecord level, Network2 network)
    {
        var satellites = new HashSet<SatelliteDevice>();
        for (int i = 0; i < 50; i++)
        {
            var satellite = CreateDeviceGroup(project);
            for (int j = 0; j < 40; j++)
            {
                var lamp = CreateDeviceWithPorts(project, satellite);
                satellite.AttachChildDevice(lamp);
            }

            satellites.Add(satellite);
        }

        return satellites;
    }

    public Keypad CreateStepGroup(Project project)
    {
        // The keypad gets one id for its address and one for its own master group. AddSteps then
        // adds 12 more ids, one per button.
        var keypad = ApplySequenceDefaults(new Keypad(project, false, 5), project) as Keypad;
        keypad.KeypadType = KeypadType.Standard;
        keypad.Group = new MasterGroup((ushort)nextId++, project);
        return AddSteps(keypad);
    }

    public Keypad AddSteps(Keypad keypad)
    {
        // Creates buttons indexed 0–11, each with a linear curve and full intensity. The label is
        // a string-table prefix followed by the index.
        for (int i = 0; i < 12; i++)
        {
            var button = new KeypadButton(StringTable.Get(9616) + i, i, nextId++, keypad, keypad.Parent);
            button.Curve = CurveType.Linear;
            button.Intensity = 100;
            button.IsHidden = false;
            keypad.AssignButtonToThis(button);
        }

        return keypad;
    }

    public LampDevice CreateDevice(Project project)
    {
        var lamp = ApplySequenceDefaults(new LampDevice(project), project) as LampDevice;
        lamp.DeviceType = (Oblania.Controller.Controller.DeviceTypes)1;
        lamp.Channel = 0;
        // Only loads present right after construction get these brightness, fade and saturation
        // values. The emitters the callers attach afterwards keep their constructor defaults.
        foreach (Emitter emitter in lamp.ConnectedLoads)
        {
            emitter.MinBrightness = Defaults.Origin.X;
            emitter.MaxBrightness = Defaults.Origin.Y;
            emitter.FadeInSeconds = 100d;
            emitter.Saturation = 75d;
        }

        lamp.ChipVersion = StringTable.Get(9621);
        return lamp;
    }

    public LampDevice CreateNumberedDevice(Project project)
    {
        // Standalone lamp with a single emitter. Its default name is the next counter value as a
        // decimal string.
        var lamp = CreateDevice(project);
        lamp.SetDefaultName((nextId++).ToString());
        lamp.LampKind = LinkState.Standalone;
        lamp.EmergencyLamp = true;
        var emitter = new Emitter(project);
        emitter.Lamp = lamp;
        lamp.AttachLoad(emitter);
        return lamp;
    }

    public LampDevice CreateNamedDevice(Project project)
    {
        // Identical to CreateNumberedDevice except that LampKind is Remote. It is not used by
        // BuildProject.
        var lamp = CreateDevice(project);
        lamp.SetDefaultName((nextId++).ToString());
        lamp.LampKind = LinkState.Remote;
        lamp.EmergencyLamp = true;
        var emitter = new Emitter(project);
        emitter.Lamp = lamp;
        lamp.AttachLoad(emitter);
        return lamp;
    }

    public LampDevice CreateDeviceWithPorts(Project project, SatelliteDevice satellite)
    {
        var lamp = CreateDevice(project);
        lamp.SetDefaultName((nextId++).ToString());
        lamp.LampKind = LinkState.Linked;
        lamp.EmergencyLamp = true;
        lamp.LinkedSatellite = satellite;
        // Six emitters on sub-channels 0–5, each pointing back to the lamp through Lamp.
        for (int i = 0; i < 6; i++)
        {
            var emitter = new Emitter(project);
            emitter.SubChannel = i;
            emitter.Lamp = lamp;
            lamp.AttachLoad(emitter);
        }

        return lamp;
    }

    public Scene CreateLane(Project project)
    {
        var scene = new Scene(project);
        // Like CreateFixture, the name suffix and LogicalId share one counter value before it
        // advances.
        scene.Name = StringTable.Get(9611) + nextId;
        scene.LogicalId = nextId++;
        return scene;
    }

    /// <summary>
    /// Links a scene to a content target, such as a lighting group, and sets Scene on the state.
    /// The scene's Location is used as the owner.
    /// </summary>
    public LightState AttachFixtureLink(Scene scene, ContentTarget target)
    {
        var state = new LightState(scene.Location);
        state.FirstContentTarget = target;
        state.Scene = scene;
        state.Temperature = Defaults.Origin.X;
        state.Humidity = Defaults.Origin.Y;
        state.Pressure = 100d;
        state.Co2Level = 75d;
        scene.AddLightState(state);
        return state;
    }

    public LightState AttachConstantLink(Scene scene, ContentTarget target)
    {
        var state = new LightState(scene.Location);
        state.FirstContentTarget = target;
        // The content passed here is replaced by another string on the next line. Kind Spectrum is
        // kept.
        var setting = CreateDimmerChannel(StringTable.Get(8794), LightSetting.ContentKind.Spectrum);
        setting.Content = StringTable.Get(8769);
        // scene.Location goes where a Project is expected. The curve records the setting's Id and
        // uses three further counter values.
        CreateMapping(scene.Location, setting);
        state.ContentAttributes = setting;
        scene.AddLightState(state);
        return state;
    }

    public LightState AttachFixtureSetting(Scene scene, DmxOutFixture fixture, Oblania.Data.LampState lampState)
    {
        var state = new LightState(scene.Location);
        state.FirstContentTarget = fixture;
        state.Temperature = Defaults.Origin.X;
        state.Humidity = Defaults.Origin.Y;
        state.Pressure = 100d;
        state.Co2Level = 75d;
        // DMX-specific attributes travel in DmxOutputAttributes. The target is the fixture rather
        // than a group.
        state.DmxOutputAttributes = lampState;
        scene.AddLightState(state);
        return state;
    }

    public LightState AttachPulseLink(Scene scene, AnalogOutputDevice device, DimmerOutput output)
    {
        var state = new LightState(scene.Location);
        state.FirstContentTarget = device;
        state.Temperature = Defaults.Origin.X;
        state.Humidity = Defaults.Origin.Y;
        state.Pressure = 100d;
        state.Co2Level = 75d;
        // Analog output attributes travel in AnalogIoOutputAttributes. The target is the I/O
        // device.
        state.AnalogIoOutputAttributes = output;
        scene.AddLightState(state);
        return state;
    }

    public KeypadTrigger AssignStep(Scene scene, KeypadButton button)
    {
        var trigger = new KeypadTrigger(scene.Location);
        // Alternate-type trigger whose Options is the existing scene. Assigning it replaces any
        // trigger the button already had.
        trigger.ContentType = KeypadTrigger.TriggerContentType.Alternate;
        trigger.Options = scene;
        button.Trigger = trigger;
        return trigger;
    }

    public KeypadTrigger AssignNewStep(int index, KeypadButton button)
    {
        // Unlike AssignStep, this makes an Extended trigger around a fresh branching scene in
        // time-trigger group 1. That scene gets no name or logical id from the counter.
        var trigger = new KeypadTrigger(button.Keypad.Parent);
        trigger.ContentType = KeypadTrigger.TriggerContentType.Extended;
        button.Trigger = trigger;
        var scene = new Scene(button.Keypad.Parent);
        scene.SceneType = Scene.SceneKind.Branching;
        scene.TimeTriggerGroupNum = 1;
        button.Trigger.Options = scene;
        return trigger;
    }

    public DmxTrigger CreateOutputRoute(Project project, SatelliteDevice satellite, ContentTarget target)
    {
        var trigger = new DmxTrigger(project);
        // Two ids are used. With nextId 100, Profile becomes 100 % 72 = 28, StartChannel 101, and
        // nextId ends at 102. Profile always falls in 0–71.
        trigger.Profile = nextId++ % 72;
        trigger.StartChannel = nextId++;
        trigger.ContentTarget = target;
        satellite.AttachChannel(trigger);
        return trigger;
    }

    public DimmingCurve2 CreateMapping(Project project, LightSetting setting)
    {
        var curve = new DimmingCurve2(project);
        curve.ContentId = setting.Id;
        curve.DimId = nextId++;
        curve.DtwId = nextId++;
        curve.DimCurveId = nextId++;
        return curve;
    }

    public void CreateTriggers(Project project, SatelliteDevice satellite)
    {
        var entry = new TimeTriggerEntry(project);
        // Both entries take their name suffix from nextId without advancing it, so they share the
        // same suffix.
        entry.Name = StringTable.Get(9659) + nextId;
        entry.StartDate = SystemClock.Now;
        entry.EndDate = SystemClock.Now;
        entry.EnableMbOverride = false;
        entry.EntryType = (Oblania.Controller.Controller.TimeTriggerEntryType)1;
        entry.EnableMode = EnableMode.Always;
        var entryScene = new Scene(project);
        entryScene.SceneType = Scene.SceneKind.Branching;
        entryScene.TimeTriggerGroupNum = 1;
        entry.Scene = entryScene;

        var overrideEntry = new TimeTriggerEntry(project);
        overrideEntry.Name = StringTable.Get(9659) + nextId;
        overrideEntry.StartDate = SystemClock.Now;
        overrideEntry.EndDate = SystemClock.Now;
        overrideEntry.EnableMbOverride = false;
        overrideEntry.EntryType = (Oblania.Controller.Controller.TimeTriggerEntryType)1;
        overrideEntry.EnableMode = EnableMode.Always;
        var overrideScene = new Scene(project);
        overrideScene.SceneType = Scene.SceneKind.Branching;
        // The override entry's scene sits in time-trigger group 2, the main entry's in group 1.
        overrideScene.TimeTriggerGroupNum = 2;
        overrideEntry.Scene = overrideScene;

        entry.TriggerOverride = overrideEntry;
        // Four triggers go to each entry, eight in all. Each consumes one id through CreateLane.
        for (int i = 0; i < 4; i++)
        {
            CreateTimedTrigger(project, satellite, entry);
            CreateTimedTrigger(project, satellite, overrideEntry);
        }
    }

    public void CreateTimedTrigger(Project project, Device device, TimeTriggerEntry entry)
    {
        var trigger = new TimeTrigger(project);
        // Each timed trigger gets its own new scene from CreateLane as Options. ManualTime and
        // AstronomicalOffset use the same string.
        trigger.Options = CreateLane(project);
        trigger.DeviceRef = device;
        trigger.ManualTime = StringTable.Get(9095);
        trigger.TimeTriggerType = OutputMode.Constant;
        trigger.TimeTriggerEntry = entry;
        trigger.AstronomicalOffset = StringTable.Get(9095);
        trigger.AstronomicalSetting = PhotocellMode.Enabled;
        trigger.LoopTime = 60;
        trigger.LoopOffset = 0;
        trigger.LoopStart = 12;
        trigger.LoopEnd = 0;
        entry.AssignEntry(trigger);
    }

    /// <summary>
    /// Adds two analog I/O triggers to the device, each with its own new scene. Both use trigger
    /// number 0.
    /// </summary>
    public void AddDefaultHeaders(Project project, SatelliteDevice satellite, AnalogOutputDevice device)
    {
        var first = new AnalogIOTrigger(project);
        first.Name = StringTable.Get(9544);
        first.Options = CreateLane(project);
        first.TriggerNumber = 0;

        var second = new AnalogIOTrigger(project);
        second.Name = StringTable.Get(9542);
        second.Options = CreateLane(project);
        second.TriggerNumber = 0;

        device.AddMember(first);
        device.AddMember(second);
    }

    public void ConfigureFirstStep(Project project)
    {
        // The propagator copies the first USB device's logical address and MAC. First throws if
        // the project has no USB device.
        var propagator = new PropagatorInfo(project);
        propagator.IsRunning = true;
        propagator.PropagatorLogical = project.Usbs.First().LogicalAddress;
        propagator.PropagatorMac = project.Usbs.First().MacAddress;
    }

    private void AddUsbDevice(Project project)
    {
        CreateMarkerGroup(project);
    }

    private void AddStandaloneLamps(int count, Project project)
    {
        var group = GetPatch(project);
        for (int i = 0; i < count; i++)
        {
            var lamp = CreateNumberedDevice(project);
            // A standalone lamp's loads are the one emitter CreateNumberedDevice attached, plus
            // any the lamp's constructor added.
            AssignToGroup(lamp.ConnectedLoads, group);
        }
    }

    private void AddSatelliteLamps(int count, Project project)
    {
        var group = GetPatch(project);
        for (int i = 0; i < count; i++)
        {
            var satellite = CreatePopulatedGroup(project);
            // Iterates the satellite's child devices as LampDevice. CreatePopulatedGroup attaches
            // 40 lamps here, each with six emitters.
            foreach (LampDevice lamp in satellite.ChildDevices)
            {
                AssignToGroup(lamp.ConnectedLoads, group);
            }
        }
    }

    private void AssignToGroup(IEnumerable<Emitter> emitters, LightingGroup group)
    {
        // Emitters are registered with the group first. Each one then receives the group's values
        // under different field names, for example MinBrightness into MinTemperature and Hue into
        // TemperatureCurve.
        group.AddDevices(emitters);
        foreach (Emitter emitter in emitters)
        {
            emitter.MinTemperature = group.MinBrightness;
            emitter.MaxTemperature = group.MaxBrightness;
            emitter.TemperatureStep = group.FadeInSeconds;
            emitter.DimLevel = group.Saturation;
            emitter.TemperatureCurve = group.Hue;
            emitter.Range = group.Range;
        }
    }

    private void AddKeypadWithScenes(Project project, SatelliteDevice satellite, IEnumerable<LightingGroup> groups)
    {
        var keypad = CreateStepGroup(project);
        // The keypad is marked standalone and its own master group gets every lighting group as a
        // member.
        keypad.LinkState = Keypad.LinkState2.Standalone;
        foreach (LightingGroup group in groups)
        {
            keypad.Group.AddMember(group);
        }

        var fixture = CreateFixture(project, satellite);
        var input = CreateToggleInput(project, satellite);
        // Button 0 gets the extended trigger with its branching scene. Buttons 1–4 get the scenes
        // below. Buttons 5–11 are left without triggers.
        var firstButton = keypad.Buttons.FirstOrDefault(b => b.Position == 0);
        AssignNewStep(0, firstButton);

        for (int slot = 1; slot < 5; slot++)
        {
            var button = keypad.Buttons.FirstOrDefault(b => b.Position == slot);
            var scene = CreateLane(project);
            foreach (LightingGroup group in groups)
            {
                // groups.Last() is re-evaluated for each group. Only the final group gets a
                // constant link with its own light setting; all the others get plain fixture
                // links. With no groups, each scene keeps only its DMX and analog states.
                if (ReferenceEquals(group, groups.Last()))
                {
                    AttachConstantLink(scene, group);
                }
                else
                {
                    AttachFixtureLink(scene, group);
                }
            }

            // Each scene gets its own lamp state and output settings, but all four share the same
            // fixture and the same I/O device.
            var lampState = CreateCurveSettings();
            AttachFixtureSetting(scene, fixture, lampState);
            var output = CreateLinkSettings();
            AttachPulseLink(scene, input, output);
            AssignStep(scene, button);
        }
    }

    private void AddTimeTriggers(Project project, SatelliteDevice satellite)
    {
        CreateTriggers(project, satellite);
    }

    private void AddAnalogInputs(Project project, SatelliteDevice satellite)
    {
        var binaryInput = CreateBinaryInput(project, satellite);
        AddDefaultHeaders(project, satellite, binaryInput);
        var analogInput = CreateAnalogInput(project, satellite);
        // The first lighting group is both configured on the analog input and added to the
        // satellite's secondary master group.
        analogInput.AddGroupConfig(project.Groups.First());
        satellite.SecondaryMasterGroup.AddMember(project.Groups.First());
    }

    private void AddDmxTrigger(Project project, SatelliteDevice satellite)
    {
        // The DMX trigger targets the first lighting group and is attached to the satellite.
        CreateOutputRoute(project, satellite, project.Groups.First());
    }

    private void AddPropagator(Project project)
    {
        ConfigureFirstStep(project);
    }
}
