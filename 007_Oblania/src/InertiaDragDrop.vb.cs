/*
 * Captures the state of a mouse press that may start a drag: the click position relative to the
 * sender, the button, the pressed element and, for an ItemsControl, the item container under the
 * pointer and the point within it. Effects starts as None and, like DragData and Tag, is left for
 * other code to set. DropContext keeps the instance as its Source.
 */
using System.Collections;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;

public class DragInitiator : DragSourceBase
{
	public DragInitiator(object sender, MouseButtonEventArgs e)
	{
		ClickPosition = e.GetPosition((IInputElement)sender);
		Effects = System.Windows.DragDropEffects.None;
		ChangedButton = e.ChangedButton;
		SourceElement = sender as UIElement;
		if ((sender is ItemsControl))
		{
			FindSourceItemsControl(sender, e);
		}
		else
		{
			UIElement visualSource = sender as UIElement;
			if (visualSource != null)
			{
				ItemPosition = e.GetPosition(visualSource);
			}
		}
	}
	public DragDropEffects Effects { get; set; }
	public MouseButton ChangedButton { get; private set; }
	public UIElement SourceElement { get; private set; }
	public Point ItemPosition { get; private set; }
	public IEnumerable ItemsSource { get; private set; }
	public int SourceIndex { get; private set; }
	public IList SelectedItems {get;private set;}
	public object Tag { get; set; }
	public Point ClickPosition { get; private set; }
	public IDataObject DragData { get; set; }
	public UIElement ItemContainer { get; private set; }
	public FlowDirection ItemFlowDirection { get; private set; }

	private UIElement GetItem(ItemsControl sender, MouseButtonEventArgs e)
	{
		UIElement itemContainer = null;
		var originalSource = e.OriginalSource as UIElement;
		// Text content elements are not UIElements, so their logical parent is used to find the
		// container.
		if ((originalSource == null && e.OriginalSource is FrameworkContentElement))
		{
			originalSource = (((FrameworkContentElement)e.OriginalSource).Parent as UIElement);
		}
		if ((originalSource != null))
		{
			itemContainer = sender.GetContainerFromElement(originalSource);
		}
		if ((itemContainer == null))
		{
			// When the press was not inside any container, the container nearest the pointer along
			// the control's orientation is taken instead.
			itemContainer = sender.GetNearestContainer(e.GetPosition(sender), sender.GetOrientation());
		}
		return itemContainer;
	}

	private void FindSourceItemsControl(object sender, MouseButtonEventArgs e)
	{
		var itemsControl = (ItemsControl)sender;
		ItemFlowDirection = itemsControl.GetFlowDirection();
		var itemContainer = GetItem(itemsControl, e);
		if (itemContainer != null)
		{
			ItemPosition = e.GetPosition(itemContainer);
			// SelectedItems is filled only for a ListBox; for any other ItemsControl it is null.
			SelectedItems = itemsControl is ListBox ? ((ListBox)itemsControl).SelectedItems : null;
			ItemContainer = itemContainer;
		}
	}
}
