/*
 * Builds a drop description from a WPF DragEventArgs: the dragged payload, the drag source, key
 * states, the pointer position and, when the drop lands on or inside an ItemsControl, the target
 * collection, insert index and placement. The constructor settles which element is the target.
 * FindTargetItemsControl then picks the item container under or nearest the pointer, and
 * DragInsertPosition splits that container into halves and quarters to choose Before, After and
 * Inside. Most results sit in properties with private setters, so they are fixed once construction
 * ends.
 */
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

public class DropContext : DropTargetBase
{		
	public DropContext(object sender, DragEventArgs e, DragInitiator dragInitiator)
	{
		var customFormatName = DragDropHelper.DragDataFormat.Name;
		// If the payload was stored under the custom drag format it is unwrapped; otherwise the
		// raw IDataObject itself becomes Data.
		Data = e.Data.GetDataPresent(customFormatName) ? e.Data.GetData(customFormatName) : e.Data;
		Source = dragInitiator;
		KeyStates = e.KeyStates;
		TargetElement = sender as UIElement;
		if (TargetElement != null)
		{
			Position = e.GetPosition(TargetElement);
			if (TargetElement is ItemsControl)
			{
				FindTargetItemsControl(e);
			}
			else
			{
				// For an element inside a list, the enclosing ItemsControl becomes the target, and
				// the insert index and placement are computed against it.
				TargetElement = TargetElement.FindVisualAncestor<ItemsControl>() ?? TargetElement;
				if (TargetElement is ItemsControl)
				{
					Position = e.GetPosition(TargetElement);
					FindTargetItemsControl(e);
				}
			}
		}
	}
    private void FindTargetItemsControl(DragEventArgs e)
	{
		var itemsControl = (ItemsControl)TargetElement;
		// A container directly under the pointer marks a drop onto an item, and droppedOnItem
		// records this before the nearest-container fallback below overwrites visualTarget.
		var visualTarget = itemsControl.GetContainerFromPoint(Position);
		var droppedOnItem = visualTarget != null;

		ItemFlow = itemsControl.GetFlowDirection();
		ItemsOrientation = itemsControl.GetOrientation();

		if (visualTarget == null)
		{
			visualTarget = itemsControl.GetNearestContainer(Position, ItemsOrientation);
		}
		if (visualTarget != null)
		{
			// The container's own ItemsControl is used, which need not be itemsControl: for nested
			// controls such as a TreeView, the index and Items refer to the level that actually
			// holds the item.
			var cic = ItemsControl.ItemsControlFromItemContainer(visualTarget);
			InsertIndex = cic.ItemContainerGenerator.IndexFromContainer(visualTarget);
			Items = cic.ItemsSource ?? cic.Items;
			// ItemData and TargetContainer are set only when the pointer was over an item, except
			// that a nearest TreeViewItem also counts as the target.
			if ((droppedOnItem || visualTarget is System.Windows.Controls.TreeViewItem))
			{
				ItemData = cic.ItemContainerGenerator.ItemFromContainer(visualTarget);
				TargetContainer = visualTarget;
			}
			var translationPosition = e.GetPosition(visualTarget);
			DragInsertPosition(translationPosition, visualTarget);
		}
		else
		{
			Items = itemsControl.ItemsSource ?? itemsControl.Items;
			// With no container to measure against, the drop appends, so InsertIndex equals the
			// item count.
			InsertIndex = itemsControl.Items.Count;
		}
	}

	/// <summary>
	/// Example for a vertical list with an item 20 high: Y = 12 is more than 10, so InsertIndex
	/// moves past the item with After, and since 12 lies between 5 and 15, Inside is added; Y = 18
	/// gives After alone, and Y = 3 gives Before alone.
	/// </summary>
	private void DragInsertPosition(Point translationPosition, UIElement visualTarget)
	{
		var renderSize = visualTarget.RenderSize;
		if ((ItemsOrientation == Orientation.Vertical))
		{
			var dropPositionY = translationPosition.Y;
			var renderSizeHeight = renderSize.Height;
			if ((dropPositionY > renderSizeHeight / 2))
			{
				InsertIndex += 1;
				Placement = DropPosition.After;
			}
			else
			{
				Placement = DropPosition.Before;
			}
			if ((dropPositionY > renderSizeHeight * 0.25 
						&& dropPositionY < renderSizeHeight * 0.75))
			{
				Placement = Placement | DropPosition.Inside;
			}
		}
		else
		{
			double droppedPositionX = translationPosition.X;
			double renderSizeWidth = renderSize.Width;
			// In right-to-left flow the item's trailing side is on the left, so a point in the
			// left half counts as After; left-to-right flow uses the right half.
			if ((((ItemFlow == FlowDirection.RightToLeft 
						&& droppedPositionX < renderSizeWidth / 2) 
						|| (ItemFlow == FlowDirection.LeftToRight 
						&& droppedPositionX > renderSizeWidth / 2))))
			{
				InsertIndex += 1;
				Placement = DropPosition.After;
			}
			else
			{
				Placement = DropPosition.Before;
			}
			if ((droppedPositionX > renderSizeWidth * 0.25 
						&& droppedPositionX < renderSizeWidth * 0.75))
			{
				Placement = Placement | DropPosition.Inside;
			}
		}
	}

	public object Data { get; private set; }
	public DragSourceBase Source { get; private set; }
	public Point Position { get; private set; }
	public Type TargetType { get; set; }
	public DragDropEffects AllowedEffects { get; set; }
	public int InsertIndex { get; private set; }
	public IEnumerable Items { get; private set; }
	public object ItemData { get; private set; }
	public CollectionViewGroup Group { get; private set; }
	public UIElement TargetElement { get; private set; }
	public UIElement TargetContainer { get; private set; }
	public Orientation ItemsOrientation { get; private set; }
	public FlowDirection ItemFlow { get; private set; }
	public string DataFormat { get; set; }
	public DropPosition Placement { get; private set; }
	public DragDropKeyStates KeyStates { get; private set; }
    public bool IsActive { get; set; }
}
