/*
 * Asynchronous route discovery for a device address over the given route sets, skipping excluded
 * addresses. Both methods return a Task of message envelopes and can report integer progress.
 */
using Oblania.Utils;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

public interface IRouteFinder
{
    /// <summary>
    /// Only the first four parameters are required, and the other seven have defaults.
    /// </summary>
    System.Threading.Tasks.Task<System.Collections.Generic.IEnumerable<Envelope<IMessage>>> FindRoutes(
        DeviceAddress2 address,
        List<RouteSet> routes,
        ISet<DeviceAddress2> excluded,
        bool firstOnly,
        bool acknowledge = false,
        bool verify = false,
        int timeout = 0,
        IProgress<int> progress = null,
        bool useSource = true,
        bool clear = false,
        bool useReference = false);

    /// <summary>
    /// This takes the same first four parameters plus progress, with none of the other options.
    /// </summary>
    Task<IEnumerable<Envelope<IMessage>>> FindRoutesSimple(
        DeviceAddress2 address,
        List<RouteSet> routes,
        ISet<DeviceAddress2> excluded,
        bool firstOnly,
        IProgress<int> progress = null);    
}
