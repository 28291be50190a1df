/*
 * Registers an attached string property that holds a FlowDocument as XAML text and binds two-way
 * by default. Each change of the value runs the callback, which parses the text and replaces the
 * RichTextBox's Document; the Get and Set methods wrap GetValue and SetValue.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Markup;

/// <summary>
/// Bindable RichTextBox
/// </summary>
public class XamlDocumentBehavior : DependencyObject
{
    public static readonly DependencyProperty DocumentXamlProperty;

    static XamlDocumentBehavior()
    {
        DocumentXamlProperty = DependencyProperty.RegisterAttached(
            "DocumentXaml", typeof(string), typeof(XamlDocumentBehavior),
            new FrameworkPropertyMetadata
            {
                BindsTwoWayByDefault = true,
                PropertyChangedCallback = (dependencyObject, dependencyPropertyChangedEventArgs) =>
                {
                    // The cast throws InvalidCastException if the property is set on anything
                    // other than a RichTextBox.
                    var richTextBox = (RichTextBox)dependencyObject;
                    string xaml = GetDocumentXaml(richTextBox);
                    // Null or empty text yields a fresh empty document; otherwise the parsed root
                    // must be a FlowDocument, or the cast throws.
                    richTextBox.Document = string.IsNullOrEmpty(xaml) ? new FlowDocument() : (FlowDocument)XamlReader.Parse(xaml);
                }
            }
        );
    }

    public static string GetDocumentXaml(DependencyObject depObj)
    {
        return (string)depObj.GetValue(DocumentXamlProperty);
    }

    public static void SetDocumentXaml(DependencyObject depObj, string value)
    {
        depObj.SetValue(DocumentXamlProperty, value);
    }
}
