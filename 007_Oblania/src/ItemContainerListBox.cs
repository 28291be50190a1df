/*
 * A ListBox with extended multi-selection that wraps items in NicknameListItem containers; items
 * that already are NicknameListItem serve as their own containers.
 */
using System.Windows.Controls;

public class ItemContainerListBox : ListBox
{
    protected override System.Windows.DependencyObject GetContainerForItemOverride()
    {
        return new NicknameListItem();
    }

    protected override bool IsItemItsOwnContainerOverride(object item)
    {
        return (item is NicknameListItem);
    }

    public ItemContainerListBox()
    {
        SelectionMode = SelectionMode.Extended;
    }
}
