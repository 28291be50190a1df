/*
 * Builds in-memory graphs of Oblania data entities filled with fixed placeholder values, from
 * single objects such as users, firmware releases and light content up to a whole location with
 * devices, groups, scenes and triggers. Most methods build one entity, attach it to the location,
 * satellite, keypad, scene or button passed in, and return it. SetupCompleteLocation chains the
 * others in a fixed order, because later steps read collections that earlier steps fill. Many
 * builders share the public counter and advance it, so names, logical addresses, channels and
 * identifiers depend on how many calls came before on the same instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Oblania.Data.Entities;

using Oblania.Data;
using System.Windows;
using Oblania.Controller;
using Oblania.Controller.Helpers;
using Oblania.Utils;
using Oblania.Types;

namespace Oblania.Data.Faker
{
    /// <summary>
    /// Holds no state but the counter. A new instance starts numbering at zero, so two factories
    /// produce overlapping addresses and identifiers.
    /// </summary>
    public class EntityFactory
    {
        /// <summary>
        /// Read and post-incremented by most builders, so the values an entity gets depend on call
        /// order. For example, SetupSatellite uses three values: one for the logical address in
        /// SetupDevice and one for each master group. Where it is cast to ushort, values above
        /// 65535 keep only their low 16 bits in an unchecked context.
        /// </summary>
        public int counter=0;
        public User SetupUser()
        {
            // Both token times are ServerTime.Now, so the token counts as expiring at the moment
            // the user is built.
            User user = new User();
            //Put in what you need. Keep empty columns at a minimum.
            user.AccessToken = "asdlkfjasdlkfjsad";
            user.RefreshToken = "aksjladfaskdf";
            user.TokenExpiration = ServerTime.Now;
            user.LastSync = ServerTime.Now;
            user.CurrentWindowsAppVersion = "testing";
            user.Name = "test bot";
            user.Email = "testing@testing.com";
            return user;
        }

        public FirmwareRelease SetupFirmwareRelease()
        {
            FirmwareRelease release = new FirmwareRelease()
            {
                Title = "fake firmware",
                FirmwareInfo = new FirmwareInfo { Url = "https://s3.amazonaws.com/Fake/Path/image.kimg" },
                CustomerReleaseNotes = "blah blah blah"
            };

            return release;
        }
        public Location SetupCompleteLocation()
        {
            // SetupLocation also creates one level, one room and one network, so SetupDevice below
            // can pick up a level and a network for each device.
            Location loc = SetupLocation();
            
            // The USB device must exist before SetupFirmwarePropagatorInfo runs at the end, since
            // that method calls loc.USBs.First(), which throws on an empty sequence.
            SetupUsb(loc);
            //Setup a single Par with one group
            SetupParWithSingleGroup(loc, 1);
            //Setup a single satellite with all its linears in a group
            SetupLinearsAllInOneGroup(loc, 1);


            // First() throws if SetupLinearsAllInOneGroup added no satellite to the location. The
            // DMX fixture, analog I/O, time triggers and DMX trigger below all hang off this one
            // satellite.
            Satellite sat = loc.Satellites.First();

            //Setup a keypad, send a trigger from buttons to a scene, and have a scene
            //state sent to a group and a scene state sent to a DMX device.
            SetupCaseStudy(loc, sat, loc.Groups);
            SetupCaseStudyTT(loc, sat);

            //Setup a CC device with a CC trigger (for whole and scale)
            SetupContactClosure(loc, sat);
            //Setup a dmx Trigger
            SetupDmxTrigger(loc, sat, loc.Groups.First());

            SetupFirmwarePropagatorInfo(loc);
            return loc;
        }

        public LightContent SetupPrivateContent(String content, LightContent.ContentTypes type)
        {
            LightContent light = new LightContent();
            light.CreatedAt = ServerTime.Now;
            light.UpdatedAt = ServerTime.Now;
            light.Content = content;
            light.ContentType = type;
            light.Intensity = 100.0;
            light.XValue = 0.5;
            light.YValue = 0.5;
            light.WhiteSpectrum = 75;
            light.IsPublic = false;
            light.IsActive = true;
            light.Title = "TestContent";
            return light;
        }

        /// <summary>
        /// Unlike SetupPrivateContent, it sets no Title and no IsActive, so those keep the entity's
        /// defaults.
        /// </summary>
        public LightContent SetupPublicContent(String content, LightContent.ContentTypes type)
        {
            LightContent light = new LightContent();
            light.CreatedAt = ServerTime.Now;
            light.UpdatedAt = ServerTime.Now;
            light.Content = content;
            light.ContentType = type;
            light.Intensity = 100.0;
            light.XValue = 0.5;
            light.YValue = 0.5;
            light.WhiteSpectrum = 75;
            light.IsPublic = true;
            return light;
        }

        public LightContentCategory SetupPrivateContentCategory()
        {
            LightContentCategory homes = new LightContentCategory();
            homes.CreatedAt = ServerTime.Now;
            homes.UpdatedAt = ServerTime.Now;
            homes.Title = "category";
            homes.IsPublic = false;
            // Adds five Scene-type items titled by index, "content 0" through "content 4".
            for (int i = 0; i < 5; i++)
                homes.LightContent.Add(SetupPrivateContent("content " + i, LightContent.ContentTypes.Scene));
            return homes;
        }

        public LightContentCategory SetupPublicContentCategory()
        {
            LightContentCategory homes = new LightContentCategory();
            homes.CreatedAt = ServerTime.Now;
            homes.UpdatedAt = ServerTime.Now;
            homes.Title = "category";
            homes.IsPublic = true;
            for (int i = 0; i < 5; i++)
                homes.LightContent.Add(SetupPublicContent("content " + i, LightContent.ContentTypes.Scene));
            return homes;
        }
        


        public Location SetupLocation()
        {
            Location loc = new Location();
            loc.Title = "SyncTest Install";
            loc.IsActive = true;
            loc.IsSecureInstallation = false;
            loc.SyncStatus = Oblania.Data.Entities.LocationSyncStatus.SyncUpNeeded;
            loc.TimeZone = "America/Chicago";
            loc.Lat = 30.26m;
            loc.Long = -97.74M;
            // The level, room and network are not stored in locals that are used later. They are
            // reachable only through whatever links their constructors make to loc.
            Level l = SetupLevel(loc);
            Room room = SetupRoom(loc, l);
            Network net = SetupDemoNetwork(loc);
            return loc;
        }

        public Level SetupLevel(Location loc)
        {
            Level level = new Level(loc) { LevelNumber = 1, Name = "Level 1" };
            return level;
        }

        public Room SetupRoom(Location loc, Level level)
        {
            Room room2 = new Room(loc) { Name = "Base Room", Level = level };
            return room2;
        }

        public Network SetupDemoNetwork(Location loc)
        {
            Network net = new Network(loc);
            net.Channel = "25";
            net.PanId = "10085";
            net.ExtendedPanId = "22-63-1C-47-4C-57-F6-A5";
            net.Status = Network.NetworkStatus.Active;
            return net;
        }

        public Group SetupGroup(Location loc)
        {
            // The location's own CreateNewGroup makes the group, so any numbering or registration
            // happens there and not in this factory.
            Group grp = loc.CreateNewGroup();
            return grp;
        }

        public DmxOutFixture SetupDmxOutFixture(Location loc, Satellite sat)
        {
            DmxOutFixture fixture = new DmxOutFixture(loc);
            // The name is built from counter before it is incremented, so name and channel share
            // one value. With counter at 7 the fixture is "DmxOutFixture 7" on channel 7, and
            // counter becomes 8.
            fixture.Name = "DmxOutFixture " + counter;
            fixture.Satellite = sat;
            fixture.OblaniaChannel = (ushort)counter++;
            fixture.Profile = DmxFixtureTypes.OblaniaDimX22_DTW_DualTempWhite;
            fixture.DMXSlot = 1;
            sat.AddDmxOutFixture(fixture);
            return fixture;
        }

        public DMXOutputValues SetupDmxOutputValues()
        {
            DMXOutputValues values = new DMXOutputValues();
            values.Profile = DmxFixtureTypes.OblaniaDimX22_DTW_DualTempWhite;
            values.FadeRateSeconds = 5;
            // Every call gets the same profile, a five-second fade and a CCT of 1000.
            values.CCT = 1000;
            return values;
        }

        /// <summary>
        /// Named as an input but configured with the Output direction and the OblaniaInput
        /// profile. Tests compare against these values as written.
        /// </summary>
        public AnalogIoConfiguration SetupAnalogInput(Location loc, Satellite sat)
        {

            AnalogIoConfiguration analog = new AnalogIoConfiguration(loc);
            analog.Name = "Analog input" + counter++;
            analog.IoDirection = AnalogIoDirection.Output;
            analog.AIOHardwareConfiguration = AIOTypes.AIO_TYPE_UI_V1;
            analog.AnalogProfile = Oblania.Controller.Controller.AnalogProfile.OblaniaInput;
            analog.FirstPortNumber = 3;
            analog.NumberOfPorts = 1;
            analog.SinkOrSourceMode = SinkSourceMode.Source;
            sat.AddAnalogIoConfiguration(analog);
            return analog;
        }

        /// <summary>
        /// Contact-closure config on port 1. SetupContactClosure later adds two triggers to it.
        /// </summary>
        public AnalogIoConfiguration SetupAnalogContactClosure(Location loc, Satellite sat)
        {

            AnalogIoConfiguration analog = new AnalogIoConfiguration(loc);
            analog.Name = "Analog cc" + counter++;
            analog.IoDirection = AnalogIoDirection.Input;
            analog.AIOHardwareConfiguration = AIOTypes.AIO_TYPE_UI_V1;
            analog.AnalogProfile = Oblania.Controller.Controller.AnalogProfile.ContactClosureInput;
            analog.FirstPortNumber = 1;
            analog.NumberOfPorts = 1;
            sat.AddAnalogIoConfiguration(analog);
            return analog;
        }

        /// <summary>
        /// Unlike the other two analog builders, it assigns no AnalogProfile and uses the PCB_V0
        /// hardware type with sink mode.
        /// </summary>
        public AnalogIoConfiguration SetupAnalogOutput(Location loc, Satellite sat)
        {

            AnalogIoConfiguration analog = new AnalogIoConfiguration(loc);
            analog.Name = "Analog output" + counter++;
            analog.IoDirection = AnalogIoDirection.Output;
            analog.AIOHardwareConfiguration = AIOTypes.AIO_TYPE_PCB_V0;
            analog.FirstPortNumber = 1;
            analog.NumberOfPorts = 1;
            analog.SinkOrSourceMode = SinkSourceMode.Sink;
            sat.AddAnalogIoConfiguration(analog);
            return analog;
        }

        public AnalogOutputValue SetupAnalogOutputValue()
        {
            AnalogOutputValue val = new AnalogOutputValue();
            // Uses the same hardware type as SetupAnalogOutput, which SetupCaseStudy pairs it with
            // in scene states.
            val.AIOHardwareConfiguration = AIOTypes.AIO_TYPE_PCB_V0;
            val.OutputVoltagePercent = 23;
            val.FadeTimeSeconds = 2;
            return val;
        }

        /// <summary>
        /// Shared by every device builder. It takes the first level and network of the location, or
        /// null if there are none, so the location should be set up first. It uses one counter
        /// value for the logical address and gives every device the same serial number and long
        /// address.
        /// </summary>
        public Device SetupDevice(Device d, Location loc)
        {
            d.Location = loc;
            d.Level = loc.Levels.FirstOrDefault();
            d.Network = loc.Networks.FirstOrDefault();
            d.DisplayOrder = 0;
            d.SerialNumber = "Testing";
            d.EmberVersion = "0.0.0";
            d.Status = Device.DeviceStatus.Provisioned;
            d.RotationAngle = 0;
            d.Position_X = 0;
            d.Position_Y = 0;
            d.LogicalAddress = (ushort)counter++;
            d.LongAddress = 3781220556280610;
            return d;
        }

        public Satellite SetupSatellite(Location loc)
        {
            // The as-cast returns the same object SetupDevice was given, so it is never null here.
            Satellite sat = SetupDevice(new Satellite(loc, DeviceFamilyType.Standard), loc) as Satellite;
            sat.ImxVersion = "1.7.1+0";
            sat.AnalogInputMasterGroup = new MasterGroup((ushort)counter++, loc);
            sat.DMXInputMasterGroup = new MasterGroup((ushort)counter++, loc);
            return sat;
        }

        public UsbDevice SetupUsb(Location loc)
        {
            UsbDevice usb = SetupDevice(new UsbDevice(loc), loc) as UsbDevice;
            return usb;
        }

        public Satellite SetupSatelliteWithLinears(Location loc)
        {
            Satellite sat = SetupSatellite(loc);
            // Each linear is numbered by its position, channels 0 to 39. Each uses two counter
            // values, so one satellite with linears consumes 3 + 40 × 2 = 83 values.
            for (int i = 0; i < 40; i++)
            {
                Lamp linear1 = SetupLinear(loc, sat);
                linear1.Channel = i;
                sat.AddLamp(linear1);
            }
            return sat;
        }

        public HashSet<Satellite> SetupMaxSatellitesWithMaxLinears(Location loc, Level lvl, Network net)
        {
            HashSet<Satellite> sats = new HashSet<Satellite>();
            // Builds 50 satellites with 40 linears each, 2000 lamps and 4150 counter values in
            // total. These linears keep the Channel 0 set by SetupLamp, because the loop does not
            // renumber them.
            for (int j = 0; j < 50; j++)
            {
                Satellite sat = SetupSatellite(loc);
                for (int i = 0; i < 40; i++)
                {
                    Lamp linear1 = SetupLinear(loc, sat);
                    sat.AddLamp(linear1);
                }
                sats.Add(sat);
            }
            return sats;
        }

        public Keypad SetupKeypad(Location loc)
        {
            // Consumes one value for the logical address, one for the master group and twelve in
            // SetupButtons, fourteen in total.
            Keypad keypad = SetupDevice(new Keypad(loc, false, 5), loc) as Keypad;
            keypad.FaceplateType = FaceplateTypes._4B4W_GHOS_;         
            keypad.MasterGroup = new MasterGroup((ushort)counter++, loc);
            return SetupButtons(keypad);
        }

        public Keypad SetupButtons(Keypad kp)
        {
            // Button indices 0 to 11 come from the loop. SetupCaseStudy looks buttons up by BtnNum
            // 0 to 4, so changing this range affects those lookups.
            for (int i = 0; i < 12; i++)
            {
                KeypadButton btn = new KeypadButton("Btn " + i, i, counter++, kp, kp.Location);
                btn.ButtonType = KeypadButtonTypes.Default;
                btn.Brightness = 100;
                btn.Editable = false;
                kp.AddButton(btn);
            }
            return kp;
        }

        public Lamp SetupLamp(Location loc)
        {
            Lamp lamp = SetupDevice(new Lamp(loc), loc) as Lamp;
            lamp.DeviceType = Oblania.Controller.Controller.DeviceTypes.LinearFixture;
            lamp.Channel = 0;
            // Only emitters already present when this loop runs get these defaults. Emitters that
            // SetupPar, SetupDownlight and SetupLinear add afterwards are not touched by it.
            foreach (Emitter e in lamp.Emitters)
            {
                e.DefaultChromaticityX = Fixture_XYCoordinates.Neutral.X;
                e.DefaultChromaticityY = Fixture_XYCoordinates.Neutral.Y;
                e.DefaultIntensity = 100;
                e.DefaultWhiteSpectrum = 75;
            }
            lamp.ChipFirmwareVersion = "0";
            return lamp;
        }

        public Lamp SetupPar(Location loc)
        {
            Lamp lamp = SetupLamp(loc);
            // The name uses a second counter value, after the one SetupDevice used for the logical
            // address.
            lamp.SetDefaultName((counter++).ToString());
            lamp.LampType = LampTypes.VioletTri;
            lamp.EmergencyLamp = true;
            //Par has one emitter
            Emitter em = new Emitter(loc);
            em.Lamp = lamp;
            lamp.AddEmitter(em);

            return lamp;
        }

        public Lamp SetupDownlight(Location loc)
        {
            Lamp lamp = SetupLamp(loc);
            lamp.SetDefaultName((counter++).ToString());
            lamp.LampType = LampTypes.VioletBi;
            lamp.EmergencyLamp = true;
            //Downlight has one emitter
            Emitter em = new Emitter(loc);
            em.Lamp = lamp;
            lamp.AddEmitter(em);
            return lamp;
        }

        public Lamp SetupLinear(Location loc, Satellite sat)
        {
            Lamp lamp = SetupLamp(loc);
            lamp.SetDefaultName((counter++).ToString());
            lamp.LampType = LampTypes.VioletHex;
            lamp.EmergencyLamp = true;
            lamp.Satellite = sat;
            //Linear has up to 6 emitters
            for (int i = 0; i < 6; i++)
            {
                Emitter em = new Emitter(loc);
                em.SubChannel = i;
                em.Lamp = lamp;
                lamp.AddEmitter(em);
            }
            return lamp;
        }

        public Scene SetupScene(Location loc)
        {
            Scene scene = new Scene(loc);
            scene.Name = "Scene " + counter;
            // Name and identifier share one counter value, for example "Scene 12" with identifier
            // 12.
            scene.LogicalIdentifier = counter++;
            return scene;
        }

        public SceneState SetupSceneState(Scene scene, ContentTarget target)
        {
            SceneState state = new SceneState(scene.Location);
            state.Target = target;
            // Only this overload sets state.Scene. The DMX, analog and dimming-curve overloads
            // only add the state to the scene's collection.
            state.Scene = scene;
            state.ChromaticityX = Fixture_XYCoordinates.Neutral.X;
            state.ChromaticityY = Fixture_XYCoordinates.Neutral.Y;
            state.Intensity = 100;
            state.WhiteSpectrum = 75;
            scene.AddSceneState(state);
            return state;
        }

        public SceneState SetupSceneStateWithDimmingCurve(Scene scene, ContentTarget target)
        {
            SceneState state = new SceneState(scene.Location);
            state.Target = target;
            LightContent light = SetupPrivateContent("this goes in content field",
                LightContent.ContentTypes.DimmingCurve);
            // The content string from SetupPrivateContent is replaced by this fixed curve payload
            // before the dimming curve is built from it.
            light.Content = "000100010001012c03200546071c07fa07fc07ff07ffffff0020003000960310122a4eae7e647fff7fff" +
                "000700070007003a011703750a2121c47fff7fffffff266a243a23a321cd20f91f171d8b1cff192c19941a4e1a5f1ab21a9a1a781a4a";
            // The returned curve is not kept. It links to the content only through content.Id, as
            // read at this moment, and it uses three counter values.
            SetupDimmingCurve(scene.Location, light);
            state.Content = light;
            scene.AddSceneState(state);
            return state;
        }

        public SceneState SetupSceneState(Scene scene, DmxOutFixture target, DMXOutputValues values)
        {
            SceneState state = new SceneState(scene.Location);
            state.Target = target;
            state.ChromaticityX = Fixture_XYCoordinates.Neutral.X;
            state.ChromaticityY = Fixture_XYCoordinates.Neutral.Y;
            state.Intensity = 100;
            state.WhiteSpectrum = 75;
            state.DMXValues = values;
            scene.AddSceneState(state);
            return state;
        }

        public SceneState SetupSceneState(Scene scene, AnalogIoConfiguration target, AnalogOutputValue value)
        {
            SceneState state = new SceneState(scene.Location);
            state.Target = target;
            state.ChromaticityX = Fixture_XYCoordinates.Neutral.X;
            state.ChromaticityY = Fixture_XYCoordinates.Neutral.Y;
            state.Intensity = 100;
            state.WhiteSpectrum = 75;
            state.AnalogOutputValue = value;
            scene.AddSceneState(state);
            return state;
        }

        public KeypadTrigger SetupSceneKeypadTrigger(Scene scene, KeypadButton btn)
        {
            KeypadTrigger trigger = new KeypadTrigger(scene.Location);
            trigger.ContentType = KeypadTrigger.TriggerContentType.Scene;
            trigger.Scene = scene;
            btn.Trigger = trigger;
            return trigger;
        }

        public KeypadTrigger SetupShowKeypadTrigger(int showId, KeypadButton btn)
        {
            KeypadTrigger trigger = new KeypadTrigger(btn.Keypad.Location);
            trigger.ContentType = KeypadTrigger.TriggerContentType.TimeTriggerEntry;
            btn.Trigger = trigger;
            // Built directly rather than through SetupScene, so it gets no name or logical
            // identifier and uses no counter value. The showId argument is not read.
            Scene scene = new Scene(btn.Keypad.Location);
            scene.SceneType = Scene.SceneTypes.ShowEnable;
            scene.TimeTriggerGroupNum = 1;
            btn.Trigger.Scene = scene;

            return trigger;
        }

        public DmxTrigger SetupDmxTrigger(Location loc, Satellite sat, ContentTarget target)
        {
            DmxTrigger trigger = new DmxTrigger(loc);
            // Reads counter twice in a row. With counter at 80, Profile is 80 % 72 = 8,
            // StartChannel is 81, and counter ends at 82.
            trigger.Profile = counter++ % 72;
            trigger.StartChannel = counter++;
            trigger.Target = target;
            sat.AddDmxTrigger(trigger);
            return trigger;
        }

        public DimmingCurve SetupDimmingCurve(Location loc, LightContent content)
        {
            DimmingCurve curve = new DimmingCurve(loc);
            curve.DefaultLightContentId = content.Id;
            curve.DimId = counter++;
            curve.DtwId = counter++;
            curve.DimmingCurveId = counter++;
            return curve;
        }

        public void SetupTimeTriggerEntries(Location loc, Satellite sat)
        {
            TimeTriggerEntry tte1 = new TimeTriggerEntry(loc);
            // Both entry names read counter without incrementing it, so both entries get the same
            // number.
            tte1.Name = "Test Time Trigger Entry " + counter;
            tte1.StartDate = ServerTime.Now;
            tte1.EndDate = ServerTime.Now;
            tte1.EnableMBOverride = false;
            tte1.TimeTriggerEntryType = Oblania.Controller.Controller.TimeTriggerEntryType.Runtime;
            tte1.TimeTriggerEnableMode = TimeTriggerEnableModes.DisableTimeTriggers;
            tte1.Scene = new Scene(loc) { SceneType = Scene.SceneTypes.ShowEnable, TimeTriggerGroupNum = 1 };
            TimeTriggerEntry tte2 = new TimeTriggerEntry(loc);
            tte2.Name = "Test Time Trigger Entry " + counter;
            tte2.StartDate = ServerTime.Now;
            tte2.EndDate = ServerTime.Now;
            tte2.EnableMBOverride = false;
            tte2.TimeTriggerEntryType = Oblania.Controller.Controller.TimeTriggerEntryType.Runtime;
            tte2.TimeTriggerEnableMode = TimeTriggerEnableModes.DisableTimeTriggers;
            tte2.Scene = new Scene(loc) { SceneType = Scene.SceneTypes.ShowEnable, TimeTriggerGroupNum = 2 };
            // Links the first entry to the second, so the second serves as the first one's trigger
            // override.
            tte1.TriggerOverride = tte2;
            
            // Gives each entry four time triggers, interleaved. Each trigger's scene comes from
            // SetupScene, so the loop uses eight counter values.
            for(int i = 0; i < 4; i++)
            {
                SetupTimeTrigger(loc, sat, tte1);
                SetupTimeTrigger(loc, sat, tte2);
            }
        }

        public void SetupTimeTrigger(Location loc, Device device, TimeTriggerEntry tte)
        {
            TimeTrigger trigger = new TimeTrigger(loc);
            trigger.Scene = SetupScene(loc);
            trigger.SourceDevice = device;
            // Sets both manual and astronomical timing, with TimeTriggerType choosing Manual.
            trigger.ManualTime = "0 0";
            trigger.TimeTriggerType = TimeTriggerType.Manual;
            trigger.TimeTriggerEntry = tte;
            trigger.AstronomicalOffset = "0 0";
            trigger.AstronomicalSetting = AstronomicalSettingType.Sunset;
            trigger.LoopTime = 60;
            trigger.LoopOffset = 0;
            trigger.LoopStart = 12;
            trigger.LoopEnd = 0;
            tte.AddTrigger(trigger);
        }

        public void SetupAnalogCCTriggers(Location loc, Satellite sat, AnalogIoConfiguration cc)
        {
            AnalogIoTrigger trigger1 = new AnalogIoTrigger(loc);
            trigger1.Name = "Trigger 0";
            // Each trigger gets its own scene, which uses one counter value each.
            trigger1.Scene = SetupScene(loc);
            trigger1.TriggerNumber = 0;
            AnalogIoTrigger trigger2 = new AnalogIoTrigger(loc);
            trigger2.Name = "Trigger 1";
            trigger2.Scene = SetupScene(loc);
            trigger2.TriggerNumber = 0;
            cc.AddTrigger(trigger1);
            cc.AddTrigger(trigger2);
        }

        public void SetupFirmwarePropagatorInfo(Location loc)
        {
            // Nothing here attaches info to loc. The object is reachable only through whatever its
            // constructor does with the location.
            FirmwarePropagatorInfo info = new FirmwarePropagatorInfo(loc);
            info.IsRunning = true;
            info.PropagatorLogical = loc.USBs.First().LogicalAddress;
            info.PropagatorMac = loc.USBs.First().LongAddress;
        }

        private void SetupParWithSingleGroup(Location loc, int cnt)
        {
            Group group1 = SetupGroup(loc);
            for (int i = 0; i < cnt; i++)
            {
                Lamp par = SetupPar(loc);
                SendEmittersToGroup(par.Emitters, group1);
            }
        }

        private void SendEmittersToGroup(IEnumerable<Emitter> emitters, Group group1)
        {
            // Emitters are added to the group before their current values are copied from the
            // group's defaults. This way each emitter starts in the state the group reports as its
            // default, including the group's dimming curve.
            group1.AddEmitters(emitters);
            foreach(Emitter e in emitters)
            {
                e.CurrentChromaticityX = group1.DefaultChromaticityX;
                e.CurrentChromaticityY = group1.DefaultChromaticityY;
                e.CurrentIntensity = group1.DefaultIntensity;
                e.CurrentWhiteSpectrum = group1.DefaultWhiteSpectrum;
                e.CurrentLightContent = group1.DefaultLightContent;
                e.DimmingCurve = group1.DimmingCurve;

            }
        }

        private void SetupLinearsAllInOneGroup(Location loc, int cnt)
        {
            Group group1 = SetupGroup(loc);
            for (int i = 0; i < cnt; i++)
            {
                Satellite sat = SetupSatelliteWithLinears(loc);
                // With cnt at 1, this sends all emitters of 40 linears into one group. That is at
                // least 240, the six per lamp added by SetupLinear.
                foreach (Lamp l in sat.Lamps)
                {
                    SendEmittersToGroup(l.Emitters, group1);
                }
            }
        }

        private void SetupCaseStudy(Location loc, Satellite sat, IEnumerable<Group> groups)
        {
            Keypad kp = SetupKeypad(loc);
            // Every group passed in becomes a target of the keypad's master group.
            kp.LinkState = Keypad.KeypadLinkState.None;
            foreach (Group grp in groups)
                kp.MasterGroup.AddTarget(grp);
            DmxOutFixture fixture = SetupDmxOutFixture(loc, sat);
            AnalogIoConfiguration analog = SetupAnalogOutput(loc, sat);
            KeypadButton btn = kp.Buttons.FirstOrDefault(x => x.BtnNum == 0);
            // Button 0 gets a show-enable trigger. Buttons 1 to 4 each get a scene in the loop
            // below. FirstOrDefault returns null if no button has the number, and the trigger
            // builders then throw when they read the button.
            SetupShowKeypadTrigger(0, btn);

            for (int i = 1; i < 5; i++)
            {
                KeypadButton btn2 = kp.Buttons.FirstOrDefault(x => x.BtnNum == i);
                Scene scene = SetupScene(loc);

                //For each group set scene state to it.
                foreach (Group grp in groups)
                {
                    // groups.Last() is evaluated on each pass. The group it returns gets a scene
                    // state with a dimming curve instead of plain values, and continue skips the
                    // plain state for that group.
                    if (grp == groups.Last())
                    {
                        SetupSceneStateWithDimmingCurve(scene, grp);
                        continue;
                    }
                    SetupSceneState(scene, grp);
                }

                // Each scene also drives the shared DMX fixture and analog output, each with its
                // own new value object.
                DMXOutputValues values = SetupDmxOutputValues();
                SetupSceneState(scene, fixture, values);
                AnalogOutputValue value = SetupAnalogOutputValue();
                SetupSceneState(scene, analog, value);
                SetupSceneKeypadTrigger(scene, btn2);
            }
        }

        private void SetupCaseStudyTT(Location loc, Satellite sat)
        {
            SetupTimeTriggerEntries(loc, sat);
        }

        private void SetupContactClosure(Location loc, Satellite sat)
        {
            AnalogIoConfiguration analog = SetupAnalogContactClosure(loc, sat);
            SetupAnalogCCTriggers(loc, sat, analog);
            AnalogIoConfiguration input = SetupAnalogInput(loc, sat);
            // The analog input and the satellite's analog-input master group both target the first
            // group.
            input.AddContentTarget(loc.Groups.First());
            sat.AnalogInputMasterGroup.AddTarget(loc.Groups.First());
        }

    }
}
