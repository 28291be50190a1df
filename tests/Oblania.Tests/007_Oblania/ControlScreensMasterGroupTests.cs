using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data.Entities;
using Oblania.MockUp.Common;
using Oblania.MockUp.Modules.Common;
using Oblania.MockUp.Modules.MasterGroupControl;
using Xunit;

namespace Oblania.Tests.ControlScreens
{
    public class ControlScreensMasterGroupTests
    {
        // The master group screen (CreateNewMasterGroup, DeleteSelectedItems): a new control group goes under the
        // installation's root group with the screen's title as its name and is selected in the list; deleting the
        // selection asks first and, on the dialog's Delete button, removes the group from the list and the location.
        // The screen's commands and dialog buttons are WPF-dispatched (InitializeAsync makes them), which Mono can't
        // load, so the test runs what they run; the factory's tree items are made as the factory makes them.
        [Fact]
        public async Task A_master_group_is_created_then_deleted_after_the_confirmation()
        {
            var location = new Location();
            Group root = location.CreateNewGroup();
            var messenger = new Messenger();
            InstallationSyncViewModel main = Oblania.Tests.Screens.ConfirmationDialogTests.MainWindow(messenger);
            var screen = new MasterGroupControlViewModel(messenger, (IDialogService2)new TreeFactory(messenger).GetTransparentProxy(), location, null);
            typeof(MasterGroupControlViewModel).GetField("title", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(screen, "Control Group");
            await Run(screen, "LoadGroupTreeAsync");
            await Run(screen, "RefreshGroupsAsync");

            await Run(screen, "CreateGroupAsync");

            Group made = Assert.Single(location.ControlGroups);
            Assert.Equal("Control Group", made.Name);
            Assert.Contains(made, root.SubGroups);
            Assert.Same(made, screen.ControlGroup.Group);
            Assert.True(screen.ControlGroup.IsSelected);

            Task deleted = Run(screen, "DeleteSelectedGroupsAsync");
            typeof(OperationErrorViewModel).GetMethod("OnCancel", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(Oblania.Tests.Screens.ConfirmationDialogTests.Shown<OperationErrorViewModel>(main), null);
            await deleted;

            Assert.Empty(location.ControlGroups);
            Assert.Empty(screen.ListViewModel.RootNode.Children);
        }

        static Task Run(object target, string method)
        {
            return (Task)target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, null);
        }

        // The factory's calls the screen makes: its trees, their group items and the delete confirmation (whose first
        // button, Delete, is the dialog's cancel button).
        class TreeFactory : RealProxy
        {
            readonly IMessenger messenger;

            public TreeFactory(IMessenger messenger) : base(typeof(IDialogService2))
            {
                this.messenger = messenger;
            }

            public override System.Runtime.Remoting.Messaging.IMessage Invoke(System.Runtime.Remoting.Messaging.IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                object[] a = call.Args;
                var factory = (IDialogService2)GetTransparentProxy();
                object result;
                switch (call.MethodName)
                {
                    case "qjryummqwr":
                        result = Task.FromResult(new FilterableTreeViewModel());
                        break;
                    case "qjryummqxb":
                    case "CreateEnhancedGroupTreeItemAsync":
                        result = Task.FromResult(new EnhancedGroupTreeItem(messenger, factory, (Group)a[0], (FilterableTreeItem)a[1]));
                        break;
                    case "qjryummqxa":
                        result = Task.FromResult(new GroupTreeItem(messenger, factory, (Group)a[0], (AppContext)a[1], (FilterableTreeItem)a[2], (bool)a[3], (bool)a[4]));
                        break;
                    case "qjryummqun":
                        var dialog = new OperationErrorViewModel();
                        typeof(OperationErrorViewModel).GetField("messenger", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(dialog, messenger);
                        result = Task.FromResult(dialog);
                        break;
                    default:
                        throw new System.NotSupportedException(call.MethodName);
                }

                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
        }
    }
}
