namespace Oblania.MockUp.Modules.SatelliteControl
{
    using System.Threading.Tasks;
    using System.Windows.Controls;

    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Messaging;

    using Oblania.Data.Entities;
    using Oblania.Data.Services;
    using Oblania.MockUp.Modules.Common;

    /// <summary>
    /// The view model for controlling a satellite.
    /// </summary>
    public partial class ControlSatellitesViewModel : EmptyViewModel, IViewModel
    {
        /// <summary>
        /// Creates the tree item for the given device and adds it to the device tree.
        /// </summary>
        /// <param name="item">The device to add.</param>
        /// <returns>An asynchronous task that completes when the item has been added.</returns>
        private async Task AddDeviceNodeAsync(object item)
        {
            // Every factory call gets the tree's root node as parent. The item is added to the
            // tree only after it has been created.
            var home = this.listViewModel.RootNode;
            FilterableTreeItem result = null;
            // Only these four entity types make a tree item. Any other object leaves result null,
            // and nothing is added.
            if (item is Keypad)
            {
                result = await this.setupViewModelFactory.CreateKeypadTreeItemAsync(
                        item as Keypad,
                        this.appContext,
                        home,
                        false,
                        30);
            }
            else if (item is Satellite)
            {
                result = await this.setupViewModelFactory.CreateSatelliteTreeItemAsync(
                        item as Satellite,
                        this.appContext,
                        home,
                        false,
                        30);
            }
            else if (item is DistributedController)
            {
                result = await this.setupViewModelFactory.CreateDistributedControllerTreeItemAsync(
                        item as DistributedController,
                        this.appContext,
                        home,
                        false);
            }
            else if (item is SatelliteCloud)
            {
                // Unlike the keypad and satellite calls, this call passes four false flags and no
                // trailing 30.
                result = await this.setupViewModelFactory.CreateSatelliteCloudTreeItemAsync(
                        item as SatelliteCloud,
                        this.appContext,
                        home,
                        false,
                        false,
                        false,
                        false);
            }
            // A factory that returns null also leaves the tree unchanged.
            if (result != null)
            {
                // Add this item to the tree.
                this.listViewModel.AddNode(result);
            }
        }
    }
}
