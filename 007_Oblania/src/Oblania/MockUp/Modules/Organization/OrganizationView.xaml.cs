/*
 * Sizes the device columns and tab panels of the organization screen, and handles its keyboard
 * shortcuts. On load, the device columns and tab panels are split as star ratios around fixed
 * limits. When details visibility changes, the current width of one panel is stored and the width
 * stored for the opposite state is applied. Space on the discovery tree toggles checks on the
 * selected devices. Ctrl shortcuts on the device list paste, move or copy through the location
 * view model.
 */
namespace Oblania.MockUp.Modules.Organization
{
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    using Oblania.MockUp.Modules.Common;

    /// <summary>
    /// Interaction logic for OrganizationView.xaml
    /// </summary>
    public partial class OrganizationView : UserControl
    {
        private const double maxDevicesWidth = 512;
        private const double maxDeviceDetailsWidth = 635;
        private const double maxAddTabsHeight = 381;
        private const double maxDiscoveryListWidth = 200;

        /// <summary>
        /// Width applied when details become visible. It starts at the details limit constant and
        /// is replaced by the discovery list's actual width each time details are hidden.
        /// </summary>
        private double realDiscoveryListWidth = maxDeviceDetailsWidth;

        /// <summary>
        /// Width applied when details are hidden. It starts at the device limit constant and is
        /// replaced by the details column's actual width each time details become visible.
        /// </summary>
        private double realDeviceDetailsWidth = maxDevicesWidth;

        /// <summary>
        /// Initializes a new instance of the OrganizationView class.
        /// </summary>
        public OrganizationView()
        {
            InitializeComponent();
            this.Loaded += (_, __) => this.OnLoading();
        }

        private void OnDetailsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Before load, actual sizes are not meaningful, so nothing is stored or resized.
            if (!IsLoaded)
            {
                return;
            }

            if ((bool)e.NewValue)
            {
                realDeviceDetailsWidth = DeviceDetails.ActualWidth;
                this.SetDeviceListWidths(realDiscoveryListWidth);
            }
            else
            {
                realDiscoveryListWidth = DiscoveryListContainer.ActualWidth;
                this.SetDeviceListWidths(realDeviceDetailsWidth);
            }
        }

        /// <summary>
        /// Called when Organization screen is loaded.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The event arguments.
        /// </param>
        private void Root_Loaded(object sender, RoutedEventArgs e)
        {
           OnLoading();
        }

        private void OnLoading()
        {
            this.SetDeviceListWidths(maxDevicesWidth);
            this.SetTabControlHeights(maxAddTabsHeight);
        }

        /// <summary>
        /// Sets width of device columns.
        /// </summary>
        /// <param name="width">The total horizontal space device columns should use.</param>
        private void SetDeviceListWidths(double width)
        {
            // Both columns become star-sized, so the split is a ratio of the current total. For
            // example, with 700 and 500 pixels and a width of 512, details gets 512* and the
            // device list 688*. If the total is not larger than the requested width, the columns
            // are left unchanged.
            var totalWidth = MyDevices.ActualWidth + DeviceDetails.ActualWidth;

            if (totalWidth  > width)
            {
                DeviceDetails.Width = new GridLength(width, GridUnitType.Star);
                MyDevices.Width = new GridLength(totalWidth - width, GridUnitType.Star);
            }
        }

        private void SetTabControlHeights(double height)
        {
            // Same star-ratio split as the device columns, applied vertically: the add-to-install
            // panel gets the requested height and the details panel the remainder. Nothing changes
            // when the total does not exceed it.
            var totalHeight = AddToInstallPanel.ActualHeight + DetailsPanel.ActualHeight;

            if (totalHeight > height)
            {
                AddToInstallPanel.Height = new GridLength(height, GridUnitType.Star);
                DetailsPanel.Height = new GridLength(totalHeight - height, GridUnitType.Star);
            }
        }

        private void OnDeviceListKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Space)
            {
                var viewModel = (DiscoveryListContainer.Content as FilterableTreeViewModel);
                var selectedDeviceIds = viewModel.GetSelectedItems()
                    .Where(x => x is DeviceTreeItem)
                    .Select(x => x as DeviceTreeItem)
                    .ToList();

                // If any root child is in edit mode, Space leaves all checks unchanged.
                var devices = viewModel.RootNode.Children
                        .Where(x => x.IsEditing);

                var hasGroupOrHubs = devices.Any();
               
                if (hasGroupOrHubs)
                {
                    return;
                }

                // If any selected device is unchecked, only those are checked; only when all are
                // already checked are they all cleared. For example, two checked and one unchecked
                // selected devices end with all three checked.
                var unchecked_devices = selectedDeviceIds
                    .Where(x => !x.IsChecked)
                    .ToList();

                if (unchecked_devices.Any())
                {
                    foreach (var device in unchecked_devices)
                    {
                        device.IsChecked = true;
                    }
                }
                else
                {
                    foreach (var device in selectedDeviceIds)
                    {
                        device.IsChecked = false;
                    }
                }
            }
        }

        private async void OnMyDevicesKeyDown(object sender, KeyEventArgs e)
        {
            // Only Ctrl combinations are handled: V runs the paste command, X and C await the move
            // and copy operations, and other keys are ignored.
            if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
            {
                var viewModel = MyDevicesVM.DataContext as LocationViewModel;
                switch (e.Key)
                {
                    case Key.V:
                        viewModel.PasteCommand.Execute(null);
                        break;
                    case Key.X:
                        await viewModel.MoveSelectedAsync();
                        break;
                    case Key.C:
                        await viewModel.CopySelectedAsync();
                        break;
                }
            }
        }
    }
}
