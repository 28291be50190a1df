using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Oblania.UI.Utilities
{
    /// <summary>
    /// A control that shows its adorner content over itself while IsAdornerVisible is set (the colour picker's
    /// save/cancel panel, a template part the picker hides when a colour change is taken or dropped). The content goes
    /// into the control's adorner layer through FrameworkElementAdorner.
    /// </summary>
    public class AdornedControl : ContentControl
    {
        public static readonly DependencyProperty IsAdornerVisibleProperty = DependencyProperty.Register("IsAdornerVisible",
            typeof(bool), typeof(AdornedControl), new FrameworkPropertyMetadata(false, OnAdornerChanged));

        public static readonly DependencyProperty AdornerContentProperty = DependencyProperty.Register("AdornerContent",
            typeof(FrameworkElement), typeof(AdornedControl), new FrameworkPropertyMetadata(null, OnAdornerChanged));

        private FrameworkElementAdorner adorner;

        public AdornedControl()
        {
            // The adorner layer exists only once the control is in a window.
            Loaded += (sender, e) => UpdateAdorner();
        }

        public bool IsAdornerVisible
        {
            get { return (bool)GetValue(IsAdornerVisibleProperty); }
            set { SetValue(IsAdornerVisibleProperty, value); }
        }

        public FrameworkElement AdornerContent
        {
            get { return (FrameworkElement)GetValue(AdornerContentProperty); }
            set { SetValue(AdornerContentProperty, value); }
        }

        private static void OnAdornerChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            AdornedControl control = (AdornedControl)d;
            control.HideAdorner();
            control.UpdateAdorner();
        }

        private void UpdateAdorner()
        {
            if (!IsAdornerVisible)
            {
                HideAdorner();
                return;
            }
            AdornerLayer layer = AdornerLayer.GetAdornerLayer(this);
            if (adorner != null || AdornerContent == null || layer == null)
                return;
            adorner = new FrameworkElementAdorner(AdornerContent, this);
            layer.Add(adorner);
        }

        private void HideAdorner()
        {
            if (adorner == null)
                return;
            AdornerLayer layer = AdornerLayer.GetAdornerLayer(this);
            if (layer != null)
                layer.Remove(adorner);
            adorner.RemoveVisuals();
            adorner = null;
        }
    }
}
