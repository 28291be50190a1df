using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data.Entities;
using Oblania.MockUp.Modules.Common;
using Oblania.MockUp.Modules.Organization;
using Xunit;

namespace Oblania.Tests.Screens
{
    /// <summary>
    /// The organization screen's ProvisionDevices puts the checked devices into the groups selected in the
    /// installation; a selected group that contains another selected group is not a target (the devices go to the
    /// innermost). The screen is made without its constructor (its InitializeAsync makes WPF-dispatched commands,
    /// which Mono can't load); the groups' rows are built as the installation's tree builds them.
    /// </summary>
    public class OrganizationScreenTests
    {
        [Fact]
        public void Devices_are_provisioned_into_the_innermost_selected_groups()
        {
            var location = new Location();
            location.CreateNewGroup();
            var hall = new Group(location) { Name = "Hall", LogicalAddress = 1 };
            var desk = new Group(location) { Name = "Desk", LogicalAddress = 2 };
            var lobby = new Group(location) { Name = "Lobby", LogicalAddress = 3 };
            location.RootGroup.AddSubGroup(hall);
            hall.AddSubGroup(desk);
            location.RootGroup.AddSubGroup(lobby);
            var messenger = new Messenger();
            var tree = new FilterableTreeViewModel();
            var root = Add(tree.RootNode, new GroupTreeItem(messenger, null, location.RootGroup, null, tree.RootNode));
            var hallItem = Add(root, new GroupTreeItem(messenger, null, hall, null, root));
            var deskItem = Add(hallItem, new GroupTreeItem(messenger, null, desk, null, hallItem));
            var lobbyItem = Add(root, new GroupTreeItem(messenger, null, lobby, null, root));
            var screen = FormatterServices.GetUninitializedObject(typeof(OrganizationViewModel));
            var targets = typeof(OrganizationViewModel).GetMethod("FilterForExistingGroups", BindingFlags.NonPublic | BindingFlags.Instance);

            var selected = new List<GroupTreeItem> { hallItem, deskItem, lobbyItem };
            var result = ((IEnumerable<GroupTreeItem>)targets.Invoke(screen, new object[] { selected })).ToList();

            Assert.Equal(new[] { deskItem, lobbyItem }, result);
        }

        static T Add<T>(FilterableTreeItem parent, T child) where T : FilterableTreeItem
        {
            parent.AddChild(child);
            return child;
        }
    }
}
