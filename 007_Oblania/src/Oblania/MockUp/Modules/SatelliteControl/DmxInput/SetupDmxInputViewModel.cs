/*
 * Builds the list of groups that can take DMX input on the satellite currently chosen in a shared
 * satellite-control view model. Each eligible group is paired with its stored DMX trigger and a
 * shared catalogue of DMX profiles, and a command clears all DMX input settings once the user
 * confirms. LoadContentTargetsAsync drives the work: it asks the dialog service for every profile
 * one at a time, builds one GroupMappingViewModel per eligible group, publishes the collection,
 * selects the first entry and sets IsEnabled. The satellite-control view model is shared state
 * that each load reads, and its PropertyChanged event is watched only between
 * AttachSatelliteListener and DetachSatelliteListener. The messenger carries the confirmation to
 * be shown and a flag message when the erase flow ends, while the static class at the end supplies
 * the two factory calls as extension methods over IDialogService2 that forward their arguments.
 */
#pragma warning disable 1591, 108, 472, 162

using System.ComponentModel;
using System.Collections.Generic;
using GalaSoft.MvvmLight;
using Oblania.Data.Entities;
using Oblania.MockUp.Common;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Controller;
using System.Collections.ObjectModel;
using System;
using Oblania.Controller.Helpers;
using System.Linq;
using System.Windows.Input;
using System.Threading.Tasks;

namespace Oblania.MockUp.Modules.SatelliteControl.DmxInput
{
	/// <summary>
	/// Keeps no satellite of its own for loading: every load reads SelectedSatellite from
	/// controlSatellitesViewModelField, so that object needs a selection before
	/// LoadContentTargetsAsync runs for any group that has triggers. Bound views follow
	/// ContentTargets, SelectedContentTarget and IsEnabled through the PropertyChanged
	/// notifications raised by the ViewModelBase helper.
	/// </summary>
	public class SetupDmxInputViewModel : ViewModelBase, IViewModel
	{
		private IDialogService2 dialogServiceField;
		private Location locationField;
		private ControlContext controlContextField;
		private readonly GalaSoft.MvvmLight.Messaging.IMessenger messengerField;
		private readonly ControlSatellitesViewModel controlSatellitesViewModelField;
		/// <summary>
		/// Written by OnSatelliteSelectionChanged with the latest selection, while the load path
		/// reads the satellite straight from controlSatellitesViewModelField instead of from this
		/// field.
		/// </summary>
		private Oblania.Data.Entities.Satellite selectedSatelliteField;
		/// <summary>
		/// Backing collection, which LoadContentTargetsAsync replaces on each load with a fresh
		/// instance and fills before publishing it through the ContentTargets setter.
		/// </summary>
		private System.Collections.ObjectModel.ObservableCollection<Oblania.MockUp.Modules.SatelliteControl.DmxInput.GroupMappingViewModel> contentTargetsField;
		private Oblania.MockUp.Modules.SatelliteControl.DmxInput.GroupMappingViewModel SelectedContentTargetField;
		/// <summary>
		/// The full profile catalogue that every GroupMappingViewModel of one load receives as the
		/// same list instance. Each load builds a new list, so mappings from an earlier load keep
		/// the list they were given.
		/// </summary>
		private System.Collections.Generic.List<Oblania.MockUp.Modules.SatelliteControl.DmxInput.DmxProfileViewModel> dmxProfilesField;
		/// <summary>
		/// The four intensity profiles. dmxProfilesField starts as a copy of this list, so the
		/// later AddRange calls grow only the copy and never this list.
		/// </summary>
		private System.Collections.Generic.List<Oblania.MockUp.Modules.SatelliteControl.DmxInput.DmxProfileViewModel> intensityDmxProfilesField;
		/// <summary>
		/// A second list filled by the same four profile calls, stored apart from
		/// intensityDmxProfilesField.
		/// </summary>
		private System.Collections.Generic.List<Oblania.MockUp.Modules.SatelliteControl.DmxInput.DmxProfileViewModel> intensityFadeDmxProfilesField;
		/// <summary>
		/// True only after a load found at least one eligible group, and false after a load that
		/// found none.
		/// </summary>
		private bool isEnabledField;

		/// <summary>
		/// The setter raises PropertyChanged on every assignment without comparing values, so
		/// assigning the already stored collection still notifies bindings. The load relies on this
		/// to publish the list it just filled.
		/// </summary>
		public System.Collections.ObjectModel.ObservableCollection<Oblania.MockUp.Modules.SatelliteControl.DmxInput.GroupMappingViewModel> ContentTargets
		{
			get
			{
				return this.contentTargetsField;
			}

			set
			{
				this.contentTargetsField = value;
				this.RaisePropertyChanged<System.Collections.ObjectModel.ObservableCollection<Oblania.MockUp.Modules.SatelliteControl.DmxInput.GroupMappingViewModel>>(()=>this.ContentTargets);
			}
		}
		/// <summary>
		/// A change of selection first tells the newly chosen mapping to refresh its DMX bit
		/// selection and then raises PropertyChanged, so listeners see a mapping that is already
		/// refreshed. Assigning null raises the notification but calls nothing on any mapping.
		/// </summary>
		public Oblania.MockUp.Modules.SatelliteControl.DmxInput.GroupMappingViewModel SelectedContentTarget
		{
			get
			{
				return this.SelectedContentTargetField;
			}

			set
			{
				// An unchanged value skips both the refresh and the notification, so repeated
				// assignments of the same target stay quiet.
				if (value != this.SelectedContentTargetField)
				{
					this.SelectedContentTargetField = value;
					if (this.SelectedContentTargetField != null)
					{
						this.SelectedContentTargetField.OnDmxBitSelectionChanged();
					}

					this.RaisePropertyChanged<Oblania.MockUp.Modules.SatelliteControl.DmxInput.GroupMappingViewModel>(()=>this.SelectedContentTarget);
				}
			}
		}
		/// <summary>
		/// Raises PropertyChanged on every assignment, even when the value does not change.
		/// </summary>
		public bool IsEnabled
		{
			get
			{
				return this.isEnabledField;
			}

			set
			{
				this.isEnabledField = value;
				this.RaisePropertyChanged<bool>(()=>this.IsEnabled);
			}
		}
		/// <summary>
		/// Created once in the constructor and never replaced, because the setter is private and
		/// only the constructor assigns it.
		/// </summary>
		public System.Windows.Input.ICommand EraseAllDMXTriggersCommand
		{
			get;
			private set;
		}
		/// <summary>
		/// Only stores its collaborators. Nothing is subscribed or loaded here, so the caller has
		/// to call AttachSatelliteListener and LoadContentTargetsAsync for the view to hold data.
		/// </summary>
		public SetupDmxInputViewModel(GalaSoft.MvvmLight.Messaging.IMessenger messenger, ControlContext controlContext, IDialogService2 dialogService, ControlSatellitesViewModel controlSatellitesViewModel, Location location)
		{
			this.dialogServiceField = dialogService;
			this.controlContextField = controlContext;
			this.controlSatellitesViewModelField = controlSatellitesViewModel;
			this.locationField = location;
			this.messengerField = messenger;
			// The command ignores its parameter. Each invocation starts EraseAllDMXTriggers, whose
			// async void body carries on after the command returns, so nothing waits for the
			// confirmation or the erase.
			this.EraseAllDMXTriggersCommand = new RelayCommand(delegate (object parameter)
			{
				this.EraseAllDMXTriggers();
			});
		}
		/// <summary>
		/// Returns a task that has already completed with the result true, without doing any work.
		/// </summary>
		public System.Threading.Tasks.Task CompleteImmediatelyAsync()
		{
			return System.Threading.Tasks.Task.FromResult<bool>(true);
		}
		/// <summary>
		/// Each call adds one more subscription, so two calls without a DetachSatelliteListener in
		/// between make the handler run twice per change.
		/// </summary>
		public void AttachSatelliteListener()
		{
			this.controlSatellitesViewModelField.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnSatelliteSelectionChanged);
		}
		public void DetachSatelliteListener()
		{
			// Removal works with a new delegate instance because delegates bound to the same
			// method on the same object compare equal. Each call removes one subscription and does
			// nothing if none is left.
			this.controlSatellitesViewModelField.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(OnSatelliteSelectionChanged);
		}
		/// <summary>
		/// Rebuilds the catalogue and the group list for the currently selected satellite, then
		/// publishes them, sets the selection and IsEnabled, and finally sets the wireless warning
		/// on the shared view model.
		/// </summary>
		public async System.Threading.Tasks.Task LoadContentTargetsAsync()
		{
			// The warning is worked out from the satellite selected before any await, but it is
			// assigned to the shared view model only at the end, after the new list is published.
			bool showWarning = this.controlSatellitesViewModelField.ShowWirelessWarningFactory(this.controlSatellitesViewModelField.SelectedSatellite);
			// The catalogue has to exist before the loop because each mapping receives
			// dmxProfilesField. If any profile call fails, the exception leaves this method before
			// ContentTargets or the selection change.
			await this.GetAndSetAvailableDmxProfilesAsync();
			// The collection is filled while no view is bound to it yet, so bindings get a single
			// notification from the ContentTargets setter instead of one per Add.
			this.contentTargetsField = new System.Collections.ObjectModel.ObservableCollection<GroupMappingViewModel>();
			foreach (Oblania.Data.Entities.Group group in this.locationField.OrgGroups)
			{
				// The trigger lookup runs for every group, including those that the availability
				// check then skips.
				Oblania.Data.Entities.DmxTrigger lastDMXTrigger = this.GetLastDmxTrigger(group);
				// Group.AvailableForDMX decides eligibility for the selected satellite. Groups
				// that fail it get no mapping, and the mappings keep the order of OrgGroups.
				if (group.AvailableForDMX(this.controlSatellitesViewModelField.SelectedSatellite))
				{
					this.contentTargetsField.Add(new Oblania.MockUp.Modules.SatelliteControl.DmxInput.GroupMappingViewModel(this.messengerField, group, this.controlSatellitesViewModelField.SelectedSatellite, lastDMXTrigger, this.dmxProfilesField, this.controlContextField));
				}
			}

			// Example: with three groups in OrgGroups of which two pass the check, ContentTargets
			// holds two mappings, the first is selected and IsEnabled becomes true. With none
			// passing, the collection is empty, IsEnabled is false and the selection is null.
			this.ContentTargets = this.contentTargetsField;
			// Selecting the first mapping goes through the SelectedContentTarget setter, so that
			// mapping refreshes its DMX bit selection before IsEnabled turns true.
			if (this.ContentTargets.Count > 0)
			{
				this.SelectedContentTarget = this.ContentTargets[0];
				this.IsEnabled = true;
			}
			else
			{
				// In the empty case the view is disabled before the selection is cleared. Clearing
				// raises a notification only if a target from an earlier load was still selected.
				this.IsEnabled = false;
				this.SelectedContentTarget = null;
			}

			// Placed after publication, so the warning changes only once the new list and
			// selection are in place.
			this.controlSatellitesViewModelField.ShowWirelessWarning = showWarning;
		}

		/// <summary>
		/// Returns the first trigger in the target's DmxTriggers whose SatelliteId equals the
		/// selected satellite's Id, in enumeration order. It returns null when the collection is
		/// empty or nothing matches. Example: triggers with SatelliteId 4, 7 and 7 and a selected
		/// Id of 7 give the second trigger.
		/// </summary>
		Oblania.Data.Entities.DmxTrigger GetLastDmxTrigger(Oblania.Data.Entities.ContentTarget contentTarget)
		{
			Oblania.Data.Entities.DmxTrigger result = null;
			// The outer check returns null at once for a target with no triggers, so Id is read
			// only when at least one trigger exists.
			if (contentTarget.DmxTriggers.Any<Oblania.Data.Entities.DmxTrigger>())
			{
				// The query is lazy, so Any and First each enumerate it and each read
				// SelectedSatellite.Id at the moment they run.
				System.Collections.Generic.IEnumerable<Oblania.Data.Entities.DmxTrigger> dmxTriggersForAssociatedSatellites = from s in contentTarget.DmxTriggers
				where s.SatelliteId == this.controlSatellitesViewModelField.SelectedSatellite.Id
				select s;
				if (dmxTriggersForAssociatedSatellites.Any<Oblania.Data.Entities.DmxTrigger>())
				{
					result = dmxTriggersForAssociatedSatellites.First<Oblania.Data.Entities.DmxTrigger>();
				}
			}

			return result;
		}
		/// <summary>
		/// Matches the property name exactly against the string SelectedSatellite and ignores every
		/// other name. A notification with a null name, which the PropertyChanged convention uses
		/// for all properties, is ignored as well.
		/// </summary>
		void OnSatelliteSelectionChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "SelectedSatellite")
			{
				this.selectedSatelliteField = this.controlSatellitesViewModelField.SelectedSatellite;
			}
		}
		/// <summary>
		/// Each profile call is awaited before the next one starts, so the dialog service receives
		/// one request at a time and the order of the lists equals the order of the calls.
		/// dmxProfilesField ends with 60 entries: 4 intensity profiles, then 28 color profiles,
		/// then the 28 returned by GetOtherDmxProfilesAsync.
		/// </summary>
		async System.Threading.Tasks.Task GetAndSetAvailableDmxProfilesAsync()
		{
			System.Collections.Generic.List<Oblania.MockUp.Modules.SatelliteControl.DmxInput.DmxProfileViewModel> intensityProfiles = new System.Collections.Generic.List<Oblania.MockUp.Modules.SatelliteControl.DmxInput.DmxProfileViewModel>();
			// Every call passes the fixture type, a short label, a channel summary and a longer
			// usage description, and the dialog service builds the profile view model from them.
			intensityProfiles.Add(await this.dialogServiceField.GetDmxProfileAsync(Oblania.Controller.Helpers.DmxFixtureTypes.I8bit, "I 8-bit", "Intensity, Coarse Control (1 DMX channel)", "Applications where the published color settings are preferred with the ability to control intensity"));
			intensityProfiles.Add(await this.dialogServiceField.GetDmxProfileAsync(Oblania.Controller.Helpers.DmxFixtureTypes.I16bit, "I 16-bit", "Intensity, Fine Control (2 DMX channels)", "Applications where the published color settings are preferred with the ability to control intensity with more granular tunability"));
			intensityProfiles.Add(await this.dialogServiceField.GetDmxProfileAsync(Oblania.Controller.Helpers.DmxFixtureTypes.If8bit, "IF 8-bit", "Intensity, Fade Rate, Coarse Control (2 DMX channel)", "Applications where the published color settings are preferred with the ability to control intensity and fade rate"));
			intensityProfiles.Add(await this.dialogServiceField.GetDmxProfileAsync(Oblania.Controller.Helpers.DmxFixtureTypes.If16bit, "IF 16-bit", "Intensity, Fade Rate, Fine Control (4 DMX channels)", "Applications where the published color settings are preferred with the ability to control intensity and fade rate with more granular tunability"));
			// Assigned only after all four calls succeed, so a failure leaves the previous list in
			// place.
			this.intensityDmxProfilesField = intensityProfiles;
			// The same four calls are made again, and their results go into their own list instead
			// of reusing the entries above.
			var intensityFadeDmxProfiles = new System.Collections.Generic.List<Oblania.MockUp.Modules.SatelliteControl.DmxInput.DmxProfileViewModel>();
			intensityFadeDmxProfiles.Add(await this.dialogServiceField.GetDmxProfileAsync(Oblania.Controller.Helpers.DmxFixtureTypes.I8bit, "I 8-bit", "Intensity, Coarse Control (1 DMX channel)", "Applications where the published color settings are preferred with the ability to control intensity"));
			intensityFadeDmxProfiles.Add(await this.dialogServiceField.GetDmxProfileAsync(Oblania.Controller.Helpers.DmxFixtureTypes.I16bit, "I 16-bit", "Intensity, Fine Control (2 DMX channels)", "Applications where the published color settings are preferred with the ability to control intensity with more granular tunability"));
			intensityFadeDmxProfiles.Add(await this.dialogServiceField.GetDmxProfileAsync(Oblania.Controller.Helpers.DmxFixtureTypes.If8bit, "IF 8-bit", "Intensity, Fade Rate, Coarse Control (2 DMX channel)", "Applications where the published color settings are preferred with the ability to control intensity and fade rate"));
			intensityFadeDmxProfiles.Add(await this.dialogServiceField.GetDmxProfileAsync(Oblania.Controller.Helpers.DmxFixtureTypes.If16bit, "IF 16-bit", "Intensity, Fade Rate, Fine Control (4 DMX channels)", "Applications where the published color settings are preferred with the ability to control intensity and fade rate with more granular tunability"));
			this.intensityFadeDmxProfilesField = intensityFadeDmxProfiles;
			// The List copy constructor makes a new list that shares the four profile objects, so
			// the AddRange calls below extend only dmxProfilesField.
			this.dmxProfilesField = new System.Collections.Generic.List<Oblania.MockUp.Modules.SatelliteControl.DmxInput.DmxProfileViewModel>(this.intensityDmxProfilesField);
			// The color profiles come in pairs per family, the 8-bit entry followed by its 16-bit
			// entry. This pairing gives 14 families and 28 entries.
			var colorDmxProfiles = new System.Collections.Generic.List<Oblania.MockUp.Modules.SatelliteControl.DmxInput.DmxProfileViewModel>();
			colorDmxProfiles.Add(await this.dialogServiceField.GetDmxProfileAsync(Oblania.Controller.Helpers.DmxFixtureTypes.rgb8bit, "RGB 8-bit", "Red, Green, Blue, Coarse Control (3 DMX channels)", "Colored light applications with the ability to individually control red, green and blue LEDs"));
			colorDmxProfiles.Add(await this.dialogServiceField.GetDmxProfileAsync(Oblania.Controller.Helpers.DmxFixtureTypes.rgb16bit, "RGB 16-bit", "Red, Green, Blue, Fine Control (6 DMX channels)", "Colored light applications with the ability to individually control red, green and blue LEDs with more granular tunability"));
			colorDmxProfiles.Add(await this.dialogServiceField.GetDmxProfileAsync(Oblania.Controller.Helpers.DmxFixtureTypes.rgbi8bit, "RGBI 8-bit", "Red, Green, Blue, Intensity, Coarse Control (4 DMX channels)", "Colored light applications with the ability to individually control red LEDs, green LEDs, blue LEDs and intensity"));
			colorDmxProfiles.Add(await this.dialogServiceField.GetDmxProfileAsync(Oblania.Controller.Helpers.DmxFixtureTypes.rgbi16bit, "RGBI 16-bit", "Red, Green, Blue, Intensity, Fine Control (8 DMX channels)", "Colored light applications with the ability to individually control red LEDs, green LEDs, blue LEDs and intensity with more granular control over tunability"));
			colorDmxProfiles.Add(await this.dialogServiceField.GetDmxProfileAsync(Oblania.Controller.Helpers.DmxFixtureTypes.rgbf8bit, "RGBF 8-bit", "Red, Green, Blue, Fade Rate, Coarse Control (4 DMX channels)", "Colored light applications with the ability to individually control red LEDs, green LEDs, blue LEDs and fade rate"));
			colorDmxProfiles.Add(await this.dialogServiceField.GetDmxProfileAsync(Oblania.Controller.Helpers.DmxFixtureTypes.rgbf16bit, "RGBF 16-bit", "Red, Green, Blue, Fade Rate, Fine Control (8 DMX channels)", "Colored light applications with the ability to individually control red LEDs, green LEDs, blue LEDs and fade rate with more granular control over tunability"));
			colorDmxProfiles.Add(await this.dialogServiceField.GetDmxProfileAsync(Oblania.Controller.Helpers.DmxFixtureTypes.rgbif8bit, "RGBIF 8-bit", "Red, Green, Blue, Intensity, Fade Rate, Coarse Control (5 DMX channels)", "Colored light applications with the ability to individually control red LEDs, green LEDs, blue LEDs, intensity and fade rate"));
			colorDmxProfiles.Add(await this.dialogServiceField.GetDmxProfileAsync(Oblania.Controller.Helpers.DmxFixtureTypes.rgbif16bit, "RGBIF 16-bit", "Red, Green, Blue, Intensity, Fade Rate, Fine Control (10 DMX channels)", "Colored light applications with the ability to individually control red LEDs, green LEDs, blue LEDs, intensity and fade rate with more granular control over tunability"));
			colorDmxProfiles.Add(await this.dialogServiceField.GetDmxProfileAsync(Oblania.Controller.Helpers.DmxFixtureTypes.rgbw8bit, "RGBW 8-bit", "Red, Green, Blue, White, Coarse Control (4 DMX channels)", "White light applications with the ability to fine tune color shifts with RGB"));
			colorDmxProfiles.Add(await this.dialogServiceField.GetDmxProfileAsync(Oblania.Controller.Helpers.DmxFixtureTypes.rgbw16bit, "RGBW 16-bit", "Red, Green, Blue, White, Fine Control (8 DMX channels)", "White light applications with the ability to fine tune color shifts with RGB with more granular tunability"));
			colorDmxProfiles.Add(await this.dialogServiceField.GetDmxProfileAsync(Oblania.Controller.Helpers.DmxFixtureTypes.rgbwf8bit, "RGBWF 8-bit", "Red, Green, Blue, White, Fade Rate, Coarse Control (5 DMX channels)", "White light applications with the ability to fine tune color shifts with RGB and fade rate"));
			colorDmxProfiles.Add(await this.dialogServiceField.GetDmxProfileAsync(Oblania.Controller.Helpers.DmxFixtureTypes.rgbwf16bit, "RGBWF 16-bit", "Red, Green, Blue White, Fade Rate, Fine Control (10 DMX channels)", "White light applications with the ability to fine tune color shifts with RGB and fade rate with more granular tunability"));
			colorDmxProfiles.Add(await this.dialogServiceField.GetDmxProfileAsync(Oblania.Controller.Helpers.DmxFixtureTypes.rgbwi8bit, "RGBWI 8-bit", "Red, Green, Blue, White, Intensity, Coarse Control (5 DMX channels)", "White light applications with the ability to fine tune color shifts with RGB and intensity"));
			colorDmxProfiles.Add(await this.dialogServiceField.GetDmxProfileAsync(Oblania.Controller.Helpers.DmxFixtureTypes.rgbwi16bit, "RGBWI 16-bit", "Red, Green, Blue, White, Intensity, Fine Control (10 DMX channels)", "White light applications with the ability to fine tune color shifts with RGB and intensity with more granular tunability"));
			colorDmxProfiles.Add(await this.dialogServiceField.GetDmxProfileAsync(Oblania.Controller.Helpers.DmxFixtureTypes.rgbwif8bit, "RGBWIF 8-bit", "Red, Green, Blue, White, Intensity, Fade Rate, Coarse Control (6 DMX channels)", "White light applications with the ability to fine tune color shifts with RGB, intensity and fade rate"));
			colorDmxProfiles.Add(await this.dialogServiceField.GetDmxProfileAsync(Oblania.Controller.Helpers.DmxFixtureTypes.rgbwif16bit, "RGBWIF 16-bit", "Red, Green, Blue, White, Intensity, Fade Rate, Fine Control (12 DMX channels)", "White light applications with the ability to fine tune color shifts with RGB, intensity and fade rate with more granular tunability"));
			colorDmxProfiles.Add(await this.dialogServiceField.GetDmxProfileAsync(Oblania.Controller.Helpers.DmxFixtureTypes.cct8bit, "CCT 8-bit", "Correlated Color Temperature 2000K-9970K, Coarse Control (1 DMX channel)", "Tunable White Light applications with the ability to control correlated color temperature between 2000K-9970K"));
			colorDmxProfiles.Add(await this.dialogServiceField.GetDmxProfileAsync(Oblania.Controller.Helpers.DmxFixtureTypes.cct16bit, "CCT 16-bit", "Correlated Color Temperature 2000K-10000K, Fine Control (2 DMX channels)", "Tunable White Light applications with the ability to control correlated color temperature between 2000K‐10000 with more granular tunability"));
			colorDmxProfiles.Add(await this.dialogServiceField.GetDmxProfileAsync(Oblania.Controller.Helpers.DmxFixtureTypes.cctf8bit, "CCTF 8-bit", "Correlated Color Temperature 2000K-9970K, Fade Rate, Coarse Control (2 DMX channels)", "Tunable White Light applications with the ability to control correlated color temperature between 2000K-9970K and fade rate with more granular tunability"));
			colorDmxProfiles.Add(await this.dialogServiceField.GetDmxProfileAsync(Oblania.Controller.Helpers.DmxFixtureTypes.cctf16bit, "CCTF 16-bit", "Correlated Color Temperature 2000K-10000K, Fade Rate, Fine Control (4 DMX channels)", "Tunable White Light applications with the ability to control correlated color temperature between 2000K-10000K and fade rate with more granular tunability"));
			colorDmxProfiles.Add(await this.dialogServiceField.GetDmxProfileAsync(Oblania.Controller.Helpers.DmxFixtureTypes.cctI8bit, "CCTI 8-bit", "Correlated Color Temperature 2000K-9970K, Intensity, Coarse Control (2 DMX channels)", "Tunable White Light applications with the ability to control correlated color temperature between 2000K-9970K and intensity with more granular tunability"));
			colorDmxProfiles.Add(await this.dialogServiceField.GetDmxProfileAsync(Oblania.Controller.Helpers.DmxFixtureTypes.cctI16bit, "CCTI 16-bit", "Correlated Color Temperature 2000K-10000K, Intensity, Fine Control (4 DMX channels)", "Tunable White Light applications with the ability to control correlated color temperature between 2000K-10000K and intensity with more granular tunability"));
			colorDmxProfiles.Add(await this.dialogServiceField.GetDmxProfileAsync(Oblania.Controller.Helpers.DmxFixtureTypes.cctIf8bit, "CCTIF 8-bit", "Correlated Color Temperature 2000K-9970K, Intensity, Fade Rate, Coarse Control (3 DMX channels)", "Tunable White Light applications with the ability to control correlated color temperature between 2000K-9970K, intensity and fade rate"));
			colorDmxProfiles.Add(await this.dialogServiceField.GetDmxProfileAsync(Oblania.Controller.Helpers.DmxFixtureTypes.cctIf16bit, "CCTIF 16-bit", "Correlated Color Temperature 2000K-10000K, Intensity, Fade Rate, Fine Control (6 DMX channels)", "Tunable White Light applications with the ability to control correlated color temperature between 2000K-10000K, intensity and fade rate with more granular tunability"));
			colorDmxProfiles.Add(await this.dialogServiceField.GetDmxProfileAsync(Oblania.Controller.Helpers.DmxFixtureTypes.cctDuvI8bit, "CCTDuvI 8-bit", "Correlated Color Temperature 2000K‐9970K, Duv, Intensity, Coarse Control (3 DMX channels)", "Tunable White Light applications with the ability to control correlated color temperature between 2000K‐9970K, tint and intensity"));
			colorDmxProfiles.Add(await this.dialogServiceField.GetDmxProfileAsync(Oblania.Controller.Helpers.DmxFixtureTypes.cctDuvI16bit, "CCTDuvI 16-bit", "Correlated Color Temperature 2000K‐10000K, Duv, Intensity, Fine Control (6 DMX channels)", "Tunable White Light applications with the ability to control correlated color temperature between 2000K‐10000K, tint and intensity with more granular tunability"));
			colorDmxProfiles.Add(await this.dialogServiceField.GetDmxProfileAsync(Oblania.Controller.Helpers.DmxFixtureTypes.cctDuvIf8bit, "CCTDuvIF 8-bit", "Correlated Color Temperature 2000K‐9970K, Duv, Intensity, Fade Rate, Coarse Control (4 DMX channels)", "Tunable White Light applications with the ability to control correlated color temperature between 2000K‐9970K, tint, intensity and fade rate"));
			colorDmxProfiles.Add(await this.dialogServiceField.GetDmxProfileAsync(Oblania.Controller.Helpers.DmxFixtureTypes.cctDuvIf16bit, "CCTDuvIF 16-bit", "Correlated Color Temperature 2000K‐10000K, Duv, Intensity, Fade Rate, Fine Control (8 DMX channels)", "Tunable White Light applications with the ability to control correlated color temperature between 2000K‐10000K, tint, intensity and fade rate with more granular tunability"));
			// Appends the color profiles after the four intensity profiles. A failure in any
			// earlier color call leaves dmxProfilesField holding only the intensity copy.
			this.dmxProfilesField.AddRange(colorDmxProfiles);
			// Appends the remaining profiles last, after this method awaits the whole helper, so
			// they end up at the tail of the catalogue.
			this.dmxProfilesField.AddRange(await this.GetOtherDmxProfilesAsync());
		}
		/// <summary>
		/// Builds 28 further profiles in the same 8-bit then 16-bit pairing, one awaited call at a
		/// time, and returns a new list that the caller owns.
		/// </summary>
		async System.Threading.Tasks.Task<System.Collections.Generic.List<Oblania.MockUp.Modules.SatelliteControl.DmxInput.DmxProfileViewModel>> GetOtherDmxProfilesAsync()
		{
			var otherDmxProfiles = new System.Collections.Generic.List<Oblania.MockUp.Modules.SatelliteControl.DmxInput.DmxProfileViewModel>();
			// The chromaticity families come first, followed by the tint, vibrancy and
			// master-intensity families in the order of the calls below.
			otherDmxProfiles.Add(await this.dialogServiceField.GetDmxProfileAsync(Oblania.Controller.Helpers.DmxFixtureTypes.xyiv8bit, "XYIV 8-bit", "X, Y, Intensity, Vibrancy (4 DMX channels)", "Colored light applications with the ability to control chromaticity values"));
			otherDmxProfiles.Add(await this.dialogServiceField.GetDmxProfileAsync(Oblania.Controller.Helpers.DmxFixtureTypes.xyiv16bit, "XYIV 16-bit", "X, Y, Intensity, Vibrancy (8 DMX channels)", "Colored light applications with the ability to control chromaticity values with more granular tunability"));
			otherDmxProfiles.Add(await this.dialogServiceField.GetDmxProfileAsync(Oblania.Controller.Helpers.DmxFixtureTypes.xyivf8bit, "XYIVF 8-bit", "X, Y, Intensity, Vibrancy (5 DMX channels)", "Colored light applications with the ability to control chromaticity values and fade rate"));
			otherDmxProfiles.Add(await this.dialogServiceField.GetDmxProfileAsync(Oblania.Controller.Helpers.DmxFixtureTypes.xyivf16bit, "XYIVF 16-bit", "X, Y, Intensity, Vibrancy (10 DMX channels)", "Colored light applications with the ability to control chromaticity values and fade rate with more granular tunability"));
			otherDmxProfiles.Add(await this.dialogServiceField.GetDmxProfileAsync(Oblania.Controller.Helpers.DmxFixtureTypes.cctduviv8bit, "CCTDuvIV 8-bit", "Correlated Color Temperature 2000K‐9970K, Duv, Intensity, Vibrancy (4 DMX channels)", "Tunable White Light applications with the ability to control correlated color temperature between 2000K‐9970K, tint, intensity and vibrancy"));
			otherDmxProfiles.Add(await this.dialogServiceField.GetDmxProfileAsync(Oblania.Controller.Helpers.DmxFixtureTypes.cctduviv16bit, "CCTDuvIV 16-bit", "Correlated Color Temperature 2000K‐10000K, Duv, Intensity, Vibrancy (8 DMX channels)", "Tunable White Light applications with the ability to control correlated color temperature between 2000K‐10000K, tint, intensity and vibrancy with more granular tunability"));
			otherDmxProfiles.Add(await this.dialogServiceField.GetDmxProfileAsync(Oblania.Controller.Helpers.DmxFixtureTypes.cctduvivf8bit, "CCTDuvIVF 8-bit", "Correlated Color Temperature 2000K‐9970K, Duv, Intensity, Vibrancy, Fade Rate (5 DMX channels)", "Tunable White Light applications with the ability to control correlated color temperature between 2000K‐9970K, tint, intensity, vibrancy and fade rate"));
			otherDmxProfiles.Add(await this.dialogServiceField.GetDmxProfileAsync(Oblania.Controller.Helpers.DmxFixtureTypes.cctduvivf16bit, "CCTDuvIVF 16-bit", "Correlated Color Temperature 2000K‐10000K, Duv, Intensity, Vibrancy, Fade Rate (10 DMX channels)", "Tunable White Light applications with the ability to control correlated color temperature between 2000K‐10000K, tint, intensity, vibrancy and fade rate with more granular tunability"));
			otherDmxProfiles.Add(await this.dialogServiceField.GetDmxProfileAsync(Oblania.Controller.Helpers.DmxFixtureTypes.cctiv8bit, "CCTIV 8-bit", "Correlated Color Temperature 2000K-9970K, Intensity, Vibrancy, Coarse Control (3 DMX channels)", "Tunable White Light applications with the ability to control correlated color temperature between 2000K-9970K, intensity and vibrancy"));
			otherDmxProfiles.Add(await this.dialogServiceField.GetDmxProfileAsync(Oblania.Controller.Helpers.DmxFixtureTypes.cctiv16bit, "CCTIV 16-bit", "Correlated Color Temperature 2000K-10000K, Intensity, Vibrancy, Fine Control (6 DMX channels)", "Tunable White Light applications with the ability to control correlated color temperature between 2000K-10000K, intensity and vibrancy with more granular tunability"));
			otherDmxProfiles.Add(await this.dialogServiceField.GetDmxProfileAsync(Oblania.Controller.Helpers.DmxFixtureTypes.cctivf8bit, "CCTIVF 8-bit", "Correlated Color Temperature 2000K-9970K, Intensity, Vibrancy, Fade Rate, Coarse Control (4 DMX channels)", "Tunable White Light applications with the ability to control correlated color temperature between 2000K-9970K, intensity, vibrancy and fade rate"));
			otherDmxProfiles.Add(await this.dialogServiceField.GetDmxProfileAsync(Oblania.Controller.Helpers.DmxFixtureTypes.cctivf16bit, "CCTIVF 16-bit", "Correlated Color Temperature 2000K-10000K, Intensity, Vibrancy, Fade Rate, Fine Control (8 DMX channels)", "Tunable White Light applications with the ability to control correlated color temperature between 2000K-10000K, intensity, vibrancy and fade rate with more granular tunability"));
			otherDmxProfiles.Add(await this.dialogServiceField.GetDmxProfileAsync(Oblania.Controller.Helpers.DmxFixtureTypes.cctv8bit, "CCTV 8-bit", "Correlated Color Temperature 2000K-9970K, Vibrancy, Coarse Control (2 DMX channels)", "Tunable White Light applications with the ability to control correlated color temperature between 2000K-9970K and vibrancy"));
			otherDmxProfiles.Add(await this.dialogServiceField.GetDmxProfileAsync(Oblania.Controller.Helpers.DmxFixtureTypes.cctv16bit, "CCTV 16-bit", "Correlated Color Temperature 2000K-10000K, Vibrancy, Fine Control (4 DMX channels)", "Tunable White Light applications with the ability to control correlated color temperature between 2000K‐10000 and vibrancy with more granular tunability"));
			otherDmxProfiles.Add(await this.dialogServiceField.GetDmxProfileAsync(Oblania.Controller.Helpers.DmxFixtureTypes.cctvf8bit, "CCTVF 8-bit", "Correlated Color Temperature 2000K-9970K, Vibrancy, Fade Rate, Coarse Control (3 DMX channels)", "Tunable White Light applications with the ability to control correlated color temperature between 2000K-9970K, vibrancy and fade rate"));
			otherDmxProfiles.Add(await this.dialogServiceField.GetDmxProfileAsync(Oblania.Controller.Helpers.DmxFixtureTypes.cctvf16bit, "CCTVF 16-bit", "Correlated Color Temperature 2000K-10000K, Vibrancy, Fade Rate, Fine Control (6 DMX channels)", "Tunable White Light applications with the ability to control correlated color temperature between 2000K-10000K, vibrancy and fade rate with more granular tunability"));
			otherDmxProfiles.Add(await this.dialogServiceField.GetDmxProfileAsync(Oblania.Controller.Helpers.DmxFixtureTypes.iv8bit, "IV 8-bit", "Intensity, Vibrancy, Coarse Control (2 DMX channels)", "Applications where the published color settings are preferred with the ability to control intensity and vibrancy"));
			otherDmxProfiles.Add(await this.dialogServiceField.GetDmxProfileAsync(Oblania.Controller.Helpers.DmxFixtureTypes.iv16bit, "IV 16-bit", "Intensity, Vibrancy, Fine Control (4 DMX channels)", "Applications where the published color settings are preferred with the ability to control intensity and vibrancy with more granular tunability"));
			otherDmxProfiles.Add(await this.dialogServiceField.GetDmxProfileAsync(Oblania.Controller.Helpers.DmxFixtureTypes.ivf8bit, "IVF 8-bit", "Intensity, Vibrancy, Fade Rate, Coarse Control (3 DMX channels)", "Applications where the published color settings are preferred with the ability to control intensity, vibrancy and fade rate"));
			otherDmxProfiles.Add(await this.dialogServiceField.GetDmxProfileAsync(Oblania.Controller.Helpers.DmxFixtureTypes.ivf16bit, "IVF 16-bit", "Intensity, Vibrancy, Fade Rate, Fine Control (6 DMX channels)", "Applications where the published color settings are preferred with the ability to control intensity, vibrancy and fade rate with more granular tunability"));
			otherDmxProfiles.Add(await this.dialogServiceField.GetDmxProfileAsync(Oblania.Controller.Helpers.DmxFixtureTypes.v8bit, "V 8-bit", "Vibrancy, Coarse Control (1 DMX channel)", "Applications where the published color settings are preferred with the ability to control vibrancy"));
			otherDmxProfiles.Add(await this.dialogServiceField.GetDmxProfileAsync(Oblania.Controller.Helpers.DmxFixtureTypes.v16bit, "V 16-bit", "Vibrancy, Fine Control (2 DMX channels)", "Applications where the published color settings are preferred with the ability to control vibrancy with more granular tunability"));
			otherDmxProfiles.Add(await this.dialogServiceField.GetDmxProfileAsync(Oblania.Controller.Helpers.DmxFixtureTypes.vf8bit, "VF 8-bit", "Vibrancy, Fade Rate, Coarse Control (2 DMX channels)", "Applications where the published color settings are preferred with the ability to control vibrancy and fade rate"));
			otherDmxProfiles.Add(await this.dialogServiceField.GetDmxProfileAsync(Oblania.Controller.Helpers.DmxFixtureTypes.vf16bit, "VF 16-bit", "Vibrancy, Fade Rate, Fine Control (4 DMX channels)", "Applications where the published color settings are preferred with the ability to control vibrancy and fade rate with more granular tunability"));
			// The master-intensity profiles close the list, so they are the last entries of the
			// whole catalogue.
			otherDmxProfiles.Add(await this.dialogServiceField.GetDmxProfileAsync(Oblania.Controller.Helpers.DmxFixtureTypes.masterI8bit, "Master I 8-bit", "Master Intensity, Coarse Control (1 DMX channel)", "Applications where the published color settings are preferred with the ability to control master intensity"));
			otherDmxProfiles.Add(await this.dialogServiceField.GetDmxProfileAsync(Oblania.Controller.Helpers.DmxFixtureTypes.masterI16bit, "Master I 16-bit", "Master Intensity, Fine Control (2 DMX channels)", "Applications where the published color settings are preferred with the ability to control master intensity with more granular tunability"));
			otherDmxProfiles.Add(await this.dialogServiceField.GetDmxProfileAsync(Oblania.Controller.Helpers.DmxFixtureTypes.masterIf8bit, "Master IF 8-bit", "Master Intensity, Fade Rate, Coarse Control (2 DMX channels)", "Applications where the published color settings are preferred with the ability to control master intensity and fade rate"));
			otherDmxProfiles.Add(await this.dialogServiceField.GetDmxProfileAsync(Oblania.Controller.Helpers.DmxFixtureTypes.masterIf16bit, "Master IF 16-bit", "Master Intensity, Fade Rate, Fine Control (4 DMX channels)", "Applications where the published color settings are preferred with the ability to control master intensity and fade rate with more granular tunability"));
			return otherDmxProfiles;
		}

		/// <summary>
		/// Runs the erase flow: it builds a confirmation, hands it to whatever displays messages,
		/// waits for the answer, erases only on confirmation and then sends a flag message in
		/// either case.
		/// </summary>
		async void EraseAllDMXTriggers()
		{
			// Passes Cancel as the cancel text and Delete as the confirm text, and passes false
			// for the destructive flag.
			Oblania.MockUp.Common.DestructiveConfirmationViewModel confirmViewModel = await this.dialogServiceField.GetUserConfirmation("Are you sure?", "Are you sure you want to remove all DMX input settings on this satellite?", "Cancel", "Delete", false);
			// The confirmation is sent before ConfirmAsync is awaited, so the receiver of the
			// message has the view model before the wait begins.
			this.messengerField.Send<MessageDefinitions.ViewModelMessage>(new MessageDefinitions.ViewModelMessage
			{
				ViewModel = confirmViewModel
			});
			ConfirmationResult confirmationResult = await confirmViewModel.ConfirmAsync();
			// Only the Confirmed result erases, and any other result leaves the satellite's
			// settings untouched.
			if (confirmationResult == ConfirmationResult.Confirmed)
			{
				// The erase is done by the shared satellite-control view model. This class does
				// not rebuild ContentTargets afterwards, so a fresh view of the groups needs
				// another LoadContentTargetsAsync.
				this.controlSatellitesViewModelField.EraseButtons();
			}

			// Sent after the answer whatever it was, so listeners get the flag for both the
			// confirmed and the cancelled path.
			this.messengerField.Send<MessageDefinitions.FlagMessage>(new MessageDefinitions.FlagMessage());
		}
	}
}
#pragma warning restore 1591, 108, 472, 162

/// <summary>The DMX input setup's profiles and its confirmation, as the factory makes them.</summary>
public partial interface IDialogService2
{
    /// <summary>
    /// The factory member behind GetDmxProfileAsync, which receives the four arguments exactly as
    /// the extension method got them.
    /// </summary>
    Task<Oblania.MockUp.Modules.SatelliteControl.DmxInput.DmxProfileViewModel> CreateDmxProfileAsync(Oblania.Controller.Helpers.DmxFixtureTypes fixtureType, string profileName, string profileManufacturer, string profileModel);
}

/// <summary>The DMX input setup's makers, each a call of the factory's.</summary>
public static class SetupDmxInputFactoryNames
{
    /// <summary>
    /// Forwards all four arguments unchanged and in the same order and returns the factory's task
    /// as it is, without awaiting it. An exception thrown synchronously by the factory therefore
    /// surfaces at the call site rather than inside a task.
    /// </summary>
    public static Task<Oblania.MockUp.Modules.SatelliteControl.DmxInput.DmxProfileViewModel> GetDmxProfileAsync(this IDialogService2 factory, Oblania.Controller.Helpers.DmxFixtureTypes fixtureType, string profileName, string profileManufacturer, string profileModel)
        => factory.CreateDmxProfileAsync(fixtureType, profileName, profileManufacturer, profileModel);

    /// <summary>The destructive confirmation, its cancel button named first.</summary>
    public static Task<Oblania.MockUp.Common.DestructiveConfirmationViewModel> GetUserConfirmation(this IDialogService2 factory, string title, string message, string cancelText, string confirmText, bool isDestructive)
        => factory.CreateDestructiveConfirmationAsync(title, message, cancelText, confirmText, isDestructive);
}
