/*
 * Defines a templated WPF control that hosts a white picker and a saturated picker and forwards a
 * save-content action from either one to a bound command. Its dependency properties carry the
 * picker settings and commands in from bindings. When the template is applied, it reads four
 * navigation brushes from resources and freezes them, and it looks up the named template parts.
 * Then, for each picker, it applies that picker's own template to find its save adorner and save
 * box. The save box's Save and Cancel commands both end by hiding both adorners, and Save first
 * passes the entered text to SaveContentCommand.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Oblania.MockUp.UI.SaveContent;
using Oblania.UI.Controls;

namespace Oblania.Mockup.UI.ColorPicker
{
    /// <summary>
    /// Declares the named parts a replacement template is expected to supply; the four brush
    /// entries are read in OnApplyTemplate with FindResource, so they must exist as resources under
    /// these keys rather than as template elements.
    /// </summary>
    [TemplatePart(Name = PART_NavigationForegroundDefaultColor, Type = typeof(SolidColorBrush))]
    [TemplatePart(Name = PART_NavigationForegroundSelectedColor, Type = typeof(SolidColorBrush))]
    [TemplatePart(Name = PART_NavigationBackgroundDefaultColor, Type = typeof(SolidColorBrush))]
    [TemplatePart(Name = PART_NavigationBackgroundSelectedColor, Type = typeof(SolidColorBrush))]
    [TemplatePart(Name = PART_WhiteNavigationButton, Type = typeof(Button))]
    [TemplatePart(Name = PART_SaturatedNavigationButton, Type = typeof(Button))]
    [TemplatePart(Name = PART_HideHelpButton, Type = typeof(Button))]
    [TemplatePart(Name = PART_WhiteColorPickerControls, Type = typeof(UIElement))]
    [TemplatePart(Name = PART_SaturatedColorPickerControls, Type = typeof(UIElement))]
    [TemplatePart(Name = PART_HelpControls, Type = typeof(UIElement))]
    [TemplatePart(Name = PART_WhiteColorPicker, Type = typeof(WhiteColorPicker))]
    [TemplatePart(Name = PART_SaturatedColorPicker, Type = typeof(SaturatedColorPicker))]
    [TemplatePart(Name = PART_SaveContentAdorner, Type = typeof(Oblania.UI.Utilities.AdornedControl))]
    [TemplatePart(Name = PART_SaveContent, Type = typeof(SaveContent))]
    public class ColorPicker : Control
    {
        #region TemplateParts
        
        /// <summary>
        /// Each of these four names doubles as the resource key passed to FindResource, so renaming
        /// a constant also changes the key the resources must use.
        /// </summary>
        private const string PART_NavigationForegroundDefaultColor = "PART_NavigationForegroundDefaultColor";
        private const string PART_NavigationForegroundSelectedColor = "PART_NavigationForegroundSelectedColor";
        private const string PART_NavigationBackgroundDefaultColor = "PART_NavigationBackgroundDefaultColor";
        private const string PART_NavigationBackgroundSelectedColor = "PART_NavigationBackgroundSelectedColor";

        /// <summary>
        /// These are element names looked up with GetTemplateChild in the ColorPicker template,
        /// except the last two, which are looked up inside each picker's own template.
        /// </summary>
        private const string PART_WhiteNavigationButton = "PART_WhiteNavigationButton";
        private const string PART_SaturatedNavigationButton = "PART_SaturatedNavigationButton";
        private const string PART_HideHelpButton = "PART_HideHelpButton";
        private const string PART_WhiteColorPickerControls = "PART_WhiteColorPickerControls";
        private const string PART_SaturatedColorPickerControls = "PART_SaturatedColorPickerControls";
        private const string PART_HelpControls = "PART_HelpControls";
        private const string PART_WhiteColorPicker = "PART_WhiteColorPicker";
        private const string PART_SaturatedColorPicker = "PART_SaturatedColorPicker";
        private const string PART_SaveContentAdorner = "PART_SaveContentAdorner";
        private const string PART_SaveContent = "PART_SaveContent";

        #endregion TemplateParts

        #region Fields

        /// <summary>
        /// These are frozen brushes filled by OnApplyTemplate; they stay null until the template is
        /// applied.
        /// </summary>
        private SolidColorBrush _navigationForegroundDefaultColor;
        private SolidColorBrush _navigationForegroundSelectedColor;
        private SolidColorBrush _navigationBackgroundDefaultColor;
        private SolidColorBrush _navigationBackgroundSelectedColor;

        private UIElement _whiteColorPickerControlsElement;
        private UIElement _saturatedColorPickerControlsElement;
        private UIElement _helpControlsElement;
        /// <summary>
        /// These are the picker instances from the template; they must be set before the adorner
        /// lookups, which apply and search these pickers' templates.
        /// </summary>
        private WhiteColorPicker _whiteColorPicker;
        private SaturatedColorPicker _saturatedColorPicker;
        /// <summary>
        /// There is one adorner and one save box per picker, taken from that picker's template; the
        /// save boxes are kept so their commands can be cleared if the template is applied again.
        /// </summary>
        private Oblania.UI.Utilities.AdornedControl _whiteContentAdorner;
        private Oblania.UI.Utilities.AdornedControl _saturatedContentAdorner;
        private SaveContent _saveWhiteContentAdorner;
        private SaveContent _saveSaturatedContentAdorner;

        #endregion Fields

        #region Dependency properties

        public bool CanSaveContent
        {
            get => (bool)GetValue(CanSaveContentProperty);
            set => SetValue(CanSaveContentProperty, value);
        }

        public string WhitePickerImageSource
        {
            get => (string)GetValue(WhitePickerImageSourceProperty);
            set => SetValue(WhitePickerImageSourceProperty, value);
        }

        public string SaturatedPickerImageSource
        {
            get => (string)GetValue(SaturatedPickerImageSourceProperty);
            set => SetValue(SaturatedPickerImageSourceProperty, value);
        }

        public int MinimumCCT
        {
            get => (int)GetValue(MinimumCCTProperty);
            set => SetValue(MinimumCCTProperty, value);
        }

        public Point SelectedXYPoint
        {
            get => (Point)GetValue(SelectedXYPointProperty);
            set => SetValue(SelectedXYPointProperty, value);
        }

        /// <summary>
        /// Of the command properties, saveDeferredColorChange calls SaveContentCommand; none of the
        /// others is invoked in this class.
        /// </summary>
        public ICommand SelectedXYDeferredUpdate
        {
            get => (ICommand)GetValue(SelectedXYDeferredUpdateProperty);
            set => SetValue(SelectedXYDeferredUpdateProperty, value);
        }

        public ICommand TogglePowerCommand
        {
            get => (ICommand)GetValue(TogglePowerCommandProperty);
            set => SetValue(TogglePowerCommandProperty, value);
        }

        public int WhiteSpectrum
        {
            get => (int)GetValue(WhiteSpectrumProperty);
            set => SetValue(WhiteSpectrumProperty, value);
        }

        public int IntensityLimit
        {
            get => (int)GetValue(IntensityLimitProperty);
            set => SetValue(IntensityLimitProperty, value);
        }

        public bool SupportsExpandedGamut
        {
            get => (bool)GetValue(SupportsExpandedGamutProperty);
            set => SetValue(SupportsExpandedGamutProperty, value);
        }

        public ICommand DisplayAdvancedWhiteColorPickerCommand
        {
            get => (ICommand)GetValue(DisplayAdvancedWhiteColorPickerCommandProperty);
            set => SetValue(DisplayAdvancedWhiteColorPickerCommandProperty, value);
        }

        public ICommand DisplayAdvancedSaturatedColorPickerCommand
        {
            get => (ICommand)GetValue(DisplayAdvancedSaturatedColorPickerCommandProperty);
            set => SetValue(DisplayAdvancedSaturatedColorPickerCommandProperty, value);
        }

        public ICommand SaveContentCommand
        {
            get => (ICommand)GetValue(SaveContentCommandProperty);
            set => SetValue(SaveContentCommandProperty, value);
        }

        /// <summary>
        /// Value properties use AffectsRender metadata, so a change invalidates the control's
        /// rendering; each default is the type's default, such as false, null, 0 or (0,0).
        /// </summary>
        public static readonly DependencyProperty CanSaveContentProperty =
            DependencyProperty.Register(nameof(CanSaveContent), 
                                        typeof(bool),
                                        typeof(ColorPicker),
                                        new FrameworkPropertyMetadata(
                                            default(bool),
                                            FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty WhitePickerImageSourceProperty =
            DependencyProperty.Register(nameof(WhitePickerImageSource),
                                        typeof(string),
                                        typeof(ColorPicker),
                                        new FrameworkPropertyMetadata(
                                            default(string),
                                            FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty SaturatedPickerImageSourceProperty =
            DependencyProperty.Register(nameof(SaturatedPickerImageSource),
                                        typeof(string),
                                        typeof(ColorPicker),
                                        new FrameworkPropertyMetadata(
                                            default(string),
                                            FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty MinimumCCTProperty =
            DependencyProperty.Register(nameof(MinimumCCT),
                                        typeof(int),
                                        typeof(ColorPicker),
                                        new FrameworkPropertyMetadata(
                                            default(int),
                                            FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty SelectedXYPointProperty =
            DependencyProperty.Register(nameof(SelectedXYPoint),
                                        typeof(Point),
                                        typeof(ColorPicker),
                                        new FrameworkPropertyMetadata(
                                            default(Point),
                                            FrameworkPropertyMetadataOptions.AffectsRender));

        /// <summary>
        /// Command properties are registered without metadata, so they default to null until bound.
        /// </summary>
        public static readonly DependencyProperty SelectedXYDeferredUpdateProperty =
            DependencyProperty.Register(nameof(SelectedXYDeferredUpdate),
                                        typeof(ICommand),
                                        typeof(ColorPicker));

        public static readonly DependencyProperty TogglePowerCommandProperty =
            DependencyProperty.Register(nameof(TogglePowerCommand),
                                        typeof(ICommand),
                                        typeof(ColorPicker));

        public static readonly DependencyProperty WhiteSpectrumProperty =
            DependencyProperty.Register(nameof(WhiteSpectrum),
                                        typeof(int),
                                        typeof(ColorPicker),
                                        new FrameworkPropertyMetadata(
                                            default(int), FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty IntensityLimitProperty =
            DependencyProperty.Register(nameof(IntensityLimit),
                                        typeof(int),
                                        typeof(ColorPicker),
                                        new FrameworkPropertyMetadata(
                                            default(int),
                                            FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty SupportsExpandedGamutProperty =
            DependencyProperty.Register(nameof(SupportsExpandedGamut),
                                        typeof(bool),
                                        typeof(ColorPicker),
                                        new FrameworkPropertyMetadata(
                                            default(bool),
                                            FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty DisplayAdvancedWhiteColorPickerCommandProperty =
            DependencyProperty.Register(nameof(DisplayAdvancedWhiteColorPickerCommand), 
                                        typeof(ICommand),
                                        typeof(ColorPicker));

        public static readonly DependencyProperty DisplayAdvancedSaturatedColorPickerCommandProperty =
            DependencyProperty.Register(nameof(DisplayAdvancedSaturatedColorPickerCommand),
                                        typeof(ICommand),
                                        typeof(ColorPicker));

        public static readonly DependencyProperty SaveContentCommandProperty =
            DependencyProperty.Register(nameof(SaveContentCommand),
                                        typeof(ICommand),
                                        typeof(ColorPicker));

        #endregion

        #region Constructor(s)

        /// <summary>
        /// Overrides the default style key so the style keyed by the ColorPicker type, which
        /// carries its template, is picked up instead of the base Control style.
        /// </summary>
        static ColorPicker()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ColorPicker),
                new FrameworkPropertyMetadata(typeof(ColorPicker)));
        }
        

        #endregion Constructor(s)

        #region Overrides

        /// <summary>
        /// Runs each time a template is applied, so all cached parts are fetched again; the order
        /// matters because the adorner lookups read _whiteColorPicker and _saturatedColorPicker.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // A missing brush key makes FindResource throw, so the template cannot apply without
            // all four resources.
            retrieveColorPalette(out _navigationForegroundDefaultColor, PART_NavigationForegroundDefaultColor);
            retrieveColorPalette(out _navigationForegroundSelectedColor, PART_NavigationForegroundSelectedColor);
            retrieveColorPalette(out _navigationBackgroundDefaultColor, PART_NavigationBackgroundDefaultColor);
            retrieveColorPalette(out _navigationBackgroundSelectedColor, PART_NavigationBackgroundSelectedColor);

            // GetTemplateChild yields null for an absent name, which these casts pass through; an
            // element of another type throws InvalidCastException.
            _whiteColorPickerControlsElement = (UIElement)GetTemplateChild(PART_WhiteColorPickerControls);
            _saturatedColorPickerControlsElement = (UIElement)GetTemplateChild(PART_SaturatedColorPickerControls);
            _helpControlsElement = (UIElement)GetTemplateChild(PART_HelpControls);

            // Picker references are fetched first because both picker parts must be present for
            // the two adorner lookups that follow.
            retrieveWhiteColorPickerReferences();
            retrieveSaturatedColorPickerReferences();
            retrieveWhiteColorPickerContentAdorner();
            retrieveSaturatedColorPickerContentAdorner();
        }

        /// <summary>
        /// Fetches a brush by resource key and freezes it so it cannot be changed afterwards;
        /// Freeze on an already frozen brush does nothing, and the cast throws if the resource is
        /// not a SolidColorBrush.
        /// </summary>
        private void retrieveColorPalette(out SolidColorBrush solidColorBrush, string partName)
        {
            solidColorBrush = (SolidColorBrush)FindResource(partName);
            if (solidColorBrush != null)
            {
                solidColorBrush.Freeze();
            }
        }

        private void retrieveWhiteColorPickerReferences()
        {
            _whiteColorPicker = (WhiteColorPicker)GetTemplateChild(PART_WhiteColorPicker);
        }

        private void retrieveSaturatedColorPickerReferences()
        {
            _saturatedColorPicker = (SaturatedColorPicker)GetTemplateChild(PART_SaturatedColorPicker);
        }

        /// <summary>
        /// Shared by both pickers: the ref argument holds the save box found last time, whose
        /// commands are cleared before the new one is looked up, so a reapplied template leaves no
        /// earlier box still calling into this control.
        /// </summary>
        void retrieveColorPickerContentAdorner(ref SaveContent saveContentAdorner,
                                               out Oblania.UI.Utilities.AdornedControl contentAdorner,
                                               Control control)
        {
            if (saveContentAdorner != null)
            {
                saveContentAdorner.CancelCommand = null;
                saveContentAdorner.SaveCommand = null;
            }

            // Forces the picker's template to be built now, because FindName on the template finds
            // elements only once that picker's visual tree exists; the control must be non-null
            // and end up with a template.
            control.ApplyTemplate();
            contentAdorner = (Oblania.UI.Utilities.AdornedControl)control.Template.FindName(PART_SaveContentAdorner, control);
            saveContentAdorner = (SaveContent)control.Template.FindName(PART_SaveContent, control);
            // When the picker has no save box, the adorner found above is still stored, but no
            // commands are attached.
            if (saveContentAdorner == null)
            {
                return;
            }

            // Cancel only hides the adorners; Save forwards the command parameter as text to
            // SaveContentCommand and then hides them.
            saveContentAdorner.CancelCommand = new RelayCommand(cancelDeferredColorChange);
            saveContentAdorner.SaveCommand = new RelayCommand(saveEditedContent);
        }

        #endregion

        #region Events handler

        /// <summary>
        /// Hides both adorners together regardless of which picker raised the action, so both
        /// adorner parts must have been found.
        /// </summary>
        void turnOffContentAdorner()
        {
            _whiteContentAdorner.IsAdornerVisible = false;
            _saturatedContentAdorner.IsAdornerVisible = false;
        }

        void cancelDeferredColorChange(object param)
        {
            turnOffContentAdorner();
        }

        /// <summary>
        /// When SaveContentCommand is null the text is dropped, but the adorners are hidden either
        /// way.
        /// </summary>
        void saveDeferredColorChange(string text)
        {
            if (SaveContentCommand != null)
            {
                SaveContentCommand.Execute(text);
            }

            turnOffContentAdorner();
        }

        /// <summary>
        /// The parameter is turned into text with ToString, so a string passes through unchanged, a
        /// number such as 3000 becomes "3000", and a null parameter throws.
        /// </summary>
        void saveEditedContent(object param)
        {
            saveDeferredColorChange(param.ToString());
        }
        #endregion Events handler

        /// <summary>
        /// Reads _whiteColorPicker, so retrieveWhiteColorPickerReferences must have run first.
        /// </summary>
        void retrieveWhiteColorPickerContentAdorner()
        {
            retrieveColorPickerContentAdorner(ref _saveWhiteContentAdorner,
                                              out _whiteContentAdorner,
                                              _whiteColorPicker);
        }

        /// <summary>
        /// Reads _saturatedColorPicker, so retrieveSaturatedColorPickerReferences must have run
        /// first.
        /// </summary>
        void retrieveSaturatedColorPickerContentAdorner()
        {
            retrieveColorPickerContentAdorner(ref _saveSaturatedContentAdorner,
                                              out _saturatedContentAdorner,
                                              _saturatedColorPicker);
        }
    }
}
