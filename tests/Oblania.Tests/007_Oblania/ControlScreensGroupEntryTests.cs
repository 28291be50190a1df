using System.Threading.Tasks;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data.Entities;
using Oblania.MockUp.Modules.LampControl;
using Xunit;

namespace Oblania.Tests.ControlScreens
{
    public class ControlScreensGroupEntryTests
    {
        // A group's entry (made through the program's factory, as the group list makes it): while the group is empty its
        // add-devices command runs and asks for the lamp selection; once lamps are in, Refresh counts the devices they
        // reach (a whole lamp itself, the lamps on one satellite as that satellite) and adding is closed.
        [Fact]
        public async Task An_empty_groups_entry_asks_for_lamps_and_after_Refresh_counts_the_devices_they_reach()
        {
            IDialogService2 factory = new ViewModelFactory(null, null, new Messenger(), null, null, null, null);
            var location = new Location();
            var group = new Group(location);
            GroupEntryViewModel entry = await factory.CreateGroupEntryAsync(group, true);
            GroupEntryViewModel asked = null;
            int updates = 0;
            entry.Changed += e => asked = e;
            entry.Updated += (s, e) => updates++;

            Assert.Equal(0, entry.DeviceCount);
            Assert.True(entry.RefreshCommand.CanExecute(null));
            entry.RefreshCommand.Execute(null);
            Assert.Same(entry, asked);

            var satellite = new Satellite(location);
            foreach (Lamp lamp in new[]
            {
                new Lamp(location) { LampType = LampType.eGen1Lamp },
                new Lamp(location) { LampType = LampType.eGen2Lamp },
                new Lamp(location) { LampType = LampType.eGen2Satellite, Satellite = satellite, Channel = 1 },
                new Lamp(location) { LampType = LampType.eGen2Satellite, Satellite = satellite, Channel = 2 },
            })
            {
                var emitter = new Emitter(location);
                lamp.AddEmitter(emitter);
                group.AddEmitter(emitter);
            }
            entry.Refresh();

            Assert.Equal(3, entry.DeviceCount);
            Assert.Equal(1, updates);
            Assert.False(entry.RefreshCommand.CanExecute(null));
        }
    }
}
