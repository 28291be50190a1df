/*
 * Templated control that pairs a slider with a text box for a whole-number intensity, exposed as
 * the two-way Intensity property along with IsOn and SliderWidth. Once the template is applied, it
 * finds the slider part, hooks the slider's value and key events, and pushes any Minimum or
 * Maximum set earlier. The slider's keyboard step grows from 1 to 10 above 20, and a key preview
 * decides the step at exactly 20. Typed values reach Intensity only when Return or Tab is pressed
 * in the text box, clamped to 0 to 100.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Oblania.MockUp.UI.IntensitySlider
{
    [TemplatePart(Name = PART_IntensityTextBox, Type = typeof(TextBox))]
    [TemplatePart(Name = PART_IntensitySlider, Type = typeof(Slider))]
    public class IntensitySlider : Control
    {
        private const string PART_IntensityTextBox = "PART_IntensityTextBox";
        private const string PART_IntensitySlider = "PART_IntensitySlider";

        /// <summary>
        /// Template part that is null until OnApplyTemplate finds it, and is replaced if the
        /// template is applied again.
        /// </summary>
        private Slider intensitySlider;

        /// <summary>
        /// Minimum and Maximum may be set before the template exists. The value is held here and
        /// the flag records that it was set, so AttachUIEvents can apply it later without
        /// overwriting the slider's own default.
        /// </summary>
        private double dtMin;
        private bool dtMinSet;

        private double dtMax;
        private bool dtMaxSet;

        public static readonly DependencyProperty SliderWidthProperty;
        public int SliderWidth
        {
            get { return (int) GetValue(SliderWidthProperty); }
            set { SetValue(SliderWidthProperty, value); }
        }

        public static readonly DependencyProperty IntensityProperty;
        public int Intensity
        {
            get { return (int)GetValue(IntensityProperty); }
            set { SetValue(IntensityProperty, value); }
        }

        public static readonly DependencyProperty IsOnProperty;
        public bool IsOn
        {
            get { return (bool) GetValue(IsOnProperty); }
            set {SetValue(IsOnProperty,value);}
        }

        /// <summary>
        /// The setter always caches the value and forwards it straight to the slider when one
        /// exists; the getter reads the slider itself.
        /// </summary>
        public double Minimum
        {
            get { return intensitySlider.Minimum; }
            set 
            {
                dtMin = value;
                dtMinSet = true;
                if (intensitySlider != null)
                {
                    intensitySlider.Minimum = dtMin;
                }
            }
        }

        public double Maximum
        {
            get { return intensitySlider.Maximum; }
            set 
            {
                dtMax = value;
                dtMaxSet = true;
                if (intensitySlider != null)
                {
                    intensitySlider.Maximum = dtMax;
                }
            }
        }

        static IntensitySlider()
        {
            // All three properties bind two-way by default, so a binding without a Mode writes
            // user changes back to the source. The defaults are width 180, intensity 0 and off.
            SliderWidthProperty = DependencyProperty.Register("SliderWidth", typeof(int), typeof(IntensitySlider),
                                                              new FrameworkPropertyMetadata(180,
                                                                                            FrameworkPropertyMetadataOptions
                                                                                                .BindsTwoWayByDefault));

            IntensityProperty = DependencyProperty.Register("Intensity", typeof(int), typeof(IntensitySlider),
                new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

            IsOnProperty = DependencyProperty.Register("IsOn", typeof(bool), typeof(IntensitySlider),
                new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
            
            // Makes the control use a style keyed by its own type, so its template comes from the
            // theme resources rather than Control's.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(IntensitySlider), new FrameworkPropertyMetadata(typeof(IntensitySlider)));
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Removing the handler before adding it keeps exactly one subscription when the
            // template is applied more than once.
            this.IsVisibleChanged -= OnVisibleChanged;
            this.IsVisibleChanged += OnVisibleChanged;

            AttachUIEvents();
        }

        protected override void OnKeyDown(KeyEventArgs eventArgs)
        {
            base.OnKeyDown(eventArgs);
            // Key events bubble up from any child, so only those that came from a text box are
            // considered.
            if (!(eventArgs.OriginalSource is TextBox))
            {
                return;
            }

            TextBox tb = (TextBox) eventArgs.OriginalSource;

            if (eventArgs.Key == Key.Return || eventArgs.Key == Key.Tab)
            {
                if (tb.Name == PART_IntensityTextBox)
                {
                    // check if the value was typed in
                    int val = 0;
                    try
                    {
                        // Text that is not a valid Int32, including empty or too large input,
                        // throws and leaves Intensity as it was.
                        val = Convert.ToInt32(tb.Text);
                    }
                    catch
                    {
                        return;
                    }

                    // compute the constrained value
                    val = Math.Max(0, val);
                    // The value is clamped to 0..100: "150" becomes 100 and "-3" becomes 0.
                    val = Math.Min(100, val);
                    // update the dependency property
                    Intensity = val;
                }
            }


        }

        private void AttachUIEvents()
        {
            if (intensitySlider != null)
            {
                // Handlers are taken off the old slider first, so a new template neither leaves
                // the old slider wired nor doubles the events.
                intensitySlider.ValueChanged -= OnIntensityChanged;
                intensitySlider.PreviewKeyDown -= OnIntensityPreviewKeyDown;
                Track track = intensitySlider.Template.FindName("PART_Track", intensitySlider) as Track;
            }
            intensitySlider = GetTemplateChild(PART_IntensitySlider) as Slider;
            if (intensitySlider == null)
            {
                return;
            }
            // Applying the slider's own template now makes its parts available before the handlers
            // and range are set.
            intensitySlider.ApplyTemplate();
            intensitySlider.ValueChanged += OnIntensityChanged;
            intensitySlider.PreviewKeyDown += OnIntensityPreviewKeyDown;
            Track trackx = intensitySlider.Template.FindName("PART_Track", intensitySlider) as Track;

            // Only values set through Minimum or Maximum are applied; otherwise the slider keeps
            // the range given by its template.
            if (dtMinSet)
            {
                intensitySlider.Minimum = dtMin;
            }
            if (dtMaxSet)
            {
                intensitySlider.Maximum = dtMax;
            }
        }

        #region Events
        private void OnVisibleChanged(object sender, DependencyPropertyChangedEventArgs eventArgs)
        {
            bool visible = (bool)eventArgs.NewValue;
            if (visible)
            {
                // Redraw this slider
                Intensity = Intensity;
            }
        }

        private void OnIntensityChanged(object sender, RoutedPropertyChangedEventArgs<double> eventArgs)
        {
            // Coarse steps apply above 20 and fine steps at or below it: at 35 an arrow key moves
            // by 10, at 12 by 1.
            if (eventArgs.NewValue > 20)
            {
                intensitySlider.SmallChange = 10;
                intensitySlider.LargeChange = 20;
            }
            else
            {
                intensitySlider.SmallChange = 1;
                intensitySlider.LargeChange = 5;
            }

        }

        // This is for detecting the moment when the slider value moves from 20 to 10
        private void OnIntensityPreviewKeyDown(object sender, KeyEventArgs eventArgs)
        {
            // At exactly 20 (the value truncated to int), ValueChanged has already chosen the fine
            // step. This preview runs before the slider handles the key and picks the step by
            // direction: on a default horizontal slider, Left keeps 1 and gives 19, while Right
            // switches to 10 and gives 30 rather than 21.
            if ((int)intensitySlider.Value == 20) // overshot
            {
                if (eventArgs.Key == Key.Left)
                {
                    intensitySlider.SmallChange = 1;
                    intensitySlider.LargeChange = 5;
                    return;
                }
                if (eventArgs.Key == Key.Right)
                {
                    intensitySlider.SmallChange = 10;
                    intensitySlider.LargeChange = 20;
                    return;
                }
            }
        }
        #endregion
    }
}
