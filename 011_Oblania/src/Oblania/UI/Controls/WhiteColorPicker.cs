/*
 * A WPF control for picking a white point on a chromaticity diagram. It keeps a draggable selector
 * on a canvas, several text boxes, three sliders and a row of CCT preset buttons in step with one
 * another. Mouse input, Return or Tab in a text box, preset clicks and outside changes to the
 * bound Selected* or Offset* properties each write one value into the shared _color model through
 * a Set* method, which then calls UpdateColor. UpdateColor constrains the point, copies the model
 * back into the Selected* properties and repositions the selector, with _isUpdating set so the
 * property callbacks this triggers return at once instead of recursing. OnApplyTemplate finds the
 * template parts and hooks their events, and it can run again because each finder unhooks the part
 * it held before. SliderValueChangedCommand is raised once per drag or click, not on every
 * intermediate value.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using Oblania.Utils.ColorUtility;
using Oblania.UI.UIControls;
using Oblania.UI.Utilities;

namespace Oblania.UI.Controls
{
	// Declares the named parts the template is expected to supply. Most may be missing, since
	// their finders return early on null, but a slider that is present must contain a PART_Track.
	[TemplatePart (Name = WhiteColorPicker.COLORPICKER_CCT4500K, Type = typeof(Button))]
	[TemplatePart (Name = WhiteColorPicker.COLORPICKER_CCT3500K, Type = typeof(Button))]
	[TemplatePart (Name = WhiteColorPicker.COLORPICKER_CCT4000K, Type = typeof(Button))]
	[TemplatePart (Name = WhiteColorPicker.COLORPICKER_CIE1931_BORDER, Type = typeof(Border))]
	[TemplatePart (Name = WhiteColorPicker.COLORPICKER_CCT5000K, Type = typeof(Button))]
	[TemplatePart (Name = WhiteColorPicker.COLORPICKER_CCT6500K, Type = typeof(Button))]
	[TemplatePart (Name = WhiteColorPicker.COLORPICKER_CCT7500K, Type = typeof(Button))]
	[TemplatePart (Name = WhiteColorPicker.COLORPICKER_CCT10000K, Type = typeof(Button))]
	[TemplatePart (Name = WhiteColorPicker.COLORPICKER_SAVE_CONTENT, Type = typeof(MouseHorizontalAdornerControl))]
	[TemplatePart (Name = WhiteColorPicker.COLORPICKER_SAVE_CONTENT, Type = typeof(Control))]
	[TemplatePart (Name = WhiteColorPicker.COLORPICKER_SAVE_CONTENT_BUTTON, Type = typeof(Button))]
	[TemplatePart (Name = WhiteColorPicker.COLORPICKER_CIE1931_CANVAS, Type = typeof(Canvas))]
	[TemplatePart (Name = WhiteColorPicker.COLORPICKER_CIE1931_SELECTOR, Type = typeof(Canvas))]
	[TemplatePart (Name = WhiteColorPicker.COLORPICKER_CCT_TEXTBOX, Type = typeof(TextBox))]
	[TemplatePart (Name = WhiteColorPicker.COLORPICKER_CCT_SLIDER, Type = typeof(Slider))]
	[TemplatePart (Name = WhiteColorPicker.COLORPICKER_TINT_TEXTBOX, Type = typeof(TextBox))]
	[TemplatePart (Name = WhiteColorPicker.COLORPICKER_TINT_SLIDER, Type = typeof(Slider))]
	[TemplatePart (Name = WhiteColorPicker.COLORPICKER_VIBRANCY_TEXTBOX, Type = typeof(TextBox))]
	[TemplatePart (Name = WhiteColorPicker.COLORPICKER_VIBRANCY_SLIDER, Type = typeof(Slider))]
	[TemplatePart (Name = WhiteColorPicker.COLORPICKER_CHROMATICITY_TEXTBOX_X, Type = typeof(TextBox))]
	[TemplatePart (Name = WhiteColorPicker.COLORPICKER_CHROMATICITY_TEXTBOX_Y, Type = typeof(TextBox))]
	[TemplatePart (Name = WhiteColorPicker.COLORPICKER_HEX_TEXTBOX, Type = typeof(TextBox))]
	[TemplatePart (Name = WhiteColorPicker.COLORPICKER_CCT2000K, Type = typeof(Button))]
	[TemplatePart (Name = WhiteColorPicker.COLORPICKER_CCT2700K, Type = typeof(Button))]
	[TemplatePart (Name = WhiteColorPicker.COLORPICKER_CCT3000K, Type = typeof(Button))]
	public class WhiteColorPicker : Control
	{
		#region Template Variables
		// These strings are passed to GetTemplateChild, so they must match the x:Name values in
		// the control template exactly.
		const string COLORPICKER_CIE1931_BORDER = "PART_CIE1931Border";
		const string COLORPICKER_CIE1931_CANVAS = "PART_CIE1931Canvas";
		const string COLORPICKER_CIE1931_SELECTOR = "PART_CIE1931Selector";
		// The text box names are never looked up with GetTemplateChild. OnKeyDown compares them
		// against the Name of the text box that raised the key, so a text box with any other name
		// has no effect.
		const string COLORPICKER_CCT_TEXTBOX = "PART_CCTTextBox";
		const string COLORPICKER_CCT_SLIDER = "PART_CCTSlider";
		const string COLORPICKER_TINT_TEXTBOX = "PART_TintTextBox";
		const string COLORPICKER_TINT_SLIDER = "PART_TintSlider";
		const string COLORPICKER_VIBRANCY_TEXTBOX = "PART_VibrancyTextBox";
		const string COLORPICKER_VIBRANCY_SLIDER = "PART_VibrancySlider";
		const string COLORPICKER_CHROMATICITY_TEXTBOX_X = "PART_ChromaticityXTextBox";
		const string COLORPICKER_CHROMATICITY_TEXTBOX_Y = "PART_ChromaticityYTextBox";
		const string COLORPICKER_HEX_TEXTBOX = "PART_HexidecimalTextbox";

		// Size of the preset button array. FindSpectralPresets fills indexes 0 through 9 with ten
		// buttons, so the last two slots stay null.
		const int SPECTRAL_PRESETS_SUPPORTED = 12;
		const string COLORPICKER_CCT2000K = "PART_CCT2000K";
		const string COLORPICKER_CCT2700K = "PART_CCT2700K";
		const string COLORPICKER_CCT3000K = "PART_CCT3000K";
		const string COLORPICKER_CCT3500K = "PART_CCT3500K";
		const string COLORPICKER_CCT4000K = "PART_CCT4000K";
		const string COLORPICKER_CCT4500K = "PART_CCT4500K";
		const string COLORPICKER_CCT5000K = "PART_CCT5000K";
		const string COLORPICKER_CCT6500K = "PART_CCT6500K";
		const string COLORPICKER_CCT7500K = "PART_CCT7500K";
		const string COLORPICKER_CCT10000K = "PART_CCT10000K";

		const string COLORPICKER_SAVE_CONTENT_ADORNER = "PART_SaveContentAdorner";
		const string COLORPICKER_SAVE_CONTENT = "PART_SaveContent";
		const string COLORPICKER_SAVE_CONTENT_BUTTON = "PART_SaveContentButton";
		#endregion

		#region Global Constants
		// Canvas height divided by width. It equals the chromaticity window's y span over its x
		// span (0.30 / 0.40).
		const double COLORPICKER_ASPECT_RATIO = 0.75;

		// XREF/YREF is the low corner of the chromaticity window the canvas shows (x 0.22, y 0.23)
		// and XRMAX/YRMAX the high corner (x 0.62, y 0.53). Chromaticity y grows upward while
		// canvas y grows downward, so the "top left" point lands at the canvas bottom-left.
		const double XREF = 0.22f;
		const double YREF = 0.23f;

		const double XRMAX = 0.62f;
		const double YRMAX = 0.53f;
		#endregion

		#region List of RGB primaries
		// All three points go to FindSelectedColor in UpdateColor; only red and green are passed
		// to the path builders in UpdatePaths.
		readonly List<Point> _primaries = new List<Point>() {
			new Point(0.6811, 0.3069), // Red
			new Point(0.2559, 0.6001), // Green
			new Point(0.1699, 0.1099) // Blue
		};
		// CCT at or above which UpdateCCTLimit reports the full 100 even when HasCCTLimit is set.
		readonly int _minCCTFor100PctTint = 1700;
		#endregion

		#region Private Members
		// Single color model shared by every input path. A Set* method writes one of its
		// properties, and UpdateColor reads all of them back afterwards.
		readonly WhiteColorData _color = new WhiteColorData();

		// True only while UpdateColor pushes values out. CanUpdate then refuses, so the
		// property-changed callbacks fired by that push do not re-enter the model.
		bool _isUpdating;
		// Set around a mouse-driven SetXYPoint. UpdateColor then leaves the selector where the
		// mouse put it unless the point had to be adjusted.
		bool _isMouseUpdate;

		// Cleared on the first border size change and never set back in this class, so only that
		// first change resizes the border and canvas.
		bool sizeChanged = true;
		// Last pointer position relative to the canvas, used for the 4-pixel move threshold in
		// CanvasMouseMove.
		Point _lastMouseDownScreenPos = new Point(0.0, 0.0);
		// Selector position as fractions of the canvas size (0 to 1 on each axis).
		// CanvasSizeChanged briefly turns it into pixels.
		Point _offset = new Point(0.0, 0.0);
		// Half the selector's width and height. Subtracting it centres the selector on the target
		// point instead of putting its top-left corner there.
		Point _lastPointerPos = new Point(0.0, 0.0);

		readonly Point _sRGBTopLeft = new Point(XREF, YREF);
		readonly Point _sRGBBottomRight = new Point(XRMAX, YRMAX);

		// Size of the chromaticity window, (0.40, 0.30). It converts between chromaticity and
		// canvas fractions.
		readonly Point _cmykDistance = new Point(XRMAX - XREF, YRMAX - YREF);

		// Static, so a drag or canvas press in any picker suppresses the per-value slider command
		// in every picker until it ends.
		static bool _noSliderChanged;

		Border _border;
		Canvas _canvas, _offsetter;

		Slider _cctSlider, _tintSlider, _vibrancySlider;
		Button[] _spectralPresets;
		MouseHorizontalAdornerControl _saveUserControl;

		Button _advancedButton;

		bool _isAdvanced;
		string _cLocation;

		bool _maintainAspectRatio;
		bool _resetTintOnShow;
		#endregion

		#region Template-Binding Properties
		public bool MaintainAspectRatio {
			get { return _maintainAspectRatio; }
			set { _maintainAspectRatio = value; }
		}
		// When true, becoming visible also resets the tint (UV delta) to zero after restoring the
		// selected point.
		public bool ResetTintOnShow {
			get { return _resetTintOnShow; }
			set { _resetTintOnShow = value; }
		}
		public static readonly DependencyProperty IsAdvancedProperty = DependencyProperty.Register ("IsAdvanced", typeof(bool), typeof(WhiteColorPicker), new FrameworkPropertyMetadata (false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
		public bool IsAdvanced {
			get { return _isAdvanced; }
			set { SetValue (IsAdvancedProperty, value); }
		}
		public static readonly DependencyProperty CLocationProperty = DependencyProperty.Register ("CLocation", typeof(string), typeof(WhiteColorPicker), new FrameworkPropertyMetadata (null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
		public string CLocation {
			get { return _cLocation; }
			set { SetValue (CLocationProperty, value); }
		}
		// Changing either canvas size property copies both width and height onto the border.
		public static readonly DependencyProperty CanvasWidthProperty = DependencyProperty.Register ("CanvasWidth", typeof(double), typeof(WhiteColorPicker), new PropertyMetadata (OnCanvasWidthChanged));
		public double CanvasWidth {
			get { return (double)GetValue (CanvasWidthProperty); }
			set { SetValue (CanvasWidthProperty, value); }
		}
		static void OnCanvasWidthChanged (DependencyObject sender, DependencyPropertyChangedEventArgs e)
		{
			var parent = sender as WhiteColorPicker;
			if (parent != null)
				parent.OnCanvasWidthChanged ((double)e.OldValue, (double)e.NewValue);
		}
		protected virtual void OnCanvasWidthChanged (double oldValue, double newValue)
		{
			if (_border != null) {
				_border.Width = CanvasWidth;
				_border.Height = CanvasHeight;
			}
		}
		public static readonly DependencyProperty CanvasHeightProperty = DependencyProperty.Register ("CanvasHeight", typeof(double), typeof(WhiteColorPicker), new PropertyMetadata (OnCanvasHeightChanged));
		public double CanvasHeight {
			get { return (double)GetValue (CanvasHeightProperty); }
			set { SetValue (CanvasHeightProperty, value); }
		}
		static void OnCanvasHeightChanged (DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var parent = d as WhiteColorPicker;
			if (parent != null)
				parent.OnCanvasHeightChanged ((double)e.OldValue, (double)e.NewValue);
		}
		protected virtual void OnCanvasHeightChanged (double oldValue, double newValue)
		{
			if (_border != null) {
				_border.Width = CanvasWidth;
				_border.Height = CanvasHeight;
			}
		}
		public static readonly DependencyProperty SaveContentCommandProperty = DependencyProperty.Register ("SaveContentCommand", typeof(ICommand), typeof(WhiteColorPicker));
		public ICommand SaveContentCommand {
			get { return (ICommand)GetValue (SaveContentCommandProperty); }
			set { SetValue (SaveContentCommandProperty, value); }
		}
		public static readonly DependencyProperty CloseProperty = DependencyProperty.Register ("Close", typeof(ICommand), typeof(WhiteColorPicker));
		public ICommand Close {
			get { return (ICommand)GetValue (CloseProperty); }
			set { SetValue (CloseProperty, value); }
		}
		public static readonly DependencyProperty SliderValueChangedCommandProperty = DependencyProperty.Register ("SliderValueChangedCommand", typeof(ICommand), typeof(WhiteColorPicker));
		public ICommand SliderValueChangedCommand {
			get { return (ICommand)GetValue (SliderValueChangedCommandProperty); }
			set { SetValue (SliderValueChangedCommandProperty, value); }
		}
		public static readonly DependencyProperty PresetCCTProperty = DependencyProperty.Register ("PresetCCT", typeof(int), typeof(WhiteColorPicker), new FrameworkPropertyMetadata (0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
		public int PresetCCT {
			get { return (int)GetValue (PresetCCTProperty); }
			set { SetValue (PresetCCTProperty, value); }
		}
		public static readonly DependencyProperty CCTLimitProperty = DependencyProperty.Register ("CCTLimit", typeof(int), typeof(WhiteColorPicker), new FrameworkPropertyMetadata (0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
		public int CCTLimit {
			get { return (int)GetValue (CCTLimitProperty); }
			set { SetValue (CCTLimitProperty, value); }
		}
		public static readonly DependencyProperty HasCCTLimitProperty = DependencyProperty.Register ("HasCCTLimit", typeof(bool), typeof(WhiteColorPicker), new FrameworkPropertyMetadata (false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
		public bool HasCCTLimit {
			get { return (bool)GetValue (HasCCTLimitProperty); }
			set { SetValue (HasCCTLimitProperty, value); }
		}
		public static readonly DependencyProperty MinimumCCTProperty = DependencyProperty.Register ("MinimumCCT", typeof(int), typeof(WhiteColorPicker), new FrameworkPropertyMetadata (0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
		public int MinimumCCT {
			get { return (int)GetValue (MinimumCCTProperty); }
			set { SetValue (MinimumCCTProperty, value); }
		}

		// Holds the selected chromaticity x, not a pixel offset. UpdateColor writes it, and an
		// outside change replaces only x through SetXYPoint.
		public static readonly DependencyProperty OffsetXProperty = DependencyProperty.Register("OffsetX", typeof(double), typeof(WhiteColorPicker), new FrameworkPropertyMetadata((double)0f, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnOffsetXChanged));
		public double OffsetX {
			get { return (double)GetValue(OffsetXProperty); }
			set { SetValue(OffsetXProperty, value); }
		}

		public static readonly DependencyProperty OffsetYProperty = DependencyProperty.Register("OffsetY", typeof(double), typeof(WhiteColorPicker), new FrameworkPropertyMetadata((double)0f, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnOffsetYChanged));
		public double OffsetY {
			get { return (double)GetValue(OffsetYProperty); }
			set { SetValue(OffsetYProperty, value); }
		}
		
		// Defaults to (0, 0). OnApplyTemplate and each return to visible or enabled push the
		// current value through SetXYPoint, so a value bound while hidden or disabled is still
		// applied.
		public static readonly DependencyProperty SelectedXYPointProperty = DependencyProperty.Register ("SelectedXYPoint", typeof(Point), typeof(WhiteColorPicker), new FrameworkPropertyMetadata (new Point (), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSelectedXYPointChanged));
		public Point SelectedXYPoint {
			get { return (Point)GetValue (SelectedXYPointProperty); }
			set { SetValue (SelectedXYPointProperty, value); }
		}

		public static readonly DependencyProperty SelectedCCTProperty = DependencyProperty.Register ("SelectedCCT", typeof(int), typeof(WhiteColorPicker), new FrameworkPropertyMetadata (0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSelectedCCTChanged));
		public int SelectedCCT {
			get { return (int)GetValue (SelectedCCTProperty); }
			set { SetValue (SelectedCCTProperty, value); }
		}

		public static readonly DependencyProperty SelectedUVDeltaProperty = DependencyProperty.Register ("SelectedUVDelta", typeof(double), typeof(WhiteColorPicker), new FrameworkPropertyMetadata (0d, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSelectedUVDeltaChanged));
		public double SelectedUVDelta {
			get { return (double)GetValue (SelectedUVDeltaProperty); }
			set {
				// Values within ±0.00001 snap to exactly 0; for example, 0.000004 becomes 0.0.
				// Only assignments through this setter, such as the one in UpdateColor, are
				// snapped, because bindings set the dependency property directly.
				value = (value >= -0.00001f && value <= 0.00001f) ? 0.0 : value;
				SetValue (SelectedUVDeltaProperty, value);
			}
		}

		public static readonly DependencyProperty SelectedUVPrimeDeltaProperty = DependencyProperty.Register ("SelectedUVPrimeDelta", typeof(double), typeof(WhiteColorPicker), new FrameworkPropertyMetadata (0d, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSelectedUVPrimeDeltaChanged));
		public double SelectedUVPrimeDelta {
			get { return (double)GetValue (SelectedUVPrimeDeltaProperty); }
			set {
				value = (value >= -0.00001f && value <= 0.00001f) ? 0.0 : value;
				SetValue (SelectedUVPrimeDeltaProperty, value);
			}
		}

		// UpdateColor replaces this brush with a new one on every update and freezes it.
		public static readonly DependencyProperty SelectedRgbBrushProperty = DependencyProperty.Register ("SelectedRgbBrush", typeof(SolidColorBrush), typeof(WhiteColorPicker), new PropertyMetadata ());
		public SolidColorBrush SelectedRgbBrush {
			get { return (SolidColorBrush)GetValue (SelectedRgbBrushProperty); }
			set { SetValue (SelectedRgbBrushProperty, value); }
		}

		public static readonly DependencyProperty SelectedHexidecimalProperty = DependencyProperty.Register ("SelectedHexidecimal", typeof(string), typeof(WhiteColorPicker), new FrameworkPropertyMetadata (null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSelectedHexidecimalChanged));
		public string SelectedHexidecimal {
			get { return (string)GetValue (SelectedHexidecimalProperty); }
			set { SetValue (SelectedHexidecimalProperty, value); }
		}

		// The three geometries are rebuilt in UpdatePaths each time the canvas size changes.
		public static readonly DependencyProperty SelectableAreaPathProperty = DependencyProperty.Register ("SelectableAreaPath", typeof(PathGeometry), typeof(WhiteColorPicker), new PropertyMetadata ());
		public PathGeometry SelectableAreaPath {
			get { return (PathGeometry)GetValue (SelectableAreaPathProperty); }
			set { SetValue (SelectableAreaPathProperty, value); }
		}

		public static readonly DependencyProperty BlackBodyCurvePathProperty = DependencyProperty.Register ("BlackBodyCurvePath", typeof(PathGeometry), typeof(WhiteColorPicker), new PropertyMetadata ());
		public PathGeometry BlackBodyCurvePath {
			get { return (PathGeometry)GetValue (BlackBodyCurvePathProperty); }
			set { SetValue (BlackBodyCurvePathProperty, value); }
		}

		public static readonly DependencyProperty SpectralLocusPathProperty = DependencyProperty.Register ("SpectralLocusPath", typeof(PathGeometry), typeof(WhiteColorPicker), new PropertyMetadata ());
		public PathGeometry SpectralLocusPath {
			get { return (PathGeometry)GetValue (SpectralLocusPathProperty); }
			set { SetValue (SpectralLocusPathProperty, value); }
		}
		#endregion

		#region Public
		public WhiteColorPicker ()
		{
			
		}

		static WhiteColorPicker()
		{
			// Makes WPF look up the default style keyed to this type, which supplies the template
			// and its named parts.
			DefaultStyleKeyProperty.OverrideMetadata(typeof(WhiteColorPicker), new FrameworkPropertyMetadata(typeof(WhiteColorPicker)));
		}

		public override void OnApplyTemplate ()
		{
			base.OnApplyTemplate ();

			// monitor enables
			IsVisibleChanged -= HandleIsVisibleChanged;
			IsVisibleChanged += HandleIsVisibleChanged;

			IsEnabledChanged -= HandleIsEnabledChanged;
			IsEnabledChanged += HandleIsEnabledChanged;

			// find template objects
			FindBorder ();
			FindCanvas ();
			FindSelector ();
			FindCCTSlider ();
			FindTintSlider ();
			FindVibrancySlider ();
			FindSpectralPresets ();
			AttachButton (ref _advancedButton, COLORPICKER_SAVE_CONTENT_BUTTON, AdvancedButtonClick);
			// Direct cast: if the part exists with another type this throws, and if it is missing
			// the field is null.
			_saveUserControl = (MouseHorizontalAdornerControl)GetTemplateChild (COLORPICKER_SAVE_CONTENT);

			// Pushes the current bound point through the model so the selector and text fields
			// match it once the parts exist.
			SetXYPoint (SelectedXYPoint);
		}

		protected override void OnKeyDown(KeyEventArgs eventArgs)
		{
			base.OnKeyDown(eventArgs);
			// Only keys from text boxes inside the control matter. Each box is committed on Return
			// or Tab, and the box is identified by its Name.
			if (!(eventArgs.OriginalSource is TextBox))
				return;

			TextBox source = (TextBox)eventArgs.OriginalSource;
			if (eventArgs.Key != Key.Return && eventArgs.Key != Key.Tab)
				return;

			if (source.Name == COLORPICKER_HEX_TEXTBOX) {
				SetHexidecimal (source.Text);
				return;
			}

			if (source.Name == COLORPICKER_CCT_TEXTBOX) {
				int integer;
				// Text that does not parse is ignored, leaving the model and the text box
				// unchanged until the next valid commit.
				try {
					integer = Convert.ToInt32 (source.Text);
				} catch {
					return;
				}
				SetCCT (integer);
				return;
			}

			if (source.Name == COLORPICKER_TINT_TEXTBOX) {
				double real;
				try {
					real = Convert.ToDouble (source.Text);
				} catch {
					return;
				}
				// The tint box feeds the u′v′ delta, not the plain UV delta used by the tint
				// reset.
				SetUVPrimeDelta (real);
				return;
			}

			if (source.Name == COLORPICKER_CHROMATICITY_TEXTBOX_X) {
				double real;
				try {
					real = Convert.ToDouble (source.Text);
				} catch {
					return;
				}
				// Only x changes; y is taken from the model, so the other coordinate keeps its
				// current value.
				SetXYPoint (new Point (real, _color.XYPoint.Y));
				return;
			}

			if (source.Name == COLORPICKER_CHROMATICITY_TEXTBOX_Y) {
				double real;
				try {
					real = Convert.ToDouble (source.Text);
				} catch {
					return;
				}
				SetXYPoint (new Point (_color.XYPoint.X, real));
				return;
			}

			// Vibrancy text is clamped and written back but never reaches _color, and UpdateColor
			// is not called.
			if (source.Name == COLORPICKER_VIBRANCY_TEXTBOX) {
				int integer = 0;
				try {
					integer = Convert.ToInt32 (source.Text);
				} catch {
					return;
				}
				// Clamps to 0–100, so "150" becomes "100" and "-5" becomes "0". The text is then
				// rewritten and focus moves on.
				integer = Math.Max (integer, 0);
				integer = Math.Min (integer, 100);
				source.Text = integer.ToString ();
				source.MoveFocus (new TraversalRequest (FocusNavigationDirection.Next));
				return;
			}
		}
		#endregion

		#region Private
		void FindBorder()
		{
			// Unhooking the previous border first keeps a reapplied template from leaving handlers
			// on a border that is no longer shown.
			if (_border != null)
				_border.SizeChanged -= BorderSizeChanged;

			_border = (Border)GetTemplateChild(COLORPICKER_CIE1931_BORDER);
			if (_border == null)
				return;

			_border.SizeChanged += BorderSizeChanged;
		}

		void FindCanvas()
		{
			if (_canvas != null) {
				_canvas.MouseLeftButtonDown -= CanvasMouseLeftButtonDown;
				_canvas.MouseLeftButtonUp -= CanvasMouseLeftButtonUp;
				_canvas.MouseMove -= CanvasMouseMove;
				_canvas.SizeChanged -= CanvasSizeChanged;
			}

			_canvas = (Canvas)GetTemplateChild (COLORPICKER_CIE1931_CANVAS);
			if (_canvas == null)
				return;

			_canvas.MouseLeftButtonDown += CanvasMouseLeftButtonDown;
			_canvas.MouseLeftButtonUp += CanvasMouseLeftButtonUp;
			_canvas.MouseMove += CanvasMouseMove;
			_canvas.SizeChanged += CanvasSizeChanged;
		}

		void FindSelector()
		{
			// Named _offsetter because its RenderTransform moves the selector across the canvas.
			_offsetter = (Canvas)GetTemplateChild(COLORPICKER_CIE1931_SELECTOR);
			if (_offsetter == null)
				return;

			// Half of the selector's declared Width and Height becomes the centring offset
			// subtracted before each translation.
			_lastPointerPos = new Point() {
				X = _offsetter.Width / 2,
				Y = _offsetter.Height / 2
			};
		}
		
		void FindCCTSlider()
		{
			// UNFORTUNATELY, we haven't figured out a more universal mechanism to override these templates than
			// this approach.  It is very fragile.
			if (_cctSlider != null) {
				_cctSlider.ValueChanged -= CCTSliderValueChanged;
				var track = (Track)_cctSlider.Template.FindName ("PART_Track", _cctSlider);
				track.Thumb.DragStarted -= CCTSliderDragStarted;
				track.Thumb.DragCompleted -= CCTSliderDragCompleted;
			}
			_cctSlider = (Slider)GetTemplateChild(COLORPICKER_CCT_SLIDER);
			if (_cctSlider == null)
				return;
			// Forces the slider's own template to be built so its PART_Track and thumb exist
			// before FindName and the drag hooks run.
			_cctSlider.ApplyTemplate ();
			_cctSlider.ValueChanged += CCTSliderValueChanged;
			{
				var track = (Track)_cctSlider.Template.FindName ("PART_Track", _cctSlider);
				track.Thumb.DragStarted += CCTSliderDragStarted;
				track.Thumb.DragCompleted += CCTSliderDragCompleted;
			}
		}
		void FindTintSlider ()
		{
			// UNFORTUNATELY, we haven't figured out a more universal mechanism to override these templates than
			// this approach.  It is very fragile.
			if (_tintSlider != null) {
				_tintSlider.ValueChanged -= TintSliderValueChanged;
				var track = (Track)_tintSlider.Template.FindName ("PART_Track", _tintSlider);
				track.Thumb.DragStarted -= TintSliderDragStarted;
				track.Thumb.DragCompleted -= TintSliderDragCompleted;
			}
			_tintSlider = (Slider)GetTemplateChild (COLORPICKER_TINT_SLIDER);
			if (_tintSlider == null)
				return;
			_tintSlider.ApplyTemplate ();
			_tintSlider.ValueChanged += TintSliderValueChanged;
			{
				var track = (Track)_tintSlider.Template.FindName ("PART_Track", _tintSlider);
				track.Thumb.DragStarted += TintSliderDragStarted;
				track.Thumb.DragCompleted += TintSliderDragCompleted;
			}
		}

		void FindVibrancySlider()
		{
			// UNFORTUNATELY, we haven't figured out a more universal mechanism to override these templates than
			// this approach.  It is very fragile.
			if (_vibrancySlider != null) {
				_vibrancySlider.ValueChanged -= VibrancySliderValueChanged;
				var track = (Track)_vibrancySlider.Template.FindName ("PART_Track", _vibrancySlider);
				track.Thumb.DragStarted -= VibrancySliderDragStarted;
				track.Thumb.DragCompleted -= VibrancySliderDragCompleted;
			}
			_vibrancySlider = (Slider)GetTemplateChild(COLORPICKER_VIBRANCY_SLIDER);
			if (_vibrancySlider == null)
				return;
			_vibrancySlider.ApplyTemplate ();
			_vibrancySlider.ValueChanged += VibrancySliderValueChanged;
			{
				var track = (Track)_vibrancySlider.Template.FindName ("PART_Track", _vibrancySlider);
				track.Thumb.DragStarted += VibrancySliderDragStarted;
				track.Thumb.DragCompleted += VibrancySliderDragCompleted;
			}
		}

		void FindSpectralPresets ()
		{
			int x = 0;
			// A new array is allocated on each template application. AttachButton therefore sees
			// null slots and cannot unhook buttons from a previous template.
			_spectralPresets = new Button[SPECTRAL_PRESETS_SUPPORTED];
			AttachPresetButton (ref _spectralPresets[x++], COLORPICKER_CCT2000K, PresetButtonClick, 2000);
			AttachPresetButton (ref _spectralPresets[x++], COLORPICKER_CCT2700K, PresetButtonClick, 2700);
			AttachPresetButton (ref _spectralPresets[x++], COLORPICKER_CCT3000K, PresetButtonClick, 3000);
			AttachPresetButton (ref _spectralPresets[x++], COLORPICKER_CCT3500K, PresetButtonClick, 3500);
			AttachPresetButton (ref _spectralPresets[x++], COLORPICKER_CCT4000K, PresetButtonClick, 4000);
			AttachPresetButton (ref _spectralPresets[x++], COLORPICKER_CCT4500K, PresetButtonClick, 4500);
			AttachPresetButton (ref _spectralPresets[x++], COLORPICKER_CCT5000K, PresetButtonClick, 5000);
			// Array order does not matter here, because each button's CCT travels in its Tag, not
			// its index.
			AttachPresetButton (ref _spectralPresets[x++], COLORPICKER_CCT7500K, PresetButtonClick, 7500);
			AttachPresetButton (ref _spectralPresets [x++], COLORPICKER_CCT6500K, PresetButtonClick, 6500);
			// The last call uses x without incrementing, so ten buttons occupy indexes 0 through
			// 9.
			AttachPresetButton (ref _spectralPresets [x], COLORPICKER_CCT10000K, PresetButtonClick, 10000);
		}

		void AttachPresetButton(ref Button button, string name, RoutedEventHandler onClick, int cct)
		{
			AttachButton (ref button, name, onClick);
			if (button != null) {
				// The Tag carries the preset CCT as an int, which PresetButtonClick unboxes.
				button.Tag = cct;
			}
		}

		void AttachButton(ref Button button, string name, RoutedEventHandler onClick)
		{
			// The ref parameter lets this replace the caller's field or array slot after unhooking
			// the handler from the old button.
			if (button != null) {
				button.Click -= onClick;
			}
			button = (Button)GetTemplateChild (name);
			if (button == null) {
				return;
			}
			button.Click += onClick;
		}

		void HandleIsVisibleChanged (object sender, DependencyPropertyChangedEventArgs e)
		{
			// Changes made while hidden were refused by CanUpdate, so showing the control pushes
			// the bound point again.
			bool visible = (bool)e.NewValue;
			if (visible) {
				SetXYPoint (SelectedXYPoint);
				if (ResetTintOnShow) {
					// Runs after the point is restored, so the tint reset applies on top of the
					// bound position.
					SetUVDelta (0.0);
				}
			}
		}

		void HandleIsEnabledChanged (object sender, DependencyPropertyChangedEventArgs e)
		{
			bool enabled = (bool)e.NewValue;
			if (enabled) {
				SetXYPoint (SelectedXYPoint);
			}
		}

		void PresetButtonClick (object sender, RoutedEventArgs e)
		{
			Button button = (Button)sender;
			// Sets CCT and a zero u′v′ delta together, so one UpdateColor sees both values instead
			// of an intermediate state.
			SetCCTAndUVPrimeDelta ((int)button.Tag, 0.0);
		}

		void PresetCCTButtonClick (object sender, RoutedEventArgs e)
		{
			Button button = (Button)sender;
			SetPresetCCT ((int)button.Tag);
		}

		void AdvancedButtonClick (object sender, RoutedEventArgs e)
		{
			// Clicking the save-content button toggles whether the horizontal adorner control is
			// attached.
			_saveUserControl.IsAttached = !_saveUserControl.IsAttached;
		}

		void CCTSliderValueChanged (object sender, RoutedPropertyChangedEventArgs<double> e)
		{
			// Outside a drag (keyboard, or a click on the track) each value change raises the
			// command. During a drag or canvas press the static flag holds it back.
			if (!_noSliderChanged && SliderValueChangedCommand != null) {
				SliderValueChangedCommand.Execute (this);
			}
		}

		void CCTSliderDragStarted (object o, DragStartedEventArgs e)
		{
			// Holds back per-value command calls for the whole drag.
			_noSliderChanged = true;
		}

		void CCTSliderDragCompleted (object o, DragCompletedEventArgs e)
		{
			// Raises the command once with the final value, then clears the flag so later non-drag
			// changes report again.
			if (SliderValueChangedCommand != null) {
				SliderValueChangedCommand.Execute (this);
			}
			_noSliderChanged = false;
		}

		void TintSliderValueChanged (object sender, RoutedPropertyChangedEventArgs<double> e)
		{
			if (!_noSliderChanged && SliderValueChangedCommand != null) {
				SliderValueChangedCommand.Execute (this);
			}
		}

		void TintSliderDragStarted (object o, DragStartedEventArgs e)
		{
			_noSliderChanged = true;
		}

		void TintSliderDragCompleted (object o, DragCompletedEventArgs e)
		{
			if (SliderValueChangedCommand != null) {
				SliderValueChangedCommand.Execute (this);
			}
			_noSliderChanged = false;
		}

		void VibrancySliderValueChanged (object sender, RoutedPropertyChangedEventArgs<double> e)
		{
			if (!_noSliderChanged && SliderValueChangedCommand != null) {
				SliderValueChangedCommand.Execute (this);
			}
		}

		void VibrancySliderDragStarted (object o, DragStartedEventArgs e)
		{
			_noSliderChanged = true;
		}

		void VibrancySliderDragCompleted (object o, DragCompletedEventArgs e)
		{
			if (SliderValueChangedCommand != null) {
				SliderValueChangedCommand.Execute (this);
			}
			_noSliderChanged = false;
		}

		void BorderSizeChanged(object sender, SizeChangedEventArgs e)
		{
			// Runs only once per control instance, because sizeChanged is never set back to true.
			if (!sizeChanged)
				return;

			sizeChanged = false;

			Size borderSize = e.NewSize;
			// Aspect is height over width. With a matching ratio or MaintainAspectRatio off, the
			// canvas takes the new size and the border gets 2 extra units on each side.
			double aspect = borderSize.Height / borderSize.Width;
			if (aspect == COLORPICKER_ASPECT_RATIO || !MaintainAspectRatio) {
				_border.Width = borderSize.Width + 2;
				_border.Height = borderSize.Height + 2;

				_canvas.Width = borderSize.Width;
				_canvas.Height = borderSize.Height;
			} else {
				// Picks the larger of two 0.75 shapes. For a 400×400 border, wide is 400×300 and
				// tall is 533.3×400, so tall wins: the canvas becomes 533.3×400 and the border
				// 535.3×402.
				Size wideResult = new Size(borderSize.Width, borderSize.Width * COLORPICKER_ASPECT_RATIO);
				Size tallResult = new Size(borderSize.Height / COLORPICKER_ASPECT_RATIO, borderSize.Height);
				borderSize = (wideResult.Width > tallResult.Width) ? wideResult : tallResult;
				_border.Width = borderSize.Width + 2;
				_border.Height = borderSize.Height + 2;

				_canvas.Width = borderSize.Width;
				_canvas.Height = borderSize.Height;
			}
		}
		void CanvasMouseLeftButtonDown (object sender, MouseButtonEventArgs e)
		{
			// Setting the static flag here holds back slider commands while the selector is
			// dragged across the canvas.
			_noSliderChanged = true;
			_lastMouseDownScreenPos = e.GetPosition (_canvas);

			MoveSelectorToMouse (_lastMouseDownScreenPos, true);
			// Capturing the mouse keeps move and release events arriving when the pointer leaves
			// the canvas; ScreenToChromaticity clamps those positions to the edge.
			_canvas.CaptureMouse ();
		}

		void CanvasMouseLeftButtonUp (object sender, MouseButtonEventArgs e)
		{
			// Raises the command once for the whole canvas drag, then clears the flag and releases
			// capture.
			if (SliderValueChangedCommand != null) {
				SliderValueChangedCommand.Execute (this);
			}
			_noSliderChanged = false;
			_canvas.ReleaseMouseCapture ();
		}

		void CanvasMouseMove (object sender, MouseEventArgs e)
		{
			if (e.LeftButton == MouseButtonState.Pressed) {
				Point point = e.GetPosition (_canvas);
				// Moves only when the pointer has travelled more than 4 units on either axis since
				// the last accepted point. From (100,100), moving to (103,102) is ignored and
				// moving to (105,100) is applied.
				if (Math.Abs (point.X - _lastMouseDownScreenPos.X) > 4 || Math.Abs (point.Y - _lastMouseDownScreenPos.Y) > 4) {
					MoveSelectorToMouse (point, true);
					_lastMouseDownScreenPos = point;
				}
				Mouse.Synchronize ();
			}
		}

		void CanvasSizeChanged (object sender, SizeChangedEventArgs e)
		{
			// Converts the stored fractions into pixels for the new size. For example, (0.5, 0.25)
			// on a 400×300 canvas becomes (200, 75); UpdatePaths then hands this to
			// MoveSelectorToMouse, which turns it back into fractions.
			_offset = new Point() {
				X = _offset.X * e.NewSize.Width,
				Y = _offset.Y * e.NewSize.Height
			};
			UpdatePaths ();
		}

		void UpdatePaths()
		{
			// Uses the canvas's Width and Height properties, which BorderSizeChanged sets, not its
			// ActualWidth and ActualHeight.
			Rect canvasRect = new Rect (0, 0, _canvas.Width, _canvas.Height);
			// With updatePoint false, a redraw only moves the selector and leaves the selected
			// color alone.
			MoveSelectorToMouse (_offset, false);
			SelectableAreaPath = CIE1931DiagramUtilities.CreateSelectableAreaPathGeometry (_sRGBTopLeft, _sRGBBottomRight, _primaries [0], _primaries [1], canvasRect);
			BlackBodyCurvePath = CIE1931DiagramUtilities.CreateBlackBodyCurvePathGeometry (_sRGBTopLeft, _sRGBBottomRight, _primaries [0], _primaries [1], canvasRect);
			SpectralLocusPath = CIE1931DiagramUtilities.CreateSpectralLocusPathGeometry (_sRGBTopLeft, _sRGBBottomRight, canvasRect, false);
		}

		void MoveSelectorToPoint(Point point, bool updatePoint)
		{
			if (_canvas == null)
				return;

			// Maps chromaticity into canvas fractions, with y flipped. For example, (0.3127,
			// 0.3290) gives x = 0.0927/0.40 ≈ 0.232 and y = 1 − 0.099/0.30 = 0.67, which is about
			// (92.7, 201) on a 400×300 canvas.
			_offset.X = (point.X - _sRGBTopLeft.X) / _cmykDistance.X;
			_offset.Y = 1.0 - (point.Y - _sRGBTopLeft.Y) / _cmykDistance.Y;
			Point ps = new Point (_offset.X * _canvas.Width, _offset.Y * _canvas.Height);
			// Subtracting half the selector's size centres it on the computed pixel.
			ps.X -= _lastPointerPos.X;
			ps.Y -= _lastPointerPos.Y;
			_offsetter.RenderTransform = new TranslateTransform (ps.X, ps.Y);
			// Callers that only redraw pass false. A true value goes back through SetXYPoint with
			// _isMouseUpdate set.
			if (updatePoint) {
				_isMouseUpdate = true;
				SetXYPoint (point);
				_isMouseUpdate = false;
			}
		}
		void MoveSelectorToMouse(Point mousePos, bool updatePoint)
		{
			Point position;
			// The mouse point is clamped in place, _offset receives its fractions, and r is the
			// matching chromaticity.
			Point r = ScreenToChromaticity (ref mousePos, out position);
			_offsetter.RenderTransform = new TranslateTransform (mousePos.X - _lastPointerPos.X, mousePos.Y - _lastPointerPos.Y);
			_offset.X = position.X;
			_offset.Y = position.Y;
			if (updatePoint) {
				_isMouseUpdate = true;
				SetXYPoint (r);
				_isMouseUpdate = false;
			}
		}

		Point ScreenToChromaticity(ref Point s, out Point t)
		{
			t = default(Point);
			if (_canvas == null || _offsetter == null)
				return default(Point);

			// The ref parameter means the clamp also moves the caller's point, so the selector
			// translation never leaves the canvas.
			if (s.X < 0)
				s.X = 0;
			if (s.Y < 0)
				s.Y = 0;
			if (s.X > _canvas.ActualWidth)
				s.X = _canvas.ActualWidth;
			if (s.Y > _canvas.ActualHeight)
				s.Y = _canvas.ActualHeight;

			// Fractions of the rendered canvas size, 0 to 1 on each axis.
			t.X = s.X / _canvas.ActualWidth;
			t.Y = s.Y / _canvas.ActualHeight;

			double xrefDist = (_sRGBBottomRight.X - _sRGBTopLeft.X) * t.X;
			// The y fraction is inverted because canvas y runs downward. On a 400×300 canvas,
			// (200, 75) gives t = (0.5, 0.25) and chromaticity (0.22 + 0.40×0.5, 0.23 + 0.30×0.75)
			// = (0.42, 0.455).
			double yrefDist = (_sRGBBottomRight.Y - _sRGBTopLeft.Y) * (1 - t.Y);

			return new Point(_sRGBTopLeft.X + xrefDist, _sRGBTopLeft.Y + yrefDist);
		}

		bool CanUpdate ()
		{
			// Refuses while UpdateColor is pushing values and while the control is disabled or
			// hidden. Changes in those states are dropped until the visibility or enable handlers
			// push SelectedXYPoint again.
			return !_isUpdating && IsEnabled && IsVisible;
		}

		void UpdateCCTLimit ()
		{
			// Without HasCCTLimit, or at 1700 K and above, the limit is 100. Below that it falls
			// in integer steps over three bands: 1600 gives 92, 1500 gives 74, 1400 gives 35, and
			// anything lower stays 35.
			if (_color.CCT >= _minCCTFor100PctTint || !HasCCTLimit) {
				CCTLimit = 100;
			} else if (_color.CCT < _minCCTFor100PctTint && _color.CCT >= 1600) {
				// Integer arithmetic: at 1650 K, 50×8/100 = 4, so the limit is 96; at 1699 K it is
				// 99.
				CCTLimit = (_color.CCT - 1600) * 8 / 100 + 92;
			} else if (_color.CCT < 1600 && _color.CCT >= 1500) {
				CCTLimit = (_color.CCT - 1500) * 18 / 100 + 74;
			} else if (_color.CCT < 1500 && _color.CCT >= 1400) {
				CCTLimit = (_color.CCT - 1400) * 39 / 100 + 35;
			} else {
				CCTLimit = 35;
			}
		}

		void UpdateColor()
		{
			bool adjusted = false;

			/*
			 * Check if the selected color is outside of the range of the picker 
			 */
			Point result;

			result = new Point ();
			// The gamut check against the three primaries is skipped only when the CCT limit is on
			// and CCT is 2000 or less. Any different result replaces the point and marks it
			// adjusted.
			if (!HasCCTLimit || _color.CCT > 2000) {
				result = LuminanceConverter.FindSelectedColor(_color.XYPoint, _primaries);
				if (!result.Equals(_color.XYPoint))
				{
					adjusted = true;
					_color.XYPoint = result;
				}
			}

			int minimumCCT = MinimumCCT;
			// A MinimumCCT of 0 means unset: it falls back to 2000, or to 1400 when the CCT limit
			// is on.
			if (minimumCCT == 0) {
				if (!HasCCTLimit) {
					minimumCCT = 2000;
				} else {
					minimumCCT = 1400;
				}
			}

			// Recomputes the point from the model's CCT and UV delta. A result that differs from
			// the current point replaces it, so CCT and tint win over the point set just before.
			result = LuminanceConverter.FindXYPoint(_color.CCT, _color.UVDelta, minimumCCT);

			if (!result.Equals(_color.XYPoint)) {
				adjusted = true;
				_color.XYPoint = result;
			}

			// Everything below writes dependency properties whose callbacks call Set* methods;
			// this flag makes them return at once.
			_isUpdating = true;
			UpdateCCTLimit ();
			// UpdateCCTLimit runs first so CCTLimit is current before the Selected* values are
			// published.
			SelectedXYPoint = _color.XYPoint;
			SelectedCCT = _color.CCT;
			SelectedUVDelta = _color.UVDelta;
			SelectedUVPrimeDelta = _color.UVPrimeDelta;
			SelectedHexidecimal = _color.HexidecimalString;
			SelectedRgbBrush = new SolidColorBrush (_color.RgbColor);
			SelectedRgbBrush.Freeze ();

			// Keyboard, preset and binding changes always move the selector. A mouse change moves
			// it only when the point was corrected, so the pointer and selector stay together
			// otherwise.
			if (!_isMouseUpdate || adjusted) {
				MoveSelectorToPoint (_color.XYPoint, false);
			}

			// Mirrors the published point into OffsetX and OffsetY; their callbacks are blocked by
			// _isUpdating.
			OffsetX = SelectedXYPoint.X;
			OffsetY = SelectedXYPoint.Y;

			_isUpdating = false;
		}

		void SetXYPoint (Point p)
		{
			// Each Set* method writes one model value and calls UpdateColor, which publishes all
			// derived values together.
			if (!CanUpdate ()) {
				return;
			}

			_color.XYPoint = p;
			UpdateColor ();
		}

		void SetCCT (int cct)
		{
			if (!CanUpdate ()) {
				return;
			}

			_color.CCT = cct;
			UpdateColor ();
		}

		void SetCCTAndUVPrimeDelta(int cct, double uvDelta)
		{
			if (!CanUpdate())
			{
				return;
			}

			// Both values are written before the single UpdateColor, so the preset's zero tint
			// applies to the new CCT.
			_color.CCT = cct;
			_color.UVPrimeDelta = uvDelta;
			UpdateColor();
		}

		void SetPresetCCT(int cct)
		{
			PresetCCT = cct;
		}
		void SetUVDelta(double uvDelta)
		{
			if (!CanUpdate())
			{
				return;
			}

			// Used by the tint reset when the control becomes visible, and by outside changes to
			// SelectedUVDelta.
			_color.UVDelta = uvDelta;
			UpdateColor();
		}
		void SetUVPrimeDelta (double uvPrimeDelta)
		{
			if (!CanUpdate()) {
				return;
			}

			_color.UVPrimeDelta = uvPrimeDelta;
			UpdateColor ();
		}
		void SetHexidecimal (string hex)
		{
			if (!CanUpdate()) {
				return;
			}

			_color.HexidecimalString = hex;
			UpdateColor ();
		}
		#endregion
		#region Change Handling
		// Each static callback forwards the new value to the matching Set* method. While
		// UpdateColor is publishing values, _isUpdating makes these calls return at once, so only
		// outside changes reach the model.
		static void OnOffsetXChanged (DependencyObject sender, DependencyPropertyChangedEventArgs e)
		{
			var parent = sender as WhiteColorPicker;
			parent.SetXYPoint(new Point((double)e.NewValue, parent.SelectedXYPoint.Y));
		}
		static void OnOffsetYChanged (DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var parent = d as WhiteColorPicker;
			parent.SetXYPoint(new Point(parent.SelectedXYPoint.X, (double)e.NewValue));
		}
		static void OnSelectedXYPointChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
		{
			var parent = sender as WhiteColorPicker;
			parent.SetXYPoint((Point)e.NewValue);
		}

		// An outside CCT change keeps the model's current UV delta, which FindXYPoint in
		// UpdateColor then combines with the new CCT.
		static void OnSelectedCCTChanged (DependencyObject sender, DependencyPropertyChangedEventArgs e)
		{
			var parent = sender as WhiteColorPicker;
			parent.SetCCT((int)e.NewValue);
		}
		static void OnSelectedUVDeltaChanged (DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var parent = d as WhiteColorPicker;
			parent.SetUVDelta((double)e.NewValue);
		}
		static void OnSelectedUVPrimeDeltaChanged (DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var parent = d as WhiteColorPicker;
			parent.SetUVPrimeDelta((double)e.NewValue);
		}
		// The text is handed to the model as is; UpdateColor then publishes whatever point, CCT
		// and hex string the model holds afterwards.
		static void OnSelectedHexidecimalChanged (DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var parent = d as WhiteColorPicker;
			parent.SetHexidecimal((string)e.NewValue);
		}
		#endregion
	}
}
