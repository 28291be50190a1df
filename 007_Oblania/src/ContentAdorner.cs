/*
 * Hosts one optional FrameworkElement as the adorner's single visual child, laid out over the
 * adorned element's rendered area. Attach keeps the given layer and adds the adorner to it; Detach
 * uses that stored layer, so Detach does nothing unless Attach ran first.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Documents;
using System.Windows.Controls;
using System.Windows.Ink;

public class ContentAdorner : Adorner
{
    #region Private Fields

    private readonly FrameworkElement _child;
    private AdornerLayer _layer;


    #endregion

    #region Constructor

    public ContentAdorner(FrameworkElement adornedElement, FrameworkElement child)
        : base(adornedElement)
    {
        _child = child;

        if (child != null)
            AddVisualChild(child);
    }

    #endregion

    #region Overrides

    protected override int VisualChildrenCount
    {
        get
        {
            if (_child == null)
                return 0;

            return 1;
        }
    }

    protected override Visual GetVisualChild(int index)
    {
        // Only index 0 maps to the child, and only when one was supplied; every other index goes
        // to the base.
        if (index == 0 && _child != null)
            return _child;

        return base.GetVisualChild(index);
    }

    protected override Size ArrangeOverride(Size finalSize)
    {
        if (_child != null)
            _child.Arrange(new Rect(new Point(0, 0), AdornedElement.RenderSize));

        return finalSize;
    }

    #endregion

    #region Public Methods

    public void Attach(AdornerLayer layer)
    {
        _layer = layer;
        _layer.Add(this);
    }

    public void Detach()
    {
        if (_layer != null)
        {
            _layer.Remove(this);

            // Pairs with the AddVisualChild call in the constructor.
            RemoveVisualChild(_child);
        }
    }

    #endregion
}
