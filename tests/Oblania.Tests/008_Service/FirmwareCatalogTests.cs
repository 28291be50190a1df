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

        static byte[] Header(SupportedDevice device, ushort major, ushort minor)
        {
            return new HardwareDescriptor(EnumCodec.HardwareType.kHardwareType_ZigBee, 1, new[] { device },
                new FirmwareVersion2(major, minor, 0, new byte[11]), 0, (ushort)EnumCodec.FirmwareHeaderMagicNumber.NormalHeader).ToBytes();
        }

        static FirmwareRelease Release(string folder, string name, byte[] content)
        {
            var release = new FirmwareRelease { Id = Guid.NewGuid(), Title = name, FirmwareInfo = new Oblania.Data.Entities.FirmwareInfo { Url = "https://127.0.0.1/fw/" + name } };
            File.WriteAllBytes(Path.Combine(folder, release.FirmwareFileName), content);
            return release;
        }

        class Persistence : RealProxy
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
