/*
 * Code-behind for a WPF user control whose layout comes from markup.
 */
using System.Windows.Controls;

namespace Oblania.MockUp.Modules.Syncing
{
    public partial class OblaniaSyncView : UserControl
    {
        public OblaniaSyncView()
        {
            // Without this call, the markup's elements are never created.
            this.InitializeComponent();
        }
    }
}
