using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Documents;
using Oblania.UI.Utilities;

namespace Oblania.UI.UIControls
{
    /// <summary>
    /// Shows its AdornerContent in an adorner over this control while IsAttached is set.
    /// </summary>
    public class MouseHorizontalAdornerControl : ContentControl
    {
        /// <summary>
        /// Toggling IsAttached runs the callback, which adds or removes the adorner; the default of
        /// false keeps it hidden until attached.
        /// </summary>
        public static readonly DependencyProperty IsAttachedProperty = DependencyProperty.Register("IsAttached", typeof(bool), typeof(MouseHorizontalAdornerControl), new FrameworkPropertyMetadata(new PropertyChangedCallback(IsAttachedProperty_changed)));
        /// <summary>
        /// Changing the content re-runs the attach logic, so content set while IsAttached is
        /// already true shows up then.
        /// </summary>
        public static readonly DependencyProperty AdornerContentProperty = DependencyProperty.Register("AdornerContent", typeof(FrameworkElement), typeof(MouseHorizontalAdornerControl), new FrameworkPropertyMetadata(new PropertyChangedCallback(IsContentProperty_changed)));
        /// <summary>
        /// These placement and offset values are read only when the adorner is created, so changing
        /// them while attached has no effect until it is detached and attached again.
        /// </summary>
        public static readonly DependencyProperty VerticalAlignmentProperty = DependencyProperty.Register("VerticalAlignment", typeof(AdornerPlacement), typeof(MouseHorizontalAdornerControl), new FrameworkPropertyMetadata(AdornerPlacement.Inside));
        public static readonly DependencyProperty HorizontalAlignmentProperty = DependencyProperty.Register("HorizontalAlignment", typeof(AdornerPlacement), typeof(MouseHorizontalAdornerControl), new FrameworkPropertyMetadata(AdornerPlacement.Inside));
        public static readonly DependencyProperty HorizontalOffsetProperty = DependencyProperty.Register("HorizontalOffset", typeof(double), typeof(MouseHorizontalAdornerControl));
        public static readonly DependencyProperty VerticalOffsetProperty = DependencyProperty.Register("VerticalOffset", typeof(double), typeof(MouseHorizontalAdornerControl));
        
        /// <summary>
        /// When the user presses this, it triggers the attach command.
        /// </summary>
        public static readonly RoutedCommand AttachCommand = new RoutedCommand( "AttachCommand", typeof( MouseHorizontalAdornerControl ) );
        
        /// <summary>
        /// When the user presses this, it triggers the detach command.
        /// </summary>
        public static readonly RoutedCommand DetachCommand = new RoutedCommand( "DetachCommand", typeof( MouseHorizontalAdornerControl ) );

        /// <summary>
        /// This binds to the attached event.
        /// </summary>
        private static readonly CommandBinding AttachBinding = new CommandBinding(AttachCommand, AttachExecutedEventHandler);

        /// <summary>
        /// This binds to the detached event.
        /// </summary>
        private static readonly CommandBinding DetachBinding = new CommandBinding(DetachCommand, DetachExecutedEventHandler);

        /// <summary>
        /// Cached on first attach and cleared on detach, so each later attach looks the layer up
        /// again.
        /// </summary>
        private AdornerLayer adornerLayer;
        /// <summary>
        /// Non-null exactly while the adorner is in the layer; Attach returns early on it to avoid
        /// adding a second one.
        /// </summary>
        private FrameworkElementAdorner adorner;

        /// <summary>
        /// Class-level bindings let the commands reach every instance without each one registering
        /// its own handlers.
        /// </summary>
        static MouseHorizontalAdornerControl()
        {
            CommandManager.RegisterClassCommandBinding(typeof(MouseHorizontalAdornerControl), AttachBinding);
            CommandManager.RegisterClassCommandBinding(typeof(MouseHorizontalAdornerControl), DetachBinding);
        }

        #region Events of bindings

        static void AttachExecutedEventHandler(object sender, ExecutedRoutedEventArgs e)
        {
            // Class command bindings call the handler with the control as sender, so this cast
            // holds.
            MouseHorizontalAdornerControl ctrl = (MouseHorizontalAdornerControl)sender;

            ctrl.ForceAttach();
        }

        static void DetachExecutedEventHandler(object sender, ExecutedRoutedEventArgs e)
        {
            MouseHorizontalAdornerControl ctrl = (MouseHorizontalAdornerControl)sender;

            ctrl.ForceDetach();
        }

        #endregion

       
        public MouseHorizontalAdornerControl()
        {
            // Kept out of the tab order so keyboard focus passes through to the wrapped content.
            this.Focusable = false;

            this.DataContextChanged += new DependencyPropertyChangedEventHandler(this.DataContextChangedHandler);
        }

        /// <summary>
        /// The Adorner needs to bind to the same data context as the parent.
        /// </summary>
        void DataContextChangedHandler(object sender, DependencyPropertyChangedEventArgs e)
        {
            UpdateChildDataContext();
        }

        void UpdateChildDataContext()
        {
            // No content means there is nothing to pass the data context to.
            if (this.AdornerContent != null)
            {
                // The adorner sits in the adorner layer instead of under this control, so it does
                // not inherit the data context and needs it copied.
                this.AdornerContent.DataContext = this.DataContext;
            }
        }

        #region ForceAttach, ForceDetach

        /// <summary>
        /// ForceAttach
        /// Sets IsAttached, which shows the adorner.
        /// </summary>
        public void ForceAttach()
        {
            IsAttached = true;
        }

        /// <summary>
        /// ForceDetach
        /// Clears IsAttached, which removes the adorner.
        /// </summary>
        public void ForceDetach()
        {
            IsAttached = false;
        }

        #endregion

        #region Properties

        /// <summary>
        /// IsAttached
        /// Whether the adorner is showing at the moment or not.
        /// </summary>
        public bool IsAttached
        {
            get { return (bool)GetValue(IsAttachedProperty); }
            set { SetValue(IsAttachedProperty, value); }
        }

        /// <summary>
        /// AdornerContent
        /// What the adorner overlays the control with. If you don't specify anything here, it won't activate.
        /// </summary>
        public FrameworkElement AdornerContent
        {
            get { return (FrameworkElement)GetValue(AdornerContentProperty); }
            set { SetValue(AdornerContentProperty, value); }
        }
        
        /// <summary>
        /// VerticalAlignment
        /// Vertical placement of the adorner.
        /// </summary>
        public AdornerPlacement VerticalAlignment
        {
            get { return (AdornerPlacement)GetValue(VerticalAlignmentProperty); }
            set { SetValue(VerticalAlignmentProperty, value); }
        }
        
        /// <summary>
        /// HorizontalAlignment
        /// Horizontal placement of the adorner.
        /// </summary>
        public AdornerPlacement HorizontalAlignment
        {
            get { return (AdornerPlacement)GetValue(HorizontalAlignmentProperty); }
            set { SetValue(HorizontalAlignmentProperty, value); }
        }

        /// <summary>
        /// HorizontalOffset
        /// In pixels, extra distance from the spot where the adorner is normally displayed.
        /// </summary>
        public double HorizontalOffset
        {
            get { return (double)GetValue(HorizontalOffsetProperty); }
            set { SetValue(HorizontalOffsetProperty, value); }
        }

        /// <summary>
        /// VerticalOffset
        /// In pixels, extra distance from the spot where the adorner is normally displayed.
        /// </summary>
        public double VerticalOffset
        {
            get { return (double)GetValue(VerticalOffsetProperty); }
            set { SetValue(VerticalOffsetProperty, value); }
        }

        #endregion

        private static void IsAttachedProperty_changed(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            MouseHorizontalAdornerControl ctrl = (MouseHorizontalAdornerControl)sender;

            ctrl.IsAttachedProperty_changed();
        }

        /// <summary>
        /// Shares the IsAttached handler so the attach state is re-checked whenever the content
        /// changes.
        /// </summary>
        private static void IsContentProperty_changed(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            MouseHorizontalAdornerControl ctrl = (MouseHorizontalAdornerControl)sender;

            ctrl.IsAttachedProperty_changed();
        }

        /// <summary>
        /// Running this again with no change is harmless: Attach exits if the adorner already
        /// exists and Detach exits if it does not.
        /// </summary>
        private void IsAttachedProperty_changed()
        {
            if (IsAttached)
            {
                Attach();
            }
            else
            {
                Detach();
            }
        }

        #region Attach, Detach

        /// <summary>
        /// Attach
        /// Draws it onscreen.
        /// </summary>
        private void Attach()
        {
            if (adorner != null)
            {
                return;
            }

            // With no content nothing is shown, yet IsAttached stays true, so setting content
            // later attaches it.
            if (AdornerContent != null)
            {
                if (adornerLayer == null)
                {
                    // Returns null if no adorner layer is found above this control, for example
                    // before the control is in a visual tree; the attach is then skipped.
                    adornerLayer = AdornerLayer.GetAdornerLayer(this);
                }

                if (adornerLayer != null)
                {
                    adorner = new FrameworkElementAdorner(AdornerContent, this, HorizontalAlignment, VerticalAlignment, HorizontalOffset, VerticalOffset);

                    adornerLayer.Add(adorner);
                    // Copies the data context right away, since it may have been set before the
                    // adorner existed.
                    UpdateChildDataContext();
                }
            }

        }

        /// <summary>
        /// Detach
        /// If it's onscreen, remove the adorner.
        /// </summary>
        private void Detach()
        {
            // Nothing to remove when the control was never attached or the layer was not found.
            if (adornerLayer == null || adorner == null)
            {
                return;
            }

            adornerLayer.Remove(adorner);
            adorner.RemoveVisuals();
            adorner = null;
            // Cleared so the next attach looks the layer up again, in case the control has been
            // moved.
            adornerLayer = null;
        }

        #endregion

        #region Property management

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Once the template is applied an adorner layer can be found, so an IsAttached set
            // earlier takes effect now.
            IsAttachedProperty_changed();
        }
        #endregion
    }
}
