using System.Collections;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using NHibernate.Util;

namespace Oblania.MockUp.Behaviors
{
    /// <summary>
    /// Synchronizes a ListBox's SelectedItems list and a view model's list.
    /// </summary>
    public class ListBoxMultiSelectBehavior : Behavior<ListBox>
    {
        /// <summary>
        /// Attached property registered on the behavior type. Each new value runs
        /// OnSelectedItemsChanged, which moves the collection subscription from the old value to
        /// the new one.
        /// </summary>
        public static readonly DependencyProperty SelectedItemsProperty =
            DependencyProperty.RegisterAttached("SelectedItems",
                typeof(INotifyCollectionChanged), typeof(ListBoxMultiSelectBehavior),
                new FrameworkPropertyMetadata(null, OnSelectedItemsChanged));

        public static INotifyCollectionChanged GetSelectedItems(DependencyObject d)
        {
            return (INotifyCollectionChanged)d.GetValue(SelectedItemsProperty);
        }

        public static void SetSelectedItems(DependencyObject d, INotifyCollectionChanged value)
        {
            d.SetValue(SelectedItemsProperty, value);
        }

        /// <summary>
        /// If the bound SelectedItems collection is INotifyCollectionChanged, sync the bi-directional
        /// collections changed. If the bound SelectedItems was not empty, then this will update the
        /// list box to select all the items.
        /// </summary>
        /// <param name="d">The behavior.</param>
        /// <param name="e">The Source and NewValue properties are a INotifyCollectionChanged list.</param>
        private static void OnSelectedItemsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Get the behavior
            var behavior = (ListBoxMultiSelectBehavior)d;
            var oldValue = (INotifyCollectionChanged)e.OldValue;
            // Read back from the object. This holds the same value as e.NewValue.
            var newValue = (INotifyCollectionChanged)d.GetValue(SelectedItemsProperty);
            if (newValue != null)
            {
                // Subscribe to collection any changes of the linked list 
                newValue.CollectionChanged += behavior.OnSelectedItemsChanged;
                // If the bound collection has some initial items, select them all
                var initialItems = newValue as IList;
                // Only an IList can be copied into the list box. A bound collection that is not an
                // IList gets its handler but no initial selection.
                if (initialItems != null && initialItems.Any())
                {
                    // Detach the handler during the copy. Clearing ListBox.SelectedItems raises
                    // SelectionChanged, which would copy the emptied selection back over the bound
                    // items before they are read.
                    behavior.ListBox.SelectionChanged -= behavior.ListBox_SelectionChanged;
                    CopyItems(GetSelectedItems(behavior) as IList, behavior.ListBox.SelectedItems);
                    behavior.ListBox.SelectionChanged += behavior.ListBox_SelectionChanged;
                }
            }

            // Unsubscribe from collection changes, if there were any
            if (oldValue != null)
            {
                // Without this, a collection that is no longer bound would still drive the list
                // box's selection.
                oldValue.CollectionChanged -= behavior.OnSelectedItemsChanged;
            }
        }

        private ListBox ListBox => AssociatedObject;

        protected override void OnAttached()
        {
            base.OnAttached();
            // The link from list box to bound list starts here. The bound-list side subscribes
            // only when SelectedItems is set.
            this.ListBox.SelectionChanged += ListBox_SelectionChanged;
        }

        /// <summary>
        /// Synchronizes the linked list when changes in bound list—the SelectedItems.
        /// </summary>
        /// <param name="sender">The bound list.</param>
        /// <param name="args">Unused.</param>
        private void ListBox_SelectionChanged(object sender, SelectionChangedEventArgs args)
        {
            // Both directions stay off during the copy. Otherwise each change written to the bound
            // list would fire OnSelectedItemsChanged and copy back into the list box while it is
            // being read.
            SuspendSynchronization();
            CopyItems(this.ListBox.SelectedItems, GetSelectedItems(this) as IList);
            ResumeSynchronization();
        }

        /// <summary>
        /// Synchronizes the bound list when changes in linked list.
        /// </summary>
        /// <param name="sender">The linked list.</param>
        /// <param name="args">Unused.</param>
        private void OnSelectedItemsChanged(object sender, NotifyCollectionChangedEventArgs args)
        {
            SuspendSynchronization();
            // Same guard as in ListBox_SelectionChanged, with source and target swapped.
            CopyItems(GetSelectedItems(this) as IList, this.ListBox.SelectedItems);
            ResumeSynchronization();
        }

        /// <summary>
        /// Resumes bidirectional synchronization between the bound and linked lists.
        /// </summary>
        private void ResumeSynchronization()
        {
            this.ListBox.SelectionChanged += ListBox_SelectionChanged;
            if (GetSelectedItems(this) != null)
            {
                GetSelectedItems(this).CollectionChanged += OnSelectedItemsChanged;
            }
        }

        /// <summary>
        /// Temporarily suspends bidirectional synchronization between the bound and linked lists.
        /// </summary>
        private void SuspendSynchronization()
        {
            ListBox.SelectionChanged -= ListBox_SelectionChanged;
            if (GetSelectedItems(this) != null)
            {
                GetSelectedItems(this).CollectionChanged -= OnSelectedItemsChanged;
            }
        }

        /// <summary>
        /// Replaces the content of the target list with the items of the source list.
        /// </summary>
        /// <param name="value">The list mapping to the target collection.</param>
        /// <param name="collection">The source of objects to copy to the value.</param>
        public static void CopyItems(IList collection, IList value)
        {
            // A null on either side makes this a no-op. That happens when the bound collection is
            // not an IList or nothing is bound.
            if (collection == null || value == null) { return; }

            // The target is replaced, not merged. With source [A, B] and target [C], the target
            // ends as [A, B], in source order.
            value.Clear();
            foreach (var item in collection)
            {
                value.Add(item);
            }
        }
    }
}
