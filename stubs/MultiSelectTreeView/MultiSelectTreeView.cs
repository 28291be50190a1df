// Stand-in for the MultiSelectTreeView control library (assembly MultiSelectTreeView, not served by any registry).
// What 007's FilterableTreeView (.xaml/.xaml.cs) uses: a tree whose items can be selected several at a time
// (click selects one, Ctrl+click adds or removes), with SelectedItems, a SelectionChanged event and
// MultiSelectTreeViewItem containers whose IsSelected can be set from code. The look is in Themes/Generic.xaml.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;

[assembly: System.Windows.ThemeInfo(System.Windows.ResourceDictionaryLocation.None, System.Windows.ResourceDictionaryLocation.SourceAssembly)]

namespace System.Windows.Controls
{
    public class MultiSelectTreeView : ItemsControl
    {
        private readonly List<MultiSelectTreeViewItem> _selectedContainers = new List<MultiSelectTreeViewItem>();

        static MultiSelectTreeView()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(MultiSelectTreeView), new FrameworkPropertyMetadata(typeof(MultiSelectTreeView)));
        }

        /// <summary>The data items (or the items themselves) whose containers are selected, in selection order.</summary>
        public ObservableCollection<object> SelectedItems { get; } = new ObservableCollection<object>();

        /// <summary>Raised after SelectedItems changed.</summary>
        public event EventHandler SelectionChanged;

        protected override DependencyObject GetContainerForItemOverride() => new MultiSelectTreeViewItem();

        protected override bool IsItemItsOwnContainerOverride(object item) => item is MultiSelectTreeViewItem;

        /// <summary>Deselects every item and selects only the given one.</summary>
        internal void SelectOnly(MultiSelectTreeViewItem container)
        {
            foreach (MultiSelectTreeViewItem other in _selectedContainers.ToArray())
            {
                if (other != container) other.IsSelected = false;
            }
            container.IsSelected = true;
        }

        internal void OnContainerSelectionChanged(MultiSelectTreeViewItem container, bool selected)
        {
            object item = container.DataItem;
            if (selected)
            {
                if (_selectedContainers.Contains(container)) return;
                _selectedContainers.Add(container);
                SelectedItems.Add(item);
            }
            else
            {
                if (!_selectedContainers.Remove(container)) return;
                SelectedItems.Remove(item);
            }
            SelectionChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public class MultiSelectTreeViewItem : HeaderedItemsControl
    {
        public static readonly DependencyProperty IsSelectedProperty = DependencyProperty.Register(
            nameof(IsSelected), typeof(bool), typeof(MultiSelectTreeViewItem),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnIsSelectedChanged));

        public static readonly DependencyProperty IsExpandedProperty = DependencyProperty.Register(
            nameof(IsExpanded), typeof(bool), typeof(MultiSelectTreeViewItem),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        static MultiSelectTreeViewItem()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(MultiSelectTreeViewItem), new FrameworkPropertyMetadata(typeof(MultiSelectTreeViewItem)));
        }

        public bool IsSelected
        {
            get { return (bool)GetValue(IsSelectedProperty); }
            set { SetValue(IsSelectedProperty, value); }
        }

        public bool IsExpanded
        {
            get { return (bool)GetValue(IsExpandedProperty); }
            set { SetValue(IsExpandedProperty, value); }
        }

        /// <summary>The tree this item belongs to, found through the chain of parent items.</summary>
        public MultiSelectTreeView ParentTreeView
        {
            get
            {
                ItemsControl parent = ItemsControlFromItemContainer(this);
                while (parent is MultiSelectTreeViewItem)
                {
                    parent = ItemsControlFromItemContainer(parent);
                }
                return parent as MultiSelectTreeView;
            }
        }

        /// <summary>The data item this container shows (itself when it was added directly).</summary>
        internal object DataItem
        {
            get
            {
                ItemsControl parent = ItemsControlFromItemContainer(this);
                object item = parent?.ItemContainerGenerator.ItemFromContainer(this);
                return item == null || item == DependencyProperty.UnsetValue ? this : item;
            }
        }

        protected override DependencyObject GetContainerForItemOverride() => new MultiSelectTreeViewItem();

        protected override bool IsItemItsOwnContainerOverride(object item) => item is MultiSelectTreeViewItem;

        private static void OnIsSelectedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var item = (MultiSelectTreeViewItem)d;
            item.ParentTreeView?.OnContainerSelectionChanged(item, (bool)e.NewValue);
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            if (e.Handled) return;
            // The innermost item under the mouse handles the click; its parents see it as handled.
            e.Handled = true;
            Focus();
            if ((Keyboard.Modifiers & ModifierKeys.Control) != 0)
            {
                IsSelected = !IsSelected;
            }
            else
            {
                MultiSelectTreeView tree = ParentTreeView;
                if (tree != null) tree.SelectOnly(this);
                else IsSelected = true;
            }
            if (e.ClickCount == 2 && HasItems) IsExpanded = !IsExpanded;
        }
    }
}
