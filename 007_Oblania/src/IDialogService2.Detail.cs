using System.Threading.Tasks;
using Oblania.Data.Entities;
using Oblania.MockUp.Common;
using Oblania.MockUp.Modules.Common;

/// <summary>
/// The publish screen's retry list: a failed device's row (the screen puts it in the list itself).
/// </summary>
public partial interface IDialogService2
{
    Task<PublishRetryTreeItem> CreateRetryTreeItemAsync(Device device, AppContext appContext, FilterableTreeItem parent);
}

/// <summary>
/// The publish screen's tree calls: its retry list, and a finished retry row put into it.
/// </summary>
public static class PublishTreeNames
{
    /// <summary>The retry list is the factory's filterable tree.</summary>
    public static Task<FilterableTreeViewModel> LoadInstallationDevicesAndGroups(this IDialogService2 factory)
    {
        return factory.CreateFilterableTreeViewAsync();
    }

    /// <summary>
    /// A retry row's work is done: it goes into the list, in place of the device's earlier row (which the publish
    /// screen's RetryDevice drops just before).
    /// </summary>
    public static void RemoveActiveAsyncOperation(this FilterableTreeViewModel tree, FilterableTreeItem item)
    {
        tree.AddNode(item);
    }
}

/// <summary>
/// The detail and location screens' makers: the publish screen and an error with an action (the factory's) ...
/// </summary>
public partial interface IDialogService2
{
    Task<Oblania.MockUp.Modules.Publish.PublishViewModel> CreatePublishViewModelAsync(Location location, AppContext appContext, Oblania.Data.Services.IPersistenceService persistenceService);

    Task<GeneralErrorViewModel> CreateGeneralErrorAsync(string title, string contextLine1, string contextLine2, System.Action action);

    /// <summary>The organization screen the detail screen's GoToOrganization opens.</summary>
    Task<Oblania.MockUp.Modules.Organization.OrganizationViewModel> CreateOrganizationAsync(Location location, AppContext appContext, Oblania.Data.Services.IPersistenceService persistenceService, IInstallationDetailCommands detailCommands);

    /// <summary>The device settings screen the detail screen's GoToDeviceSettings opens.</summary>
    Task<Oblania.MockUp.Modules.SettingsControl.DeviceSettingsViewModel> CreateDeviceSettingsAsync(Location location, IInstallationDetailCommands detailCommands, AppContext appContext);
}

/// <summary>
/// ... and the detail and location screens' common dialogs, each the factory's: an error, a success, an operation error whose
/// first button answers Acknowledged and second Confirmed, and the destructive confirmation (cancel named first).
/// </summary>
public static class DetailDialogNames
{
    public static Task<GeneralErrorViewModel> ShowErrorAsync(this IDialogService2 factory, string title, string line1, string line2)
    {
        return factory.CreateGeneralErrorAsync(title, line1, line2);
    }

    public static Task<GeneralErrorViewModel> ShowGeneralErrorAsync(this IDialogService2 factory, string title, string line1, string line2)
    {
        return factory.CreateGeneralErrorAsync(title, line1, line2);
    }

    public static Task<GeneralErrorViewModel> ShowGeneralError(this IDialogService2 factory, string title, string line1, string line2)
    {
        return factory.CreateGeneralErrorAsync(title, line1, line2);
    }

    public static Task<GeneralErrorViewModel> ShowErrorDialog(this IDialogService2 factory, string title, string line1, string line2)
    {
        return factory.CreateGeneralErrorAsync(title, line1, line2);
    }

    public static Task<GeneralErrorViewModel> NotifyGeneralError(this IDialogService2 factory, string title, string line1, string line2)
    {
        return factory.CreateGeneralErrorAsync(title, line1, line2);
    }

    public static Task<GeneralErrorViewModel> ShowErrorAsync(this IDialogService2 factory, string title, string line1, string line2, System.Action action)
    {
        return factory.CreateGeneralErrorAsync(title, line1, line2, action);
    }

    public static Task<GeneralSuccessViewModel> ShowSuccessAsync(this IDialogService2 factory, string title, string line1, string line2, System.Action action)
    {
        return factory.CreateGeneralSuccessAsync(title, line1, line2, action);
    }

    public static Task<GeneralSuccessViewModel> InformUserSuccessAsync(this IDialogService2 factory, string title, string line1, string line2, System.Action action)
    {
        return factory.CreateGeneralSuccessAsync(title, line1, line2, action);
    }

    public static Task<OperationErrorViewModel> ShowOperationErrorAsync(this IDialogService2 factory, string title, string line1, string line2, string first, string second)
    {
        return factory.CreateOperationErrorAsync(title, line1, line2, first, second);
    }

    public static Task<OperationErrorViewModel> ShowOperationErrorDialog(this IDialogService2 factory, string title, string line1, string line2, string first, string second)
    {
        return factory.CreateOperationErrorAsync(title, line1, line2, first, second);
    }

    public static Task<OperationErrorViewModel> CreateErrorDialogAsync(this IDialogService2 factory, string title, string line1, string line2, string first, string second)
    {
        return factory.CreateOperationErrorAsync(title, line1, line2, first, second);
    }

    public static Task<OperationErrorViewModel> InformUserErrorAsync(this IDialogService2 factory, string title, string line1, string line2, string first, string second)
    {
        return factory.CreateOperationErrorAsync(title, line1, line2, first, second);
    }

    public static Task<OperationErrorViewModel> OperationError(this IDialogService2 factory, string title, string line1, string line2, string first, string second)
    {
        return factory.CreateOperationErrorAsync(title, line1, line2, first, second);
    }

    public static Task<OperationErrorViewModel> NotifyOperationError(this IDialogService2 factory, string title, string reason, string detail, string okayTitle, string retryTitle)
    {
        return factory.CreateOperationErrorAsync(title, reason, detail, okayTitle, retryTitle);
    }

    public static Task<DestructiveConfirmationViewModel> ShowDestructiveConfirmationAsync(this IDialogService2 factory, string title, string message, string cancelText, string confirmText, bool isDestructive)
    {
        return factory.CreateDestructiveConfirmationAsync(title, message, cancelText, confirmText, isDestructive);
    }

    public static Task<DestructiveConfirmationViewModel> NotifyDestructiveConfirmation(this IDialogService2 factory, string title, string message, string cancelText, string confirmText, bool isDestructive)
    {
        return factory.CreateDestructiveConfirmationAsync(title, message, cancelText, confirmText, isDestructive);
    }
}

/// <summary>
/// The location screen's tree makers: the section rows and the satellite and distributed controller rows (the
/// factory's), and the tree, the section and the keypad row, each made by the factory.
/// </summary>
public partial interface IDialogService2
{
    Task<TypeTreeItem> GetTypeTreeItemAsync(string name, FilterableTreeItem parent);

    Task<SatelliteTreeItem> CreateSatelliteTreeItemAsync(Satellite satellite, AppContext appContext, FilterableTreeItem parent, bool registerForUpdates = true, ushort rebootDelay = 30);

    Task<DistributedControllerTreeItem> CreateDistributedControllerTreeItemAsync(DistributedController controller, AppContext appContext, FilterableTreeItem parent, bool registerForUpdates = true);
}

public static class LocationTreeNames
{
    public static Task<FilterableTreeViewModel> CreateTreeViewModelAsync(this IDialogService2 factory)
    {
        return factory.CreateFilterableTreeViewAsync();
    }

    /// <summary>A section row: the factory's GetTypeTreeItemAsync (ViewModelFactory.TreeItems, over TypeTreeItem's constructor).</summary>
    public static Task<TypeTreeItem> CreateTypeTreeItemAsync(this IDialogService2 factory, string name, FilterableTreeItem parent)
    {
        return factory.GetTypeTreeItemAsync(name, parent);
    }

    public static Task<KeypadTreeItem> CreateKeypadTreeItemAsync(this IDialogService2 factory, Keypad keypad, AppContext appContext, FilterableTreeItem parent, bool registerForUpdates, ushort rebootDelay)
    {
        return factory.BuildKeypadItemAsync(keypad, appContext, parent, registerForUpdates, rebootDelay);
    }
}
