using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data.Entities;
using Oblania.Data.Services;
using Oblania.MockUp.Common;
using Oblania.MockUp.Modules.Common;
using Oblania.MockUp.Modules.KeypadControl;
using Oblania.MockUp.Modules.LampControl;
using Oblania.MockUp.Modules.MasterGroupControl;
using Oblania.MockUp.Modules.SatelliteControl;
using Oblania.MockUp.Modules.SceneBuilderControl;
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
        // GoToTimeTriggerControl, once InitializeAsync (the factory's Load) has made the modules through the factory: the
        // tab's command is open where a device has a CPU; the other tabs' modules are let go, the show screen is activated
        // and shown, and the hub check runs again. The show screen asks for the installation's city first while it has
        // no time zone. The other modules stand unloaded and inactive.
        [Fact]
        public async Task The_time_trigger_tab_opens_the_show_screen_at_its_setup_while_the_installation_has_no_time_zone()
        {
            var location = new Location();
            var messenger = new Messenger();
            var connection = new Proxy<AppContext>(call => call.MethodName == "IsHubConnected" ? (object)false : null).Make();
            TimeTriggerViewModel shows = null;
            var factory = new Proxy<IDialogService2>(call =>
            {
                switch (call.MethodName)
                {
                    case "CreateLampControlViewModel": return Task.FromResult(Unloaded<ControlLampsViewModel>());
                    case "CreateKeypadsViewModel": return Task.FromResult(Unloaded<ControlKeypadsViewModel>());
                    case "CreateSatellitesViewModel": return Task.FromResult(Unloaded<ControlSatellitesViewModel>());
                    case "CreateSceneBuilderControlAsync": return Task.FromResult(Unloaded<SceneBuilderControlViewModel>());
                    case "CreateMasterGroupControlViewModel": return Task.FromResult(Unloaded<MasterGroupControlViewModel>());
                    default:
                        Assert.Equal("CreateTimeTriggerModuleViewModel", call.MethodName);
                        shows = new TimeTriggerViewModel(messenger, null, location, null, (ControlViewModel)call.Args[2], null, connection, null);
                        Set(shows, "mSetupViewModel", Unloaded<TimeTriggerSetupViewModel>());
                        return Task.FromResult(shows);
                }
            }).Make();
            var control = new ControlViewModel(messenger, factory, location, connection, null, null, null);
            await control.InitializeAsync();
            Assert.False(control.GoToTimeTriggerControlCommand.CanExecute(null));
            new SatelliteCloud(location) { IsProvisioned = true };

            Assert.True(control.GoToTimeTriggerControlCommand.CanExecute(null));
            control.GoToTimeTriggerControlCommand.Execute(null);

            Assert.Equal(ControlMode.TimeTriggerControl, control.CurrentMode);
            Assert.Same(shows, control.CurrentDeviceControlViewModel);
            Assert.True(control.IsActive && shows.IsActive);
            Assert.True(shows.IsSettingUp);
            Assert.IsType<TimeTriggerSetupViewModel>(shows.CurrentControlViewModel);
            Assert.True(control.HubsUnavailable);
        }

        // DeleteShow (the handler its command runs; the screen stands without InitializeAsync, whose selection handling
        // loads the assignments page): refused while the installation has no city (its default show stays); else, once confirmed, the
        // selected show leaves the control screens' shows, the location (with its scenes) and the list, and editing
        // stops with nothing selected. Shows join the list as the screen adds them (AddEntry, each selected alone).
        // The confirmation is the factory's, shown in the main window, answered on its Delete button and closed.
        [Fact]
        public void Deleting_the_selected_show_needs_a_city_then_a_confirmation()
        {
            var location = new Location();
            var messenger = new Messenger();
            InstallationSyncViewModel main = Oblania.Tests.Screens.ConfirmationDialogTests.MainWindow(messenger);
            var kept = new TimeTriggerEntry(location) { Name = "Morning" };
            var deleted = new TimeTriggerEntry(location) { Name = "Evening" };
            var scene = new Scene(location) { Name = "Dusk", LogicalIdentifier = location.GetNextSceneId() };
            deleted.AddTrigger(new TimeTrigger(location) { TimeTriggerEntry = deleted, Scene = scene, Location = location });
            var shows = new HashSet<TimeTriggerEntry> { kept, deleted };
            var context = new Proxy<ControlContext>(call => shows).Make();
            var errors = new List<object>();
            var factory = new Proxy<IDialogService2>(call =>
            {
                switch (call.MethodName)
                {
                    case "GetTimeTriggerEntryTreeItemAsync":
                        return Task.FromResult(new TimeTriggerEntryTreeItem((TimeTriggerEntry)call.Args[0], (FilterableTreeItem)call.Args[1]));
                    case "CreateGeneralErrorAsync":
                        errors.Add(call.Args[2]);
                        return Task.FromResult(Unloaded<GeneralErrorViewModel>());
                    default:
                        Assert.Equal("CreateDestructiveConfirmationAsync", call.MethodName);
                        return new ViewModelFactory(null, null, messenger, null, null, null, null).CreateDestructiveConfirmationAsync((string)call.Args[0], (string)call.Args[1], (string)call.Args[2], (string)call.Args[3], (bool)call.Args[4]);
                }
            }).Make();
            var persistence = new Proxy<IPersistenceService>(call => null).Make();
            var screen = new TimeTriggerViewModel(messenger, factory, location, context, null, null, null, persistence);
            var list = new FilterableTreeViewModel();
            Set(screen, "mShowListViewModel", list);
            Call(screen, "AddEntry", kept);
            Call(screen, "AddEntry", deleted);
            Assert.Equal(new[] { deleted }, list.GetSelectedItems().Cast<TimeTriggerEntryTreeItem>().Select(i => i.TimeTriggerEntry));

            Call(screen, "OnDeleteTimeTrigger");
            Assert.Equal(new object[] { "Cannot delete default show unless you enter a city" }, errors);
            Assert.Equal(2, list.Count());

            location.City = "Springfield";
            Call(screen, "OnDeleteTimeTrigger");
            var confirmation = Oblania.Tests.Screens.ConfirmationDialogTests.Shown<DestructiveConfirmationViewModel>(main);
            Assert.Equal("Delete", confirmation.Button2Name);
            confirmation.Button2Command.Execute(null);
            Oblania.Tests.Screens.ConfirmationDialogTests.Closed(main);
            Assert.True(SpinWait.SpinUntil(() => list.Count() == 1, 10000));

            Assert.Equal(new[] { kept }, shows);
            Assert.Equal(new[] { kept }, location.TimeTriggerEntries);
            Assert.DoesNotContain(scene, location.Scenes);
            Assert.Equal(new[] { kept }, list.RootNode.Children.Cast<TimeTriggerEntryTreeItem>().Select(i => i.TimeTriggerEntry));
            Assert.False(screen.EditingEnabled || screen.IsListVisible);
        }

        // AddTimeTrigger (its command's CanClick, then the handler it runs, as for DeleteShow): refused until the installation has a time zone and
        // at the N4 memory limit of 10 shows; a new show joins the location, the control screens' shows and the list,
        // selected alone (under WPF's wait cursor, which the tests' cursor stand-in keeps).
        [Fact]
        public void AddTimeTrigger_adds_a_new_show_selected_once_the_installation_has_a_time_zone()
        {
            var location = new Location();
            var shows = new HashSet<TimeTriggerEntry>();
            var context = new Proxy<ControlContext>(call => shows).Make();
            var factory = new Proxy<IDialogService2>(call => Task.FromResult(new TimeTriggerEntryTreeItem((TimeTriggerEntry)call.Args[0], (FilterableTreeItem)call.Args[1]))).Make();
            var screen = new TimeTriggerViewModel(new Messenger(), factory, location, context, null, null, null, null);
            var list = new FilterableTreeViewModel();
            Set(screen, "mShowListViewModel", list);
            Call(screen, "AddEntry", new TimeTriggerEntry(location) { Name = "Morning" });
            Assert.False(CanClick(screen));

            location.TimeZone = "America/Chicago";
            Assert.True(CanClick(screen));
            Call(screen, "OnAddShowCommand");

            TimeTriggerEntry added = Assert.Single(shows);
            Assert.Contains(added, location.TimeTriggerEntries);
            Assert.Equal(new[] { added }, list.GetSelectedItems().Cast<TimeTriggerEntryTreeItem>().Select(i => i.TimeTriggerEntry));

            for (int i = list.Count(); i < 10; i++)
                Call(screen, "AddEntry", new TimeTriggerEntry(location));
            Assert.False(CanClick(screen));   // the location's N4 memory limits are on by default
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

        static bool CanClick(TimeTriggerViewModel screen)
        {
            return (bool)typeof(TimeTriggerViewModel).GetMethod("CanClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(screen, null);
        }

        // CreateNaturalShow: the factory's wizard is shown, and the show it builds (its TimeTriggerChanged, which the
        // existing wizard test follows from BuildShowCommand) joins the screen's list, selected alone. The wizard stands
        // unloaded.
        [Fact]
        public void A_show_built_by_the_natural_show_wizard_joins_the_list_selected()
        {
            var location = new Location();
            var messenger = new Messenger();
            var wizard = Unloaded<NaturalShowWizardViewModel>();
            var factory = new Proxy<IDialogService2>(call => call.MethodName == "CreateNaturalShowWizardAsync" ? (object)Task.FromResult(wizard)
                : Task.FromResult(new TimeTriggerEntryTreeItem((TimeTriggerEntry)call.Args[0], (FilterableTreeItem)call.Args[1]))).Make();
            var shown = new List<object>();
            messenger.Register<MessageDefinitions.ViewModelMessage>(this, m => shown.Add(m.ViewModel));
            var screen = new TimeTriggerViewModel(messenger, factory, location, null, null, null, null, null);
            var list = new FilterableTreeViewModel();
            Set(screen, "mShowListViewModel", list);
            Call(screen, "AddEntry", new TimeTriggerEntry(location) { Name = "Morning" });

            Call(screen, "OnCreateNaturalShowCommand");
            Assert.Equal(new object[] { wizard }, shown);
            var built = new TimeTriggerEntry(location) { Name = "Daylight" };
            Call(wizard, "OnTimeTriggerChanged", built);

            Assert.Equal(2, list.Count());
            Assert.Equal(new[] { built }, list.GetSelectedItems().Cast<TimeTriggerEntryTreeItem>().Select(i => i.TimeTriggerEntry));
        }

        // The assignments page's Add (AddAssignmentCommand) on its open tab, the manual one: a manual trigger (noon until
        // the user sets it) joins the selected show, its tab is made through the factory and selected. The page is made
        // as the factory makes it but for InitializeAsync (its colour director); the tab stands without its scene editor
        // (RunSceneBuilderAsync).
        [Fact]
        public void Add_on_the_manual_tab_puts_a_manual_trigger_on_the_selected_show_and_selects_it()
        {
            var location = new Location();
            var show = new TimeTriggerEntry(location) { TimeTriggerEnableMode = TimeTriggerEnableMode.RUN_ALWAYS };
            var context = new Proxy<ControlContext>(call => call.MethodName == "get_TimeTriggerEntries" ? new HashSet<TimeTriggerEntry> { show } : null).Make();
            TimeTriggerAssignmentsViewModel page = null;
            IDialogService2 factory = null;
            factory = new Proxy<IDialogService2>(call =>
            {
                Assert.Equal("CreateManualAssignmentAsync", call.MethodName);
                return Task.FromResult(new ManualAssignmentViewModel(null, factory, location, context, page, (TimeTrigger)call.Args[3]));
            }).Make();
            // The page's overlay service takes the messenger and factory the Bootstrapper registers, as the program runs it.
            RuntimeHelpers.RunClassConstructor(typeof(Bootstrapper).TypeHandle);
            page = new TimeTriggerAssignmentsViewModel(new Messenger(), factory, location, context, null, null, null, null);
            Set(page, "_ManualAssignments", new ObservableCollection<ManualAssignmentViewModel>());
            Set(page, "_ActiveAssignments", new ObservableCollection<TimeTriggerViewModelBase>());
            page.IsShowingManual = true;
            page.SelectedTriggerEntry = show;

            Call(page, "AddAssignment");

            TimeTrigger trigger = Assert.Single(show.TimeTriggers);
            Assert.Equal(TimeTriggerType.Manual, trigger.TimeTriggerType);
            Assert.Equal("0 12", trigger.ManualTime);
            var tab = Assert.IsType<ManualAssignmentViewModel>(page.SelectedAssignment);
            Assert.Same(trigger, tab.Trigger);
            Assert.Equal(new object[] { tab }, page.ActiveAssignments);
            Assert.True(page.HasAssignments);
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

        static T Unloaded<T>()
        {
            return (T)FormatterServices.GetUninitializedObject(typeof(T));
        }

        static void Call(object target, string method, params object[] args)
        {
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);
        }

        static void Set(object target, string field, object value)
        {
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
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
