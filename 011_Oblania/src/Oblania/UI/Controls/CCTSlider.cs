/*
 * Lets the user pick an integer CCT value, either by typing into a templated TextBox or by moving
 * a templated Slider. The CCT dependency property binds two-way by default. Minimum and Maximum
 * are plain fields with flags that record whether they were set, so values assigned before the
 * template exists are pushed to the Slider later in HookupEvents. OnApplyTemplate must run before
 * the Slider is found and its handlers are attached, and those handlers switch the Slider's step
 * sizes around the value 20.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Oblania.UI.Controls
{
	[TemplatePart(Name = CCTTextBoxPart, Type = typeof(TextBox))]
	[TemplatePart(Name = CCTSliderPart, Type = typeof(Slider))]
	public class CCTSlider : Control
	{

		const string CCTTextBoxPart = "PART_CCTTextBox";
		const string CCTSliderPart = "PART_CCTSlider";

		Slider _slider;

		public int CCT
		{
			get
			{
				return (int)GetValue(CCTProperty);
			}
			set
			{
				SetValue(CCTProperty, value);
			}
		}

		public static readonly DependencyProperty CCTProperty =
				DependencyProperty.Register("CCT", typeof(int), typeof(CCTSlider),
				new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

		double _minimum;
		/// <summary>
		/// Set only by the Minimum setter; it tells HookupEvents and OnKeyDown to use _minimum
		/// instead of the Slider's own bound.
		/// </summary>
		bool _minimumChanged;
		public double Minimum
		{
			get
			{
				return _minimum;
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
				return _maximum;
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

		static CCTSlider()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(CCTSlider), new FrameworkPropertyMetadata(typeof(CCTSlider)));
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
			if (box.Name == CCTTextBoxPart)
			{
				int val;
				try
				{
					// Non-numeric or out-of-int-range text makes Convert throw; the catch returns
					// and CCT keeps its old value.
					val = Convert.ToInt32(box.Text);
				}
				catch
				{
					return;
				}

				// Each bound is the value set through Minimum/Maximum if any, else the Slider's,
				// else the full int range; bounds are truncated to int. Example: Minimum set to
				// 1000 and text "500" gives 1000.
				val = Math.Max((int)(_minimumChanged ? _minimum : _slider != null ? _slider.Minimum : int.MinValue), val);
				val = Math.Min((int)(_maximumChanged ? _maximum : _slider != null ? _slider.Maximum : int.MaxValue), val);
				this.CCT = val;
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

			_slider = (Slider)GetTemplateChild(CCTSliderPart);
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
				// Writes the current CCT back through SetValue each time the control becomes
				// visible.
				this.CCT = this.CCT;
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
