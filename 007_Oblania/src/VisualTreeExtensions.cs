/*
 * Extension methods that search WPF trees around an element. Each ancestor search first calls
 * GetLogicalRoot to climb the logical tree to the nearest Visual or Visual3D, then walks visual
 * parents from there. FindDescendants recurses through visual children depth first, and
 * FindDescendant takes the first of them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Media3D;

/// <summary>
/// Helpers to walk the logical and visual trees.
/// </summary>
public static class VisualTreeExtensions
{
    /// <summary>
    /// Walks up the logical tree until an element that is part of the visual tree is found.
    /// </summary>
    public static DependencyObject GetLogicalRoot(this DependencyObject element)
    {
        // An element that is already visual is returned at once; if no visual is found, result
        // ends as the topmost logical ancestor, and a null element gives null.
        DependencyObject current = element;
        DependencyObject result = element;

        for (; current != null; current = LogicalTreeHelper.GetParent(current))
        {
            result = current;
            if (current is Visual || current is Visual3D)
            {
                break;
            }
        }

        return result;
    }

    public static T FindVisualAncestor<T>(this DependencyObject element) where T : class
    {
        // Starts at the parent of the logical root, so the element itself never matches even if it
        // is a T; returns null when no ancestor matches.
        for (DependencyObject parent = VisualTreeHelper.GetParent(GetLogicalRoot(element)); parent != null; parent = VisualTreeHelper.GetParent(parent))
        {
            T match = parent as T;
            if (match != null)
            {
                return match;
            }
        }

        return default(T);
    }

    public static DependencyObject FindAncestorByType(this DependencyObject element, Type type)
    {
        // A null type skips the loop and returns null; matches the exact type or a subclass of it,
        // but never an interface, since IsSubclassOf does not cover interfaces.
        for (DependencyObject parent = VisualTreeHelper.GetParent(GetLogicalRoot(element)); parent != null && type != null; parent = VisualTreeHelper.GetParent(parent))
        {
            if (parent.GetType() == type || parent.GetType().IsSubclassOf(type))
            {
                return parent;
            }
        }

        return null;
    }

    /// <summary>
    /// Returns the topmost ancestor of the given type that lies below the given items control.
    /// </summary>
    public static DependencyObject FindAncestorBelowItemsControl(this DependencyObject element, Type type, ItemsControl itemsControl)
    {
        DependencyObject parent = VisualTreeHelper.GetParent(GetLogicalRoot(element));
        DependencyObject found = null;

        // found is overwritten on each match while climbing, so the match closest to itemsControl
        // wins; if itemsControl is never reached, the topmost match in the whole tree is returned.
        for (; parent != null && type != null; parent = VisualTreeHelper.GetParent(parent))
        {
            if (parent == itemsControl)
            {
                return found;
            }

            if (parent.GetType() == type || parent.GetType().IsSubclassOf(type))
            {
                found = parent;
            }
        }

        return found;
    }

    public static T FindDescendant<T>(this DependencyObject element) where T : DependencyObject
    {
        return FindDescendants<T>(element).FirstOrDefault();
    }

    public static IEnumerable<T> FindDescendants<T>(this DependencyObject source) where T : DependencyObject
    {
        // Yields each child before its own descendants (pre-order) and runs lazily, so
        // FindDescendant stops walking at the first match.
        int childCount = VisualTreeHelper.GetChildrenCount(source);

        for (int childIndex = 0; childIndex < childCount; childIndex++)
        {
            DependencyObject child = VisualTreeHelper.GetChild(source, childIndex);

            if (child is T)
            {
                yield return (T)child;
            }

            foreach (T item in FindDescendants<T>(child))
            {
                yield return item;
            }
        }
    }
}
