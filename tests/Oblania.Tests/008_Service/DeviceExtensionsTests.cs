using System.Text;
using Oblania.Data.Entities;
using Xunit;
using DeviceTypes = Oblania.Controller.Controller.DeviceTypes;

namespace Oblania.Tests.Service
{
    public class DeviceExtensionsTests
    {
        private static DeviceAddress Reported(DeviceTypes type, ulong longAddress)
        {
            return new DeviceAddress(0, longAddress) { DeviceType = type };
        }

        private static DeviceRecord Record(string serial)
        {
            return new DeviceRecord { NodeVersion = new FirmwareRecord { Version = new FirmwareVersion(1, 6, 0) }, Eui64 = Encoding.ASCII.GetBytes(serial + "\0\0\0") };
        }

        [Fact]
        public void A_network_summary_resolves_to_new_devices_with_their_records()
        {
            var location = new Location();
            var summary = new CommandResponse2();
            DeviceAddress satellite = Reported(DeviceTypes.Satellite, 0x11), x2 = Reported(DeviceTypes.ControlKeypad, 0x22), dongle = Reported(DeviceTypes.UsbDevice, 0x33);
            summary.Devices.AddRange(new[] { satellite, x2, Reported(DeviceTypes.Unknown, 0x44), dongle });
            DeviceRecord satelliteRecord = Record("SAT42"), x2Record = Record("KP7");
            satelliteRecord.SatelliteImage = new FirmwareRecord { Version = new FirmwareVersion(1, 9, 2) };
            x2Record.ControlInfo = new DeviceRecord.ControlRecord { Flags = 0x41 };
            summary.DeviceInfo[satellite] = new CommandResponse2.DeviceEntry { Record = satelliteRecord };
            summary.DeviceInfo[x2] = new CommandResponse2.DeviceEntry { Record = x2Record };

            var devices = summary.ResolveDevices(location);

            var sat = Assert.IsType<Satellite>(devices[0]);
            Assert.Equal("1.9.2+", sat.ImxVersion);
            Assert.Equal("1.6.0+", sat.EmberVersion);
            Assert.Equal("SAT42", sat.SerialNumber);
            Assert.Equal(0x11UL, sat.LongAddress);
            Assert.True(Assert.IsType<Keypad>(devices[1]).IsX2);
            // A device of no type yet stands as a USB device; the summary's own dongle is left out.
            Assert.Equal(0x44UL, Assert.IsType<Oblania.Data.Entities.UsbDevice>(devices[2]).LongAddress);
            Assert.Equal(3, devices.Count);
        }

        [Fact]
        public void A_secure_network_gives_the_device_its_keys_byte_for_byte()
        {
            var network = new Network(new Location())
            {
                Channel = "15", PanId = "4660", ExtendedPanId = "22-63-1C-47-4C-57-F6-A5",
                NetworkKey = "00112233445566778899AABBCCDDEEFF", TrustCenter = "0102030405060708"
            };

            NetworkParameters parameters = network.ToNetworkParams();

            Assert.Equal(15, parameters.Channel);
            Assert.Equal(4660, parameters.PanId);
            Assert.Equal(new byte[] { 0x22, 0x63, 0x1C, 0x47, 0x4C, 0x57, 0xF6, 0xA5 }, parameters.ExtendedPanId.Bytes);
            Assert.Equal(0xFF, parameters.NetworkKey.Bytes[15]);
            Assert.Equal(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 }, parameters.TrustCenterEui64.value);
        }
    }
}
