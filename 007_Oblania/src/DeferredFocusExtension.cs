/*
 * A XAML markup extension that resolves to the deepest focusable, enabled and visible descendant
 * of the element it is applied to. If the element is already loaded, that descendant is returned
 * at once as the property value. Otherwise a Loaded handler is attached. For
 * FocusManager.FocusedElement, that handler calls Focus on the descendant; for any other target
 * property, it assigns the descendant to it. The search takes the first qualifying child in a
 * depth-first visual walk that skips focus scopes, then searches again from that child until
 * nothing deeper qualifies.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;

public class DeferredFocusExtension : MarkupExtension
{
    /// <summary>
    /// When true (the constructor's default), the Loaded handler detaches itself after its first
    /// run that finds the element visible; when false it runs again on every Loaded event.
    /// </summary>
    public bool UnsubscribeOnLoad { get; set; }

    public DeferredFocusExtension()
    {
        UnsubscribeOnLoad = true;
    }

    public override object ProvideValue(IServiceProvider serviceProvider)
    {
        // Reads the default of the IsInDesignMode metadata to detect a designer host, where
        // nothing is resolved and null is returned.
        if ((bool)DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(DependencyObject)).DefaultValue)
        {
            return null;
        }

        var provideValueTarget = serviceProvider.GetService(typeof(IProvideValueTarget)) as IProvideValueTarget;
        if (provideValueTarget != null)
        {
            var element = provideValueTarget.TargetObject as FrameworkElement;
            var property = provideValueTarget.TargetProperty;
            if (element != null)
            {
                // An element that is not yet loaded may not have its visual children yet, so the
                // search waits for Loaded.
                if (!element.IsLoaded)
                {
                    // Declared as null first so the lambda can refer to itself when it
                    // unsubscribes.
                    RoutedEventHandler handler = null;
                    handler = (sender, e) =>
                    {
                        // Returning here also skips the unsubscribe below, so the handler stays
                        // attached and tries again on a later Loaded.
                        if (!element.IsVisible)
                        {
                            return;
                        }

                        IInputElement focusTarget = FindDeepestFocusable(element);
                        if (property is DependencyProperty)
                        {
                            // For FocusedElement no value is stored; keyboard focus is moved
                            // instead, and a null target leaves focus unchanged.
                            if (property == FocusManager.FocusedElementProperty)
                            {
                                if (focusTarget != null)
                                {
                                    focusTarget.Focus();
                                }
                            }
                            else
                            {
                                // Any other dependency property receives the found element, which
                                // may be null.
                                element.SetValue((DependencyProperty)property, focusTarget);
                            }
                        }
                        else if (property is PropertyInfo)
                        {
                            var propertyInfo = (PropertyInfo)property;
                            propertyInfo.SetValue(element, focusTarget, null);
                        }

                        if (UnsubscribeOnLoad)
                        {
                            element.Loaded -= handler;
                        }
                    };
                    element.Loaded += handler;
                }
                else
                {
                    // Loaded case: the descendant, or null, becomes the property value immediately
                    // and no handler is attached.
                    return FindDeepestFocusable(element);
                }
            }
        }
        // In the deferred case the property gets null now and its real value later from the
        // handler.
        return null;
    }

    private static IInputElement FindDeepestFocusable(IInputElement element)
    {
        // Example: if the first match is a focusable Border that holds a TextBox, the loop moves
        // on to the TextBox and stops once the TextBox has no qualifying descendant; null means
        // nothing qualified.
        IInputElement result = FindFirstFocusable(element);
        for (IInputElement next = result; next != null; next = FindFirstFocusable(next))
        {
            result = next;
        }
        return result;
    }

    private static IInputElement FindFirstFocusable(IInputElement element)
    {
        var dependencyObject = element as DependencyObject;
        if (dependencyObject != null)
        {
            // Walks depth-first in pre-order below the element, not the element itself. Children
            // that are focus scopes are skipped together with their subtrees. The first child that
            // is an IInputElement, focusable, enabled and, for FrameworkElements, visible is
            // returned; FirstOrDefault stops the lazy walk there.
            return GetVisualChildren(dependencyObject, child => !FocusManager.GetIsFocusScope(child))
                .Select(child => new FocusCandidate<DependencyObject, IInputElement>(child, child as IInputElement))
                .Where(candidate => candidate.Element != null &&
                                    candidate.Element.Focusable &&
                                    candidate.Element.IsEnabled &&
                                    (!(candidate.Element is FrameworkElement) || ((FrameworkElement)candidate.Element).IsVisible))
                .Select(candidate => candidate.Element)
                .FirstOrDefault();
        }
        // Input elements that are not DependencyObjects have no visual children to search.
        return null;
    }

    /// <summary>A visual child taken together with its input element (null when the child is none).</summary>
    private sealed class FocusCandidate<TSource, TElement>
    {
        public FocusCandidate(TSource source, TElement element)
        {
            Source = source;
            Element = element;
        }

        public TSource Source { get; }

        public TElement Element { get; }
    }

    private static IEnumerable<T> GetVisualChildren<T>(T parent, Predicate<T> filter) where T : DependencyObject
    {
        // Each child is yielded before its own subtree, which gives pre-order; GetChildrenCount is
        // read again on each pass.
        for (int childIndex = 0; childIndex < VisualTreeHelper.GetChildrenCount(parent); childIndex++)
        {
            var child = VisualTreeHelper.GetChild(parent, childIndex) as T;
            // A child that is not a T, that the filter rejects, or any child when the filter is
            // null, is neither yielded nor descended into.
            if (child != null && filter != null && filter(child))
            {
                yield return child;
                foreach (var nestedItem in GetVisualChildren(child, filter))
                {
                    yield return nestedItem;
                }
            }
        }
    }
}
