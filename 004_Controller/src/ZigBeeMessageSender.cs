/*
 * Sends command packets to ZigBee devices one at a time through the injected device controller and
 * returns at most one error. For each command entry, every address in its list gets every packet
 * direction in order, and a null direction becomes a one-second pause. Sends go through RetryAsync
 * only after an earlier packet has succeeded. The first status other than Success ends the whole
 * run.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Oblania.Controller.Response;

public class ZigBeeMessageSender : IMessageSender
{
    private readonly IDeviceController _client;

    public ZigBeeMessageSender(IDeviceController client)
    {
        _client = client;
    }

    public async Task<IEnumerable<IDeviceResult<Device>>> SendMessagesAsync(
        DeviceAddress thingList, 
        List<CommandEntry> messagesToDevices, 
        ISet<DeviceAddress> excludedThings, 
        bool rawMessages,
        bool retryOnQ,
        bool retryOnT,
        int numRetriesOnBad = 0, 
        IProgress<int> progress = null,
        bool resolveAddress = true,
        bool propogateAny = false,
        bool commitUpdatesIfSendingState = false)
    {

        // This set holds at most one entry because the method returns on the first failure. An
        // empty result means every packet was sent successfully.
        var errors = new HashSet<IDeviceResult<Device>>();
        
        // This flag stays false until the first packet succeeds, so the very first send is made
        // once without the RetryAsync wrapper. It is never reset, so it carries over across
        // devices and entries.
        var anyPropogateSuccessful = false;
        
        foreach (var thingGroup in messagesToDevices)
        {
            foreach (var thing in thingGroup.thingList)
            {
                Diagnostics2.Logger.Debug("");
                Diagnostics2.Logger.Debug(thing.ToString());
                foreach (var packetDirection in thingGroup.packetDirections)
                {
                    // an empty entry stands for a one second pause
                    if (packetDirection == null)
                    {
                        await Task.Delay(TimeSpan.FromMilliseconds(1000));
                        continue;
                    }

                    GenericHandler response;
                    
                    using (LogProvider.Current.DebugTime("zb sending message " + PacketHelper.Describe(packetDirection)))
                    {
                        // Example: with numRetriesOnBad = 2, the first packet gets one plain
                        // attempt, and every later packet is sent through RetryAsync with 2.
                        if (anyPropogateSuccessful)
                        {
                            response = await ControllerAsyncExtensions.RetryAsync(_client, () =>
                            {
                                return _client.Respond(thing, packetDirection, PacketHelper.CreateHandler(packetDirection));
                            }, numRetriesOnBad, 0);
                        }
                        else 
                        {
                            response = await _client.Respond(thing, packetDirection, PacketHelper.CreateHandler(packetDirection));
                        }
                    }
                    
                    // On failure, the remaining packets, devices and entries are skipped.
                    if (response.Status.oblaniaStatus != ProtocolEnums.OblaniaStatusCode.Success)
                    {
                        var error = new DeviceError<Device>(thing, "ZigBeeTransmitHelper send failed for " + PacketHelper.Describe(packetDirection)
                                                                       + response.Status.ToString(), response.Status);
                        errors.Add(error);
                        Diagnostics2.Logger.Debug(error.GetDescription());
                        
                        return errors;
                    }
                    anyPropogateSuccessful = true;
                }
            }
        }

        return errors;
    }

    public Task<IEnumerable<IDeviceResult<Device>>> SendMessagesPlaceholderAsync(
        DeviceAddress thingList,
        List<CommandEntry> messagesToDevices,
        ISet<DeviceAddress> excludedThings,
        bool rawMessages,
        IProgress<int> progress = null)
    {
        // This sends nothing and returns an already completed empty list, which callers cannot
        // tell apart from a run with no errors.
        return Task.FromResult<IEnumerable<IDeviceResult<Device>>>(new List<IDeviceResult<Device>>());
    }
}
