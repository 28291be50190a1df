using System.Collections;
using System.Windows;
using System.Windows.Controls;

namespace Oblania.MockUp.Common.Controls
{
    /// <summary>
    /// A list box whose items are ticked and unticked one by one (multiple selection), with the ticked
    /// items bound as SelectedItems: the bound list's items are ticked when it is set, and ticking or
    /// unticking an item adds it to or removes it from the bound list.
    /// </summary>
    public class CheckListBox : ListBox
    {
        public static new readonly DependencyProperty SelectedItemsProperty = DependencyProperty.Register("SelectedItems", typeof(IList), typeof(CheckListBox),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSelectedItemsChanged));

        private bool synchronizing;

        public CheckListBox()
        {
            SelectionMode = SelectionMode.Multiple;
        }

        public new IList SelectedItems
        {
            get { return (IList)GetValue(SelectedItemsProperty); }
            set { SetValue(SelectedItemsProperty, value); }
        }

        private static void OnSelectedItemsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var box = (CheckListBox)d;
            box.synchronizing = true;
            box.UnselectAll();
            if (e.NewValue != null)
            {
                foreach (object item in (IList)e.NewValue)
                {
                    ((ListBox)box).SelectedItems.Add(item);
                }
            }
            box.synchronizing = false;
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            IList bound = SelectedItems;
            if (synchronizing || bound == null)
            {
                return;
            }
            foreach (object item in e.RemovedItems)
            {
                bound.Remove(item);
            }
            foreach (object item in e.AddedItems)
            {
                if (!bound.Contains(item))
                {
                    bound.Add(item);
                }
            }
        }
    }
}
