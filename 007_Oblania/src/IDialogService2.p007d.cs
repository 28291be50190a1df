using System.Threading.Tasks;
using Oblania.Data.Entities;
using Oblania.MockUp.Modules.Common;

/// <summary>
/// The publish screen's retry list: a failed device's row (the screen puts it in the list itself).
/// </summary>
public partial interface IDialogService2
{
    Task<PublishRetryTreeItem> CreateRetryTreeItemAsync(Device device, AppContext appContext, FilterableTreeItem parent);
}

/// <summary>
/// The publish screen's names for the tree calls it makes.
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
