/*
 * Sends commands, level settings and attribute reads or writes to devices through the transport,
 * and splits requests for many devices, channels or attribute indexes into chunks sent one after
 * another. The nested writer classes are parameter holders whose single method runs a whole
 * exchange synchronously. The attribute writers read the device's current attribute set with
 * ReadTime, change one slot or all of them, write the set back with WriteDescriptor and complete
 * their shared Response with the last status. The async chunking methods send one chunk and await
 * its handler before the next, and they return early with the handler of any chunk that does not
 * report KTR_SUCCESS.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Oblania.Generated;
using Oblania.Utils;
using Oblania.Types;

public partial class OblaniaControllerAPIImplementation : OblaniaControllerAPIBase, IDisposable
{
    /// <summary>
    /// Callers fill every field before calling ExecuteWrite, which builds a packet from Command and
    /// Flag and passes it with Response to Owner.Send for Device.Address. Unlike the attribute
    /// writers, it does not wait for the reply.
    /// </summary>
    private sealed class CommandWriter
    {
        public ResponseHandler Response;
        public OblaniaControllerAPIImplementation Owner;
        public DeviceAddress2 Device;
        public byte Command;
        public bool Flag;

        public void ExecuteWrite()
        {
            Packet2 packet = MessageFactory.CreateCommand(Command, Flag);
            Owner.Send(packet, Device.Address, Response);
        }
    }

    /// <summary>
    /// Read-modify-write of a device's attribute set. It blocks the calling thread twice, once on
    /// the read and once on the write, and completes Response exactly once.
    /// </summary>
    private sealed class AttributeValueWriter
    {
        public ResponseHandler Response;
        public OblaniaControllerAPIImplementation Owner;
        public DeviceAddress2 Device;
        public ushort Index;
        public AttributeValue Value;

        public void WriteValue()
        {
            DescriptorResponseHandler read = Owner.ReadTime(Device);
            read.WaitForCompletion();
            // Only a successful read supplies a set to modify; otherwise nothing is written and
            // the read's status is reported.
            if (read.Status.oblaniaStatus == ProtocolEnums.OblaniaStatusCode.KTR_SUCCESS)
            {
                AttributeSet attributes = read.Descriptor;
                // 65535 addresses every slot of the set
                if (Index == 65535)
                {
                    for (int i = 0; i < attributes.Values.Length; i++)
                        attributes.Values[i] = Value;
                }
                else
                {
                    attributes.Values[Index] = Value;
                }
                // The whole set is written back, so any slot not targeted keeps the value just
                // read from the device.
                ResponseHandler write = Owner.WriteDescriptor(Device, attributes);
                write.WaitForCompletion();
                Response.Complete2(write.Status);
                return;
            }
            Response.Complete2(read.Status);
        }
    }

    /// <summary>
    /// Works like AttributeValueWriter, but stores a plain uint into RawValues instead of an
    /// AttributeValue into Values.
    /// </summary>
    private sealed class SingleUIntWriter
    {
        public ResponseHandler Response;
        public OblaniaControllerAPIImplementation Owner;
        public DeviceAddress2 Device;
        public ushort Index;
        public uint Value;

        public void WriteUIntValue()
        {
            DescriptorResponseHandler read = Owner.ReadTime(Device);
            read.WaitForCompletion();
            if (read.Status.oblaniaStatus == ProtocolEnums.OblaniaStatusCode.KTR_SUCCESS)
            {
                AttributeSet attributes = read.Descriptor;
                // 65535 addresses every slot of the set
                if (Index == 65535)
                {
                    for (int i = 0; i < attributes.RawValues.Length; i++)
                        attributes.RawValues[i] = Value;
                }
                else
                {
                    attributes.RawValues[Index] = Value;
                }
                ResponseHandler write = Owner.WriteDescriptor(Device, attributes);
                write.WaitForCompletion();
                Response.Complete2(write.Status);
                return;
            }
            Response.Complete2(read.Status);
        }
    }

    /// <summary>
    /// Sends a level command to the device, or broadcasts it when the
    /// device address is zero. A unicast is preceded by a status request
    /// whose failure is returned instead.
    /// </summary>
    public async Task<ResponseHandler> SendLevelAsync(DeviceAddress2 device, bool ready, AreaLevel options, FadeSettings scope, Attenuation filter, ColorSettings limit)
    {
        if (transport == null)
            throw new ProtocolException(StringTable.Resolve(28843));

        // A zero address skips the status probe and goes straight to a broadcast.
        if (device.Address != 0)
        {
            DataResponseHandler2 callback = new DataResponseHandler2();
            Logger.Instance.Debug(StringTable.Resolve(29383) + device.DeviceType + StringTable.Resolve(29490) + device.Address.ToString(StringTable.Resolve(23828)), new object[0]);
            Packet2 packet = MessageFactory.CreateStatusRequest();
            OblaniaEUI64 address = ByteCodec.EuiFromUInt64(device.Address);
            transport.SendUnicast(packet, 65535, address, callback, false);
            await callback;
            // If the probe fails, the probe's own handler is returned and no level command is
            // sent.
            if (callback.Status.oblaniaStatus != ProtocolEnums.OblaniaStatusCode.KTR_SUCCESS)
                return callback;
        }

        OblaniaStatusResponseHandler record = new OblaniaStatusResponseHandler();
        Packet2 frame = MessageFactory.CreateLevelCommand(30, ready, false, options, scope, filter, limit);
        if (device.Address == 0)
        {
            transport.SendBroadcast(frame, record);
        }
        else
        {
            OblaniaEUI64 address = ByteCodec.EuiFromUInt64(device.Address);
            transport.SendUnicast(frame, 65535, address, record, true);
        }
        // The awaited handler is returned, so the caller receives the level command's completion
        // status.
        return await record;
    }

    /// <summary>
    /// Sends the message for the local address followed by the supplied
    /// devices, five devices per request.
    /// </summary>
    public async Task<BatchResponseHandler> ChunkedWriteAsync(IMessage cluster, List<DeviceAddress2> devices)
    {
        // The copy leaves the caller's list untouched; a null list is treated as empty.
        List<DeviceAddress2> remaining = devices == null
            ? new List<DeviceAddress2>()
            : new List<DeviceAddress2>(devices);
        // Because the local address always comes first, there is at least one entry. For example,
        // 7 devices give 8 entries, sent as a chunk of 5 and then a tail of 3.
        remaining.Insert(0, localAddress);
        int count = remaining.Count;
        BatchResponseHandler result = new BatchResponseHandler();

        while (count > 0)
        {
            if (count > 5)
            {
                BatchResponseHandler chunkResult = new BatchResponseHandler();
                List<DeviceAddress2> chunk = remaining.GetRange(0, 5);
                Packet2 chunkPacket = MessageFactory.CreateDeviceListPacket(cluster, chunk, Config);
                // Removing the sent entries keeps GetRange(0, …) pointing at entries that have not
                // been sent yet.
                foreach (DeviceAddress2 device in chunk)
                    remaining.Remove(device);
                count -= 5;
                // Each chunk gets its own handler with a 5000 timeout, so one chunk's result
                // cannot be mistaken for another's.
                chunkResult.SetTimeout(5000);
                SendRequest(cluster, chunkPacket, chunkResult);
                await chunkResult;
                // A failing chunk ends the batch, and its handler is returned in place of result.
                if (chunkResult.Status.oblaniaStatus != ProtocolEnums.OblaniaStatusCode.KTR_SUCCESS || count == 0)
                    return chunkResult;
            }
            else
            {
                // The last group of five or fewer is sent on result, which is the handler returned
                // when every chunk succeeds.
                List<DeviceAddress2> tailChunk = remaining.GetRange(0, count);
                Packet2 tailPacket = MessageFactory.CreateDeviceListPacket(cluster, tailChunk, Config);
                count = 0;
                result.SetTimeout(5000);
                SendRequest(cluster, tailPacket, result);
                await result;
            }
        }
        return result;
    }

    /// <summary>
    /// Sends the message for the supplied channels, 45 channels per request.
    /// Sent channels are removed from the list.
    /// </summary>
    public async Task<BatchResponseHandler> SendChannelsAsync(IMessage cluster, List<ChannelAddress> items)
    {
        // Unlike ChunkedWriteAsync, this works on the caller's list directly and sets no timeouts.
        BatchResponseHandler result = new BatchResponseHandler();
        int remaining = items.Count;
        // An empty list returns a handler that has already completed with success, and no request
        // is sent.
        if (remaining == 0)
            result.Complete2(new OblaniaStatus(ProtocolEnums.OblaniaStatusCode.KTR_SUCCESS, 0));

        while (remaining > 0)
        {
            if (remaining > 45)
            {
                BatchResponseHandler chunkResult = new BatchResponseHandler();
                // For example, 100 channels go out as 45, 45 and then 10. Only the full chunks are
                // removed, so after success the list still holds the last 10.
                List<ChannelAddress> chunk = items.GetRange(0, 45);
                Packet2 chunkPacket = MessageFactory.CreateChannelListPacket(cluster, chunk, Config);
                foreach (ChannelAddress item in chunk)
                    items.Remove(item);
                SendRequest(cluster, chunkPacket, chunkResult);
                await chunkResult;
                remaining -= 45;
                if (chunkResult.Status.oblaniaStatus != ProtocolEnums.OblaniaStatusCode.KTR_SUCCESS || remaining == 0)
                    return chunkResult;
            }
            else
            {
                // The tail packet is built from everything left in items.
                Packet2 tailPacket = MessageFactory.CreateChannelListPacket(cluster, items, Config);
                SendRequest(cluster, tailPacket, result);
                await result;
                remaining = 0;
            }
        }
        return result;
    }

    /// <summary>
    /// Requests the supplied attribute indexes, 45 per request.
    /// Requested indexes are removed from the list.
    /// </summary>
    private async Task<BatchResponseHandler> SendRangeInternalAsync(IMessage cluster, ushort attributeId, List<ushort> attributeIds, bool extended)
    {
        // Shares the chunking of SendChannelsAsync, but with 45 indexes per request and a 6000
        // timeout on every handler.
        BatchResponseHandler result = new BatchResponseHandler();
        int remaining = attributeIds.Count;
        if (remaining == 0)
            result.Complete2(new OblaniaStatus(ProtocolEnums.OblaniaStatusCode.KTR_SUCCESS, 0));

        while (remaining > 0)
        {
            if (remaining > 45)
            {
                BatchResponseHandler chunkResult = new BatchResponseHandler();
                List<ushort> chunk = attributeIds.GetRange(0, 45);
                Packet2 chunkPacket;
                // The flag selects the packet builder: the extended read packet when true, the
                // plain read packet when false.
                if (extended)
                    chunkPacket = MessageFactory.CreateExtendedReadPacket(cluster, attributeId, chunk, Config);
                else
                    chunkPacket = MessageFactory.CreateReadPacket(cluster, attributeId, chunk, Config);
                // Each Remove takes the earliest equal value, so duplicate indexes still remove
                // exactly the 45 leading entries.
                foreach (ushort id in chunk)
                    attributeIds.Remove(id);
                SendRequest(cluster, chunkPacket, chunkResult);
                chunkResult.SetTimeout(6000);
                await chunkResult;
                remaining -= 45;
                if (chunkResult.Status.oblaniaStatus != ProtocolEnums.OblaniaStatusCode.KTR_SUCCESS || remaining == 0)
                    return chunkResult;
            }
            else
            {
                Packet2 tailPacket;
                if (extended)
                    tailPacket = MessageFactory.CreateExtendedReadPacket(cluster, attributeId, attributeIds, Config);
                else
                    tailPacket = MessageFactory.CreateReadPacket(cluster, attributeId, attributeIds, Config);
                result.SetTimeout(6000);
                SendRequest(cluster, tailPacket, result);
                await result;
                remaining = 0;
            }
        }
        return result;
    }

    /// <summary>
    /// Reads through the extended read packet and modifies attributeIds as it goes.
    /// </summary>
    public async Task<BatchResponseHandler> ReadAttributesAsync(IMessage cluster, ushort attributeId, List<ushort> attributeIds)
    {
        return await SendRangeInternalAsync(cluster, attributeId, attributeIds, true);
    }

    /// <summary>
    /// Reads through the plain read packet and modifies attributeIds as it goes.
    /// </summary>
    public async Task<BatchResponseHandler> ReadAttributesUncachedAsync(IMessage cluster, ushort attributeId, List<ushort> attributeIds)
    {
        return await SendRangeInternalAsync(cluster, attributeId, attributeIds, false);
    }
}
