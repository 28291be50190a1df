/*
 * Resolves route sets either from a message with grouped ids or from an address.
 */
using System.Collections.Generic;

public interface IPathResolver
{
    List<RouteSet> FindLinks(
        RoutedMessage message,
        Dictionary<ushort, ISet<ushort>> groups
    );

    List<RouteSet> FindLinksFrom(
        DeviceAddress2 address,
        Dictionary<ushort, ISet<RoutedMessage>> messages
    );
}
