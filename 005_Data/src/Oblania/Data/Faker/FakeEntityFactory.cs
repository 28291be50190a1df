/*
 * Builds in-memory test entities (locations, groups, master groups, emitters, lamps, satellites,
 * keypads, controllers, USB devices and hubs) and fake firmware release records. One instance
 * keeps two counters, a ushort logical address and a 64-bit long address, and each draw returns
 * the current value and then advances it. Entities built by the same instance therefore get
 * addresses in creation order, while separate instances start again from the same values.
 * Composite builders such as NewSatellite and NewDevices call the single-entity builders, so the
 * order of those calls decides which child gets which address.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Oblania.Data.Entities;
using com.oblania.API.Interfaces.KSS.DLLStructures;
using Oblania.Data.Services;
using Oblania.Types;
using Oblania.Controller;
using com.oblania.API.Interfaces.LCP;
using com.oblania.API.Interfaces.Faults;

namespace Oblania.Data.Faker
{
    public class FakeEntityFactory
    {
        /// <summary>
        /// Supplies the CreatedAt value, through Random(), for most entities built here.
        /// </summary>
        DateTimeFactory m_dateTimeFactory;
        /// <summary>
        /// Next logical address to hand out, starting at 0. Being a ushort, it has only 65536
        /// values to give before it overflows.
        /// </summary>
        ushort m_nextLogicalAddr = 0;
        /// <summary>
        /// Next long address to hand out through NextMac. SetNextMac can move it.
        /// </summary>
        UInt64 m_nextMac = 0xd6f00041300000;

        public FakeEntityFactory()
        {
            m_dateTimeFactory = new DateTimeFactory();
        }

        /// <summary>
        /// Stores mac + 1, so the next NextMac call returns one past the given value. For example,
        /// SetNextMac(100) makes the next long address 101, which keeps new addresses clear of one
        /// already in use.
        /// </summary>
        public void SetNextMac(UInt64 mac)
        {
            m_nextMac = mac + 1;
        }

        #region Groups

        /// <summary>
        /// Draws one logical address and builds the name from it, so a group that gets address 2 is
        /// named "Group 2". A null emitters set leaves the group without emitters.
        /// </summary>
        public Group NewGroup(Location location, ISet<Emitter> emitters = null)
        {
            var group = new Group(location);
            group.LogicalAddress = NextLogicalAddr();
            group.Name = "Group " + group.LogicalAddress;
            group.CreatedAt = m_dateTimeFactory.Random();
            if(emitters != null)
                group.AddEmitters(emitters);
            return group;
        }

        /// <summary>
        /// Each group draws its own logical address in loop order. A count of zero or less returns
        /// an empty list.
        /// </summary>
        public IEnumerable<Group> NewGroups(Location location, int count)
        {
            var groups = new List<Group>();
            for (int i = 0; i < count; ++i)
                groups.Add(NewGroup(location));
            return groups;
        }



        #endregion


        #region MasterGroups

        /// <summary>
        /// Draws one logical address. Unlike NewGroup, it sets no name or CreatedAt here.
        /// </summary>
        public MasterGroup NewMasterGroup(Location location)
        {
            return new MasterGroup(NextLogicalAddr(), location);
        }

        public IEnumerable<MasterGroup> NewMasterGroups(Location location, int count)
        {
            var groups = new List<MasterGroup>();
            for (int i = 0; i < count; ++i)
                groups.Add(NewMasterGroup(location));
            return groups;
        }


        #endregion


        #region Emitters

        /// <summary>
        /// Draws from neither counter. The sub-channel is fixed at 0.
        /// </summary>
        public Emitter NewEmitter(Location location)
        {
            var emitter = new Emitter(location);
            emitter.SubChannel = 0;
            emitter.CreatedAt = m_dateTimeFactory.Random();
            return emitter;
        }

        #endregion


        #region Devices

        /// <summary>
        /// Draws from neither counter, so the lamp has no logical or long address set here. A
        /// satellite can then give its own address to these lamps. The isProvisioned flag only sets
        /// Status.
        /// </summary>
        public Lamp NewLinear(Location location, bool isProvisioned = true, bool addEmitters = true)
        {
            var lamp = new Lamp(location);

            lamp.CreatedAt = m_dateTimeFactory.Random();
            lamp.Channel   = 0;
            lamp.LampType = Controller.Controller.LampTypes.Linear;
            lamp.DeviceType = Controller.Controller.DeviceTypes.Lamp;

            if (isProvisioned)
            {
                lamp.Status = Device.DeviceStatus.Provisioned;
            }

            if (addEmitters)
            {
                lamp.AttachEmitters(location);
            }

            return lamp;
        }

        /// <summary>
        /// Unlike NewLinear, isProvisioned here draws a logical address but leaves Status
        /// unchanged, and no CreatedAt is set. A long address is drawn in both cases.
        /// </summary>
        public Lamp NewPAR(Location location, bool isProvisioned = true, bool addEmitters = true)
        {
            var lamp = new Lamp(location);
            if (isProvisioned)
            {
                lamp.LogicalAddress = NextLogicalAddr();
            }
            lamp.LongAddress = NextMac();

            lamp.Channel = 0;
            lamp.LampType = Controller.Controller.LampTypes.PAR;
            lamp.DeviceType = Controller.Controller.DeviceTypes.Lamp;

            if (addEmitters)
            {
                lamp.AttachEmitters(location);
            }

            return lamp;
        }

        /// <summary>
        /// Built the same way as NewPAR, but with the BigLens lamp type.
        /// </summary>
        public Lamp NewDownlight(Location location, bool isProvisioned = true, bool addEmitters = true)
        {
            var lamp = new Lamp(location);
            if (isProvisioned)
            {
                lamp.LogicalAddress = NextLogicalAddr();
            }
            lamp.LongAddress = NextMac();

            lamp.Channel = 0;
            lamp.LampType = Controller.Controller.LampTypes.BigLens;
            lamp.DeviceType = Controller.Controller.DeviceTypes.Lamp;

            if (addEmitters)
            {
                lamp.AttachEmitters(location);
            }

            return lamp;
        }

        /// <summary>
        /// When provisioned, the satellite draws one logical address and then one long address. Its
        /// lamps, built by NewLinear, draw nothing, so a satellite uses at most one address from
        /// each counter whatever the lamp count.
        /// </summary>
        public Satellite NewSatellite(Location location, ushort lamps = 0,bool isProvisioned = true,  bool addEmitters = true)
        {
            var satellite = new Satellite(location, KssDefinitions.DeviceFamilyType.DEVICEGROUP_NORMAL);
            satellite.CreatedAt = m_dateTimeFactory.Random();

            if (isProvisioned)
            {
                satellite.Status = Device.DeviceStatus.Provisioned;
                satellite.LogicalAddress = NextLogicalAddr();
            }

            satellite.LongAddress = NextMac();

            satellite.DeviceType = Controller.Controller.DeviceTypes.Satellite;

            // Lamp channels follow the loop index, so lamps = 3 gives channels 0, 1 and 2. When
            // provisioned, every lamp copies the satellite's logical address.
            for (ushort i = 0; i < lamps; i++)
            {
                Lamp lamp = NewLinear(location, isProvisioned, addEmitters);
                lamp.Channel = i;
                lamp.Satellite = satellite;
                if (isProvisioned)
                {
                    lamp.LogicalAddress = satellite.LogicalAddress;
                }
                satellite.AddLamp(lamp);
            }

            return satellite;
        }

        /// <summary>
        /// Every satellite is built provisioned. Only the lamp count and the emitter flag are
        /// passed through.
        /// </summary>
        public IEnumerable<Satellite> NewSatellites(Location location, int count, ushort lamps = 0, bool addEmitters = true)
        {
            var satellites = new List<Satellite>();
            for (int i = 0; i < count; ++i)
                satellites.Add(NewSatellite(location, lamps, true, addEmitters));
            return satellites;
        }

        public DmxOutFixture NewDMXOutFixture(Satellite satellite)
        {
            DmxOutFixture fixture = new DmxOutFixture(satellite.Location);

            fixture.Satellite = satellite;
            // The channel is the count of satellite.DMXOutFixtures read before AddDmxOutFixture
            // runs. A satellite with two fixtures already therefore gives the new one channel 2.
            fixture.OblaniaChannel = (ushort)satellite.DMXOutFixtures.Count();
            satellite.AddDmxOutFixture(fixture);

            return fixture;
        }

        /// <summary>
        /// Uses the satellite's location and registers the configuration through
        /// AddAnalogIoConfiguration. No address is drawn.
        /// </summary>
        public AnalogIoConfiguration NewAnalogIOConfiguration(Satellite satellite)
        {
            AnalogIoConfiguration fixture = new AnalogIoConfiguration(satellite.Location);

            satellite.AddAnalogIoConfiguration(fixture);

            return fixture;
        }

        /// <summary>
        /// When provisioned, the keypad gets Status and a logical address. It always draws a long
        /// address.
        /// </summary>
        public Keypad NewKeypad(Location location, bool isProvisioned = true)
        {
            var keypad = new Keypad(location,false,5);

            keypad.CreatedAt = m_dateTimeFactory.Random();

            if (isProvisioned)
            {
                keypad.Status = Device.DeviceStatus.Provisioned;
                keypad.LogicalAddress = NextLogicalAddr();
            }

            keypad.LongAddress = NextMac();
            keypad.DeviceType = Controller.Controller.DeviceTypes.Keypad;

            return keypad;
        }

        /// <summary>
        /// Follows the same address pattern as NewKeypad: a logical address only when provisioned,
        /// and a long address always.
        /// </summary>
        public DistributedController NewDistributedController(Location location, bool isProvisioned = true)
        {
            var distributedController = new DistributedController(location,0);

            distributedController.CreatedAt = m_dateTimeFactory.Random();

            if (isProvisioned)
            {
                distributedController.Status = Device.DeviceStatus.Provisioned;
                distributedController.LogicalAddress = NextLogicalAddr();
            }

            distributedController.LongAddress = NextMac();
            distributedController.DeviceType = Controller.Controller.DeviceTypes.DistributedController;

            return distributedController;
        }


        /// <summary>
        /// All PARs are built before any satellite, so PARs take the lower logical and long
        /// addresses. Every device here is built provisioned, with emitters attached.
        /// </summary>
        public void NewDevices(Location location, UInt16 numPars, UInt16 numSatellites, UInt16 numLinearsPerSatellite, 
                                       out ISet<Lamp> pars, out ISet<Satellite> satellites, out ISet<Emitter> allEmitters)
        {
            pars = new HashSet<Lamp>();
            for (var i = 0; i < numPars; ++i)
            {
                pars.Add(NewPAR(location));
            }

            satellites = new HashSet<Satellite>();
            for (var i = 0; i < numSatellites; ++i)
            {
                satellites.Add(NewSatellite(location, numLinearsPerSatellite));
            }

            // The result gathers emitters from the PARs and from each satellite's
            // ProvisionedLamps. HashSet drops any emitter reached twice.
            allEmitters = new HashSet<Emitter>(pars.SelectMany(l => l.Emitters));
            allEmitters.UnionWith(satellites.SelectMany(s => s.ProvisionedLamps).SelectMany(l => l.Emitters));
        }

        /// <summary>
        /// Draws from neither counter and always yields an active location with a fixed title.
        /// </summary>
        public Location NewLocation()
        {
            var location = new Location();
            location.CreatedAt = m_dateTimeFactory.Random();
            location.IsActive = true;
            location.Title = "Right Behind You.";
            return location;
        }

        /// <summary>
        /// Always provisioned, so it draws a logical address and then a long address.
        /// </summary>
        public UsbDevice NewUsbDevice(Location location)
        {
            var device = new UsbDevice(location);

            device.CreatedAt = m_dateTimeFactory.Random();
            device.Status = Device.DeviceStatus.Provisioned;
            device.LogicalAddress = NextLogicalAddr();

            device.LongAddress = NextMac();
            device.DeviceType = Controller.Controller.DeviceTypes.UsbPlugDevice;

            return device;
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Post-increment returns the current value and then advances it, so the first call gives 0
        /// and the second gives 1.
        /// </summary>
        UInt16 NextLogicalAddr()
        {
            return m_nextLogicalAddr++;
        }

        /// <summary>
        /// Public so that callers can draw long addresses from the same sequence as the entities.
        /// The first call returns the initial value unless SetNextMac ran before it.
        /// </summary>
        public UInt64 NextMac()
        {
            return m_nextMac++;
        }

        #endregion

        #region Satellite Cloud

        /// <summary>
        /// Links hub and network both ways (Hub.Network and n.ParentDevice) and uses the network's
        /// location. It draws no address.
        /// </summary>
        public SatelliteCloud NewHub(Network n)
        {
            var Hub = new SatelliteCloud(n.Location);
            Hub.EmberVersion = "1.1.1+0";
            Hub.Network = n;
            n.ParentDevice = Hub;
            Hub.IsProvisioned = true;
            return Hub;
        }

        /// <summary>
        /// The header's count byte is the length of hwVersionInfo, cast to byte. When write is
        /// true, the url argument is replaced by a new temp file, registered with TempFileRegistry
        /// and filled with the serialized header. Otherwise the given url is stored as it is.
        /// </summary>
        FirmwareRelease CreateFirmwareRelease(KssDefinitions.HardwareType hardwareType, HwVersionInfo[] hwVersionInfo,
            CompatV1Header compatV1Hdr, DateTime created, string url, bool write = true)
        {
            
            var hdr = new FirmwareHeader(hardwareType, (byte)hwVersionInfo.Length, hwVersionInfo, compatV1Hdr,
                0xa5ad, (UInt16)0x4242);
            if (write)
            {
                url = Path.GetTempFileName();
                TempFileRegistry.Instance.Register(url);
                System.IO.File.WriteAllBytes(url, hdr.Serialize());
            }
            
            return new FirmwareRelease
            {
                CreatedAt = created,
                IsTestImg = true,
                FirmwareInfo = new FirmwareInfo { Url = url }
            };
        }

        /// <summary>
        /// Returns five test-image releases in argument order: radioV50, radioV100, imx, KL and
        /// EFM. Each passes write = false, so the given paths become the URLs and no file is
        /// written. Timestamps come from a local DateTimeFactory, not from the shared field.
        /// </summary>
        public List<FirmwareRelease> GetSystestFirmwareReleases(string radioV50Path, string radioV100Path,
            string imxPath, string KLPath, string EFMPath)
        {
            DateTimeFactory dateTimeFactory = new DateTimeFactory();
            
            var allUploads = new List<FirmwareRelease>();
            allUploads.Add(CreateFirmwareRelease(KssDefinitions.HardwareType.HSDS, new[]
                {
                    new HwVersionInfo(KssDefinitions.DeviceType.DEV_SATELLIFT_CLOUD, 0),
                    new HwVersionInfo(KssDefinitions.DeviceType.DEV_SATELLITE_DRIVER, 0),
                    new HwVersionInfo(KssDefinitions.DeviceType.DEV_USB, 0),
                    new HwVersionInfo(KssDefinitions.DeviceType.DEV_KTS, 0)
                },
                new CompatV1Header(1, 2, 3, new byte[11]), dateTimeFactory.Random(), radioV50Path, false));

            allUploads.Add(CreateFirmwareRelease(KssDefinitions.HardwareType.HSDS, new[]
                {
                    new HwVersionInfo(KssDefinitions.DeviceType.DEV_SATELLIFT_CLOUD, 1)
                },
                new CompatV1Header(1, 2, 3, new byte[11]), dateTimeFactory.Random(), radioV100Path, false));

            allUploads.Add(CreateFirmwareRelease(KssDefinitions.HardwareType.SATI_CLOUD, new[]
                {
                    new HwVersionInfo(KssDefinitions.DeviceType.DEV_USB, 0),
                    new HwVersionInfo(KssDefinitions.DeviceType.DEV_RCR, 0),
                    new HwVersionInfo(KssDefinitions.DeviceType.DEV_KTS, 0)
                },
                new CompatV1Header(2, 2, 3, new byte[11]), dateTimeFactory.Random(), imxPath, false));

            allUploads.Add(CreateFirmwareRelease(KssDefinitions.HardwareType.HSDD, new[]
                {
                    new HwVersionInfo(KssDefinitions.DeviceType.DEV_KL, 0)
                },
                new CompatV1Header(3, 2, 3, new byte[11]), dateTimeFactory.Random(), KLPath, false));

            allUploads.Add(CreateFirmwareRelease(KssDefinitions.HardwareType.HSDD, new[]
                {
                    new HwVersionInfo(KssDefinitions.DeviceType.DEV_KL, 1)
                },
                new CompatV1Header(3, 2, 3, new byte[11]), dateTimeFactory.Random(), EFMPath, false));
            return allUploads;
        }

        #endregion
    }
}
