using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data.Entities;
using Oblania.Data.Services;
using Oblania.MockUp.Modules.ZigbeePrompt;
using Oblania.Tests.Controller;
using Oblania.Tests.Service;
using Oblania.Tests.Screens;
using Xunit;

namespace Oblania.Tests.ControlScreens
{
    public class ControlScreensDongleTests
    {
        // The installation screen's dongle session (an installation whose hub can't carry several PANs): the
        // controller's hub link is suspended, a session on the ZigBee USB dongle is started, and its events tell the
        // screens how it went; on ShutDown the hub's link is given back. No dongle is attached here, so the session
        // fails (the dongle is removed, disconnected, a driver error) and the controller has no link meanwhile.
        [Fact]
        public async Task A_dongle_session_that_finds_no_dongle_reports_it_and_ShutDown_gives_the_hub_link_back()
        {
            using (DeviceStandIn hub = new DeviceStandIn(0))
            {
                hub.Start();
                using (DeviceController controller = new DeviceController())
                {
                    controller.Connection = new DeviceConnection(new SocketChannel("127.0.0.1", hub.Port));
                    await controller.ConnectAsync();
                    ILampGateway gateway = controller;
                    var events = new List<string>();
                    gateway.Connecting += (s, e) => events.Add("Connecting");
                    gateway.DeviceReset += (s, e) => events.Add("DeviceReset");
                    gateway.DongleDisconnected += (s, e) => events.Add("DongleDisconnected");
                    gateway.DriverError += (s, e) => events.Add("DriverError");
                    gateway.DongleRemoved += (s, e) => events.Add("DongleRemoved");

                    gateway.SuspendMultipan();
                    gateway.StartSession(new DongleSession());

                    Assert.Equal(new[] { "Connecting", "DongleDisconnected", "DriverError", "DongleRemoved" }, events);
                    Assert.False(gateway.IsConnected);
                    StatusResponseHandler3 refused = gateway.RequestStatus(new DeviceAddress(0, 0UL));
                    Assert.True(refused.IsComplete);

                    gateway.ShutDown();
                    Assert.True(gateway.IsConnected);
                    StatusResponseHandler3 status = await DeviceFacadeTests.Within(gateway.RequestStatus(new DeviceAddress(0, 0UL)), 3000);
                    Assert.Equal(ProtocolEnums.OblaniaStatusCode.kStatus_Success, status.Status.oblaniaStatus);
                }
            }
        }

        // The ZigBee prompt the installation screen starts (the factory's StartZigbeeAsync: made, then monitoring the
        // gateway): with the controller's link open it asks the dongle what it runs (CheckFirmwareAsync: the dongle's
        // version record, 1.4), finds the stored catalog's later image for its hardware and starts sending it. The link is
        // lost meanwhile (suspended as the releases load), so the update fails and the store logs why; with the link
        // back, Retry sends the image, the stand-in commits it and runs 1.5, and the prompt's next check has nothing to
        // send: its polling ends, so the installation screen goes on. The store is the program's; the proxy over it only
        // drops the link when the prompt loads the releases, the one moment between the dongle's check and the transfer.
        [Fact]
        public async Task The_ZigBee_prompt_updates_the_dongle_to_the_catalogs_later_image_and_Retry_sends_it_once_the_dongle_is_linked()
        {
            byte[] image = new byte[3000];
            new Random(3).NextBytes(image);
            byte[] header = new HardwareDescriptor(EnumCodec.HardwareType.Rcu, 1, new[] { new SupportedDevice(EnumCodec.DeviceType.Lkndtnmo, 0) },
                new FirmwareVersion2(1, 5, 0, new byte[11]), 0, (ushort)EnumCodec.FirmwareHeaderMagicNumber.NormalHeader).ToBytes();
            Array.Copy(header, image, header.Length);
            var store = new PersistenceService(Oblania.Data.Endpoint.Test);
            var release = new FirmwareRelease { Id = Guid.NewGuid(), Title = "dongle.bin", FirmwareInfo = new Oblania.Data.Entities.FirmwareInfo { Url = "https://firmware.example/fw/dongle.bin" } };
            Assert.Equal(PersistenceStatus.Successful, (await store.SaveFirmwareReleasesAsync(new[] { release })).Status);
            Assert.Equal(PersistenceStatus.Successful, (await store.SaveFirmwareImageAsync(release, image)).Status);
            var before = new HashSet<Guid>((await store.LoadAllEventsAsync()).Where(r => r.Item != null).Select(r => r.Item.Id));
            DeviceController controller = null;
            bool linkLost = false;
            var persistence = new Proxy<IPersistenceService>(call =>
            {
                if (call.MethodName == "LoadFirmwareReleasesAsync" && !linkLost)
                {
                    controller.SuspendMultipan();
                    linkLost = true;
                }
                return call.MethodBase.Invoke(store, call.Args);
            }).Make();
            using (DeviceStandIn hub = new DeviceStandIn(0))
            {
                hub.Start();
                hub.Hold("kSetupCommandType_GetVersionInfo", DeviceProvisioningTests.Version(1, 4, 0));
                using (controller = new DeviceController())
                {
                    controller.Connection = new DeviceConnection(new SocketChannel("127.0.0.1", hub.Port));
                    await controller.ConnectAsync();
                    IDialogService2 factory = new ViewModelFactory(null, null, new Messenger(), null, null, null, persistence);

                    ZigbeePromptViewModel prompt = await factory.StartZigbeeAsync(controller);
                    Task polling = prompt.PollDongleAsync();
                    Assert.Equal(release.Id, prompt.SelectedDevice.Hardware.Id);
                    for (int waited = 0; !prompt.HadFirmwareUpgradeFailure && waited < 30000; waited += 50)
                        await Task.Delay(50);
                    Assert.True(prompt.HadFirmwareUpgradeFailure);
                    var events = (await store.LoadAllEventsAsync()).Select(r => r.Item).Where(e => e != null && !before.Contains(e.Id));
                    Assert.Contains(events, e => e.EventType == Event.EventTypes.Exception && e.EventData.Contains("No ZigBee USB dongle is connected"));

                    controller.ShutDown();
                    await Retry(prompt);
                    Assert.False(prompt.HadFirmwareUpgradeFailure);
                    Assert.Equal(image, hub.CommittedImage(EnumCodec.HardwareType.kHardwareType_ZigBee));
                    Assert.Same(polling, await Task.WhenAny(polling, Task.Delay(10000)));
                }
            }
        }

        /// <summary>Runs the prompt's Retry command and waits for its firmware worker to end.</summary>
        static async Task Retry(ZigbeePromptViewModel prompt)
        {
            var worker = (BackgroundWorker)typeof(ZigbeePromptViewModel).GetField("_doFirmwareUpgrade", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(prompt);
            var done = new TaskCompletionSource<bool>();
            RunWorkerCompletedEventHandler ended = (s, e) => done.TrySetResult(true);
            worker.RunWorkerCompleted += ended;
            prompt.RetryCommand.Execute(null);
            Assert.Same(done.Task, await Task.WhenAny(done.Task, Task.Delay(30000)));
            worker.RunWorkerCompleted -= ended;
        }
    }
}
