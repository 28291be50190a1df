// Stand-in for DotNetProjects.Input.Toolkit's AutoCompleteBox (assembly DotNetProjects.Input.Toolkit, not served
// by any registry), as 007's InstallationListView, TimeTriggerSettingsView and TimeTriggerSetupView use it:
// a text box with ItemsSource, Text and SelectedItem whose drop-down lists the items that begin with the typed
// text (case-insensitive); picking one (click, or Down then Enter) sets SelectedItem and Text.
// The look is in Themes/Generic.xaml.
using System.Collections;
using System.Collections.Generic;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

[assembly: System.Windows.ThemeInfo(System.Windows.ResourceDictionaryLocation.None, System.Windows.ResourceDictionaryLocation.SourceAssembly)]

namespace System.Windows.Controls
{
    [TemplatePart(Name = "PART_TextBox", Type = typeof(TextBox))]
    [TemplatePart(Name = "PART_Popup", Type = typeof(Popup))]
    [TemplatePart(Name = "PART_Selector", Type = typeof(ListBox))]
    public class AutoCompleteBox : Control
    {
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
            nameof(ItemsSource), typeof(IEnumerable), typeof(AutoCompleteBox),
            new FrameworkPropertyMetadata(null, (d, e) => ((AutoCompleteBox)d).RefreshSuggestions(false)));

        public static readonly DependencyProperty TextProperty = DependencyProperty.Register(
            nameof(Text), typeof(string), typeof(AutoCompleteBox),
            new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                (d, e) => ((AutoCompleteBox)d).RefreshSuggestions(true)));

        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register(
            nameof(SelectedItem), typeof(object), typeof(AutoCompleteBox),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                (d, e) => ((AutoCompleteBox)d).OnSelectedItemChanged(e.NewValue)));

        public static readonly DependencyProperty IsDropDownOpenProperty = DependencyProperty.Register(
            nameof(IsDropDownOpen), typeof(bool), typeof(AutoCompleteBox), new FrameworkPropertyMetadata(false));

        private Popup _popup;
        private ListBox _selector;
        private bool _choosing;

        static AutoCompleteBox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(AutoCompleteBox), new FrameworkPropertyMetadata(typeof(AutoCompleteBox)));
        }

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        public bool IsDropDownOpen
        {
            get { return (bool)GetValue(IsDropDownOpenProperty); }
            set { SetValue(IsDropDownOpenProperty, value); }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            if (_selector != null)
            {
                _selector.PreviewMouseLeftButtonUp -= OnSelectorClicked;
            }
            _popup = GetTemplateChild("PART_Popup") as Popup;
            _selector = GetTemplateChild("PART_Selector") as ListBox;
            if (_selector != null)
            {
                _selector.PreviewMouseLeftButtonUp += OnSelectorClicked;
            }
            RefreshSuggestions(false);
        }

        /// <summary>The items whose text begins with the typed text; none while the text is empty.</summary>
        private List<object> Suggestions()
        {
            var found = new List<object>();
            string text = Text ?? string.Empty;
            if (ItemsSource == null || text.Length == 0) return found;
            foreach (object item in ItemsSource)
            {
                string itemText = item?.ToString();
                if (itemText != null && itemText.StartsWith(text, StringComparison.CurrentCultureIgnoreCase)) found.Add(item);
            }
            return found;
        }

        private void RefreshSuggestions(bool textChanged)
        {
            if (_choosing) return;
            List<object> found = Suggestions();
            if (_selector != null) _selector.ItemsSource = found;
            if (textChanged && SelectedItem != null && SelectedItem.ToString() != Text)
            {
                SetCurrentValue(SelectedItemProperty, null);
            }
            bool exactOnly = found.Count == 1 && found[0].ToString() == Text;
            IsDropDownOpen = textChanged && IsKeyboardFocusWithin && found.Count > 0 && !exactOnly;
        }

        private void OnSelectedItemChanged(object item)
        {
            if (item == null || _choosing) return;
            Choose(item);
        }

        private void Choose(object item)
        {
            _choosing = true;
            try
            {
                SetCurrentValue(SelectedItemProperty, item);
                SetCurrentValue(TextProperty, item?.ToString() ?? string.Empty);
                IsDropDownOpen = false;
                var textBox = GetTemplateChild("PART_TextBox") as TextBox;
                if (textBox != null) textBox.CaretIndex = textBox.Text.Length;
            }
            finally
            {
                _choosing = false;
            }
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            base.OnPreviewKeyDown(e);
            if (e.Handled || !IsDropDownOpen || _selector == null) return;
            if (e.Key == Key.Down && !_selector.IsKeyboardFocusWithin && _selector.Items.Count > 0)
            {
                _selector.SelectedIndex = 0;
                (_selector.ItemContainerGenerator.ContainerFromIndex(0) as UIElement)?.Focus();
                e.Handled = true;
            }
            else if (e.Key == Key.Enter && _selector.IsKeyboardFocusWithin && _selector.SelectedItem != null)
            {
                // Chosen here, before the key reaches the handlers of the page, so they see the chosen text.
                Choose(_selector.SelectedItem);
                (GetTemplateChild("PART_TextBox") as UIElement)?.Focus();
            }
            else if (e.Key == Key.Escape)
            {
                IsDropDownOpen = false;
                e.Handled = true;
            }
        }

        private void OnSelectorClicked(object sender, MouseButtonEventArgs e)
        {
            var container = ItemsControl.ContainerFromElement(_selector, e.OriginalSource as DependencyObject) as ListBoxItem;
            if (container != null) Choose(_selector.ItemContainerGenerator.ItemFromContainer(container));
        }
    }
}
