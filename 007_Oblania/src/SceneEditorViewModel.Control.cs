using System.Linq;
using System.Threading.Tasks;
using Oblania.Data.Entities;
using Oblania.MockUp.Modules.Common;

/// <summary>The scene editor's connection, group and tree calls, each over the member its summary names.</summary>
public abstract partial class SceneEditorViewModel
{
    /// <summary>The open installation's connection the tree items read (SceneBuilderControl sets it).</summary>
    protected AppContext ApplicationContext;

    /// <summary>The connection the group and tag trees are built with (ApplicationContext).</summary>
    protected AppContext ContentContext
    {
        get { return ApplicationContext; }
    }

    /// <summary>The group whose current light content the editor shows after a toggle (CurrentGroup).</summary>
    protected Group LightContentProvider
    {
        get { return CurrentGroup; }
    }

    /// <summary>Rebuilds the tag list of the scene's states (InitializeTagTree).</summary>
    protected async void ResetSceneAsync()
    {
        await InitializeTagTree();
    }

    protected async void DeleteSceneState()
    {
        await DeleteSceneStateAsync();
    }

    protected bool CanDeleteSceneState()
    {
        return HasSelectedSceneState() && IsNotDeleting();
    }

    protected bool CanAddSceneState()
    {
        return HasScene();
    }

    protected void HandleSceneStateRequest(MessageDefinitions.SceneStateRequest request)
    {
        OnSceneStateRequest(request);
    }

    protected System.Collections.Generic.Dictionary<Group, Oblania.MockUp.UI.SceneStateWrapper> UpdateDictionaryWithSceneState(SceneStateTreeItem root)
    {
        return GetGroupSceneStates(root);
    }

    protected Task UpdateSceneStateContent(SceneState sceneState)
    {
        return ApplySceneStateToGroupsAsync(sceneState);
    }
}

/// <summary>The embedded scene editor's home tree members.</summary>
public partial class SceneEditorViewModel2
{
    /// <summary>The connection the home tree's items read (ApplicationContext).</summary>
    protected AppContext DataContext
    {
        get { return ApplicationContext; }
    }

    /// <summary>The group whose defaults the root scene state starts from (the target group).</summary>
    private Group SyncManager
    {
        get { return targetGroup; }
    }

    private async void BeginRefreshAsync()
    {
        await InitializeTree();
    }

    private async void LoadHomeTree()
    {
        await LoadHomeTreeAsync();
    }

    /// <summary>The item is a scene state row of a group in the selected master group.</summary>
    private bool IsInSelectedMasterGroup(FilterableTreeItem item)
    {
        var sceneStateItem = item as SceneStateTreeItem;
        return sceneStateItem != null && selectedMasterGroup != null && selectedMasterGroup.Groups.Contains(sceneStateItem.Group);
    }

    /// <summary>Applies the home tree's search text again to the node's children.</summary>
    private void RefreshTreeFilter(FilterableTreeItem node)
    {
        var searchText = homeTreeViewModel.SearchText;
        if (string.IsNullOrEmpty(searchText))
            return;
        foreach (FilterableTreeItem child in node.Children)
        {
            child.ApplyFilter(searchText);
        }
    }
}

public static class SceneStateTreeItemNames
{
    public static string GetGroupName(this SceneStateTreeItem item)
    {
        return item.Group.Name;
    }

    public static void SetIsSelected(this SceneStateTreeItem item, bool isSelected)
    {
        item.IsSelected = isSelected;
    }
}
