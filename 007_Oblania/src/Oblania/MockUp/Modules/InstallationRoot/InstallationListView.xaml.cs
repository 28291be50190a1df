/*
 * Code-behind for the installation list view. It opens hyperlinks through Process.Start and
 * unchecks sibling toggle buttons when another choice is picked. It checks city entries in an
 * AutoCompleteBox on Return: KeyDown records in _isCityEntered whether the typed text matches a
 * listed city, and the following KeyUp uses that flag to decide whether to commit the text as the
 * selected item.
 */
namespace Oblania.MockUp.Modules.InstallationRoot
{
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Navigation;

    /// <summary>
    /// Interaction logic for InstallationListView.xaml
    /// </summary>
    public partial class InstallationListView : UserControl
    {
        /// <summary>
        /// Set on each Return KeyDown and read by the next Return KeyUp; it keeps its last value
        /// between presses.
        /// </summary>
        private bool _isCityEntered;

        /// <summary>
        /// Constructor
        /// </summary>
        public InstallationListView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Handle Hyperlinks clicking the Hyper Link
        /// </summary>
        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // Passes the link's absolute URI to Process.Start; setting Handled stops the
            // navigation request from routing further.
            Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri));
            e.Handled = true;
        }

        /// <summary>
        /// Handles Click
        /// </summary>
        private void LocalSelected(object sender, RoutedEventArgs e)
        {
            // Unchecks the demo and secure type buttons when the local option is picked, so only
            // one is left checked.
            DemoInstallationTypeButton.IsChecked = false;
            SecureInstallationTypeButton.IsChecked = false;
        }

        /// <summary>
        /// Handles Click
        /// </summary>
        private void BGWRadioChecked(object sender, RoutedEventArgs e)
        {
            // Clears the hub and dongle network choices when this option is checked.
            HubNetworkTypeButton.IsChecked = false;
            DongleNetworkTypeButton.IsChecked = false;
        }
        

        /// <summary>
        /// Filter out unwanted elements in the autocomplete search and location box.
        /// </summary>
        private void cityStateAutoCompleteBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                var autoCompleteBox = (AutoCompleteBox) sender;
                
                // Each item is cast to string, so any non-string item throws. The match is an
                // exact, case-sensitive compare: "Austin, TX" does not match "austin, tx".
                foreach (var citystate in autoCompleteBox.ItemsSource)
                {
                    if ((string) citystate == autoCompleteBox.Text)
                    {
                        this._isCityEntered = true;
                        return;
                    }
                }

                // No item matched, so the flag is cleared and the user is warned.
                this._isCityEntered = false;
                System.Windows.Forms.MessageBox.Show("Please select from the list of available cities", "Invalid Entry", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Filter out unwanted elements in the autocomplete search and location box.
        /// </summary>
        private void cityStateAutoCompleteBox_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                var autoCompleteBox = (AutoCompleteBox) sender;
                // Only text that the preceding KeyDown found in the list is written to
                // SelectedItem.
                if (this._isCityEntered)
                {
                    this._cityStateAutoCompleteBox.SelectedItem = autoCompleteBox.Text;
                }
            }
        }
    }
}
