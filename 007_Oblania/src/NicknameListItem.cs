/*
 * A list box item that lets a click on an already selected item deselect it, and leaves selection
 * alone while its nickname edit box is being edited. Mouse down records a pending deselect, and
 * mouse up either completes it or drops it when the edit box is in use. Held-down keys reach the
 * base key handling only on their first press.
 */
using Oblania.Data.Entities;
using Oblania.MockUp.CustomControls;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

[TemplatePart(Name = "PART_NicknameEditBox", Type = typeof(EditableTextBlock))]
public class NicknameListItem : ListBoxItem
{
    private EditableTextBlock _NicknameEditBox;
    private bool _isDragPending;

    #region Properties
    /// <summary>
    /// Null when the owning items control is not a Selector or when this item is not one of its
    /// containers.
    /// </summary>
    private Selector SelectorFromItemsControl
    {
        get
        {
            return ItemsControl.ItemsControlFromItemContainer(this) as Selector;
        }
    }

    #endregion
    #region Private Functions

    #region Overrides
    /// <summary>
    /// Выполняется, когда применяется шаблон
    /// </summary>
    public override void OnApplyTemplate()
    {
        base.OnApplyTemplate();

        UnloadTemplatePartCallBacks();
        LoadTemplatePartsAndCallBacks();
    }
    /// <summary>
    /// Completes the deselect started in mouse down. If the edit box is editing or under the
    /// pointer, the pending flag is cleared and selection is left as it is.
    /// </summary>
    protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
    {
        if (_NicknameEditBox != null && (_NicknameEditBox.IsEditing || _NicknameEditBox.IsMouseOver))
        {
            _isDragPending = false;
            return;
        }

        if (_isDragPending == true)
        {
            this.IsSelected = false;
            e.Handled = true;
            _isDragPending = false;
        }
    }
    /// <summary>
    /// While the edit box is editing, base handling is skipped so the click cannot change
    /// selection. A click on a selected item also skips base handling and only arms the flag that
    /// mouse up acts on.
    /// </summary>
    protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
    {
        if (_NicknameEditBox != null && _NicknameEditBox.IsEditing)
            return;

        if (this.IsSelected)
        {
            _isDragPending = true;
            return;
        }
        base.OnMouseLeftButtonDown(e);
    }
    /// <summary>
    /// Auto-repeated key events are marked handled, so holding a navigation key moves selection
    /// only once.
    /// </summary>
    protected override void OnKeyDown(KeyEventArgs e)
    {
        if (e.IsRepeat == false)
        {
            base.OnKeyDown(e);
        }
        else
        {
            e.Handled = true;
        }
    }
    #endregion

    /// <summary>
    /// The edit box is looked up on every template application, so it always refers to the current
    /// template's part, or null if the template lacks it.
    /// </summary>
    private void LoadTemplatePartsAndCallBacks()
    {
        _NicknameEditBox = this.GetTemplateChild("PART_NicknameEditBox") as EditableTextBlock;
    }
    private void HandleEnteredEditState(bool navigatedToEdit)
    {
        if (navigatedToEdit)
        {
            IsSelected = true;
        }
    }

    private void UnloadTemplatePartCallBacks()
    {
    }

    #endregion Privates

}
