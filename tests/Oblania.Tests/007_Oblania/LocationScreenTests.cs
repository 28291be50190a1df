using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data.Entities;
using Oblania.MockUp.Modules.Common;
using Oblania.Tests.ControlScreens;
using Xunit;

namespace Oblania.Tests.Screens
{
    /// <summary>
    /// The location screen (LocationViewModel, made by the factory, its tree of the installation's groups and devices
    /// loaded) copies a lamp and pastes it: into a group without subgroups, not into a group that has subgroups, nor
    /// where it already stands; nothing copied, nothing to paste.
    /// </summary>
    public class LocationScreenTests
    {
        [Fact]
        public async Task A_copied_lamp_pastes_only_into_a_group_without_subgroups_where_it_is_not_yet()
        {
            var location = new Location();
            location.CreateNewGroup();
            var hall = new Group(location) { Name = "Hall", LogicalAddress = 1 };
            var lobby = new Group(location) { Name = "Lobby", LogicalAddress = 2 };
            var desk = new Group(location) { Name = "Desk", LogicalAddress = 3 };
            location.RootGroup.AddSubGroup(hall);
            location.RootGroup.AddSubGroup(lobby);
            lobby.AddSubGroup(desk);
            var lamp = new Lamp(location) { Name = "Lamp 1", LampType = LampType.RGBW, IsProvisioned = true };
            lamp.AddEmitter(new Emitter(location));
            hall.AddEmitters(lamp.Emitters);
            var screen = await new ViewModelFactory(null, null, new Messenger(), null, null, null, null)
                .CreateLocationItemAsync(new InstallationConnection(new ControllerSession()), location);
            var items = screen.ListVM.RootNode.AllDescendants.ToList();
            FilterableTreeItem Item(Group group) => items.OfType<GroupTreeItem>().Single(i => i.Group == group);
            var lampItem = Assert.Single(items.OfType<DeviceTreeItem>(), i => i.Device == lamp);

            Item(desk).IsSelected = true;
            Assert.False(screen.CanExecutePasteCommand);
            Item(desk).IsSelected = false;

            lampItem.IsSelected = true;
            screen.CopyCommand.Execute(null);
            Assert.True(await ControlScreensLampTests.Eventually(() => lampItem.IsCopySelected));
            lampItem.IsSelected = false;
            Item(desk).IsSelected = true;
            Assert.True(screen.CanExecutePasteCommand);

            Item(desk).IsSelected = false;
            Item(lobby).IsSelected = true;
            Assert.False(screen.CanExecutePasteCommand);

            Item(lobby).IsSelected = false;
            Item(hall).IsSelected = true;
            Assert.False(screen.CanExecutePasteCommand);
            Assert.True(screen.HasGroups);
        }
    }
}
