/*
 * Code-behind for a tree control that keeps a "N item(s) selected" label in sync with the tree's
 * selection. It can also mark the first top-level item as selected once the tree has loaded. Each
 * selection change on the tree runs three handlers in a fixed order. First it may close open scene
 * builder windows. Then it scrolls the first selected item into view. Last it rewrites the count
 * label.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Oblania.MockUp.Modules.Common
{
    /// <summary>
    /// Interaction logic for FilterableTreeView.xaml
    /// </summary>
    public partial class FilterableTreeView : UserControl
    {
        public FilterableTreeView()
        {
            InitializeComponent();

            // Subscribed once, for the life of the control, so the three selection handlers below
            // run on every change.
            multiSelectTree.SelectionChanged += MultiSelectTree_SelectionChanged;
        }

        private void MultiSelectTree_Loaded(object sender, RoutedEventArgs e)
        {
            // A container exists only once the generator has created it, so the result can be null
            // on an empty or not yet generated tree.
            MultiSelectTreeViewItem firstChild = multiSelectTree.ItemContainerGenerator.ContainerFromIndex(0) as MultiSelectTreeViewItem;
            if (firstChild != null && firstChild.IsVisible)
            {
                firstChild.IsSelected = true;
            }
        }

        /// <summary>
        /// The order only matters for side effects: windows close before scrolling, and the label
        /// update comes last.
        /// </summary>
        void MultiSelectTree_SelectionChanged(object sender, System.EventArgs e)
        {
            MultiSelectTree_SelectionChanged_CloseSceneBuilderWindow(sender, e);

            MultiSelectTree_SelectionChanged_BringSelectedNodeIntoView(sender, e);

            MultiSelectTree_SelectionChanged_UpdateSelectedItemCount(sender, e);
        }

        private void MultiSelectTree_SelectionChanged_CloseSceneBuilderWindow(object sender, System.EventArgs e)
        {
            // Runs only when the tree holds more than one top-level item and the first one is a
            // device or time-trigger entry.
            if((sender as MultiSelectTreeView).Items.Count > 1 && ((sender as MultiSelectTreeView).Items[0] is DeviceTreeItem 
                || (sender as MultiSelectTreeView).Items[0] is TimeTriggerEntryTreeItem))
            {
                foreach(Window window in System.Windows.Application.Current.Windows)
                {
                    // Compares the exact runtime type, so a subclass of the scene builder window
                    // would stay open.
                    if(window.GetType() == typeof(Oblania.MockUp.Modules.SceneBuilderControl.SceneBuilderWindowView))
                    {
                        window.Close();
                    }
                }
            }
        }

        private void MultiSelectTree_SelectionChanged_BringSelectedNodeIntoView(object sender, System.EventArgs e)
        {
            MultiSelectTreeViewItem selectedItem;

            if (multiSelectTree.SelectedItems.Count > 0)
            {
                // Only the first entry of SelectedItems is considered, and the lookup uses the
                // tree's own generator, so the result can be null and then nothing scrolls.
                selectedItem = multiSelectTree.ItemContainerGenerator.ContainerFromItem(multiSelectTree.SelectedItems[0]) as MultiSelectTreeViewItem;

                if (selectedItem != null)
                {
                    selectedItem.BringIntoView();
                }
            }
        }

        void MultiSelectTree_SelectionChanged_UpdateSelectedItemCount(object sender, System.EventArgs e)
        {
            int count = multiSelectTree.SelectedItems.Count;
            // Singular only for exactly one item; 0 gives "0 items selected" and 3 gives "3 items
            // selected".
            if (count == 1)
            {
                ItemsSelectedText.Text = "1 item selected";
                return;
            }

            ItemsSelectedText.Text = count + " items selected";
        }
    }
}
