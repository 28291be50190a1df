/*
 * Scrolls whichever item becomes selected into view, whether the selection changed through the
 * user or through code.
 */
using System.Windows.Controls;

namespace Oblania.MockUp.CustomControls {
  public class ListBoxScroll : ListBox {
    public ListBoxScroll() {
      SelectionChanged += ScrollSelectedItemIntoView;
    }

    private void ScrollSelectedItemIntoView(object sender, SelectionChangedEventArgs e) {
      ScrollIntoView(SelectedItem);
    }
  }
}
