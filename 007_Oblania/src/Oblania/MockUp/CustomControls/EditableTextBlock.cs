/*
 * Shows text in a TextBlock and swaps it for a TextBox on double-click. The edited text is written
 * back to Text on Enter or when the editor loses focus, and discarded on Escape. OnApplyTemplate
 * first detaches handlers from the previous template parts, then finds the new parts, copies Text
 * into both and hooks their mouse, key and focus handlers. Later Text changes reach both parts
 * through SyncText. IsEditing can only change through SwapShowState, which also raises the
 * bubbling EnteredEditState or EnteredDisplayState routed event.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Oblania.MockUp.CustomControls
{
    /// <summary>
    /// A simple templated TextBlock control to allow editing of text
    /// </summary>
    [TemplatePart(Name = "PART_EditableElement", Type = typeof(TextBox))]
    [TemplatePart(Name = "PART_DisplayElement", Type = typeof(TextBlock))]
    public class EditableTextBlock : Control
    {
        public event RoutedEventHandler EnteredEditState
        {
            add { AddHandler(EnteredEditStateEvent, value); }
            remove { RemoveHandler(EnteredEditStateEvent, value); }
        }
        protected RoutedEventArgs RaiseEnteredEditStateEvent()
        {
            return RaiseEnteredEditStateEvent(this);
        }
        /// <summary>
        /// Returns null without raising anything when the target is null. Otherwise it returns the
        /// args it passed to RoutedEventHelper, so the caller can inspect them afterwards.
        /// </summary>
        internal static RoutedEventArgs RaiseEnteredEditStateEvent(DependencyObject target)
        {
            if (target == null) { return null; }
            RoutedEventArgs args = new RoutedEventArgs();
            args.RoutedEvent = EnteredEditStateEvent;
            RoutedEventHelper.RaiseRoutedEvent(target, args);
            return args;
        }
        public event RoutedEventHandler EnteredDisplayState
        {
            add { AddHandler(EnteredDisplayStateEvent, value); }
            remove { RemoveHandler(EnteredDisplayStateEvent, value); }
        }
        protected RoutedEventArgs RaiseEnteredDisplayStateEvent()
        {
            return RaiseEnteredDisplayStateEvent(this);
        }
        internal static RoutedEventArgs RaiseEnteredDisplayStateEvent(DependencyObject target)
        {
            if (target == null) { return null; }
            RoutedEventArgs args = new RoutedEventArgs();
            args.RoutedEvent = EnteredDisplayStateEvent;
            RoutedEventHelper.RaiseRoutedEvent(target, args);
            return args;
        }

        /// <summary>
        /// Bubble routing lets ancestors such as a containing list item handle these events without
        /// a reference to this control.
        /// </summary>
        public static readonly RoutedEvent EnteredEditStateEvent = EventManager.RegisterRoutedEvent("EnteredEditState", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(EditableTextBlock));
        public static readonly RoutedEvent EnteredDisplayStateEvent = EventManager.RegisterRoutedEvent("EnteredDisplayState", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(EditableTextBlock));

        /// <summary>
        /// Binds two-way by default, so an accepted edit flows back to a bound source without
        /// setting Mode in XAML. The default value is the empty string.
        /// </summary>
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(String), typeof(EditableTextBlock), new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnTextPropertyChanged));

        /// <summary>
        /// The key stays private, so outside code can only read IsEditing through
        /// IsEditingProperty, while this class and subclasses change it through SetIsEditing.
        /// </summary>
        private static readonly DependencyPropertyKey IsEditingPropertyKey = DependencyProperty.RegisterReadOnly("IsEditing", typeof(bool), typeof(EditableTextBlock), new FrameworkPropertyMetadata(false));

        public static readonly DependencyProperty IsEditingProperty = IsEditingPropertyKey.DependencyProperty;

        /// <summary>
        /// Defaults to true and is checked only when a double-click would start editing.
        /// </summary>
        public static readonly DependencyProperty IsEditingEnabledProperty = DependencyProperty.Register("IsEditingEnabled", typeof(bool), typeof(EditableTextBlock), new FrameworkPropertyMetadata(true));
        public static readonly DependencyProperty InDisplayStyleProperty = DependencyProperty.Register("InDisplayStyle", typeof(Style), typeof(EditableTextBlock), new FrameworkPropertyMetadata(null));
        public static readonly DependencyProperty InEditStyleProperty = DependencyProperty.Register("InEditStyle", typeof(Style), typeof(EditableTextBlock), new FrameworkPropertyMetadata(null));

        private TextBox _Editor;
        private TextBlock _Display;

        #region Properties

        /// <summary>
        /// Text to display and edit
        /// </summary>
        public String Text
        {
            get { return (String)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        /// <summary>
        /// Runs after every Text change, including the assignment in Accept, and pushes the new
        /// value into whichever template parts exist.
        /// </summary>
        private static void OnTextPropertyChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            EditableTextBlock etb = (EditableTextBlock)target;
            string oldValue = (string)e.OldValue;
            string newValue = etb.Text;

            etb.SyncText(oldValue, newValue);

        }

        /// <summary>
        /// Both null checks are needed because Text can change before a template is applied. In
        /// that case LoadTemplatePartsAndCallBacks copies Text into the parts later.
        /// </summary>
        protected virtual void SyncText(string oldValue, string newValue)
        {
            if (_Editor != null)
            {
                _Editor.Text = newValue;
            }

            if (_Display != null)
            {
                _Display.Text = newValue;
            }
        }


        /// <summary>
        /// Gets wether the control is in edit mode or not
        /// </summary>
        public bool IsEditing
        {
            get { return (bool)GetValue(IsEditingProperty); }
        }

        protected void SetIsEditing(bool value)
        {
            SetValue(IsEditingPropertyKey, value);
        }


        /// <summary>
        /// Gets or sets wether editing is allowed or not
        /// </summary>
        public bool IsEditingEnabled
        {
            get { return (bool)GetValue(IsEditingEnabledProperty); }
            set { SetValue(IsEditingEnabledProperty, value); }
        }
        /// <summary>
        /// Gets or sets the style to use when text is displayed
        /// </summary>
        public Style InDisplayStyle
        {
            get { return (Style)GetValue(InDisplayStyleProperty); }
            set { SetValue(InDisplayStyleProperty, value); }
        }
        /// <summary>
        /// Gets or sets the style to use when text is edited
        /// </summary>
        public Style InEditStyle
        {
            get { return (Style)GetValue(InEditStyleProperty); }
            set { SetValue(InEditStyleProperty, value); }
        }

        #endregion


        #region Callbacks

        private void EditorLostFocus(object sender, RoutedEventArgs e)
        {
            Accept();
        }
        /// <summary>
        /// The preview event sees the click before the TextBlock does. Only a ClickCount of 2 with
        /// editing enabled switches to the editor; single clicks pass through. The event is marked
        /// handled only when focus had to be moved into the editor.
        /// </summary>
        private void DisplayPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount == 2 && IsEditingEnabled == true)
            {
                SwapShowState(true);
                _Editor.SelectAll();

                // give focus to the editor if it doesn't have it yet
                if (!_Editor.IsKeyboardFocusWithin)
                {
                    _Editor.Focus();
                    e.Handled = true;
                }
            }
        }
        /// <summary>
        /// Return commits the edit and Escape reverts it. Other keys pass through to the TextBox
        /// unchanged.
        /// </summary>
        private void EditorKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return || e.Key == Key.Return)
            {
                Accept();
                return;
            }
            if (e.Key == Key.Escape)
            {
                Cancel();
                return;
            }
        }
        #endregion


        #region Helpers

        /// <summary>
        /// Rejects null, empty and whitespace-only text; for example, "   " returns false, so
        /// Accept restores the previous text.
        /// </summary>
        private bool TestNewValue(string newValue)
        {
           return (!string.IsNullOrWhiteSpace(newValue));
        }

        /// <summary>
        /// Valid text is assigned to Text, and OnTextPropertyChanged then copies it to the display.
        /// Invalid text is replaced by the display's text, which holds the last committed value, so
        /// Text stays unchanged. Either way the control returns to display state.
        /// </summary>
        private void Accept()
        {
            if (TestNewValue(_Editor.Text))
                Text = _Editor.Text;
            else
                _Editor.Text = _Display.Text;

            SwapShowState(false);
        }
        /// <summary>
        /// The display holds the last committed value, so copying it back discards whatever was
        /// typed.
        /// </summary>
        private void Cancel()
        {
            this._Editor.Text = _Display.Text;
            SwapShowState(false);
        }
        /// <summary>
        /// Hidden keeps each part's layout space when toggling. IsEditing is set before the routed
        /// event is raised, so handlers already see the new state.
        /// </summary>
        private void SwapShowState(bool isEdit)
        {
            if (isEdit)
            {
                _Editor.Visibility = Visibility.Visible;
                _Display.Visibility = Visibility.Hidden;
                SetIsEditing(true);
                RaiseEnteredEditStateEvent();
            }
            else
            {
                _Editor.Visibility = Visibility.Hidden;
                _Display.Visibility = Visibility.Visible;
                SetIsEditing(false);
                RaiseEnteredDisplayStateEvent();
            }
        }

        /// <summary>
        /// Detaching from the old parts before new ones are loaded keeps a replaced template's
        /// elements from calling back into this control. It also prevents a handler from being
        /// attached twice if the same element is found again.
        /// </summary>
        private void UnloadTemplatePartCallBacks()
        {
            if (_Editor != null)
            {
                _Editor.LostFocus -= new RoutedEventHandler(this.EditorLostFocus);
                _Editor.KeyDown -= new KeyEventHandler(EditorKeyDown);
            }
            if (_Display != null)
            {
                _Display.PreviewMouseDown -= new MouseButtonEventHandler(DisplayPreviewMouseDown);
            }
        }
        /// <summary>
        /// The editor starts collapsed, so only the display shows until a double-click. If either
        /// part is missing from the template, its handlers are simply not attached.
        /// </summary>
        private void LoadTemplatePartsAndCallBacks()
        {
            _Editor = GetTemplateChild("PART_EditableElement") as TextBox;
            if (_Editor != null)
            {
                _Editor.Visibility = Visibility.Collapsed;
                _Editor.Text = Text;
                _Editor.LostFocus += new RoutedEventHandler(this.EditorLostFocus);
                _Editor.KeyDown += new KeyEventHandler(EditorKeyDown);

                //Do not allow dragging text out of the edit box
                DataObject.AddCopyingHandler(_Editor, OncopyCallback);
            }

            // The display is kept in step with Text here because SyncText may have run before this
            // part existed.
            _Display = GetTemplateChild("PART_DisplayElement") as TextBlock;
            if (_Display != null)
            {
                _Display.Text = Text;
                _Display.PreviewMouseDown += new MouseButtonEventHandler(DisplayPreviewMouseDown);
            }
        }
        /// <summary>
        /// Only copies that come from a drag are cancelled. A clipboard copy has IsDragDrop false
        /// and still works.
        /// </summary>
        private static void OncopyCallback(object sender, DataObjectCopyingEventArgs e)
        {
            if (e.IsDragDrop)
            {
                e.CancelCommand();
            }
        }
        #endregion


        /// <summary>
        /// The base call comes first; the old parts are then unhooked before the new template's
        /// parts are looked up.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            UnloadTemplatePartCallBacks();
            LoadTemplatePartsAndCallBacks();
        }
    }

}
