/*
 * Code-behind for a diagnostics page. It counts how many instances have been constructed and
 * writes the running total to the debug output. It also calls Focus on every open window other
 * than the scene builder window, both when the page is built and when the recalibrate button is
 * clicked. The counter is static, so all instances share it, and the recalibrate handler sets it
 * back to zero. The remaining handlers hide named modal overlays.
 */
#region

using System;
using System.Windows;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Controller;
using Oblania.MockUp.Modules.Common;
using Oblania.MockUp.Modules.Organization;
using Oblania.Data;
using Oblania.MockUp.Modules.SceneBuilderControl;
using com.oblania.API.Interfaces;
using System.Windows.Threading;
using Oblania.UI;
using System.Windows.Controls;
using Oblania.MockUp.Common;
using System.Windows.Media.Animation;
using System.Windows.Input;
using System.Windows.Media.Effects;
using System.Timers;
using Keyboard = System.Windows.Input.Keyboard;
using Window = System.Windows.Window;

#endregion

namespace Oblania.MockUp.Modules.Organization
{
    /// <summary>
    ///   Interaction logic for DiagnosticsView.xaml
    /// </summary>
    public partial class DiagnosticsView
    {
        
        /// <summary>
        /// Shared by all DiagnosticsView instances. The constructor increments it, and only
        /// RecalibrateLights_Click sets it back to zero.
        /// </summary>
        private static int _instances = 0;
        public DiagnosticsView()
        {
            _instances++;
            System.Diagnostics.Debug.WriteLine("Pages Created = " + _instances);

            // The view loads its XAML on every construction, whatever windows are open.
            InitializeComponent();
            


            foreach (Window window in Application.Current.Windows)
            {
                // The type comparison is exact, so only windows whose runtime type is exactly
                // SceneBuilderWindowView are skipped.
                if (window.GetType() != typeof(SceneBuilderWindowView))
                {
                    
                    window.Focus();
                    


                }
            }


        }

        private void RecalibrateLights_Click(object sender, RoutedEventArgs e)
        {
            // Resetting the counter makes the next construction count 1 again.
            _instances = 0;
            System.Diagnostics.Debug.WriteLine("    Pages Reset = " + _instances);


            foreach (Window window in Application.Current.Windows)
            {
                if (window.GetType() != typeof(SceneBuilderWindowView))
                {
                    // Window.Focus returns whether keyboard focus was set; this result is written
                    // to the console, not to the debug output.
                    var isfocused = window.Focus();
                    Console.WriteLine(isfocused);
                }
            }
           

        }
        private void ShowFindMeModal(object sender, RoutedEventArgs e)
        {
            // Hidden keeps the modal's layout space reserved, unlike Collapsed.
            FindMeModal.Visibility = Visibility.Hidden;

        }
        
        private void DismissDiagAlertModal(object sender, RoutedEventArgs e)
        {
            
            DiagsAlertModal.Visibility = Visibility.Hidden;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // This has the same effect as DismissDiagAlertModal, so either handler can back a
            // button that dismisses the diagnostics alert.
            DiagsAlertModal.Visibility = Visibility.Hidden;
        }

        private void DismissHandleLinearsReplacedModal(object sender, RoutedEventArgs e)
        {
            HandleLinearsReplacedModal.Visibility = Visibility.Hidden;
        }
    }
}
