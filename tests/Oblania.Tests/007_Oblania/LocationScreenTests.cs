using System.Reflection;
using System.Runtime.Serialization;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data.Entities;
using Oblania.MockUp.Modules.Common;
using Xunit;

namespace Oblania.Tests.Screens
{
    /// <summary>
    /// The location screen's Paste (LocationViewModel): a copied lamp may be pasted into a group without subgroups,
    /// not into a group that has subgroups, nor where it already stands; nothing copied, nothing to paste. The
    /// screen's tree is built as its loader builds it (the installation's root group, its groups, the lamp's row);
    /// the screen is made without its constructor, whose commands Mono can't load.
    /// </summary>
    public class LocationScreenTests
    {
        [Fact]
        public void A_copied_lamp_pastes_only_into_a_group_without_subgroups_where_it_is_not_yet()
        {
            var location = new Location();
            location.CreateNewGroup();
            var hall = new Group(location) { Name = "Hall", LogicalAddress = 1 };
            var lobby = new Group(location) { Name = "Lobby", LogicalAddress = 2 };
            var desk = new Group(location) { Name = "Desk", LogicalAddress = 3 };
            location.RootGroup.AddSubGroup(hall);
            location.RootGroup.AddSubGroup(lobby);
            lobby.AddSubGroup(desk);
            var messenger = new Messenger();
            var tree = new FilterableTreeViewModel();
            var root = new GroupTreeItem(messenger, null, location.RootGroup, null, tree.RootNode);
            tree.RootNode.AddChild(root);
            var hallItem = Add(root, new GroupTreeItem(messenger, null, hall, null, root));
            var lobbyItem = Add(root, new GroupTreeItem(messenger, null, lobby, null, root));
            var deskItem = Add(lobbyItem, new GroupTreeItem(messenger, null, desk, null, lobbyItem));
            var lamp = Add(hallItem, new DeviceTreeItemWrapper(messenger, new Lamp(location) { Name = "Lamp 1" }, null, hallItem));
            var screen = (LocationViewModel)FormatterServices.GetUninitializedObject(typeof(LocationViewModel));
            typeof(LocationViewModel).GetField("listViewModel", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(screen, tree);
            typeof(LocationViewModel).GetField("location", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(screen, location);

            deskItem.IsSelected = true;
            Assert.False(screen.CanExecutePasteCommand);

            lamp.IsCopySelected = true;
            Assert.True(screen.CanExecutePasteCommand);

            deskItem.IsSelected = false;
            lobbyItem.IsSelected = true;
            Assert.False(screen.CanExecutePasteCommand);

            lobbyItem.IsSelected = false;
            hallItem.IsSelected = true;
            Assert.False(screen.CanExecutePasteCommand);
            Assert.True(screen.HasGroups);
        }

        static T Add<T>(FilterableTreeItem parent, T child) where T : FilterableTreeItem
        {
            parent.AddChild(child);
            return child;
        }
    }
}
