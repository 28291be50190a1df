using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Oblania.Generated;
using Xunit;

namespace Oblania.Tests.Controller
{
    /// <summary>
    /// A firmware image through the controller (UpgradeRadio, as the ZigBee prompt's ILampGateway.UpgradeDeviceFirmware
    /// sends it): 004's FirmwareUpdater over 010's setup records, against the device stand-in on loopback.
    /// </summary>
    public class FirmwareTransferTests
    {
        // Blocks lost on the mesh show as missing in the page end's ledger: only those are sent again, and the
        // image still arrives whole.
        [Fact]
        public async Task Blocks_the_device_misses_are_sent_again_from_the_page_ledger()
        {
            string path = Path.GetTempFileName();
            byte[] image = Image(EnumCodec.HardwareType.kHardwareType_ZigBee, 3000);
            File.WriteAllBytes(path, image);
            try
            {
                using (DeviceStandIn standIn = new DeviceStandIn(0) { LostBlocks = 3 })
                {
                    standIn.Start();
                    using (DeviceController controller = new DeviceController { Connection = new DeviceConnection(new SocketChannel("127.0.0.1", standIn.Port)) })
                    {
                        await controller.ConnectAsync();

                        UpgradeOperation operation = controller.UpgradeRadio(new DeviceAddress(5, 0x0011223344556677UL), path, 1);
                        await DeviceFacadeTests.Within(operation, 30000);

                        Assert.Equal(EnumCodec.OblaniaStatusCode.kStatus_Success, operation.Status.oblaniaStatus);
                        Assert.Equal(3, operation.Retries);
                        Assert.Equal(60 + 3, standIn.Received.Count(r => r.Key == "kSetupCommandType_FirmwareFileTransferBlock"));
                        Assert.Equal(image, standIn.CommittedImage(EnumCodec.HardwareType.kHardwareType_ZigBee));
                    }
                }
            }
            finally
            {
                File.Delete(path);
            }
        }

        /// <summary>A firmware file: its header (the hardware, a satellite of revision 1, version 1.5) and then bytes up to size.</summary>
        internal static byte[] Image(EnumCodec.HardwareType hardware, int size, ushort major = 1, ushort minor = 5)
        {
            byte[] header = new HardwareDescriptor(hardware, 1, new[] { new SupportedDevice(EnumCodec.DeviceType.kDeviceType_Satellite, 1) },
                new FirmwareVersion2(major, minor, 0, new byte[] { (byte)'0', 0, 0, 0, 0, 0, 0, 0, 0, 0, 0 }), 0,
                (ushort)EnumCodec.FirmwareHeaderMagicNumber.NormalHeader).ToBytes();
            byte[] image = new byte[size];
            new Random(size).NextBytes(image);
            Array.Copy(header, image, header.Length);
            return image;
        }
    }
}
