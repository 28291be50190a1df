/*
 * Builds the view models for the time trigger, scene builder, location, organization tree and
 * control screens. Every method constructs one instance and prepares it before returning it, so a
 * caller never gets one that hasn't been prepared. Some are prepared by a direct call (Load,
 * InitializeOkCommandAsync, RunSceneBuilderAsync or RefreshAsync). The rest are handed to
 * ExecuteAsync, and whatever that yields is returned. Most constructors receive the shared
 * messenger, and many receive this factory itself so the new view model can ask it for nested
 * screens.
 */
using System.Collections.Generic;
using Oblania.MockUp.Modules.Publish;
using Oblania.MockUp.Modules.ZigbeePrompt;
using Oblania.MockUp.Modules.LightContentControl;
using Oblania.MockUp.Modules.KeypadControl;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data.Entities;
using Oblania.Data.Services;
using Oblania.MockUp.Modules.Common;
using Oblania.MockUp.Modules.InstallationDetail;
using Oblania.MockUp.Modules.LampControl;
using Oblania.MockUp.Modules.MasterGroupControl;
using Oblania.MockUp.Modules.Organization;
using Oblania.MockUp.Modules.SatelliteControl;
using Oblania.MockUp.Modules.SatelliteControl.AnalogIO;
using Oblania.MockUp.Modules.SceneBuilderControl;
using Oblania.MockUp.Modules.TimeTriggers;
using Oblania.MockUp.UI;
using Oblania.Utils;
using System;
using System.Threading.Tasks;

public partial class ViewModelFactory : IDialogService2
{
    #region Time Trigger ViewModels

    /// <summary>
    /// Load is awaited before the instance is returned, so its data is read by the time the caller
    /// binds to it. The factory's own persistenceService field is passed along with the caller's
    /// commands and app context.
    /// </summary>
    public async Task<TimeTriggerAssignmentsViewModel> CreateTimeTriggerAssignmentsAsync(Location location, ControlContext controlContext, ControlViewModel controlViewModel, IInstallationDetailCommands installationDetailCommands, AppContext appContext)
    {
        TimeTriggerAssignmentsViewModel timeTriggerAssignmentsViewModel = new TimeTriggerAssignmentsViewModel(messenger, this, location, controlContext, controlViewModel, installationDetailCommands, appContext, persistenceService);
        await timeTriggerAssignmentsViewModel.Load();
        return timeTriggerAssignmentsViewModel;
    }

    /// <summary>
    /// Follows the same construct-then-Load order, but this view model gets neither an app context
    /// nor the persistence service.
    /// </summary>
    public async Task<TimeTriggerImportExportViewModel> CreateTimeTriggerImportExportAsync(Location location, ControlContext context, ControlViewModel controlViewModel)
    {
        TimeTriggerImportExportViewModel timeTriggerImportExportViewModel = new TimeTriggerImportExportViewModel(messenger, this, location, context, controlViewModel);
        await timeTriggerImportExportViewModel.Load();
        return timeTriggerImportExportViewModel;
    }

    #endregion Time Trigger ViewModels
    #region Color Director ViewModels

    #endregion
    #region Scene Builder Control ViewModels

    /// <summary>
    /// This screen isn't prepared by a call of its own. It goes through ExecuteAsync, and the
    /// awaited result of that call is what comes back to the caller.
    /// </summary>
    public async Task<SceneBuilderControlViewModel> CreateSceneBuilderControlAsync(Location location, AppContext appContext, ControlContext context, InstallationDetailModuleViewModel installationDetail)
    {
        var sceneBuilderControlViewModel = new SceneBuilderControlViewModel(messenger, this, location, appContext, context, persistenceService, installationDetail);
        return await ExecuteAsync(sceneBuilderControlViewModel);
    }

    #endregion

    #region Time Trigger ViewModels

    /// <summary>
    /// The second parameter is an EmptyViewModel and is passed on unchanged. Unlike its neighbours,
    /// this constructor is not given the factory.
    /// </summary>
    public async Task<TimeTriggerOptionsViewModel> CreateTimeTriggerOptionsAsync(TimeTriggerEntry entry, EmptyViewModel AssignmentViewModel)
    {
        TimeTriggerOptionsViewModel timeTriggerOptionsViewModel = new TimeTriggerOptionsViewModel(entry, AssignmentViewModel, messenger);
        // The dialog's preparation before it first shows is its OK command (it has no InitializeAsync to Load).
        await timeTriggerOptionsViewModel.InitializeOkCommandAsync();
        return timeTriggerOptionsViewModel;
    }
    #endregion

    #region Analog I/O ViewModels

    #endregion

    #region Time Trigger ViewModels

    /// <summary>
    /// The astronomical, loops and manual assignment screens take the same four inputs. Each is
    /// bound to one existing TimeTrigger and receives this factory for nested dialogs.
    /// Their preparation is the base's RunSceneBuilderAsync: the trigger's scene
    /// editor, which the page shows, saves and releases for the selected assignment.
    /// </summary>
    public async Task<AstronomicalAssignmentViewModel> CreateAstronomicalAssignmentAsync(Location location, ControlContext selection, KeypadButtonContext options, TimeTrigger timeTrigger)
    {
        var astronomicalAssignmentViewModel = new AstronomicalAssignmentViewModel(messenger, this, location, selection, options, timeTrigger);
        await astronomicalAssignmentViewModel.RunSceneBuilderAsync();
        return astronomicalAssignmentViewModel;
    }

    /// <summary>
    /// Repeats the astronomical sequence for the loops assignment, with the same four inputs in the
    /// same order.
    /// </summary>
    public async Task<LoopsAssignmentViewModel> CreateLoopsAssignmentAsync(Location location, ControlContext selection, KeypadButtonContext options, TimeTrigger timeTrigger)
    {
        var loopsAssignmentViewModel = new LoopsAssignmentViewModel(messenger, this, location, selection, options, timeTrigger);
        await loopsAssignmentViewModel.RunSceneBuilderAsync();
        return loopsAssignmentViewModel;
    }

    /// <summary>
    /// The KeypadButtonContext argument is named assignmentContext here, but it fills the same
    /// constructor position as options does in the two methods above.
    /// </summary>
    public async Task<ManualAssignmentViewModel> CreateManualAssignmentAsync(Location location, ControlContext selection, KeypadButtonContext assignmentContext, TimeTrigger timeTrigger)
    {
        var manualAssignmentViewModel = new ManualAssignmentViewModel(messenger, this, location, selection, assignmentContext, timeTrigger);
        await manualAssignmentViewModel.RunSceneBuilderAsync();
        return manualAssignmentViewModel;
    }
    #endregion
    #region Location ViewModels

    /// <summary>
    /// The location item gets the messenger, this factory and the app context. Load runs before the
    /// instance reaches the caller.
    /// </summary>
    public async Task<LocationViewModel> CreateLocationItemAsync(AppContext appContext, Location location)
    {
        var locationViewModel = new LocationViewModel(messenger, this, appContext, location);
        await locationViewModel.Load();

        return locationViewModel;
    }
    #endregion
    #region Organization ViewModels

    public async Task<FilterableTreeItem> CreateFilterableTreeItemAsync(FilterableTreeItem item)
    {
        // A new tree item is built from the one passed in rather than returning the argument
        // itself. The second constructor argument is always false, and RefreshAsync completes
        // before the new item is handed back.
        var filterableTreeItem = new FilterableTreeItem(item, false);
        await filterableTreeItem.RefreshAsync();

        return filterableTreeItem;
    }

    public async Task<TypeTreeItem> CreateTypeTreeItemAsync(string name, FilterableTreeItem parent)
    {
        // The name and parent go straight into the constructor without checks here, and the new
        // node is refreshed before it is returned.
        var typeTreeItem = new TypeTreeItem(name, parent);
        await typeTreeItem.RefreshAsync();

        return typeTreeItem;
    }

    #endregion

    #region Lamp, keypad, satellite, scene, time trigger and light content screens

    public async Task<NaturalShowWizardViewModel> CreateNaturalShowWizardAsync(ControlContext workingType, Location location)
    {
        // The wizard sends its requests on the messenger it is given.
        return await ExecuteAsync(new NaturalShowWizardViewModel(this, messenger, persistenceService, workingType, location));
    }

    /// <summary>
    /// The colour tools mode and the control context are forwarded unchanged, together with the
    /// messenger and this factory.
    /// </summary>
    public async Task<CategoryDetailViewModel> CreateCategoryDetailAsync(LightContentCategory category, ControlContext des, ColorDirectorViewModel.ColorDirectorModes colorToolsMode)
    {
        return (await ExecuteAsync(new CategoryDetailViewModel(messenger, this, category, des, colorToolsMode)));
    }

    /// <summary>
    /// Only this factory and the context are given, with no messenger, and readiness is left to
    /// ExecuteAsync.
    /// </summary>
    public async Task<CategoryOverviewViewModel> CreateCategoryOverviewAsync(ControlContext des)
    {
        return (await ExecuteAsync(new CategoryOverviewViewModel(this, des)));
    }

    /// <summary>
    /// Wraps the satellite entity alone, with no messenger or factory, so everything this view
    /// model knows comes from that entity.
    /// </summary>
    public async Task<SatelliteViewModel> CreateSatelliteAsync(Satellite satellite)
    {
        return await ExecuteAsync(new SatelliteViewModel(satellite));
    }

    /// <summary>
    /// Same shape as the satellite method: the keypad is the constructor's only input.
    /// </summary>
    public async Task<KeypadViewModel> CreateKeypadAsync(Keypad keypad)
    {
        return await ExecuteAsync(new KeypadViewModel(keypad));
    }

    public async Task<TimeTriggerEntryViewModel> CreateTimeTriggerEntryAsync(TimeTriggerEntry timeTrigger)
    {
        // Again takes a single entity. Note that the parameter named timeTrigger is a
        // TimeTriggerEntry, not a TimeTrigger.
        return await ExecuteAsync(new TimeTriggerEntryViewModel(timeTrigger));
    }

    /// <summary>The control screen (the installation detail's GoToLampControl); loading it makes its modules.</summary>
    public async Task<ControlViewModel> CreateControlViewModelAsync(Location location, AppContext appContext, ControlContext controlContext, InstallationDetailModuleViewModel installationDetail)
    {
        return await ExecuteAsync(new ControlViewModel(messenger, this, location, appContext, controlContext, installationDetail, persistenceService));
    }

    /// <summary>
    /// Takes the same inputs as the control screen above, but this constructor expects
    /// persistenceService before installationDetail.
    /// </summary>
    public async Task<ControlLampsViewModel> CreateLampControlViewModel(Location location, AppContext appContext, ControlContext controlContext, InstallationDetailModuleViewModel installationDetail)
    {
        return await ExecuteAsync(new ControlLampsViewModel(messenger, this, location, appContext, controlContext, persistenceService, installationDetail));
    }

    /// <summary>
    /// The keypads and satellites screens take identical inputs in an identical order. Only the
    /// view model type differs.
    /// </summary>
    public async Task<ControlKeypadsViewModel> CreateKeypadsViewModel(Location location, ControlContext controlContext, InstallationDetailModuleViewModel installationDetail, AppContext appContext)
    {
        return await ExecuteAsync(new ControlKeypadsViewModel(messenger, this, location, controlContext, installationDetail, appContext, persistenceService));
    }

    public async Task<ControlSatellitesViewModel> CreateSatellitesViewModel(Location location, ControlContext controlContext, InstallationDetailModuleViewModel installationDetail, AppContext appContext)
    {
        return await ExecuteAsync(new ControlSatellitesViewModel(messenger, this, location, controlContext, installationDetail, appContext, persistenceService));
    }

    /// <summary>
    /// The persistenceService parameter shadows the class member of the same name. The caller's
    /// instance is the one passed on here, not the one the other methods in this file use.
    /// </summary>
    public async Task<TimeTriggerViewModel> CreateTimeTriggerModuleViewModel(Location location, ControlContext controlContext, ControlViewModel controlViewModel, InstallationDetailModuleViewModel installationDetail, AppContext appContext, IPersistenceService persistenceService)
    {
        return await ExecuteAsync(new TimeTriggerViewModel(messenger, this, location, controlContext, controlViewModel, installationDetail, appContext, persistenceService));
    }
    #endregion
}
