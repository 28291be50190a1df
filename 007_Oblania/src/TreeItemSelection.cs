using Oblania.Data.Entities;
using Oblania.MockUp.Modules.Common;

/// <summary>
/// Holds a tree item together with its parent group and the selected group.
/// </summary>
internal class TreeItemSelection
{
    private FilterableTreeItem _treeItem;

    private Group _parentGroup;

    private Group _selectedGroup;

    /// <summary>
    /// Initializes a new instance of the <see cref="TreeItemSelection" /> class.
    /// </summary>
    /// <param name="treeItem">The tree item.</param>
    /// <param name="parentGroup">The parent group.</param>
    /// <param name="selectedGroup">The selected group.</param>
    public TreeItemSelection(FilterableTreeItem treeItem, Group parentGroup, Group selectedGroup)
    {
        // Stores the three references as given; none are checked for null, so callers must decide
        // whether a missing parent or selected group is allowed.
        this.TreeItem = treeItem;
        this.ParentGroup = parentGroup;
        this.SelectedGroup = selectedGroup;
    }

    /// <summary>
    /// Plain property without change notification, so UI bound to it will not see later
    /// assignments.
    /// </summary>
    public FilterableTreeItem TreeItem
    {
        get
        {
            return this._treeItem;
        }

        set
        {
            this._treeItem = value;
        }
    }

    public Group ParentGroup
    {
        get
        {
            return this._parentGroup;
        }

        set
        {
            this._parentGroup = value;
        }
    }

    public Group SelectedGroup
    {
        get
        {
            return this._selectedGroup;
        }

        set
        {
            this._selectedGroup = value;
        }
    }
}
