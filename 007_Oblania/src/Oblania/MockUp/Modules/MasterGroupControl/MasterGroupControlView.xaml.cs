/*
 * Code-behind for a user control that only loads its XAML-defined content, with no logic beyond
 * InitializeComponent in the constructor.
 */
using System.Windows;
using System.Windows.Controls;
using Oblania.Data.Entities;
using GalaSoft.MvvmLight.Messaging;

namespace Oblania.MockUp.Modules.MasterGroupControl
{
	/// <summary>
	/// Interaction logic for MasterGroupControlView.xaml
	/// </summary>
    public partial class MasterGroupControlView : UserControl
    {
        public MasterGroupControlView ()
        {
            InitializeComponent();
        }
    }
}
