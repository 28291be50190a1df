/*
 * Lets callers raise, add and remove routed events on a DependencyObject by casting it to
 * UIElement or ContentElement and calling that class's own method. A target that is neither is
 * silently ignored by all three methods.
 */
using System.Windows;

public static class RoutedEventHelper
{
    internal static void RaiseRoutedEvent(DependencyObject target, RoutedEventArgs args)
    {
        switch (target)
        {
            case UIElement element:
                element.RaiseEvent(args);
                break;
            case ContentElement contentElement:
                contentElement.RaiseEvent(args);
                break;
        }
    }

    /// <summary>
    /// The same handler object must later be passed to RemoveRoutedEventHandler to detach it.
    /// </summary>
    internal static void AddRoutedEventHandler(DependencyObject target, RoutedEvent routedEvent, System.Delegate handler)
    {
        switch (target)
        {
            case UIElement element:
                element.AddHandler(routedEvent, handler);
                break;
            case ContentElement contentElement:
                contentElement.AddHandler(routedEvent, handler);
                break;
        }
    }

    internal static void RemoveRoutedEventHandler(DependencyObject target, RoutedEvent routedEvent, System.Delegate handler)
    {
        switch (target)
        {
            case UIElement element:
                element.RemoveHandler(routedEvent, handler);
                break;
            case ContentElement contentElement:
                contentElement.RemoveHandler(routedEvent, handler);
                break;
        }
    }
}
