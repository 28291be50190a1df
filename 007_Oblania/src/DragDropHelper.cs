/*
 * Implements drag and drop through attached properties: setting IsDragSource or IsDropTarget on an
 * element hooks or unhooks the events that drive it. A single left-button press records a
 * DragInitiator, and a move past the system drag distance asks the IDragHandler to fill it in,
 * then runs a blocking DoDragDrop while a topmost window follows the cursor as the drag image. On
 * the target side an IDropHandler sets the allowed effects during DragOver, a DropIndicatorAdorner
 * shows insertion feedback, and Drop notifies both handlers. All state is static, so one drag is
 * tracked at a time.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;

public static class DragDropHelper
{
    #region Private Members

    /// <summary>
    /// Pending or active drag. It is created on a qualifying left-button press and cleared on
    /// release, after a drag ends, or on a press over a scrollbar or a multi-click.
    /// PreviewMouseMove treats a non-null value as a possible drag start.
    /// </summary>
    private static DragInitiator _data;
    /// <summary>
    /// True only while DoDragDrop is running, so further mouse moves cannot start a second drag.
    /// </summary>
    private static Boolean _isDragging;
    /// <summary>
    /// Borderless window that shows the drag image; it exists from CreateDragVisual until
    /// DestroyDragVisual.
    /// </summary>
    private static Window _window;
    /// <summary>
    /// Backing field for FeedbackManager; replace it only through that property so the old adorner
    /// gets detached.
    /// </summary>
    private static DropIndicatorAdorner _adornerLayer;
    /// <summary>
    /// Cached SourceInitialized delegate, created on first use and reused for every drag window.
    /// </summary>
    private static EventHandler _sourceInitialized;

    #endregion

    #region Public Properties

    /// <summary>
    ///     The data format used when this application packages up its own
    ///     drag/drop data. This format is compared against the format of
    ///     the data present in the IDataObject during drag/drop events.
    /// </summary>
    public static readonly DataFormat DragDataFormat = DataFormats.GetDataFormat("Oblania.MockUp.DragDrop");

    #region IsExcluded

    /// <summary>
    /// When true on an element between the pressed element and the drag source, that press records
    /// no drag start; see elt_PreviewMouseLeftButtonDown.
    /// </summary>
    public static readonly DependencyProperty IsExcludedProperty = DependencyProperty.RegisterAttached
    (
        "IsExcluded",
        typeof(Boolean),
        typeof(DragDropHelper),
        new FrameworkPropertyMetadata(false)
    );

    public static Boolean GetIsExcluded(DependencyObject element)
    {
        return (Boolean)element.GetValue(IsExcludedProperty);
    }

    public static void SetIsExcluded(DependencyObject element, Boolean value)
    {
        element.SetValue(IsExcludedProperty, value);
    }

    #endregion // IsExcluded

    #region IsDragSource

    public static readonly DependencyProperty IsDragSourceProperty = DependencyProperty.RegisterAttached
    (
        "IsDragSource",
        typeof(Boolean),
        typeof(DragDropHelper),
        new FrameworkPropertyMetadata(false, OnIsDragSourceChanged)
    );

    public static Boolean GetIsDragSource(DependencyObject element)
    {
        return (Boolean)element.GetValue(IsDragSourceProperty);
    }

    public static void SetIsDragSource(DependencyObject element, Boolean value)
    {
        element.SetValue(IsDragSourceProperty, value);
    }

    /// <summary>
    /// Reads the new value and attaches the press, release, move and drag-query handlers when true,
    /// or detaches the mouse handlers when false. The element must be a UIElement or the cast
    /// throws.
    /// </summary>
    private static void OnIsDragSourceChanged(DependencyObject element, DependencyPropertyChangedEventArgs e)
    {
        var isDragSource = (Boolean)element.GetValue(IsDragSourceProperty);
        var elt = (UIElement)element;

        if (isDragSource)
        {
            elt.PreviewMouseLeftButtonDown += elt_PreviewMouseLeftButtonDown;
            elt.PreviewMouseLeftButtonUp += elt_PreviewMouseLeftButtonUp;
            elt.PreviewMouseMove += elt_PreviewMouseMove;
            elt.QueryContinueDrag += elt_QueryContinueDrag;
        }
        else
        {
            elt.PreviewMouseLeftButtonDown -= elt_PreviewMouseLeftButtonDown;
            elt.PreviewMouseLeftButtonUp -= elt_PreviewMouseLeftButtonUp;
            elt.PreviewMouseMove -= elt_PreviewMouseMove;
        }
    }

    #endregion // IsDragSource

    #region DragAdornerTemplate

    /// <summary>
    /// Template for the drag image content, used only when no DragAdornerTemplateSelector is set on
    /// the source element.
    /// </summary>
    public static readonly DependencyProperty DragAdornerTemplateProperty = DependencyProperty.RegisterAttached
    (
        "DragAdornerTemplate",
        typeof(DataTemplate),
        typeof(DragDropHelper),
        new FrameworkPropertyMetadata((DataTemplate)null)
    );

    public static DataTemplate GetDragAdornerTemplate(DependencyObject element)
    {
        return (DataTemplate)element.GetValue(DragAdornerTemplateProperty);
    }

    public static void SetDragAdornerTemplate(DependencyObject element, DataTemplate value)
    {
        element.SetValue(DragAdornerTemplateProperty, value);
    }

    #endregion // DragAdornerTemplate

    #region DragAdornerTemplateSelector

    /// <summary>
    /// Takes priority over DragAdornerTemplate; its SelectTemplate receives the drag Tag and the
    /// source element.
    /// </summary>
    public static readonly DependencyProperty DragAdornerTemplateSelectorProperty = DependencyProperty.RegisterAttached
    (
        "DragAdornerTemplateSelector",
        typeof(DataTemplateSelector),
        typeof(DragDropHelper),
        new FrameworkPropertyMetadata((DataTemplateSelector)null)
    );

    public static DataTemplateSelector GetDragAdornerTemplateSelector(DependencyObject element)
    {
        return (DataTemplateSelector)element.GetValue(DragAdornerTemplateSelectorProperty);
    }

    public static void SetDragAdornerTemplateSelector(DependencyObject element, DataTemplateSelector value)
    {
        element.SetValue(DragAdornerTemplateSelectorProperty, value);
    }

    #endregion // DragAdornerTemplateSelector

    #region DragHandler

    /// <summary>
    /// Read from the drag source first, otherwise from the element raising the event; see
    /// FindDragHandler.
    /// </summary>
    public static readonly DependencyProperty DragHandlerProperty = DependencyProperty.RegisterAttached
    (
        "DragHandler",
        typeof(IDragHandler),
        typeof(DragDropHelper),
        new FrameworkPropertyMetadata((IDragHandler)null)
    );

    public static IDragHandler GetDragHandler(DependencyObject element)
    {
        return (IDragHandler)element.GetValue(DragHandlerProperty);
    }

    public static void SetDragHandler(DependencyObject element, IDragHandler value)
    {
        element.SetValue(DragHandlerProperty, value);
    }

    #endregion // DragHandler

    #region DropHandler

    /// <summary>
    /// Looked up on the element the target handlers were attached to; the metadata does not make it
    /// inherit down the tree.
    /// </summary>
    public static readonly DependencyProperty DropHandlerProperty = DependencyProperty.RegisterAttached
    (
        "DropHandler",
        typeof(IDropHandler),
        typeof(DragDropHelper),
        new FrameworkPropertyMetadata((IDropHandler)null)
    );

    public static IDropHandler GetDropHandler(DependencyObject element)
    {
        return (IDropHandler)element.GetValue(DropHandlerProperty);
    }

    public static void SetDropHandler(DependencyObject element, IDropHandler value)
    {
        element.SetValue(DropHandlerProperty, value);
    }

    #endregion // DropHandler

    #region IsDropTarget

    public static readonly DependencyProperty IsDropTargetProperty = DependencyProperty.RegisterAttached
    (
        "IsDropTarget",
        typeof(Boolean),
        typeof(DragDropHelper),
        new FrameworkPropertyMetadata(false, OnIsDropTargetPropertyChanged)
    );

    /// <summary>
    /// Turning the property on sets AllowDrop so WPF raises drag events for the element, and
    /// subscribes the three target handlers; turning it off reverses both.
    /// </summary>
    private static void OnIsDropTargetPropertyChanged(DependencyObject element, DependencyPropertyChangedEventArgs e)
    {
        var elt = (UIElement)element;

        var isEnabled = (Boolean)element.GetValue(IsDropTargetProperty);
        if (isEnabled)
        {
            elt.AllowDrop = true;
            elt.Drop += elt_Drop;
            elt.DragOver += elt_DragOver;
            elt.DragLeave += elt_DragLeave;
        }
        else
        {
            elt.AllowDrop = false;
            elt.Drop -= elt_Drop;
            elt.DragOver -= elt_DragOver;
            elt.DragLeave -= elt_DragLeave;
        }
    }

    private static void elt_DragLeave(Object sender, DragEventArgs e)
    {
        // Remove any existing drag/drop feedback.
        FeedbackManager = null;
    }

    /// <summary>
    /// Runs repeatedly while a drag is over the target. Because of the reset below, the drop is
    /// refused unless a handler later allows some effect.
    /// </summary>
    private static void elt_DragOver(Object sender, DragEventArgs e)
    {
        // Remove any previous drag/drop feedback.
        e.Effects = DragDropEffects.None;
        var args = new DropContext(sender, e, _data);
        var handler = GetDropHandler((UIElement)sender);
        // Without a drop handler the event is marked handled with effects still None, so the
        // cursor shows no-drop.
        if (handler == null)
        {
            e.Handled = true;
            return;
        }
        // The handler reports what it accepts by setting AllowedEffects on the context.
        handler.DragOver(args);
        // A refusal ends here without creating any insertion feedback.
        if (args.AllowedEffects == DragDropEffects.None)
        {
            e.Effects = args.AllowedEffects;
            e.Handled = true;
            return;
        }

        var targetItem = args.TargetElement;
        if (targetItem != null)
        {
            // First, seek an items panel
            UIElement panel = VisualTreeExtensions.FindDescendant<ItemsPresenter>(targetItem);
            if (panel == null)
                panel = VisualTreeExtensions.FindDescendant<ScrollContentPresenter>(targetItem);

            if (panel != null)
            {
                // Assigning through FeedbackManager detaches the adorner from the previous
                // DragOver, so each event replaces the indicator rather than stacking a new one.
                FeedbackManager = new DropIndicatorAdorner(panel);

                // Display an insertion indicator, if we found an items panel
                var adorned = FeedbackManager;
                if (adorned != null)
                {
                    // The adorner gets the current context so it can redraw the indicator for this
                    // position.
                    adorned.Context = args;
                    adorned.InvalidateVisual();
                }
            }
        }

        // set the effects for the drop target
        e.Effects = args.AllowedEffects;
        e.Handled = true;
    }

    /// <summary>
    /// Clears the feedback and the cursor override. When a drag handler is found, it calls the drop
    /// handler's Drop before the drag handler's Dropped, so the source reacts after the target has
    /// taken the data.
    /// </summary>
    private static void elt_Drop(Object sender, DragEventArgs e)
    {
        var args = new DropContext(sender, e, _data);

        var handler = GetDropHandler((UIElement)sender);
        // Falls back to the target element's DragHandler when _data carries no source element, for
        // example when _data is null.
        var dragHandler = FindDragHandler(_data, sender as UIElement);

        FeedbackManager = null;

        if (dragHandler != null)
        {
            handler.Drop(args);
            dragHandler.Dropped(args);
        }

        // Restore the default cursor.
        Mouse.OverrideCursor = null;

        e.Handled = true;
    }

    public static Boolean GetIsDropTarget(DependencyObject element)
    {
        return (Boolean)element.GetValue(IsDropTargetProperty);
    }

    public static void SetIsDropTarget(DependencyObject element, Boolean value)
    {
        element.SetValue(IsDropTargetProperty, value);
    }

    #endregion // IsDropTarget

    #endregion // Public Properties

    #region Event Handlers

    /// <summary>
    /// Raised on the source repeatedly while DoDragDrop runs. Each call moves the drag image to the
    /// cursor. On cancel or Escape, the feedback and image are removed before DoDragDrop returns.
    /// </summary>
    private static void elt_QueryContinueDrag(Object sender, QueryContinueDragEventArgs e)
    {
        if (e.Action == DragAction.Cancel || e.EscapePressed)
        {
            FeedbackManager = null;
            DestroyDragVisual();
        }
        else
        {
            UpdateDragVisualPosition();
        }
    }

    /// <summary>
    /// Turns a recorded press into a drag once the pointer has moved far enough, then runs the
    /// whole drag synchronously.
    /// </summary>
    private static void elt_PreviewMouseMove(Object sender, MouseEventArgs e)
    {
        if (_data != null && !_isDragging)
        {
            // If the user moves the mouse more than a win32 drag-drop 
            // threshold distance, that is handled as an intent to drag
            var cursorLocation = _data.ClickPosition;
            var ptY = e.GetPosition((IInputElement)sender);
            // Either axis is enough: with a press at (10, 10), a move to (16, 11) starts a drag if
            // the horizontal minimum is below 6, even though Y moved only 1.
            if (Math.Abs(ptY.X - cursorLocation.X) > SystemParameters.MinimumHorizontalDragDistance ||
                Math.Abs(ptY.Y - cursorLocation.Y) > SystemParameters.MinimumVerticalDragDistance)
            {
                var handler = FindDragHandler(_data, sender as UIElement);
                if (handler == null)
                {
                    return;
                }
                // The checks below read Effects, Tag and DragData from the initiator after the
                // handler has seen it.
                handler.StartDrag(_data);

                // If the handler leaves Effects at None or Tag null, no drag starts and _data
                // stays set. StartDrag is then called again on later moves until the button is
                // released.
                if (_data.Effects != DragDropEffects.None && _data.Tag != null)
                {
                    var dataObject = _data.DragData;
                    // Tag is always stored under DragDataFormat, either as the only data of a new
                    // DataObject or alongside the handler's own DragData.
                    if (dataObject == null)
                    {
                        dataObject = new DataObject(DragDataFormat.Name, _data.Tag);
                    }
                    else
                    {
                        dataObject.SetData(DragDataFormat.Name, _data.Tag);
                    }

                    try
                    {
                        // Set before the blocking call so moves delivered while DoDragDrop runs
                        // skip this block.
                        _isDragging = true;

                        CreateDragVisual();

                        // Shown after CreateDragVisual has already placed it at the cursor.
                        _window.Show();

                        // Blocks until the drag ends; a result of None means it was cancelled or
                        // no target accepted it.
                        var effects =
                            DragDrop.DoDragDrop(_data.SourceElement, dataObject, _data.Effects);
                        if (effects == DragDropEffects.None)
                        {
                            handler.DragCancelled();
                        }
                    }
                    finally
                    {
                        // The flag and the feedback are cleared even if DoDragDrop or a handler
                        // throws.
                        _isDragging = false;
                        FeedbackManager = null;
                    }
                    // Clearing _data keeps the same press from starting another drag on the next
                    // move.
                    _data = null;
                    DestroyDragVisual();
                }
            }
        }
    }

    /// <summary>
    /// Releasing the button before the threshold is crossed discards the pending drag.
    /// </summary>
    private static void elt_PreviewMouseLeftButtonUp(Object sender, MouseButtonEventArgs e)
    {
        _data = null;
    }

    /// <summary>
    /// Records a drag start only for a single click that is not on a scrollbar and not below an
    /// excluded element.
    /// </summary>
    private static void elt_PreviewMouseLeftButtonDown(Object sender, MouseButtonEventArgs e)
    {
        if (IsMouseOverScrollbar(sender, e))
        {
            _data = null;
        }
        else if (e.ClickCount != 1)
        {
            // Double-clicks and later clicks of a multi-click never begin a drag.
            _data = null;
        }
        else
        {
            var directlyOver = e.MouseDevice.DirectlyOver as DependencyObject;
            // Walks visual parents upward from the parent of GetLogicalRoot's result and stops at
            // the sender. An IsExcluded element on that path returns without touching _data. If
            // the sender is never met, the walk ends at the tree root and the drag is still
            // recorded.
            for (var current = VisualTreeHelper.GetParent(VisualTreeExtensions.GetLogicalRoot(directlyOver));
                current != null;
                current = VisualTreeHelper.GetParent(current))
            {
                if ((Boolean)current.GetValue(IsExcludedProperty))
                {
                    return;
                }
                if (sender.Equals(current))
                {
                    break;
                }
            }
            _data = new DragInitiator(sender, e);
        }
    }

    private static Boolean IsMouseOverScrollbar(Object sender, MouseButtonEventArgs e)
    {
        // Hit-tests at the press point in the sender's coordinates; hitting nothing counts as not
        // over a scrollbar.
        var ht = VisualTreeHelper.HitTest((Visual)sender, e.GetPosition((IInputElement)sender));
        if (ht == null)
        {
            return false;
        }
        return VisualTreeExtensions.FindVisualAncestor<ScrollBar>(ht.VisualHit) != null;
    }

    /// <summary>
    /// Prefers the handler on the drag's source element and uses the event element's handler only
    /// when the source has none. Returns null when neither element has one.
    /// </summary>
    private static IDragHandler FindDragHandler(DragInitiator data, UIElement element)
    {
        IDragHandler handler = null;

        // Seek a DragHandler from the drag source.
        if (data != null && data.SourceElement != null)
        {
            handler = GetDragHandler(data.SourceElement);
        }

        // Seek a DragHandler from the element raising the event
        if (handler == null &&
            element != null)
        {
            handler = GetDragHandler(element);
        }
        return handler;
    }


    #region Drag Visuals

    /// <summary>
    /// Builds the drag image from the source element's selector or template, applied to Tag at 0.8
    /// opacity. With neither set, the ContentPresenter shows Tag with its default presentation.
    /// </summary>
    private static void CreateDragVisual()
    {
        // Apply source visual brush
        DataTemplateSelector dts = GetDragAdornerTemplateSelector(_data.SourceElement);
        DataTemplate dt = null;
        if (dts != null)
        {
            dt = dts.SelectTemplate(_data.Tag, _data.SourceElement);
        }
        else
        {
            dt = GetDragAdornerTemplate(_data.SourceElement);
        }

        var contentPresenter =
            new ContentPresenter
            {
                Content =
                    _data.Tag,
                ContentTemplate =
                    dt,
                Opacity = 0.8
            };
        // Borderless, transparent, not hit-testable, out of the taskbar, topmost and sized to its
        // content, so only the template's content is visible.
        _window = new Window
        {
            WindowStyle = WindowStyle.None,
            AllowsTransparency = true,
            AllowDrop = false,
            Background = null,
            IsHitTestVisible = false,
            SizeToContent = SizeToContent.WidthAndHeight,
            Topmost = true,
            ShowInTaskbar = false
        };
        // Subscribed before the window is shown, since SourceInitialized is raised when the window
        // handle is created.
        _window.SourceInitialized +=
            _sourceInitialized ?? (_sourceInitialized = window_SourceInitialized);
        _window.Content = contentPresenter;
        UpdateDragVisualPosition();
    }

    /// <summary>
    /// Does nothing when no window exists, so both the cancel path and the end of the drag can call
    /// it.
    /// </summary>
    private static void DestroyDragVisual()
    {
        if (_window != null)
        {
            _window.Close();
            _window = null;
        }
    }

    /// <summary>
    /// Places the window's top-left 40 units left of and above the cursor: a cursor at (500, 300)
    /// gives Left 460 and Top 260. If the cursor position cannot be read, the window stays where it
    /// was.
    /// </summary>
    private static void UpdateDragVisualPosition()
    {
        if (_window != null)
        {
            NativeMethods.NativePoint cursorPosition;
            if (!NativeMethods.GetCurrentCursorPosition(out cursorPosition))
            {
                return;
            }
            _window.Left = cursorPosition.X - 40;
            _window.Top = cursorPosition.Y - 40;
        }
    }

    /// <summary>
    ///     Makes the drag drop window 'click-through'
    /// </summary>
    private static void window_SourceInitialized(Object sender, EventArgs e)
    {
        // Runs once the window has a handle. It reads the current extended style and ORs in two
        // extra bits, so the existing bits are kept.
        var source = PresentationSource.FromVisual(_window) as HwndSource;
        if (source != null)
        {
            NativeMethods.SetWindowLong(
                source.Handle, -20, NativeMethods.GetWindowLong(
                    source.Handle, -20) | 0x80000 | 0x20);
        }
    }

    #endregion // Drag Visuals

    #endregion // Event Handlers

    #region Private Methods

    /// <summary>
    /// Setting this, including to null, detaches the current adorner first. DragLeave, Drop, cancel
    /// and drag end all assign null to remove the indicator.
    /// </summary>
    private static DropIndicatorAdorner FeedbackManager
    {
        get { return _adornerLayer; }
        set
        {
            if (_adornerLayer != null)
                _adornerLayer.Detach();

            _adornerLayer = value;
        }
    }
    #endregion
}
