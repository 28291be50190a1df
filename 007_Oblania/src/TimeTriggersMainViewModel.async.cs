/*
 * Builds the dialog view models for lamp groups, discovery ranges, color-director scenes,
 * wired-hub provisioning, analog IO triggers and time-trigger assignments. Each private async
 * factory method constructs one view model from its arguments and the factory's own fields, then
 * awaits ExecuteAsync on that instance and returns the awaited result. Shared factory state such
 * as messenger, persistenceService and ParentScaffolding is read, not changed. Callers receive the
 * view model only after ExecuteAsync completes.
 */
using System.Threading.Tasks;
using Oblania.Data.Entities;
using Oblania.MockUp.Modules.Common;
using Oblania.MockUp.Modules.LampControl;
using Oblania.MockUp.Modules.Organization;
using Oblania.MockUp.Modules.SatelliteControl.AnalogIO;
using Oblania.MockUp.Modules.TimeTriggers;
using GalaSoft.MvvmLight.Messaging;

/// <summary>
/// The asynchronous versions of methods that depend on asynchronous view models.
/// </summary>
public partial class ViewModelFactory : IDialogService2 {
	#region Async Methodss...



	/**
	 * Create a Light Chooser for Master Group
	 */
	private async Task<N4SelectorViewModel> CreateMasterGroupN4ChooserAsync(Location location, bool multiSelect, DiscoveryRange allowableOptions) {
		// The factory's messenger field is passed, so every chooser built here is wired to the
		// same messenger as the rest of the factory.
		return await ExecuteAsync(
			new N4SelectorViewModel(location, messenger, multiSelect, allowableOptions));
	}



	/**
	 * Create a device range selector
	 */
	private async Task<DiscoveryRangeSelectorViewModel> CreateDeviceRangeChooserAsync(DiscoveryRange allowableOptions) {
		return await ExecuteAsync(
			new DiscoveryRangeSelectorViewModel(messenger, allowableOptions));
	}



	/**
	 * Create a scene editor for a color director
	 */
	private async Task<SceneEditorViewModel2> CreateColorDirectorAsync(
		IMessenger messenger, IDialogService2 parent, ControlContext selection, uint entityId, Location selectedLocation, ColorDirectorViewModel colorDirector, Group selectedGroup, MasterGroup selectedMasterGroup) {

		// The messenger and parent parameters go to the editor instead of the factory's messenger
		// field and this, because the messenger parameter shadows the field. The trailing false is
		// fixed for every editor created here.
		return await ExecuteAsync(
			new SceneEditorViewModel2(messenger, parent, selection, entityId, selectedLocation, colorDirector, selectedGroup, selectedMasterGroup, false));
	}
	

	/**
	 * Create the Provisioning Display
	 */
	private async Task<WiredHubProvisioningViewModel> CreateWiredHubProvisioningDisplayAsync() {
		// Provisioning receives this as its dialog service, plus the factory's persistenceService
		// and ParentScaffolding, so it shares the factory's storage and hosting.
		return await ExecuteAsync(
			new WiredHubProvisioningViewModel(this, persistenceService, messenger, ParentScaffolding));
	}
	
	
	
	/**
	 * Create the Filterable Tree View
	 */
	private async Task<FilterableTreeViewModel> CreateFilterableTreeViewAsync() {
		// No arguments and no factory state are used.
		return await ExecuteAsync(
			new FilterableTreeViewModel());
	}



	/**
	 * Create a Trigger Filter Selector
	 */
	private async Task<AnalogIoTriggerSelectorViewModel> CreateAnalogTriggerFilterSelectorAsync(
		GalaSoft.MvvmLight.Messaging.IMessenger messenger, Satellite satellite, int encoderIndex, string typeName, ControlContext selection, IDialogService2 parent, KeypadButtonContext options) {

		// The explicitly qualified messenger parameter shadows the factory field, so the caller
		// chooses which messenger the selector uses.
		return await ExecuteAsync(
			new AnalogIoTriggerSelectorViewModel(messenger, satellite, encoderIndex, typeName, selection, parent, options));
	}



	/**
	 * Create an Astronomical Assignment
	 */
	private async Task<AstronomicalAssignmentViewModel> CreateAstronomicalAssignmentAsync(Location selectedLocation, ControlContext selection, KeypadButtonContext options, TimeTrigger trigger) {
		// The trigger is handed through unchanged, and this becomes the view model's dialog
		// service.
		return await ExecuteAsync(
			new AstronomicalAssignmentViewModel(messenger, this, selectedLocation, selection, options, trigger));
	}



	/**
	 * Create a Loops Assignment
	 */
	private async Task<LoopsAssignmentViewModel> CreateLoopsAssignmentAsync(Location selectedLocation, ControlContext selection, KeypadButtonContext options, TimeTrigger trigger) {
		return await ExecuteAsync(
			new LoopsAssignmentViewModel(messenger, this, selectedLocation, selection, options, trigger));
	}
	
	

	/**
	 * Create a Manual Assignment
	 */
	private async Task<ManualAssignmentViewModel> CreateManualAssignmentAsync(Location selectedLocation, ControlContext selection, KeypadButtonContext assignmentContext, TimeTrigger trigger) {
		return await ExecuteAsync(
			new ManualAssignmentViewModel(messenger, this, selectedLocation, selection, assignmentContext, trigger));
	}
	
	

	/**
	 * Create a TimeTriggerOptionsSelector
	 */
	private async Task<TimeTriggerOptionsViewModel> CreateTimeTriggerOptionsSelectorAsync(TimeTriggerEntry timeTriggerEntry, EmptyViewModel masterAssignmentViewModel) {
		// The EmptyViewModel instance is passed in the master-assignment position, while the
		// factory field supplies the messenger.
		return await ExecuteAsync(
			new TimeTriggerOptionsViewModel(timeTriggerEntry, masterAssignmentViewModel, messenger));
	}
	

	#endregion
}
