/*
 * Code-behind for the keypad button view; its constructor only loads the XAML-defined content.
 */
using System.Windows;
using System.Windows.Controls;
using Oblania.Data.Entities;
using Oblania.MockUp.CustomControls;

namespace Oblania.MockUp.Modules.KeypadControl
{
    public partial class KeypadButtonView : UserControl
    {
        public KeypadButtonView()
        {
            InitializeComponent();
        }
    }
}
