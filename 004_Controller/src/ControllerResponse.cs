/*
 * Holds the response handlers for controller replies: each handler overrides HandleResponse for
 * one or more message types, stores the decoded data in its own properties and then reports
 * completion through MarkResponseReceived or SignalComplete. GroupListHandler turns a group bitmap
 * into group numbers. FileBlobHandler puts a file back together from offset-addressed chunks and
 * finishes once every expected offset has arrived. SignalHandler records link quality, and can
 * first filter replies by their 64-bit source address. ReceiptView wraps a FingerprintHandler so
 * that a caller can poll it and read the first 20 signature bytes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Oblania.Utils.Types;
using Oblania.Types.Common;
using Oblania.Generated;
using Oblania.Controller.Response;

/// <summary>
/// Decodes a bitmap of 64 bytes, or 512 bits, into group numbers; highLowFlag selects the upper 512
/// of a 1024-group block and numerationOffset selects the block.
/// </summary>
public class GroupListHandler : GenericMultiPartResponseHandler
{
    public GroupBitmapMessage Groups { get; private set; }
    public UInt16 GroupCount { get; private set; }
    public List<UInt16> GroupIds { get; private set; }

    public GroupListHandler() : base()
    {
        Groups = new GroupBitmapMessage();
        GroupIds = new List<ushort>();
    }

    internal override void HandleResponse(MessageHeader header, GroupBitmapMessage response)
    {
        Groups = response;

        // GroupIds is never cleared, so a second response appends its IDs to those already held,
        // and the count continues from them so it covers every part.
        GroupCount = (UInt16)GroupIds.Count;

        for (int i = 0; i < 64; i++)
        {
            for (int j = 0; j < 8; j++)
            {
                if (BitPresent(Groups.data[i], j))
                {
                    GroupCount++;
                    // Example: data[2] bit 3 with numerationOffset 0 and highLowFlag 1 gives
                    // 2*8+3+0+512 = 531.
                    UInt16 groupID = (UInt16)((i * 8) + j + (Groups.numerationOffset * 1024) + (Groups.highLowFlag * 512));
                    GroupIds.Add(groupID);
                }
            }
        }
        MarkResponseReceived(SuccessStatus);
    }

    /// <summary>
    /// Bit 0 is the least significant bit, so bit j of byte i maps to group i*8+j before the
    /// offsets are added.
    /// </summary>
    private bool BitPresent(byte byteValue, int bit)
    {
        return ((byteValue & (byte)(1 << bit)) != 0);
    }

    /// <summary>
    /// Reverses the decode against the latest bitmap only. Example: numerationOffset 1, highLowFlag
    /// 1, group 1546 gives offset 522 and byteIndex 65-64 = 1, and bit 522%8 = 2 is then tested.
    /// Groups outside this message's 512-group window give false.
    /// </summary>
    public bool IsGroupSet(UInt16 groupID)
    {
        UInt16 offset = (UInt16)(groupID - Groups.numerationOffset * 1024);
        int byteIndex = offset / 8;
        if (Groups.highLowFlag == 1)
        {
            byteIndex -= 64;
        }

        if (byteIndex < 64 && byteIndex >= 0)
        {
            int bytebit = offset % 8;
            return BitPresent(Groups.data[byteIndex], bytebit);
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Uses the same numbering as HandleResponse but reads only the current bitmap, so unlike
    /// GroupIds it does not collect IDs from earlier parts.
    /// </summary>
    public string DescribeGroups()
    {
        String Output = "Groups: ";
        for (int i = 0; i < 64; i++)
        {
            for (int j = 0; j < 8; j++)
            {
                if (BitPresent(Groups.data[i], j))
                {
                    int groupID = (i * 8) + j + (Groups.numerationOffset * 1024) + (Groups.highLowFlag * 512);
                    Output += groupID + " ";
                }
            }
        }
        return Output;
    }
}

/// <summary>
/// Both message types carry a deviceStatus, and either one fills Payload and completes the request.
/// </summary>
public class PayloadHandler5 : GenericHandlerWithResponse
{
    public PayloadData Payload { get; private set; }

    public PayloadHandler5()
        : base()
    {
        Payload = new PayloadData();
    }

    internal override void HandleResponse(MessageHeader header, PayloadMessage3 response)
    {
        Payload = response.deviceStatus;

        MarkResponseReceived(SuccessStatus);
    }

    internal override void HandleResponse(MessageHeader header, AltPayloadMessage response)
    {
        Payload = response.deviceStatus;

        MarkResponseReceived(SuccessStatus);
    }
}

public class CounterHandler3 : GenericHandlerWithResponse
{
    public uint Counter { get; private set; }

    /// <summary>
    /// Sets ResponseReceived and calls SignalComplete directly instead of calling
    /// MarkResponseReceived.
    /// </summary>
    internal override void HandleResponse(MessageHeader header, CounterMessage response)
    {
        Counter = response.parameter;

        ResponseReceived = true;
        SignalComplete(SuccessStatus);
    }
}

/// <summary>
/// Rebuilds a blob of dataLength bytes from chunks of dataSegmentLength bytes. The expected chunk
/// offsets are listed when the first chunk arrives, and the blob is complete when the counted bytes
/// equal the total.
/// </summary>
public class FileBlobHandler : GenericMultiPartResponseHandler
{
    public long bytesReceived = 0;
    public UInt32 maxBlockSize = 0;
    public List<UInt32> pendingOffsets = new List<UInt32>();

    private byte[] _data = null;

    public byte[] Data { get { return _data; } private set { _data = value; } }

    public string Text { get { return Encoding.UTF8.GetString(Data).Replace('\0', ' '); } }

    internal override void HandleResponse(MessageHeader header, BlobChunkMessage response)
    {
        // Runs for every chunk before any check, so chunks that are later ignored still count.
        ResetTimeout();

        // Allocate the array if this is our first response
        if (Data == null)
        {
            // With a zero segment length the offset loop below would never advance, so such a
            // first chunk is dropped and Data stays unallocated.
            if (response.dataSegmentLength == 0 && response.dataLength != 0)
            {
                return;
            }

            Data = new byte[response.dataLength];

            // Example: dataLength 10 and dataSegmentLength 4 give pending offsets 0, 4 and 8.
            for (ulong count = 0; count < (ulong)response.dataLength; count += (ulong)response.dataSegmentLength)
            {
                pendingOffsets.Add((UInt32)count);
            }
        }

        if (response.dataOffset < Data.LongLength)
        {
            // Trims the final chunk to the end of the buffer; in the example above, the chunk at
            // offset 8 copies 10-8 = 2 bytes rather than 4.
            long count = (long)(((ulong)response.dataOffset + (ulong)response.dataSegmentLength) > (ulong)Data.LongLength ? (ulong)Data.LongLength - (ulong)response.dataOffset : (ulong)response.dataSegmentLength);

            if (response.data == null || count > response.data.LongLength)
            {
                return;
            }

            // The copy comes before the pending check, so a repeated chunk overwrites its bytes
            // again but is not counted twice.
            Array.Copy(response.data, 0, Data, (long)response.dataOffset, count);

            if (pendingOffsets.Contains(response.dataOffset))
            {
                bytesReceived += count;
                pendingOffsets.Remove(response.dataOffset);
            }
            else
            {
                return;
            }

            // The total only includes offsets from the pending list, so chunks at offsets that
            // aren't listed never advance completion.
            if (bytesReceived == Data.LongLength)
            {
                MarkResponseReceived(SuccessStatus);
            }
        }
        // Account for empty data
        else if (response.dataLength == 0)
        {
            MarkResponseReceived(SuccessStatus);
        }
    }
}

// Class for holding and handling the signature information sent by a controller in response to a signature request.
// The wrapped handler is private. Therefore, the sending code must poll
// IsReady to check for a received response.
public class ReceiptView
{
    private readonly FingerprintHandler response;

    /// <summary>
    /// Becomes true once the wrapped handler has seen its response; Digest returns null until then.
    /// </summary>
    public bool IsReady { get { return response.ResponseReceived; } }

    public ControllerConfigurationSignature Digest
    {
        get
        {
            if (!response.ResponseReceived)
                return null;
            // Only the first 20 bytes of the received signature form the digest.
            return new ControllerConfigurationSignature(response.Fingerprint.signature.Take(20).ToArray());
        }
    }

    public ReceiptView(FingerprintHandler gSignatureHandlerWithResponse)
    {
        response = gSignatureHandlerWithResponse;
    }
}


public class EndpointHandler : GenericHandlerWithResponse
{
    public EndpointData Endpoint { get; private set; }

    /// <summary>
    /// Puts a zeroed endpoint in place without signalling completion.
    /// </summary>
    public void SetError()
    {
        Endpoint = new EndpointData(0, 0);
    }

    internal override void HandleResponse(MessageHeader header, EndpointMessage response)
    {
        Endpoint = response.entry.endpoint;
        SignalComplete(SuccessStatus);
    }
}


public class TimestampStatusHandler : GenericHandlerWithResponse
{
    // Response data
    public ProtocolEnums.StoreTimestampResponseStatus TimestampStatus { get; private set; }

    public TimestampStatusHandler()
    {
        TimestampStatus = default(ProtocolEnums.StoreTimestampResponseStatus);
    }

    internal override void HandleResponse(MessageHeader data, TimestampMessage response)
    {
        TimestampStatus = response.status;
        MarkResponseReceived(SuccessStatus);
    }
}

public class SubtreeDataHandler : GenericHandlerWithResponse
{
    // Response data
    public SubtreeDataMessage Subtree { get; private set; }

    // Sets the response object to an error state
    public void SetFailed()
    {
        // Stores an error-status message so that readers of Subtree still get an object, then
        // calls MarkError instead of reporting success.
        Subtree = new SubtreeDataMessage(ProtocolEnums.StoreXMLSubtreeDataResponseStatus.XML_REQUEST_ERROR);
        MarkError();
    }
    internal override void HandleResponse(MessageHeader data, SubtreeDataMessage response)
    {
        Subtree = response;
        MarkResponseReceived(SuccessStatus);
    }
}

public class SignalHandler : GenericHandlerWithResponse
{
    public bool isLocked = false;
    public OblaniaEUI64 address;
    public bool matchAddress = false;

    private bool _isValid;
    private sbyte _remoteRssi;
    private byte _remoteLqi;
    private sbyte _localRssi;
    private byte _localLqi;
    private ulong _addressBits;

    public bool IsValid
    {
        get { return _isValid; }
        private set { _isValid = value; }
    }

    public sbyte RemoteRssi
    {
        get { return _remoteRssi; }
        private set { _remoteRssi = value; }
    }

    public byte RemoteLqi
    {
        get { return _remoteLqi; }
        private set { _remoteLqi = value; }
    }

    public sbyte LocalRssi
    {
        get { return _localRssi; }
        private set { _localRssi = value; }
    }

    public byte LocalLqi
    {
        get { return _localLqi; }
        private set { _localLqi = value; }
    }

    public ulong AddressBits
    {
        get { return _addressBits; }
        private set { _addressBits = value; }
    }

    /// <summary>
    /// Leaves matchAddress false, so a reply from any source is accepted.
    /// </summary>
    public SignalHandler(OblaniaEUI64 deviceID)
    {
        IsValid = false;

        isLocked = false;

        address = deviceID;

        matchAddress = false;
    }

    public SignalHandler(OblaniaEUI64 deviceID, bool filterByID)
    {
        IsValid = false;

        isLocked = false;

        address = deviceID;

        matchAddress = filterByID;
    }

    public void SetSignal(sbyte remoteRssi, sbyte localRssi, byte remoteLqi, byte localLqi)
    {
        RemoteRssi = remoteRssi;
        LocalRssi = localRssi;
        RemoteLqi = remoteLqi;
        LocalLqi = localLqi;
    }

    internal override void HandleResponse(MessageHeader requestHeader, AddressedMessage3 response)
    {
        // When filtering is on, a reply from another device is ignored and the handler stays
        // waiting.
        if (!matchAddress || ToUInt64(address) == ToUInt64(response.source))
        {
            // Local values come from the header passed alongside the reply, and remote values come
            // from the reply's own link quality; RSSI bytes are reinterpreted as signed.
            LocalRssi = (sbyte)requestHeader.linkQuality.rssi;
            LocalLqi = requestHeader.linkQuality.lqi;
            RemoteLqi = response.linkQuality.lqi;
            RemoteRssi = (sbyte)response.linkQuality.rssi;

            AddressBits = ToUInt64(response.source);
            IsValid = true;
            MarkResponseReceived(SuccessStatus);
        }
    }

    internal override void HandleResponse(MessageHeader requestHeader, SignalMessage response)
    {
        // Only status 1 counts as valid, but any status completes the request.
        if (response.status == 1)
        {
            IsValid = true;
        }
        else
        {
            IsValid = false;
        }
        MarkResponseReceived(SuccessStatus);
    }

    /// <summary>
    /// Big-endian: value[0] becomes the most significant byte, so bytes 00 00 00 00 00 00 01 02
    /// give 0x0102.
    /// </summary>
    internal static ulong ToUInt64(OblaniaEUI64 eui)
    {
        ulong result = 0;
        for (int i = 0; i < 8; i++)
        {
            result = (result << 8) | eui.value[i];
        }
        return result;
    }

    /// <summary>
    /// Inverse of ToUInt64: byte i takes bits 56-8i to 63-8i.
    /// </summary>
    internal static OblaniaEUI64 FromUInt64(ulong value)
    {
        byte[] bytes = new byte[8];
        for (int i = 0; i < 8; i++)
        {
            bytes[i] = (byte)((value >> (56 - 8 * i)) & 0xFF);
        }
        return new OblaniaEUI64(bytes);
    }
}
