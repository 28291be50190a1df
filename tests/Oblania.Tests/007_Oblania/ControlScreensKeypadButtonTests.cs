using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data.Entities;
using Oblania.MockUp.Common;
using Oblania.MockUp.Modules.Common;
using Oblania.MockUp.Modules.KeypadControl;
using Xunit;

namespace Oblania.Tests.ControlScreens
{
    public class ControlScreensKeypadButtonTests
    {
        // The keypad screen (AssignGroups on a button, EraseButton): a group ticked in a button's group tree becomes the
        // button's master group; erasing the keypad's buttons asks first and, on the dialog's Clear button, deletes the
        // button's trigger while the group stays assigned. The screen's keypad selection sets WPF's wait cursor, which
        // Mono can't load, so the test hands the screen the keypad and its button.
        [Fact]
        public async Task A_group_assigned_to_a_keypad_button_stays_and_its_content_is_erased_after_the_confirmation()
        {
            var location = new Location();
            Group root = location.CreateNewGroup();
            Group lobby = location.CreateNewGroup();
            new Grouping(root, lobby);
            var keypad = new Keypad(location, true, 2);
            keypad.OrganizationalGroup = root;
            KeypadButton button = keypad.Buttons.First(b => b.ButtonType == EnumKeypadButtonType.Scene);
            var trigger = new KeypadTrigger(location) { Scene = new Scene(location) { Name = "Evening" }, ContentType = KeypadTrigger.TriggerContentType.Scene };
            button.Trigger = trigger;
            var messenger = new Messenger();
            InstallationSyncViewModel main = Oblania.Tests.Screens.ConfirmationDialogTests.MainWindow(messenger);
            Tuple<ControlKeypadsViewModel, KeypadButtonViewModel> opened = await OpenAsync(messenger, location, keypad, button);
            KeypadButtonViewModel buttonVm = opened.Item2;

            // The button starts on the keypad's group (the installation); the installer unticks it and ticks the lobby.
            var installationItem = (EnhancedGroupTreeItem)buttonVm.TreeViewModel.RootNode.Children.Single();
            Assert.True(installationItem.IsChecked);
            installationItem.IsChecked = false;
            ((EnhancedGroupTreeItem)installationItem.Children.Single()).IsChecked = true;
            Assert.Equal(new[] { lobby }, button.MasterGroup.Groups.ToArray());
            Assert.True(buttonVm.HasSetting);

            bool flagged = false;
            messenger.Register<MessageDefinitions.FlagMessage>(this, m => flagged = true);
            await EraseAsync(main, opened.Item1, "OnCancel");

            Assert.True(flagged);
            Assert.Null(button.Trigger);
            Assert.DoesNotContain(trigger, location.KeypadTriggers);
            Assert.False(buttonVm.HasSetting);
            Assert.Equal(new[] { lobby }, button.MasterGroup.Groups.ToArray());
        }

        // A zone keypad location (its groups nest under the root): the button's group tree can't be ticked, the dialog's
        // Cancel erases nothing, and Clear puts the button back on the keypad's own group.
        [Fact]
        public async Task In_a_zone_keypad_location_an_erased_button_goes_back_to_its_keypads_group_and_cancel_keeps_it()
        {
            var location = new Location();
            Group root = location.CreateNewGroup();
            Group floor = location.CreateNewGroup();
            Group lobby = location.CreateNewGroup();
            new Grouping(root, floor);
            new Grouping(floor, lobby);
            var keypad = new Keypad(location, true, 2);
            keypad.OrganizationalGroup = floor;
            KeypadButton button = keypad.Buttons.First(b => b.ButtonType == EnumKeypadButtonType.Scene);
            button.MasterGroup.ClearTargets();
            button.MasterGroup.AddTarget(lobby);
            var trigger = new KeypadTrigger(location) { Scene = new Scene(location), ContentType = KeypadTrigger.TriggerContentType.Scene };
            button.Trigger = trigger;
            var messenger = new Messenger();
            InstallationSyncViewModel main = Oblania.Tests.Screens.ConfirmationDialogTests.MainWindow(messenger);
            Tuple<ControlKeypadsViewModel, KeypadButtonViewModel> opened = await OpenAsync(messenger, location, keypad, button);

            Assert.False(((EnhancedGroupTreeItem)opened.Item2.TreeViewModel.RootNode.Children.Single()).EnableCheckBox);

            await EraseAsync(main, opened.Item1, "OnRetry");
            Assert.Same(trigger, button.Trigger);
            Assert.Equal(new ContentTarget[] { lobby }, button.MasterGroup.Groups.ToArray());

            await EraseAsync(main, opened.Item1, "OnCancel");
            Assert.Null(button.Trigger);
            Assert.Equal(new ContentTarget[] { floor }, button.MasterGroup.Groups.ToArray());
        }

        // The screen with the keypad selected and its button as the factory makes it, with what the button's
        // InitializeAsync sets up beneath its WPF commands: its trigger, its group tree, and its state as the screen
        // refreshes it on selection (dlnlnmuwqp).
        static async Task<Tuple<ControlKeypadsViewModel, KeypadButtonViewModel>> OpenAsync(Messenger messenger, Location location, Keypad keypad, KeypadButton button)
        {
            ControlContext context = new Proxy<ControlContext>(call => null).Make();
            IDialogService2 factory = null;
            factory = new Proxy<IDialogService2>(call => Answer(call, messenger, factory)).Make();
            var screen = new ControlKeypadsViewModel(messenger, factory, location, context, null, null, null);
            screen.SelectedController = keypad;
            var buttonVm = new KeypadButtonViewModel(messenger, button, context, factory, screen);
            buttonVm.EditingTrigger = button.Trigger;
            await buttonVm.CreateKeypadTreeAsync();
            buttonVm.dlnlnmuwqp();
            screen.KeypadButtons = new List<KeypadButtonViewModel> { buttonVm };
            return Tuple.Create(screen, buttonVm);
        }

        // EraseButton, its dialog answered in the main window on its first button (OnCancel: Clear) or its second (OnRetry: Cancel).
        static Task EraseAsync(InstallationSyncViewModel main, ControlKeypadsViewModel screen, string press)
        {
            var erased = (Task)typeof(ControlKeypadsViewModel).GetMethod("EraseButtonAsync", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(screen, null);
            typeof(OperationErrorViewModel).GetMethod(press, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(Oblania.Tests.Screens.ConfirmationDialogTests.Shown<OperationErrorViewModel>(main), null);
            return erased;
        }

        // The factory's calls the keypad screen and its button make, answered as the factory makes them.
        static object Answer(IMethodCallMessage call, IMessenger messenger, IDialogService2 factory)
        {
            object[] a = call.Args;
            switch (call.MethodName)
            {
                case "CreateFilterableTreeViewAsync":
                    return Task.FromResult(new FilterableTreeViewModel());
                case "CreateEnhancedGroupTreeItemAsync":
                    return Task.FromResult(new EnhancedGroupTreeItem(messenger, factory, (Group)a[0], (FilterableTreeItem)a[1], null, (bool)a[2], (bool)a[3]));
                case "CreateOperationErrorWindowAsync":
                    // Made empty with the factory's messenger: its constructor's commands are WPF-dispatched.
                    var dialog = new OperationErrorViewModelMainWindow();
                    typeof(OperationErrorViewModel).GetField("messenger", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(dialog, messenger);
                    return Task.FromResult(dialog);
                default:
                    throw new System.NotSupportedException(call.MethodName);
            }
        }
    }
}
