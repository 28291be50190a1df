/*
 * Exposes the search text and an autocomplete list as dependency properties, and the constructor
 * makes the control the data context of its own content so its XAML binds to these properties.
 * Assigning either property through its property setter stores the value and raises
 * PropertyChanged with that property's name.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Oblania.MockUp.Skins
{
    /// <summary>
    /// Interaction logic for SearchBoxControl.xaml
    /// </summary>
    public partial class SearchBoxControl : UserControl
    {
        public string SearchText
        {
            get { return (string)GetValue(SearchTextProperty); }
            // Bindings and direct SetValue calls go straight to the dependency property and skip
            // this setter, so they raise no PropertyChanged.
            set => SetAndNotify(SearchTextProperty, value);
        }

        public List<string> AutoCompleteSource
        {
            get => (List<string>)GetValue(AutoCompleteSourceProperty);
            set => SetAndNotify(AutoCompleteSourceProperty, value);
        }

        public SearchBoxControl()
        {
            InitializeComponent();
            (Content as FrameworkElement).DataContext = this;
        }

        public static readonly DependencyProperty SearchTextProperty =
            DependencyProperty.Register(nameof(SearchText),
                                        typeof(string),
                                        typeof(SearchBoxControl));
        /// <summary>
        /// BindsTwoWayByDefault is false, so bindings to this property are one-way unless a binding
        /// asks otherwise.
        /// </summary>
        public static readonly DependencyProperty AutoCompleteSourceProperty =
            DependencyProperty.Register(nameof(AutoCompleteSource),
                                        typeof(List<string>),
                                        typeof(SearchBoxControl),
                                        new FrameworkPropertyMetadata { BindsTwoWayByDefault = false });

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// notifyName defaults to the calling member's name, so a call from the SearchText setter
        /// raises PropertyChanged with "SearchText".
        /// </summary>
        void SetAndNotify(DependencyProperty dp,
                          object newValue,
                          [System.Runtime.CompilerServices.CallerMemberNameAttribute] string notifyName = null)
        {
            SetValue(dp, newValue);

            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(notifyName));
        }
    }
}
