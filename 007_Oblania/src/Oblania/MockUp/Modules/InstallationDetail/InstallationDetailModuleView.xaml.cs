/*
 * Code-behind for the installation detail view. It manages keyboard focus and the Enter-key
 * default for the replace-device dialog as the dialog appears and disappears, and it closes scene
 * builder windows from two buttons. Visibility changes are not handled at once: each one queues a
 * focus step or a reset step on the dispatcher at context-idle priority. A radio button click
 * creates a two-second dispatcher timer, and its tick handler stops the timer and detaches itself.
 */
#region

using System;
using System.Windows;
using System.Windows.Input;
using GalaSoft.MvvmLight.Messaging;
using Oblania.MockUp.Modules.Common;
using System.Windows.Controls;
using Oblania.MockUp.Modules.SceneBuilderControl;
using System.Collections.Concurrent;
using System.Windows.Threading;
using Oblania.Service;
using com.oblania.API.Interfaces;
using Oblania.UI;
using Oblania.Data;

#endregion

namespace Oblania.MockUp.Modules.InstallationDetail
{
    /// <summary>
    ///   Interaction logic for InstallationDetailModuleView.xaml
    /// </summary>
    public partial class InstallationDetailModuleView
    {
       


        #region Constructors and Destructors

        public InstallationDetailModuleView()
        {
            
           
            InitializeComponent();
            // This is attached after InitializeComponent, because ReplaceADeviceDialog does not
            // exist until the XAML has been loaded.
            ReplaceADeviceDialog.IsVisibleChanged += ReplaceADeviceDialogOnIsVisibleChanged;
        }

        private void ReplaceADeviceDialogOnIsVisibleChanged(object sender,
            DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {


            if (((bool) dependencyPropertyChangedEventArgs.NewValue) == true)
            {
                // ContextIdle runs after pending layout and render work, so the text box is
                // visible and laid out when the focus calls run; focusing during the change itself
                // can fail.
                Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, new Action(ReplaceADeviceDialogVisible));
            }
            else
            {
                Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, new Action(ReplaceADeviceDialogNotVisible));
            }


        }

        private void RadioButton_Click(object sender, RoutedEventArgs e)
        {

            var t = new System.Windows.Threading.DispatcherTimer(new TimeSpan(0, 0, 0, 2), System.Windows.Threading.DispatcherPriority.Background, dt_Tick, System.Windows.Threading.Dispatcher.CurrentDispatcher);
            t.Start();
        }

        private void dt_Tick(object sender, EventArgs e)
        {
            // The as-cast with a null check keeps the handler harmless if it is attached to
            // something other than a DispatcherTimer.
            var dt = sender as System.Windows.Threading.DispatcherTimer;
            if (dt != null)
            {
                // Stopping on the first tick makes the timer fire once, about two seconds after
                // the click, and removing the handler drops the timer's reference to this view.
                dt.Stop();
                dt.Tick -= dt_Tick;
            }
        }

       

      

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            foreach (Window window in Application.Current.Windows)
            {
                // ReSharper disable once PossibleNullReferenceException
                if (window.GetType() == typeof(SceneBuilderWindowView))
                {
                    // The type test is exact, so a window whose type derives from
                    // SceneBuilderWindowView stays open, while every window of exactly that type
                    // is closed.
                    window.Close();
                }
            }
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            foreach (Window window in Application.Current.Windows)
            {
                // ReSharper disable once PossibleNullReferenceException
                if (window.GetType() == typeof (SceneBuilderWindowView))
                {
                    window.Close();
                }
            }
        }


        

        
        #region Methods

        
        private void ReplaceADeviceDialogVisible()
        {
            // Focus sets logical focus within the focus scope, and Keyboard.Focus makes the text
            // box the keyboard target, so typing goes straight into the serial number field.
            DeviceToBeReplacedSN.Focus();
            Keyboard.Focus(DeviceToBeReplacedSN);
            // With IsDefault set, pressing Enter inside the dialog clicks ReplaceDeviceButton.
            ReplaceDeviceButton.IsDefault = true;
        }

        private void ReplaceADeviceDialogNotVisible()
        {
            // reset the enter key assignment for the  dialog
            ReplaceDeviceButton.IsDefault = false;
        }

        #endregion
    }
        #endregion
}
