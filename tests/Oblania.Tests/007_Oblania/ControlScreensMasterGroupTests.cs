using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data.Entities;
using Oblania.MockUp.Common;
using Oblania.MockUp.Modules.MasterGroupControl;
using Xunit;

namespace Oblania.Tests.ControlScreens
{
    public class ControlScreensMasterGroupTests
    {
        // The master group screen as the installation's detail screen shows it (its control screen's control groups tab)
        // (CreateNewMasterGroup, DeleteSelectedItems): a new control group
        // goes under the installation's root group with the screen's title as its name and is selected in the list;
        // deleting the selection asks first (the factory's dialog, whose first button, Delete, is its cancel button)
        // and, on Delete, removes the group from the list and the location.
        [Fact]
        public Task A_master_group_is_created_then_deleted_after_the_confirmation()
        {
            var location = new Location();
            Group root = location.CreateNewGroup();
            return ControlScreensControlTests.Opened(location, async control =>
            {
                IMessenger messenger = SimpleIoc.Default.GetInstance<IMessenger>();
                InstallationSyncViewModel main = Oblania.Tests.Screens.ConfirmationDialogTests.MainWindow(messenger);
                try
                {
                    var screen = await ControlScreensLampTests.Shown<MasterGroupControlViewModel>(control.GoToControlGroupsCommand, () => control.CurrentDeviceControlViewModel);

                    screen.CreateNewMasterGroupCommand.Execute(null);

                    Assert.True(SpinWait.SpinUntil(() => screen.ControlGroup != null, 30000));
                    Group made = Assert.Single(location.ControlGroups);
                    Assert.Equal("Control Group", made.Name);
                    Assert.Contains(made, root.SubGroups);
                    Assert.Same(made, screen.ControlGroup.Group);
                    Assert.True(screen.ControlGroup.IsSelected);

                    screen.DeleteSelectedItemsCommand.Execute(null);
                    Oblania.Tests.Screens.ConfirmationDialogTests.Shown<OperationErrorViewModel>(main).CancelCommand.Execute(null);

                    Assert.True(SpinWait.SpinUntil(() => !location.ControlGroups.Any(), 30000));
                    Assert.Empty(screen.ListViewModel.RootNode.Children);
                }
                finally
                {
                    main.Cleanup();
                }
            });
        }

        // Loaded again (InitializeAsync), the organize tree shows the root group's subgroups again.
        [Fact]
        public Task A_second_load_shows_the_organize_tree_again()
        {
            var location = new Location();
            Group root = location.CreateNewGroup();
            Group room = location.CreateNewGroup();
            root.AddSubGroup(room);
            return ControlScreensControlTests.Opened(location, async control =>
            {
                var screen = await ControlScreensLampTests.Shown<MasterGroupControlViewModel>(control.GoToControlGroupsCommand, () => control.CurrentDeviceControlViewModel);

                await screen.InitializeAsync();

                var shown = Assert.Single(screen.OrgGroupTreeViewModel.RootNode.Children);
                Assert.Same(room, Assert.IsAssignableFrom<Oblania.MockUp.Modules.Common.GroupTreeItem>(shown).Group);
            });
        }
    }
}
