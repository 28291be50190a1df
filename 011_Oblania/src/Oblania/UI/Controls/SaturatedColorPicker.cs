/*
 * Implements a templated WPF color picker that keeps one color, currentColor, in step across a
 * chromaticity map (x and y in 0..1), a hue/saturation canvas, a value/saturation canvas, a zoomed
 * grid of swatches, sliders and text boxes. OnApplyTemplate looks up the named template parts and
 * wires their mouse, size and slider-thumb handlers. Every input path ends in an Update* method,
 * which writes one representation into currentColor and then calls SetLuminanceToHSV. That method
 * forces full value, clamps the chromaticity to a polygon, publishes every Selected* dependency
 * property, moves the selectors and rebuilds the swatches. Releasing a mouse drag or finishing a
 * slider drag executes SelectCommand.
 */
using Oblania.UI.UIControls;
using Oblania.UI.Utilities;
using Oblania.Utils.ColorUtility;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace Oblania.UI.Controls {
    /// <summary>
    /// These attributes only advertise part names to tools. The lookups below go through
    /// GetTemplateChild with the string constants, so a renamed part has to be changed in the
    /// constant as well.
    /// </summary>
    [TemplatePart(Name = "CieSaturatedImage", Type = typeof(Image))]
    [TemplatePart(Name = "PART_SaveContent", Type = typeof(Control))]
    [TemplatePart(Name = "PART_SaveContentButton", Type = typeof(Button))]
    [TemplatePart(Name = "PART_CIE1931Canvas", Type = typeof(Canvas))]
    [TemplatePart(Name = "PART_CIE1931Selector", Type = typeof(Canvas))]
    [TemplatePart(Name = "PART_ValueSaturationCanvas", Type = typeof(Canvas))]
    [TemplatePart(Name = "PART_ValueSaturationSelector", Type = typeof(Canvas))]
    [TemplatePart(Name = "PART_HueSaturationCanvas", Type = typeof(Canvas))]
    [TemplatePart(Name = "PART_HueSaturationSelector", Type = typeof(Canvas))]
    [TemplatePart(Name = "PART_HueSaturationZoomBox", Type = typeof(Border))]
    [TemplatePart(Name = "PART_ZoomHueSaturationCanvas", Type = typeof(Canvas))]
    [TemplatePart(Name = "PART_ZoomOutButton", Type = typeof(System.Windows.Shapes.Rectangle))]
    [TemplatePart(Name = "PART_ZoomInButton", Type = typeof(System.Windows.Shapes.Rectangle))]
    [TemplatePart(Name = "PART_ZoomOutBorder", Type = typeof(Border))]
    [TemplatePart(Name = "PART_ZoomInBorder", Type = typeof(Border))]
    [TemplatePart(Name = "PART_HexadecimalTextBox", Type = typeof(TextBox))]
    [TemplatePart(Name = "PART_SaveContent", Type = typeof(MouseHorizontalAdornerControl))]
    public class SaturatedColorPicker : Control {
        private const string CieSaturatedImage = "CieSaturatedImage";
        private const string PART_CIE1931Canvas = "PART_CIE1931Canvas";
        private const string PART_CIE1931Selector = "PART_CIE1931Selector";
        private const string PART_ValueSaturationCanvas = "PART_ValueSaturationCanvas";
        private const string PART_ValueSaturationSelector = "PART_ValueSaturationSelector";
        private const string PART_HueSaturationCanvas = "PART_HueSaturationCanvas";
        private const string PART_HueSaturationSelector = "PART_HueSaturationSelector";
        private const string PART_HueSaturationZoomBox = "PART_HueSaturationZoomBox";
        private const string PART_ZoomHueSaturationCanvas = "PART_ZoomHueSaturationCanvas";
        private const string PART_ZoomOutButton = "PART_ZoomOutButton";
        private const string PART_ZoomInButton = "PART_ZoomInButton";
        private const string PART_ZoomOutBorder = "PART_ZoomOutBorder";
        private const string PART_ZoomInBorder = "PART_ZoomInBorder";
        private const string PART_HexadecimalTextBox = "PART_HexadecimalTextBox";
        private const string PART_ChromaticityXTextBox = "PART_ChromaticityXTextBox";
        private const string PART_ChromaticityYTextBox = "PART_ChromaticityYTextBox";
        private const string PART_HueTextBox = "PART_HueTextBox";
        private const string PART_SaturationTextBox = "PART_SaturationTextBox";
        private const string PART_ValueTextBox = "PART_ValueTextBox";
        private const string PART_RedTextBox = "PART_RedTextBox";
        private const string PART_GreenTextBox = "PART_GreenTextBox";
        private const string PART_BlueTextBox = "PART_BlueTextBox";
        private const string PART_HueSlider = "PART_HueSlider";
        private const string PART_SaturationSlider = "PART_SaturationSlider";
        private const string PART_ValueSlider = "PART_ValueSlider";
        private const string PART_RedSlider = "PART_RedSlider";
        private const string PART_GreenSlider = "PART_GreenSlider";
        private const string PART_BlueSlider = "PART_BlueSlider";
        private const string PART_SaveContentAdorner = "PART_SaveContentAdorner";
        private const string PART_SaveContent = "PART_SaveContent";
        private const string PART_SaveContentButton = "PART_SaveContentButton";
        private const float xyScaleFactor = 0.25F;
        /// <summary>
        /// Used twice: as the full HSV value that EnsureFullValue forces, and as the upper bound on
        /// integer saturation when swatch cells are generated.
        /// </summary>
        private const int hsvMaxValue = 255;
        private const double lDefaultMaxValue = 0;
        private const double hueDefaultMaxValue = 0;
        private const double saturationDefaultMaxValue = 1;
        private const double valueDefaultMaxValue = 1;
        /// <summary>
        /// Hue step per swatch column before zoom scaling. At the default ZoomFactor of 0.5,
        /// (int)(13 * 0.5) gives 6 hue units between neighbouring columns.
        /// </summary>
        private const int zoomSwatchSize = 13;
        /// <summary>
        /// Saturation step per swatch row before zoom scaling. At ZoomFactor 0.5, (int)(9 * 0.5)
        /// gives 4 saturation units between neighbouring rows.
        /// </summary>
        private const int numberOfHuesPerZoomMap = 9;
        /// <summary>
        /// Pixel edge of each swatch rectangle, and the divisor that sets the grid size. A 150 by
        /// 100 zoom canvas yields 9 columns and 6 rows after integer truncation.
        /// </summary>
        private const int zoomObjectWidth = 16;
        /// <summary>
        /// Serves both as the height/width aspect ratio forced on the color map and as the span of
        /// the luminance mapping, which sends canvas x 0..1 to value 0.25..1.0.
        /// </summary>
        private const double thirdByFifth = 0.75;

        /// <summary>
        /// Three-point polygon handed to LuminanceConverter.ClampToGamut when
        /// IsAdorningBuildingContent is false. Its first two points also go into the black-body
        /// curve geometry.
        /// </summary>
        private readonly List<Point> gamutPrimaries = new List<Point>() { new Point(0.6811, 0.3069), new Point(0.2559, 0.6001), new Point(0.1699, 0.1099) };
        /// <summary>
        /// Four corners of an axis-aligned box, used as the clamp polygon instead of gamutPrimaries
        /// while IsAdorningBuildingContent is true.
        /// </summary>
        private readonly List<Point> hue134Bounds = new List<Point>() { new Point(0.72, 0.001), new Point(0.72, 0.775), new Point(0.1, 0.775), new Point(0.1, 0.001) };

        /// <summary>
        /// Together with chromaticityMax and chromaticityScale these map the canvas unit square to
        /// chromaticity. With min 0, max 1 and scale 1 the mapping is the identity apart from the
        /// flipped Y axis.
        /// </summary>
        private readonly Point chromaticityMin = new Point(0F, 0F);
        private readonly Point chromaticityMax = new Point(1F, 1F);
        private readonly Point chromaticityScale = new Point(1F, 1F);
        /// <summary>
        /// Set while a drag on the map pushes a chromaticity, so that SetLuminanceToHSV leaves the
        /// selector where the mouse put it unless clamping moved the point.
        /// </summary>
        private bool isCieSelectorUpdating;
        /// <summary>
        /// True for the whole time SetLuminanceToHSV writes the Selected* properties. Their change
        /// callbacks route back into Update* methods, and ShouldHandlePropertyChanged makes those
        /// return at once while this is set.
        /// </summary>
        private bool isSelfUpdatingColor;
        /// <summary>
        /// Set only around UpdateRGB in the swatch click handler, so the grid under the pointer is
        /// not regenerated unless clamping changed the color.
        /// </summary>
        private bool isSwatchSelected;
        /// <summary>
        /// True during a canvas mouse capture or a slider thumb drag. Slider ValueChanged handlers
        /// skip SelectCommand while it is set, so a drag executes the command once, on
        /// DragCompleted.
        /// </summary>
        private bool isCaptured;
        private Image colorMapImage;
        private Canvas cieCanvas;
        private Canvas cieSelector;
        private Canvas valueSaturationCanvas;
        private Canvas valueSaturationSelector;
        private Canvas hueSaturationCanvas;
        private Canvas hueSaturationSelector;
        private Border hueSaturationZoomBox;
        private Canvas zoomHueSaturationCanvas;
        /// <summary>
        /// Indexed [column, row]. GetRect places row 0 at the bottom of the zoom canvas.
        /// </summary>
        private System.Windows.Shapes.Rectangle[,] swatches;
        private SaturatedColorData currentColor = new SaturatedColorData();
        /// <summary>
        /// Normally the selector position normalized to 0..1. The map's SizeChanged handler briefly
        /// scales it to pixels, and RefreshColormapPaths then converts it back through
        /// UpdateCanvasLocation.
        /// </summary>
        private Point cieSelectorPosition = new Point(0F, 0F);
        /// <summary>
        /// Half the selector's width and height, subtracted from every translation so the
        /// selector's centre, not its corner, sits on the chosen point.
        /// </summary>
        private Point cieSelectorOffset = new Point(0F, 0F);
        /// <summary>
        /// Last position that actually updated the map. MouseMove compares against it to apply the
        /// 4-pixel threshold.
        /// </summary>
        private Point lastMousePosition = new Point(0F, 0F);
        /// <summary>
        /// Normalized 0..1 selector positions, kept so each SizeChanged handler can re-place its
        /// selector at the same relative spot.
        /// </summary>
        private Point valueSaturationPosition = new Point(0F, 0F);
        private Point hueSaturationPosition = new Point(0F, 0F);
        /// <summary>
        /// Grid index of the swatch currently drawn with a white stroke. Both start at 0,0 before
        /// any grid exists.
        /// </summary>
        private int selectedSwatchX;
        private int selectedSwatchY;
        private System.Windows.Shapes.Rectangle zoomInButton;
        private System.Windows.Shapes.Rectangle zoomOutButton;
        private Border zoomOutBorder;
        private Border zoomInBorder;
        private Slider luminanceSlider;
        private Slider redSlider;
        private Slider greenSlider;
        private Slider blueSlider;
        private Slider chromaticityXSlider;
        private Slider chromaticityYSlider;
        private MouseHorizontalAdornerControl saveContentAdorner;
        private Button saveContentButton;
        /// <summary>
        /// Only OnSizeChanged reads this. While it is false, the image and map simply take whatever
        /// size arrives.
        /// </summary>
        private bool needsRegen;
        /// <summary>
        /// Cleared on the first OnSizeChanged and never set back in this class, so the aspect-ratio
        /// logic runs at most once per control instance.
        /// </summary>
        private bool shouldAllowSizing = true;
        public static readonly DependencyProperty SelectCommandProperty = DependencyProperty.Register("SelectCommand", typeof(ICommand), typeof(SaturatedColorPicker));
        public static readonly DependencyProperty PreviewMouseMoveCommandProperty = DependencyProperty.Register("PreviewMouseMoveCommand", typeof(ICommand), typeof(SaturatedColorPicker));
        public static readonly DependencyProperty CloseProperty = DependencyProperty.Register("Close", typeof(ICommand), typeof(SaturatedColorPicker));
        /// <summary>
        /// The chromaticity, RGB, HSV and hex properties bind two-way by default. Their callbacks
        /// feed the new value into the matching Update* method.
        /// </summary>
        public static readonly DependencyProperty SelectedChromaticityXProperty = DependencyProperty.Register("SelectedChromaticityX", typeof(double), typeof(SaturatedColorPicker), new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, new PropertyChangedCallback(OnChromaticityXChanged)));
        public static readonly DependencyProperty SelectedChromaticityYProperty = DependencyProperty.Register("SelectedChromaticityY", typeof(double), typeof(SaturatedColorPicker), new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, new PropertyChangedCallback(OnChromaticityYChanged)));
        public static readonly DependencyProperty SelectedXYPointProperty = DependencyProperty.Register("SelectedXYPoint", typeof(Point), typeof(SaturatedColorPicker), new FrameworkPropertyMetadata(new Point(), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, new PropertyChangedCallback(OnSelectedPointChanged)));
        /// <summary>
        /// Has no change callback. SetLuminanceToHSV always writes 100 to it.
        /// </summary>
        public static readonly DependencyProperty SelectedLuminanceProperty = DependencyProperty.Register("SelectedLuminance", typeof(int), typeof(SaturatedColorPicker), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty SelectedRedProperty = DependencyProperty.Register("SelectedRed", typeof(byte), typeof(SaturatedColorPicker), new FrameworkPropertyMetadata((byte)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, new PropertyChangedCallback(OnRedChanged)));
        public static readonly DependencyProperty SelectedGreenProperty = DependencyProperty.Register("SelectedGreen", typeof(byte), typeof(SaturatedColorPicker), new FrameworkPropertyMetadata((byte)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, new PropertyChangedCallback(OnGreenChanged)));
        public static readonly DependencyProperty SelectedBlueProperty = DependencyProperty.Register("SelectedBlue", typeof(byte), typeof(SaturatedColorPicker), new FrameworkPropertyMetadata((byte)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, new PropertyChangedCallback(OnBlueChanged)));
        public static readonly DependencyProperty SelectedHueProperty = DependencyProperty.Register("SelectedHue", typeof(int), typeof(SaturatedColorPicker), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, new PropertyChangedCallback(OnHueChanged)));
        public static readonly DependencyProperty SelectedSaturationProperty = DependencyProperty.Register("SelectedSaturation", typeof(int), typeof(SaturatedColorPicker), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, new PropertyChangedCallback(OnSaturationChanged)));
        public static readonly DependencyProperty SelectedValueProperty = DependencyProperty.Register("SelectedValue", typeof(int), typeof(SaturatedColorPicker), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, new PropertyChangedCallback(OnValueChanged)));
        /// <summary>
        /// Holds the raw string handed to UpdateHex. SetLuminanceToHSV writes back whatever
        /// currentColor.HexidecimalString returns.
        /// </summary>
        public static readonly DependencyProperty SelectedHexidecimalProperty = DependencyProperty.Register("SelectedHexidecimal", typeof(string), typeof(SaturatedColorPicker), new FrameworkPropertyMetadata((string)null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, new PropertyChangedCallback(OnHexChanged)));
        /// <summary>
        /// Replaced by a new frozen brush on every synchronization pass rather than mutated.
        /// </summary>
        public static readonly DependencyProperty SelectedRgbBrushProperty = DependencyProperty.Register("SelectedRgbBrush", typeof(SolidColorBrush), typeof(SaturatedColorPicker), new PropertyMetadata());
        /// <summary>
        /// Default 0.5. The callback regenerates the swatch grid. The 0..1 clamp lives only in the
        /// CLR setter, so bindings and direct SetValue calls store the value as given.
        /// </summary>
        public static readonly DependencyProperty ZoomFactorProperty = DependencyProperty.Register("ZoomFactor", typeof(double), typeof(SaturatedColorPicker), new PropertyMetadata(0.5D, new PropertyChangedCallback(OnZoomFactorChanged)));
        public static readonly DependencyProperty SelectableAreaPathProperty = DependencyProperty.Register("SelectableAreaPath", typeof(PathGeometry), typeof(SaturatedColorPicker), new PropertyMetadata());
        public static readonly DependencyProperty BlackBodyCurvePathProperty = DependencyProperty.Register("BlackBodyCurvePath", typeof(PathGeometry), typeof(SaturatedColorPicker), new PropertyMetadata());
        public static readonly DependencyProperty SelectablePrimariesPathProperty = DependencyProperty.Register("SelectablePrimariesPath", typeof(PathGeometry), typeof(SaturatedColorPicker), new PropertyMetadata());
        public static readonly DependencyProperty IsHue134CheckboxCheckedProperty = DependencyProperty.Register("IsHue134CheckboxChecked", typeof(bool), typeof(SaturatedColorPicker), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty SelectedHue134SetNameProperty = DependencyProperty.Register("SelectedHue134SetName", typeof(string), typeof(SaturatedColorPicker), new FrameworkPropertyMetadata((string)null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        /// <summary>
        /// Switches the clamp polygon to hue134Bounds and adds the extra ClampToBounds step in
        /// SetLuminanceToHSV.
        /// </summary>
        public static readonly DependencyProperty IsAdorningBuildingContentProperty = DependencyProperty.Register("IsAdorningBuildingContent", typeof(bool), typeof(SaturatedColorPicker), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Points DefaultStyleKey at this type so the theme style, and with it the template that
        /// supplies the named parts, is applied.
        /// </summary>
        static SaturatedColorPicker() {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SaturatedColorPicker), new FrameworkPropertyMetadata(typeof(SaturatedColorPicker)));
        }

        public ICommand SelectCommand { get { return (ICommand)GetValue(SelectCommandProperty); } set { SetValue(SelectCommandProperty, value); } }
        public ICommand PreviewMouseMoveCommand { get { return (ICommand)GetValue(PreviewMouseMoveCommandProperty); } set { SetValue(PreviewMouseMoveCommandProperty, value); } }
        public ICommand Close { get { return (ICommand)GetValue(CloseProperty); } set { SetValue(CloseProperty, value); } }
        public double SelectedChromaticityX { get { return (double)GetValue(SelectedChromaticityXProperty); } set { SetValue(SelectedChromaticityXProperty, value); } }
        public double SelectedChromaticityY { get { return (double)GetValue(SelectedChromaticityYProperty); } set { SetValue(SelectedChromaticityYProperty, value); } }
        public Point SelectedXYPoint { get { return (Point)GetValue(SelectedXYPointProperty); } set { SetValue(SelectedXYPointProperty, value); } }
        public int SelectedLuminance { get { return (int)GetValue(SelectedLuminanceProperty); } set { SetValue(SelectedLuminanceProperty, value); } }
        public byte SelectedRed { get { return (byte)GetValue(SelectedRedProperty); } set { SetValue(SelectedRedProperty, value); } }
        public byte SelectedGreen { get { return (byte)GetValue(SelectedGreenProperty); } set { SetValue(SelectedGreenProperty, value); } }
        public byte SelectedBlue { get { return (byte)GetValue(SelectedBlueProperty); } set { SetValue(SelectedBlueProperty, value); } }
        public int SelectedHue { get { return (int)GetValue(SelectedHueProperty); } set { SetValue(SelectedHueProperty, value); } }
        public int SelectedSaturation { get { return (int)GetValue(SelectedSaturationProperty); } set { SetValue(SelectedSaturationProperty, value); } }
        public int SelectedValue { get { return (int)GetValue(SelectedValueProperty); } set { SetValue(SelectedValueProperty, value); } }
        public string SelectedHexidecimal { get { return (string)GetValue(SelectedHexidecimalProperty); } set { SetValue(SelectedHexidecimalProperty, value); } }
        public SolidColorBrush SelectedRgbBrush { get { return (SolidColorBrush)GetValue(SelectedRgbBrushProperty); } set { SetValue(SelectedRgbBrushProperty, value); } }
        /// <summary>
        /// Clamps into 0..1 before storing. For example, 0.95 + 0.1 from the zoom-in button is
        /// stored as 1.0, and -0.05 becomes 0.
        /// </summary>
        public double ZoomFactor {
            get { return (double)GetValue(ZoomFactorProperty); }
            set {
                double clampValue = value;
                if (clampValue < 0) { clampValue = 0; }
                if (clampValue > 1) { clampValue = 1; }
                SetValue(ZoomFactorProperty, clampValue);
            }
        }
        public PathGeometry SelectableAreaPath { get { return (PathGeometry)GetValue(SelectableAreaPathProperty); } set { SetValue(SelectableAreaPathProperty, value); } }
        public PathGeometry BlackBodyCurvePath { get { return (PathGeometry)GetValue(BlackBodyCurvePathProperty); } set { SetValue(BlackBodyCurvePathProperty, value); } }
        public PathGeometry SelectablePrimariesPath { get { return (PathGeometry)GetValue(SelectablePrimariesPathProperty); } set { SetValue(SelectablePrimariesPathProperty, value); } }
        public bool IsHue134CheckboxChecked { get { return (bool)GetValue(IsHue134CheckboxCheckedProperty); } set { SetValue(IsHue134CheckboxCheckedProperty, value); } }
        public string SelectedHue134SetName { get { return (string)GetValue(SelectedHue134SetNameProperty); } set { SetValue(SelectedHue134SetNameProperty, value); } }
        public bool IsAdorningBuildingContent { get { return (bool)GetValue(IsAdorningBuildingContentProperty); } set { SetValue(IsAdorningBuildingContentProperty, value); } }

        /// <summary>
        /// Plain field wrapper with no change notification. Setting it has no effect until the next
        /// OnSizeChanged, which runs only once.
        /// </summary>
        public bool NeedsRegen {
            get { return needsRegen; }
            set { needsRegen = value; }
        }

        /// <summary>
        /// Force the aspect ratio for the color map.
        /// </summary>
        private void OnSizeChanged(object sender, SizeChangedEventArgs e) {

            // Resizing colorMapImage and cieCanvas below raises SizeChanged again. The flag stops
            // that from re-entering, and it also blocks every later resize.
            if (!shouldAllowSizing) {
                return;
            }

            shouldAllowSizing = false;

            Size size = e.NewSize;
            // With a 400 by 300 size the ratio is exactly 0.75 and the first branch copies the
            // size unchanged. The comparison is exact floating-point equality.
            double ratio = size.Height / size.Width;
            if (ratio == thirdByFifth || !NeedsRegen) {
                colorMapImage.Width = size.Width;
                colorMapImage.Height = size.Height;
                cieCanvas.Width = size.Width;
                cieCanvas.Height = size.Height;
            }
            else {
                // Two candidates: keep the width and derive the height, or keep the height and
                // derive the width. For 400 by 200, wFit is 400 by 300 and hFit is about 266.7 by
                // 200.
                Size wFit = new Size(size.Width, size.Width * thirdByFifth);
                Size hFit = new Size(size.Height / thirdByFifth, size.Height);
                // Takes the wider candidate, so in the 400 by 200 example the map becomes 400 by
                // 300 and is taller than the space it was given.
                size = wFit.Width > hFit.Width ? wFit : hFit;
                colorMapImage.Width = size.Width;
                colorMapImage.Height = size.Height;
                cieCanvas.Width = size.Width;
                cieCanvas.Height = size.Height;
            }
        }

        #region Event handlers for colormap window.
        /// <summary>
        /// Pushes the color for the clicked point immediately, then captures the mouse so moves and
        /// the button release outside the canvas still reach these handlers.
        /// </summary>
        private void PART_CIE1931Canvas_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            isCaptured = true;
            lastMousePosition = e.GetPosition(cieCanvas);
            UpdateCanvasLocation(lastMousePosition, true);
            cieCanvas.CaptureMouse();
        }

        /// <summary>
        /// Executes SelectCommand with the picker itself as the parameter before capture is
        /// released and isCaptured cleared.
        /// </summary>
        private void PART_CIE1931Canvas_MouseLeftButtonUp(object sender, MouseButtonEventArgs e) {
            if (SelectCommand != null) {
                SelectCommand.Execute(this);
            }

            isCaptured = false;
            cieCanvas.ReleaseMouseCapture();
        }

        private void PART_CIE1931Canvas_MouseMove(object sender, MouseEventArgs e) {
            if (e.LeftButton == MouseButtonState.Pressed) {
                Point currentPos = e.GetPosition(cieCanvas);
                // Moves of 4 pixels or less on both axes are ignored. From (100,100), a move to
                // (103,102) does nothing, while (105,100) updates and becomes the new reference
                // point.
                if (Math.Abs(currentPos.X - lastMousePosition.X) > 4 || Math.Abs(currentPos.Y - lastMousePosition.Y) > 4) {
                    UpdateCanvasLocation(currentPos, true);
                    lastMousePosition = currentPos;
                }
                // Asks WPF to re-evaluate mouse state after the selector moved under the pointer.
                // It runs on every pressed move, even when the threshold dropped the update.
                Mouse.Synchronize();
            }
        }

        /// <summary>
        /// Turns the stored normalized position into pixels for the new size. For example,
        /// (0.5,0.25) on a 400 by 300 canvas becomes (200,75); RefreshColormapPaths then re-places
        /// the selector from it.
        /// </summary>
        private void PART_CIE1931Canvas_SizeChanged(object sender, SizeChangedEventArgs e) {
            cieSelectorPosition = new Point(cieSelectorPosition.X * e.NewSize.Width, cieSelectorPosition.Y * e.NewSize.Height);
            RefreshColormapPaths();
        }

        /// <summary>
        /// Unlike the map, the value/saturation and hue/saturation canvases have no move threshold.
        /// Every pressed move pushes a color.
        /// </summary>
        private void PART_ValueSaturation_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            isCaptured = true;
            Point p = e.GetPosition(valueSaturationCanvas);
            UpdateValueSaturationLocation(p, true);
            valueSaturationCanvas.CaptureMouse();
        }

        private void PART_ValueSaturation_MouseLeftButtonUp(object sender, MouseButtonEventArgs e) {
            if (SelectCommand != null) {
                SelectCommand.Execute(this);
            }

            isCaptured = false;
            valueSaturationCanvas.ReleaseMouseCapture();
        }

        private void PART_ValueSaturation_MouseMove(object sender, MouseEventArgs e) {
            if (e.LeftButton == MouseButtonState.Pressed) {
                Point currentPos = e.GetPosition(valueSaturationCanvas);
                UpdateValueSaturationLocation(currentPos, true);
                Mouse.Synchronize();
            }
        }

        /// <summary>
        /// Re-places the selector at the same relative spot without pushing a color, because update
        /// is false.
        /// </summary>
        private void PART_ValueSaturation_SizeChanged(object sender, SizeChangedEventArgs e) {
            Point p = new Point(valueSaturationPosition.X * e.NewSize.Width, valueSaturationPosition.Y * e.NewSize.Height);
            UpdateValueSaturationLocation(p, false);
        }

        private void PART_HueSaturation_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            isCaptured = true;
            Point p = e.GetPosition(hueSaturationCanvas);
            UpdateHueSaturationLocation(p, true);
            hueSaturationCanvas.CaptureMouse();
        }

        private void PART_HueSaturation_MouseLeftButtonUp(object sender, MouseButtonEventArgs e) {
            if (SelectCommand != null) {
                SelectCommand.Execute(this);
            }

            isCaptured = false;
            hueSaturationCanvas.ReleaseMouseCapture();
        }

        private void PART_HueSaturation_MouseMove(object sender, MouseEventArgs e) {
            if (e.LeftButton == MouseButtonState.Pressed) {
                Point currentPos = e.GetPosition(hueSaturationCanvas);
                UpdateHueSaturationLocation(currentPos, true);
                Mouse.Synchronize();
            }
        }

        /// <summary>
        /// Same rescaling as the value/saturation canvas, applied to the hue/saturation selector.
        /// </summary>
        private void PART_HueSaturation_SizeChanged(object sender, SizeChangedEventArgs e) {
            Point p = new Point(hueSaturationPosition.X * e.NewSize.Width, hueSaturationPosition.Y * e.NewSize.Height);
            UpdateHueSaturationLocation(p, false);
        }

        /// <summary>
        /// Attached to each enabled swatch's MouseLeftButtonUp. It reads the color from the swatch
        /// fill and the grid index from its ZoomRectInfo DataContext.
        /// </summary>
        private void Rect_MouseMove(object sender, MouseEventArgs e) {
            System.Windows.Shapes.Rectangle selectedRect = (System.Windows.Shapes.Rectangle)sender;
            SolidColorBrush selectedBrush = (SolidColorBrush)selectedRect.Fill;
            ZoomRectInfo selectedZoomRectInfo = (ZoomRectInfo)selectedRect.DataContext;
            // Moves the white outline first. The isSwatchSelected guard below then keeps
            // SetLuminanceToHSV from regenerating the grid, so the outline stays on the clicked
            // swatch.
            UpdateValueSaturationRectOverlay(selectedZoomRectInfo.Column, selectedZoomRectInfo.Row);
            isSwatchSelected = true;
            UpdateRGB(selectedBrush.Color);
            isSwatchSelected = false;
        }

        /// <summary>
        /// Attached to disabled swatches. The cursor is set on the whole zoom canvas, so it stays
        /// until the pointer enters an enabled swatch.
        /// </summary>
        private void Rect_MouseEnter(object sender, MouseEventArgs e) {
            zoomHueSaturationCanvas.Cursor = Cursors.No;
        }

        /// <summary>
        /// Attached to enabled swatches, restoring the arrow cursor that a disabled swatch may have
        /// replaced.
        /// </summary>
        private void PART_HueSatBlock_MouseEnter(object sender, MouseEventArgs e) {
            zoomHueSaturationCanvas.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Re-raises the same routed event on the border so the border's own handlers and triggers
        /// react to presses, releases and leaves on the rectangle.
        /// </summary>
        private void Button_ZoomOut_MouseEvent(object sender, MouseEventArgs e) {
            zoomOutBorder.RaiseEvent(e);
        }

        /// <summary>
        /// Lowers ZoomFactor by 0.1, and the setter keeps it at 0 or above. The change callback
        /// rebuilds the grid with smaller steps: at 0.4, hue steps are (int)5.2 = 5 and saturation
        /// steps are (int)3.6 = 3.
        /// </summary>
        private void Button_ZoomOut_MouseLeftButtonUp(object sender, MouseEventArgs e) {
            ZoomFactor = ZoomFactor - 0.1;
            zoomOutBorder.RaiseEvent(e);
        }

        private void Button_ZoomIn_MouseEvent(object sender, MouseEventArgs e) {
            zoomInBorder.RaiseEvent(e);
        }

        /// <summary>
        /// Raises ZoomFactor by 0.1, capped at 1. At 1.0 each column is 13 hue units apart and each
        /// row 9 saturation units.
        /// </summary>
        private void Button_ZoomIn_MouseLeftButtonUp(object sender, MouseEventArgs e) {
            ZoomFactor = ZoomFactor + 0.1;
            zoomOutBorder.RaiseEvent(e);
        }

        /// <summary>
        /// A click or keyboard change executes SelectCommand at once. During a thumb drag
        /// isCaptured is set, so the command waits for DragCompleted.
        /// </summary>
        private void PART_LuminanceSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e) {
            if (!isCaptured && SelectCommand != null) {
                SelectCommand.Execute(this);
            }
        }

        /// <summary>
        /// Attached to the slider's Track thumb by CtorSlider, not to the slider itself.
        /// </summary>
        private void PART_LuminanceSlider_DragStarted(object sender, DragStartedEventArgs e) {
            isCaptured = true;
        }

        /// <summary>
        /// Clears the flag before executing, so later non-drag value changes execute the command
        /// again.
        /// </summary>
        private void PART_LuminanceSlider_DragCompleted(object sender, DragCompletedEventArgs e) {
            isCaptured = false;
            if (SelectCommand != null) {
                SelectCommand.Execute(this);
            }
        }

        /// <summary>
        /// The red, green, blue and both chromaticity sliders repeat the luminance slider's
        /// drag-aware SelectCommand pattern.
        /// </summary>
        private void PART_RedSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e) {
            if (!isCaptured && SelectCommand != null) {
                SelectCommand.Execute(this);
            }
        }

        private void PART_RedSlider_DragStarted(object sender, DragStartedEventArgs e) {
            isCaptured = true;
        }

        private void PART_RedSlider_DragCompleted(object sender, DragCompletedEventArgs e) {
            isCaptured = false;
            if (SelectCommand != null) {
                SelectCommand.Execute(this);
            }
        }

        private void PART_GreenSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e) {
            if (!isCaptured && SelectCommand != null) {
                SelectCommand.Execute(this);
            }
        }

        private void PART_GreenSlider_DragStarted(object sender, DragStartedEventArgs e) {
            isCaptured = true;
        }

        private void PART_GreenSlider_DragCompleted(object sender, DragCompletedEventArgs e) {
            isCaptured = false;
            if (SelectCommand != null) {
                SelectCommand.Execute(this);
            }
        }

        private void PART_BlueSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e) {
            if (!isCaptured && SelectCommand != null) {
                SelectCommand.Execute(this);
            }
        }

        private void PART_BlueSlider_DragStarted(object sender, DragStartedEventArgs e) {
            isCaptured = true;
        }

        private void PART_BlueSlider_DragCompleted(object sender, DragCompletedEventArgs e) {
            isCaptured = false;
            if (SelectCommand != null) {
                SelectCommand.Execute(this);
            }
        }

        /// <summary>
        /// The handlers only execute SelectCommand. The slider value itself reaches the color only
        /// through whatever binding the template sets up.
        /// </summary>
        private void PART_ChromaticityXSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e) {
            if (!isCaptured && SelectCommand != null) {
                SelectCommand.Execute(this);
            }
        }

        private void PART_ChromaticityXSlider_DragStarted(object sender, DragStartedEventArgs e) {
            isCaptured = true;
        }

        private void PART_ChromaticityXSlider_DragCompleted(object sender, DragCompletedEventArgs e) {
            isCaptured = false;
            if (SelectCommand != null) {
                SelectCommand.Execute(this);
            }
        }

        private void PART_ChromaticityYSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e) {
            if (!isCaptured && SelectCommand != null) {
                SelectCommand.Execute(this);
            }
        }

        private void PART_ChromaticityYSlider_DragStarted(object sender, DragStartedEventArgs e) {
            isCaptured = true;
        }

        private void PART_ChromaticityYSlider_DragCompleted(object sender, DragCompletedEventArgs e) {
            isCaptured = false;
            if (SelectCommand != null) {
                SelectCommand.Execute(this);
            }
        }

        /// <summary>
        /// Can run more than once. Each Ctor* helper first detaches handlers from the part it
        /// previously held.
        /// </summary>
        public override void OnApplyTemplate() {
            base.OnApplyTemplate();

            // Removing before adding keeps a repeated template application from subscribing the
            // same handler twice.
            this.IsVisibleChanged -= OnVisibilityChanged;
            this.IsVisibleChanged += OnVisibilityChanged;

            this.IsEnabledChanged -= OnEnabledChanged;
            this.IsEnabledChanged += OnEnabledChanged;

            // All part lookups must finish before the call to UpdateChromaticityFromXY at the end,
            // because that call places selectors and builds swatches on these parts.
            CtorColorImageWithColorMap();
            CtorColormapCanvas();
            CtorColormapSelector();
            CtorValueSaturationCanvas();
            valueSaturationSelector = (Canvas)GetTemplateChild(PART_ValueSaturationSelector);
            CtorHueSaturationCanvas();
            hueSaturationSelector = (Canvas)GetTemplateChild(PART_HueSaturationSelector);
            hueSaturationZoomBox = (Border)GetTemplateChild(PART_HueSaturationZoomBox);
            zoomHueSaturationCanvas = (Canvas)GetTemplateChild(PART_ZoomHueSaturationCanvas);
            CtorZoomInButton();
            CtorZoomOutButton();
            zoomInBorder = (Border)GetTemplateChild(PART_ZoomInBorder);
            zoomOutBorder = (Border)GetTemplateChild(PART_ZoomOutBorder);
            // The old field is passed in so CtorSlider can unhook handlers from the previous
            // slider's thumb before looking up the new one.
            luminanceSlider = CtorSlider(luminanceSlider, "PART_LuminanceSlider", PART_LuminanceSlider_ValueChanged, PART_LuminanceSlider_DragStarted, PART_LuminanceSlider_DragCompleted);
            redSlider = CtorSlider(redSlider, "PART_RedSlider", PART_RedSlider_ValueChanged, PART_RedSlider_DragStarted, PART_RedSlider_DragCompleted);
            greenSlider = CtorSlider(greenSlider, "PART_GreenSlider", PART_GreenSlider_ValueChanged, PART_GreenSlider_DragStarted, PART_GreenSlider_DragCompleted);
            blueSlider = CtorSlider(blueSlider, "PART_BlueSlider", PART_BlueSlider_ValueChanged, PART_BlueSlider_DragStarted, PART_BlueSlider_DragCompleted);
            chromaticityXSlider = CtorSlider(chromaticityXSlider, "PART_ChromaticityXSlider", PART_ChromaticityXSlider_ValueChanged, PART_ChromaticityXSlider_DragStarted, PART_ChromaticityXSlider_DragCompleted);
            chromaticityYSlider = CtorSlider(chromaticityYSlider, "PART_ChromaticityYSlider", PART_ChromaticityYSlider_ValueChanged, PART_ChromaticityYSlider_DragStarted, PART_ChromaticityYSlider_DragCompleted);
            // Passed by ref so the helper can both unhook the old button and store the new one in
            // the field.
            CtorButton(ref saveContentButton, PART_SaveContentButton, Button_Save_Click);
            saveContentAdorner = (MouseHorizontalAdornerControl)GetTemplateChild("PART_SaveContentAdorner");

            // Brings the new parts in line with the current SelectedXYPoint. If the control is not
            // visible or enabled yet, this does nothing, and the visibility and enabled handlers
            // perform the sync later.
            UpdateChromaticityFromXY(SelectedXYPoint);
        }

        /// <summary>
        /// Applies a text box entry when Return or Tab is pressed inside this control. The box is
        /// identified by its Name against the constants, and text that fails to parse is ignored
        /// without feedback.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs eventArgs) {
            base.OnKeyDown(eventArgs);

            // Every key other than Return or Tab, and every key from a non-TextBox source, returns
            // after the base handling.
            if (!(eventArgs.OriginalSource is TextBox) || (eventArgs.Key != Key.Return && eventArgs.Key != Key.Tab)) {
                return;
            }

            double number;
            int integer;
            byte component;
            TextBox textBox = (TextBox)eventArgs.OriginalSource;

            // The hex text is passed on unparsed. Interpreting it is left to
            // currentColor.HexidecimalString.
            if (textBox.Name == PART_HexadecimalTextBox) {
                UpdateHex(textBox.Text);
            }
            else if (textBox.Name == PART_ChromaticityXTextBox) {
                // double.TryParse without a culture argument uses the current culture, so the
                // decimal separator the user must type depends on system settings.
                if (double.TryParse(textBox.Text, out number)) {
                    // Only the edited coordinate changes. The other coordinate is taken from
                    // currentColor.XYPoint.
                    UpdateChromaticityFromXY(new Point(number, currentColor.XYPoint.Y));
                }
            }
            else if (textBox.Name == PART_ChromaticityYTextBox) {
                if (double.TryParse(textBox.Text, out number)) {
                    UpdateChromaticityFromXY(new Point(currentColor.XYPoint.X, number));
                }
            }
            else if (textBox.Name == PART_HueTextBox) {
                if (int.TryParse(textBox.Text, out integer)) {
                    UpdateHue(integer);
                }
            }
            else if (textBox.Name == PART_SaturationTextBox) {
                if (int.TryParse(textBox.Text, out integer)) {
                    UpdateSaturation(integer);
                }
            }
            else if (textBox.Name == PART_ValueTextBox) {
                if (int.TryParse(textBox.Text, out integer)) {
                    UpdateValue(integer);
                }
            }
            else if (textBox.Name == PART_RedTextBox) {
                // byte.TryParse rejects values outside 0..255 and negative numbers, so "300"
                // leaves the channel unchanged. The integer HSV boxes accept any int and pass it
                // on to Hsv.Create.
                if (byte.TryParse(textBox.Text, out component)) {
                    UpdateRed(component);
                }
            }
            else if (textBox.Name == PART_GreenTextBox) {
                if (byte.TryParse(textBox.Text, out component)) {
                    UpdateGreen(component);
                }
            }
            else if (textBox.Name == PART_BlueTextBox) {
                if (byte.TryParse(textBox.Text, out component)) {
                    UpdateBlue(component);
                }
            }
        }

        /// <summary>
        /// Each click toggles the adorner between attached and detached.
        /// </summary>
        private void Button_Save_Click(object sender, RoutedEventArgs args) {
            saveContentAdorner.IsAttached = !saveContentAdorner.IsAttached;
        }
        #endregion

        #region Template part initialization
        /// <summary>
        /// This method initializes the Image colorform element by finding it in the template
        /// and hooking up its various handlers for size changed.
        /// </summary>
        private void CtorColorImageWithColorMap() {
            // Detaches from the previously found image so a re-applied template does not leave the
            // old element driving OnSizeChanged.
            if (colorMapImage != null) {
                colorMapImage.SizeChanged -= OnSizeChanged;
            }

            colorMapImage = (Image)GetTemplateChild(CieSaturatedImage);

            // A missing part leaves the field null and the handler unattached.
            if (colorMapImage == null) {
                return;
            }

            colorMapImage.SizeChanged += OnSizeChanged;
        }

        /// <summary>
        /// Same detach, look up, attach sequence as the image, for the map's mouse and size
        /// handlers.
        /// </summary>
        private void CtorColormapCanvas() {
            if (cieCanvas != null) {
                cieCanvas.MouseLeftButtonDown -= PART_CIE1931Canvas_MouseLeftButtonDown;
                cieCanvas.MouseLeftButtonUp -= PART_CIE1931Canvas_MouseLeftButtonUp;
                cieCanvas.MouseMove -= PART_CIE1931Canvas_MouseMove;
                cieCanvas.SizeChanged -= PART_CIE1931Canvas_SizeChanged;
            }

            cieCanvas = (Canvas)GetTemplateChild(PART_CIE1931Canvas);

            if (cieCanvas == null) {
                return;
            }

            cieCanvas.MouseLeftButtonDown += PART_CIE1931Canvas_MouseLeftButtonDown;
            cieCanvas.MouseLeftButtonUp += PART_CIE1931Canvas_MouseLeftButtonUp;
            cieCanvas.MouseMove += PART_CIE1931Canvas_MouseMove;
            cieCanvas.SizeChanged += PART_CIE1931Canvas_SizeChanged;
        }

        /// <summary>
        /// Takes the selector's explicit Width and Height. A selector without explicit sizes has
        /// NaN there, which would carry into every translation.
        /// </summary>
        private void CtorColormapSelector() {
            cieSelector = (Canvas)GetTemplateChild(PART_CIE1931Selector);

            if (cieSelector == null) {
                return;
            }

            // The offset is added to, not assigned, so its value depends on how many times this
            // has run.
            cieSelectorOffset.X += cieSelector.Width / 2.0;
            cieSelectorOffset.Y += cieSelector.Height / 2.0;
        }

        /// <summary>
        /// Rebuilds the map overlays after a resize. It expects cieSelectorPosition to be in pixels
        /// at this point, as set by the canvas SizeChanged handler.
        /// </summary>
        private void RefreshColormapPaths() {
            // The bounds come from the image's explicit Width and Height, which OnSizeChanged
            // sets, so the paths line up with the image rather than with the canvas's actual size.
            Rect bounds = new Rect(0, 0, colorMapImage.Width, colorMapImage.Height);
            // Re-normalizes the pixel position and moves the selector without pushing a color.
            UpdateCanvasLocation(cieSelectorPosition, false);
            SelectableAreaPath = CIE1931DiagramUtilities.CreateAvailableGamutAreaPathGeometry(chromaticityMin, chromaticityMax, bounds);
            BlackBodyCurvePath = CIE1931DiagramUtilities.CreateBlackBodyCurvePathGeometry(chromaticityMin, chromaticityMax, gamutPrimaries[0], gamutPrimaries[1], bounds);
            SelectablePrimariesPath = CIE1931DiagramUtilities.CreateSpectralLocusPathGeometry(chromaticityMin, chromaticityMax, bounds, false);
        }

        /// <summary>
        /// Inverse of GetChromaticityFromCanvasPosition. It places the map selector for a given
        /// chromaticity, for example after clamping.
        /// </summary>
        private void SetCanvasLocationFromChromaticity(Point xy, bool update) {
            if (cieCanvas == null) {
                return;
            }

            // The Y axis is flipped because canvas y grows downward. For xy (0.3,0.6) the
            // normalized position is (0.3,0.4).
            cieSelectorPosition.X = (xy.X - chromaticityMin.X) / chromaticityScale.X;
            cieSelectorPosition.Y = 1 - (xy.Y - chromaticityMin.Y) / chromaticityScale.Y;

            // Uses the canvas's Width and Height, so (0.3,0.4) on a 400 by 300 canvas lands at
            // pixel (120,120) before the centring offset is subtracted.
            Point p = new Point(cieSelectorPosition.X * cieCanvas.Width, cieSelectorPosition.Y * cieCanvas.Height);
            p.X -= cieSelectorOffset.X;
            p.Y -= cieSelectorOffset.Y;
            cieSelector.RenderTransform = new TranslateTransform(p.X, p.Y);

            if (update) {
                isCieSelectorUpdating = true;
                UpdateChromaticityFromXY(xy);
                isCieSelectorUpdating = false;
            }
        }

        /// <summary>
        /// Turns a pixel point on the map into a clamped selector position and, when update is
        /// true, into a new color.
        /// </summary>
        private void UpdateCanvasLocation(Point p, bool update) {
            double x = p.X;
            double y = p.Y;
            // Keeps the point inside the canvas. On a 400 by 300 canvas, a press at (-5,310)
            // becomes (0.01,299).
            x = ClampExtension.Clamp(x, 0.01, cieCanvas.ActualWidth - 1);
            y = ClampExtension.Clamp(y, 0.01, cieCanvas.ActualHeight - 1);

            Point normalized;
            Point xy = GetChromaticityFromCanvasPosition(x, y, out normalized);

            // Moves the selector so its centre is on the clamped pixel.
            cieSelector.RenderTransform = new TranslateTransform(x - cieSelectorOffset.X, y - cieSelectorOffset.Y);
            // Stores the normalized position so later resizes can rescale it.
            cieSelectorPosition.X = normalized.X;
            cieSelectorPosition.Y = normalized.Y;

            if (update) {
                isCieSelectorUpdating = true;
                UpdateChromaticityFromXY(xy);
                isCieSelectorUpdating = false;
            }
        }

        /// <summary>
        /// Converts a canvas pixel to chromaticity and reports the 0..1 normalized position through
        /// the out parameter. For example, (200,75) on 400 by 300 gives normalized (0.5,0.25) and
        /// xy (0.5,0.75).
        /// </summary>
        private Point GetChromaticityFromCanvasPosition(double x, double y, out Point normalized) {
            normalized = new Point();
            // Without the canvas or selector, both the result and the normalized position are the
            // origin.
            if (cieCanvas == null || cieSelector == null) {
                return new Point();
            }

            normalized.X = x / cieCanvas.ActualWidth;
            normalized.Y = y / cieCanvas.ActualHeight;
            double xOffset = (chromaticityMax.X - chromaticityMin.X) * normalized.X;
            // Normalized Y is inverted here, so the top of the canvas maps to chromaticityMax.Y.
            double yOffset = (chromaticityMax.Y - chromaticityMin.Y) * (1 - normalized.Y);
            return new Point(chromaticityMin.X + xOffset, chromaticityMin.Y + yOffset);
        }

        /// <summary>
        /// Same detach, look up, attach sequence as the map canvas. A missing part simply leaves
        /// the field null.
        /// </summary>
        private void CtorValueSaturationCanvas() {
            if (valueSaturationCanvas != null) {
                valueSaturationCanvas.MouseLeftButtonDown -= PART_ValueSaturation_MouseLeftButtonDown;
                valueSaturationCanvas.MouseLeftButtonUp -= PART_ValueSaturation_MouseLeftButtonUp;
                valueSaturationCanvas.MouseMove -= PART_ValueSaturation_MouseMove;
                valueSaturationCanvas.SizeChanged -= PART_ValueSaturation_SizeChanged;
            }
            valueSaturationCanvas = (Canvas)GetTemplateChild(PART_ValueSaturationCanvas);

            if (valueSaturationCanvas != null) {
                valueSaturationCanvas.MouseLeftButtonDown += PART_ValueSaturation_MouseLeftButtonDown;
                valueSaturationCanvas.MouseLeftButtonUp += PART_ValueSaturation_MouseLeftButtonUp;
                valueSaturationCanvas.MouseMove += PART_ValueSaturation_MouseMove;
                valueSaturationCanvas.SizeChanged += PART_ValueSaturation_SizeChanged;
            }
        }

        private void CtorHueSaturationCanvas() {
            if (hueSaturationCanvas != null) {
                hueSaturationCanvas.MouseLeftButtonDown -= PART_HueSaturation_MouseLeftButtonDown;
                hueSaturationCanvas.MouseLeftButtonUp -= PART_HueSaturation_MouseLeftButtonUp;
                hueSaturationCanvas.MouseMove -= PART_HueSaturation_MouseMove;
                hueSaturationCanvas.SizeChanged -= PART_HueSaturation_SizeChanged;
            }

            hueSaturationCanvas = (Canvas)GetTemplateChild(PART_HueSaturationCanvas);

            if (hueSaturationCanvas != null) {
                hueSaturationCanvas.MouseLeftButtonDown += PART_HueSaturation_MouseLeftButtonDown;
                hueSaturationCanvas.MouseLeftButtonUp += PART_HueSaturation_MouseLeftButtonUp;
                hueSaturationCanvas.MouseMove += PART_HueSaturation_MouseMove;
                hueSaturationCanvas.SizeChanged += PART_HueSaturation_SizeChanged;
            }
        }

        /// <summary>
        /// All we do here is get references to the template and hook up
        /// the handlers of the zoom buttons.
        /// </summary>
        private void CtorZoomInButton() {
            // The press, release and leave events only forward to the zoom-in border. Only the
            // left-button release changes ZoomFactor.
            if (zoomInButton != null) {
                zoomInButton.MouseLeftButtonDown -= Button_ZoomIn_MouseEvent;
                zoomInButton.MouseLeftButtonUp -= Button_ZoomIn_MouseLeftButtonUp;
                zoomInButton.MouseUp -= Button_ZoomIn_MouseEvent;
                zoomInButton.MouseLeave -= Button_ZoomIn_MouseEvent;
            }

            zoomInButton = (System.Windows.Shapes.Rectangle)GetTemplateChild(PART_ZoomInButton);

            if (zoomInButton != null) {
                zoomInButton.MouseLeftButtonDown += Button_ZoomIn_MouseEvent;
                zoomInButton.MouseLeftButtonUp += Button_ZoomIn_MouseLeftButtonUp;
                zoomInButton.MouseUp += Button_ZoomIn_MouseEvent;
                zoomInButton.MouseLeave += Button_ZoomIn_MouseEvent;
            }
        }

        private void CtorZoomOutButton() {
            if (zoomOutButton != null) {
                zoomOutButton.MouseLeftButtonDown -= Button_ZoomOut_MouseEvent;
                zoomOutButton.MouseLeftButtonUp -= Button_ZoomOut_MouseLeftButtonUp;
                zoomOutButton.MouseUp -= Button_ZoomOut_MouseEvent;
                zoomOutButton.MouseLeave -= Button_ZoomOut_MouseEvent;
            }

            zoomOutButton = (System.Windows.Shapes.Rectangle)GetTemplateChild(PART_ZoomOutButton);

            if (zoomOutButton != null) {
                zoomOutButton.MouseLeftButtonDown += Button_ZoomOut_MouseEvent;
                zoomOutButton.MouseLeftButtonUp += Button_ZoomOut_MouseLeftButtonUp;
                zoomOutButton.MouseUp += Button_ZoomOut_MouseEvent;
                zoomOutButton.MouseLeave += Button_ZoomOut_MouseEvent;
            }
        }

        /// <summary>
        /// Returns the slider found under namedControlPart with its handlers attached, or null if
        /// the template lacks it. The slider template must contain a Track named PART_Track that
        /// has a Thumb.
        /// </summary>
        private Slider CtorSlider(Slider slider, string namedControlPart, RoutedPropertyChangedEventHandler<double> valuedChangedHandler, DragStartedEventHandler dragStartedHandler, DragCompletedEventHandler dragCompletedHandler) {
            Track t;

            // Unhooks the value handler and the thumb drag handlers from the slider this field
            // held before.
            if (slider != null) {
                slider.ValueChanged -= valuedChangedHandler;

                t = (Track)slider.Template.FindName("PART_Track", slider);
                t.Thumb.DragStarted -= dragStartedHandler;
                t.Thumb.DragCompleted -= dragCompletedHandler;
            }

            // The previous slider is replaced whether or not the new lookup succeeds.
            slider = (Slider)GetTemplateChild(namedControlPart);

            // The caller stores this null in its field, so a later call has nothing to unhook.
            if (slider == null) {
                return null;
            }

            // If we apply template too late, then these are already attched
            // to track control thumb of wrong instance, so order is important.
            slider.ApplyTemplate();
            // The slider's template was applied just above, so PART_Track and its Thumb already
            // exist for FindName to return.
            slider.ValueChanged += valuedChangedHandler;
            t = (Track)slider.Template.FindName("PART_Track", slider);
            t.Thumb.DragStarted += dragStartedHandler;
            t.Thumb.DragCompleted += dragCompletedHandler;

            return slider;
        }

        /// <summary>
        /// Same detach, look up, attach pattern for a button's Click handler.
        /// </summary>
        private void CtorButton(ref Button button, string namedButtonPart, RoutedEventHandler handler) {
            if (button != null) {
                button.Click -= handler;
            }

            button = (Button)GetTemplateChild(namedButtonPart);

            if (button == null) {
                return;
            }

            button.Click += handler;
        }
        #endregion

        #region Visibility and enabled-disabled
        /// <summary>
        /// During IsVisibleChanged -handler we force sync the SelectedPoint, as it was visible
        /// the canvases were able to update their locations, but if we are being shown, we need to sync them.
        /// </summary>
        private void OnVisibilityChanged(object sender, DependencyPropertyChangedEventArgs e) {
            bool val = (bool)e.NewValue;
            // Only becoming visible triggers work. While hidden, ShouldHandlePropertyChanged drops
            // every update, so the parts must be re-synced when shown.
            if (val) {
                UpdateChromaticityFromXY(SelectedXYPoint);
            }
        }

        /// <summary>
        /// During IsEnabledChanged -handler we force sync the SelectedPoint, as changes
        /// are ignored while the control is disabled.
        /// </summary>
        private void OnEnabledChanged(object sender, DependencyPropertyChangedEventArgs e) {
            bool val = (bool)e.NewValue;
            if (val) {
                UpdateChromaticityFromXY(SelectedXYPoint);
            }
        }
        #endregion

        /// <summary>
        /// Maps normalized x on the hue/saturation canvas to degrees. For example, 0.25 gives 90.
        /// </summary>
        private static double GetHueFromCanvasPosition(double posX) {
            return (360.0 * posX);
        }

        /// <summary>
        /// Inverse of the overload above. 1 - (360 - hue)/360 reduces to hue/360, so hue 90 gives
        /// 0.25.
        /// </summary>
        private static double GetHueFromCanvasPosition(HsvColor hsv) {
            return 1.0 - ((360.0 - hsv.Hue) / 360.0);
        }

        /// <summary>
        /// The top of the canvas is full saturation. For example, posY 0.2 gives 0.8.
        /// </summary>
        private static double GetSaturationFromCanvasPosition(double posY) {
            return 1.0 - posY;
        }

        /// <summary>
        /// Inverse of the mapping above: one minus the color's saturation gives the normalized y.
        /// </summary>
        private static double GetSaturationFromCanvasPosition(HsvColor hsv) {
            return 1.0 - (hsv.Saturation);
        }

        /// <summary>
        /// Maps normalized x to value 0.25..1.0. For example, 0.5 gives 0.25 + 0.75 * 0.5 = 0.625.
        /// </summary>
        private double GetLuminanceFromCanvasPosition(double posX) {
            return 0.25 + thirdByFifth * posX;
        }

        /// <summary>
        /// Inverse of the mapping above: 0.625 gives 0.5. Values below 0.25 give negative
        /// positions.
        /// </summary>
        private double GetLuminanceFromCanvasPosition(HsvColor hsv) {
            return (hsv.Value - 0.25) / thirdByFifth;
        }

        /// <summary>
        /// Scales a normalized point by the canvas's explicit Width and Height. A null canvas gives
        /// the origin.
        /// </summary>
        private static Point GetCanvasPositionFromPathValues(Point p, Canvas c) {
            if (c == null) { return new Point(0.0, 0.0); }
            return new Point(p.X * c.Width, p.Y * c.Height);
        }

        /// <summary>
        /// Returns the pixel point of an HSV color on the hue/saturation canvas.
        /// CtorRectOverlayDims uses it to find the zoom box corners.
        /// </summary>
        private Point GetValueSaturation(HsvColor hsv) {
            double hue = GetHueFromCanvasPosition(hsv);
            double saturation = GetSaturationFromCanvasPosition(hsv);
            return GetCanvasPositionFromPathValues(new Point(hue, saturation), hueSaturationCanvas);
        }

        /// <summary>
        /// Places both canvas selectors from one HSV color. They share the saturation y coordinate
        /// but differ in x: hue on one canvas, luminance on the other.
        /// </summary>
        private void SetValueSaturationSlidersPosition(HsvColor hsv) {
            double hue = GetHueFromCanvasPosition(hsv);
            double saturation = GetSaturationFromCanvasPosition(hsv);
            double luminance = GetLuminanceFromCanvasPosition(hsv);

            // Both normalized positions are stored so the SizeChanged handlers can rescale them
            // later.
            valueSaturationPosition = new Point(luminance, saturation);
            hueSaturationPosition = new Point(hue, saturation);

            if (valueSaturationSelector != null) {
                valueSaturationSelector.RenderTransform = new TranslateTransform(valueSaturationPosition.X * valueSaturationCanvas.Width - (valueSaturationSelector.Width / 2.0), valueSaturationPosition.Y * valueSaturationCanvas.Height - (valueSaturationSelector.Height / 2.0));
            }

            if (hueSaturationSelector != null) {
                hueSaturationSelector.RenderTransform = new TranslateTransform(hueSaturationPosition.X * hueSaturationCanvas.Width - (hueSaturationSelector.Width / 2.0), hueSaturationPosition.Y * hueSaturationCanvas.Height - (hueSaturationSelector.Height / 2.0));
            }
        }

        /// <summary>
        /// Clamps a pixel point to the canvas, moves the selector, stores the normalized point and,
        /// when update is true, turns it into value and saturation.
        /// </summary>
        private void UpdateValueSaturationLocation(Point p, bool update) {
            if (p.Y < 0) { p.Y = 0; }
            if (p.X < 0) { p.X = 0; }
            if (p.X > valueSaturationCanvas.Width) { p.X = valueSaturationCanvas.Width; }
            if (p.Y > valueSaturationCanvas.Height) { p.Y = valueSaturationCanvas.ActualHeight; }

            valueSaturationSelector.RenderTransform = new TranslateTransform(p.X - (valueSaturationSelector.Width / 2.0), p.Y - (valueSaturationSelector.Height / 2.0));

            // On a 200 by 100 canvas, a press at (100,25) normalizes to (0.5,0.25), which gives
            // value 0.625 and saturation 0.75.
            p.X = (p.X / valueSaturationCanvas.Width);
            p.Y = (p.Y / valueSaturationCanvas.Height);
            valueSaturationPosition = p;

            // Resize calls pass false, so the selector moves without changing the color.
            if (update) {
                double lum = GetLuminanceFromCanvasPosition(p.X);
                double saturation = GetSaturationFromCanvasPosition(p.Y);
                UpdateValueSaturation(saturation, lum);
            }
        }

        /// <summary>
        /// Same flow as the value/saturation canvas, with x read as hue. On a 360 by 100 canvas,
        /// (90,50) normalizes to (0.25,0.5), giving hue 90 and saturation 0.5.
        /// </summary>
        private void UpdateHueSaturationLocation(Point p, bool update) {
            if (p.Y < 0) { p.Y = 0; }
            if (p.X < 0) { p.X = 0; }
            if (p.X > hueSaturationCanvas.Width) { p.X = hueSaturationCanvas.Width; }
            if (p.Y > hueSaturationCanvas.Height) { p.Y = hueSaturationCanvas.ActualHeight; }

            hueSaturationSelector.RenderTransform = new TranslateTransform(p.X - (hueSaturationSelector.Width / 2.0), p.Y - (hueSaturationSelector.Height / 2.0));

            p.X = (p.X / hueSaturationCanvas.Width);
            p.Y = (p.Y / hueSaturationCanvas.Height);
            hueSaturationPosition = p;

            // Only hue and saturation change here. UpdateHueSaturation keeps the current displayed
            // value.
            if (update) {
                double hue = GetHueFromCanvasPosition(p.X);
                double saturation = GetSaturationFromCanvasPosition(p.Y);

                UpdateHueSaturation(hue, saturation);
            }
        }

        /// <summary>
        /// Sizes the swatch array from the zoom canvas's explicit size divided by 16, truncated.
        /// </summary>
        private void InitializeColorMap() {
            int width = (int)zoomHueSaturationCanvas.Width / zoomObjectWidth;
            int height = (int)zoomHueSaturationCanvas.Height / zoomObjectWidth;

            // The array is replaced and the canvas children cleared only when the grid dimensions
            // change. Otherwise the existing rectangles are reused by GetRect.
            if (swatches == null || swatches.GetLength(0) != width || swatches.GetLength(1) != height) {
                zoomHueSaturationCanvas.Children.Clear();
                swatches = new System.Windows.Shapes.Rectangle[width, height];
            }
        }

        /// <summary>
        /// Returns the rectangle for a cell, creating it on first use and adding it to the zoom
        /// canvas. Indices outside the grid give null.
        /// </summary>
        private System.Windows.Shapes.Rectangle GetRect(int i, int j) {
            int width = swatches.GetLength(0);
            int height = swatches.GetLength(1);

            // Both bounds are checked, so callers may pass any indices.
            if (i < 0 || i >= width || j < 0 || j >= height) {
                return null;
            }

            System.Windows.Shapes.Rectangle rect;

            // A reused rectangle has all three of its handlers removed, so PartnerRect_Generation
            // can attach exactly the set that suits its new enabled or disabled state.
            if (swatches[i, j] != null) {
                rect = swatches[i, j];
                rect.MouseEnter -= Rect_MouseEnter;
                rect.MouseEnter -= PART_HueSatBlock_MouseEnter;
                rect.MouseLeftButtonUp -= Rect_MouseMove;
                return rect;
            }

            Point p = new Point();

            // Row 0 is drawn at the bottom and each cell starts 1 pixel up and left. In a 6-row
            // grid, cell (2,0) is placed at (31,79).
            p.X = -1 + zoomObjectWidth * i;
            p.Y = -1 + zoomObjectWidth * (height - 1 - j);

            ZoomRectInfo luminanceSource = new ZoomRectInfo();
            luminanceSource.Column = i;
            luminanceSource.Row = j;

            rect = new System.Windows.Shapes.Rectangle();
            rect.Width = zoomObjectWidth;
            rect.Height = zoomObjectWidth;
            rect.Stroke = new SolidColorBrush(Colors.Black);
            rect.StrokeThickness = 1;
            rect.RenderTransform = new TranslateTransform(p.X, p.Y);
            rect.DataContext = luminanceSource;

            zoomHueSaturationCanvas.Children.Add(rect);
            swatches[i, j] = rect;

            return rect;
        }

        /// <summary>
        /// Fills the swatch grid with colors around hsv, which sits at the centre cell. Hue varies
        /// by column and saturation by row, with steps scaled by ZoomFactor, and value is the same
        /// for every cell.
        /// </summary>
        private void PartnerRect_Generation(Hsv hsv) {
            if (zoomHueSaturationCanvas == null) {
                return;
            }

            InitializeColorMap();

            // The centre cell is at half of each dimension, truncated. A 9 by 6 grid centres at
            // column 4, row 3.
            int originIndexH = swatches.GetLength(0) / 2;
            int originIndexV = swatches.GetLength(1) / 2;

            // At ZoomFactor 0.5 the steps are 6 hue units per column and 4 saturation units per
            // row.
            int rectIntervalWidth = (int)(zoomSwatchSize * ZoomFactor);
            int rectIntervalHeight = (int)(numberOfHuesPerZoomMap * ZoomFactor);

            // A very small ZoomFactor would give zero steps and a grid of identical cells, so each
            // step is at least 1.
            if (rectIntervalWidth <= 0) { rectIntervalWidth = 1; }
            if (rectIntervalHeight <= 0) { rectIntervalHeight = 1; }

            // The first column and row start far enough below the center color that the center
            // cell matches it exactly. Hue 100 with step 6 gives column 0 at 76 and column 8 at
            // 124; saturation 200 with step 4 gives row 0 at 188 and row 5 at 208.
            int originHueOffset = hsv.Hue - originIndexH * rectIntervalWidth;
            int originSaturationOffset = hsv.Saturation - originIndexV * rectIntervalHeight;

            // The saturation start is saved so it can be reset at the top of each column.
            int originSaturationOffset2 = originSaturationOffset;

            for (int i = 0; i < swatches.GetLength(0); i++) {
                for (int j = 0; j < swatches.GetLength(1); j++) {
                    System.Windows.Shapes.Rectangle rect = GetRect(i, j);
                    ZoomRectInfo luminanceSource = (ZoomRectInfo)rect.DataContext;
                    // Cells outside hue 0..359 or saturation 0..255 become empty and disabled, and
                    // only get the cursor handler. With the example above, a saturation of 256 or
                    // more disables the upper rows.
                    if (originHueOffset < 0 || originHueOffset > 359 || originSaturationOffset < 0 || originSaturationOffset > hsvMaxValue) {
                        luminanceSource.HsvColor = HsvColor.Empty;
                        rect.MouseEnter += Rect_MouseEnter;
                        luminanceSource.Enabled = false;
                    }
                    else {
                        // Enabled cells use the cell's hue and saturation with the center color's
                        // value, and get the click handler.
                        luminanceSource.HsvColor = HsvColor.FromIntegerHsv(originHueOffset, originSaturationOffset, hsv.Value);
                        rect.MouseLeftButtonUp += Rect_MouseMove;
                        rect.MouseEnter += PART_HueSatBlock_MouseEnter;
                        luminanceSource.Enabled = true;
                    }

                    // Freezing the new fill stops further changes to that brush.
                    rect.Fill = luminanceSource.HsvColor.ToBrush();
                    rect.Fill.Freeze();

                    originSaturationOffset += rectIntervalHeight;
                }
                originHueOffset += rectIntervalWidth;
                originSaturationOffset = originSaturationOffset2;
            }

            // The centre cell equals the source color, so it gets the white outline. The zoom box
            // is then fitted to the cells.
            UpdateValueSaturationRectOverlay(originIndexH, originIndexV);
            CtorRectOverlayDims();
        }

        /// <summary>
        /// Moves the white outline to the given cell. An out-of-range target leaves the current
        /// outline unchanged.
        /// </summary>
        private void UpdateValueSaturationRectOverlay(int nextSwatchPointX, int nextSwatchPointY) {
            if (nextSwatchPointX < 0 || nextSwatchPointX >= swatches.GetLength(0) || nextSwatchPointY < 0 || nextSwatchPointY >= swatches.GetLength(1)) {
                return;
            }

            // The previous index is range-checked because the grid may have been resized since it
            // was stored.
            if (selectedSwatchX >= 0 && selectedSwatchX < swatches.GetLength(0) && selectedSwatchY >= 0 && selectedSwatchY < swatches.GetLength(1)) {
                System.Windows.Shapes.Rectangle previousRect = swatches[selectedSwatchX, selectedSwatchY];
                previousRect.Stroke = new SolidColorBrush(Colors.Black);
            }

            selectedSwatchX = nextSwatchPointX;
            selectedSwatchY = nextSwatchPointY;

            System.Windows.Shapes.Rectangle newRect = swatches[nextSwatchPointX, nextSwatchPointY];
            newRect.Stroke = new SolidColorBrush(Colors.White);
        }

        /// <summary>
        /// Size and place the zoom box over the area of the hue-saturation map
        /// that the zoomed swatches cover.
        /// </summary>
        private void CtorRectOverlayDims() {
            // Sizes and places the zoom box from the four corner swatches. Each enabled corner
            // overwrites the relevant edges, and edges with no enabled corner stay at the full
            // canvas.
            int i2 = swatches.GetLength(0) - 1;
            int j2 = swatches.GetLength(1) - 1;

            // The defaults span the whole hue/saturation canvas. If all four corners are disabled,
            // the box covers the entire canvas.
            double cx = 0;
            double cw = hueSaturationCanvas.Width;
            double ch = 0;
            double clc = hueSaturationCanvas.Height;

            // Row 0 is the lowest-saturation row, which is drawn lowest on the hue/saturation
            // canvas, so the bottom corners supply the lower edge clc.
            ZoomRectInfo lsm = (ZoomRectInfo)swatches[0, 0].DataContext;
            if (lsm.Enabled) {
                Point lhs = GetValueSaturation(lsm.HsvColor);
                cx = lhs.X;
                clc = lhs.Y;
            }

            // Corners are read in a fixed order, so a later enabled corner overrides an earlier
            // one. The left edge cx comes from [0,j2] whenever that corner is enabled.
            lsm = (ZoomRectInfo)swatches[i2, 0].DataContext;
            if (lsm.Enabled) {
                Point rhs = GetValueSaturation(lsm.HsvColor);
                cw = rhs.X;
                clc = rhs.Y;
            }

            // The top-row corners supply the upper edge ch.
            lsm = (ZoomRectInfo)swatches[0, j2].DataContext;
            if (lsm.Enabled) {
                Point lhs = GetValueSaturation(lsm.HsvColor);
                cx = lhs.X;
                ch = lhs.Y;
            }

            lsm = (ZoomRectInfo)swatches[i2, j2].DataContext;
            if (lsm.Enabled) {
                Point rhs = GetValueSaturation(lsm.HsvColor);
                cw = rhs.X;
                ch = rhs.Y;
            }

            // The box spans from cx to cw horizontally and from ch down to clc vertically,
            // translated so its top-left corner is at (cx, ch).
            hueSaturationZoomBox.Width = cw - cx;
            hueSaturationZoomBox.Height = clc - ch;
            hueSaturationZoomBox.RenderTransform = new TranslateTransform(cx, ch);
        }

        /// <summary>
        /// Raises an HSV value below 255 to 255, keeping hue and saturation, so Hsv(h,s,128)
        /// becomes Hsv(h,s,255). The same wrapper is returned and the caller assigns it back.
        /// </summary>
        private static SaturatedColorData EnsureFullValue(SaturatedColorData hsvwrapper) {
            Hsv hsv = hsvwrapper.HsvColor;

            // A value already at 255 or above is returned unchanged.
            if (hsv.Value >= hsvMaxValue) {
                return hsvwrapper;
            }

            hsvwrapper.HsvColor = Hsv.Create(hsvwrapper.HsvColor.Hue, hsvwrapper.HsvColor.Saturation, hsvMaxValue);
            return hsvwrapper;
        }

        /// <summary>
        /// The single gate for every Update* method. Updates are dropped while a sync is in
        /// progress or while the control is disabled or hidden.
        /// </summary>
        private bool ShouldHandlePropertyChanged() {
            return !isSelfUpdatingColor && this.IsEnabled && this.IsVisible;
        }

        /// <summary>
        /// Central synchronization step. It normalizes currentColor, publishes every representation
        /// to the dependency properties, then moves selectors and rebuilds swatches as needed.
        /// dirty records whether clamping moved the chromaticity away from the requested point.
        /// </summary>
        private void SetLuminanceToHSV() {
            bool dirty = false;
            Point adjustment = new Point();

            // Every color passes through here with its value forced to 255, whatever the input
            // path was.
            currentColor = EnsureFullValue(currentColor);

            // Both polygons are fixed fields, so the list is only chosen, never copied or changed.
            List<Point> available = new List<Point>();
            if (IsAdorningBuildingContent) {
                available = hue134Bounds;
            }
            else {
                available = gamutPrimaries;
            }

            // If the clamped point differs from the current one, it replaces it and marks the pass
            // dirty.
            adjustment = LuminanceConverter.ClampToGamut(currentColor.XYPoint, available);
            if (!adjustment.Equals(currentColor.XYPoint)) {
                dirty = true;
                currentColor.XYPoint = adjustment;
            }

            // In the IsAdorningBuildingContent mode a second clamp runs on the already clamped
            // point, and it can also set dirty.
            if (IsAdorningBuildingContent) {
                adjustment = LuminanceConverter.ClampToBounds(currentColor.XYPoint);
                if (!adjustment.Equals(currentColor.XYPoint)) {
                    dirty = true;
                    currentColor.XYPoint = adjustment;
                }
            }

            //Prepare known changes
            isSelfUpdatingColor = true;
            // Every setter from here on whose property has a callback re-enters an Update* method,
            // which returns immediately because isSelfUpdatingColor is true.
            SelectedLuminance = 100;
            SelectedXYPoint = currentColor.XYPoint;
            SelectedRed = currentColor.RgbColor.R;
            SelectedGreen = currentColor.RgbColor.G;
            SelectedBlue = currentColor.RgbColor.B;
            SelectedHue = currentColor.HsvColor.Hue;
            SelectedSaturation = currentColor.HsvColor.Saturation;
            SelectedValue = currentColor.HsvColor.Value;
            SelectedHexidecimal = currentColor.HexidecimalString;
            // A new brush is stored and then the stored brush is frozen, through the property
            // getter.
            SelectedRgbBrush = new SolidColorBrush(currentColor.RgbColor);
            SelectedRgbBrush.Freeze();

            // The selectors follow DisplayHsvColor, which UpdateValueSaturation and
            // UpdateHueSaturation write directly, rather than HsvColor.
            SetValueSaturationSlidersPosition(currentColor.DisplayHsvColor);

            // A swatch click keeps its grid unless clamping moved the color, in which case the
            // grid is rebuilt around the clamped color.
            if (!isSwatchSelected || dirty) {
                PartnerRect_Generation(currentColor.HsvColor);
            }

            // During a map drag the selector stays under the mouse. If clamping moved the point,
            // it jumps to the clamped chromaticity instead.
            if (!isCieSelectorUpdating || dirty) {
                SetCanvasLocationFromChromaticity(currentColor.XYPoint, false);
            }

            //this is for external bindin of chroma, which is not rgb related
            SelectedChromaticityX = SelectedXYPoint.X;
            // The chromaticity callbacks also fire here and return, because the flag is only
            // cleared after this.
            SelectedChromaticityY = SelectedXYPoint.Y;
            isSelfUpdatingColor = false;
        }

        /// <summary>
        /// Entry point for all chromaticity changes: from bindings, the map, text boxes, template
        /// application and the visibility and enabled handlers.
        /// </summary>
        private void UpdateChromaticityFromXY(Point xy) {
            if (!ShouldHandlePropertyChanged()) {
                return;
            }

            currentColor.XYPoint = xy;
            SetLuminanceToHSV();
        }

        /// <summary>
        /// Keeps the displayed hue. The value argument comes from GetLuminanceFromCanvasPosition,
        /// so it lies in 0.25..1.0 for positions inside the canvas.
        /// </summary>
        private void UpdateValueSaturation(double saturation, double value) {
            if (!ShouldHandlePropertyChanged()) {
                return;
            }

            currentColor.DisplayHsvColor = HsvColor.FromHsv(currentColor.DisplayHsvColor.Hue, saturation, value);
            SetLuminanceToHSV();
        }

        /// <summary>
        /// Keeps the displayed value and replaces hue and saturation.
        /// </summary>
        private void UpdateHueSaturation(double hue, double saturation) {
            if (!ShouldHandlePropertyChanged()) {
                return;
            }

            currentColor.DisplayHsvColor = HsvColor.FromHsv(hue, saturation, currentColor.DisplayHsvColor.Value);
            SetLuminanceToHSV();
        }

        /// <summary>
        /// Takes a whole color at once. The swatch click uses this.
        /// </summary>
        private void UpdateRGB(System.Windows.Media.Color rgb) {
            if (!ShouldHandlePropertyChanged()) {
                return;
            }

            currentColor.RgbColor = rgb;
            SetLuminanceToHSV();
        }

        /// <summary>
        /// Each single-channel update rebuilds the color from the other two current channels, so
        /// editing red keeps the present green and blue.
        /// </summary>
        private void UpdateRed(byte red) {
            if (!ShouldHandlePropertyChanged()) {
                return;
            }

            currentColor.RgbColor = System.Windows.Media.Color.FromRgb(red, currentColor.RgbColor.G, currentColor.RgbColor.B);
            SetLuminanceToHSV();
        }

        private void UpdateGreen(byte green) {
            if (!ShouldHandlePropertyChanged()) {
                return;
            }

            currentColor.RgbColor = System.Windows.Media.Color.FromRgb(currentColor.RgbColor.R, green, currentColor.RgbColor.B);
            SetLuminanceToHSV();
        }

        private void UpdateBlue(byte blue) {
            if (!ShouldHandlePropertyChanged()) {
                return;
            }

            currentColor.RgbColor = System.Windows.Media.Color.FromRgb(currentColor.RgbColor.R, currentColor.RgbColor.G, blue);
            SetLuminanceToHSV();
        }

        /// <summary>
        /// The single-component HSV updates keep the other two current components, passing the
        /// given integer to Hsv.Create as it is.
        /// </summary>
        private void UpdateHue(int hue) {
            if (!ShouldHandlePropertyChanged()) {
                return;
            }

            currentColor.HsvColor = Hsv.Create(hue, currentColor.HsvColor.Saturation, currentColor.HsvColor.Value);
            SetLuminanceToHSV();
        }

        private void UpdateSaturation(int saturation) {
            if (!ShouldHandlePropertyChanged()) {
                return;
            }

            currentColor.HsvColor = Hsv.Create(currentColor.HsvColor.Hue, saturation, currentColor.HsvColor.Value);
            SetLuminanceToHSV();
        }

        private void UpdateValue(int value) {
            if (!ShouldHandlePropertyChanged()) {
                return;
            }

            currentColor.HsvColor = Hsv.Create(currentColor.HsvColor.Hue, currentColor.HsvColor.Saturation, value);
            SetLuminanceToHSV();
        }

        /// <summary>
        /// The text is not validated here. Whatever currentColor.HexidecimalString does with it
        /// determines the result.
        /// </summary>
        private void UpdateHex(string text) {
            if (!ShouldHandlePropertyChanged()) {
                return;
            }

            currentColor.HexidecimalString = text;
            SetLuminanceToHSV();
        }

        /// <summary>
        /// The callback function for handled changes to controls declared statically,
        /// or bound to, in the template or in other controls statically consuming it.
        /// </summary>
        private static void OnChromaticityXChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            // Property callbacks only forward to the instance's Update* method. Writes made by
            // SetLuminanceToHSV itself reach those methods too and stop at
            // ShouldHandlePropertyChanged.
            SaturatedColorPicker picker = (SaturatedColorPicker)d;
            // Combines the new X with the current SelectedXYPoint.Y to form the full point.
            picker.UpdateChromaticityFromXY(new Point((double)e.NewValue, picker.SelectedXYPoint.Y));
        }

        private static void OnChromaticityYChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            SaturatedColorPicker picker = (SaturatedColorPicker)d;
            picker.UpdateChromaticityFromXY(new Point(picker.SelectedXYPoint.X, (double)e.NewValue));
        }

        /// <summary>
        /// The whole point arrives at once, so no other property is consulted.
        /// </summary>
        private static void OnSelectedPointChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            SaturatedColorPicker picker = (SaturatedColorPicker)d;
            picker.UpdateChromaticityFromXY((Point)e.NewValue);
        }

        private static void OnRedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            SaturatedColorPicker picker = (SaturatedColorPicker)d;
            picker.UpdateRed((byte)e.NewValue);
        }

        private static void OnGreenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            SaturatedColorPicker picker = (SaturatedColorPicker)d;
            picker.UpdateGreen((byte)e.NewValue);
        }

        private static void OnBlueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            SaturatedColorPicker picker = (SaturatedColorPicker)d;
            picker.UpdateBlue((byte)e.NewValue);
        }

        private static void OnHueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            SaturatedColorPicker picker = (SaturatedColorPicker)d;
            picker.UpdateHue((int)e.NewValue);
        }

        private static void OnSaturationChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            SaturatedColorPicker picker = (SaturatedColorPicker)d;
            picker.UpdateSaturation((int)e.NewValue);
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            SaturatedColorPicker picker = (SaturatedColorPicker)d;
            picker.UpdateValue((int)e.NewValue);
        }

        /// <summary>
        /// Null is forwarded as it is when the binding clears the text.
        /// </summary>
        private static void OnHexChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            SaturatedColorPicker picker = (SaturatedColorPicker)d;
            picker.UpdateHex((string)e.NewValue);
        }

        /// <summary>
        /// Rebuilds the swatches around the current color. Unlike the Update* methods it is not
        /// gated by ShouldHandlePropertyChanged, and it does nothing only when the zoom canvas is
        /// absent.
        /// </summary>
        private static void OnZoomFactorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            SaturatedColorPicker picker = (SaturatedColorPicker)d;
            picker.PartnerRect_Generation(picker.currentColor.HsvColor);
        }
    }
}
