using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Oblania.Data.Entities;
using Oblania.Data.Services;
using Oblania.Service;
using Oblania.Tests.Controller;
using Xunit;

namespace Oblania.Tests.Service
{
    using HardwareRecord = Oblania.Service.HardwareRecord;

    /// <summary>
    /// A device's firmware upgraded by 008's FirmwareUpgrader through DeviceController's image transfers,
    /// against the device stand-in on loopback, with the catalog's images from a firmware folder.
    /// </summary>
    public class FirmwareUpgraderTests
    {
        // A satellite whose radio and CPU run older versions than the catalog's: each chip's image arrives whole
        // and is committed, radio first, and the upgrade ends with its done report.
        [Fact]
        public async Task A_satellites_older_chips_are_upgraded_against_the_stand_in()
        {
            await WithUpgrade(async (standIn, upgrader, radio, cpu) =>
            {
                var device = Satellite("2.0.9+0");
                var reports = new Reports();

                Assert.True(await upgrader.UpgradeDeviceAsync(device, reports, CancellationToken.None));

                Assert.Equal(radio, standIn.CommittedImage(EnumCodec.HardwareType.kHardwareType_ZigBee));
                Assert.Equal(cpu, standIn.CommittedImage(EnumCodec.HardwareType.kHardwareType_Satellite));
                var begun = standIn.Received.Where(r => r.Key == "kSetupCommandType_BeginFirmwareFileTransfer").Select(r => r.Value[0]).ToList();
                Assert.Equal(new byte[] { (byte)EnumCodec.HardwareType.kHardwareType_ZigBee, (byte)EnumCodec.HardwareType.kHardwareType_Satellite }, begun);
                Assert.Equal(ModeKind.Mode0, reports.Last.Mode);
            });
        }

        // A device that holds no chip of the image's hardware refuses the transfer at its begin: the upgrade ends
        // as failed, its report carrying the device's status, and nothing is committed.
        [Fact]
        public async Task A_device_refusing_the_image_ends_the_upgrade_as_failed_with_its_status()
        {
            await WithUpgrade(async (standIn, upgrader, radio, cpu) =>
            {
                standIn.Chips.Remove(EnumCodec.HardwareType.kHardwareType_ZigBee);
                var reports = new Reports();

                Assert.False(await upgrader.UpgradeDeviceAsync(Satellite("2.1.0+0"), reports, CancellationToken.None));

                Assert.Equal(ModeKind.Mode1, reports.Last.Mode);
                Assert.Equal(SetupStatusHandler.STATUS_CODE.INVALID_TARGET_HARDWARE, reports.Last.ErrorCode);
                Assert.NotEqual(EnumCodec.OblaniaStatusCode.kStatus_Success, reports.Last.Status.oblaniaStatus);
                Assert.Null(standIn.CommittedImage(EnumCodec.HardwareType.kHardwareType_ZigBee));
            });
        }

        // An upgrade cancelled while its only chip's image is still being sent ends as not done, with no done report.
        [Fact]
        public async Task An_upgrade_cancelled_during_its_last_chips_transfer_ends_as_not_done()
        {
            await WithUpgrade(async (standIn, upgrader, radio, cpu) =>
            {
                var reports = new Reports { CancelOnReport = new CancellationTokenSource() };

                Assert.False(await upgrader.UpgradeDeviceAsync(Satellite("2.1.0+0"), reports, reports.CancelOnReport.Token));

                Assert.NotEqual(ModeKind.Mode0, reports.Last.Mode);
            });
        }

        // The catalog's images sent to a target to propagate: its image store is cleared first, then each image
        // arrives whole in a slot of its own and is kept, and the run ends with its done report.
        [Fact]
        public async Task The_catalogs_images_are_stored_on_the_target_for_propagation()
        {
            await WithUpgrade(async (standIn, upgrader, radio, cpu) =>
            {
                var reports = new Reports();

                Assert.True(await upgrader.PropagateImagesAsync(DeviceExtensions.ToDeviceParams(Satellite("2.1.0+0")), reports, CancellationToken.None));

                var commands = standIn.Received.Select(r => r.Key).ToList();
                var begun = standIn.Received.Where(r => r.Key == "kSetupCommandType_BeginFirmwareFileTransfer").Select(r => r.Value).ToList();
                Assert.True(commands.IndexOf("kSetupCommandType_EraseFirmwareImages") < commands.IndexOf("kSetupCommandType_BeginFirmwareFileTransfer"));
                Assert.All(begun, b => Assert.Equal((byte)EnumCodec.HardwareType.kHardwareType_StoreOnTargetController, b[0]));
                Assert.Equal(new byte[] { 0, 1 }, begun.Select(b => b[1]));
                var stored = standIn.CommittedImage(EnumCodec.HardwareType.kHardwareType_StoreOnTargetController);
                Assert.True(stored.SequenceEqual(radio) || stored.SequenceEqual(cpu));
                Assert.Equal(ModeKind.Mode0, reports.Last.Mode);
            });
        }

        static Satellite Satellite(string cpuVersion)
        {
            return new Satellite { LogicalAddress = 7, LongAddress = 0x0011223344556677UL, ComHwVersion = "1", ControllerHwVersion = "1", EmberVersion = "1.4.0+0", ImxVersion = cpuVersion };
        }

        static async Task WithUpgrade(Func<DeviceStandIn, FirmwareUpgrader, byte[], byte[], Task> test)
        {
            using (var firmware = new FirmwareCatalogTests.Firmware())
            {
                byte[] radio = FirmwareTransferTests.Image(EnumCodec.HardwareType.kHardwareType_ZigBee, 3000);
                byte[] cpu = FirmwareTransferTests.Image(EnumCodec.HardwareType.CPU, 2000, 2, 1);
                var catalog = new FirmwareCatalog(new[] { firmware.Release("radio.bin", radio), firmware.Release("cpu.bin", cpu) }, firmware.Store);
                using (DeviceStandIn standIn = new DeviceStandIn(0))
                {
                    standIn.Start();
                    using (DeviceController controller = new DeviceController { Connection = new DeviceConnection(new SocketChannel("127.0.0.1", standIn.Port)), LongAddress = 0x00A1B2C3D4E5F607UL })
                    {
                        await controller.ConnectAsync();
                        await test(standIn, new FirmwareUpgrader(controller, catalog, false, new Location()), radio, cpu);
                    }
                }
            }
        }

        class Reports : IProgress<HardwareRecord>
        {
            readonly List<HardwareRecord> reports = new List<HardwareRecord>();

            public HardwareRecord Last { get { lock (reports) return reports.Last(); } }

            /// <summary>Cancelled at the first report, while the first chip's image is being sent.</summary>
            public CancellationTokenSource CancelOnReport;

            public void Report(HardwareRecord value)
            {
                lock (reports) reports.Add(new HardwareRecord(value.LogicalAddress, value.HardwareType, value.Address, value.Mode, value.Status, value.ErrorCode));
                if (CancelOnReport != null)
                    CancelOnReport.Cancel();
            }
        }
    }
}
