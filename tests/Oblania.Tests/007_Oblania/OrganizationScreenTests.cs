using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data.Entities;
using Oblania.Data.Services;
using Oblania.MockUp.Modules.Common;
using Oblania.MockUp.Modules.Organization;
using Xunit;

namespace Oblania.Tests.Screens
{
    /// <summary>
    /// The organization screen (made by the factory, with its installation tree) provisions the checked devices into
    /// the groups selected in that tree (ProvisionDevices); a selected group that contains another selected group is not
    /// a target (the devices go to the innermost).
    /// </summary>
    public class OrganizationScreenTests
    {
        [Fact]
        public async Task Devices_are_provisioned_into_the_innermost_selected_groups()
        {
            var location = new Location();
            location.CreateNewGroup();
            var hall = new Group(location) { Name = "Hall", LogicalAddress = 1 };
            var desk = new Group(location) { Name = "Desk", LogicalAddress = 2 };
            var lobby = new Group(location) { Name = "Lobby", LogicalAddress = 3 };
            location.RootGroup.AddSubGroup(hall);
            hall.AddSubGroup(desk);
            location.RootGroup.AddSubGroup(lobby);
            Oblania.Tests.Service.HubProvisioningTests.Factory();
            var messenger = new Messenger();
            var store = new PersistenceService(Oblania.Data.Endpoint.Test);
            OrganizationViewModel screen = await new ViewModelFactory(null, null, messenger, null, null, null, store)
                .CreateOrganizationAsync(location, new InstallationConnection(new ControllerSession()), store, null);
            var items = screen.MyDevicesVM.ListVM.RootNode.AllDescendants.OfType<GroupTreeItem>().ToList();
            var selected = new[] { hall, desk, lobby }.Select(g => items.Single(i => i.Group == g)).ToList();

            var targets = (IEnumerable<GroupTreeItem>)typeof(OrganizationViewModel).GetMethod("FilterForExistingGroups", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(screen, new object[] { selected });

            Assert.Equal(new[] { desk, lobby }, targets.Select(t => t.Group));
        }
    }
}
