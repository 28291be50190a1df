using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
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
            using (var firmware = new Firmware())
            {
                var bulb = new SupportedDevice(EnumCodec.DeviceType.kDeviceType_Bulb, 2);
                var releases = new[]
                {
                    firmware.Release("bulb-1.3.bin", Header(bulb, 1, 3)),
                    firmware.Release("bulb-1.2.bin", Header(bulb, 1, 2)),
                    firmware.Release("linear-1.4.bin", Header(new SupportedDevice(EnumCodec.DeviceType.kDeviceType_Linear, 2), 1, 4)),
                    firmware.Release("notes.txt", new byte[] { 1, 2, 3 }),
                };

                var catalog = new FirmwareCatalog(releases, firmware.Store);

                var lamp = new Lamp { LampType = LampType.Bulb, ComHwVersion = "2" };
                Assert.Same(releases[0], catalog.FindRelease(EnumCodec.HardwareType.kHardwareType_ZigBee, lamp));
                Assert.Equal(new[] { releases[0], releases[2] }.OrderBy(r => r.Title), catalog.GetReleases(EnumCodec.HardwareType.kHardwareType_ZigBee).OrderBy(r => r.Title));
                lamp.ComHwVersion = "3";
                Assert.Throws<ProvisioningException>(() => catalog.FindRelease(EnumCodec.HardwareType.kHardwareType_ZigBee, lamp));
            }
        }

        // The catalog's release rules: a release needing a newer program than the one given is left out, and a set
        // holding two images of one version for the same device is refused.
        [Fact]
        public void Releases_for_a_newer_program_are_left_out_and_two_images_of_one_version_are_refused()
        {
            using (var firmware = new Firmware())
            {
                var bulb = new SupportedDevice(EnumCodec.DeviceType.kDeviceType_Bulb, 2);
                var current = firmware.Release("bulb-1.3.bin", Header(bulb, 1, 3));
                var newer = firmware.Release("bulb-1.4.bin", Header(bulb, 1, 4));
                newer.MinSwVersionRequired = "5.1.0";

                var catalog = new FirmwareCatalog(new[] { current, newer }, firmware.Store, new System.Version(5, 0, 9));
                Assert.Equal(new[] { current }, catalog.AllReleases());

                var again = firmware.Release("bulb-1.3-copy.bin", Header(bulb, 1, 3));
                Assert.Throws<Exception>(() => new FirmwareCatalog(new[] { current, again }, firmware.Store));
            }
        }

        // A satellite's chips that need the catalog's images, in flashing order: its radio alone when its CPU runs
        // the image's version; the CPU first when the satellite is the controller's own device.
        [Fact]
        public void A_satellite_needs_the_images_of_its_older_chips_with_the_controllers_own_CPU_first()
        {
            using (var firmware = new Firmware())
            {
                var satellite = new SupportedDevice(EnumCodec.DeviceType.kDeviceType_Satellite, 1);
                var catalog = new FirmwareCatalog(new[]
                {
                    firmware.Release("radio.bin", Header(satellite, 1, 5)),
                    firmware.Release("cpu.bin", Header(satellite, 2, 1, EnumCodec.HardwareType.CPU)),
                }, firmware.Store);
                var device = new Satellite { LogicalAddress = 7, ComHwVersion = "1", ControllerHwVersion = "1", EmberVersion = "1.4.0+0", ImxVersion = "2.1.0+0" };

                Assert.Equal(new System.Collections.Generic.List<EnumCodec.HardwareType> { EnumCodec.HardwareType.Ember }, DeviceHardwareHelper.GetHardwareTypes(device, catalog, new DeviceAddress(3), false));
                device.ImxVersion = "2.0.9+0";
                Assert.Equal(new System.Collections.Generic.List<EnumCodec.HardwareType> { EnumCodec.HardwareType.CPU, EnumCodec.HardwareType.Ember }, DeviceHardwareHelper.GetHardwareTypes(device, catalog, new DeviceAddress(7), false));
            }
        }

        static byte[] Header(SupportedDevice device, ushort major, ushort minor, EnumCodec.HardwareType hardware = EnumCodec.HardwareType.kHardwareType_ZigBee)
        {
            return new HardwareDescriptor(hardware, 1, new[] { device },
                new FirmwareVersion2(major, minor, 0, new byte[] { (byte)'0', 0, 0, 0, 0, 0, 0, 0, 0, 0, 0 }), 0, (ushort)EnumCodec.FirmwareHeaderMagicNumber.NormalHeader).ToBytes();
        }

        /// <summary>
        /// The program's store: each release's image is saved into its firmware folder as a download saves it, and
        /// removed again when done.
        /// </summary>
        internal sealed class Firmware : IDisposable
        {
            public readonly IPersistenceService Store = new PersistenceService(Oblania.Data.Endpoint.Test);
            readonly List<FirmwareRelease> added = new List<FirmwareRelease>();

            public FirmwareRelease Release(string name, byte[] content)
            {
                var release = new FirmwareRelease { Id = Guid.NewGuid(), Title = name, FirmwareInfo = new Oblania.Data.Entities.FirmwareInfo { Url = "https://firmware.example/fw/" + name } };
                Directory.CreateDirectory(Store.FirmwarePath);
                Assert.Equal(PersistenceStatus.Successful, Store.SaveFirmwareImageAsync(release, content).Result.Status);
                added.Add(release);
                return release;
            }

            public void Dispose()
            {
                added.ForEach(release => File.Delete(Path.Combine(Store.FirmwarePath, release.FirmwareFileName)));
            }
        }
    }
}
