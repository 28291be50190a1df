using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Threading;
using System.Runtime.Remoting.Messaging;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data.Entities;
using Oblania.Data.Services;
using Oblania.MockUp.Modules.ZigbeePrompt;
using Oblania.Tests.Controller;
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
        // gateway): with the controller's link open it finds the dongle and ends its polling, so the installation
        // screen goes on; its Retry with no link (hub suspended, no dongle attached) fails the update and logs why.
        [Fact]
        public async Task The_ZigBee_prompt_ends_its_polling_on_a_linked_gateway_and_its_Retry_with_no_dongle_fails_the_update()
        {
            using (DeviceStandIn hub = new DeviceStandIn(0))
            {
                hub.Start();
                using (DeviceController controller = new DeviceController())
                {
                    controller.Connection = new DeviceConnection(new SocketChannel("127.0.0.1", hub.Port));
                    await controller.ConnectAsync();
                    var events = new List<string>();
                    var persistence = new Proxy<IPersistenceService>(call =>
                    {
                        if (call.MethodName == "CreateEvent") lock (events) events.Add((string)call.Args[1]);
                        return call.MethodName == "get_FirmwarePath" ? "firmware" : null;
                    }).Make();
                    // Its constructor's Retry command is WPF's (no WPF here): its fields are set as the constructor sets
                    // them, and Retry is the command's handler.
                    var prompt = (ZigbeePromptViewModel)FormatterServices.GetUninitializedObject(typeof(ZigbeePromptViewModel));
                    Set(prompt, "persistenceService", persistence);
                    Set(prompt, "m_controller", controller);
                    Set(prompt, "connectionTimer", new DispatcherTimer());
                    Set(prompt, "_doFirmwareUpgrade", new BackgroundWorker { WorkerReportsProgress = true });
                    Set(prompt, "keepPolling", true);

                    await prompt.StartMonitoringAsync();
                    Task polling = prompt.PollDongleAsync();
                    Assert.Same(polling, await Task.WhenAny(polling, Task.Delay(3000)));

                    controller.SuspendMultipan();
                    prompt.SelectedDevice = new ZigbeePromptViewModel.FirmwareTarget(60, new FirmwareRelease { Id = Guid.NewGuid(), FirmwareInfo = new Oblania.Data.Entities.FirmwareInfo { Url = "http://host/dongle.bin" } });
                    typeof(ZigbeePromptViewModel).GetMethod("OnStartFirmwareUpdateRequested", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(prompt, new object[] { null });
                    for (int i = 0; i < 50 && !prompt.HadFirmwareUpgradeFailure; i++)
                        await Task.Delay(100);

                    Assert.True(prompt.HadFirmwareUpgradeFailure);
                    Assert.True(prompt.IsUpdatingFirmware);
                    lock (events) Assert.Contains(events, e => e.Contains("No ZigBee USB dongle is connected"));
                }
            }
        }

        static void Set(object target, string field, object value)
        {
            typeof(ZigbeePromptViewModel).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
        }
    }
}
