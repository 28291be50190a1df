using System;
using System.IO;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Oblania.Data.Entities;
using Oblania.Data.Services;
using Oblania.UI.Reporting;
using Xunit;

namespace Oblania.Tests.Service
{
    public class FirmwareCatalogTests
    {
        // The catalog reads each release's file header from the firmware folder: a lamp finds the newest image
        // whose header lists its device type and hardware revision; a file without a header is left out.
        [Fact]
        public void A_lamp_finds_the_newest_image_its_type_and_hardware_revision_fit()
        {
            string folder = Path.Combine(Path.GetTempPath(), "fwcatalog-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                var persistence = new Persistence(folder).Make();
                var bulb = new SupportedDevice(EnumCodec.DeviceType.kDeviceType_Bulb, 2);
                var releases = new[]
                {
                    Release(folder, "bulb-1.3.bin", Header(bulb, 1, 3)),
                    Release(folder, "bulb-1.2.bin", Header(bulb, 1, 2)),
                    Release(folder, "linear-1.4.bin", Header(new SupportedDevice(EnumCodec.DeviceType.kDeviceType_Linear, 2), 1, 4)),
                    Release(folder, "notes.txt", new byte[] { 1, 2, 3 }),
                };

                var catalog = new FirmwareCatalog(releases, persistence);

                var lamp = new Lamp { LampType = LampType.Bulb, ComHwVersion = "2" };
                Assert.Same(releases[0], catalog.FindRelease(EnumCodec.HardwareType.kHardwareType_ZigBee, lamp));
                Assert.Equal(new[] { releases[0], releases[2] }.OrderBy(r => r.Title), catalog.GetReleases(EnumCodec.HardwareType.kHardwareType_ZigBee).OrderBy(r => r.Title));
                lamp.ComHwVersion = "3";
                Assert.Throws<ProvisioningException>(() => catalog.FindRelease(EnumCodec.HardwareType.kHardwareType_ZigBee, lamp));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        // The catalog's release rules: a release needing a newer program than the one given is left out, and a set
        // holding two images of one version for the same device is refused.
        [Fact]
        public void Releases_for_a_newer_program_are_left_out_and_two_images_of_one_version_are_refused()
        {
            string folder = Path.Combine(Path.GetTempPath(), "fwcatalog-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                var bulb = new SupportedDevice(EnumCodec.DeviceType.kDeviceType_Bulb, 2);
                var current = Release(folder, "bulb-1.3.bin", Header(bulb, 1, 3));
                var newer = Release(folder, "bulb-1.4.bin", Header(bulb, 1, 4));
                newer.MinSwVersionRequired = "5.1.0";

                var catalog = new FirmwareCatalog(new[] { current, newer }, new Persistence(folder).Make(), new System.Version(5, 0, 9));
                Assert.Equal(new[] { current }, catalog.AllReleases());

                var again = Release(folder, "bulb-1.3-copy.bin", Header(bulb, 1, 3));
                Assert.Throws<Exception>(() => new FirmwareCatalog(new[] { current, again }, new Persistence(folder).Make()));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        // A satellite's chips that need the catalog's images, in flashing order: its radio alone when its CPU runs
        // the image's version; the CPU first when the satellite is the controller's own device.
        [Fact]
        public void A_satellite_needs_the_images_of_its_older_chips_with_the_controllers_own_CPU_first()
        {
            string folder = Path.Combine(Path.GetTempPath(), "fwcatalog-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                var satellite = new SupportedDevice(EnumCodec.DeviceType.kDeviceType_Satellite, 1);
                var catalog = new FirmwareCatalog(new[]
                {
                    Release(folder, "radio.bin", Header(satellite, 1, 5)),
                    Release(folder, "cpu.bin", Header(satellite, 2, 1, EnumCodec.HardwareType.CPU)),
                }, new Persistence(folder).Make());
                var device = new Satellite { LogicalAddress = 7, ComHwVersion = "1", ControllerHwVersion = "1", EmberVersion = "1.4.0+0", ImxVersion = "2.1.0+0" };

                Assert.Equal(new System.Collections.Generic.List<EnumCodec.HardwareType> { EnumCodec.HardwareType.Ember }, DeviceHardwareHelper.GetHardwareTypes(device, catalog, new DeviceAddress(3), false));
                device.ImxVersion = "2.0.9+0";
                Assert.Equal(new System.Collections.Generic.List<EnumCodec.HardwareType> { EnumCodec.HardwareType.CPU, EnumCodec.HardwareType.Ember }, DeviceHardwareHelper.GetHardwareTypes(device, catalog, new DeviceAddress(7), false));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        static byte[] Header(SupportedDevice device, ushort major, ushort minor, EnumCodec.HardwareType hardware = EnumCodec.HardwareType.kHardwareType_ZigBee)
        {
            return new HardwareDescriptor(hardware, 1, new[] { device },
                new FirmwareVersion2(major, minor, 0, new byte[] { (byte)'0', 0, 0, 0, 0, 0, 0, 0, 0, 0, 0 }), 0, (ushort)EnumCodec.FirmwareHeaderMagicNumber.NormalHeader).ToBytes();
        }

        internal static FirmwareRelease Release(string folder, string name, byte[] content)
        {
            var release = new FirmwareRelease { Id = Guid.NewGuid(), Title = name, FirmwareInfo = new Oblania.Data.Entities.FirmwareInfo { Url = "https://firmware.example/fw/" + name } };
            File.WriteAllBytes(Path.Combine(folder, release.FirmwareFileName), content);
            return release;
        }

        internal class Persistence : RealProxy
        {
            readonly string folder;

            public Persistence(string folder) : base(typeof(IPersistenceService))
            {
                this.folder = folder;
            }

            public IPersistenceService Make()
            {
                return (IPersistenceService)GetTransparentProxy();
            }

            public override System.Runtime.Remoting.Messaging.IMessage Invoke(System.Runtime.Remoting.Messaging.IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                return new ReturnMessage(call.MethodName == "get_FirmwarePath" ? folder : null, null, 0, call.LogicalCallContext, call);
            }
        }
    }
}
