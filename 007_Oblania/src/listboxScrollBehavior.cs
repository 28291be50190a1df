using System.Windows.Controls;
using System.Windows.Interactivity;
using System.Windows;

/// <summary>
/// The ListBoxScrollBehavior class belongs to the view. 
/// It needs to be attached to the ViewModel's corresponding View (e.g., USERControl or Window).
/// </summary>
public class ListBoxScrollBehavior : Behavior<ListBox>
{
    protected override void OnAttached()
    {
        base.OnAttached();
        AssociatedObject.SelectionChanged += OnSelectionChanged;

    }

    /// <summary>
    /// Scrolls the selected item of the list box into view.
    /// </summary>
    void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        if (sender is ListBox)
        {
            ListBox listBox = sender as ListBox;

            if (listBox.SelectedItem != null)
            {
                // Deferred through the dispatcher, so the scroll runs after the selection change
                // has been processed and item containers can be generated.
                listBox.Dispatcher.BeginInvoke((System.Action)delegate ()
                {
                    // Forces a layout pass so ScrollIntoView can find the container of a newly
                    // added or moved item.
                    listBox.UpdateLayout();
                    // Checked again because the selection may have been cleared between queuing
                    // and running.
                    if (listBox.SelectedItem != null)
                        listBox.ScrollIntoView(listBox.SelectedItem);
                });
            }
        }
    }

    protected override void OnDetaching()
    {
        base.OnDetaching();
        // Detach from the list box so it does not keep calling this behavior after detaching.
        AssociatedObject.SelectionChanged -= OnSelectionChanged;
    }
}
