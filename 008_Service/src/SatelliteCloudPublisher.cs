using StatusCodes = EnumCodec;
using Oblania.Controller.Response;
using Oblania.Data.Entities;
using Oblania.UI.Reporting;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;

//Sat cloud publish methods
public partial class SatelliteCloudPublisher : ICloudManager
{
    private readonly CloudHub publishContext;
    private readonly Stopwatch stopwatch;
    private readonly ThrottleGate throttle;

    /// <summary>
    /// This constructor leaves the context, stopwatch and throttle null.
    /// </summary>
    public SatelliteCloudPublisher()
    {
    }

    public SatelliteCloudPublisher(CloudHub hub)
    {
        publishContext = hub;
        stopwatch = new Stopwatch();
        // The gate capacity is 10 when IsActive is set on the hub and 100 otherwise.
        throttle = publishContext.IsActive ? new ThrottleGate(10) : new ThrottleGate(100);
    }

    public string GetCloudKey(SatelliteCloud satCloud)
    {
        var key = publishContext.GetKey(satCloud);
        // A cloud with no key still gets a printable name for reports.
        if (key == null)
        {
            return "Unknown";
        }
        return key;
    }

    //First network of the device serving the sat cloud
    private DeviceGateway GetPrimaryNetwork(SatelliteCloud satCloud)
    {
        var device = GetDeviceForCloud(satCloud);
        // Only the first entry of Gateways is used; an empty collection yields null rather than
        // throwing.
        return ((DeviceGroupCollection)device).Gateways.FirstOrDefault();
    }

    private CommandResult GetDeviceForCloud(SatelliteCloud satCloud)
    {
        return publishContext.GetHubSession(satCloud);
    }

    //Linked keypads take the master group of the keypad they are linked to
    private MasterGroup GetEffectiveMasterGroup(Keypad keypad)
    {
        // Unlinked and Master keypads keep their own master group; every other state, including
        // LinkPending, uses the group of the keypad returned by GetLinkedKeypad.
        if (keypad.LinkState != Keypad.KeypadLinkState.Master && keypad.LinkState != Keypad.KeypadLinkState.Unlinked)
        {
            return keypad.GetLinkedKeypad().MasterGroup;
        }
        return keypad.MasterGroup;
    }

    //Check that every published object is present on the network after publish
    private void VerifyPublished(DeviceGateway gateway, Guid[] guids)
    {
        // A null id array skips verification entirely, while an empty array passes because nothing
        // can be missing.
        if (guids != null)
        {
            var publishedIds = gateway.PublishedObjectIds.ToArray();
            var missing = guids.Where(g => !publishedIds.Contains(g));
            if (missing.Any())
            {
                // Any requested id absent from the gateway's object list fails the whole check;
                // ids are compared by value, so duplicates in the input change nothing.
                throw new Exception("Object not present in N4 data model after publish (possible hub reboot during publish or other undetected publish error)");
            }
        }
    }

    private LinkStateCodes.LinkStateValue MapLinkState(Keypad.KeypadLinkState linkState)
    {
        switch (linkState)
        {
            case Keypad.KeypadLinkState.Unlinked:
                return LinkStateCodes.LinkStateValue.Unlinked;
            case Keypad.KeypadLinkState.Master:
                return LinkStateCodes.LinkStateValue.Master;
            case Keypad.KeypadLinkState.Linked:
            case Keypad.KeypadLinkState.LinkedTertiary:
                return LinkStateCodes.LinkStateValue.Linked;
            case Keypad.KeypadLinkState.LinkPending:
                return LinkStateCodes.LinkStateValue.LinkPending;
            default:
                // Any state beyond those listed has no link code and throws instead of being
                // mapped to a default.
                throw new ArgumentOutOfRangeException(nameof(linkState));
        }
    }

    //Collect failures of faulted sync tasks
    private IEnumerable<IFailureInfo> FlattenTaskResults(IEnumerable<Task> tasks)
    {
        // Only tasks matching IsCloudSyncFault contribute, and each can contribute several device
        // failures.
        return tasks.Where(IsCloudSyncFault).SelectMany(GetFaultDevices);
    }

    private KeyValuePair<Network, CommandResult> GetNetworkSnapshot(Network network)
    {
        return new KeyValuePair<Network, CommandResult>(network, publishContext.GetSessionForNetwork(network));
    }

    private static bool IsKeypadOnline(Keypad keypad)
    {
        return keypad.Status == Device.DeviceStatus.Online;
    }

    private static Task GetHandlerTask(SatelliteResponse response)
    {
        return ((GenericHandler)response).Task;
    }

    private static bool HasFailedStatus(KeyValuePair<SatelliteCloud, SatelliteResponse> entry)
    {
        // Any status other than Success counts as failed, not just a communication error.
        return ((GenericHandler)entry.Value).Status.oblaniaStatus != StatusCodes.OblaniaStatusCode.Success;
    }

    private static CannotCommunicateWithCpu<Device> CreateCommFailure(KeyValuePair<SatelliteCloud, SatelliteResponse> entry)
    {
        return new CannotCommunicateWithCpu<Device>(entry.Key, "");
    }
}
