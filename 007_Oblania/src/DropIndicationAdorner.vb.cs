/*
 * Draws a dashed one-unit outline around the item container that a DropContext marks as the drop
 * target, on the adorned element's adorner layer. The constructor attaches the adorner to that
 * layer and Detach removes it. Context must be set before the adorner renders, and nothing is
 * drawn when it has no TargetContainer.
 */
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows;

public class DropIndicatorAdorner : Adorner
{
	readonly AdornerLayer _adornerLayer;
	public DropIndicatorAdorner(UIElement adornedElement)
		: base(adornedElement)
    {
        _adornerLayer = AdornerLayer.GetAdornerLayer(adornedElement);
        _adornerLayer.Add(this);
    }

    public void Detach()
    {
        _adornerLayer.Remove(this);
    }

    public DropContext Context { get; set; }

    protected override void OnRender(DrawingContext drawingContext)
    {
        var dropTarget = Context.TargetContainer;
        if (dropTarget != null)
        {
            // The container's origin is translated into the adorned element's coordinates, and its
            // size comes from the bounds of its visual descendants.
            var renderBounds = new Rect(dropTarget.TranslatePoint(new Point(), AdornedElement), VisualTreeHelper.GetDescendantBounds(dropTarget).Size);

            renderBounds.Height -= 1;
            const int PenThickness = 1;                

            var brushConverter = new BrushConverter();
            var dropIndication = (Brush)brushConverter.ConvertFrom("#003366");

            var targetItemPen = new Pen(dropIndication, PenThickness);
            targetItemPen.DashStyle = DashStyles.Dash;
            
            drawingContext.DrawRectangle(null, targetItemPen, renderBounds);
        }
    }
}
