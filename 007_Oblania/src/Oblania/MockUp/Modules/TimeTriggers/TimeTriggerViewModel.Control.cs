using System;
using System.Threading.Tasks;
using Oblania.Data.Entities;
using Oblania.MockUp.Common;
using Oblania.MockUp.Modules.Common;
using Oblania.MockUp.Modules.LampControl;
using Oblania.MockUp.Modules.TimeTriggers;

namespace Oblania.MockUp.Modules.TimeTriggers
{
    /// <summary>What the time trigger screen keeps to hand on to its assignment and import/export pages.</summary>
    public partial class TimeTriggerViewModel
    {
        /// <summary>The control screen the pages go back to.</summary>
        private readonly ControlViewModel mControllerViewModel;

        /// <summary>The installation's connection the assignment page publishes through.</summary>
        private readonly AppContext mSlotServiceProxy;
    }
}

/// <summary>The time trigger screen's pages, as the factory makes them.</summary>
public partial interface IDialogService2
{
    Task<TimeTriggerSetupViewModel> CreateTimeTriggerSetupAsync(Location location);

    Task<Oblania.MockUp.Modules.TimeTriggers.TimeTriggerAssignmentsViewModel> CreateTimeTriggerAssignmentsAsync(Location location, ControlContext controlContext, ControlViewModel controlViewModel, IInstallationDetailCommands installationDetailCommands, AppContext appContext);

    Task<TimeTriggerSettingsViewModel> CreateTimeTriggerSettingsAsync(Location location, ControlContext context);

    Task<Oblania.MockUp.Modules.TimeTriggers.TimeTriggerImportExportViewModel> CreateTimeTriggerImportExportAsync(Location location, ControlContext context, ControlViewModel controlViewModel);

    Task<TimeTriggerImportViewModel> CreateTimeTriggerImportAsync(Location location, Action onImported);

    Task<NaturalShowWizardViewModel> CreateNaturalShowWizardAsync(ControlContext workingType, Location location);

    Task<TimeTriggerEntryTreeItem> GetTimeTriggerEntryTreeItemAsync(TimeTriggerEntry entry, FilterableTreeItem parent);
}

/// <summary>The time trigger screen's makers, each a call of the factory's.</summary>
public static class TimeTriggerScreenFactoryNames
{
    public static Task<TimeTriggerSetupViewModel> GetTimeTriggerSetupViewModel(this IDialogService2 factory, Location location)
        => factory.CreateTimeTriggerSetupAsync(location);

    public static Task<Oblania.MockUp.Modules.TimeTriggers.TimeTriggerAssignmentsViewModel> GetTimeTriggerAssignmentsViewModel(this IDialogService2 factory, Location location, ControlContext controlContext, ControlViewModel controlViewModel, IInstallationDetailCommands installationDetailCommands, AppContext appContext)
        => factory.CreateTimeTriggerAssignmentsAsync(location, controlContext, controlViewModel, installationDetailCommands, appContext);

    public static Task<TimeTriggerSettingsViewModel> GetTimeTriggerSettingsViewModel(this IDialogService2 factory, Location location, ControlContext context)
        => factory.CreateTimeTriggerSettingsAsync(location, context);

    public static Task<Oblania.MockUp.Modules.TimeTriggers.TimeTriggerImportExportViewModel> GetTimeTriggerImportExportViewModel(this IDialogService2 factory, Location location, ControlContext context, ControlViewModel controlViewModel)
        => factory.CreateTimeTriggerImportExportAsync(location, context, controlViewModel);

    /// <summary>The show list (an empty filterable tree).</summary>
    public static Task<FilterableTreeViewModel> GetTimeTriggerListViewModel(this IDialogService2 factory) => factory.CreateFilterableTreeViewAsync();

    public static Task<TimeTriggerImportViewModel> GetImportShowViewModel(this IDialogService2 factory, Location location, Action onImported)
        => factory.CreateTimeTriggerImportAsync(location, onImported);

    public static Task<NaturalShowWizardViewModel> GetNaturalShowWizardViewModel(this IDialogService2 factory, ControlContext context, Location location)
        => factory.CreateNaturalShowWizardAsync(context, location);

    public static Task<TimeTriggerEntryTreeItem> GetTimeTriggerEntryTreeItem(this IDialogService2 factory, TimeTriggerEntry entry, FilterableTreeItem parent)
        => factory.GetTimeTriggerEntryTreeItemAsync(entry, parent);

    public static Task<GeneralErrorViewModel> GetGeneralErrorScreen(this IDialogService2 factory, string title, string line1, string line2)
        => factory.CreateGeneralErrorAsync(title, line1, line2);

    /// <summary>The destructive confirmation, its cancel button named first.</summary>
    public static Task<DestructiveConfirmationViewModel> GetConfirmationViewModel(this IDialogService2 factory, string title, string message, string cancelText, string confirmText, bool isDestructive)
        => factory.CreateDestructiveConfirmationAsync(title, message, cancelText, confirmText, isDestructive);
}
