/*
 * Attaches an adorner to a WPF element from XAML through two attached properties: ShowAdorner
 * switches it on or off, and AdornerContent supplies the element drawn in it. A change to either
 * property calls UpdateAdorner, but only when the target is a FrameworkElement and content is set.
 * So setting ShowAdorner first and AdornerContent later still takes effect once the content
 * arrives. UpdateAdorner detaches the ContentAdorner kept in the AdornerHost attached property
 * and, while ShowAdorner is true, builds a new one and stores it there. Each update therefore
 * first detaches the adorner made by the previous one.
 */
using System.Windows;
using GalaSoft.MvvmLight;
using System.Windows.Controls;
using System.Windows.Documents;

#pragma warning disable
public class AdornerProperties
#pragma warning restore
{
    #region Dependency properties

    /// <summary>
    /// Defaults to false, so an element shows no adorner until this is set to true.
    /// </summary>
    public static readonly DependencyProperty ShowAdornerProperty =
        DependencyProperty.RegisterAttached("ShowAdorner", typeof(bool), typeof(AdornerProperties),
            new FrameworkPropertyMetadata(false, ShowAdornerPropertyChanged));

    public static bool GetShowAdorner(DependencyObject d)
    {
        return (bool)d.GetValue(ShowAdornerProperty);
    }

    public static void SetShowAdorner(DependencyObject d, bool value)
    {
        d.SetValue(ShowAdornerProperty, value);
    }

    /// <summary>
    /// Both showing and hiding go through UpdateAdorner, which reads ShowAdorner itself; nothing
    /// happens while AdornerContent is still null.
    /// </summary>
    private static void ShowAdornerPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        bool oldValue = (bool)e.OldValue;
        bool newValue = GetShowAdorner(d);
        FrameworkElement adornerContent = GetAdornerContent(d);
        var targetControlElement = d as FrameworkElement;
        if (targetControlElement != null && adornerContent != null)
            UpdateAdorner(targetControlElement, adornerContent);
    }

    public static FrameworkElement GetAdornerContent(DependencyObject d)
    {
        return (FrameworkElement)d.GetValue(AdornerContentProperty);
    }

    public static void SetAdornerContent(DependencyObject d, FrameworkElement value)
    {
        d.SetValue(AdornerContentProperty, value);
    }

    public static readonly DependencyProperty AdornerContentProperty =
        DependencyProperty.RegisterAttached("AdornerContent", typeof(FrameworkElement), typeof(AdornerProperties),
            new FrameworkPropertyMetadata(null, AdornerContentPropertyChanged));

    /// <summary>
    /// Replacing the content rebuilds the adorner around the new element; setting it to null skips
    /// UpdateAdorner and leaves any existing adorner as it was.
    /// </summary>
    private static void AdornerContentPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var oldvalue = (FrameworkElement)e.OldValue;
        FrameworkElement adornerContent = GetAdornerContent(d);
        var targetControlElement = d as FrameworkElement;

        if (targetControlElement != null && adornerContent != null)
            UpdateAdorner(targetControlElement, adornerContent);
    }

    /// <summary>
    /// When ShowAdorner is false this only detaches: no adorner is created and AdornerHost keeps
    /// its reference to the detached one.
    /// </summary>
    private static void UpdateAdorner(FrameworkElement targetControl, FrameworkElement content)
    {
        ContentAdorner controlAdorner = GetAdornerHost(targetControl);

        if (controlAdorner != null) { controlAdorner.Detach(); }

        if (GetShowAdorner(targetControl))
        {
            controlAdorner = new ContentAdorner(targetControl, content);
            var layer = AdornerLayer.GetAdornerLayer(targetControl);
            controlAdorner.Attach(layer);
            // The content is copied the target's DataContext so its bindings resolve against the
            // same data; the copy is made once, so a later DataContext change on the target is not
            // carried over.
            content.DataContext = targetControl.DataContext;
            SetAdornerHost(targetControl, controlAdorner);
        }
    }

    public static ContentAdorner GetAdornerHost(DependencyObject d)
    {
        return (ContentAdorner)d.GetValue(AdornerHostProperty);
    }

    public static void SetAdornerHost(DependencyObject d, ContentAdorner value)
    {
        d.SetValue(AdornerHostProperty, value);
    }

    /// <summary>
    /// Holds the ContentAdorner last created for an element so the next update can find and detach
    /// it; it has no change callback.
    /// </summary>
    public static readonly DependencyProperty AdornerHostProperty =
        DependencyProperty.RegisterAttached("AdornerHost", typeof(ContentAdorner), typeof(AdornerProperties),
            new FrameworkPropertyMetadata(null));
    #endregion
}
