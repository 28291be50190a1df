/*
 * Lets the user pick an integer Intensity, either by typing into a templated TextBox or by moving
 * a templated Slider, and Intensity binds two-way by default. Minimum and Maximum setters store
 * their value with a flag so HookupEvents can apply it once the template's Slider is found. Unlike
 * the setters, the Minimum and Maximum getters read the Slider directly, so they depend on
 * OnApplyTemplate having found it. Typed values are clamped to a fixed range, and the Slider's
 * step sizes switch around the value 20.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Oblania.UI.Controls
{
	[TemplatePart(Name = IntensityTextBoxPart, Type = typeof(TextBox))]
	[TemplatePart(Name = IntensitySliderPart, Type = typeof(Slider))]
	public class IntensitySlider : Control
	{

		const string IntensityTextBoxPart = "PART_IntensityTextBox";
		const string IntensitySliderPart = "PART_IntensitySlider";

		Slider _slider;

		public int Intensity
		{
			get
			{
				return (int)GetValue(IntensityProperty);
			}
			set
			{
				SetValue(IntensityProperty, value);
			}
		}

		public static readonly DependencyProperty IntensityProperty =
				DependencyProperty.Register("Intensity", typeof(int), typeof(IntensitySlider),
				new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

		double _minimum;
		/// <summary>
		/// Set only by the Minimum setter; HookupEvents copies _minimum to the Slider only when
		/// this is true.
		/// </summary>
		bool _minimumChanged;
		public double Minimum
		{
			get
			{
				// Reads the live Slider bound rather than _minimum, so _slider must already be set
				// from the template.
				return _slider.Minimum;
			}
			set
			{
				_minimum = value;
				_minimumChanged = true;
				if (_slider != null)
				{
					_slider.Minimum = _minimum;
				}
			}
		}

		double _maximum;
		bool _maximumChanged;
		public double Maximum
		{
			get
			{
				return _slider.Maximum;
			}
			set
			{
				_maximum = value;
				_maximumChanged = true;
				if (_slider != null)
				{
					_slider.Maximum = _maximum;
				}
			}
		}

		static IntensitySlider()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(IntensitySlider), new FrameworkPropertyMetadata(typeof(IntensitySlider)));
		}

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			IsVisibleChanged -= LogisticSlider_IsVisibleChanged;
			IsVisibleChanged += LogisticSlider_IsVisibleChanged;
			HookupEvents();
		}

		protected override void OnKeyDown(KeyEventArgs eventArgs)
		{
			base.OnKeyDown(eventArgs);
			if (!(eventArgs.OriginalSource is TextBox))
			{
				return;
			}
			TextBox box = (TextBox)eventArgs.OriginalSource;
			if (eventArgs.Key != Key.Return && eventArgs.Key != Key.Tab)
			{
				return;
			}
			if (box.Name == IntensityTextBoxPart)
			{
				int val;
				try
				{
					// Non-numeric or out-of-int-range text makes Convert throw; the catch returns
					// and Intensity is left unchanged.
					val = Convert.ToInt32(box.Text);
				}
				catch
				{
					return;
				}

                // Typed input is clamped to 0..100 regardless of Minimum and Maximum: "150" gives
                // 100 and "-5" gives 0.
                val = Math.Max(0, val);
                val = Math.Min(100, val);
				this.Intensity = val;
			}
		}

		void HookupEvents()
		{
			if (_slider != null)
			{
				// Detaches from the previous Slider so a reapplied template neither leaves
				// handlers on it nor adds them twice.
				_slider.ValueChanged -= slider_ValueChanged;
				_slider.PreviewKeyDown -= slider_PreviewKeyDown;
				var track = (System.Windows.Controls.Primitives.Track)_slider.Template.FindName("PART_Track", _slider);
			}

			_slider = (Slider)GetTemplateChild(IntensitySliderPart);
			if (_slider == null)
				return;

			// Builds the Slider's own template before the Minimum/Maximum values set earlier are
			// copied onto it.
			_slider.ApplyTemplate();
			_slider.ValueChanged += slider_ValueChanged;
			_slider.PreviewKeyDown += slider_PreviewKeyDown;

			var track1 = (System.Windows.Controls.Primitives.Track)_slider.Template.FindName("PART_Track", _slider);

			if (_minimumChanged)
			{
				_slider.Minimum = _minimum;
			}
			if (_maximumChanged)
			{
				_slider.Maximum = _maximum;
			}
		}

		void LogisticSlider_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			var v = (bool)e.NewValue;
			if (v)
			{
				this.Intensity = this.Intensity;
			}
		}

		private void slider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> eventArgs)
		{
			// Above 20 the arrow keys step by 10 and page by 20; at or below 20 they step by 1 and
			// page by 5.
			if (eventArgs.NewValue > 20)
			{
				_slider.SmallChange = 10;
				_slider.LargeChange = 20;
			}
			else
			{
				_slider.SmallChange = 1;
				_slider.LargeChange = 5;
			}
		}

		private void slider_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			// At exactly 20 the step is set before the key moves the Slider, so Left steps down by
			// 1 and Right steps up by 10.
			if ((int)_slider.Value == 20 && e.Key == Key.Left)
			{
				_slider.SmallChange = 1;
				_slider.LargeChange = 5;
			}
			else
			if ((int)_slider.Value == 20 && e.Key == Key.Right)
			{
				_slider.SmallChange = 10;
				_slider.LargeChange = 20;
			}
		}

	}
}
