using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using Oblania.Data.Entities;
using Oblania.Data.Services;
using Xunit;

namespace Oblania.Tests.Screens
{
    /// <summary>
    /// The device settings' hub IP option (HubIpSettingsViewModel): Apply on one selected hub with the fixed address
    /// option stores the typed address, gateway and mask on the hub and saves its installation. The option's WPF-dispatched Apply command doesn't load under Mono, so the option is made without its
    /// constructor and the command's method is run.
    /// </summary>
    public class DeviceSettingsIpTests
    {
        [Fact]
        public void A_fixed_address_applied_to_a_hub_is_stored_with_its_installation()
        {
            var saved = new List<Location>();
            var store = (IPersistenceService)new Store(saved).GetTransparentProxy();
            var location = new Location();
            var hub = new SatelliteCloud(location) { SerialNumber = "HUB-1" };
            var row = new SatelliteCloudItem2(hub, d => new string[0], null);
            row.SetSelected(true);
            var option = (HubIpSettingsViewModel)FormatterServices.GetUninitializedObject(typeof(HubIpSettingsViewModel));
            Set(option, "persistenceService", store);
            Set(option, "deviceProvider", new Rows(row));
            Set(option, "location", location);
            option.Options = new SettingOption[] { new IpModeOption(false), new IpModeOption(true) };
            option.SelectedOption = option.Options.Last();
            option.IpAddressOctet1 = "192"; option.IpAddressOctet2 = "168"; option.IpAddressOctet3 = "0"; option.IpAddressOctet4 = "10";
            option.GwAddressOctet1 = "192"; option.GwAddressOctet2 = "168"; option.GwAddressOctet3 = "0"; option.GwAddressOctet4 = "1";
            option.SubnetMask1 = "255"; option.SubnetMask2 = "255"; option.SubnetMask3 = "255"; option.SubnetMask4 = "0";

            typeof(HubIpSettingsViewModel).GetMethod("ApplySettingsAsync", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(option, null);

            Assert.True(hub.StaticIpEnabled);
            Assert.Same(location, Assert.Single(saved));
            Assert.Equal("192.168.0.10", hub.StaticIp);
            Assert.Equal("192.168.0.1", hub.StaticGateway);
            Assert.Equal("255.255.255.0", hub.StaticSubnetMask);
            Assert.StartsWith("Static IP: 192.168.0.10", option.GetCurrentValueAsJson(hub));
        }

        static void Set(object target, string field, object value)
        {
            target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
        }

        // The store: records the installations saved and answers each save as done.
        class Store : RealProxy
        {
            private readonly List<Location> saved;
            public Store(List<Location> saved) : base(typeof(IPersistenceService)) { this.saved = saved; }

            public override System.Runtime.Remoting.Messaging.IMessage Invoke(System.Runtime.Remoting.Messaging.IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                Assert.Equal("SaveLocationAsync", call.MethodName);
                saved.Add((Location)call.Args[0]);
                var done = Task.FromResult(new PersistenceResult<Location>((Location)call.Args[0], PersistenceStatus.Successful, PersistenceAction.Save));
                return new ReturnMessage(done, null, 0, call.LogicalCallContext, call);
            }
        }

        class Rows : DeviceCollection
        {
            private readonly DeviceItem[] rows;
            public Rows(params DeviceItem[] rows) { this.rows = rows; }
            public IEnumerable<DeviceItem> Devices => rows;
        }
    }
}
