/*
 * Creates time-trigger view models and tree items for the dialog service. Both tree-item methods
 * build the item and await its RefreshAsync before returning, so callers never receive an
 * unrefreshed item.
 */
using System.Threading.Tasks;
using Oblania.Data.Entities;
using Oblania.MockUp.Modules.Common;
using Oblania.MockUp.Modules.TimeTriggers;

public partial class ViewModelFactory : IDialogService2
{
    public async Task<ManualAssignmentViewModel> GetManualAssignmentViewModelAsync(Location location, ControlContext selection, KeypadButtonContext assignmentContext, TimeTrigger timeTrigger)
    {
        // The view model receives this factory's messenger and the factory itself, and is returned
        // only after ExecuteAsync completes.
        return await ExecuteAsync(new ManualAssignmentViewModel(messenger, this, location, selection, assignmentContext, timeTrigger));
    }

    public async Task<FilterableTreeItem> GetFilterableTreeItemAsync(FilterableTreeItem item)
    {
        // A tree item is refreshed before it is handed out, as the core's tree makers do.
        var treeItem = new FilterableTreeItem(item, false);
        await treeItem.RefreshAsync();
        return treeItem;
    }

    public async Task<TimeTriggerEntryTreeItem> GetTimeTriggerEntryTreeItemAsync(TimeTriggerEntry entry, FilterableTreeItem parent)
    {
        // The new entry item is attached under the given parent tree item.
        var treeItem = new TimeTriggerEntryTreeItem(entry, parent);
        await treeItem.RefreshAsync();
        return treeItem;
    }
}
