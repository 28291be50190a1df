namespace Oblania.MockUp.Modules.Common
{
    /// <summary>
    /// A node of the screens' trees as the tree view binds it: expanded and selected.
    /// </summary>
    public interface ITreeItem
    {
        bool IsExpanded { get; set; }
        bool IsSelected { get; set; }
    }
}
