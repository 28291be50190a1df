using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Input;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Ioc;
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
        // button's trigger while the group stays assigned.
        [Fact]
        public Task A_group_assigned_to_a_keypad_button_stays_and_its_content_is_erased_after_the_confirmation()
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
            return Opened(location, keypad, button, async opened =>
            {
                IMessenger messenger = SimpleIoc.Default.GetInstance<IMessenger>();
                InstallationSyncViewModel main = Oblania.Tests.Screens.ConfirmationDialogTests.MainWindow(messenger);
                try
                {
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
                    await EraseAsync(main, opened.Item1, d => d.CancelCommand);

                    Assert.True(flagged);
                    Assert.Null(button.Trigger);
                    Assert.DoesNotContain(trigger, location.KeypadTriggers);
                    Assert.False(buttonVm.HasSetting);
                    Assert.Equal(new[] { lobby }, button.MasterGroup.Groups.ToArray());
                }
                finally
                {
                    messenger.Unregister(this);
                    main.Cleanup();
                }
            });
        }

        // A zone keypad location (its groups nest under the root): the button's group tree can't be ticked, the dialog's
        // Cancel erases nothing, and Clear puts the button back on the keypad's own group.
        [Fact]
        public Task In_a_zone_keypad_location_an_erased_button_goes_back_to_its_keypads_group_and_cancel_keeps_it()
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
            return Opened(location, keypad, button, async opened =>
            {
                IMessenger messenger = SimpleIoc.Default.GetInstance<IMessenger>();
                InstallationSyncViewModel main = Oblania.Tests.Screens.ConfirmationDialogTests.MainWindow(messenger);
                try
                {
                    Assert.False(((EnhancedGroupTreeItem)opened.Item2.TreeViewModel.RootNode.Children.Single()).EnableCheckBox);

                    await EraseAsync(main, opened.Item1, d => d.RetryCommand);
                    Assert.Same(trigger, button.Trigger);
                    Assert.Equal(new ContentTarget[] { lobby }, button.MasterGroup.Groups.ToArray());

                    await EraseAsync(main, opened.Item1, d => d.CancelCommand);
                    Assert.Null(button.Trigger);
                    Assert.Equal(new ContentTarget[] { floor }, button.MasterGroup.Groups.ToArray());
                }
                finally
                {
                    messenger.Unregister(this);
                    main.Cleanup();
                }
            });
        }

        // The keypad options dialog (ChangeKeypadOptionsAsync) enlarging a virtual keypad: the keypad keeps its master
        // group, and the new buttons take its groups.
        [Fact]
        public Task More_buttons_on_a_virtual_keypad_keep_its_master_group_and_take_its_groups()
        {
            var location = new Location();
            Group root = location.CreateNewGroup();
            Group lobby = location.CreateNewGroup();
            new Grouping(root, lobby);
            var keypad = new Keypad(location, true, 2);
            keypad.OrganizationalGroup = lobby;
            MasterGroup group = keypad.MasterGroup;
            return Opened(location, keypad, keypad.Buttons.First(), async opened =>
            {
                InstallationSyncViewModel main = Oblania.Tests.Screens.ConfirmationDialogTests.MainWindow(SimpleIoc.Default.GetInstance<IMessenger>());
                try
                {
                    var changed = (Task)typeof(ControlKeypadsViewModel).GetMethod("ChangeKeypadOptionsAsync", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(opened.Item1, null);
                    var options = Oblania.Tests.Screens.ConfirmationDialogTests.Shown<VirtualKeypadOptionsViewModel>(main);
                    options.NumButtons = 4;
                    options.OkCommand.Execute(null);
                    await changed;

                    Assert.Same(group, keypad.MasterGroup);
                    Assert.Equal(new ContentTarget[] { lobby }, keypad.Buttons.Single(b => b.BtnNum == 3).MasterGroup.Groups.ToArray());
                }
                finally
                {
                    main.Cleanup();
                }
            });
        }

        // The keypad screen as the installation's detail screen shows it (its control screen's keypad tab,
        // GoToKeypadControl, made by the factory over the detail screen's lighting state and connection), the keypad
        // selected with its button (SelectKeypadAsync: the button as the factory makes it, its trigger, its group tree and
        // its state).
        static Task Opened(Location location, Keypad keypad, KeypadButton button, Func<Tuple<ControlKeypadsViewModel, KeypadButtonViewModel>, Task> job)
        {
            return ControlScreensControlTests.Opened(location, async control =>
            {
                var screen = await ControlScreensLampTests.Shown<ControlKeypadsViewModel>(control.GoToKeypadControlCommand, () => control.CurrentDeviceControlViewModel);
                await screen.SelectKeypadAsync(keypad, true, button);
                await job(Tuple.Create(screen, screen.SelectedKeypadButton));
            });
        }

        // EraseButton, its dialog answered in the main window on its first button (Cancel: Clear) or its second (Retry: Cancel).
        static Task EraseAsync(InstallationSyncViewModel main, ControlKeypadsViewModel screen, Func<OperationErrorViewModel, ICommand> press)
        {
            var erased = (Task)typeof(ControlKeypadsViewModel).GetMethod("EraseButtonAsync", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(screen, null);
            press(Oblania.Tests.Screens.ConfirmationDialogTests.Shown<OperationErrorViewModel>(main)).Execute(null);
            return erased;
        }
    }
}
