using System;
using System.Collections.Generic;
using System.Linq;
using Oblania.Controller.Response;
using Oblania.Data.Entities;
using Oblania.Data.Services;
using Xunit;

namespace Oblania.Tests.Screens
{
    /// <summary>
    /// The network sync (the Bootstrapper's IDialogService): after discovery, every provisioned device of the
    /// network that did not answer is power-cycle reset; the USB dongle and a USB lamp are left alone. The
    /// controller is the hardware's: a recording one answers with the devices it is given.
    /// </summary>
    public class NetworkDeviceSynchronizerTests
    {
        class RecordingController : IKController
        {
            public List<ulong> Answering = new List<ulong>();
            public List<ulong> Reset = new List<ulong>();

            static T Done<T>(T handler) where T : GenericHandler
            {
                handler.SignalComplete(GenericHandler.SuccessStatus);
                return handler;
            }

            public GenericHandler sendConnect(byte retries, ushort channel, object cache, object routeOptions, object action, object schedule, int timeoutMilliseconds, Action<DeviceAddress> onFound, int delayMilliseconds, bool includeAll) => Done(new GenericHandler());

            public GenericHandler sendDiscovery(byte retries, ushort channel, object cache, object routeOptions, object action, object schedule, int timeoutMilliseconds, Action<DeviceAddress> onFound, int delayMilliseconds) => Done(new GenericHandler());

            public MetaDeviceDescriptors sendDiscoveryGetResult(NetworkParameters network, byte retries, ushort channel, object cache, object routeOptions, object action, object schedule, int timeoutMilliseconds)
            {
                var result = Done(new MetaDeviceDescriptors());
                result.allDevices.AddRange(Answering.Select(a => new DongleSession { longAddress = a }));
                return result;
            }

            public GenericHandler sendResetPowerCycle(DeviceAddress device, NetworkParameters network, ushort value0, ushort value1, ushort value2, object cache, object routeOptions, object action, object schedule, bool retain, bool waitForResponse)
            {
                Reset.Add(device.LongAddress);
                return Done(new GenericHandler());
            }
        }

        static T Add<T>(Location location, Network network, T device, ulong address) where T : Device
        {
            device.LongAddress = address;
            device.IsProvisioned = true;
            DeviceEntityHelper.AttachNewDevice(location, device, network);
            return device;
        }

        [Fact]
        public void Devices_that_did_not_answer_discovery_are_reset_but_the_USB_dongle_and_a_USB_lamp()
        {
            Location location = new Location();
            Network network = new Network(location, true, 15);
            Add(location, network, new Lamp(), 0xA);
            Add(location, network, new Lamp(), 0xB);
            Lamp usbLamp = Add(location, network, new Lamp { LampType = LampType.USB_DEVICE }, 0xC);
            UsbDevice dongle = Add(location, network, new UsbDevice(), 0xD);
            Assert.Subset(location.ProvisionedDevices, new HashSet<Device> { usbLamp, dongle });
            var controller = new RecordingController { Answering = { 0xA } };

            new NetworkDeviceSynchronizer().SyncNetworkDevices(controller, location);

            Assert.Equal(new ulong[] { 0xB }, controller.Reset);
        }
    }
}
