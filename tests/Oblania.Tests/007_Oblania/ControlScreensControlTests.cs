using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data.Entities;
using Oblania.MockUp.Common;
using Oblania.MockUp.Modules.Common;
using Oblania.MockUp.Modules.LampControl;
using Oblania.MockUp.Modules.TimeTriggers;
using Xunit;

namespace Oblania.Tests.ControlScreens
{
    // The control screen (ControlViewModel, the installation detail's GoToLampControl) and its time trigger tab; the time
    // trigger screen's AddTimeTrigger, DeleteShow and CreateNaturalShow; the assignments page's Add; a show's "More Options" dialog
    // (TimeTriggerOptionsViewModel, made by the assignments page): the keypads whose door button can end an auto-off
    // show, and the astronomical clamps and photosensor options as the location's firmware allows.
    public class ControlScreensControlTests
    {
        // GoToTimeTriggerControl on the control screen as the installation's detail screen shows it (its modules made
        // through the factory) over the installation's connection, where no hub answers: the tab's command is open where
        // a device has a CPU; the other tabs' modules are let go, the show screen is activated and shown, and the hub
        // check runs again. The show screen asks for the installation's city first while it has no time zone.
        [Fact]
        public Task The_time_trigger_tab_opens_the_show_screen_at_its_setup_while_the_installation_has_no_time_zone()
        {
            var location = new Location();
            return Opened(location, async control =>
            {
                Assert.False(control.GoToTimeTriggerControlCommand.CanExecute(null));
                new SatelliteCloud(location) { IsProvisioned = true };

                Assert.True(control.GoToTimeTriggerControlCommand.CanExecute(null));
                control.GoToTimeTriggerControlCommand.Execute(null);

                Assert.Equal(ControlMode.TimeTriggerControl, control.CurrentMode);
                var shows = Assert.IsType<TimeTriggerViewModel>(control.CurrentDeviceControlViewModel);
                Assert.True(control.IsActive && shows.IsActive);
                Assert.True(shows.IsSettingUp);
                Assert.IsType<TimeTriggerSetupViewModel>(shows.CurrentControlViewModel);
                Assert.True(control.HubsUnavailable);
            });
        }

        // DeleteShow: refused while the installation has no city (its default show stays); else, once confirmed, the
        // selected show leaves the location (with its scenes) and the list, and editing stops with nothing selected.
        // The screen (the control screen's show tab) lists the location's shows, each selected alone as it joins. The
        // error and the confirmation are the factory's, shown through the program's messenger; the confirmation, shown in
        // the main window, is answered on its Delete button and closed.
        [Fact]
        public Task Deleting_the_selected_show_needs_a_city_then_a_confirmation()
        {
            var location = new Location { CurrentDSVersion = "3.0" };   // saved by this version: no data migration
            var kept = new TimeTriggerEntry(location) { Name = "Morning" };
            var deleted = new TimeTriggerEntry(location) { Name = "Evening" };
            var scene = new Scene(location) { Name = "Dusk", LogicalIdentifier = location.GetNextSceneId() };
            deleted.AddTrigger(new TimeTrigger(location) { TimeTriggerEntry = deleted, Scene = scene, Location = location });
            return Opened(location, async control =>
            {
                IMessenger messenger = SimpleIoc.Default.GetInstance<IMessenger>();
                InstallationSyncViewModel main = Oblania.Tests.Screens.ConfirmationDialogTests.MainWindow(messenger);
                var shown = new List<object>();
                messenger.Register<MessageDefinitions.ViewModelMessage>(this, m => shown.Add(m.ViewModel));
                try
                {
                    TimeTriggerViewModel screen = await Shows(control, location);
                    FilterableTreeViewModel list = screen.ListViewModel;
                    Assert.Equal(new[] { deleted }, list.GetSelectedItems().Cast<TimeTriggerEntryTreeItem>().Select(i => i.TimeTriggerEntry));

                    screen.DeleteShowCommand.Execute(null);
                    var error = Assert.IsType<GeneralErrorViewModel>(Assert.Single(shown));
                    Assert.Equal("Cannot delete default show unless you enter a city", error.ErrorString);
                    Assert.Equal(2, list.Count());

                    location.City = "Springfield";
                    screen.DeleteShowCommand.Execute(null);
                    var confirmation = Oblania.Tests.Screens.ConfirmationDialogTests.Shown<DestructiveConfirmationViewModel>(main);
                    Assert.Equal("Delete", confirmation.Button2Name);
                    confirmation.Button2Command.Execute(null);
                    Oblania.Tests.Screens.ConfirmationDialogTests.Closed(main);
                    Assert.True(SpinWait.SpinUntil(() => list.Count() == 1, 30000));

                    Assert.Equal(new[] { kept }, location.TimeTriggerEntries);
                    Assert.DoesNotContain(scene, location.Scenes);
                    Assert.Equal(new[] { kept }, list.RootNode.Children.Cast<TimeTriggerEntryTreeItem>().Select(i => i.TimeTriggerEntry));
                    Assert.False(screen.EditingEnabled || screen.IsListVisible);
                }
                finally
                {
                    messenger.Unregister(this);
                    main.Cleanup();
                }
            });
        }

        // AddTimeTrigger: refused until the installation has a time zone and at the N4 memory limit of 10 shows; a new
        // show joins the location and the list, selected alone (under WPF's wait cursor, which the tests' cursor
        // stand-in keeps). The screen lists the new show it starts with where the location has none.
        [Fact]
        public Task AddTimeTrigger_adds_a_new_show_selected_once_the_installation_has_a_time_zone()
        {
            var location = new Location();
            return Opened(location, async control =>
            {
                TimeTriggerViewModel screen = await Shows(control, location);
                FilterableTreeViewModel list = screen.ListViewModel;
                Assert.Equal(1, list.Count());
                Assert.False(screen.AddTimeTriggerCommand.CanExecute(null));

                location.TimeZone = "America/Chicago";
                Assert.True(screen.AddTimeTriggerCommand.CanExecute(null));
                screen.AddTimeTriggerCommand.Execute(null);

                TimeTriggerEntry added = Assert.Single(list.GetSelectedItems().Cast<TimeTriggerEntryTreeItem>()).TimeTriggerEntry;
                Assert.Contains(added, location.TimeTriggerEntries);
                Assert.Equal(2, list.Count());

                while (list.Count() < 10)
                    screen.AddTimeTriggerCommand.Execute(null);
                Assert.False(screen.AddTimeTriggerCommand.CanExecute(null));   // the location's N4 memory limits are on by default
            });
        }

        // The options dialog as the assignments page opens it (ShowMoreOptions, through the program's factory, here on a
        // messenger of its own): shown on the messenger, OK stores the clamp windows on the show and ends the page's wait.
        [Fact]
        public async Task OK_on_the_show_options_stores_the_clamp_windows_and_ends_the_wait()
        {
            var messenger = new Messenger();
            IDialogService2 factory = new ViewModelFactory(null, null, messenger, null, null, null, null);
            var location = new Location();
            Hub(location, "1.15.0+0");
            var entry = new TimeTriggerEntry(location) { ClampSunriseEnable = true };
            var shown = new List<object>();
            messenger.Register<MessageDefinitions.ViewModelMessage>(this, m => shown.Add(m.ViewModel));

            TimeTriggerOptionsViewModel options = await factory.ShowTimeTriggerOptionsAsync(entry, null);
            Task<ConfirmationResult> wait = options.WaitForSaveAsync();
            Assert.Equal(new object[] { options }, shown);
            Assert.False(wait.IsCompleted);
            options.AstroClampSunriseVM.TimePickerLate = new System.DateTime(2026, 1, 1, 7, 30, 0);
            options.AstroClampSunriseVM.TimePickerEarly = new System.DateTime(2026, 1, 1, 6, 15, 0);
            options.OkCommand.Execute(null);

            Assert.Equal(ConfirmationResult.Acknowledged, await wait);
            Assert.Equal(new MinutesOfDay(6, 15), entry.AstroClampData.SunriseClampMin);
            Assert.Equal(new MinutesOfDay(7, 30), entry.AstroClampData.SunriseClampMax);
        }

        // CreateNaturalShow: the factory's wizard is shown, and the show it builds (its TimeTriggerChanged, which the
        // existing wizard test follows from BuildShowCommand) joins the screen's list, selected alone.
        [Fact]
        public Task A_show_built_by_the_natural_show_wizard_joins_the_list_selected()
        {
            var location = new Location { TimeZone = "America/Chicago", CurrentDSVersion = "3.0" };
            new TimeTriggerEntry(location) { Name = "Morning" };
            return Opened(location, async control =>
            {
                IMessenger messenger = SimpleIoc.Default.GetInstance<IMessenger>();
                var shown = new List<object>();
                messenger.Register<MessageDefinitions.ViewModelMessage>(this, m => shown.Add(m.ViewModel));
                try
                {
                    TimeTriggerViewModel screen = await Shows(control, location);
                    FilterableTreeViewModel list = screen.ListViewModel;

                    screen.CreateNaturalShowCommand.Execute(null);
                    var wizard = Assert.IsType<NaturalShowWizardViewModel>(Assert.Single(shown));
                    var built = new TimeTriggerEntry(location) { Name = "Daylight" };
                    Call(wizard, "OnTimeTriggerChanged", built);

                    Assert.Equal(2, list.Count());
                    Assert.Equal(new[] { built }, list.GetSelectedItems().Cast<TimeTriggerEntryTreeItem>().Select(i => i.TimeTriggerEntry));
                }
                finally
                {
                    messenger.Unregister(this);
                }
            });
        }

        // The assignments page's Add (AddAssignmentCommand) on its open tab, the manual one: a manual trigger (noon until
        // the user sets it) joins the selected show, its tab is made through the factory and selected. The page is the
        // show screen's, which the control screen makes over its lighting state and the detail screen.
        [Fact]
        public Task Add_on_the_manual_tab_puts_a_manual_trigger_on_the_selected_show_and_selects_it()
        {
            var location = new Location { TimeZone = "America/Chicago" };
            var show = new TimeTriggerEntry(location) { TimeTriggerEnableMode = TimeTriggerEnableMode.RUN_ALWAYS };
            return Opened(location, async control =>
            {
                TimeTriggerAssignmentsViewModel page = Assert.IsType<TimeTriggerAssignmentsViewModel>((await Shows(control, location)).CurrentControlViewModel);
                page.IsShowingManual = true;
                page.SelectedTriggerEntry = show;

                page.AddAssignmentCommand.Execute(null);

                TimeTrigger trigger = Assert.Single(show.TimeTriggers);
                Assert.Equal(TimeTriggerType.Manual, trigger.TimeTriggerType);
                Assert.Equal("0 12", trigger.ManualTime);
                Assert.True(SpinWait.SpinUntil(() => page.SelectedAssignment != null, 30000));
                var tab = Assert.IsType<ManualAssignmentViewModel>(page.SelectedAssignment);
                Assert.Same(trigger, tab.Trigger);
                Assert.Equal(new object[] { tab }, page.ActiveAssignments);
                Assert.True(page.HasAssignments);
            });
        }

        // Add on the assignments page's loops tab: the new loops trigger has no interval yet, and stepping its offset up
        // or down leaves the offset unset until an interval is chosen.
        [Fact]
        public Task The_offset_of_a_loops_trigger_added_without_an_interval_steps_to_none()
        {
            var location = new Location { TimeZone = "America/Chicago" };
            var show = new TimeTriggerEntry(location) { TimeTriggerEnableMode = TimeTriggerEnableMode.RUN_ALWAYS };
            return Opened(location, async control =>
            {
                TimeTriggerAssignmentsViewModel page = Assert.IsType<TimeTriggerAssignmentsViewModel>((await Shows(control, location)).CurrentControlViewModel);
                page.SelectedTriggerEntry = show;
                page.SwitchToLoopsCommand.Execute(null);
                page.AddAssignmentCommand.Execute(null);
                Assert.True(SpinWait.SpinUntil(() => page.SelectedAssignment != null, 30000));
                var loops = Assert.IsType<LoopsAssignmentViewModel>(page.SelectedAssignment);

                loops.CycleOffsetUp.Execute(null);
                loops.CycleOffsetDown.Execute(null);

                Assert.Null(loops.SelectedOffset);
                Assert.Null(loops.SelectedLoopTime);
            });
        }

        [Fact]
        public void The_options_list_the_physical_unlinked_or_primary_keypads_with_a_door_button_and_keep_the_clamps()
        {
            var location = new Location();
            Hub(location, "1.15.0+0");
            Keypad unlinked = DoorKeypad(location, Keypad.KeypadLinkState.None);
            Keypad primary = DoorKeypad(location, Keypad.KeypadLinkState.Primary);
            DoorKeypad(location, Keypad.KeypadLinkState.Mirrored);
            DoorKeypad(location, Keypad.KeypadLinkState.None).IsProvisioned = false;
            new Keypad(location, true);
            var entry = new TimeTriggerEntry(location) { ClampSunriseEnable = true, ClampSunsetEnable = true };
            entry.BuildingCodeLinkedKeypad = primary;

            var options = new TimeTriggerOptionsViewModel(entry, null, new Messenger());

            Assert.Equal(new[] { unlinked, primary }.OrderBy(k => k.Id), options.AvailableKeypads.OrderBy(k => k.Id));
            Assert.Same(primary, options.SelectedKeypad);
            // The runner (the hub) takes clamps and every device plays shows on its own: no photosensor is asked for.
            Assert.True(options.AstroClampsAreVisible);
            Assert.True(entry.ClampSunriseEnable && entry.ClampSunsetEnable);
            Assert.True(options.SupportsPlayContentOptions);
            Assert.False(options.ShowPhotosensorDialog);
        }

        [Fact]
        public void Older_hub_firmware_clears_the_clamps_and_asks_for_the_photosensor_and_a_linked_keypad()
        {
            var location = new Location();
            Hub(location, "1.10.0+0");
            var entry = new TimeTriggerEntry(location) { ClampSunriseEnable = true, ClampSunsetEnable = true };

            var options = new TimeTriggerOptionsViewModel(entry, null, new Messenger());

            Assert.False(options.AstroClampsAreVisible);
            Assert.False(entry.ClampSunriseEnable || entry.ClampSunsetEnable);
            Assert.True(options.ShowPhotosensorDialog);
            Assert.True(options.ShowKeypadList);
            Assert.Equal("A firmware update is required to use this feature.", options.ToolTipMessage);
        }

        /// <summary>
        /// The installation's control screen as its detail screen shows it (GoToLampControl), the detail screen opened
        /// by the program's factory over the program's store and messenger (DetailScreenTests.Opened) and closed after
        /// the job.
        /// </summary>
        internal static Task Opened(Location location, Func<ControlViewModel, Task> job)
        {
            return Oblania.Tests.Screens.DetailScreenTests.Opened(location, async detail => await job(await ControlScreensLampTests.Control(detail)));
        }

        /// <summary>The control screen's time trigger tab (GoToTimeTriggerControl), open once a device has a CPU: here a hub.</summary>
        static async Task<TimeTriggerViewModel> Shows(ControlViewModel control, Location location)
        {
            new SatelliteCloud(location) { IsProvisioned = true };
            return await ControlScreensLampTests.Shown<TimeTriggerViewModel>(control.GoToTimeTriggerControlCommand, () => control.CurrentDeviceControlViewModel);
        }

        static void Call(object target, string method, params object[] args)
        {
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);
        }

        static void Hub(Location location, string version)
        {
            new SatelliteCloud(location) { IsProvisioned = true, EmberVersion = version, ImxVersion = version };
        }

        static Keypad DoorKeypad(Location location, Keypad.KeypadLinkState state)
        {
            var keypad = new Keypad(location) { IsProvisioned = true, LinkState = state, EmberVersion = "1.15.0+0", ImxVersion = "1.15.0+0" };
            new KeypadButton("Door", 4, location.GetNextLogical(), keypad, location) { ButtonType = EnumKeypadButtonType.Door };
            return keypad;
        }
    }
}
