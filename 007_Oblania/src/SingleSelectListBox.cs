using System.Collections;
using System.Windows;
using System.Windows.Controls;

/// <summary>
/// A ListBox that keeps one selected item even when SelectedItems is changed in code.
/// </summary>
public class SingleSelectListBox : ListBox {
  /// <summary>Initializes a new instance of the class.</summary>
  public SingleSelectListBox() {
    SelectionChanged += OnSelectionChanged;
  }

  /// <summary>Initializes the <see cref="SingleSelectListBox"/> class.</summary>
  static SingleSelectListBox() {
    // Makes Single the default mode for this type; an explicit SelectionMode set on the control
    // still overrides it.
    SelectionModeProperty.OverrideMetadata(typeof (SingleSelectListBox),
      new FrameworkPropertyMetadata(SelectionMode.Single));
  }

  /// <summary>
  ///   Handles <see cref="ListBox.SelectionChanged"/> and ensures that
  ///   that only a single item is selected.
  /// </summary>
  private void OnSelectionChanged(object sender, SelectionChangedEventArgs e) {
    // Removals alone add nothing, so they leave the selection as it is.
    if (e.AddedItems.Count > 0) {
      object newItem = e.AddedItems[0];
      // Works on a copy, because removing from SelectedItems while enumerating it would invalidate
      // the enumerator.
      foreach (object oldItem in new ArrayList(SelectedItems))
        if (oldItem != newItem)
          SelectedItems.Remove(oldItem);
    }
  }
}
