using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data.Entities;
using Xunit;

namespace Oblania.Tests.Screens
{
    /// <summary>
    /// The device settings' emergency mode option (EmergencyModeViewModel): Apply on one lamp of a satellite's
    /// channels turns emergency mode on for every lamp of that satellite and hands them all, with their publish
    /// unit, to the installation's publish. The option's WPF-dispatched Apply command doesn't load under Mono, so the
    /// option is made without its constructor and the command's method is run.
    /// </summary>
    public class DeviceSettingsEmergencyTests
    {
        [Fact]
        public void Emergency_mode_on_a_satellite_lamp_is_set_on_all_its_lamps_and_published()
        {
            var location = new Location();
            var satellite = new Satellite(location) { IsProvisioned = true };
            var lamps = Enumerable.Range(1, 2).Select(i => new Lamp(location) { LampType = LampType.Oblania, Satellite = satellite, LogicalAddress = (ushort)i }).ToList();
            var selected = new DeviceItem(lamps[0], d => new string[0], null);
            selected.SetSelected(true);
            var publish = new Publish();
            var option = (EmergencyModeViewModel)FormatterServices.GetUninitializedObject(typeof(EmergencyModeViewModel));
            Set(option, "deviceList", new Rows(selected));
            Set(option, "service", publish);
            Set(option, "location", location);
            Set(option, "messenger", new Messenger());
            option.SelectedOption = new EmergencyModeOption(true);

            typeof(EmergencyModeViewModel).GetMethod("ApplySetting", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(option, null);

            Assert.All(lamps, l => Assert.True(l.EmergencyLamp));
            Assert.NotNull(publish.Set);
            Assert.Equal(lamps.OrderBy(l => l.LogicalAddress), publish.Devices.Cast<Lamp>().OrderBy(l => l.LogicalAddress));
            Assert.Equal("Enabled", option.GetCurrentValueAsJson(lamps[1]));
        }

        static void Set(object target, string field, object value)
        {
            target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
        }

        // The installation's publish: records the unit and the devices it is handed.
        class Publish : IInstallationDetailCommands
        {
            public CommandPublisher Set;
            public ISet<Device> Devices;

            public void BeginPublish() { }

            public Task PublishAsync(CommandPublisher deviceSet, bool promptIfNeeded, bool acquireChanges)
            {
                Set = deviceSet;
                return Task.FromResult(0);
            }

            public Task PublishAsync(CommandPublisher deviceSet, ISet<Device> devices, bool promptIfNeeded, bool confirmIfNeeded, bool printIfNeeded, bool displayInstaller)
            {
                Set = deviceSet;
                Devices = devices;
                return Task.FromResult(0);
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
