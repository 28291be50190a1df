/*
 * Code-behind for a prompt view whose three click handlers each open the NavigateUri of a named
 * link element (drivers, support, supporttwo) by starting it with Process.Start, then mark the
 * routed event handled.
 */
#region Using

using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;

using GalaSoft.MvvmLight.Messaging;

#endregion

namespace Oblania.MockUp.Modules.ZigbeePrompt
{
    /// <summary>
    /// Interaction logic for ZigbeePromptView.xaml
    /// </summary>
    public partial class ZigbeePromptView : System.Windows.Controls.UserControl
    {
        public ZigbeePromptView()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Unlike the two support handlers, this one does not catch an exception from
        /// Process.Start, so it leaves the handler and Handled is not set.
        /// </summary>
        private void DriversLinkClicked(object sender, RoutedEventArgs e)
        {
            var destinationUrl = drivers.NavigateUri.ToString();
            var sInfo = new ProcessStartInfo(destinationUrl);

            Process.Start(sInfo);
            e.Handled = true;
        }

        private void SupportClicked(object sender, RoutedEventArgs e)
        {
            var destinationUrl = support.NavigateUri.ToString();
            // Any failure to start the link is ignored; the event is still marked handled so it
            // routes no further.
            try
            {
                Process.Start(new ProcessStartInfo(destinationUrl));
            }
            catch
            {
            }
            e.Handled = true;
        }

        private void SupportClickedTwo(object sender, RoutedEventArgs e)
        {
            var destinationUrl = supporttwo.NavigateUri.ToString();
            try
            {
                Process.Start(new ProcessStartInfo(destinationUrl));
            }
            catch
            {
            }
            e.Handled = true;
        }
    }
}
