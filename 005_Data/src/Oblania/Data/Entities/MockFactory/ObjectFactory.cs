/*
 * Builds in-memory sample objects for tests: users, firmware releases, light content, and a whole
 * installation graph of locations, levels, networks, devices, groups, scenes and triggers. Most
 * helpers create one entity for a given Location, fill it with fixed values and return it. Helpers
 * that take a Satellite, Scene, Keypad or button also attach the new object to it.
 * SetupCompleteLocation chains these helpers in a set order, because later steps read First() from
 * collections that earlier steps filled. Names, addresses, channels and ids come from the shared
 * counter field, so the exact numbers depend on the order of calls.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Security.Cryptography;
using System.Linq;
using Oblania.Types;
using Oblania.Controller.Helpers;
using Oblania.Controller;
using Oblania.Utils;
using Device = Oblania.Data.Entities.Device;
using Level = Oblania.Data.Entities.Level;

namespace Oblania.Data.Entities.MockFactory {
    /// <summary>
    /// The only state is counter, so two factory instances hand out the same numbers.
    /// </summary>
    public class ObjectFactory
    {
        /// <summary>
        /// Running sequence for names, logical addresses, channels and ids; each use increments it.
        /// It starts at 0 per instance and is public, so callers can read or reset it. Where it is
        /// cast to ushort, values past 65535 wrap in the default unchecked context, e.g. 65536
        /// becomes 0.
        /// </summary>
        public int counter = 0;

        /// <summary>
        /// Every field is a fixed literal except TokenExpiration and LastSync, which both take the
        /// current server time at the call.
        /// </summary>
        public User SetupUser()
        {
            var user = new User();
            user.AccessToken = "asdlkfjasdlkfjsad";
            user.RefreshToken = "aksjladfaskdf";
            user.TokenExpiration = ServerTime.Now;
            user.LastSync = ServerTime.Now;
            user.CurrentWindowsAppVersion = "testing";
            user.Name = "test bot";
            user.Email = "testing@testing.com";
            return user;
        }

        /// <summary>
        /// Only sets a title, release notes and a FirmwareInfo holding a URL string; nothing is
        /// fetched here.
        /// </summary>
        public FirmwareRelease SetupFirmwareRelease()
        {
            var release = new FirmwareRelease
            {
                Title = "fake firmware",
                FirmwareInfo = new FirmwareInfo
                {
                    Url = "https://s3.amazonaws.com/Fake/Path/image.kimg"
                },
                CustomerReleaseNotes = "blah blah blah"
            };
            return release;
        }

        /// <summary>
        /// The order matters. The USB device must exist before SetupFirmwarePropagator reads
        /// USBs.First(). Satellites come from SetupGroups, and keypads must exist before SetupShow
        /// and SetupIoStuff read Keypads.First(). Groups and scene states must exist before the
        /// descriptor calls at the end. Reordering these calls makes a First() throw on an empty
        /// collection.
        /// </summary>
        public Location SetupCompleteLocation()
        {
            var loc = SetupLocation();
            loc.TemplateId = Guid.NewGuid();
            loc.IsTemplate = true;
            loc.IsPublicTemplate = true;
            SetupUsbDevices(loc);
            SetupParGroups(2, loc);
            SetupGroups(1, loc, 2);

            // SetupGroups(1, loc, 2) is the only call above that creates a satellite, so passing 0
            // groups would leave Satellites empty and make First() throw.
            var sat = loc.Satellites.First();
            loc.TimestampDevice = sat;
            SetupSatelliteKeypad(loc, sat);
            SetupX2Keypads(loc);
            SetupDistributedControllerDimmers(loc);
            // At this point exactly two keypads exist, one from SetupSatelliteKeypad and one from
            // SetupX2Keypads, so First and Last name two different keypads.
            var kp = loc.Keypads.First();
            kp.MasterKeypad = loc.Keypads.Last();
            // SetupShow links Keypads.FirstOrDefault() as the building-code keypad. SetupIoStuff
            // reads Groups.First() and Keypads.First(), so both calls must follow the group and
            // keypad setup.
            SetupShow(loc, sat);
            SetupIoStuff(loc, sat);
            SetupDmxTriggers(loc, sat);
            SetupFirmwarePropagator(loc);
            SetupConfiguredSatelliteCloud(loc);

            // setup extras
            loc.Networks.First().ParentDevice = loc.SatelliteClouds.First();
            loc.Groups.First().AddDescriptor("one");
            loc.Groups.First().AddDescriptor("two");
            loc.SceneStates.First().AddDescriptor("one");
            loc.SceneStates.First().AddDescriptor("two");
            return loc;
        }

        /// <summary>
        /// Uses the content string as the title, with fixed colour values: intensity 100, x and y
        /// 0.5, white spectrum 75.
        /// </summary>
        public LightContent SetupPrivateContent(string content, LightContent.ContentTypes type)
        {
            var lc = new LightContent();
            lc.CreatedAt = ServerTime.Now;
            lc.UpdatedAt = ServerTime.Now;
            lc.Content = content;
            lc.ContentType = type;
            lc.Intensity = 100;
            lc.XValue = 0.5;
            lc.YValue = 0.5;
            lc.WhiteSpectrum = 75;
            lc.IsPublic = false;
            lc.IsActive = true;
            lc.Title = content;
            return lc;
        }

        /// <summary>
        /// Same values as SetupPrivateContent except IsPublic is true, and neither IsActive nor
        /// Title is set.
        /// </summary>
        public LightContent SetupPublicContent(string content, LightContent.ContentTypes type)
        {
            var lc = new LightContent();
            lc.CreatedAt = ServerTime.Now;
            lc.UpdatedAt = ServerTime.Now;
            lc.Content = content;
            lc.ContentType = type;
            lc.Intensity = 100;
            lc.XValue = 0.5;
            lc.YValue = 0.5;
            lc.WhiteSpectrum = 75;
            lc.IsPublic = true;
            return lc;
        }

        /// <summary>
        /// Adds five private scene contents titled "content 0" through "content 4"; the loop does
        /// not touch counter.
        /// </summary>
        public LightContentCategory SetupPrivateContentCategory()
        {
            var c = new LightContentCategory();
            c.CreatedAt = ServerTime.Now;
            c.UpdatedAt = ServerTime.Now;
            c.Title = "category";
            c.IsPublic = false;
            for(int i = 0; i < 5; i++)
            {
                c.LightContent.Add(SetupPrivateContent("content " + i, LightContent.ContentTypes.Scene));
            }
            return c;
        }

        /// <summary>
        /// Public twin of SetupPrivateContent category: five public scene contents titled "content
        /// 0" to "content 4".
        /// </summary>
        public LightContentCategory SetupPublicContentCategory()
        {
            var c = new LightContentCategory();
            c.CreatedAt = ServerTime.Now;
            c.UpdatedAt = ServerTime.Now;
            c.Title = "category";
            c.IsPublic = true;
            for(int i = 0; i < 5; i++)
            {
                c.LightContent.Add(SetupPublicContent("content " + i, LightContent.ContentTypes.Scene));
            }
            return c;
        }

        /// <summary>
        /// Builds the base location, which has one level, one room and one network. Callers such as
        /// SetupCompleteLocation rely on these being reachable through loc.Levels and loc.Networks,
        /// since the returned objects are not added here by any explicit call.
        /// </summary>
        public Location SetupLocation()
        {
            Location t = new Location();
            t.Title = "SyncTest Install";
            t.IsActive = true;
            t.IsSecureInstallation = false;
            t.SyncStatus = LocationSyncStatus.SyncUpNeeded;
            t.Type = InstallationTypes.SatelliteCloudInstallation;
            // Fills a 16-byte key with random non-zero bytes, so each call yields a different
            // KetranetKey.
            var rng = new RNGCryptoServiceProvider();
            var key = new byte[16];
            rng.GetNonZeroBytes(key);
            t.KetranetKey = key;
            t.RemoteAccessEnabled = true;

            var l = SetupLevel(t);
            SetupRoom(t, l);
            SetupDemoNetwork(t);
            // All six required firmware versions are set to the same string.
            t.RequiredDistributedControllerFwVersion = "1.1.1";
            t.RequiredHubFwVersion = "1.1.1";
            t.RequiredKeypadFwVersion = "1.1.1";
            t.RequiredLampFwVersion = "1.1.1";
            t.RequiredLinearFwVersion = "1.1.1";
            t.RequiredSatelliteFwVersion = "1.1.1";

            return t;
        }

        /// <summary>
        /// Level number 1 with a fixed name; no counter use.
        /// </summary>
        public Level SetupLevel(Location loc)
        {
            var l = new Level(loc);
            l.LevelNumber = 1;
            l.Name = "Level 1";
            return l;
        }

        /// <summary>
        /// Ties the room to the given level; the room itself always gets the same fixed name.
        /// </summary>
        public Room SetupRoom(Location loc, Level level)
        {
            var r = new Room(loc);
            r.Name = "Base Room";
            r.Level = level;
            return r;
        }

        /// <summary>
        /// Every call gives the same fixed channel, keys and PAN ids, marked Active; the values are
        /// taken as given.
        /// </summary>
        public Network SetupDemoNetwork(Location loc)
        {
            var n = new Network(loc);
            n.Channel = "25";
            n.NetworkKey = "00-00-00-00-00-00-00-00-00-00-00-00-00-00-00-00";
            n.PanId = "10085";
            n.TrustCenter = "AB-AB-AB-AB-AB-AB-AB-AB";
            n.ExtendedPanId = "22-63-1C-47-4C-57-F6-A5";
            n.Status = Network.NetworkStatus.Active;
            return n;
        }

        /// <summary>
        /// The name and LogicalAddress draw separate counter values. With counter at 0, the name is
        /// "Test Group 0" and LogicalAddress is 1, leaving counter at 2.
        /// </summary>
        public Group SetupGroup(Location loc)
        {
            var g = new Group(loc);
            g.Name = NextTestGroupName();
            // FirstOrDefault gives null when the location has no levels.
            g.Level = loc.Levels.FirstOrDefault();
            g.Location = loc;
            g.LogicalAddress = (ushort)counter++;
            g.DefaultChromaticityX = TransformXServices.WhitePoint.X;
            g.DefaultChromaticityY = TransformXServices.WhitePoint.Y;
            g.DefaultIntensity = 100;
            g.DefaultWhiteSpectrum = 75;
            g.TemplateId = Guid.NewGuid();
            return g;
        }

        /// <summary>
        /// The name reads counter before the channel increments it, so both share one number. At
        /// counter 7 the fixture is "DmxOutFixture 7" on channel 7, and counter becomes 8.
        /// </summary>
        public DmxOutFixture SetupDmxOutFixture(Location loc, Satellite sat)
        {
            var dmxOutFixture = new DmxOutFixture(loc)
            {
                Name = "DmxOutFixture " + counter,
                Satellite = sat,
                OblaniaChannel = (ushort)counter++,
                Profile = DmxFixtureTypes.DmxHueSaturationValue,
                DMXSlot = 1
            };

            sat.AddDmxOutFixture(dmxOutFixture);
            return dmxOutFixture;
        }

        /// <summary>
        /// Fixed profile, 5-second fade and CCT 1000; independent of any location or counter.
        /// </summary>
        public DMXOutputValues SetupDmxOutputValues()
        {
            var dmxOutputValues = new DMXOutputValues
            {
                Profile = DmxFixtureTypes.DmxHueSaturationValue,
                FadeRateSeconds = 5,
                CCT = 1000
            };
            
            return dmxOutputValues;                        
        }

        /// <summary>
        /// Consumes one counter value for the name and uses port 3. The configuration is added to
        /// the satellite before it is returned.
        /// </summary>
        public AnalogIoConfiguration SetupAnalogInput(Location loc, Satellite sat)
        {
            var analogInput = new AnalogIoConfiguration(loc)
            {
                Name = "Analog input" + counter++,
                IoDirection = AnalogIoConfiguration.IoDirectionType.Output,
                AIOHardwareConfiguration = AnalogIoConfiguration.AnalogIoConfigurationType.Contact,
                AnalogProfile = Controller.Controller.AnalogProfile.EventOutput,
                FirstPortNumber = 3,
                NumberOfPorts = 1,
                SinkOrSourceMode = AnalogIoConfiguration.SinkOrSourceModeType.Sink,
            };

            sat.AddAnalogIoConfiguration(analogInput);
            return analogInput;
        }

        /// <summary>
        /// Voltage input on port 2, tied to the given keypad. It takes one counter value for its
        /// name.
        /// </summary>
        public AnalogIoConfiguration SetupAnalogKeypadLinkedInput(Location loc, Satellite sat, Keypad keypad)
        {
            var analogKeypadLinkedInput = new AnalogIoConfiguration(loc)
            {
                Name = "keypad linked" + counter++,
                IoDirection = AnalogIoConfiguration.IoDirectionType.Input,
                AIOHardwareConfiguration = AnalogIoConfiguration.AnalogIoConfigurationType.Voltage,
                AnalogProfile = Controller.Controller.AnalogProfile.KeypadLinked,
                FirstPortNumber = 2,
                NumberOfPorts = 1,
                SinkOrSourceMode = AnalogIoConfiguration.SinkOrSourceModeType.Source,
                LinkedKeypad = keypad
            };

            sat.AddAnalogIoConfiguration(analogKeypadLinkedInput);
            return analogKeypadLinkedInput;
        }

        /// <summary>
        /// Spans two ports starting at port 1, with off and on levels 1.5 and 9.5. It uses no
        /// counter, so every call gets the same name.
        /// </summary>
        public AnalogIoConfiguration SetupAnalogGangedOutput(Location loc, Satellite sat)
        {
            var analogGangedOutput = new AnalogIoConfiguration(loc)
            {
                Name = "ganged output",
                IoDirection = AnalogIoConfiguration.IoDirectionType.Output,
                AIOHardwareConfiguration = AnalogIoConfiguration.AnalogIoConfigurationType.Voltage,
                AnalogProfile = Controller.Controller.AnalogProfile.OnOffGangedOutput,
                FirstPortNumber = 1,
                NumberOfPorts = 2,
                SinkOrSourceMode = AnalogIoConfiguration.SinkOrSourceModeType.Source,
                GangedOutputOffVoltage = 1.5,
                GangedOutputOnVoltage = 9.5
            };

            sat.AddAnalogIoConfiguration(analogGangedOutput);
            return analogGangedOutput;
        }

        /// <summary>
        /// Consumes two counter values: one for the name, then one for the MasterGroup that is
        /// assigned after the configuration is added to the satellite.
        /// </summary>
        public AnalogIoConfiguration SetupAnalogContactClosure(Location loc, Satellite sat)
        {
            var analogCC = new AnalogIoConfiguration(loc)
            {
                Name = "Analog cc" + counter++,
                IoDirection = AnalogIoConfiguration.IoDirectionType.Input,
                AIOHardwareConfiguration = AnalogIoConfiguration.AnalogIoConfigurationType.Contact,
                AnalogProfile = Controller.Controller.AnalogProfile.LocalCC_DLightingScene,
                FirstPortNumber = 1,
                NumberOfPorts = 1,
                OnFadeTime = 5,
                OffFadeTime = 5
            };

            sat.AddAnalogIoConfiguration(analogCC);
            analogCC.MasterGroup = new MasterGroup((ushort)counter++, loc);
            return analogCC;
        }

        /// <summary>
        /// Voltage output on port 1 that takes one counter value for its name; no AnalogProfile is
        /// set.
        /// </summary>
        public AnalogIoConfiguration SetupAnalogOutput(Location loc, Satellite sat)
        {
            var analogOutput = new AnalogIoConfiguration(loc)
            {
                Name = "Analog output" + counter++,
                IoDirection = AnalogIoConfiguration.IoDirectionType.Output,
                AIOHardwareConfiguration = AnalogIoConfiguration.AnalogIoConfigurationType.Voltage,
                FirstPortNumber = 1,
                NumberOfPorts = 1,
                SinkOrSourceMode = AnalogIoConfiguration.SinkOrSourceModeType.Source
            };
            
            sat.AddAnalogIoConfiguration(analogOutput);
            return analogOutput;
        }

        /// <summary>
        /// Fixed 23 percent output with a 2-second fade, not tied to any target.
        /// </summary>
        public AnalogOutputValue SetupAnalogOutputValue()
        {
            var analogOutputValue = new AnalogOutputValue
            {
                AIOHardwareConfiguration = AnalogIoConfiguration.AnalogIoConfigurationType.Voltage,
                OutputVoltagePercent = 23,
                FadeTimeSeconds = 2
            };
            return analogOutputValue;
        }

        /// <summary>
        /// Shared defaults for every device type. It returns the same instance it was given, so
        /// callers' as-casts yield the concrete type. Level and Network are null when the location
        /// has none.
        /// </summary>
        public Device SetupDevice(Device d, Location loc)
        {
            d.Location = loc;
            d.Level = loc.Levels.FirstOrDefault();
            d.Network = loc.Networks.FirstOrDefault();
            d.DisplayOrder = 0;
            // Every device built here gets the same serial number, LogicalAddress 555 and
            // LongAddress, so these fields do not tell devices apart.
            d.SerialNumber = "Testing";
            d.EmberVersion = "0.0.0";
            d.Status = Device.DeviceStatus.Provisioned;
            d.RotationAngle = 0;
            d.Position_X = 0;
            d.Position_Y = 0;
            d.LogicalAddress = 555;
            d.LongAddress = 3781220556280610;
            d.BootloaderVersion = "0.0";
            return d;
        }

        /// <summary>
        /// Adds the IMX version on top of the shared SetupDevice defaults.
        /// </summary>
        public Satellite SetupSatellite(Location loc)
        {
            var s = SetupDevice(new Satellite(loc, DimmerServices.DeviceFamilyType.Default), loc) as Satellite;
            s.ImxVersion = "1.7.0+0";
            return s;
        }

        public SatelliteCloud SetupSatelliteCloud(Location loc)
        {
            var s = SetupDevice(new SatelliteCloud(loc), loc) as SatelliteCloud;
            return s;
        }

        public UsbDevice SetupUsb(Location loc)
        {
            var u = SetupDevice(new UsbDevice(loc), loc) as UsbDevice;
            return u;
        }

        /// <summary>
        /// Adds ft linears on channels 0 to ft-1; ft of 0 returns a satellite with no lamps. Each
        /// linear also consumes one counter value.
        /// </summary>
        public Satellite SetupSatelliteWithLinears(Location loc, int ft = 40)
        {
            var s = SetupSatellite(loc);
            for (int i = 0; i < ft; i++)
            {
                var l = SetupLinear(loc, s);
                l.Channel = i;
                s.AddLamp(l);
            }
            return s;
        }

        /// <summary>
        /// Creates 50 satellites with 40 linears each: 2000 lamps and 2000 counter values. Unlike
        /// SetupSatelliteWithLinears, Channel is left at the 0 that SetupLamp sets.
        /// </summary>
        public HashSet<Satellite> SetupMaxSatellitesWithMaxLinears(Location loc, Level lvl, Network net)
        {
            var s = new HashSet<Satellite>();
            for (int i = 0; i < 50; i++)
            {
                var sat = SetupSatellite(loc);
                for (int j = 0; j < 40; j++)
                {
                    var lin = SetupLinear(loc, sat);
                    sat.AddLamp(lin);
                }
                s.Add(sat);
            }
            return s;
        }

        /// <summary>
        /// A keypad consumes 13 counter values. At counter 10 the MasterGroup gets 10, the twelve
        /// buttons get 11 to 22, and counter ends at 23.
        /// </summary>
        public Keypad SetupKeypad(Location loc)
        {
            var kp = SetupDevice(new Keypad(loc, false, 5), loc) as Keypad;
            kp.LockStyle = Keypad.KeypadLockStyle.StepButton;
            kp.FaceplateType = Keypad.FaceplateTypes.QbrickSqpro;
            kp.MasterGroup = new MasterGroup((ushort)counter++, loc);
            kp.TemplateId = Guid.NewGuid();

            return SetupButtons(kp);
        }

        public DistributedController SetupDistributedController(Location loc)
        {
            var d = SetupDevice(new DistributedController(loc, 0), loc) as DistributedController;
            d.DeviceType = Controller.Controller.DeviceTypes.DistributedController20;
            return d;
        }

        /// <summary>
        /// Adds twelve standard buttons with indexes 0 to 11. Each button takes one counter value
        /// and gets its own MasterGroup.
        /// </summary>
        public Keypad SetupButtons(Keypad kp)
        {
            for (int i = 0; i < 12; i++)
            {
                var b = new KeypadButton("Btn " + i, i, counter++, kp, kp.Location);
                b.TemplateId = Guid.NewGuid();
                b.ButtonType = KeypadButton.KeypadButtonType.Standard;
                b.Brightness = 100;
                b.Editable = false;
                b.MasterGroup = new MasterGroup(kp.Location);
                kp.AddButton(b);
            }

            return kp;
        }

        /// <summary>
        /// The default colour loop runs before any caller adds emitters, so only emitters present
        /// when the Lamp is created get these defaults. Emitters added later by SetupPar,
        /// SetupDownlight or SetupLinear keep their own values.
        /// </summary>
        public Lamp SetupLamp(Location loc)
        {
            var l = SetupDevice(new Lamp(loc), loc) as Lamp;

            l.DeviceType = Controller.Controller.DeviceTypes.Lamp20_w2;
            l.Channel = 0;

            foreach (var e in l.Emitters)
            {
                e.DefaultChromaticityX = TransformXServices.WhitePoint.X;
                e.DefaultChromaticityY = TransformXServices.WhitePoint.Y;
                e.DefaultIntensity = 100;
                e.DefaultWhiteSpectrum = 75;

            }
            l.ChipFirmwareVersion = "0";
            return l;
        }

        /// <summary>
        /// Takes one counter value as the default name and adds one extra emitter.
        /// </summary>
        public Lamp SetupPar(Location loc)
        {
            var l = SetupLamp(loc);
            l.SetDefaultName(counter++.ToString());
            l.LampType = Lamp.LampTypes.Bulb;
            l.EmergencyLamp = true;
            var e = new Emitter(loc);
            e.Lamp = l;
            l.AddEmitter(e);
            return l;
        }

        /// <summary>
        /// Same as SetupPar except for the downlight lamp type.
        /// </summary>
        public Lamp SetupDownlight(Location loc)
        {
            var l = SetupLamp(loc);
            l.SetDefaultName(counter++.ToString());
            l.LampType = Lamp.LampTypes.Downlight;
            l.EmergencyLamp = true;
            var e = new Emitter(loc);
            e.Lamp = l;
            l.AddEmitter(e);
            return l;
        }

        /// <summary>
        /// Adds six emitters on sub-channels 0 to 5 and points the lamp at the satellite. The lamp
        /// itself is added to the satellite by the caller, as SetupSatelliteWithLinears does.
        /// </summary>
        public Lamp SetupLinear(Location loc, Satellite sat)
        {
            var l = SetupLamp(loc);            
            l.SetDefaultName(counter++.ToString());
            l.LampType = Lamp.LampTypes.Linear;
            l.EmergencyLamp = true;
            l.Satellite = sat;
            for (int i = 0; i < 6; i++)
            {
                var e = new Emitter(loc);
                e.SubChannel = i;
                e.Lamp = l;
                l.AddEmitter(e);
            }
            return l;
        }

        /// <summary>
        /// Name and LogicalIdentifier share one counter value, e.g. "Scene 4" with identifier 4,
        /// leaving counter at 5.
        /// </summary>
        public Scene SetupScene(Location loc)
        {
            var s = new Scene(loc);
            s.TemplateId = Guid.NewGuid();
            s.Name = "Scene " + counter;
            s.LogicalIdentifier = counter++;
            s.SceneType = Scene.SceneTypes.Normal;
            s.DefaultButtonNames = new HashSet<string>() { "btn", "btn2" };
            return s;
        }

        /// <summary>
        /// Builds a white-point scene state and registers it with the scene through AddSceneState.
        /// The state uses the scene's own location, so no Location argument is needed.
        /// </summary>
        public SceneState SetupSceneState(Scene scene, ContentTarget target)
        {
            var ss = new SceneState(scene.Location);
            ss.Target = target;
            ss.Scene = scene;
            ss.ChromaticityX = TransformXServices.WhitePoint.X;
            ss.ChromaticityY = TransformXServices.WhitePoint.Y;
            ss.Intensity = 100;
            ss.WhiteSpectrum = 75;
            ss.DimmerOutputValue = 90;
            scene.AddSceneState(ss);
            return ss;
        }

        /// <summary>
        /// Builds a private dimming-curve content and a DimmingCurve for it, which takes three
        /// counter values. No colour values are set on this state.
        /// </summary>
        public SceneState SetupSceneStateWithDimmingCurve(Scene scene, ContentTarget target)
        {
            var ss = new SceneState(scene.Location);
            ss.Target = target;
            var lc = SetupPrivateContent(LightContent.Xenon(), LightContent.ContentTypes.DimmingCurve);
            SetupDimmingCurve(scene.Location, lc);
            ss.Content = lc;
            scene.AddSceneState(ss);
            return ss;
        }

        /// <summary>
        /// Like the ContentTarget overload but carries DMX values; it does not set
        /// DimmerOutputValue or assign ss.Scene.
        /// </summary>
        public SceneState SetupSceneState(Scene scene, DmxOutFixture target, DMXOutputValues values)
        {
            var ss = new SceneState(scene.Location);
            ss.Target = target;
            ss.ChromaticityX = TransformXServices.WhitePoint.X;
            ss.ChromaticityY = TransformXServices.WhitePoint.Y;
            ss.Intensity = 100;
            ss.WhiteSpectrum = 75;
            ss.DMXValues = values;
            scene.AddSceneState(ss);
            return ss;
        }

        /// <summary>
        /// Like the DMX overload but carries an analog output value instead.
        /// </summary>
        public SceneState SetupSceneState(Scene scene, AnalogIoConfiguration target, AnalogOutputValue value)
        {
            var ss = new SceneState(scene.Location);
            ss.Target = target;
            ss.ChromaticityX = TransformXServices.WhitePoint.X;
            ss.ChromaticityY = TransformXServices.WhitePoint.Y;
            ss.Intensity = 100;
            ss.WhiteSpectrum = 75;
            ss.AnalogOutputValue = value;
            scene.AddSceneState(ss);
            return ss;
        }

        /// <summary>
        /// Attaching the trigger to the button is the only link made here; a null button throws
        /// when Trigger is assigned.
        /// </summary>
        public KeypadTrigger SetupSceneKeypadTrigger(Scene scene, KeypadButton btn)
        {
            var k = new KeypadTrigger(scene.Location);
            k.ContentType = KeypadTrigger.TriggerContentType.Scene;
            k.Scene = scene;
            btn.Trigger = k;
            return k;
        }

        /// <summary>
        /// Sets a 3-second time-trigger-entry trigger on the button and takes its location from the
        /// button's keypad.
        /// </summary>
        public KeypadTrigger SetupShowKeypadTrigger(int showId, KeypadButton btn)
        {
            var k = new KeypadTrigger(btn.Keypad.Location);
            k.ContentType = KeypadTrigger.TriggerContentType.TimeTriggerEntry;
            k.FadeTime = 3.0;
            btn.Trigger = k;
            return k;
        }

        /// <summary>
        /// Profile and StartChannel take consecutive counter values, e.g. 12 and 13, before the
        /// trigger is added to the satellite.
        /// </summary>
        public DmxTrigger SetupDmxTrigger(Location loc, Satellite sat, ContentTarget target)
        {            
            var t = new DmxTrigger(loc);
            t.Profile = counter++;
            t.StartChannel = counter++;
            t.Target = target;            
            sat.AddDmxTrigger(t);
            return t;
        }

        /// <summary>
        /// DimId, DtwId and DimmingCurveId take three consecutive counter values.
        /// </summary>
        public DimmingCurve SetupDimmingCurve(Location loc, LightContent content)
        {
            var c = new DimmingCurve(loc);
            c.DefaultLightContentId = content.Id;
            c.DimId = counter++;
            c.DtwId = counter++;
            c.DimmingCurveId = counter++;
            return c;
        }

        /// <summary>
        /// Both entry names read counter without incrementing it, so they share a number. The
        /// override gets its own ShowEnable scene with group number 5 and is linked as the main
        /// entry's TriggerOverride.
        /// </summary>
        public void SetupTimeTriggerEntries(Location loc, Satellite sat)
        {
            var show = new TimeTriggerEntry(loc);
            show.TemplateId = Guid.NewGuid();
            show.Name = "Test Time Trigger Entry " + counter;
            show.StartDate = ServerTime.Now;
            show.EndDate = ServerTime.Now;
            show.EnableMBOverride = false;
            show.TimeTriggerEntryType = Controller.Controller.TimeTriggerEntryType.MidnightCrossing;
            show.TimeTriggerEnableMode = TimeTrigger.TimeTriggerEnableModes.Astronomical;
            show.PhotosensorControlled = true;
            show.BuildingCodeEnable = true;
            // Reads the first keypad, so the keypads must already exist or this becomes null.
            show.BuildingCodeLinkedKeypad = loc.Keypads.FirstOrDefault();
            var showOverride = new TimeTriggerEntry(loc);
            showOverride.Name = "Test Time Trigger Entry " + counter;
            showOverride.StartDate = ServerTime.Now;
            showOverride.EndDate = ServerTime.Now;
            showOverride.EnableMBOverride = false;
            showOverride.TimeTriggerEntryType = Controller.Controller.TimeTriggerEntryType.MidnightCrossing;
            showOverride.TimeTriggerEnableMode = TimeTrigger.TimeTriggerEnableModes.Astronomical;
            var overScene = SetupScene(loc);
            overScene.SceneType = Scene.SceneTypes.ShowEnable;
            overScene.TimeTriggerGroupNum = 5;
            showOverride.Scene = overScene;
            show.TriggerOverride = showOverride;
            // Gives each of the two entries four time triggers, eight in all.
            for (int i = 0; i < 4; i++)
            {
                SetupTimeTrigger(loc, sat, show);
                SetupTimeTrigger(loc, sat, showOverride);
            }
        }

        /// <summary>
        /// Creates two scenes and so takes two counter values. The second scene replaces the first
        /// on the trigger and also becomes the entry's Scene. After repeated calls, the entry's
        /// Scene is the one from the last call, including the override entry's ShowEnable scene.
        /// </summary>
        public void SetupTimeTrigger(Location loc, Device device, TimeTriggerEntry tte)
        {            
            var t = new TimeTrigger(loc);
            t.Scene = SetupScene(loc);
            t.SourceDevice = device;
            t.ManualTime = "1 1";            
            t.TimeTriggerType = TimeTriggerType.Manual;
            t.TimeTriggerEntry = tte;
            t.AstronomicalOffset = "astronomical offset";
            t.AstronomicalSetting = AstronomicalSettingType.Sunset;
            t.LoopTime = 60;
            t.LoopOffset = 0;
            t.LoopStart = 12;
            t.LoopEnd = 0;
            var scene = SetupScene(loc);
            scene.TimeTriggerGroupNum = 0;
            t.Scene = scene;
            tte.Scene = scene;
            tte.AddTrigger(t);
        }

        /// <summary>
        /// Adds two triggers to the contact closure. Only the first has a scene, which takes one
        /// counter value; the second targets a time trigger entry with a 10-second fade.
        /// </summary>
        public void SetupAnalogCCTriggers(Location loc, Satellite sat, AnalogIoConfiguration cc)
        {
            var t = new AnalogIoTrigger(loc)
            {
                Name = "Trigger 0",
                Scene = SetupScene(loc),
                TriggerNumber = 0,
                ContentType = AnalogIoTrigger.TriggerContentType.Scene
            };

            var t1 = new AnalogIoTrigger(loc)
            {
                Name = "Trigger 1",
                TriggerNumber = 0,
                ContentType = AnalogIoTrigger.TriggerContentType.TimeTriggerEntry,
                FadeTime = 10
            };

            cc.AddTrigger(t);
            cc.AddTrigger(t1);
        }

        /// <summary>
        /// Copies addresses from the first USB device, so one must already exist or First() throws.
        /// </summary>
        public void SetupFirmwarePropagatorInfo(Location loc)
        {
            var fwp = new FirmwarePropagatorInfo(loc);
            fwp.IsRunning = true;
            fwp.PropagatorLogical = loc.USBs.First().LogicalAddress;
            fwp.PropagatorMac = loc.USBs.First().LongAddress;
        }

        #region Composite Test Object Setups
        /// <summary>
        /// Each call consumes one counter value.
        /// </summary>
        private string NextTestGroupName()
        {
            return "Test Group " + counter++;
        }

        private void SetupUsbDevices(Location loc)
        {
            SetupUsb(loc);
        }

        /// <summary>
        /// Links the cloud to the first network by using that network's Id as PanId. It also fixes
        /// static IP and telnet settings; no counter use.
        /// </summary>
        private void SetupConfiguredSatelliteCloud(Location loc)
        {
            var cloud = SetupDevice(new SatelliteCloud(loc), loc) as SatelliteCloud;
            cloud.ImxVersion = "some fw version";
            cloud.ControllerHwVersion = "2";
            cloud.PanId = loc.Networks.First().Id;
            cloud.StaticIpEnabled = true;
            cloud.StaticIp = "10.8.8.100";
            cloud.StaticGateway = "10.8.8.0";
            cloud.StaticSubnetMask = "255.255.255.0";
            cloud.TelnetEnabled = true;
            cloud.TelnetUsername = "integrator";
            cloud.TelnetPassword = "<telnet-password>";
            cloud.TelnetPort = 49;
        }

        /// <summary>
        /// Puts the emitters of all numOfPars pars into one group, so a zero count yields an empty
        /// group that still takes two counter values.
        /// </summary>
        private void SetupParGroups(int numOfPars, Location loc)
        {
            var parGroup = SetupGroup(loc);

            for (int i = 0; i < numOfPars; i++)
            {
                var par = SetupPar(loc);
                parGroup.AddEmitters(par.Emitters);
            }
        }

        /// <summary>
        /// numOfParGroups counts satellites, not groups: one group collects the emitters of every
        /// linear on every satellite. With 1 and ft 2, that is two linears with six added emitters
        /// each.
        /// </summary>
        private void SetupGroups(int numOfParGroups, Location loc, int ft = 40)
        {
            var par1group = SetupGroup(loc);

            for (int i = 0; i < numOfParGroups; i++)
            {
                var sat = SetupSatelliteWithLinears(loc, ft);
                foreach (var lamp in sat.Lamps)
                {
                    par1group.AddEmitters(lamp.Emitters);
                }
            }
        }

        /// <summary>
        /// Builds the keypad plus two groups, a DMX fixture and an analog output. Button 0 gets a
        /// show trigger.
        /// </summary>
        private void SetupSatelliteKeypad(Location loc, Satellite sat)
        {
            var k = SetupKeypad(loc);
            var p1 = SetupGroup(loc);
            k.MasterGroup.AddTarget(p1);
            var p2 = SetupGroup(loc);
            var dmxOut = SetupDmxOutFixture(loc, sat);
            var analogOut = SetupAnalogOutput(loc, sat);
            k.MasterGroup.AddTarget(p2);
            var showkpBtn = k.Buttons.Where(b => b.BtnNum == 0).FirstOrDefault();
            SetupShowKeypadTrigger(0, showkpBtn);
            SetupDiags(k);
            // Buttons 1 to 4 each get a new scene with four states: a plain one for p1, a
            // dimming-curve one for p2, a DMX one and an analog one. A button missing from the
            // lookup gives null and makes SetupSceneKeypadTrigger throw.
            for (int i = 1; i < 5; i++)
            {
                var kpBtn = k.Buttons.Where(b => b.BtnNum == i).FirstOrDefault();
                var s = SetupScene(loc);
                s.TimeTriggerGroupNum = 100;
                SetupSceneState(s, p1);
                SetupSceneStateWithDimmingCurve(s, p2);
                var dmxValues = SetupDmxOutputValues();
                SetupSceneState(s, dmxOut, dmxValues);
                var analogValue = SetupAnalogOutputValue();
                SetupSceneState(s, analogOut, analogValue);
                SetupSceneKeypadTrigger(s, kpBtn);
            }
            k.IsVirtual = true;
            k.PhotosensorControlled = true;
        }

        /// <summary>
        /// Marks the keypad as X2, sets masks on its first button and adds one dimmer.
        /// </summary>
        private void SetupX2Keypads(Location loc)
        {
            var k1 = SetupKeypad(loc);
            k1.IsX2 = true;
            k1.X2Color = 1;
            k1.Buttons.First().ButtonMask = 1;
            k1.Buttons.First().LedMask = 1;
            var dimmer = new Dimmer(loc, "dimmer", 1);
            k1.AddDimmer(dimmer);
        }

        /// <summary>
        /// Adds one dimmer to a new distributed controller of the fixed 20 type.
        /// </summary>
        private void SetupDistributedControllerDimmers(Location loc)
        {
            var k1 = SetupDistributedController(loc);
            var dimmer = new Dimmer(loc, "distributed controller dimmer", 1);
            k1.AddDimmer(dimmer);
        }

        /// <summary>
        /// InitializeDiagnostics runs first, because every following line writes through
        /// dev.Diagnostics. DeviceType is copied from the device itself.
        /// </summary>
        private void SetupDiags(Device dev)
        {
            dev.InitializeDiagnostics(true);
            dev.Diagnostics.NeighborTable = "flanders";
            dev.Diagnostics.BroadcastAckResults = "idk";
            dev.Diagnostics.Connectivity = Controller.Controller.NetworkConnectivity.Static;
            dev.Diagnostics.Alert = Controller.Controller.DiagAlerts.WipAccessibleFlag;
            dev.Diagnostics.NumberOfLinears = 0;
            dev.Diagnostics.DeviceType = dev.DeviceType;
            dev.Diagnostics.LinearLineSense = "line sense";
            dev.Diagnostics.ACMagnitude = 0;
            dev.Diagnostics.DimmerFaultCode = DimmerServices.DimmerErrorType.FreqThreeToNine;
        }

        private void SetupShow(Location loc, Satellite sat)
        {
            SetupTimeTriggerEntries(loc, sat);
        }

        /// <summary>
        /// The contact closure and its triggers are configured first. The input then targets
        /// Groups.First() and the keypad-linked input uses Keypads.First(), so groups and keypads
        /// must already exist.
        /// </summary>
        private void SetupIoStuff(Location loc, Satellite sat)
        {
            var cc = SetupAnalogContactClosure(loc, sat);
            SetupAnalogCCTriggers(loc, sat, cc);
            cc.OccOnIntensity = 90;
            cc.OnIntensity = 98.5;
            cc.OffIntensity = 0.1;
            cc.SelectedKeypadButtonNum = 1;
            var input = SetupAnalogInput(loc, sat);
            input.AddContentTarget(loc.Groups.First());
            SetupAnalogKeypadLinkedInput(loc, sat, loc.Keypads.First());
            SetupAnalogGangedOutput(loc, sat);
        }

        private void SetupDmxTriggers(Location loc, Satellite sat)
        {
            SetupDmxTrigger(loc, sat, loc.Groups.First());
        }

        private void SetupFirmwarePropagator(Location loc)
        {
            SetupFirmwarePropagatorInfo(loc);
        }

        #endregion
    }
}
