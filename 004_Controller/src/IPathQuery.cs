/*
 * Link queries that each take a RoutedMessage and return a list of RouteSet. They differ only in
 * the extra filters they accept, such as interval values, bounds with a rate, or an id with a
 * Filter.
 */
using Oblania.Types;
using System.Collections.Generic;

public interface IPathQuery
{
    /// <summary>
    /// This is the widest selector, taking an id, a window, two ranges, a template message, a code
    /// and two flags.
    /// </summary>
    List<RouteSet> SelectLinks(
        RoutedMessage message,
        ushort id,
        Window window,
        Range first,
        Range second,
        IMessage template,
        ushort code,
        bool flag,
        bool create);

    List<RouteSet> GetLinks(RoutedMessage message);

    List<RouteSet> GetLinksByNode(RoutedMessage message);

    List<RouteSet> GetLinksInInterval(RoutedMessage message, HeaderExtension extension, double first, double second, double third);

    List<RouteSet> GetLinksInBounds(RoutedMessage message, Bounds from, Bounds to, double rate);

    List<RouteSet> GetAllLinks(RoutedMessage message);

    List<RouteSet> GetFilteredLinks(RoutedMessage message, byte id, Filter filter);

    List<RouteSet> GetRoutes(RoutedMessage message);
}
